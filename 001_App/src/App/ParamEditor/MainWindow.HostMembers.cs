using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.ParamEditor
{
    // Members that MainApplication and the shell's view (MainWindow.xaml) call and that no
    // piece of the window declares.
    public sealed partial class MainWindow : Window
    {
        // The device checks the editor asks of the tree (the calculator's editor asks two of them
        // at the same places as IsMidDevice and IsForeignProduct, defined nowhere either). No piece of any
        // version holds their rule, so each gives the answer that restricts nothing: every unit,
        // panel and entry stays shown and editable.
        internal bool iix(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool HasRestrictedInputs(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool IsCounterTypeFixed(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool UsesSingleAnalogChannel(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool IsTreeLocked(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool IsCompatible(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        internal bool jeOvladaniPristroje(Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            return false;
        }

        /// <summary>
        /// The system-object page the editor reopens after reading the constant parameters.
        /// </summary>
        internal ParameterWindow SystemForm;

        /// <summary>
        /// A navigation page that the editor resets and refreshes after a category change. No page
        /// of this program registers itself here (set nowhere), so that step is skipped.
        /// </summary>
        internal interface INavigationView
        {
            void ResetView();
            void RefreshView();
        }

        internal INavigationView NavigationView;

        /// <summary>
        /// Runs the device service program of a menu entry (its Operation) with the entry's function
        /// and parameters and returns what it printed, which the config page shows.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> CallDeviceServiceExe(Telves.Comms.Core.Enums.TYP deviceType, Telves.Comms.Core.Enums.TYP type, string function, string operation, string par1, string par2, string par3, int timeout, bool wait)
        {
            // An entry without a program (the object types of the add menu) runs nothing.
            if (string.IsNullOrEmpty(operation))
            {
                return string.Empty;
            }
            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(operation, string.Join(" ", function, par1, par2, par3));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info))
            {
                string output = await process.StandardOutput.ReadToEndAsync();
                if (wait)
                {
                    await process.WaitForExitAsync();
                }
                return output;
            }
        }

        /// <summary>
        /// Set by the constructor when it has requested shutdown (a key without the right to run
        /// this edition); the application then does not show the window.
        /// </summary>
        internal bool StartupAborted;

        /// <summary>
        /// The button that a full development key opens at start: ApplyButton, which the
        /// constructor shows only for factory keys with development or sales rights.
        /// </summary>
        internal Button DevelopmentMenuItem
        {
            get { return ApplyButton; }
        }

        /// <summary>
        /// The texts handed in come from the resource accessors, already in the current culture.
        /// </summary>
        internal MainWindow Localizer
        {
            get { return this; }
        }

        internal string Translate(string text)
        {
            return text;
        }

        internal void OnMenuItemClick(object sender, RoutedEventArgs e)
        {
            ToggleHeaderPanel(sender, e);
        }

        /// <summary>
        /// The ribbon's import button runs like the other buttons of its group (OnRunClicked).
        /// </summary>
        private void OnImportClicked(object sender, RoutedEventArgs e)
        {
            OnRunClicked(sender, e);
        }

        /// <summary>
        /// The home image starts the shell again (the async form of the hand-expanded
        /// ButtonClickStateMachine, which held this body): an open editor asks first whether its
        /// changes are to be saved, and the next window opens once that is done.
        /// </summary>
        private async void OnSectionClickAsync(object sender, MouseButtonEventArgs e)
        {
            if (ActiveReportWindow != null)
            {
                await ActiveReportWindow.GetIzvozFileAsync();
            }
            OpenNextWindow();
        }

        /// <summary>
        /// Extension of the communication archives that BrowseArchive offers and the GPRS norm
        /// check reads (the ipi files the Resources program checks the same way).
        /// </summary>
        internal const string ArchiveKomunikaceExtension = ".IPI";

        /// <summary>
        /// Parameters of the channel that plays a saved communication file back.
        /// </summary>
        private Telves.Comms.Win.Channels.CommunicationChannelParamsBase CreateFileParams(string path)
        {
            return new Telves.Comms.Win.Channels.FileChannelParams(path);
        }
    }
}
