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

        /// <summary>
        /// The column types the tables name by hidden strings (MainWindow.AddColumn), whose stand-in
        /// tokens name no type: each read off its columns' readers (Field&lt;int&gt; of the start
        /// counter and language, Field&lt;string&gt; of the version and interface, Field&lt;bool&gt; of the
        /// driver's flag). A type nothing reads back stays object.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<string, System.Type> ColumnTypes = new System.Collections.Generic.Dictionary<string, System.Type>
        {
            { StringTable.Get(-434694024), typeof(int) },
            { StringTable.Get(-434694033), typeof(string) },
            { StringTable.Get(-434694125), typeof(bool) },
        };
    }
}
