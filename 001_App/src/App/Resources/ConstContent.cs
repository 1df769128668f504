namespace App.Resources
{
    /// <summary>
    /// Fixed values the communication code compares row settings with.
    /// </summary>
    internal static class ConstContent
    {
        /// <summary>
        /// The connection-row setting that marks a TCP connection; any other value is serial.
        /// Same value the ParamEditor program's CreateDeviceDriver compares the same setting with.
        /// </summary>
        internal static string SLTKPLOCHA()
        {
            return "T85410";
        }
    }
}
