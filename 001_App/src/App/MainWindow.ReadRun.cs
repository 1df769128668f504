/*
 * Drives the main window through a device read. ExecuteReadCommandAsync locks the session panels
 * for a plain read-data command, runs it, then either shows the busy indicator or resets progress.
 * ResetToIdle, RestoreStartView and EnableSessionControls switch the same panels between opposite
 * states. CompleteRun ends a run on the progress dispatcher, and OnWindowClosing saves the detail
 * view before the window closes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
  /// <summary>Interakční logika pro MainWindow.xaml</summary>
  public sealed partial class MainWindow : System.Windows.Window
  {
    /// <summary>
    /// Together with the next constant, this marks the one command pair that
    /// ExecuteReadCommandAsync treats as a plain data read.
    /// </summary>
    private const COMMAND ReadCommand = (COMMAND) 1;
    private const SUB_COMMAND ReadDataSubCommand = (SUB_COMMAND) 4;

    /// <summary>
    /// Undoes the disabling in ExecuteReadCommandAsync. The options host must hold a CountdownPage,
    /// or the cast throws.
    /// </summary>
    private void EnableSessionControls()
    {
      this.ActiveSession.ValuesGrid.IsEnabled = true;
      this.ActiveSession.RightPanel.IsEnabled = true;
      this.ActiveSession.OptionsBorder.IsEnabled = true;
      this.ActiveSession.ExportActionsGrid.IsEnabled = true;
      ((CountdownPage) this.ActiveSession.OptionsHost.Content).StopAll(false);
    }

    /// <summary>
    /// Mirrors RestoreStartView: each method sets the same controls to opposite states.
    /// </summary>
    private void ResetToIdle()
    {
      this.sideContainer.IsEnabled = false;
      this.MainGrid.IsEnabled = false;
      this.ApplyState(this.Device, false);
      this.StartPanel.Visibility = Visibility.Hidden;
      this.statusBorder.Visibility = Visibility.Visible;
    }

    private void RestoreStartView()
    {
      this.HideLegacyImages();
      this.sideContainer.IsEnabled = true;
      this.MainGrid.IsEnabled = true;
      this.Progress.Value = 0.0;
      this.StatusLabel.Content = string.Empty;
      this.StartPanel.Visibility = Visibility.Visible;
      this.statusBorder.Visibility = Visibility.Hidden;
      this.ApplyState(this.Device, true);
    }

    private void CompleteRun()
    {
      this.DispatchProgressUpdate();
      this.Progress.Dispatcher.Invoke(new MainWindow.ProgressUpdater(this.OnEventsChangeProgress), DispatcherPriority.Background);
      this.LoadSerialFromDevice();
      // Clearing the override lets each control's own cursor show again.
      Mouse.OverrideCursor = null;
    }

    private static void AppendReportLine(string label, string value, ref MainWindow.ReportFormat format)
    {
      // The label is padded to Start and the value to Length. For Start 10, "Serial" gets four
      // spaces before the value. Longer strings are not cut, so that line's columns shift.
      format.Builder.AppendLine(label.PadRight(format.Start) + string.Empty + value.PadRight(format.Length));
    }

    private async void OnWindowClosing(object sender, CancelEventArgs e)
    {
      // Cancel is set before the only await, so the close stays cancelled while a save is awaited.
      // When there is nothing to save, Cancel goes back to false and the window closes.
      e.Cancel = true;
      if (this.DetailView != null && this.DetailView.isDirty && !AHoHASP.HASP.HaspInfo.jeTovarniKlic)
      {
        await this.DetailView.ConfirmSaveAsync();
        // A No answer returns at once; yielding first keeps Close out of this Closing.
        await Task.Yield();
        this.Closing -= this.OnWindowClosing;
        this.Close();
      }
      e.Cancel = false;
    }

    private async Task<structReadData> ExecuteReadCommandAsync(COMMAND command, SUB_COMMAND subCommand, object[] parameters)
    {
      this.breakRequested = false;
      this.DispatchProgressUpdate();
      // parameters needs at least two items, and item 1 must be a boxed bool, or the cast throws.
      if (command == ReadCommand && subCommand == ReadDataSubCommand && !(bool) parameters[1] && !this.breakRequested)
      {
        if (this.ActiveSession != null)
        {
          this.sideContainer.IsEnabled = true;
          this.MainGrid.IsEnabled = true;
          this.ActiveSession.ValuesGrid.IsEnabled = false;
          this.ActiveSession.RightPanel.IsEnabled = false;
          this.ActiveSession.OptionsBorder.IsEnabled = false;
          this.ActiveSession.ExportActionsGrid.IsEnabled = false;
        }
      }
      structReadData readResult = await this.ExecuteCommandAsync(command, subCommand, parameters);
      this.HandleReadError(readResult);
      // The test runs again after the await, so a breakRequested set while the command runs sends
      // control to the progress reset.
      if (command == ReadCommand && subCommand == ReadDataSubCommand && !(bool) parameters[1] && !this.breakRequested)
        this.statusBorder.Visibility = Visibility.Visible;
      else
        this.DispatchProgressReset();
      return readResult;
    }

    public sealed class ControlToggle
    {
      private Stopwatch stopwatch = new Stopwatch();

      /// <summary>
      /// Starting while the stopwatch runs keeps the count going instead of resetting it. Stopping
      /// prints the elapsed milliseconds, which stay readable until the next start resets them.
      /// </summary>
      public void SetRunning(bool start)
      {
        switch (start)
        {
          case true:
            switch (this.stopwatch.IsRunning)
            {
              case false:
                this.stopwatch.Reset();
                this.stopwatch.Start();
                Console.WriteLine( string.Empty);
                break;
              case true:
                Console.WriteLine( string.Empty);
                break;
            }
            break;
          case false:
            switch (this.stopwatch.IsRunning)
            {
              case false:
                Console.WriteLine( string.Empty);
                break;
              case true:
                this.stopwatch.Stop();
                Console.WriteLine(" Elapsed cas provedeni: {0} ms", ( this.stopwatch.ElapsedMilliseconds));
                break;
            }
            break;
        }
      }
    }
  }
}
