/*
 * Backs the parameter editor window as the code behind for adding objects to the parameter tree,
 * reading data from the device and reacting to clicks on the status borders. The Matches
 * predicates test whether a tree object is the one that the Fabric's first or second coefficient
 * entry, or its second meter entry, points to. The menu handler adds the chosen type under the
 * selected node, or builds a new tree when none exists, and then refreshes the view for the new
 * object. The border handler reloads and revalidates, or steps through the tree's error and
 * warning lists, selecting each entry's item in turn.
 */
using static Telves.Comms.Core.DataFabric.PARAM;
using System.IO;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.DataFabric;
using System.Threading.Tasks;
using static AHoHASP.HASP;
using Forms = System.Windows.Forms;
using Enums = Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using System.Runtime.CompilerServices;
using System.Resources;

namespace App.ParamEditor {
    /// <summary>
    /// Logika interakce pro ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window {
        private bool MatchesPrepoctuCounter(OBJEKTCISLODATA item)
        {
            OBJEKTCISLODATA current = item;
            bool result;
            // The && short-circuits, so the cast to CITACPREPDATA happens only for objects whose
            // Typ is CITAC_PREP_15M. The object matches when its data address names the same
            // object as Fabric.CoefficientPrepFirst.
            if (((OBJEKTDATA)current).Typ == Enums.TYP.CITAC_PREP_15M && (EntityFabric)((CITACPREPDATA)current).AdresaDatPrepoctu.TypCisloObjekt == (EntityFabric)this.Fabric.CoefficientPrepFirst)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        private bool MatchesPressureCounter(OBJEKTCISLODATA item)
        {
            OBJEKTCISLODATA current = item;
            bool result;
            // The cast to ANALOGDATA runs only after the TLAK_AN check. If CoefficientPrepFirst is
            // null, the null-conditional yields null instead of throwing.
            if (((OBJEKTDATA)current).Typ == Enums.TYP.TLAK_AN && (EntityFabric)(ANALOGDATA)current == (EntityFabric)this.Fabric.CoefficientPrepFirst?.AdresaDatTlaku.TypCisloObjekt)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        private bool MatchesSecondaryPressureCounter(OBJEKTCISLODATA item)
        {
            OBJEKTCISLODATA current = item;
            bool result;
            // This mirrors MatchesPressureCounter but compares against the pressure address of
            // CoefficientPrepSecond.
            if (((OBJEKTDATA)current).Typ == Enums.TYP.TLAK_AN && (EntityFabric)(ANALOGDATA)current == (EntityFabric)this.Fabric.CoefficientPrepSecond?.AdresaDatTlaku.TypCisloObjekt)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        private bool MatchesTemperatureCounter(OBJEKTCISLODATA item)
        {
            OBJEKTCISLODATA current = item;
            bool result;
            // Unlike the other predicates, this one checks the runtime class rather than Typ, so
            // any ANALOGDATA can match. The comparison uses the temperature address of
            // CoefficientPrepSecond.
            if (current is ANALOGDATA && (EntityFabric)(ANALOGDATA)current == (EntityFabric)this.Fabric.CoefficientPrepSecond?.AdresaDatTeploty.TypCisloObjekt)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        private bool MatchesMeterCounter(OBJEKTCISLODATA item)
        {
            OBJEKTCISLODATA current = item;
            bool result;
            // Only CITAC objects qualify, and they are compared with the counter address of
            // CitacPrepSecond rather than a coefficient entry.
            if (((OBJEKTDATA)current).Typ == Enums.TYP.CITAC && (EntityFabric)(CITACDATA)current == (EntityFabric)this.Fabric.CitacPrepSecond?.AdresaDatCitace.TypCisloObjekt)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        private async Task ReadNodeDataAsync(uint addressNumber, byte addressFlag)
        {
            // The device call receives the selected node's Tag, the address number and the flag as
            // its argument array.
            structReadData result = await this.hostWindow.ExecuteDeviceOperationAsync(COMMAND.RD_DATABLOK, SUB_COMMAND.RD_DATABLOK_DATA, new object[]
            {
                this.ParamTree.SelectedNode.Tag,
                addressNumber,
                addressFlag
            });
            // The view is refreshed for SelectedObject only after the device read has completed.
            this.RefreshForObject(this.SelectedObject);
        }

        private async Task LoadAsync()
        {
            // Passing null means the parameter read takes no extra arguments.
            structReadData data = await this.hostWindow.ExecuteDeviceOperationAsync(COMMAND.RD_PARAM_1, SUB_COMMAND.RD_DATA, null);
            this.ParamTree.ConstParam = data.constParam;
            // The existing test tab is located by its title and removed before a new
            // ParameterWindow is built over the same tree and opened under the same action code.
            this.hostWindow.RemoveTabByName(this.hostWindow.GetTabTitle(AppConstants.ActionCode.osTabTest));
            this.hostWindow.SystemForm = new ParameterWindow(this.hostWindow, this.ParamTree);
            this.hostWindow.OpenTab(AppConstants.ActionCode.osTabTest, this.hostWindow.SystemForm);
        }

        /// <summary>
        /// This is async void because it is a WPF event handler, so an exception after the await
        /// would not return to any caller. The clicked MenuItem's Tag must hold an AvailableTyp.
        /// </summary>
        private async void OnAddMenuItemClick(object sender, RoutedEventArgs e)
        {
            this.BuildContextMenu();
            this.SetButtonsEnabled(true);
            OBJEKTDATA currentObject = null;
            MenuItem menuItem = (MenuItem)sender;
            AvailableTyp availableTyp = (AvailableTyp)menuItem.Tag;
            bool isBodyTest = availableTyp.Menu == MENU.TEST_TELESA;
            if (isBodyTest)
            {
                // Choosing the body test entry only deletes the selected object; the branch below
                // is skipped for it.
                this.DeleteSelected();
            }
            bool isNotBodyTest = availableTyp.Menu != MENU.TEST_TELESA;
            if (isNotBodyTest)
            {
                // A Typ of 0 adds nothing, so currentObject stays null and no refresh follows.
                bool hasTyp = availableTyp.Typ != 0;
                if (hasTyp)
                {
                    Enums.TYP typ = availableTyp.Typ;
                    if (typ == Enums.TYP.SYSTEM_UNI)
                    {
                        // For SYSTEM_UNI the modem object is obtained through EnsureModemData
                        // rather than added with Add, and its own tree node becomes the selection.
                        MODEMDATA modemData = this.EnsureModemData();
                        bool hasModem = modemData != null;
                        if (hasModem)
                        {
                            currentObject = modemData;
                            this.ParamTree.SelectedNode = ((OBJEKTDATA)modemData).OwnerTreeNodeStructure;
                        }
                    }
                    else
                    {
                        // The two gas pressure types take the separate branch below.
                        if (typ != Enums.TYP.TLAK_LGAS2 && typ != Enums.TYP.TLAK_HGAS)
                        {
                            bool noTree = this.ParamTree == null;
                            if (noTree)
                            {
                                // With no tree yet, a new tree is created with this object as its
                                // first entry. currentObject stays null on this path, so the final
                                // RefreshForObject is skipped and BindData updates the view
                                // instead.
                                Mouse.OverrideCursor = Cursors.Wait;
                                this.ParamTree = new TreeStructure();
                                // The (byte) casts keep only the low 8 bits of Cislo, so for
                                // example 300 becomes 44.
                                this.ParamTree.Add(availableTyp.Typ, (byte)availableTyp.Cislo, null);
                                this.ParamTree.Rebuild(null);
                                // The tree is serialized into a MemoryStream that is then
                                // discarded.
                                this.ParamTree.Serialize(new MemoryStream());
                                this.SetButtonsEnabled(true);
                                this.BindData();
                                Mouse.OverrideCursor = null;
                            }
                            else
                            {
                                // New objects go under the currently selected node, so
                                // SelectedNode must not be null here. Hidden parameter links are
                                // rebuilt immediately afterwards.
                                currentObject = this.ParamTree.SelectedNode.Add(availableTyp.Typ, (byte)availableTyp.Cislo);
                                this.ParamTree.RebuildSkryteVazbyParametru();
                                bool isD56 = availableTyp.Menu == MENU.D56;
                                if (isD56)
                                {
                                    ((PRUTOKPREPDATA)currentObject).Bit_PrutokUNI = true;
                                }
                            }
                        }
                        else
                        {
                            // Systems with the ELCOR3 capability get their gas tank object from
                            // the device through ReadGasTankAsync; other systems add it locally
                            // like any other type.
                            bool supportsElcor = ((OBJEKTDATA)this.ParamTree.SystemData).Umi_ELCOR3;
                            if (supportsElcor)
                            {
                                TLAKELGASDATA gasData = await this.ReadGasTankAsync(new Enums.TYP?(availableTyp.Typ));
                                currentObject = gasData;
                            }
                            else
                            {
                                currentObject = this.ParamTree.SelectedNode.Add(availableTyp.Typ, (byte)availableTyp.Cislo);
                                this.ParamTree.RebuildSkryteVazbyParametru();
                            }
                        }
                    }
                }
                bool hasObject = currentObject != null;
                if (hasObject)
                {
                    this.RefreshForObject(currentObject);
                }
            }
        }

        private async void HandleBorderClick(object sender, MouseButtonEventArgs e)
        {
            bool isRefreshClick = sender == this.refreshBorder;
            if (isRefreshClick)
            {
                // On a factory key the parameters are reloaded from the device before validation
                // runs again.
                bool isFactoryKey = HaspInfo.jeTovarniKlic;
                bool reloadFirst = isFactoryKey;
                if (reloadFirst)
                {
                    await this.LoadAsync();
                }
                this.RefreshValidation();
            }
            bool isErrorClick = sender == this.errorBorder;
            if (isErrorClick)
            {
                // The index is reset whenever the list has shrunk below it, for example after
                // fixes made since the last click.
                bool errorIndexOutOfRange = this.currentErrorIndex >= this.ParamTree.ListChyb.Chyby.Count;
                if (errorIndexOutOfRange)
                {
                    this.currentErrorIndex = 0;
                }
                bool hasErrors = this.ParamTree.ListChyb.Chyby.Count > 0;
                if (hasErrors)
                {
                    TreeErrorList.Chyba currentError = this.ParamTree.ListChyb.Chyby[this.currentErrorIndex];
                    this.SelectTreeItem(currentError.velicina);
                    // With three errors and the index at 2, the third error is selected and the
                    // index wraps to 0, so repeated clicks cycle through the list.
                    this.currentErrorIndex = (this.currentErrorIndex + 1) % this.ParamTree.ListChyb.Count;
                }
            }
            bool isWarningClick = sender == this.warningBorder;
            if (isWarningClick)
            {
                bool warningIndexOutOfRange = this.currentWarningIndex >= this.ParamTree.ListWarning.Chyby.Count;
                if (warningIndexOutOfRange)
                {
                    this.currentWarningIndex = 0;
                }
                bool hasWarnings = this.ParamTree.ListWarning.Chyby.Count > 0;
                if (hasWarnings)
                {
                    TreeErrorList.Chyba currentWarning = this.ParamTree.ListWarning.Chyby[this.currentWarningIndex];
                    this.SelectTreeItem(currentWarning.velicina);
                    // Warnings use their own index, so stepping through errors and stepping
                    // through warnings do not affect each other.
                    this.currentWarningIndex = (this.currentWarningIndex + 1) % this.ParamTree.ListWarning.Count;
                }
            }
            bool isSummaryClick = sender == this.summaryBorder;
            if (isSummaryClick)
            {
                // The summary tooltip is rebuilt from the current summary text on each click.
                this.summaryBorder.ToolTip = this.hostWindow.BuildErrorPanel(this.summaryText.Text);
            }
            bool isHelpClick = sender == this.helpBorder;
            if (isHelpClick)
            {
                // The help border copies the summary text to the clipboard.
                Clipboard.SetText(this.summaryText.Text);
            }
        }
    }
}
