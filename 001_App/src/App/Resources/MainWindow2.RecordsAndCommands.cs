/*
 * Handles station records and device commands for the main window. Base64 "BITMAP" cells from a
 * station's PROTOCOLS table open the copy dialog or become a panel of value labels. RecordsGrid
 * rows, backed by controller.ExtraSettings, are navigated, added and deleted. Getters marshal
 * reads of the command, sub-command, protocol, address and port controls onto the UI dispatcher so
 * worker threads can call them. ReadDeviceFile builds an ElgasII driver stack over a file-backed
 * interface, asks for a command on the UI thread, runs it and saves the result.
 */
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Devices;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Protocols;
using Telves.Comms.Win.Communication;

namespace App.Resources
{
  public sealed partial class MainWindow2 : Window
  {
        // Funkce protokolu ELGAS_II přijímající volby v okně______________________________________________________________________________________

        internal void ShowRecordDialog(StationPanel dvr)
    {
      // The PROTOCOLS record must exist before the table is queried; otherwise only a status
      // message is shown.
      if (settings.RecordExists(dvr.stanice_CS, ("PROTOCOLS")))
      {
        DataTable dt = settings.QueryTable(dvr.stanice_CS, "PROTOCOLS");

        frmCopyDevice dmg = new frmCopyDevice(controller);
        // dvr.Nastenka_ID is used as a row index and the cell is found by the BITMAP column's
        // position. The cell must hold a base64 string, or the cast or FromBase64String throws,
        // and nothing here catches it.
        dmg.FileData = new MemoryStream(Convert.FromBase64String((string)dt.Rows[dvr.Nastenka_ID].ItemArray[dt.Columns.IndexOf("BITMAP")]));
        // The dialog opens only when LoadContent reports that the stream parsed.
        if (dmg.LoadContent(dmg.FileData))
        {
          // closeOnSave is set before ShowDialog because ShowDialog blocks until the window
          // closes.
          dmg.closeOnSave = true;
          dmg.ShowDialog();
        }
      }
      else controller.ShowStatusMessage(Strings.FetchLabel117());
    }

   

    internal void ShowEditDialog(StationPanel dvr)
    {
      if (settings.RecordExists(dvr.stanice_CS, ("PROTOCOLS")))
      {
        DataTable dt = settings.QueryTable(dvr.stanice_CS, "PROTOCOLS");

        ArchiveWindow2 dj = new ArchiveWindow2(controller);
        // ArchiveWindow2 loads by the station key itself rather than from the queried table.
        dj.LoadFile(dvr.stanice_CS);
        dj.minimizeOnSave = true;
        dj.ShowDialog();
      }
      else controller.ShowStatusMessage(Strings.FetchLabel117());
    }

