/*
 * The named texts ArchiveWindow3 (ArchiveWindow3.xaml.cs) reads from Theme.Constants: tooltips, dialog titles, a
 * file filter and extensions, column and style names and the accounts query. No file holds this class and the
 * texts are nowhere in the tree, so, like the hidden strings, each is a stable token (its own name); NewLine
 * is the line break its name gives, and the file filter is its token followed by '|' and "*.*" (as the hidden
 * strings' stand-ins give the keys handed to a file dialog's Filter), so the open dialog takes it.
 */
namespace App.Theme
{
    internal static class Constants
    {
        internal static readonly string NewLine = System.Environment.NewLine;
        internal static readonly string AccountToolBarButton = nameof(AccountToolBarButton);
        internal static readonly string DATETIME = nameof(DATETIME);
        internal static readonly string DT = nameof(DT);
        internal static readonly string DataConfigFileFilter = nameof(DataConfigFileFilter) + "|*.*";
        internal static readonly string DtFileName = nameof(DtFileName);
        internal static readonly string InternetSmeter = nameof(InternetSmeter);
        internal static readonly string LoadAccOnceTooltip = nameof(LoadAccOnceTooltip);
        internal static readonly string PasswordWindowTitle = nameof(PasswordWindowTitle);
        internal static readonly string SE_name = nameof(SE_name);
        internal static readonly string SqlSelectLastAccounts = nameof(SqlSelectLastAccounts);
        internal static readonly string Tag2 = nameof(Tag2);
        internal static readonly string XceedWpfContentDialog = nameof(XceedWpfContentDialog);
        internal static readonly string _2xDataConfigFileExtension = nameof(_2xDataConfigFileExtension);
        internal static readonly string _2xDtFileExtension = nameof(_2xDtFileExtension);
        internal static readonly string _2xString = nameof(_2xString);
        internal static readonly string backupAccTooltip = nameof(backupAccTooltip);
    }
}
