using System.Collections.Generic;

namespace App.Resources
{
    /// <summary>
    /// The list test ParamCompareWindow's search calls (written from that caller; the
    /// GridApplication's CompareWindow asks the same of its found items).
    /// </summary>
    internal static class ListHelpers
    {
        internal static bool CheckListIsNotEmpty<T>(List<T> list)
        {
            return list != null && list.Count > 0;
        }
    }
}