    internal StackPanel BuildValuePanel(StationPanel dvr)
    {
      StackPanel panel = new StackPanel();
      BrushConverter converter = new BrushConverter();
      // The background brush is parsed from string-table colour text outside the try, so a bad
      // colour string throws to the caller.
      panel.Background = (Brush)converter.ConvertFromString(StringTable.Get(1752794431));
      // Any exception while querying, decoding or parsing is swallowed, and the panel is returned
      // with whatever lines were added before the failure.
      try
      {
        if (settings.RecordExists(dvr.stanice_CS, ("PROTOCOLS")))
        {
          DataTable dt = settings.QueryTable(dvr.stanice_CS, "PROTOCOLS");
          MemoryStream msm = new MemoryStream(Convert.FromBase64String((string)dt.Rows[dvr.Nastenka_ID].ItemArray[dt.Columns.IndexOf("BITMAP")]));
          ContentDT content = new ContentDT(msm, true);
          _ = content.treeStructure;
          ActualStructure structure = content.CreateActualStructureFromContentDT(false);

          foreach (ActualNodeStructure node in structure.Nodes)
          {
            StackPanel line = new StackPanel();
            line.Orientation = Orientation.Horizontal;
            // Only measured values and counters get labels. Other nodes still add an empty line at
            // the next step, so the panel has one child per node.
            if (((OBJEKTDATA)node.Velicina).Typ.In(new TYP[] { TYP.MEASURED_VALUE, TYP.COUNTER }))
            {
              Label markLabel = new Label();
              markLabel.Content = node.Mark;
              markLabel.FontSize = 14;
              markLabel.Margin = new Thickness(10, 10, 10, 10);
              // Fixed widths keep the columns aligned across lines: 80 + 120 + 80 plus six margins
              // of 10 gives 340 units per line.
              markLabel.Width = 80;

              Label valueLabel = new Label();
              valueLabel.Content = node.ValueString;
              valueLabel.FontSize = 14;
              valueLabel.Margin = new Thickness(10, 10, 10, 10);
              valueLabel.Width = 120;

              Label unitLabel = new Label();
              unitLabel.Content = node.Unit;
              unitLabel.FontSize = 14;
              unitLabel.Margin = new Thickness(10, 10, 10, 10);
              unitLabel.Width = 80;

              line.Children.Add(markLabel);
              line.Children.Add(valueLabel);
              line.Children.Add(unitLabel);
            }
            panel.Children.Add(line);
          }
        }
      }
      catch
      {
      }
      return panel;
    }

    private void OnNavigateClicked(object sender, RoutedEventArgs ev)
    {
      // The checks are independent ifs, and each compares the sender with a different button, so
      // only the matching branch acts.
      if (sender == FirstButton)
      {
        RecordsGrid.SelectedIndex = 0;
      }
      // Previous stops at row 0; with no selection (-1) nothing changes.
      if (sender == PreviousButton && RecordsGrid.SelectedIndex > 0)
      {
        RecordsGrid.SelectedIndex -= 1;
      }
      // Next stops at the last row. With no selection and 3 items, -1 != 2, so the selection moves
      // to row 0.
      if (sender == NextButton && RecordsGrid.SelectedIndex != RecordsGrid.Items.Count - 1)
      {
        RecordsGrid.SelectedIndex += 1;
      }
      if (sender == LastButton)
      {
        RecordsGrid.SelectedIndex = RecordsGrid.Items.Count - 1;
      }
      if (sender == DeleteButton)
      {
        // At least one row must remain; trying to delete the only row shows an error instead.
        if (RecordsGrid.Items.Count > 1)
        {
          int index = RecordsGrid.SelectedIndex;
          if (index < 0) return;
          // OnSelectionChanged is detached while the row is removed, the grid rebound and the
          // index reset, so these steps do not raise it. It is reattached after the new selection
          // is set.
          RecordsGrid.SelectionChanged -= OnSelectionChanged;
          controller.ExtraSettings.Rows.Remove(((DataRowView)RecordsGrid.SelectedItem).Row);
          // Rebinding to a new DataView over the changed table refreshes the grid's items.
          RecordsGrid.ItemsSource = new DataView(controller.ExtraSettings);
          SaveItemsTable();
          // The selection moves to the preceding row: deleting row 3 selects row 2, and deleting
          // row 0 selects the new row 0.
          if (index == 0) RecordsGrid.SelectedIndex = index;
          else RecordsGrid.SelectedIndex = index - 1;
          RecordsGrid.SelectionChanged += OnSelectionChanged;
        }
        else controller.ShowError(Strings.FetchLabel102());
      }
      if (sender == AddButton)
      {
        // After EditRow, the last item is selected and the table is saved.
        controller.EditRow(RecordsGrid, true, true);
        RecordsGrid.SelectedIndex = RecordsGrid.Items.Count - 1;
        SaveItemsTable();
      }
    }

