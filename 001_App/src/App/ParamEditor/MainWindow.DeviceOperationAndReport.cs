/*
 * Runs device commands through a driver built from the first settings row, decrypts a saved
 * configuration file into a stream and a device name, and shows or hides hover-driven menu panels.
 * It also builds a text report comparing the device's module entries with the tree of configured
 * objects, rewrites protocol names in a table, and sizes and scrolls dialogs and grids.
 * ExecuteDeviceOperationAsync moves ExecuteDeviceOperation onto a pool thread. That method creates
 * the driver, runs one command, attaches the device object to the result and disconnects the
 * channel in a finally block. LoadEncryptedFile calls itself once after SaveKeyData writes a fresh
 * file when none exists.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
	public sealed partial class MainWindow : Window
	{
		/// <summary>
		/// ExitPending is set before Close, so anything that runs while this window closes already
		/// sees it. The new MainWindow is shown before this one closes, so a window stays open
		/// throughout.
		/// </summary>
		internal void OpenNextWindow()
		{
			this.ExitPending = true;
			new MainWindow(true).Show();
			base.Close();
		}

		/// <summary>
		/// The returned task completes with the same structReadData, including any error stored in
		/// it. An exception that escapes the catch block in ExecuteDeviceOperation faults the task
		/// instead.
		/// </summary>
		internal Task<structReadData> ExecuteDeviceOperationAsync(COMMAND command, SUB_COMMAND subCommand, object[] parameters)
		{
			return Task.Run<structReadData>(() => this.ExecuteDeviceOperation(command, subCommand, parameters));
		}

		internal structReadData ExecuteDeviceOperation(COMMAND command, SUB_COMMAND subCommand, object[] parameters)
		{
			// A pool thread has its own culture, so both cultures are set from the application's
			// UI culture on every call before any driver work runs.
			Thread.CurrentThread.CurrentCulture = MainApplication.GetUiCulture();
			Thread.CurrentThread.CurrentUICulture = MainApplication.GetUiCulture();
			structReadData result = default(structReadData);
			ICommunicationChannel communicationChannel = null;
			structReadData result2;
			try
			{
				// The settings value picks how the driver is built. 0 or 1 use CreateDeviceDriver
				// with a null argument. 2 loads a driver from the DriverConfig path, but only when
				// jeTovarniKlic is set. Any other value keeps the existing Driver and leaves
				// communicationChannel null.
				if (this.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787214632)) == 0 || this.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787214632)) == 1)
				{
					this.Driver = this.CreateDeviceDriver(out communicationChannel, null);
				}
				else if (this.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787214632)) == 2 && AHoHASP.HASP.HaspInfo.jeTovarniKlic)
				{
					// A null or missing path throws, so the catch stores the exception in
					// result.error like any other failure.
					bool flag = this.DriverConfig.Text != null && File.Exists(this.DriverConfig.Text);
					if (flag)
					{
						this.Driver = this.CreateDriverFromPath(out communicationChannel, this.DriverConfig.Text);
					}
					else
					{
						throw new Exception(StringLookup.ws(-787191692));
					}
				}
				// A failed read or write throws, so the catch below reports it (as the twins do).
				((ElgasIIDriver)this.Driver).requestFactory.elgasIIDevice.RaiseException = true;
				// Any exception from here on skips the device assignment, so result keeps whatever
				// the driver returned before the throw, or the default value.
				result = this.Driver.ExecuteOperation(command, subCommand, parameters);
				// The driver must be a ElgasIIDriver. Otherwise the cast throws and the catch
				// below records it as the result error.
				result.device = ((ElgasIIDriver)this.Driver).requestFactory.elgasIIDevice;
			}
			catch (Exception error)
			{
				// With jeTovarniKlic set, a NackException whose code is 72 also calls
				// ReleaseActiveRun before the shared error handling below runs.
				bool jeTovarniKlic = AHoHASP.HASP.HaspInfo.jeTovarniKlic;
				if (jeTovarniKlic)
				{
					bool flag2 = (error is NackException && Enums.In<TYPEERRORCOMMUNICATION>(((NackException)error).Code, new TYPEERRORCOMMUNICATION[]
					{
						(TYPEERRORCOMMUNICATION)72
					}));
					if (flag2)
					{
						this.ReleaseActiveRun();
					}
				}
				// The error is stored first, so ThrowOnReadError receives a result that already
				// carries it. HandleNackError is called between the two steps with false.
				result.error = error;
				this.HandleNackError(error, false);
				this.ThrowOnReadError(result);
			}
			finally
			{
				// Runs on success and on failure. When no driver was created, the channel passed
				// here is still null.
				this.DisconnectChannel(communicationChannel);
			}
			result2 = result;
			return result2;
		}

		/// <summary>
		/// Reads the whole file at ExportFolder plus a fixed name into memory and decrypts it with
		/// EncKey32. It then splits the plaintext: every byte except the last 10 goes to
		/// ConfigStream, and the last 10 bytes are decoded as DeviceName. For example, 250
		/// decrypted bytes give 240 configuration bytes and a 10-byte name. Plaintext shorter than
		/// 10 bytes makes the Write count negative, and MemoryStream throws.
		/// </summary>
		internal void LoadEncryptedFile()
		{
			bool flag = File.Exists(this.ExportFolder + StringLookup.ws(-787216313));
			if (flag)
			{
				FileStream fileStream = new FileStream(this.ExportFolder + StringLookup.ws(-787216313), FileMode.Open, FileAccess.Read);
				MemoryStream memoryStream = new MemoryStream();
				byte[] array = new byte[fileStream.Length];
				fileStream.Read(array, 0, (int)fileStream.Length);
				memoryStream.Write(array, 0, (int)fileStream.Length);
				fileStream.Close();
				MemoryStream memoryStream2 = KeyManager.ClassKeyManager.CryptKeys.DekryptujStream(memoryStream, AppConstants.EncKey32);
				byte[] array2 = memoryStream2.ToArray();
				// After Write, ConfigStream is left positioned at its end, so a reader must rewind
				// it before reading.
				this.ConfigStream = new MemoryStream();
				this.ConfigStream.Write(array2, 0, array2.Length - 10);
				byte[] array3 = new byte[10];
				Buffer.BlockCopy(array2, array2.Length - 10, array3, 0, array3.Length);
				// The name is decoded with GetEncodingOrDefault, so the same 10 bytes can yield
				// different text under a different encoding.
				this.DeviceName = EntityFabric.GetString(array3, this.GetEncodingOrDefault());
			}
			else
			{
				// Writes a new file from BuildNumberTable with mode 1 and false, then calls itself
				// to read that file. The second call relies on SaveKeyData having created it at
				// the same path.
				this.SaveKeyData(this.BuildNumberTable(), (AppConstants.CryptoMode)1, false);
				this.LoadEncryptedFile();
			}
		}

		private void OnSectionMouseWheel(object sender, MouseWheelEventArgs e)
		{
		}

		/// <summary>
		/// The sender is compared by reference with each toggle, and each toggle reveals its own
		/// panel. ConfigToggle also refreshes the service button before its panel appears.
		/// </summary>
		private void OnSectionMouseEnter(object sender, MouseEventArgs e)
		{
			bool flag = sender == this.ConnectToggle;
			if (flag)
			{
				this.MenuPanel.Visibility = Visibility.Visible;
			}
			bool flag2 = sender == this.PauseToggle;
			if (flag2)
			{
				this.ListPanel.Visibility = Visibility.Visible;
			}
			bool flag3 = sender == this.GaugeToggle;
			if (flag3)
			{
				this.SectionPanel3.Visibility = Visibility.Visible;
			}
			bool flag4 = sender == this.AlarmToggle;
			if (flag4)
			{
				this.EventPanel.Visibility = Visibility.Visible;
			}
			bool flag5 = sender == this.LogToggle;
			if (flag5)
			{
				this.ReportPanel.Visibility = Visibility.Visible;
			}
			bool flag6 = sender == this.ConfigToggle;
			if (flag6)
			{
				this.UpdateServiceButton();
				this.SectionPanel6.Visibility = Visibility.Visible;
			}
			bool flag7 = sender == this.DeviceToggle;
			if (flag7)
			{
				this.NetworkPanel.Visibility = Visibility.Visible;
			}
		}

		private void OnSectionMouseLeave(object sender, MouseEventArgs e)
		{
			this.HideAllSections();
		}

		/// <summary>
		/// Hides all seven panels whichever one was shown. Hidden keeps each panel's layout space,
		/// unlike Collapsed, so the surrounding layout does not shift.
		/// </summary>
		private void HideAllSections()
		{
			this.MenuPanel.Visibility = Visibility.Hidden;
			this.ListPanel.Visibility = Visibility.Hidden;
			this.SectionPanel3.Visibility = Visibility.Hidden;
			this.EventPanel.Visibility = Visibility.Hidden;
			this.ReportPanel.Visibility = Visibility.Hidden;
			this.SectionPanel6.Visibility = Visibility.Hidden;
			this.NetworkPanel.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Entering the first region turns grid input on, and entering the second turns it off.
		/// </summary>
		private void OnSectionOneHover(object sender, MouseEventArgs e)
		{
			this.EnableGridInput();
		}

		private void OnSectionTwoHover(object sender, MouseEventArgs e)
		{
			this.DisableGridInput();
		}

		/// <summary>
		/// Returns report text listing module entries with no matching tree node and tree nodes
		/// with no matching entry. Entries come from modules, or from ParameterTable when modules
		/// is null. Only direct children of the tree's first root are compared, except in the PM29
		/// pass below.
		/// </summary>
		internal string BuildParameterReport(TreeStructure tree, ModuleList modules = null)
		{
			DeviceInfo2[] array = (modules ?? this.ParameterTable).Entries;
			string text = string.Empty;
			for (int i = 0; i < array.Length; i++)
			{
				bool flag = false;
				int num = 0;
				// The search stops at the first matching node. With no child nodes the loop never
				// runs, so the entry counts as unmatched.
				while (num < tree.Nodes[0].Nodes.Count && !flag)
				{
					// These six states must match on three fields. Example: an entry with state
					// 61440, Channel 3 and Port 1 matches a node of the same Typ whose Adresa is 3
					// and Bit_PORT is 1. A node with Adresa 4 does not match, so the entry's name
					// is listed.
					bool flag2 = array[i].State == (ModuleList.ModuleId)61442 || array[i].State == (ModuleList.ModuleId)61445 || array[i].State == (ModuleList.ModuleId)61440 || array[i].State == (ModuleList.ModuleId)61441 || array[i].State == (ModuleList.ModuleId)61446 || array[i].State == (ModuleList.ModuleId)61443;
					if (flag2)
					{
						// The tag is cast to ZARIZENIDATA, so a node whose tag is another type
						// makes the cast throw.
						bool flag3 = tree.Nodes[0].Nodes[num].Tag.Typ == array[i].Kind && ((ZARIZENIDATA)tree.Nodes[0].Nodes[num].Tag).Adresa == array[i].Channel && ((ZARIZENIDATA)tree.Nodes[0].Nodes[num].Tag).Bit_PORT == array[i].Port;
						if (flag3)
						{
							flag = true;
						}
					}
					else
					{
						// Entries in this larger group only need the node Typ to equal their Kind.
						bool flag4 = array[i].State == (ModuleList.ModuleId)35840 || array[i].State == (ModuleList.ModuleId)35841 || array[i].State == (ModuleList.ModuleId)35842 || array[i].State == (ModuleList.ModuleId)35843 || array[i].State == (ModuleList.ModuleId)61444 || array[i].State == (ModuleList.ModuleId)34819 || array[i].State == (ModuleList.ModuleId)34818 || array[i].State == (ModuleList.ModuleId)34821 || array[i].State == (ModuleList.ModuleId)35844 || array[i].State == (ModuleList.ModuleId)61450 || array[i].State == (ModuleList.ModuleId)35845 || array[i].State == (ModuleList.ModuleId)61449 || array[i].State == (ModuleList.ModuleId)61447 || array[i].State == (ModuleList.ModuleId)61448;
						if (flag4)
						{
							bool flag5 = tree.Nodes[0].Nodes[num].Tag.Typ == array[i].Kind;
							if (flag5)
							{
								flag = true;
							}
						}
						else
						{
							// The 37888 entry does not depend on the node. When JeBarometrickyTlak
							// is clear, its name is added and the search ends. When it is set, the
							// entry is not listed at all, because the list below leaves out 37888.
							bool flag6 = array[i].State == (ModuleList.ModuleId)37888;
							if (flag6)
							{
								flag = !tree.JeBarometrickyTlak;
								if (flag)
								{
									text = text + array[i].Name + StringLookup.ws(-787202933);
								}
							}
							else
							{
								flag = false;
							}
						}
					}
					num++;
				}
				bool flag7 = !flag;
				if (flag7)
				{
					// Only named entries in the two groups above are listed. Entries with other
					// states are never reported here.
					bool flag8 = array[i].Name != null && (array[i].State == (ModuleList.ModuleId)61442 || array[i].State == (ModuleList.ModuleId)61445 || array[i].State == (ModuleList.ModuleId)61440 || array[i].State == (ModuleList.ModuleId)61441 || array[i].State == (ModuleList.ModuleId)35840 || array[i].State == (ModuleList.ModuleId)35841 || array[i].State == (ModuleList.ModuleId)35842 || array[i].State == (ModuleList.ModuleId)35843 || array[i].State == (ModuleList.ModuleId)61444 || array[i].State == (ModuleList.ModuleId)34819 || array[i].State == (ModuleList.ModuleId)34818 || array[i].State == (ModuleList.ModuleId)34821 || array[i].State == (ModuleList.ModuleId)35844 || array[i].State == (ModuleList.ModuleId)61450 || array[i].State == (ModuleList.ModuleId)61446 || array[i].State == (ModuleList.ModuleId)61443 || array[i].State == (ModuleList.ModuleId)35845 || array[i].State == (ModuleList.ModuleId)61449 || array[i].State == (ModuleList.ModuleId)61447 || array[i].State == (ModuleList.ModuleId)61448);
					if (flag8)
					{
						text = text + array[i].Name + StringLookup.ws(-787202933);
					}
				}
			}
			bool flag9 = false;
			OBJEKTCISLODATA objektData = tree.FindObjectTypCislo(TYP.A141_PrumernaVnitrniTeplota, 0);
			bool flag10 = objektData != null;
			if (flag10)
			{
				string text4 = string.Empty;
				// Looks for an entry whose Kind equals the A141 object's Typ. Meanwhile it
				// collects names of entries in the 36864–36872 group.
				for (int j = 0; j < array.Length; j++)
				{
					bool flag11 = objektData.Typ == array[j].Kind;
					if (flag11)
					{
						flag9 = true;
						break;
					}
					bool flag12 = !flag9;
					if (flag12)
					{
						bool flag13 = array[j].Name != null && (array[j].State == (ModuleList.ModuleId)36864 || array[j].State == (ModuleList.ModuleId)36865 || array[j].State == (ModuleList.ModuleId)36866 || array[j].State == (ModuleList.ModuleId)36867 || array[j].State == (ModuleList.ModuleId)36869 || array[j].State == (ModuleList.ModuleId)36870 || array[j].State == (ModuleList.ModuleId)36871 || array[j].State == (ModuleList.ModuleId)36872 || array[j].State == (ModuleList.ModuleId)36868);
						if (flag13)
						{
							text4 = text4 + array[j].Name + StringLookup.ws(-787202933);
						}
					}
				}
				// The named parameters are listed only when no parameter matches the object.
				if (!flag9)
				{
					text += text4;
				}
			}
			bool flag14 = false;
			string text2 = string.Empty;
			// Reverse direction: each child node, except six output and flow types, is checked
			// against the entries using the same two matching rules. The tree text of any node
			// left unmatched goes into the second list.
			for (int j = 0; j < tree.Nodes[0].Nodes.Count; j++)
			{
				bool flag15 = tree.Nodes[0].Nodes[j].Tag.Typ != TYP.PM29_Analogovy_SNTP_vystup_2_10bar && tree.Nodes[0].Nodes[j].Tag.Typ != TYP.PM28_Analogovy_vystup_U_2_10V && tree.Nodes[0].Nodes[j].Tag.Typ != TYP.PM132_Pres_10_dm3_s && tree.Nodes[0].Nodes[j].Tag.Typ != TYP.PM129_Teplota_TCPLG && tree.Nodes[0].Nodes[j].Tag.Typ != TYP.PM135_Prutok && tree.Nodes[0].Nodes[j].Tag.Typ != TYP.PM138_Prutok;
				if (flag15)
				{
					for (int l = 0; l < array.Length; l++)
					{
						bool flag16 = array[l].State == (ModuleList.ModuleId)61442 || array[l].State == (ModuleList.ModuleId)61445 || array[l].State == (ModuleList.ModuleId)61440 || array[l].State == (ModuleList.ModuleId)61441 || array[l].State == (ModuleList.ModuleId)61443;
						if (flag16)
						{
							bool flag17 = tree.Nodes[0].Nodes[j].Tag.Typ == array[l].Kind && ((ZARIZENIDATA)tree.Nodes[0].Nodes[j].Tag).Adresa == array[l].Channel && ((ZARIZENIDATA)tree.Nodes[0].Nodes[j].Tag).Bit_PORT == array[l].Port;
							if (flag17)
							{
								flag14 = true;
								break;
							}
						}
						bool flag18 = array[l].State == (ModuleList.ModuleId)35840 || array[l].State == (ModuleList.ModuleId)35841 || array[l].State == (ModuleList.ModuleId)35842 || array[l].State == (ModuleList.ModuleId)35843 || array[l].State == (ModuleList.ModuleId)61444 || array[l].State == (ModuleList.ModuleId)34819 || array[l].State == (ModuleList.ModuleId)34818 || array[l].State == (ModuleList.ModuleId)34821 || array[l].State == (ModuleList.ModuleId)35844 || array[l].State == (ModuleList.ModuleId)61450 || array[l].State == (ModuleList.ModuleId)61446 || array[l].State == (ModuleList.ModuleId)61443 || array[l].State == (ModuleList.ModuleId)35845 || array[l].State == (ModuleList.ModuleId)61449 || array[l].State == (ModuleList.ModuleId)61447 || array[l].State == (ModuleList.ModuleId)61448;
						if (flag18)
						{
							bool flag19 = tree.Nodes[0].Nodes[j].Tag.Typ == array[l].Kind;
							if (flag19)
							{
								flag14 = true;
								break;
							}
						}
						flag14 = false;
					}
					bool flag20 = !flag14;
					if (flag20)
					{
						text2 = text2 + tree.Nodes[0].Nodes[j].Tag.OwnerTreeNodeStructure.Text + StringLookup.ws(-787202933);
					}
				}
			}
			// flag21 can only become true when JeBarometrickyTlak is set and an entry has state
			// 37888. Otherwise the input returned by FindInputWithVstup3, if any, is listed.
			bool flag21 = false;
			for (int m = 0; m < array.Length; m++)
			{
				bool jeBarometrickyTlak = tree.JeBarometrickyTlak;
				if (jeBarometrickyTlak)
				{
					bool flag22 = array[m].State == (ModuleList.ModuleId)37888;
					if (flag22)
					{
						flag21 = true;
						break;
					}
				}
			}
			bool flag23 = !flag21;
			if (flag23)
			{
				object obj = this.FindInputWithVstup3(tree);
				bool flag24 = obj != null;
				if (flag24)
				{
					// The returned object is cast to ANALOGDATA to read its tree text.
					text2 = text2 + ((ANALOGDATA)obj).OwnerTreeNodeStructure.Text + StringLookup.ws(-787202933);
				}
			}
			bool flag25 = false;
			// For each PM29 node, its A141 children are listed unless a named entry in the
			// 36864–36872 group has the same Kind as the child's Typ.
			for (int j = 0; j < tree.Nodes[0].Nodes.Count; j++)
			{
				bool flag26 = tree.Nodes[0].Nodes[j].Tag.Typ == TYP.PM29_Analogovy_SNTP_vystup_2_10bar;
				if (flag26)
				{
					for (int l = 0; l < tree.Nodes[0].Nodes[j].Nodes.Count; l++)
					{
						flag25 = false;
						for (int n = 0; n < array.Length; n++)
						{
							bool flag27 = array[n].Name != null && (array[n].State == (ModuleList.ModuleId)36864 || array[n].State == (ModuleList.ModuleId)36865 || array[n].State == (ModuleList.ModuleId)36866 || array[n].State == (ModuleList.ModuleId)36867 || array[n].State == (ModuleList.ModuleId)36869 || array[n].State == (ModuleList.ModuleId)36870 || array[n].State == (ModuleList.ModuleId)36871 || array[n].State == (ModuleList.ModuleId)36872 || array[n].State == (ModuleList.ModuleId)36868);
							if (flag27)
							{
								bool flag28 = tree.Nodes[0].Nodes[j].Nodes[l].Tag.Typ == array[n].Kind;
								if (flag28)
								{
									flag25 = true;
									break;
								}
							}
						}
						bool flag29 = !flag25;
						if (flag29)
						{
							bool flag30 = tree.Nodes[0].Nodes[j].Nodes[l].Tag.Typ == TYP.A141_PrumernaVnitrniTeplota;
							if (flag30)
							{
								text2 = text2 + tree.Nodes[0].Nodes[j].Nodes[l].Tag.OwnerTreeNodeStructure.Text + StringLookup.ws(-787202933);
							}
						}
					}
				}
			}
			// Parts are joined in order: the BuildTransducerInfo text, then the unmatched-entry
			// list under one resource heading, then the unmatched-node list under another. A
			// separator is added only between non-empty parts. When all three parts are empty, the
			// result is empty.
			string text3 = this.BuildTransducerInfo(tree, array);
			bool flag31 = text3 != string.Empty;
			if (flag31)
			{
				text3 += StringLookup.ws(-787202933);
			}
			bool flag32 = text != string.Empty;
			if (flag32)
			{
				text3 = text3 + CommonCore.Properties.Resources.sNeniVparametrechJePristroj + StringLookup.ws(-787191777) + text;
			}
			bool flag33 = text2 != string.Empty;
			if (flag33)
			{
				bool flag34 = text3 != string.Empty;
				if (flag34)
				{
					text3 += StringLookup.ws(-787202933);
				}
				text3 = text3 + CommonCore.Properties.Resources.sJeVparametrechNeniPristroj + StringLookup.ws(-787191777) + text2;
			}
			bool flag35 = text != string.Empty || text2 != string.Empty;
			string result;
			if (flag35)
			{
				result = text3;
			}
			else
			{
				result = text3;
			}
			return result;
		}

		/// <summary>
		/// For each row whose first column is not one of twelve fixed values, that column becomes
		/// the name from dejNazevPelmelioProtokol for OemVersion. A marker found in the second
		/// column is replaced with the same name.
		/// </summary>
		internal void ReplaceProtocolNames(DataTable table)
		{
			try
			{
				foreach (object obj in table.Rows)
				{
					DataRow dataRow = (DataRow)obj;
					bool flag = dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190740);
					if (flag)
					{
						bool flag2 = dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787207172) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190753) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190780) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190542) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190558) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190575) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190591) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190608) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190623) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190639) && dataRow.Field<string>(StringLookup.ws(-787214805)) != StringLookup.ws(-787190626);
						if (flag2)
						{
							string text = string.Empty;
							// Either of the first two markers selects the second marker as the
							// text to swap. The third marker is checked later, so it wins when
							// several are present.
							bool flag3 = dataRow.Field<string>(StringLookup.ws(-787214741)).Contains(StringLookup.ws(-787190752));
							bool flag4 = flag3 || dataRow.Field<string>(StringLookup.ws(-787214741)).Contains(StringLookup.ws(-787207408));
							bool flag5 = flag4;
							if (flag5)
							{
								text = StringLookup.ws(-787207408);
							}
							bool flag6 = dataRow.Field<string>(StringLookup.ws(-787214741)).Contains(StringLookup.ws(-787191803));
							if (flag6)
							{
								text = StringLookup.ws(-787191803);
							}
							// Replacing the value with itself swaps the whole non-empty value. A
							// null or empty value throws, and the catch below handles it.
							dataRow[StringLookup.ws(-787214805)] = dataRow.Field<string>(StringLookup.ws(-787214805)).Replace(dataRow.Field<string>(StringLookup.ws(-787214805)), CommonCore.CommonParam.dejNazevPelmelioProtokol(this.OemVersion));
							bool flag7 = text != string.Empty;
							if (flag7)
							{
								dataRow[StringLookup.ws(-787214741)] = dataRow.Field<string>(StringLookup.ws(-787214741)).Replace(text, CommonCore.CommonParam.dejNazevPelmelioProtokol(this.OemVersion));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception stops the loop, so rows already rewritten stay rewritten and later
				// rows are left as they were.
				this.ShowError(ex.Message);
			}
		}

		/// <summary>
		/// Caps the window at 80% of the primary screen, measured in device-independent units. For
		/// example, a screen height of 1080 gives a MaxHeight of 864. The window sizes to its
		/// content and can only be minimized.
		/// </summary>
		internal void ConfigureWindowLayout(Window window)
		{
			window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			window.MaxHeight = SystemParameters.PrimaryScreenHeight * 0.8;
			window.MaxWidth = SystemParameters.PrimaryScreenWidth * 0.8;
			window.ResizeMode = ResizeMode.CanMinimize;
			window.SizeToContent = SizeToContent.WidthAndHeight;
			// ActualWidth and ActualHeight are zero until the window has been laid out, so Owner
			// is set only for a window that is already shown.
			bool flag = window.ActualWidth != 0.0 && window.ActualHeight != 0.0;
			if (flag)
			{
				window.Owner = this;
			}
		}

		/// <summary>
		/// For each column, finds the first row holding the longest text and scrolls each such row
		/// into view once, then returns to the top. grid.Items is indexed by table row, so this
		/// assumes the view shows table rows in order and unfiltered.
		/// </summary>
		internal void ScrollToLongestValues(DataGrid grid)
		{
			DataTable table = ((DataView)grid.ItemsSource).Table;
			int count = table.Columns.Count;
			int[] array = new int[count];
			int[] array2 = new int[count];
			string[] array3 = new string[count];
			for (int i = 0; i < count; i++)
			{
				array2[i] = -1;
				array3[i] = string.Empty;
			}
			for (int j = 0; j < table.Rows.Count; j++)
			{
				DataRow dataRow = table.Rows[j];
				for (int l = 0; l < count; l++)
				{
					// A DBNull cell converts to an empty string, so it counts as length 0.
					string text = ((dataRow.ItemArray[l] != null) ? dataRow.ItemArray[l].ToString() : null) ?? string.Empty;
					// Strict greater-than keeps the earliest row on ties. For example, lengths 3,
					// 7, 7 select row 1. A column whose values are all empty keeps -1 and is
					// skipped.
					bool flag = text.Length > array[l];
					if (flag)
					{
						array[l] = text.Length;
						array2[l] = j;
						array3[l] = text;
					}
				}
			}
			// Distinct scrolls a row once even when it is the longest in several columns.
			int[] array4 = Enumerable.ToArray<int>(Enumerable.Distinct<int>(Enumerable.Where<int>(array2, (int l) => l != -1)));
			foreach (int num in array4)
			{
				grid.ScrollIntoView(grid.Items[num]);
			}
			if (grid.Items.Count > 0)
			{
				grid.ScrollIntoView(grid.Items[0]);
			}
		}
	}
}
