// Stand-in for the device-communication library Telves.Comms: writes a parameter tree to a parameter file in the stand-in's own plain format, the one TreeStructure.Serialize writes and new TreeStructure(path) reads back.

using System.IO;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace Telves.Comms.Core.Logs
{
    public static class FilePar
    {
        public static void WriteParamToFilePar(TreeStructure tree, string fileName)
        {
            File.WriteAllBytes(fileName, tree.Serialize().ToArray());
        }
    }
}
