/*
 * Nested helper classes of the main window, each holding the values one step needs plus a single
 * method that acts on them. Callers set the public fields first and then call the method. The
 * methods find a station panel by number, read the selected command and language index, mark a
 * station finished, fill arguments for a command, and forward a read request to ExecuteCommand.
 * FileEntry carries one file's date, names, path and status. FileDateSorter gathers cursor toggles
 * and per-entry selectors behind one shared instance.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
	public sealed partial class MainWindow2 : Window
	{
		private sealed partial class ChildLookup
		{
			/// <summary>
			/// Scans the footer panel's children in order and keeps the first StationElement whose
			/// stationVC equals Index as text; for example, Index 3 matches "3". Other children are
			/// skipped, and if nothing matches, Element keeps its previous value.
			/// </summary>
			internal void FindStation()
			{
				for (int i = 0; i < this.Owner.FooterPanel.Children.Count; i++)
				{
					if (this.Owner.FooterPanel.Children[i] is StationElement && ((StationElement)this.Owner.FooterPanel.Children[i]).stationVC == this.Index.ToString())
					{
						this.Element = (StationElement)this.Owner.FooterPanel.Children[i];
						// Stopping here means a later station with the same number is never
						// chosen.
						break;
					}
				}
			}
		}

		private sealed class CommandSelector
		{
			internal void ReadSelectedCommand()
			{
				// With no selection, SelectedItem is null, so reading Tag throws
				// NullReferenceException; the Tag must hold a COMMAND.
				this.selectedCommand = (COMMAND)((ComboBoxItem)this.owner.CommandBox.SelectedItem).Tag;
			}

			public COMMAND selectedCommand;

			public MainWindow2 owner;
		}

		private sealed class IndexCapture
		{
			internal void ReadSelectedIndex()
			{
				// SelectedIndex is -1 when no item is chosen, and that value is stored unchanged.
				this.selectedIndex = this.owner.PortTypeComboBox.SelectedIndex;
			}

			public int selectedIndex;

			public MainWindow2 owner;
		}

		public sealed class FileEntry
		{
			private DateTime createdDate;

			private string displayName;

			private string fileName;

			private string fullPath;

			private string statusText;

			private bool isActive;

			public DateTime GetCreatedDate()
			{
				return this.createdDate;
			}

			public void SetCreatedDate(DateTime value)
			{
				this.createdDate = value;
			}

			public string GetDisplayName()
			{
				return this.displayName;
			}

			public void SetDisplayName(string value)
			{
				this.displayName = value;
			}

			public string GetFileName()
			{
				return this.fileName;
			}

			public void SetFileName(string value)
			{
				this.fileName = value;
			}

			public string GetFullPath()
			{
				return this.fullPath;
			}

			public void SetFullPath(string value)
			{
				this.fullPath = value;
			}

			public string GetStatusText()
			{
				return this.statusText;
			}

			public void SetStatusText(string value)
			{
				this.statusText = value;
			}

			public bool IsActive
			{
				get
				{
					return this.isActive;
				}
				set
				{
					this.isActive = value;
				}
			}
		}

		private sealed class FileNameFilter
		{
			internal bool ContainsText(string x)
			{
				// String.Contains is ordinal and case-sensitive, and a null searchText throws
				// ArgumentNullException.
				return x.Contains(this.searchText);
			}

			public string searchText;
		}

		private sealed class StationUpdater
		{
			internal void ApplyStation()
			{
				// The status text joins the finished resource string, three table strings and the
				// device serial number, which is formatted with a table format string.
				this.station.stationAction = CommonCore.Properties.Resources.sDokonceno + StringTable.Get(-434663113) + this.context.Device.InformaceZabezpeceniPristroj.VyrobniCisloPristroje.ToString(StringTable.Get(-434663123)) + StringTable.Get(-434671600);
				this.station.stationPathDT = this.context.Device.souborDT.fullNameDT;
				// Puts the station's step value back to zero after it is marked finished.
				this.station.stationStep = 0U;
			}

			public StationElement station;

			public DeviceProgressClosure context;
		}

		private sealed class ReadDataBuilder
		{
			internal structReadData BuildReadData()
			{
				// Passes the captured command, sub-command, parameters and progress to the owner's
				// ExecuteCommand and returns its result unchanged, so all four fields must be set
				// first.
				return this.owner.ExecuteCommand(this.command, this.subCommand, this.parameters, this.progress);
			}

			public MainWindow2 owner;

			public COMMAND command;

			public SUB_COMMAND subCommand;

			public object[] parameters;

			public Telves.Comms.Driver.DriverConnection progress;
		}

		private sealed class FlagReader
		{
			internal void ReadStatus()
			{
				// The parameter is read twice, once to test and once to take the value. When it is
				// empty, statusCode keeps its previous value, which starts at 0.
				if (!this.owner.host.ValidateTextBox(this.owner.PasswordTextBox, DisplayMode.FieldIndex.None).HasError)
				{
					this.statusCode = (int)this.owner.host.ValidateTextBox(this.owner.PasswordTextBox, DisplayMode.FieldIndex.None).Value;
				}
			}

			public MainWindow2 owner;

			public int statusCode;
		}

		[Serializable]
		private sealed class FileDateSorter
		{
			internal void ShowWaitCursor()
			{
				// OverrideCursor applies to the whole application until it is set back to null.
				Mouse.OverrideCursor = Cursors.Wait;
			}

			internal void ClearWaitCursor()
			{
				Mouse.OverrideCursor = null;
			}

			/// <summary>
			/// Does the same as ClearWaitCursor, so either one ends the wait cursor.
			/// </summary>
			internal void ResetCursor()
			{
				Mouse.OverrideCursor = null;
			}

			internal DateTime GetFileCreationTime(string x)
			{
				return File.GetCreationTime(x);
			}

			internal DateTime GetCreatedDateOf(MainWindow2.FileEntry x)
			{
				return x.GetCreatedDate();
			}

			internal DateTime GetReadDateOf(MainWindow2.FileEntry x)
			{
				return x.GetCreatedDate();
			}

			internal string GetFileNameOf(MainWindow2.FileEntry x)
			{
				return x.GetFileName();
			}

			internal string GetVersionOf(MainWindow2.FileEntry x)
			{
				return x.GetFileName();
			}

			internal string GetFullPathOf(MainWindow2.FileEntry x)
			{
				return x.GetFullPath();
			}

			internal string GetDisplayNameOf(MainWindow2.FileEntry x)
			{
				return x.GetFullPath();
			}

			internal string GetStatusOf(MainWindow2.FileEntry x)
			{
				return x.GetStatusText();
			}

			internal string GetStatusTextOf(MainWindow2.FileEntry x)
			{
				return x.GetStatusText();
			}

			/// <summary>
			/// These static delegates start as null; Instance is the shared object whose methods
			/// they can point to.
			/// </summary>
			public static Action ShowWaitCursorHandler;

			public static Action ClearWaitCursorHandler;

			public static Action ResetCursorHandler;

			public static Func<string, DateTime> FileCreationReader;

			public static Func<MainWindow2.FileEntry, DateTime> CreatedDateSelector;

			public static Func<MainWindow2.FileEntry, DateTime> ReadDateSelector;

			public static Func<MainWindow2.FileEntry, string> FileNameSelector;

			public static Func<MainWindow2.FileEntry, string> DisplayNameSelector;

			public static Func<MainWindow2.FileEntry, string> FullPathSelector;

			public static Func<MainWindow2.FileEntry, string> StatusSelector;

			public static Func<MainWindow2.FileEntry, string> VersionSelector;

			public static Func<MainWindow2.FileEntry, string> NameSelector;

			public static readonly MainWindow2.FileDateSorter Instance = new MainWindow2.FileDateSorter();
		}

		private sealed class CommandContext
		{
			internal void FillValues()
			{
				// Content must not be null, and values needs at least two slots.
				this.values[0] = this.parent.owner.FilePathLabel.Content.ToString();
				this.values[1] = true;
			}

			public object[] values;

			public MainWindow2.PageContext parent;
		}

		private sealed partial class LogEntryWriter
		{
			public MainWindow2 OwnerWindow;

			public string SearchText;

			public string Message;
		}
	}
}
