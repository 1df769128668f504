/*
 * A shared static table maps each dialog kind to a folder. SetInitialDirectory reads it before a
 * dialog is shown, and RememberDirectory fills it from the chosen file afterwards.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

public static partial class DialogDirectoryCache
{
    /// <summary>
    /// The file dialogs whose last folder is remembered, one member per dialog.
    /// </summary>
    public enum DialogKind
    {
        Parameters,
        Elektronicky,
        Archive,
        NACTI_SOUBOR_ZAKAZKY,
        HPD_CommKeys,
        NAME,
        UpdList,
        Install_System,
        ModbusMap,
        XmlSelect,
        FileOpenButton,
        mainWindowModemArchive
    }

    /// <summary>
    /// Only folders that existed when stored are kept here, and a later choice for the same kind
    /// replaces the earlier one.
    /// </summary>
    private static readonly Dictionary<DialogKind, string> _lastDirectories = new Dictionary<DialogKind, string>();

    public static void SetInitialDirectory(DialogKind kind, FileDialog dialog, string defaultDirectory)
    {
        string directory;
        // The default is also used when the remembered folder has since been deleted.
        if (_lastDirectories.TryGetValue(kind, out directory) == true && Directory.Exists(directory) == true)
        {
            dialog.InitialDirectory = directory;
        }
        else
        {
            dialog.InitialDirectory = defaultDirectory;
        }
    }

    public static void RememberDirectory(DialogKind kind, FileDialog dialog)
    {
        if (dialog == null)
        {
            return;
        }

        // An empty file name leaves the stored folder unchanged.
        if (string.IsNullOrWhiteSpace(dialog.FileName) == true)
        {
            return;
        }

        // For example, C:\Data\run.csv gives C:\Data, while a root path such as C:\ gives null and
        // is skipped.
        string directory = Path.GetDirectoryName(dialog.FileName);
        if (string.IsNullOrWhiteSpace(directory) == false && Directory.Exists(directory) == true)
        {
            _lastDirectories[kind] = directory;
        }
    }
}
