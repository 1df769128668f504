/*
 * Turns device read results and communication exceptions into UI effects, and builds export
 * output. ThrowOnReadError and HandleNackError check NackException codes to reset status, clear
 * the stored password, refresh the layout or show messages, and ThrowOnReadError rethrows stored
 * errors. The export helpers write report and chart PDFs, add units to DataTable column names from
 * the tree, and build header and transducer text, while the combo-box fillers supply connection
 * choices. The methods share window state such as OemVersion, ConfigBytes, ExportFolder,
 * ArchiveFolder and SettingsTable, and ApplyDeviceHeader sets the OemVersion that the OEM checks
 * read later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using static AHoHASP.HASP;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Printing;
using CommonCore;
using CommonResources = CommonCore.Properties.Resources;
using System.Drawing.Printing;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Win;

namespace App.ParamEditor
{
	public sealed partial class MainWindow : Window
	{
		/// <summary>
		/// The read result is checked in two stages. A NackException in dataObject with the
		/// bad-opening-password code is rethrown after a layout refresh. Failing that, any non-null
		/// error is recorded in LastError with its stack trace, the layout is refreshed and the
		/// error is rethrown. A result with neither returns normally.
		/// </summary>
		internal void ThrowOnReadError(structReadData k)
		{
			bool flag = k.dataObject != null;
			if (flag)
			{
				// A dataObject of any other type or code is ignored here, so control falls through
				// to the error check.
				bool flag2 = k.dataObject is NackException && ((NackException)k.dataObject).Code.In(new TYPEERRORCOMMUNICATION[]
				{
					TYPEERRORCOMMUNICATION.ERR_NACK_BAD_OPENING_PASSWORD
				});
				if (flag2)
				{
					this.RefreshLayout();
					throw ((NackException)k.dataObject);
				}
			}
			bool flag3 = k.error != null;
			if (flag3)
			{
				// When HaspInfo.jeTovarniKlic is set, a state-A NACK on a write-values packet for
				// a device whose outOfFactoryAssembly is 1 shows an extra error first. The general
				// rethrow below still runs afterwards.
				bool jeTovarniKlic = HaspInfo.jeTovarniKlic;
				if (jeTovarniKlic)
				{
					bool flag4 = k.error is NackException && ((NackException)k.error).Code.In(new TYPEERRORCOMMUNICATION[]
					{
						TYPEERRORCOMMUNICATION.ERR_NACK_STATE_A
					});
					if (flag4)
					{
						bool flag5 = k.constParam != null && k.constParam.outOfFactoryAssembly == 1 && ((NackException)k.error).PacketId == PacketGroup.WriteValuesGroup;
						if (flag5)
						{
							this.ShowError(StringLookup.GetString(-787191966));
						}
					}
				}
				// The stack trace is read before the rethrow, because throwing the stored object
				// again replaces its trace.
				this.LastError = StringLookup.GetString(-787192245) + k.error.StackTrace;
				this.RefreshLayout();
				throw k.error;
			}
		}

		/// <summary>
		/// q decides whether the message is shown, and NACK codes can change that. For example, a
		/// NackException with raw code 999 and q true shows nothing. A state-A code resets status
		/// and clears the password, and the wrong-flag and wrong-checksum codes refresh the layout.
		/// An exception that is not a NackException is shown only if q is true.
		/// </summary>
		internal void HandleNackError(Exception k, bool q)
		{
			bool flag = k is NackException;
			if (flag)
			{
				bool flag2 = ((NackException)k).Code == TYPEERRORCOMMUNICATION.ERR_NACK_STATE_A;
				if (flag2)
				{
					this.ResetStatus();
					this.ClearPgpPassword();
				}
				bool flag3 = (int)((NackException)k).Code == 999;
				if (flag3)
				{
					q = false;
				}
				bool flag4 = ((NackException)k).Code == TYPEERRORCOMMUNICATION.ERR_NACK_WRONG_FLAG;
				if (flag4)
				{
					this.RefreshLayout();
				}
				bool flag5 = ((NackException)k).Code == TYPEERRORCOMMUNICATION.ERR_NACK_WRONG_CHECKSUM;
				if (flag5)
				{
					this.RefreshLayout();
				}
			}
			bool flag6 = q;
			if (flag6)
			{
				this.ShowExceptionMessage(k);
			}
		}

		/// <summary>
		/// The message is always shown. When its text contains the looked-up marker, the password
		/// is also cleared, so one call can do both.
		/// </summary>
		internal void ShowExceptionMessage(Exception k)
		{
			this.ShowError(k.Message);
			bool flag = k.Message.Contains(StringLookup.GetString(-787192298));
			if (flag)
			{
				this.ClearPgpPassword();
			}
		}

		/// <summary>
		/// Uses the pattern from MainApplication config. BuildExportHeaderLines uses it to stamp
		/// the export time.
		/// </summary>
		internal string FormatShortDate(DateTime k)
		{
			return k.ToString(MainApplication.GetConfigValueA());
		}

		internal string FormatLongDate(DateTime k)
		{
			return k.ToString(MainApplication.GetConfigValueC());
		}

		internal void FadeElement(UIElement k, bool q, bool @as, double by)
		{
			try
			{
				bool flag = q;
				if (flag)
				{
					DoubleAnimation doubleAnimation = new DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromSeconds(1.5)));
					bool flag2 = @as;
					if (flag2)
					{
						doubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
					}
					else
					{
						doubleAnimation.RepeatBehavior = new RepeatBehavior(by);
					}
					doubleAnimation.AutoReverse = true;
					k.BeginAnimation(UIElement.OpacityProperty, doubleAnimation);
				}
				else
				{
					k.BeginAnimation(UIElement.OpacityProperty, null);
				}
			}
			catch
			{
			}
		}

		public void ExportReportToPdf(DataTable k, AppConstants.ExportSettings q, string @as, TreeStructure by)
		{
			try
			{
				bool flag = @as == string.Empty;
				string text2;
				if (flag)
				{
					// ExportFolder is joined by plain concatenation, so it must already end with a
					// path separator.
					text2 = this.ExportFolder + this.BuildExportName(TYPE_NAME_DT.telves_protocol, by) + StringLookup.GetString(-787192088);
				}
				else
				{
					text2 = @as;
				}
				PdfReportBuilder builder = new PdfReportBuilder(this, k, q, by);
				bool isValid = builder.IsValid;
				if (isValid)
				{
					builder.ExportToPdf(text2);
					this.ShowExportedMessage(text2, CommonResources.sPrikazProveden);
				}
			}
			catch (Exception ex)
			{
				this.ShowError(CommonResources.sChybaOperace + ex.Message);
			}
		}

		/// <summary>
		/// Copies the current port names, in the order returned, into a fresh list. The combo is
		/// empty when there are no ports.
		/// </summary>
		internal void FillSerialPortList(ComboBox k)
		{
			k.ItemsSource = null;
			string[] portNames = SerialPort.GetPortNames();
			List<string> list = new List<string>();
			int num = 0;
			while (num < portNames.Length)
			{
				list.Add(portNames[num]);
				num++;
			}
			k.ItemsSource = list;
		}

		/// <summary>
		/// Nine entries, of which only the first depends on OemVersion. The first entry is
		/// selected.
		/// </summary>
		internal void FillProtocolList(ComboBox k)
		{
			k.ItemsSource = new List<string>
			{
				CommonParam.dejNazevPelmelioProtokol(this.OemVersion),
				StringLookup.GetString(-787207172),
				StringLookup.GetString(-787190753),
				StringLookup.GetString(-787190780),
				StringLookup.GetString(-787190558),
				StringLookup.GetString(-787190591),
				StringLookup.GetString(-787190623),
				StringLookup.GetString(-787190639),
				StringLookup.GetString(-787190626)
			};
			k.SelectedIndex = 0;
		}

		/// <summary>
		/// Eight fixed entries, with the first selected.
		/// </summary>
		internal void FillStopBitsList(ComboBox k)
		{
			k.ItemsSource = new List<string>
			{
				StringLookup.GetString(-787192124),
				StringLookup.GetString(-787192143),
				StringLookup.GetString(-787192130),
				StringLookup.GetString(-787192149),
				StringLookup.GetString(-787192169),
				StringLookup.GetString(-787192189),
				StringLookup.GetString(-787192177),
				StringLookup.GetString(-787192453)
			};
			k.SelectedIndex = 0;
		}

		/// <summary>
		/// Two entries, with the first selected.
		/// </summary>
		internal void FillSerialNumberList(ComboBox k)
		{
			k.ItemsSource = new List<string>
			{
				CommonResources.sSeriovaBezZavorek,
				StringLookup.GetString(-787190034)
			};
			k.SelectedIndex = 0;
		}

		/// <summary>
		/// For the OEM version matched by Je_OEM_Pakistan, BeginProgressReporting runs
		/// synchronously on the application dispatcher, so a caller on a worker thread waits until
		/// it finishes.
		/// </summary>
		internal void RefreshAfterOemCheck()
		{
			bool flag = ((OEM_Version?)this.OemVersion).Je_OEM_Pakistan();
			if (flag)
			{
				Application.Current.Dispatcher.Invoke(new Action(this.BeginProgressReporting));
			}
		}

		/// <summary>
		/// Runs only for that OEM and only while ConfigBytes is null. The device scan runs once,
		/// and the first listed device's user area is cached in ConfigBytes so later calls skip the
		/// scan. With no devices found, ConfigBytes stays null. A failure resets the cursor and
		/// surfaces as a plain Exception carrying only the original message.
		/// </summary>
		internal void LoadSerialData()
		{
			bool flag = ((OEM_Version?)this.OemVersion).Je_OEM_Pakistan();
			if (flag)
			{
				try
				{
					Mouse.OverrideCursor = Cursors.Wait;
					bool flag2 = this.ConfigBytes == null;
					if (flag2)
					{
						DeviceScanWindow deviceScanWindow = new DeviceScanWindow(this);
						deviceScanWindow.RefreshDevices(true);
						bool flag3 = deviceScanWindow.DeviceList.Items.Count > 0;
						if (flag3)
						{
							string serial = ((DeviceInfo)deviceScanWindow.DeviceList.Items[0]).Serial;
							this.ConfigBytes = deviceScanWindow.ReadUserArea(serial);
							Mouse.OverrideCursor = null;
						}
					}
				}
				catch (Exception ex)
				{
					Mouse.OverrideCursor = null;
					throw new Exception(ex.Message);
				}
			}
		}

		/// <summary>
		/// Margins use System.Drawing.Printing units of hundredths of an inch. Stretch sizing is
		/// set on the chart before export, so the chart fills the landscape A4 page written to path
		/// k.
		/// </summary>
		internal void PrintChartToPdf(string k, ChartControl q)
		{
			PrintableControlLink printableControlLink = new PrintableControlLink(q);
			printableControlLink.Landscape = true;
			printableControlLink.Margins = new Margins(10, 10, 10, 10);
			printableControlLink.PaperKind = PaperKind.A4;
			PrintableControlLink printableControlLink2 = printableControlLink;
			q.PrintOptions = new ChartPrintOptions
			{
				SizeMode = PrintSizeMode.Stretch
			};
			printableControlLink2.ExportToPdf(k);
			this.ShowExportedMessage(k, CommonResources.sPrikazProveden);
		}

		/// <summary>
		/// The sender decides the state. A click on ApplyButton puts the content at top margin 0
		/// and swaps in the home button. Any other sender moves the panel up 120 and shows
		/// ApplyButton again.
		/// </summary>
		private void ToggleHeaderPanel(object k, RoutedEventArgs q)
		{
			bool flag = k == this.ApplyButton;
			if (flag)
			{
				this.ContentPanel.Margin = new Thickness(160.0, 0.0, 0.0, 0.0);
				this.ApplyButton.Visibility = Visibility.Collapsed;
				this.ButtonHome.Visibility = Visibility.Visible;
			}
			else
			{
				this.ContentPanel.Margin = new Thickness(160.0, -120.0, 0.0, 0.0);
				this.ApplyButton.Visibility = Visibility.Visible;
				this.ButtonHome.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// The parameters are positional. They are the image paths for the large logo, preview and
		/// empty-state image, that image's opacity, two style resource keys, the OEM version, the
		/// connection mode, the model name, and two status image paths. FindResource throws if
		/// either style key is missing, and in that case the later fields are not assigned.
		/// </summary>
		internal void ApplyDeviceHeader(string k, string q, string @as, double by, string @do, string @if, OEM_Version @in, AppConstants.ConnectionMode @is, string md, string on, string @or)
		{
			this.LargeLogo.Source = this.LoadBitmap(k);
			this.PreviewImage.Source = this.LoadBitmap(q);
			this.EmptyStateImage.Source = this.LoadBitmap(@as);
			this.EmptyStateImage.Opacity = by;
			Application.Current.Resources[StringLookup.GetString(-787185886)] = (Style)this.FindResource(@do);
			this.Style = (Style)this.FindResource(@if);
			this.ProductTitle = this.ResolveProductName();
			base.Title = this.ProductTitle;
			this.OemVersion = @in;
			this.DeviceConnection = @is;
			this.ModelName = md;
			this.StatusImage.Source = this.LoadBitmap(on);
			this.StatusBitmap = this.LoadBitmap(@or);
		}

		/// <summary>
		/// Renames columns in place and returns the same table. For each column, every tree object
		/// is checked; only an OBJEKTCISLODATA gives a name to match. The unit comes from
		/// ANALOGDATA's TypJednotky (unless it is 255) or from VELICINAJEDNDESETINYDATA's text, and
		/// falls back to the default lookup string. A column whose name matches exactly, or with
		/// the prefix, gets the unit appended. Otherwise, an ANALOGDATA whose name contains the
		/// column name also renames it. Later objects in the same pass compare against the already
		/// extended name.
		/// </summary>
		internal DataTable RenameColumnsWithUnits(DataTable k, TreeStructure q)
		{
			int i = 0;
			while (i < k.Columns.Count)
			{
				foreach (OBJEKTDATA objekdata in q.ListOfAll(null))
				{
					string nazevSloupce = string.Empty;
					string text = StringLookup.GetString(-787192474);
					bool flag = objekdata is OBJEKTCISLODATA;
					if (flag)
					{
						nazevSloupce = CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)objekdata);
					}
					bool flag2 = objekdata is ANALOGDATA;
					if (flag2)
					{
						bool flag3 = (byte)((ANALOGDATA)objekdata).TypJednotky != byte.MaxValue;
						if (flag3)
						{
							text = ResourceString.GetJednotky(((ANALOGDATA)objekdata).TypJednotky);
						}
					}
					bool flag4 = objekdata is VELICINAJEDNDESETINYDATA;
					if (flag4)
					{
						text = ((VELICINAJEDNDESETINYDATA)objekdata).Jednotky;
						bool flag5 = text == string.Empty;
						if (flag5)
						{
							text = StringLookup.GetString(-787192474);
						}
					}
					bool flag6 = nazevSloupce != string.Empty;
					if (flag6)
					{
						bool flag7 = k.Columns[i].ColumnName == nazevSloupce || k.Columns[i].ColumnName == StringLookup.GetString(-787192468) + nazevSloupce;
						if (flag7)
						{
							DataColumn dataColumn = k.Columns[i];
							dataColumn.ColumnName = dataColumn.ColumnName + StringLookup.GetString(-787203213) + text + StringLookup.GetString(-787202739);
						}
						else
						{
							bool flag8 = nazevSloupce.Contains(k.Columns[i].ColumnName) && objekdata is ANALOGDATA;
							if (flag8)
							{
								DataColumn dataColumn2 = k.Columns[i];
								dataColumn2.ColumnName = dataColumn2.ColumnName + StringLookup.GetString(-787203213) + text + StringLookup.GetString(-787202739);
							}
						}
					}
				}
				i++;
			}
			return k;
		}

		/// <summary>
		/// A null tree gives an empty list. Otherwise the lines are two blanks, the system block,
		/// and two blanks again.
		/// </summary>
		internal List<string> BuildExportHeaderLines(TreeStructure k)
		{
			List<string> list = new List<string>();
			bool flag = k != null;
			if (flag)
			{
				list.Add(string.Empty);
				list.Add(string.Empty);
				list.Add(CommonResources.sSystem);
				list.Add(CommonResources.sIdentifikaceStanice + StringLookup.GetString(-787202185) + k.SystemData.NazevStanice);
				list.Add(CommonResources.sVyrobniC + StringLookup.GetString(-787202185) + k.ConstParam.VyrobniCisloPristrojeText);
				list.Add(CommonResources.sZarizeni + StringLookup.GetString(-787202185) + CommonParam.dejNazevSystemuBezAdresy(k));
				list.Add(CommonResources.sCas + StringLookup.GetString(-787202851) + CommonResources.sExport + StringLookup.GetString(-787202185) + this.FormatShortDate(DateTime.Now));
				string text = string.Empty;
				try
				{
					// The year is the first two characters of the serial text, so "2104567" gives
					// "21". A shorter or null text throws, and the catch substitutes the not-found
					// text.
					text = k.ConstParam.VyrobniCisloPristrojeText.Substring(0, 2);
				}
				catch
				{
					text = CommonResources.sNenalezeno;
				}
				list.Add(CommonResources.sRokVyroby + StringLookup.GetString(-787192485) + text);
				list.Add(string.Empty);
				list.Add(string.Empty);
			}
			return list;
		}

		/// <summary>
		/// All returns true on an empty array, so both checks report true for zero bytes. A null
		/// array throws.
		/// </summary>
		internal bool AreAllBytesZero(byte[] k)
		{
			return k.All((byte q) => q == 0);
		}

		internal bool AreAllBytesFull(byte[] k)
		{
			return k.All((byte q) => q == byte.MaxValue);
		}

		/// <summary>
		/// Only devices whose Description contains the marker are checked. They are compared
		/// against the pressure-type (PSB or RMP) children of the tree's first node, so Nodes[0]
		/// must exist. A child with the same serial but a different address than the device channel
		/// adds one line, and break stops at that first mismatch for each device. With no
		/// mismatches the result is empty, so the heading is also left out.
		/// </summary>
		internal string BuildTransducerInfo(TreeStructure k, DeviceInfo2[] q)
		{
			string text = string.Empty;
			string str = CommonResources.sTransducers + StringLookup.GetString(-787202185) + CommonResources.sChyba + StringLookup.GetString(-787202882) + CommonResources.sAdresa + StringLookup.GetString(-787202889);
			int i = 0;
			while (i < q.Length)
			{
				bool flag = q[i].Description != null && q[i].Description.Contains(StringLookup.GetString(-787192637));
				if (flag)
				{
					int j = 0;
					while (j < k.Nodes[0].Nodes.Count)
					{
						bool flag2 = k.Nodes[0].Nodes[j].Tag.Typ.In(new TYP[]
						{
							TYP.TLAKELGAS_PSBDATA,
							TYP.TLAKELGAS_RMPDATA
						});
						if (flag2)
						{
							bool flag3 = ((TLAKELGASDATA)k.Nodes[0].Nodes[j].Tag).VyrobniCislo == q[i].Serial && ((TLAKELGASDATA)k.Nodes[0].Nodes[j].Tag).Adresa != q[i].Channel;
							if (flag3)
							{
								text = string.Concat(new object[]
								{
									text,
									StringLookup.GetString(-787202933),
									CommonResources.sVyrobniC,
									StringLookup.GetString(-787202185),
									((TLAKELGASDATA)k.Nodes[0].Nodes[j].Tag).VyrobniCislo,
									StringLookup.GetString(-787202933),
									CommonResources.sAdresa,
									StringLookup.GetString(-787202882),
									CommonResources.sParametry,
									StringLookup.GetString(-787192631),
									((TLAKELGASDATA)k.Nodes[0].Nodes[j].Tag).Adresa,
									StringLookup.GetString(-787202933),
									CommonResources.sAdresa,
									StringLookup.GetString(-787202882),
									CommonResources.sTransducer,
									StringLookup.GetString(-787192631),
									q[i].Channel,
									StringLookup.GetString(-787202933)
								});
								break;
							}
						}
						j++;
					}
				}
				i++;
			}
			bool flag4 = text != string.Empty;
			string result;
			if (flag4)
			{
				result = str + text;
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// The window is kept in Tag, and its Content becomes the tab's content. Name q must be a
		/// valid WPF element name or the assignment throws. The tab is added to both openTabs and
		/// MainTabs before selection moves to OpenTabCount.
		/// </summary>
		internal void AddTab(string k, string q, Window @as)
		{
			TabItem tabItem = new TabItem();
			tabItem.Header = k;
			tabItem.Name = q;
			tabItem.Style = (this.FindResource(StringLookup.GetString(-787192649)) as Style);
			tabItem.HeaderTemplate = (this.MainTabs.FindResource(StringLookup.GetString(-787191440)) as DataTemplate);
			this.openTabs.Add(tabItem);
			this.MainTabs.Items.Add(tabItem);
			tabItem.Tag = @as;
			tabItem.Content = @as.Content;
			this.MainTabs.SelectedIndex = this.OpenTabCount;
		}

		internal void AddColumn(DataTable k, string q, string @as)
		{
			DataColumn dataColumn = new DataColumn();
			// A name Type.GetType cannot resolve is a hidden-string type name of
			// AppConstants.ColumnTypes; any other gives a column that holds any value.
			Type hiddenType;
			// Type.GetType is tried first, so a resolvable name such as "System.Int32" never
			// reaches the table.
			dataColumn.DataType = Type.GetType(@as) ?? (AppConstants.ColumnTypes.TryGetValue(@as, out hiddenType) ? hiddenType : typeof(object));
			dataColumn.ColumnName = q;
			k.Columns.Add(dataColumn);
		}

		private void OpenLatestReport(object k, RoutedEventArgs q)
		{
			// Lists the files in ArchiveFolder accepted by IsTargetFile, newest creation time
			// first. Index 0 is the report used.
			FileInfo[] array = (from ff in new DirectoryInfo(this.ArchiveFolder).EnumerateFiles()
			where DistinctIndexCache.Instance.IsTargetFile(ff)
			orderby ff.CreationTime descending
			select ff).ToArray<FileInfo>();
			bool flag = this.HasReportFile(array);
			if (flag)
			{
				string[] array2 = File.ReadAllLines(array[0].FullName);
				string text = this.FindLineValue(array2, StringLookup.GetString(-787192665));
				string text2 = this.FindLineValue(array2, StringLookup.GetString(-787192674));
				// The second value wins only if it is non-empty and shorter than the first.
				bool flag2 = text2.Length != 0 && text2.Length < text.Length;
				if (flag2)
				{
					text = text2;
				}
				// Text longer than 6000 characters is swapped for a third key's value after a
				// notice.
				bool flag3 = text.Length > 6000;
				if (flag3)
				{
					this.ShowMessage(StringLookup.GetString(-787192973));
					text = this.FindLineValue(array2, StringLookup.GetString(-787193048));
				}
				Process.Start(StringLookup.GetString(-787214866) + text);
			}
		}

		private string FindLineValue(string[] k, string q)
		{
			int i = -1;
			string text = string.Empty;
			int j = k.Length - 1;
			while (j >= 0)
			{
				bool flag = k[j].Contains(q);
				if (flag)
				{
					i = j;
					break;
				}
				j--;
			}
			bool flag2 = i >= 0;
			if (flag2)
			{
				while (i < k.Length)
				{
					bool flag3 = k[i].Contains(StringLookup.GetString(-787202185));
					if (flag3)
					{
						text = text + k[i].Substring(k[i].IndexOf(StringLookup.GetString(-787202185)) + 2) + StringLookup.GetString(-787193066);
					}
					i++;
				}
			}
			text = text.Replace(StringLookup.GetString(-787202851), string.Empty);
			return text;
		}

		/// <summary>
		/// k[0] must be the newest file, because the caller sorts descending. An empty array or a
		/// zero-length file shows the no-data message and returns false.
		/// </summary>
		internal bool HasReportFile(FileInfo[] k)
		{
			bool result;
			bool flag = k.Length == 0;
			if (flag)
			{
				this.ShowMessage(CommonResources.sNeobsahujeData);
				result = false;
			}
			else
			{
				bool flag2 = new FileInfo(k[0].FullName).Length == 0L;
				if (flag2)
				{
					this.ShowMessage(CommonResources.sNeobsahujeData);
					result = false;
				}
				else
				{
					result = true;
				}
			}
			return result;
		}

		internal bool IsFeatureEnabled()
		{
			// Reads row 0 of SettingsTable, so the table needs at least one row. The int column
			// read depends on HaspInfo.jeTovarniKlic, any nonzero value means true, and a DBNull
			// cell throws.
			bool flag = HaspInfo.jeTovarniKlic ? (this.SettingsTable.Rows[0].Field<int>(StringLookup.GetString(-787206231)) != 0) : (this.SettingsTable.Rows[0].Field<int>(StringLookup.GetString(-787215982)) != 0);
			return flag;
		}
	}
}
