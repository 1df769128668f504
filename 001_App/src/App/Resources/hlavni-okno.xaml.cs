/*
 * Window code-behind for the device tool: device commands go through the static ElgasIIDriver,
 * either directly or on a worker thread, and the results are stored through DetailView2 under a
 * path built from the active version and the station name. Closing and mouse-down first await
 * DetailView.ius() before they continue. A nested stopwatch helper logs elapsed milliseconds
 * between start and stop calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using AHoHASP;
using System.Web;
using System.Security.Cryptography;
using System.IO;
using Telves.Comms.Core.Devices;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Win;
using System.Data;
using System.Linq;
using SetupSoftware.Chart;
using SetupSoftware.BDData;
using System.Data.SQLite;
using System.Diagnostics;
using SetupSoftware.printing;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Drawing.Printing;
using SetupSoftware.Printing;
using System.ComponentModel;
using System.Threading.Tasks;
using SetupSoftware.okno.datafabric;
using SetupSoftware.okno.software;
using System.IO.Compression;
using System.Windows.Threading;
using System.Data.SQLite;
using System.Linq;

namespace App.Resources
{
    /// <summary>
    /// Interaction logic for hlavni_okno.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        FileInfo[] File(string path, string text)
        {
            // Create does nothing if the folder already exists, so the search always runs on an
            // existing directory. The name match is case-sensitive.
            DirectoryInfo ExeDir = new DirectoryInfo(path);
            ExeDir.Create();
            return ExeDir.GetFiles().Where(file => file.Name.Contains(text)).ToArray();
        }

        public sealed class OperationTimer
        {
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

            public OperationTimer()
            {
            }

            /// <summary>
            /// Only a start followed by a stop logs a time. A second start while the stopwatch is
            /// running is ignored, and a stop with no start only logs a message.
            /// </summary>
            public void Measure(bool start)
            {
                if (start)
                {
                    if (!stopwatch.IsRunning)
                    {
                        // The reset clears any earlier run, so each measurement counts from zero.
                        stopwatch.Reset();
                        stopwatch.Start();
                        Console.WriteLine("startuji");
                        return;
                    }
                    else
                    {
                        Console.WriteLine("neca");
                        return;
                    }
                }

                if (stopwatch.IsRunning)
                {
                    stopwatch.Stop();
                    Console.WriteLine("{0}", stopwatch.ElapsedMilliseconds);
                    return;
                }
                else
                {
                    Console.WriteLine("necastopuji");
                    return;
                }
            }
        }

        //!< ověřuje zda uživatel nevypnul program aniž by nastavil hodiny
        async void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // When the condition holds, the handler returns at its first await with Cancel still
            // true, which holds the close. When it does not hold, nothing is awaited, Cancel is
            // reset below and the window closes normally.
            e.Cancel = true;

            if (DetailView != null && DetailView.hbo && AHoHASP.HASP.HaspInfo.jeTovarniKlic == false)
            {
                await DetailView.ius();
                // A No answer returns at once; yielding first keeps Close out of this Closing.
                await System.Threading.Tasks.Task.Yield();
                // Detaching first lets the second Close pass without running this check again.
                Closing -= Window_Closing;
                Close();
            }
            e.Cancel = false;
        }

        private async void MainWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (DetailView != null)
            {
                // Awaited so the dashboard opens only after ius finishes.
                await DetailView.ius();
            }

            OpenDashboard();
        }

        public async Task<MODULYINFO> GetModuleInfoAsync()
        {
            var modulyInfo = (MODULYINFO)(await ExecuteOperationAsync(COMMAND.GetModulyInfo, SUB_COMMAND.None, null)).dataObject;
            (((ElgasIIDriver)Driver).requestFactory.elgasIIDevice).souborDT.zmazBlok(PacketGroup.PG66);

            // The tree structure is saved before the module data is checked, so it is stored even
            // when the method then reports an error and returns null.
            var tahaecek = (await ExecuteOperationAsync(COMMAND.ReadTreeStruktura, SUB_COMMAND.None, null));

            // The same storage path is used for both the TreeStructure and Konstantni tables.
            string text = ActiveVersion + BuildStationName(TYPE_NAME_DT.TreeStructure, tahaecek.souborDT.treeStructure) + "/";
            if (tahaecek.souborDT.treeStructure != null)
            {
                DetailView2.DropTable(text, "TreeStructure");
                DetailView2.SaveDeviceParameters(text, tahaecek.souborDT.treeStructure);
            }


            if (modulyInfo.Data != null)
            {
                DetailView2.DropTable(text, "Konstantni");
                DetailView2.SaveSystemData(text, tahaecek.constParam, modulyInfo.Serialize().ToArray());

                return (MODULYINFO)modulyInfo;
            }


            ShowError(Strings.FetchLabel104());
            return null;
        }

        void zobrazDetekci(string popisek, string numBack)
        {
            // Invoke runs synchronously on the UI thread, and ShowDialog blocks there, so a caller
            // on a worker thread waits until the user closes the dialog.
            Dispatcher.Invoke(() =>
            {
                MessageDialog win = new MessageDialog(this, popisek, 0, numBack);
                ConfigureWindow(win);
                win.ShowDialog();
            });
        }

        public async Task<structReadData> ExecuteOperationAsync(COMMAND cOM, SUB_COMMAND subCOM, params object[] objcom)
        {

            // Runs the blocking driver call on the thread pool so the UI thread stays responsive.
            var tahased = (await Task.Run(() => ExecuteOperation(cOM, subCOM, objcom)));
            return tahased;
        }
        public structReadData ExecuteOperation(COMMAND cOM, SUB_COMMAND subCOM, params object[] objcom)
        {

            // Runs on the calling thread and blocks it until the driver returns.
            var tahased = ElgasIIDriver.sendCommnd(cOM, subCOM, objcom);
            return tahased;
        }
    }
}
