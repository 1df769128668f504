namespace App.Resources
{
    /// <summary>
    /// Fixed values the communication code compares row settings with.
    /// </summary>
    internal static class ConstContent
    {
        /// <summary>
        /// The connection-row setting that marks a TCP connection; any other value is serial.
        /// Same value the station server's driver builder (MainWindow2) compares the same setting with.
        /// </summary>
        internal static string SLTKPLOCHA()
        {
            return ResourceLookup.jl(1752796938);
        }
    }
}
