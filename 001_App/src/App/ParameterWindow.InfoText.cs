/*
 * Builds the parameter window's info text from ParamTree's system name, then hides DetailsPanel2
 * when that name contains the sNenalezeno resource. When HaspInfo.jeTovarniKlic is set, it appends
 * extra text chosen by the Typ of ParamTree.SystemData. For TYP_MERICI03 and TYP_MERICI00, it also
 * appends one text per recognised moduleID, taken from a module list. Each call assigns
 * InfoTextBox.Text anew, so repeated calls rebuild the text rather than stacking it.
 */
namespace App
{
    using static Telves.Comms.Core.DataFabric.PARAM;
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        internal void UpdateInfoText()
        {
            // Visibility is reset to Visible first, so a panel collapsed by an earlier call shows
            // again once the name is found.
            this.DetailsPanel2.Visibility = Visibility.Visible;
            this.InfoTextBox.Text = CommonCore.CommonParam.dejNazevSystemuBezAdresy(this.ParamTree);
            // This test sees only the system name, before anything is appended, so only the name
            // decides the panel's visibility.
            if (this.InfoTextBox.Text.Contains(CommonCore.Properties.Resources.sNenalezeno))
            {
                this.DetailsPanel2.Visibility = Visibility.Collapsed;
            }
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                // The Typ tests are separate ifs, but one Typ value can match at most one of them.
                if (((OBJEKTDATA)this.ParamTree.SystemData).Typ == Telves.Comms.Core.Enums.TYP.TYP_MERICI01)
                {
                    if (this.ParamTree.ConstParam.UmiUltraLite)
                        this.InfoTextBox.Text += global::StringLookup.GetString(-434642992);
                    else
                        this.InfoTextBox.Text += global::StringLookup.GetString(-434643004);
                }
                if (((OBJEKTDATA)this.ParamTree.SystemData).Typ == Telves.Comms.Core.Enums.TYP.TYP_GW_001)
                    this.InfoTextBox.Text += global::StringLookup.GetString(-434642961);
                if (((OBJEKTDATA)this.ParamTree.SystemData).Typ == Telves.Comms.Core.Enums.TYP.TYP_ADAPTER)
                    this.InfoTextBox.Text += global::StringLookup.GetString(-434643050);
                if (((OBJEKTDATA)this.ParamTree.SystemData).Typ == Telves.Comms.Core.Enums.TYP.TYP_MERICI03 || ((OBJEKTDATA)this.ParamTree.SystemData).Typ == Telves.Comms.Core.Enums.TYP.TYP_MERICI00)
                {
                    MODULYINFO modules = null;
                    if (this.host.CurrentTest != null && this.host.CurrentTest.Source != null)
                    {
                        modules = this.host.CurrentTest.Source;
                    }
                    // This runs after the CurrentTest branch, so when both sources exist,
                    // ZarizeniHW.KonfiguraceModulu replaces CurrentTest.Source.
                    if (this.ParamTree.ZarizeniHW != null && this.ParamTree.ZarizeniHW.KonfiguraceModulu != null)
                    {
                        modules = this.ParamTree.ZarizeniHW.KonfiguraceModulu;
                    }
                    if (modules != null)
                    {
                        foreach (T_moduleInfo item in modules.Moduly)
                        {
                            ushort id = item.modul.moduleID;
                            // Any other ID adds nothing. Each matching module appends its own
                            // text, so two modules with the same ID add that text twice.
                            if (id == 65281)
                                this.InfoTextBox.Text += global::StringLookup.GetString(-434643014);
                            if (id == 65282)
                                this.InfoTextBox.Text += global::StringLookup.GetString(-434643038);
                            if (id == 65283)
                                this.InfoTextBox.Text += global::StringLookup.GetString(-434651058);
                            if (id == 65285)
                                this.InfoTextBox.Text += global::StringLookup.GetString(-434651010);
                        }
                    }
                    else
                    {
                        // Reached only when neither source supplied a list. An empty list takes
                        // the loop branch and appends nothing.
                        this.InfoTextBox.Text += global::StringLookup.GetString(-434651035);
                    }
                }
            }
        }
    }
}