    //ODCHYT OPERACE
    /// <summary>
    /// COM odpoved
    /// </summary>
    /// <returns></returns>
    internal COMMAND GetCommand()
    {
      COMMAND back = COMMAND.GET_DATA_2;

      // Invoke runs the lambda synchronously on the UI thread and blocks the caller until it ends,
      // so back holds the selected item's tag on return. With no selection, .Tag throws and Invoke
      // rethrows to the caller.
      Application.Current.Dispatcher.Invoke(() =>
        {
          back = (COMMAND)((ComboBoxItem)this.CommandBox.SelectedItem).Tag;
        });

      return back;
    }

    internal SUB_COMMAND GetSubCommand()
    {
      SUB_COMMAND back = SUB_COMMAND.NONE;

      Application.Current.Dispatcher.Invoke(() =>
      {
        back = (SUB_COMMAND)((ComboBoxItem)this.SecondCombo.SelectedItem).Tag;
      });

      return back;
    }

    internal PROTOCOLS GetProtocol()
    {
      int volPro = 0;
      Application.Current.Dispatcher.Invoke(() =>
      {
        volPro = this.COMtypeProtocol.SelectedIndex;
      });

        // The combo index maps directly to a protocol. Any index outside 0–8, including -1 for no
        // selection, falls back to ICM_Simple.
        if (volPro == 0) return PROTOCOLS.ICM_Simple;
        else if (volPro == 1) return PROTOCOLS.ICON;           //* ICON               
        else if (volPro == 2) return PROTOCOLS.IMPACT_SIMPLE;        //* IM PACT                                 
        else if (volPro == 3) return PROTOCOLS.EG_SIMPLE;          //* EG                              
        else if (volPro == 4) return PROTOCOLS.EC_SIMPLE;            //* EC                             
        else if (volPro == 5) return PROTOCOLS.ECOSIMPLE;             //* ECO							
        else if (volPro == 6) return PROTOCOLS.UNIMOD;                   //* UNIMOD		                   
        else if (volPro == 7) return PROTOCOLS.EL11;
        else if (volPro == 8) return PROTOCOLS.IM_SIMPLE;             //* IM
			  else return PROTOCOLS.ICM_Simple;
    

    }

    internal UInt16 GetAddress()
    {
      UInt16 back = 0;
      Application.Current.Dispatcher.Invoke(() =>
      {
        // Non-numeric text throws FormatException and values above 65535 throw OverflowException,
        // both rethrown by Invoke to the caller.
        back = Convert.ToUInt16(Tb_addressStation_dj.Text);
      });
      return back;
    }

    internal Byte GetPort()
    {
      Byte back = 0;

      Application.Current.Dispatcher.Invoke(() =>
      {
        // The port must parse as 0–255; "300", for example, throws OverflowException.
        back = Convert.ToByte(Tb_addressStationInternal_dj.Text);
      });
      return back;
    }

    private void OnBrowseClicked(object sander, RoutedEventArgs ev)
    {
			bool ab;
			Microsoft.Win32.OpenFileDialog pk;
			string pi;
			pk = new Microsoft.Win32.OpenFileDialog();
			pk.InitialDirectory = controller.ActiveVersion;

			// The filter lists every file under the single label TEMPLATE.
			const String aDPocTab="TEMPLATE|*.*";
			
			pk.Filter = aDPocTab;
			// ShowDialog returns bool?, so comparing with true treats both cancel (false) and null
			// as no choice.
			ab = pk.ShowDialog() == true;
			if (ab)
			{
				pi = System.IO.Path.GetFullPath(pk.FileName);
				FilePathLabel.Content = pi;
				FilePathLabel.ToolTip = controller.CreateMessagePanel(pi);
			}
    }

    private void OnSourceSelectionChanged(object sander, SelectionChangedEventArgs ev)
    {
      UpdateVisibility();
    }

