/*
 * Checks for newer releases and stale builds, runs device driver commands inside a login/logout
 * pair, and shows dialogs. The update check runs only in two connection modes. When not busy, it
 * compares a fetched version number with the local one and flags builds older than three months;
 * otherwise it refreshes status and compares the build time with a parsed date. Each dialog helper
 * runs on the UI thread through Dispatcher.Invoke, blocking its caller until the dialog closes.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using AHoHASP;
using Telves.Comms.Core;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public sealed partial class MainWindow : Window
	{
		private async void RestartButton_Click(object sender, RoutedEventArgs e)
		{
			// Restart runs only after pending detail changes are saved; with no detail view it
			// restarts at once.
			if (DetailView != null)
				await DetailView.ConfirmSaveAsync();

			Restart();
		}

		private async System.Threading.Tasks.Task CheckForUpdatesAsync() {
			UpdateButton.Visibility = System.Windows.Visibility.Collapsed;

			if (Enums.In(ConnectionState, DisplayMode.ConnectionMode._AnsyncCopyAndInit,
				DisplayMode.ConnectionMode.FiremniZalozec))
			{
				// The build time is the entry assembly file's last write time.
				FileInfo fileInfo =
					new FileInfo(Assembly.GetEntryAssembly().Location);
				DateTime lastWriteTime =
					fileInfo.LastWriteTime;

				if (!isBusy)
				{
					using (HttpClient httpClient = new HttpClient())
					{
						try
						{
							string versionText = await httpClient
								.GetStringAsync(StringTable.Get(-434692054));

							string remoteVersion =
								MainWindow.ExtractMatch(versionText);
							string localVersion =
								getAppVersion(true);

							// Both texts must parse as whole numbers; for example, remote 105
							// against local 104 shows the notice.
							if (Convert.ToInt32(remoteVersion) >
								Convert.ToInt32(localVersion))
							{
								ShowUpdateNotice(CommonCore.Properties.Resources.sAktualizaceNova);
							}
						}
						catch (Exception requestException) when (requestException is HttpRequestException || requestException is TaskCanceledException || requestException is FormatException)
						{
							Console.WriteLine(requestException.Message);
						}
					}

					// This check is independent of the fetch, so a file written four months ago
					// warns even if the request failed.
					if (lastWriteTime < DateTime.Now.AddMonths(-3))
					{
						ShowUpdateNotice(CommonCore.Properties.Resources.sStarsiNez3Mes);
					}
				}
				else
				{
					UpdateStatus();

					// The notice appears only when the build is more than 30 minutes older than
					// secondLine, for example a build at 10:00 against 10:45.
					if (HASP.HaspInfo.jeTovarniKlic && lastWriteTime < Convert.ToDateTime(secondLine).AddMinutes(-30))
						ShowUpdateNotice(StringTable.Get(-434691895) + FormatTime(lastWriteTime) + StringTable.Get(-434691943) + FormatTime(Convert.ToDateTime(secondLine)));
				}
			}
		}


		private async Task<structReadData> ExecuteDriverCommandAsync(COMMAND command, SUB_COMMAND subCommand, object argument = null)
		{
			structReadData result = new structReadData();

			try
			{
				// Any failure is rethrown as a plain Exception whose text is a localized prefix
				// followed by the original message.
				Driver.Login(command, subCommand);
				try
				{
					result = Driver.VanillaExecute(command, subCommand, argument);
				}
				finally
				{
					Driver.Logout(command, subCommand);
				}
			}
			catch (Exception exception)
			{
				throw new Exception(ResourceString.GetString(StringTable.Get(-434692008))
					+ StringTable.Get(-434670637) 
					+ exception.Message.ToString());
			}

			return result;
		}

		private void ShowMessageDialog(string message)
		{
			Dispatcher.Invoke(() =>
			{
				var dialog = new MessageDialog(this, message, 0);
				ConfigureWindow(dialog);
				dialog.ShowDialog();
			});
		}

		private void ShowModeOneDialog(string message)
		{
			Dispatcher.Invoke(() =>
			{
				var dialog = new MessageDialog(this, message, 1);
				ConfigureWindow(dialog);
				dialog.ShowDialog();
			});
		}

		private bool ShowQuestionDialog(string message)
		{
			MessageBoxResult result = MessageBoxResult.None;
			bool accepted = false;

			// Invoke is synchronous, so accepted is already set when the method returns.
			Dispatcher.Invoke(() =>
			{
				var dialog = new MessageDialog(this, message, 2);
				ConfigureWindow(dialog);
				dialog.ShowDialog();
				result = dialog.State.Result;
				accepted = dialog.State.Result == MessageBoxResult.Yes;
			});

			return accepted;
		}

		private bool IsOptionChecked()
		{
			bool isChecked = false;

			Dispatcher.Invoke(() =>
			{
				// A null IsChecked counts as unchecked.
				bool checkedNow = HASP.HaspInfo.jeTovarniKlic
					&& eventLogPanel != null
					&& eventLogPanel.checkOption4.IsChecked.GetValueOrDefault();

				if (checkedNow)
					isChecked = true;
			});

			return isChecked;
		}
	}
}
