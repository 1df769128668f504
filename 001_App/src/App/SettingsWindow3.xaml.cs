/*
 * Loads row 0 of the owner's SettingsTable into a text box, seven checkboxes and two combo boxes,
 * then attaches change handlers so that every later edit goes through SaveSettings. SaveSettings
 * copies all control values back into the table, works out the owner's ArchiveFolder again and
 * writes the table to XML. Handlers are detached while the controls are filled and attached again
 * afterwards, so loading does not write the file. The advanced tab's test button uses
 * GetRecordCount to choose which statement ExecuteQuery runs, and each of these calls opens and
 * closes its own connection. The delete buttons clear files from folders held by the main window,
 * but only after the user confirms.
 */
namespace App {
  /// <summary>
  /// Interakční logika pro SettingsWindow3.xaml
  /// </summary>
  public sealed partial class
  SettingsWindow3
  : System.Windows.Window , System.Windows.Markup.IComponentConnector {
    /// <summary>
    /// Owner passed to the constructor; every setting read, every save, the folder paths and the
    /// message dialogs go through it, so it must be set before any handler runs.
    /// </summary>
    private MainWindow
    mainWindow;
    /// <summary>
    /// Created in the constructor and used only to produce SQLite connections for ExecuteQuery and
    /// GetRecordCount.
    /// </summary>
    public SqliteStore database;
    public System.Data.DataTable[] tables = new System.Data.DataTable[10];
    /// <summary>
    /// The constructor fills indexes 0 to 2 with the three tabs; the remaining slots stay null.
    /// </summary>
    private System.Windows.Controls.TabItem[] tabItems = new System.Windows.Controls.TabItem[10];
    /// <summary>
    /// Connection string used by the SqlServer branches of ExecuteQuery and GetRecordCount.
    /// </summary>
    private string connectionString = string.Empty;
    /// <summary>
    /// InitializeComponent must run first because every later step touches named controls from the
    /// XAML.
    /// </summary>
    public SettingsWindow3(MainWindow owner) {
      InitializeComponent();
      this.mainWindow = owner;
      this.mainWindow.ConfigureWindow(this);
      tabItems[0] = this.tabGeneral;
      tabItems[1] = this.tabData;
      tabItems[2] = this.tabAdvanced;
      // Starts with only the password box showing; the show-password checkbox switches between the
      // two boxes.
      this.textPasswordPlain.Visibility = System.Windows.Visibility.Hidden;
      // Detaches the Checked and SelectionChanged handlers so that filling the controls below does
      // not call SaveSettings and write a half-loaded table back over the file.
      this.textFileName.TextChanged -=
          new System.Windows.Controls.TextChangedEventHandler(
              this.TextFileName_TextChanged);
      this.checkSetting1.Checked -=
          new System.Windows.RoutedEventHandler(this.Setting_Changed);
      this.checkSetting2.Checked -=
          new System.Windows.RoutedEventHandler(this.Setting_Changed);
      this.checkSetting7.Checked -=
          new System.Windows.RoutedEventHandler(this.Setting_Changed);
      this.comboBoxFirst.SelectionChanged -=
          new System.Windows.Controls.SelectionChangedEventHandler(
              this.ComboBox_SelectionChanged);
      this.checkSetting4.Checked -=
          new System.Windows.RoutedEventHandler(this.Setting_Changed);
      this.checkSetting5.Checked -=
          new System.Windows.RoutedEventHandler(this.Setting_Changed);
      this.checkSetting6.Checked -=
          new System.Windows.RoutedEventHandler(this.Setting_Changed);
      this.comboBoxSecond.SelectionChanged -=
          new System.Windows.Controls.SelectionChangedEventHandler(
              this.ComboBox_SelectionChanged);
      // Row 0 must exist and hold an int here, or Field<int> throws. Any value other than 0 or 1
      // leaves the checkbox as the XAML made it.
      if (System.Data.DataRowExtensions.Field<int>(
              this.mainWindow.SettingsTable
                      .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434670062)) == 0) {
        this.checkSetting1.IsChecked = false;
      }
      if (System.Data.DataRowExtensions.Field<int>(
              this.mainWindow.SettingsTable
                      .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434670062)) == 1) {
        this.checkSetting1.IsChecked = true;
      }
      if (System.Data.DataRowExtensions.Field<int>(
              this.mainWindow.SettingsTable
                      .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434694553)) == 0) {
        this.checkSetting2.IsChecked = false;
      }
      if (System.Data.DataRowExtensions.Field<int>(
              this.mainWindow.SettingsTable
                      .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434694553)) == 1) {
        this.checkSetting2.IsChecked = true;
      }
      this.database =
          new SqliteStore();
      // Hidden by default; it becomes visible only when HaspInfo.jeTovarniKlic is true.
      this
          .panelLicensed.Visibility =
          System.Windows.Visibility.Collapsed;
      if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
        this
            .panelLicensed.Visibility =
            System.Windows.Visibility.Visible;
        // The tooltip is a warning panel built by the main window from a fixed text.
        this.panelLicenseKey.ToolTip = this.mainWindow.CreateWarningPanel(StringLookup.dje_zR4969SHZ_ejd(-434634808));
      }
      {
        var
        columnName =
            StringLookup.dje_zR4969SHZ_ejd(-434694215);
        // The column is read only if the table has it, so a table without it leaves the text box
        // empty instead of throwing.
        if (this
                .mainWindow.SettingsTable
                .Columns.Contains(columnName)) {
          this.textFileName.Text =
              System.Data.DataRowExtensions.Field<string>(
                  mainWindow.SettingsTable
                          .Rows[0],
                  columnName);
        }
        // Tag is set equal to the item's position. Position is what SaveSettings stores, because
        // it writes SelectedIndex and not Tag.
        for (int i = 0; i < 3; i++) {
          var
          item =
              new System.Windows.Controls.ComboBoxItem();
          if (i == 0) {
            item.Content =
                CommonCore.Properties.Resources.sVychozi;
          }
          if (i == 1) {
            item.Content =
                StringLookup.dje_zR4969SHZ_ejd(-434642804);
          }
          if (i == 2) {
            item.Content =
                StringLookup.dje_zR4969SHZ_ejd(-434642764);
          }
          item.Tag = i;
          this.comboBoxFirst.Items.Add(
              item);
        }
        // Four items, so the stored value for this combo runs from 0 to 3.
        for (
            int index = 0; index < 4;
            index++) {
          var
          variantItem =
              new System.Windows.Controls.ComboBoxItem();
          if (index == 0) {
            variantItem.Content =
                CommonCore.Properties.Resources.sDefaultOld;
          }
          if (index == 1) {
            variantItem.Content =
                CommonCore.Properties.Resources.sSimple;
          }
          if (index == 2) {
            variantItem.Content =
                CommonCore.Properties.Resources.sFull;
          }
          if (index == 3) {
            variantItem.Content =
                CommonCore.Properties.Resources.sPro;
          }
          variantItem.Tag = index;
          this.comboBoxSecond.Items.Add(
              variantItem);
        }
        // Runs after both combos are filled, so the stored index has an item to select.
        this.comboBoxFirst.SelectedIndex =
            this.mainWindow.GetIntField(
                StringLookup.dje_zR4969SHZ_ejd(-434670389));
        this.comboBoxSecond.SelectedIndex =
            this.mainWindow.GetIntField(
                StringLookup.dje_zR4969SHZ_ejd(-434670909));
        // Convert.ToBoolean turns any nonzero int into true. For example, a stored 2 checks the
        // box, and the next save writes it back as 1.
        this.checkSetting7.IsChecked =
            System.Convert.ToBoolean(
                this.mainWindow.GetIntField(
                    StringLookup.dje_zR4969SHZ_ejd(-434686086)));
        this.checkSetting4.IsChecked =
            System.Convert.ToBoolean(
                this.mainWindow.GetIntField(
                    StringLookup.dje_zR4969SHZ_ejd(-434694089)));
        this.checkSetting5.IsChecked =
            System.Convert.ToBoolean(
                this.mainWindow.GetIntField(
                    StringLookup.dje_zR4969SHZ_ejd(-434669990)));
        this.checkSetting6.IsChecked =
            System.Convert.ToBoolean(
                this.mainWindow.GetIntField(
                    StringLookup.dje_zR4969SHZ_ejd(-434694105)));
        this.textBlockTitle.Text =
            StringLookup.dje_zR4969SHZ_ejd(-434642596) +
            CommonCore.Properties.Resources.sNastaveni;
        // Attached only after every control holds its loaded value, so from here on each user
        // change saves.
        this.textFileName.TextChanged +=
            new System.Windows.Controls.TextChangedEventHandler(
                this.TextFileName_TextChanged);
        this.checkSetting1.Checked +=
            new System.Windows.RoutedEventHandler(this.Setting_Changed);
        this.checkSetting2.Checked +=
            new System.Windows.RoutedEventHandler(this.Setting_Changed);
        this.checkSetting7.Checked +=
            new System.Windows.RoutedEventHandler(this.Setting_Changed);
        this.comboBoxFirst.SelectionChanged +=
            new System.Windows.Controls.SelectionChangedEventHandler(
                this.ComboBox_SelectionChanged);
        this.checkSetting4.Checked +=
            new System.Windows.RoutedEventHandler(this.Setting_Changed);
        this.checkSetting5.Checked +=
            new System.Windows.RoutedEventHandler(this.Setting_Changed);
        this.checkSetting6.Checked +=
            new System.Windows.RoutedEventHandler(this.Setting_Changed);
        this.comboBoxSecond.SelectionChanged +=
            new System.Windows.Controls.SelectionChangedEventHandler(
                this.ComboBox_SelectionChanged);
        this.labelSetting3.Content =
            CommonCore.Properties.Resources.sDTsoubor +
            StringLookup.dje_zR4969SHZ_ejd(-434671531) +
            CommonCore.Properties.Resources.sOdCasu.ToLower(
            );
      }
    }
    /// <summary>
    /// Bound to ApplicationCommands.Help in the XAML; the empty body means the command has no
    /// effect.
    /// </summary>
    public void OnNoOpExecuted(
        object sender, System.Windows.Input.ExecutedRoutedEventArgs
                                      e) {}
    /// <summary>
    /// Bound to ApplicationCommands.Close, so that command closes this window.
    /// </summary>
    public void OnCloseExecuted(
        object sender, System.Windows.Input.ExecutedRoutedEventArgs
                                      e) {
      this.Close();
    }
    private
    void MainTabs_SelectionChanged(
        object sender, System.Windows.Controls.SelectionChangedEventArgs
                                      e) {
      // Each time the data tab is selected, a new KeyVariantWindow is built and replaces the one
      // stored in mainWindow.statusPanel. Its Content is then moved into the tab.
      if (this.mainTabs.SelectedItem == this.tabData) {
        this.mainWindow.statusPanel =
            new KeyVariantWindow(this.mainWindow);
        this.tabData.Content =
            this.mainWindow.statusPanel.Content;
      }
    }
    private
    void ShowPassword_Checked(
        object sender, System.Windows.RoutedEventArgs
                                      e) {
      // The text is copied when switching views, so an edit made in either box survives the
      // toggle.
      this.passwordBox.Visibility = System.Windows.Visibility.Hidden;
      this.textPasswordPlain.Visibility = System.Windows.Visibility.Visible;
      this.textPasswordPlain.Text = this.passwordBox.Password;
    }
    private
    void ShowPassword_Unchecked(
        object sender, System.Windows.RoutedEventArgs
                                      e) {
      this.passwordBox.Visibility = System.Windows.Visibility.Visible;
      this.textPasswordPlain.Visibility = System.Windows.Visibility.Hidden;
      this.passwordBox.Password = textPasswordPlain.Text;
    }
    private
    void TestConnection_Click(
        object sender, System.Windows.RoutedEventArgs
                                      e) {
      // The first statement always runs. The count that follows then chooses between a fixed
      // statement and one built from the current time and the four connection fields. A failing
      // connection or statement is shown as an error (HandleCommError), as the other windows
      // show theirs.
      try {
      this
          .ExecuteQuery(
              StringLookup.dje_zR4969SHZ_ejd(-434642616), SettingsWindow3.DatabaseType.SQLite);
      if (this.GetRecordCount(
              SettingsWindow3.DatabaseType.SQLite) == 0) {
        this.ExecuteQuery(
            StringLookup.dje_zR4969SHZ_ejd(-434642441),
            SettingsWindow3.DatabaseType.SQLite);
      } else {
        // Each field has single quotes doubled, so a value such as O'Neil becomes O''Neil and
        // stays inside one SQL string literal.
        this.ExecuteQuery(
            StringLookup.dje_zR4969SHZ_ejd(-434642547) + System.DateTime.Now.ToString()
            +
            StringLookup.dje_zR4969SHZ_ejd(-434642333) +
                this.textUser.Text.Replace("'", "''") +
                StringLookup.dje_zR4969SHZ_ejd(-434642333) +
                textServer.Text.Replace("'", "''") +
                StringLookup.dje_zR4969SHZ_ejd(-434642333) +
                textDatabase.Text.Replace("'", "''") +
                StringLookup.dje_zR4969SHZ_ejd(-434642333) +
                (textPasswordPlain.Visibility == System.Windows.Visibility.Visible ? textPasswordPlain.Text : passwordBox.Password).Replace("'", "''") +
                StringLookup.dje_zR4969SHZ_ejd(-434642407),
          SettingsWindow3.DatabaseType.SQLite);
      }
      } catch (System.Exception ex) {
        this.mainWindow.HandleCommError(ex, true);
      }
    }
    /// <summary>
    /// Metoda která zapíše vstupní query do db por SQL databazi v zavizlosti na
    /// typu zadaném dle SQL nebo sqLite
    /// </summary>
    /// <param name="sqlQuery">String obsahující příkaz sqlQuery</param>
    /// <param name="dbType">Enumerator definující typ DB</param>
    private void ExecuteQuery(
        string
            sqlQuery,
        SettingsWindow3
            .DatabaseType dbType) {
      // Any DatabaseType value other than the two cases does nothing.
      switch (dbType) {
        case SettingsWindow3.DatabaseType.
            SQLite: {
          // Uses the same Paths argument as GetRecordCount, so both methods work against the same
          // SQLite source.
          var
          connection =
              database.CreateConnection(
                  mainWindow.Paths
                      .ConnectionString);
          connection.Open();
          {
            var
            command =
                new System.Data.SQLite.SQLiteCommand(
                    sqlQuery, connection);
            command.ExecuteNonQuery();
          }
          connection.Close();
        } break;
        case SettingsWindow3.DatabaseType.
            SqlServer: {
          var
          connection =
              new System.Data.SqlClient.SqlConnection(this.connectionString);
          connection.Open();
          {
            // The command is built empty, and its type, text and connection are then set one by
            // one before it runs.
            var
            command =
                new System.Data.SqlClient.SqlCommand(
                    );
            command.CommandType =
                System.Data.CommandType.Text;
            command.CommandText =
                sqlQuery;
            command.Connection =
                connection;
            command.ExecuteNonQuery();
          }
          connection.Close();
        } break;
      }
    }
    /// <summary>
    /// Metoda která vrací int zadaného dotazu z vstupního querry
    /// </summary>
    /// <param name="dbType">Typ databaze ke zpracování</param>
    /// <returns>Intager obsahující data</returns>
    private int GetRecordCount(
        SettingsWindow3
            .DatabaseType dbType) {
      // Both branches run the same scalar statement. Convert.ToInt32 turns a null result into 0,
      // which TestConnection treats as the empty case. Any other DatabaseType value returns -1.
      switch (dbType) {
        case SettingsWindow3.DatabaseType.
            SQLite: {
          var
          connection =
              database.CreateConnection(
                  mainWindow.Paths
                      .ConnectionString);
          connection.Open();
          int result;
          {
            var
            command =
                new System.Data.SQLite.SQLiteCommand(
                    StringLookup.dje_zR4969SHZ_ejd(-434642400),
                    connection);
            result = System.Convert.ToInt32(
                command.ExecuteScalar());
          }
          connection.Close();
          return result;
        }
        case SettingsWindow3.DatabaseType.
            SqlServer: {
          var
          connection =
              new System.Data.SqlClient.SqlConnection(this.connectionString);
          connection.Open();
          int result;
          {
            var
            command =
                new System.Data.SqlClient.SqlCommand(
                    );
            command.CommandType =
                System.Data.CommandType.Text;
            command.CommandText =
                StringLookup.dje_zR4969SHZ_ejd(-434642400);
            command.Connection =
                connection;
            result = System.Convert.ToInt32(
                command.ExecuteScalar());
          }
          connection.Close();
          return result;
        }
        default:
          break;
      }
      return -1;
    }
    /// <summary>
    /// Whichever checkbox changed, SaveSettings writes every field and the whole file again, not
    /// just the sender's value.
    /// </summary>
    private
    void Setting_Changed(
        object sender, System.Windows.RoutedEventArgs
                                      e) {
      this.SaveSettings(sender);
    }
    private
    void ResetSettings_Click(
        object sender, System.Windows.RoutedEventArgs
                                      e) {
      // The reset is done by the main window; this dialog's controls are not reloaded afterwards.
      this.mainWindow.ResetSettings();
      this.mainWindow.ShowMessage(
          CommonCore.Properties.Resources.sPrikazProveden);
    }
    private
    void DeleteButton_Click(
        object sender, System.Windows.RoutedEventArgs
                                      e) {
      // Nothing is deleted unless the user answers Yes. The buttons are told apart by comparing
      // sender with each field.
      if (this.mainWindow.AskUser(
              CommonCore.Properties.Resources.sPozor +
              StringLookup.dje_zR4969SHZ_ejd(-434635825) + CommonCore.Properties.Resources.sSmazatSlozky +
              StringLookup.dje_zR4969SHZ_ejd(-434695048) + CommonCore.Properties.Resources.sPokracovat) ==
          Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes) {
        if (sender == this.buttonDeleteFirst)
          this.DeleteAllFiles(
              this.mainWindow.ArchiveFolder);
        if (sender == this.buttonDeleteSecond)
          this.DeleteAllFiles(
              this.mainWindow.SettingsFolder);
        if (sender == this.buttonDeleteThird)
          this.DeleteAllFiles(
              this.mainWindow.ExportFolder);
        // Deletes only files matching three fixed patterns in ArchiveFolder, so it leaves the
        // other two folders alone.
        if (sender == this.buttonDeleteAll) {
          this.DeleteFiles(
              this.mainWindow.ArchiveFolder,
              StringLookup.dje_zR4969SHZ_ejd(-434642236));
          this.DeleteFiles(
              this.mainWindow.ArchiveFolder,
              StringLookup.dje_zR4969SHZ_ejd(-434642185));
          this.DeleteFiles(
              this.mainWindow.ArchiveFolder,
              StringLookup.dje_zR4969SHZ_ejd(-434642207));
        }
        // Shown after any confirmed delete, once every deletion has finished without throwing.
        this.mainWindow.ShowMessage(
            CommonCore.Properties.Resources.sPrikazProveden);
      }
    }
    /// <summary>
    /// Searches only the top level of the folder, so subfolders and their files stay.
    /// Directory.GetFiles throws if the folder does not exist, and a file that cannot be deleted
    /// stops the loop, leaving the rest in place.
    /// </summary>
    internal
    void DeleteFiles(
        string folder, string searchPattern) {
      string[] files = System.IO.Directory.GetFiles(
          folder, searchPattern);
      foreach (string file in
                   files) {
        System.IO.File.Delete(file);
      }
    }
    /// <summary>
    /// Same as DeleteFiles but with no pattern, so every file at the top level of the folder is
    /// removed.
    /// </summary>
    internal
    void DeleteAllFiles(string folder) {
      string[] files =
          System.IO.Directory.GetFiles(folder);
      foreach (string file in
                   files) {
        System.IO.File.Delete(file);
      }
    }
    /// <summary>
    /// Fires on every keystroke, so each character typed rewrites the settings file.
    /// </summary>
    private
    void TextFileName_TextChanged(
        object sender, System.Windows.Controls.TextChangedEventArgs
                                      e) {
      this.SaveSettings(sender);
    }
    private
    void SaveSettings(
        object sender) {
      // Every row gets the same values from the controls, while the reads elsewhere use only row
      // 0.
      foreach (System.Data.DataRow row in
               this.mainWindow.SettingsTable.Rows) {
        // A copy of the whole table is taken before each row is written, so the catch block can
        // restore the earlier values.
        System.Data.DataTable backup =
            this.mainWindow.SettingsTable
                .Copy();
        try {
          System.Data.DataRowExtensions.SetField<string>(
              row,
              StringLookup.dje_zR4969SHZ_ejd(-434694215), this.textFileName.Text);
          // No selection (-1) is stored as 0, so the file never holds -1 for either combo.
          System.Data.DataRowExtensions.SetField<int>(
              row,
              StringLookup.dje_zR4969SHZ_ejd(-434670389),
              this.comboBoxFirst.SelectedIndex == -1
                  ? 0
                  : this.comboBoxFirst.SelectedIndex);
          // An indeterminate checkbox (IsChecked null) is stored as 0, the same as unchecked.
          System.Data.DataRowExtensions.SetField<int>(
              row,
              StringLookup.dje_zR4969SHZ_ejd(-434686086),
              this.checkSetting7.IsChecked == true
                  ? 1
                  : 0);
          System.Data.DataRowExtensions.SetField<int>(
              row,
              StringLookup.dje_zR4969SHZ_ejd(-434670062),
              this.checkSetting1.IsChecked == true
                  ? 1
                  : 0);
          System.Data.DataRowExtensions.SetField<int>(
              row,
              StringLookup.dje_zR4969SHZ_ejd(-434694553), this.checkSetting2.IsChecked == true
                                                 ? 1
                                                 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              row,
              StringLookup.dje_zR4969SHZ_ejd(-434694089),
              this.checkSetting4.IsChecked == true ? 1 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              row,
              StringLookup.dje_zR4969SHZ_ejd(-434669990),
              this.checkSetting5.IsChecked == true ? 1 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              row,
              StringLookup.dje_zR4969SHZ_ejd(-434694105),
              this.checkSetting6.IsChecked == true ? 1 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              row,
              StringLookup.dje_zR4969SHZ_ejd(-434670909),
              this.comboBoxSecond.SelectedIndex == -1 ? 0 : this.comboBoxSecond.SelectedIndex);
        } catch {
          // When any SetField fails, the main window rebuilds and reloads its table. Then the
          // backup's row 0 is copied in by column position, so the rebuilt table must have at
          // least as many columns as the backup, in the same order.
          this.mainWindow.CreateRecordTable();
          this.mainWindow.LoadRecordTable();
          for (
              int i = 0;
              i < backup.Rows[0].ItemArray.Length;
              i++) {
            System.Data.DataRowExtensions.SetField<object>(
                this.mainWindow.SettingsTable
                        .Rows[0],
                i, backup.Rows[0].ItemArray[i]);
          }
          // After the restore, the current control values are written over row 0 again, so the
          // user's latest change is kept.
          System.Data.DataRowExtensions.SetField<string>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434694215), this.textFileName.Text);
          System.Data.DataRowExtensions.SetField<int>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434670389),
              this.comboBoxFirst.SelectedIndex == -1 ? 0 : this.comboBoxFirst.SelectedIndex);
          System.Data.DataRowExtensions.SetField<int>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434686086),
              this.checkSetting7.IsChecked == true ? 1 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434670062),
              this.checkSetting1.IsChecked == true ? 1 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434694553), this.checkSetting2.IsChecked == true ? 1 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434694089),
              this.checkSetting4.IsChecked == true ? 1 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434669990),
              this.checkSetting5.IsChecked == true ? 1 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434694105),
              this.checkSetting6.IsChecked == true ? 1 : 0);
          System.Data.DataRowExtensions.SetField<int>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434670909),
              this.comboBoxSecond.SelectedIndex == -1 ? 0 : this.comboBoxSecond.SelectedIndex);
        }
      }
      // ArchiveFolder always follows the saved file-name field. An empty field, for example after
      // the clear button, falls back to DataFolder plus a fixed suffix.
      this.mainWindow.ArchiveFolder =
          System.Data.DataRowExtensions.Field<string>(
              this.mainWindow.SettingsTable
                  .Rows[0],
              StringLookup.dje_zR4969SHZ_ejd(-434694215));
      if (this.mainWindow.ArchiveFolder ==
          string.Empty) {
        this.mainWindow.ArchiveFolder =
            this.mainWindow.DataFolder +
            StringLookup.dje_zR4969SHZ_ejd(-434691700);
      }
      // DataTable.WriteXml throws if the table has no name, so the name is set just before
      // writing.
      this.mainWindow.SettingsTable.TableName =
          StringLookup.dje_zR4969SHZ_ejd(-434680944);
      // WriteSchema stores the column types with the data, so reading the file back gives the int
      // and string columns that the Field calls expect.
      this.mainWindow.SettingsTable.WriteXml(
          this.mainWindow.SettingsFolder +
          StringLookup.dje_zR4969SHZ_ejd(-434680955),
          System.Data.XmlWriteMode.WriteSchema);
    }
    private
    void FileNameButton_Click(
        object sender, System.Windows.RoutedEventArgs
                                      e) {
      // Setting Text fires TextChanged, which saves at once. A cancelled dialog returns an empty
      // string, which leaves the folder as it was.
      if (sender == this.buttonBrowse) {
        string folder =
            this.ChooseArchiveFolder();
        if (folder != string.Empty) {
          this.textFileName.Text = folder;
          this.textFileName.ToolTip = this.mainWindow.CreateWarningPanel(textFileName.Text);
        }
      }
      // Clearing the text also saves through TextChanged and removes the warning tooltip that
      // browsing set.
      if (sender == this.buttonClearFileName) {
        this.textFileName.Text = string.Empty;
        this.textFileName.ToolTip = null;
      }
      // Called after either button, once the text has already been saved.
      this.mainWindow.UpdateToolTips();
    }
    private
    string ChooseArchiveFolder() {
      // A save dialog is used to pick a location. Two fixed substrings are removed from the chosen
      // name to get the folder path.
      Microsoft.Win32.SaveFileDialog dialog =
          new Microsoft.Win32.SaveFileDialog();
      dialog.Title =
          StringLookup.dje_zR4969SHZ_ejd(-434642275);
      dialog.Filter =
          StringLookup.dje_zR4969SHZ_ejd(-434642246);
      dialog.FileName =
          StringLookup.dje_zR4969SHZ_ejd(-434642085);
      if (dialog.ShowDialog() == true) {
        string
            fileName = dialog.FileName;
        fileName =
            fileName.Replace(StringLookup.dje_zR4969SHZ_ejd(-434642092),
                                       string.Empty);
        fileName = fileName.Replace(
            StringLookup.dje_zR4969SHZ_ejd(-434642063),
            string.Empty);
        // The folder is created when missing, so the returned path always exists when it goes back
        // into the text box.
        if (!System.IO.Directory.Exists(fileName)) {
          System.IO.Directory.CreateDirectory(fileName);
        }
        // A fixed suffix is appended to the returned path. An empty string means the dialog was
        // cancelled.
        return fileName + StringLookup.dje_zR4969SHZ_ejd(-434691688);
      }
      return string.Empty;
    }
    private
    void ComboBox_SelectionChanged(
        object sender, System.Windows.Controls.SelectionChangedEventArgs
                                      e) {
      // Both combo boxes share this handler, and any selection change saves the full set of
      // fields.
      this.SaveSettings(sender);
    }
    /// <summary>
    /// The database that ExecuteQuery and GetRecordCount work on.
    /// </summary>
    internal enum DatabaseType { SQLite, SqlServer }
  }
}
