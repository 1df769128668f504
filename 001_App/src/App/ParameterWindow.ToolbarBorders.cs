/*
 * Handles mouse-up clicks on the window's toolbar borders by comparing the sender against each
 * border, so one handler drives refresh, repair, error and warning navigation, and status text
 * display. Both repair and refresh end in RefreshModel, so the displayed tree matches the changed
 * parameters. The fields errorIndex and warningIndex keep their cursor positions between clicks.
 * ReadSelectedAsync packs the selected node's tag, flags and mode into a READ_DATA command sent
 * through host, then passes currentObject to OnModeChanged.
 */
#pragma warning disable CS1591

using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        async private void Border_MouseUp(object Sender, MouseButtonEventArgs MouseArgs)
        {
            #pragma warning disable IDE0059

            // Casting both sides to object makes this a reference comparison with the sender, so
            // any overloaded equality operator is not used.
            if ((object)Sender == (object)refreshBorder)
            {
                // The device read runs only when HaspInfo.jeTovarniKlic is true, but the model
                // refresh below runs either way.
                if (AHoHASP.HASP.HaspInfo.jeTovarniKlic) {
                    ReadDataAsync(Sender);
                }

                RefreshModel();
            }

            if ((object)Sender == (object)repairBorder)
            {
                // ListChyb and ListWarning are read only after both repair calls, so the report
                // shows their state after repair.
                ParamTree.OpravParametry();
                ParamTree.OpravMerneJednotky();
                String report = string.Empty;

                // The report is built in two sections, errors and then warnings. Each section has
                // a header, and a separator string follows every message.
                if (ParamTree.ListChyb.Count > 0) {
                    report = CommonCore.Properties.Resources.sOpraveno.ToUpper() + StringTable.Get(-434671589)+ CommonCore.Properties.Resources.sChyby + StringTable.Get(-434641389);
                    foreach (Telves.Comms.Core.DataFabric.PARAM.TreeErrorList.Chyba currentError in ParamTree.ListChyb.Chyby)
                    {
                        report = report + currentError.Message + StringTable.Get(-434670351);
                    }
                }

                if (ParamTree.ListWarning.Count > 0)
                {
                    report = report + CommonCore.Properties.Resources.sOpraveno.ToUpper() + StringTable.Get(-434671589)+ CommonCore.Properties.Resources.sUpozorneni + StringTable.Get(-434641394);
                    foreach (Telves.Comms.Core.DataFabric.PARAM.TreeErrorList.Chyba currentWarning in ParamTree.ListWarning.Chyby)
                    {
                        report = report + currentWarning.Message + StringTable.Get(-434670351);
                    }
                }

                // An empty report means both lists were empty, so a generic completion message is
                // shown instead.
                if (report == string.Empty)
                    host.ShowMessage(CommonCore.Properties.Resources.sDokonceno + StringTable.Get(-434641307) + CommonCore.Properties.Resources.sOpraveno + StringTable.Get(-434641350));
                else
                    host.ShowMessage(report);


                RefreshModel();
                report = null;


            }

            if ((object)Sender == (object)nextErrorBorder)
            {

                // The index is reset when it points past the end, which happens if the list shrank
                // since the last click.
                if (errorIndex >= ParamTree.ListChyb.Chyby.Count)
                    errorIndex = 0;

                // This count check keeps the modulo below from dividing by zero. For example, with
                // 3 errors and errorIndex 2, the third error is selected and the index wraps to
                // (2+1)%3 = 0.
                if (ParamTree.ListChyb.Chyby.Count > 0)
                {
                    Telves.Comms.Core.DataFabric.PARAM.TreeErrorList.Chyba selectedError = ParamTree.ListChyb.Chyby[errorIndex];
                    SelectNodeByTag(selectedError.velicina);
                    errorIndex = (errorIndex + 1) % ParamTree.ListChyb.Count;
                }


            }

            if ((object)Sender == (object)nextWarningBorder)
            {
                // Warnings cycle the same way with their own index, separate from the error
                // cursor.
                if (warningIndex >= ParamTree.ListWarning.Chyby.Count)
                    warningIndex = 0;
                if (ParamTree.ListWarning.Chyby.Count > 0)
                {
                    Telves.Comms.Core.DataFabric.PARAM.TreeErrorList.Chyba selectedWarning = ParamTree.ListWarning.Chyby[warningIndex];
                    SelectNodeByTag(selectedWarning.velicina);
                    warningIndex = (warningIndex + 1) % ParamTree.ListWarning.Count;
                }


            }

            if ((object)Sender == (object)toolTipBorder)
                toolTipBorder.ToolTip = host.CreateWarningPanel(StatusText.Text);

            if ((object)Sender == (object)statusTextBorder)
                host.ShowMessage(StatusText.Text);

            #pragma warning restore IDE0059

        }

        private async Task ReadSelectedAsync(uint ReadFlags, byte ReadMode)
        {
            // The arguments are positional: node tag, then flags, then mode.
            // ParamTree.SelectedNode must be non-null, or reading Tag throws.
            object[] commandArgs = new object[3];
            commandArgs[0] = ParamTree.SelectedNode.Tag;
            commandArgs[1] = ReadFlags;
            commandArgs[2] = ReadMode;

            structReadData readData = await host.SendCommandAsync(COMMAND.READ_DATA, SUB_COMMAND.NONE, commandArgs);

            OnModeChanged(currentObject);
        }
    }
}
