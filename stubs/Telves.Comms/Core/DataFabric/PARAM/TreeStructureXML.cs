// Stand-in for the device-communication library Telves.Comms: PARAM.TreeStructureXML.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TreeStructureXML
        {
            /// <summary>The tree as XML: the objects' XMLExport in tree order.</summary>
            public string ParamAsXML(TreeStructure tree)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder("<TreeStructure>");
                foreach (OBJEKTDATA o in tree.ListOfAll()) sb.Append(o.XMLExport());
                return sb.Append("</TreeStructure>").ToString();
            }
        }
    }
}
