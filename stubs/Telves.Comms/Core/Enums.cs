// Stand-in for the device-communication library Telves.Comms: Enums, the static class of the library enums (nested, in Enums/) and its static helpers.

using System.Collections.Generic;

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        /// <summary>True when the value is one of the given values.</summary>
        public static bool In<T>(this T value, params T[] values)
        {
            if (values == null) return false;
            foreach (T v in values)
            {
                if (EqualityComparer<T>.Default.Equals(value, v)) return true;
            }
            return false;
        }
    }
}
