using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.ParamEditor
{
	public sealed partial class MainWindow : Window
	{
		private const COMMAND ModuleStartCommand = (COMMAND)2;

		private const COMMAND ModuleInfoCommand = (COMMAND)35;

		private const SUB_COMMAND DefaultSubCommand = (SUB_COMMAND)0;

		private const TYPE_NAME_DT ModuleInfoFileType = (TYPE_NAME_DT)3;

		/// <summary>
		/// Hides the help button, then warns only when connected: if not busy, about a newer remote
		/// version and an executable over three months old; if busy, about a factory key set with
		/// an executable older than the configured date.
		/// </summary>
		private async Task CheckForUpdatesAsync()
		{
			HelpButton.Visibility = Visibility.Collapsed;
			if (DeviceConnection != AppConstants.ConnectionMode.Offline)
			{
				FileInfo fileInfo = new FileInfo(Assembly.GetEntryAssembly().Location);
				// The entry assembly's last write time serves as the build age for both the
				// three-month check and the pendingCode comparison.
				DateTime lastWriteTime = fileInfo.LastWriteTime;
				if (!isBusy)
				{
					HttpClient httpClient = new HttpClient();
					try
					{
						string text2 = await httpClient.GetStringAsync(StringLookup.Get(-787218072));
						string value = ExtractFirstGroup(text2);
						string text3 = GetNameSuffix(true);
						// Both values are parsed as integers: remote 120 against local 115 shows
						// the new-version tooltip. Non-numeric text raises FormatException and is
						// only logged.
						if (Convert.ToInt32(value) > Convert.ToInt32(text3))
						{
							ShowHelpTooltip(CommonCore.Properties.Resources.sAktualizaceNova);
						}
					}
					catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is FormatException)
					{
						Console.WriteLine(ex.Message);
					}
					finally
					{
						if (httpClient != null)
						{
							((IDisposable)httpClient).Dispose();
						}
					}
					// This runs after the finally block, so the age warning appears whether or not
					// the version fetch succeeded.
					if (lastWriteTime < DateTime.Now.AddMonths(-3))
					{
						ShowHelpTooltip(CommonCore.Properties.Resources.sStarsiNez3Mes);
					}
				}
				else
				{
					LoadConfigFile();
					// The two-minute margin means the warning needs lastWriteTime earlier than
					// pendingCode minus two minutes, not just earlier than pendingCode.
					if (AHoHASP.HASP.HaspInfo.jeTovarniKlic && lastWriteTime < Convert.ToDateTime(pendingCode).AddMinutes(-2.0))
					{
						ShowHelpTooltip(StringLookup.Get(-787218099) + FormatShortDate(lastWriteTime) + StringLookup.Get(-787218147) + FormatShortDate(Convert.ToDateTime(pendingCode)));
					}
				}
			}
		}

		private async Task<structReadData> ReadModuleInfoAsync(structReadData input)
		{
			structReadData result = default(structReadData);
			// With no device, a start command runs first and its result feeds the info read;
			// otherwise the caller's input is reused.
			if (input.device == null)
			{
				result = await ExecuteDeviceOperationAsync(ModuleStartCommand, DefaultSubCommand, null);
				result = ReadOnDispatcher(result, ModuleInfoCommand, DefaultSubCommand, null);
			}
			else
			{
				result = ReadOnDispatcher(input, ModuleInfoCommand, DefaultSubCommand, null);
			}
			MODULYINFO moduleInfo = (MODULYINFO)result.dataObject;
			string fileKey = StringLookup.Get(-787217738) + ExportFolder + BuildExportName(ModuleInfoFileType, result.souborDT.treeStructure) + StringLookup.Get(-787217754);
			if (result.souborDT.treeStructure != null)
			{
				// Each table is dropped before saving, so the new data replaces any previous
				// export under the same key.
				ConnectionInfo.DropTable(fileKey, StringLookup.Get(-787203517));
				ConnectionInfo.SaveDeviceParameters(fileKey, result.souborDT.treeStructure);
			}
			if (moduleInfo.Data != null)
			{
				ConnectionInfo.DropTable(fileKey, StringLookup.Get(-787217748));
				ConnectionInfo.SaveSystemData(fileKey, result.constParam, ((EntityFabric)moduleInfo).Serialize().ToArray());
			}
			return result;
		}
	}
}
