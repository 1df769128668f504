/*
 * Lets the user choose an XML firmware file, either through a file dialog or from a list filled
 * from a network folder. The connect button reads device parameters through the main window, and
 * GetTreeInfo turns them into a TreeInfo. That TreeInfo sets the option radios, picks a subfolder
 * and points currentDirectory at it. Every option change runs UpdateSelection, which reloads the
 * list through LoadFiles with a name filter and records the newest entry in newestFile. The chosen
 * path ends up in the public SelectedPath field with DialogResult set true, for the caller to read
 * after the window closes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;

using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.DataFabric.PARAM;

using System.ComponentModel;

namespace App {
  /// <summary>
  /// Interaction logic for FileSelectionWindow.xaml
  /// </summary>
  public sealed partial class FileSelectionWindow : Window {
    private MainWindow mainWindow;
    /// <summary>
    /// Header and direction of the last user sort; together they make a second click on the same
    /// header reverse the order.
    /// </summary>
    private GridViewColumnHeader lastHeaderClicked;
    private ListSortDirection lastDirection = ListSortDirection.Ascending;
    /// <summary>
    /// Holds every XML file of the last directory read, before the name filter; the list shows only
    /// the filtered subset.
    /// </summary>
    private FileInfo[] files;
    /// <summary>
    /// Newest list entry found by UpdateSelection; the select button returns its full path.
    /// </summary>
    private FileInfo newestFile;

    /// <summary>
    /// Result for the caller; filled from the dialog, from the newest entry or from the list
    /// selection just before the window closes with DialogResult true.
    /// </summary>
    public string SelectedPath = string.Empty;
    /// <summary>
    /// Start folder for the browse dialog when the path label does not name an existing directory.
    /// </summary>
    private string defaultDirectory = "\\\\203.0.113.10\\firmware\\E13_V13\\";
    /// <summary>
    /// Folder that LoadFiles enumerates; replaced by the device-derived subfolder after a
    /// successful read.
    /// </summary>
    private string currentDirectory = "\\\\203.0.113.10\\firmware\\E13_V13\\";

    public FileSelectionWindow(MainWindow sender) {
      InitializeComponent();
      mainWindow = sender;
      mainWindow.ConfigureWindow(this);
      // The option panels stay disabled, so their radios change only when the device read sets
      // them, not by user clicks.
      typePanel.IsEnabled = false;
      flagPanel.IsEnabled = false;
      nameMatchPanel.IsEnabled = false;
      // These two controls stay hidden, so the user never sets them; the branches of
      // UpdateSelection that test them only run if code checks them.
      noneRadio.Visibility = Visibility.Hidden;
      recursiveCheckBox.Visibility = Visibility.Hidden;
      pathLabel.Content = "\\\\203.0.113.12\\konfigurace\\App_FW\\1-A3HE";
      // Nothing is checked yet, so no filter branch runs; the list stays empty and the status
      // label gets its first text.
      UpdateSelection();
      
      openButton.IsEnabled = false;
      // The result area stays hidden until a device read finds at least one file.
      resultPanel.Visibility = Visibility.Hidden;
    }

    public void OnPlaceholderCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
    }

    public void OnCloseCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
      Close();
    }

    /// <summary>
    /// Shared by all option radios: any newly checked option reruns the filtering.
    /// </summary>
    private void OnOptionChecked(object sender, RoutedEventArgs e) {
      UpdateSelection();
    }

    private void OnRecursiveChecked(object sender, RoutedEventArgs e) {
      UpdateSelection();
    }

    private void OnRecursiveUnchecked(object sender, RoutedEventArgs e) {
      UpdateSelection();
    }

    /// <summary>
    /// Rebuilds the list from scratch from the XML files in currentDirectory; an empty filter keeps
    /// every file, otherwise a file stays only if its name contains the filter text as a substring.
    /// </summary>
    private void LoadFiles(string filter) {
      fileList.Items.Clear();

      DirectoryInfo lDirectory = new DirectoryInfo(currentDirectory);
      files = lDirectory.GetFiles("*.xml");

      for (int i = 0; i < files.Length; i++) {
        if (filter == string.Empty) {
          fileList.Items.Add(files[i]);
        } else {
          if (files[i].Name.Contains(filter)) {
            fileList.Items.Add(files[i]);
          }
        }
      }

      // Orders the freshly loaded list by file name, Z to A, through the list's collection view.
      Sort("Name", ListSortDirection.Descending, fileList);
    }

    /// <summary>
    /// Chooses a name filter from the checked flag radio and the checkbox, reloads the list with
    /// it, then finds the newest file and writes the status text.
    /// </summary>
    private void UpdateSelection() {
      selectButton.IsEnabled = true;

      int lId = 0;

      string lName = string.Empty;

      // The rows are not exclusive by code, but only one flag radio is checked at a time, so at
      // most one reload runs; if none is checked the list keeps its old content.
      if (noneRadio.IsChecked == true && recursiveCheckBox.IsChecked == true) { LoadFiles("E13_V13100"); lName = string.Empty; selectButton.IsEnabled = false; }
      if (noneRadio.IsChecked == true && recursiveCheckBox.IsChecked != true) { LoadFiles(string.Empty); lName = string.Empty; selectButton.IsEnabled = false; }
      // Filters that are prefixes of each other nest: a file named E13_V132x.xml passes both the
      // E13_V13 filter and the E13_V132 filter.
      if (includeRadio.IsChecked == true && recursiveCheckBox.IsChecked == true) { LoadFiles("E13_V131"); lName = "E13_V13"; }
      if (includeRadio.IsChecked == true && recursiveCheckBox.IsChecked != true) { LoadFiles("E13_V13"); lName = "E13_V13"; }
      if (skipRadio.IsChecked == true && recursiveCheckBox.IsChecked == true) { LoadFiles("E13_V13201"); lName = "E13_V132"; }
      if (skipRadio.IsChecked == true && recursiveCheckBox.IsChecked != true) { LoadFiles("E13_V132"); lName = "E13_V132";}

      // Scan for the latest LastWriteTime; the strict comparison keeps the first of several equal
      // times in the list's current order.
      DateTime lDate = DateTime.MinValue;
      newestFile = null;
      for (lId = 0; lId < fileList.Items.Count; lId++) {
        if (((FileInfo)fileList.Items[lId]).LastWriteTime > lDate) {
          lDate = ((FileInfo)fileList.Items[lId]).LastWriteTime;
          newestFile = (FileInfo)fileList.Items[lId];
        }
      }
      if (newestFile == null) selectButton.IsEnabled = false;
      // An empty lName gives the first status text; otherwise lName and the formatted date of the
      // newest file are appended to the second.
      if (lName == string.Empty) {
        statusLabel.Content = "Poslední nahraný SW není prèmiový";
      } else {
        statusLabel.Content = "Poslední nahraný SW je prémiový s doplnìním " + lName + ", vytvoøen " + mainWindow.FormatTime(lDate);
      }
    }

    /// <summary>
    /// Keeps the full path of the clicked entry and enables the open button, which then closes the
    /// window with that path; with no entry selected (a reload or a deselect) both are cleared.
    /// </summary>
    private void OnFileSelectionChanged(object sender, SelectionChangedEventArgs e) {
      if (((ListView)sender).Items.Count > 0 && ((ListView)sender).SelectedItem != null) {
        SelectedPath = ((FileInfo)((ListView)sender).SelectedItem).FullName;
        openButton.IsEnabled = true;
      } else {
        SelectedPath = string.Empty;
        openButton.IsEnabled = false;
      }
    }

    /// <summary>
    /// Sorts through the default collection view over Items, clearing older descriptions first so
    /// only one key applies; sortBy is a FileInfo property name such as Name or LastWriteTime, and
    /// an empty name leaves the order unchanged.
    /// </summary>
    private void Sort(string sortBy, ListSortDirection direction, object sender) {
      if (sortBy != string.Empty) {
        ICollectionView dataView = CollectionViewSource.GetDefaultView(((ListView)sender).Items);
        dataView.SortDescriptions.Clear();
        SortDescription lSD = new SortDescription(sortBy, direction);
        dataView.SortDescriptions.Add(lSD);
        dataView.Refresh();
      }
    }

    private void OnColumnHeaderClick(object sender, RoutedEventArgs e) {
      GridViewColumnHeader columnHeader = e.OriginalSource as GridViewColumnHeader;
      if (columnHeader == null) return;
      // The padding header is the empty area right of the last column; it has no binding to sort
      // on.
      if (columnHeader.Role == GridViewColumnHeaderRole.Padding) return;

      ListSortDirection newDir;
      // A different header starts ascending; the same header flips direction. Since LoadFiles does
      // not touch this state, the first click on Name after a load sorts A to Z even though the
      // load sorted Z to A.
      if (columnHeader != lastHeaderClicked)
        newDir = ListSortDirection.Ascending;
      else
        newDir = lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;

      // The column's display binding path, Name or LastWriteTime, doubles as the sort property.
      string columnBinding = ((Binding)((GridViewColumnHeader)e.OriginalSource).Column.DisplayMemberBinding).Path.Path;
      Sort(columnBinding, newDir, sender);

      lastHeaderClicked = columnHeader;
      lastDirection = newDir;
    }

    private void OnButtonClick(object sender, RoutedEventArgs e) {
      if (sender == browseButton) {
        string lInitialDirectory = string.Empty;

        // The path label's folder is used only if it exists, which also covers an unreachable
        // share.
        if (Directory.Exists(pathLabel.Content.ToString())) lInitialDirectory = pathLabel.Content.ToString(); else lInitialDirectory = defaultDirectory;

        Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
        openFileDialog.Filter = "SW firmware(*.xml)|*.xml";
        DialogDirectoryCache.SetInitialDirectory(DialogDirectoryCache.DialogKind.XmlSelect, openFileDialog, lInitialDirectory);

        if (openFileDialog.ShowDialog().GetValueOrDefault() == true) {
          DialogDirectoryCache.RememberDirectory(DialogDirectoryCache.DialogKind.XmlSelect, openFileDialog);
          SelectedPath = System.IO.Path.GetFullPath(openFileDialog.FileName);
          DialogResult = true;
          Close();
        }
      }

      // Returns the newest file found by the last UpdateSelection run.
      if (sender == selectButton) {
        SelectedPath = newestFile.FullName;
        DialogResult = true;
        Close();
      }

      // SelectedPath was already set by the list selection handler.
      if (sender == openButton) {
        DialogResult = true;
        Close();
      }
    }

    private void OnHelpClick(object sender, RoutedEventArgs e) {
      mainWindow.ShowMessage("Tato karta je ur\u010Dována pouze ke spole\u010Dnému testování s výrobcem.\n" +
                            "Je umo\u017em\u0148uje odchylky od standardního softwaru.\n" +
                            "Pro korektní funkci je nutné vyplnit číslo kráhce a číslo převodové jednotky.\nDalší \u050Aast u\u017a pro robot funguje stejn\u011B jako na dotykovém displeji.\n" +
                            "Pro korektní funkci je nutné vyplnit číslo kráhce a číslo převodové jednotky.\nPokud pou\u017eíváte robot a dotykový displej, tak je nutné vyplnit \u010D. dot. displeje.\n\n" +
                            "V prvním interval:\n" +
                            "- po volb\u011B aplikace se nahraje nastavená verze softwaru\n" +
                            "- p\u0159i volb\u011b zcela odkliknut se nahraje nastavená verze softwaru sou\u010Dasn\u011B s verzí E3 FCC 3.\n\n" +
                            "V druhém interval:\n" +
                            "- po volb\u011B aplikace se nahraje standardní software verze 13\n" +
                            "- p\u0159i volb\u011b zcela odkliknut se nahraje software verze 13 sou\u010Dasn\u011B s verzí E3 FCC 3.\n" +
                            "- p\u0159i volb\u011b aplikace a kromě volby NET se nahraje softwar podle předchozí při volbě NET se nahraje software s možností konfugurace");
    }

    /// <summary>
    /// Async void, so the try block must catch every failure itself; any exception from the device
    /// command or the share access goes to the main window's error handler.
    /// </summary>
    private async void LoadFromDeviceAsync(object sender) {
      try {
        if (sender == connectButton) {
          string lDirectoryName = "\\\\203.0.113.12\\konfigurace\\App_FW";

          // Reads the device's metrology parameters through the main window; the tree structure in
          // the answer feeds GetTreeInfo.
          structReadData data = await mainWindow.ExecuteCommandAsync(COMMAND.METROLOGY, SUB_COMMAND.SHOW_METROLOGY_PARAM, null);
          TreeStructure lParam = data.souborDT.treeStructure;

          AccessKind.TreeInfo lInvolvedData = GetTreeInfo(lParam);

          typeARadio.IsChecked = (lInvolvedData.Kind == AccessKind.NodeKind.BASIC);
          typeBRadio.IsChecked = (lInvolvedData.Kind == AccessKind.NodeKind.PLUS);
          typeCRadio.IsChecked = (lInvolvedData.Kind == AccessKind.NodeKind.TOP);
          skipRadio.IsChecked = (!lInvolvedData.IsIncluded);
          includeRadio.IsChecked = (lInvolvedData.IsIncluded);

          fileRadio.IsChecked = (!lInvolvedData.UsesDirectory);
          directoryRadio.IsChecked = (lInvolvedData.UsesDirectory);

          // Warns when the display flag and the INCLUDED marker of the version disagree; the
          // process goes on anyway.
          if (lInvolvedData.HasDisplay != lInvolvedData.IsIncluded)
          {
              mainWindow.ShowMessage("Navrhované vybrané zarízení je jiné, než již je zaznamenané v EEPROM konfigurace. Ve vybrané konfiguraci jsou obsažená vyberaná údretová a diagnostická tabulka");
          }

          string[] lDirs = Directory.GetDirectories(lDirectoryName);
          int i;

          // Takes the first subfolder whose path contains both Family and Variant plus 3SIM when
          // included, or _JEDEN when not; if none matches, the root folder itself is used.
          for (i = 0; i < lDirs.Length; i++) if (lInvolvedData.Family != null && lInvolvedData.Variant != null && lDirs[i].Contains(lInvolvedData.Family) && lDirs[i].Contains(lInvolvedData.Variant))
              {
                  if (lInvolvedData.IsIncluded)
                  {
                      if (lDirs[i].Contains("3SIM")) { lDirectoryName = lDirs[i]; break; }
                  }
                  else
                  {
                      if (lDirs[i].Contains("_JEDEN")) { lDirectoryName = lDirs[i]; break; }
                  }
              }

          lDirectoryName = lDirectoryName + "\\";

          currentDirectory = lDirectoryName;
          pathLabel.Content = currentDirectory;
          LoadFiles(string.Empty);
          // Applies the flag filter to the newly loaded folder and refreshes newestFile and the
          // status.
          UpdateSelection();

          // The count is taken after UpdateSelection, so it reflects the filtered list.
          if (fileList.Items.Count > 0)
          {
              resultPanel.Visibility = Visibility.Visible;
          }
          else
          {
              mainWindow.ShowMessage("Nejsou nalezeny v datobázi odpovídající soubory");
          }
        }
      } catch (Exception ex) {
        mainWindow.HandleCommError(ex, true);
      }
    }

    /// <summary>
    /// Maps the device's app firmware version text to a TreeInfo: each marker block sets the folder
    /// matching values and radio choices. Blocks are tested in order, so if the text holds several
    /// markers, the last matching block wins; with none, those fields keep their default values.
    /// </summary>
    internal AccessKind.TreeInfo GetTreeInfo(TreeStructure tree) {
      AccessKind.TreeInfo lInfo = default(AccessKind.TreeInfo);

      // Any nonzero display value counts as having a display.
      if (tree.ConstParam.display == 0) lInfo.HasDisplay = false; else lInfo.HasDisplay = true;

      string lVersion = tree.ConstParam.VerzeAppFW;

      string lVersion1 = "VERSION_1";
      string lVersion2 = "VERSION_2";
      string lVersion3 = "VERSION_3";
      string lVersion4 = "VERSION_4";
      string lVersion5 = "VERSION_5";
      string lVersion6 = "VERSION_6";
      string lVersion7 = "VERSION_7";

      if (lVersion.Contains(lVersion1)) {
        lInfo.UsesDirectory = false;
        lInfo.Version = lVersion1;
        lInfo.Variant = "VARIANT_1";
        lInfo.Kind = AccessKind.NodeKind.BASIC;
        lInfo.Family = "FAMILY_1";
      }
      if (lVersion.Contains(lVersion2)) {
        lInfo.UsesDirectory = false;
        lInfo.Version = lVersion2;
        lInfo.Variant = "VARIANT_1";
        lInfo.Kind = AccessKind.NodeKind.BASIC;
        lInfo.Family = "FAMILY_1";
      }
      if (lVersion.Contains(lVersion3)) {
        lInfo.UsesDirectory = true;
        lInfo.Version = lVersion3;
        lInfo.Variant = "VARIANT_2";
        lInfo.Kind = AccessKind.NodeKind.BASIC;
        lInfo.Family = "FAMILY_1";
      }
      if (lVersion.Contains(lVersion4)) {
        lInfo.UsesDirectory = true;
        lInfo.Version = lVersion4;
        lInfo.Variant = "VARIANT_2";
        lInfo.Kind = AccessKind.NodeKind.PLUS;
        lInfo.Family = "FAMILY_2";
      }
      if (lVersion.Contains(lVersion5)) {
        lInfo.UsesDirectory = false;
        lInfo.Version = lVersion5;
        lInfo.Variant = "VARIANT_3";
        lInfo.Kind = AccessKind.NodeKind.PLUS;
        lInfo.Family = "FAMILY_2";
      }
      if (lVersion.Contains(lVersion6)) {
        lInfo.UsesDirectory = false;
        lInfo.Version = lVersion6;
        lInfo.Variant = "VARIANT_4";
        lInfo.Kind = AccessKind.NodeKind.TOP;
        lInfo.Family = "FAMILY_3";
      }
      if (lVersion.Contains(lVersion7)) {
        lInfo.UsesDirectory = true;
        lInfo.Version = lVersion7;
        lInfo.Variant = "VARIANT_2";
        lInfo.Kind = AccessKind.NodeKind.TOP;
        lInfo.Family = "FAMILY_3";
      }
      // Set independently of the version blocks; without the INCLUDED marker the value stays at
      // its default, false.
      if (lVersion.Contains("INCLUDED")) {
        lInfo.IsIncluded = true;
      }

      return lInfo;
    }

    private void OnConnectClick(object sender, RoutedEventArgs e) {
      LoadFromDeviceAsync(sender);
    }
  }
}