	internal void UpdateVisibility()
	{
		// All three panels are collapsed first and re-shown per command, so switching commands
		// hides the previous command's panel.
		ButtonPanel.Visibility = Visibility.Collapsed;
		SecondCombo.Visibility = Visibility.Collapsed;
		ActionPanel.Visibility = Visibility.Collapsed;

		if (CommandBox.SelectedItem != null)
			{
				if ((COMMAND)((ComboBoxItem)CommandBox.SelectedItem).Tag == COMMAND.UPDATE)
				{
					ButtonPanel.Visibility = Visibility.Visible;
				}
        if ((COMMAND)((ComboBoxItem)CommandBox.SelectedItem).Tag == COMMAND.WRITE_DATA)
        {
          SecondCombo.Visibility = Visibility.Visible;
        }
				if ((COMMAND)((ComboBoxItem)CommandBox.SelectedItem).Tag == COMMAND.GET_DATA_3)
				{
					// GET_DATA_3 shows no panel; it only warns through the status bar when
					// CheckFileExists returns false.
					if (!CheckFileExists())	controller.ShowStatusMessage(StringTable.Get(1752758056));
				}
				if ((COMMAND)((ComboBoxItem)CommandBox.SelectedItem).Tag == COMMAND.FACTORY_ACCESS)
				{
					ActionPanel.Visibility = Visibility.Visible;
				}
			}
	}

	//Short name 
	internal String TranslateCommandName(String nameRiskyUnitStr)
		{
      string risNameOut;
			// Four fixed command names map to fixed identifiers, and any other input, including
			// null, yields "----- UNKNOW".
			if (nameRiskyUnitStr == "TRANSFER_KEY")
      {
        risNameOut = "CountTransferKeyStatIEC";
      }
      else if (nameRiskyUnitStr == "SET_PLOMB")
      {
        risNameOut = ("Plombséals_");
      }
      else if (nameRiskyUnitStr == "CLR_PLOMB")
      {
        risNameOut = ("CResetSealInstall");
      }
      else if (nameRiskyUnitStr == "TRUNCATE_ARCHIVE_DATA")
      {
        risNameOut = ("CResetArchives");
      }
      else risNameOut = ("----- UNKNOW");

      return risNameOut;
		}

    private void OnPasswordToggleClicked(object sender, RoutedEventArgs ev)
    {
      UpdatePasswordVisibility();
    }

    internal string BuildPath(string name)
    {
      // No separator is inserted between DataDirectory and name, so the result depends on how
      // DataDirectory ends.
      return settings.DataDirectory + name + StringTable.Get(1752756329);
    }

    internal void UpdatePasswordVisibility()
    {
      // SecondCheck shows only when PasswordToggle is checked, and ContentHost only when both
      // checks are set. Showing ContentHost also checks the TimerControl's ActionRadio, and the
      // cast throws if the content is another type.
      SecondCheck.Visibility = Visibility.Collapsed;
      ContentHost.Visibility = Visibility.Collapsed;

      if (PasswordToggle.IsChecked == true)
      {
        SecondCheck.Visibility = Visibility.Visible;
        if (SecondCheck.IsChecked == true)
        {
          ContentHost.Visibility = Visibility.Visible;
          ((TimerControl)ContentHost.Content).ActionRadio.IsChecked = true;
        }
      }
    }

    internal void UpdateRecord(UInt32 rtvarchiv, String datumCas, UInt32 radekPocet)

    {         
      // The arguments are packed into an ItemUpdater. The station is looked up from the archive
      // value, and the UI update is dispatched only when a station is found, so unknown values are
      // ignored.
      ItemUpdater v = new ItemUpdater();
      v.Action = datumCas;
      v.Step = rtvarchiv;
      v.StepValue = radekPocet;
      v.Station = GetConnectionInfo(v.Step);
      if (v.Station != null)
      {
        Application.Current.Dispatcher.Invoke(v.SetStationStep);
      }
    }

