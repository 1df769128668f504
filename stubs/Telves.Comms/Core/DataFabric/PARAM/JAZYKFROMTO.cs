// Stand-in for the device-communication library Telves.Comms: PARAM.JAZYKFROMTO, the language text tables reached through PARAM.ArrayStringJazykFromTo.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class JAZYKFROMTO
        {
            /// <summary>Splits a multilingual text ("lang0|lang1|...") into its language parts.</summary>
            public string[] getArray(string text, string cil, int pocet)
            {
                string[] parts = (text ?? string.Empty).Split('|');
                if (pocet > 0 && parts.Length < pocet) Array.Resize(ref parts, pocet);
                return parts;
            }
            /// <summary>The part of a multilingual text ("lang0|lang1|...") for the language (the first part when it has none).</summary>
            public string getString(string text, int jazyk = 0)
            {
                string[] parts = (text ?? string.Empty).Split('|');
                return jazyk >= 0 && jazyk < parts.Length ? parts[jazyk] : parts[0];
            }
        }
    }
}
