// Stand-in for the device-communication library Telves.Comms: writes a parameter tree to a parameter file in the stand-in's own plain format: one line per node, its depth, type and text, tab-separated.

using System.IO;
using System.Text;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace Telves.Comms.Core.Logs
{
    public static class FilePar
    {
        public static void WriteParamToFilePar(TreeStructure tree, string fileName)
        {
            StringBuilder text = new StringBuilder();
            foreach (TreeNodeStructure node in tree.Nodes)
                Write(node, 0, text);
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        private static void Write(TreeNodeStructure node, int level, StringBuilder text)
        {
            OBJEKTDATA data = node.Tag as OBJEKTDATA;
            text.Append(level).Append('\t').Append(data == null ? string.Empty : data.Typ.ToString()).Append('\t').Append(node.Text).AppendLine();
            foreach (TreeNodeStructure child in node.Nodes)
                Write(child, level + 1, text);
        }
    }
}
