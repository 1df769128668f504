/*
 * The tables of DisplayMode that the main window and the application class read and that no file
 * of the first commit fills. The product's own values are not in the tree: these hold only this
 * program, so a check against another product's name never matches, and the licence-key lists are
 * empty, so the key check they serve refuses.
 */
namespace App
{
    public static partial class DisplayMode
    {
        /// <summary>The executable names (AppDomain FriendlyName) the program brands itself by; only the first is this program.</summary>
        public static readonly string[] ProductNames = { "GridApplication", "", "", "", "", "", "" };

        /// <summary>The product name for each entry of ProductNames (the data-folder name and title).</summary>
        public static readonly string[] ProductTitles = { "GridApplication", "", "", "", "", "", "" };

        /// <summary>One single-instance mutex per name.</summary>
        public static readonly string[] mMutexNames = { "GridApplication.Instance" };

        /// <summary>The key serial numbers that may run the TrIoMatt edition below variant 4: none are known here.</summary>
        public static readonly uint[] PrimaryLicenseKey = new uint[0];
        public static readonly uint[] SecondaryLicenseKey = new uint[0];

        /// <summary>The password of the key file the program writes and reads back (WriteKeyFile, LoadLicense).</summary>
        public const string EncryptionKey = "GridApplication.EncryptionKey";

        /// <summary>The channel rows written into a new channel table (12 cells each): none by default.</summary>
        public static readonly object[,] DefaultChannels = new object[0, 12];
    }
}
