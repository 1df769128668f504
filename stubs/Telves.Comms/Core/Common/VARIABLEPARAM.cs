// Stand-in for the device-communication library Telves.Comms: the separators used when texts are put together.

using System;

namespace Telves.Comms.Core.Common
{
    public static class VARIABLEPARAM
    {
        public static readonly string SeparatorNewLine = Environment.NewLine;

        public static readonly string SeparatorSentence = ". ";

        public static readonly string SeparatorWithSpaces = " - ";
    }
}