        // Odchyt typu archivu
    internal ARCHIVETYPE GetArchiveType(SUB_COMMAND arch)
    {
      // Sub-commands not listed, such as NONE, fall back to SHORT_PERIOD_ARCHIVE.
      ARCHIVETYPE n = ARCHIVETYPE.SHORT_PERIOD_ARCHIVE;
      
      switch (arch)
      {
        case SUB_COMMAND.SHORT_PERIOD_ARCHIVE: n = ARCHIVETYPE.SHORT_PERIOD_ARCHIVE; break;
        case SUB_COMMAND.STANDARD_MONTH_ARCHIVE: n = ARCHIVETYPE.STANDARD_MONTH_ARCHIVE; break;
        case SUB_COMMAND.YEAR_ARCHIVE: n = ARCHIVETYPE.YEAR_ARCHIVE; break;
        case SUB_COMMAND.STANDARD_DAY_ARCHIVE: n = ARCHIVETYPE.STANDARD_DAY_ARCHIVE; break;
        case SUB_COMMAND.GET_ACTUAL_DATA_SINGLE: n = ARCHIVETYPE.ACTUAL_DATA; break;
        case SUB_COMMAND.EVENT_ALARM_ARCHIVE: n = ARCHIVETYPE.EVENT_ALARM_ARCHIVE; break;
        case SUB_COMMAND.ALARM_ARCHIVE: n = ARCHIVETYPE.ALARM_ARCHIVE; break;
        case SUB_COMMAND.BILLING_YEAR_ARCHIVE: n = ARCHIVETYPE.BILLING_YEAR_ARCHIVE; break;
        case SUB_COMMAND.BILLING_MONTH_ARCHIVE: n = ARCHIVETYPE.BILLING_MONTH_ARCHIVE; break;
      }
      return n;
    }

    private void OnLoadFilesRequested(object sender, RoutedEventArgs ev)
    {
      string stnProtocolsBase = controller.GetDataFolder() + Path.DirectorySeparatorChar + "ProtocolsBase";
      if (Directory.Exists(stnProtocolsBase))
      {
        // The placeholder is added before any worker starts.
        FileList.Items.Add(new PlaceholderControl());

        string[] filesPK = Directory.GetFiles(stnProtocolsBase, "*.PACKG");
        for (Int32 pf = 0; pf <= filesPK.Length; pf++)
        {
          FileLoadWorker depraioWht = new FileLoadWorker();
          depraioWht.Owner = this;
          depraioWht.Number = pf;
          // Task.Run is not awaited, so this handler returns at once while the workers run
          // concurrently on the thread pool, each with this window and its own number.
          Task.Run(depraioWht.SendNumber);
        }
      }
    }

