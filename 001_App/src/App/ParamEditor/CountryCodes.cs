namespace App.ParamEditor
{
    // The mobile country code table (MCC, country) the modem page names the restricted networks
    // with. No file of the tree holds its data (the calculator's editor reads the same empty
    // table as CodeTable), so no code finds a name and the page shows none.
    internal static class CountryCodes
    {
        internal static readonly object[,] Table = new object[0, 2];
    }
}
