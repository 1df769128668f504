namespace App.ParamEditor
{
    /// <summary>
    /// The program's texts for the report of quantity names with leading or trailing spaces. No
    /// resource file of them exists in the tree, so each text is read off its name.
    /// </summary>
    internal static class PMG6Resource
    {
        internal static string mezeryPred => " - mezery před\r\n";
        internal static string mezeryZa => " - mezery za\r\n";
        internal static string nalezenyMezery => "Nalezeny mezery:\r\n";
    }
}