    internal void ReadDeviceFile(string sourceMeasureInst)
    {
      // The closure carries Owner and Command so the dispatcher call can write the user's choice
      // back for this thread to read.
      CommandSelectionClosure p = new CommandSelectionClosure();
      p.Owner = this;

      // The device is set up for a file source with address and port 0, at most 3 consecutive
      // reading errors and a maximum data length of 1024.
      ElgasIIDevice dDevice = new ElgasIIDevice
      {
        Address = 0,
        Port = 0,
        ProtocolType = PROTOCOLS.ICM_Simple,
        MaxReadingErrorsCountInLine = 3,
        MaxDataLength = 1024,
        ID_KEY = KeyManager.EnumKey.NONE,
        KEY = new byte[0],
        Kryptuj = false,
        ProgramOEM = default(OEM_Version),
        SourceUserPasswordsKeys = EnumSourcePasswordsKeys.SERVER,
        SourceFactoryPasswordsKeys = EnumSourcePasswordsKeys.SERVER,
        UserAccesToSourcePasswordsKeys = string.Empty,
        FactoryAccesToSourcePasswordsKeys = string.Empty,
        souborDT = new ContentDT()
      };

      string dataFolder = controller.GetDataFolder();
      // The whole .ADLT file is read into memory; a missing file throws before any driver object
      // is built.
      MemoryStream msm = new MemoryStream(File.ReadAllBytes(dataFolder + Path.DirectorySeparatorChar + "ProtocolsBase" + Path.DirectorySeparatorChar + sourceMeasureInst + ".ADLT"));
      // The communication interface reads replies from the in-memory stream.
      FileCommunicationInterface komunikace = new FileCommunicationInterface(new ElgasIIProtocol(), msm);
      ICommunicationProtocol komunikacniProtokol = new DeviceDriverFactory().CreateCommunicationProtocol(dDevice);

      ICommunicationCommandExecutor komunikacniExekutor = new CommunicationCommandExecutor(komunikace, null);
      IReadDataControllerFactory czrd = new ReadDataControllerFactory();
      ElgasIICommandDataFactory czcd = new ElgasIICommandDataFactory(new ElgasIIProtocol(), dDevice);

      // Layers are chained from the file interface through the command executor and device command
      // executor into the driver.
      DeviceCommandExecutor czcdex = new DeviceCommandExecutor(komunikacniExekutor, komunikacniProtokol, czrd, null, dDevice);
      ElgasIIDriver driver = new ElgasIIDriver(czcdex, new ElgasIIRequestFactory(dDevice, this.HandleChannelEvent), czcd);

      // Both the driver and the device executor route user requests to HandleChannelEvent.
      driver.OnUserRequest += this.HandleChannelEvent;
      czcdex.OnUserRequest += this.HandleChannelEvent;

      // GET_DATA_2 is preset before asking. If the choice is neither UPDATE nor READ_DATA, no
      // operation runs and the default structReadData is still saved.
      p.Command = COMMAND.GET_DATA_2;
      structReadData prectene = new structReadData();

      // Invoke blocks until SelectCommand finishes on the UI thread, so p.Command holds the choice
      // afterwards.
      Application.Current.Dispatcher.Invoke(p.SelectCommand);

      if (p.Command == COMMAND.UPDATE)
      {
        prectene = driver.ExecuteOperation(p.Command, SUB_COMMAND.NONE, new object[] { dataFolder + StringTable.Get(1752756282) });
      }
      if (p.Command == COMMAND.READ_DATA)
      {
        prectene = driver.ExecuteOperation(p.Command, SUB_COMMAND.NONE, null);
      }

      CommandResult info = new CommandResult();
      info.Command = p.Command.ToString();
      // The saved target is a string-table prefix followed by BuildPath for the same instrument
      // name.
      SaveReceivedData(StringTable.Get(1752800267) + BuildPath(sourceMeasureInst), prectene, info);
    }

    private void OnGridMouseDown(object sender, MouseButtonEventArgs ev)
    {
      // FindAncestor walks up from the clicked element to its row. Clicks outside any row are
      // marked handled so the grid does not process them.
      DependencyObject source = ev.OriginalSource as DependencyObject;
      DataGridRow row = controller.FindAncestor<DataGridRow>(source);
      if (row != null)
      {
        controller.EditRow(RecordsGrid, false, true);
      }
      else ev.Handled = true;
    }

    internal OBJEKTDATA FindFirstObject(TreeStructure tree, TYP type)
    {
      ObjectFilter filter = new ObjectFilter();
      filter.FilterType = type;
      // The first match is returned at once, with ZARIZENIDATA returned as OBJEKTDATA; null means
      // no node of the type exists.
      foreach (ZARIZENIDATA item in tree.ListOfAll(filter.Matches))
      {
        return item;
      }
      return null;
    }

    internal bool GetFlag()
    {
      BoolFetcher c = new BoolFetcher();
      c.Owner = this;
      c.IsChecked = false;
      // IsChecked starts false and SetCheckedFlag may set it on the UI thread; Invoke blocks, so
      // the value is final when read.
      Application.Current.Dispatcher.Invoke(c.SetCheckedFlag);
      return c.IsChecked;
    }

    public void Refresh()
    {
      // The counter change is marshalled to the UI thread, so Refresh and Reload can be called
      // from worker threads.
      Application.Current.Dispatcher.Invoke(this.IncrementCounter);
    }

    public void Reload()
    {
      Application.Current.Dispatcher.Invoke(this.DecrementCounter);
    }
  }
}
