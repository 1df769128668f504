// Stand-in for the device-communication library Telves.Comms: TokenResourceManager, the resource manager of the library texts: the texts are not in the tree, so each key is returned as its own stable token (nothing is decoded).

namespace Telves.Comms.Core.DataFabric
{
    public class TokenResourceManager : System.Resources.ResourceManager
    {
        public override string GetString(string name)
        {
            return name;
        }

        public override string GetString(string name, System.Globalization.CultureInfo culture)
        {
            return name;
        }
    }
}
