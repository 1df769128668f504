/*
 * Copies the state of a check box the user toggled on the detail window into the parameter object
 * it edits, and keeps the related controls in step. The handler ioz acts only when the sending
 * check box has keyboard focus. It then sets hde and runs a chain of independent sender tests.
 * Each branch casts the shared field hcu to the data class its section expects, or writes to
 * hcc.SystemData or to modem objects looked up through iwu. Two branches ask the user through
 * hcb.PromptUser before turning a flag on, and untick the box if the user refuses. Several
 * branches then call helpers (iti, iuq, ios, ivd, ini, iye, iwl, ivi) so that values or layout are
 * rebuilt from the updated object.
 */
using a;
using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
    public sealed partial class DetailPage : Window
    {
        #region Event handlers
        /// <summary>
        /// Shared handler for the window's check boxes, where sender decides the branch. The casts
        /// of hcu are unchecked, so a check box must only be active while hcu holds the class its
        /// branch casts to, or the cast throws InvalidCastException. Branches that read
        /// IsChecked.Value assume two-state boxes, because a null IsChecked throws
        /// InvalidOperationException there.
        /// </summary>
        private void ioz(object sender, RoutedEventArgs e)
        {
            // Every branch reuses these locals: isChecked holds the sender's nullable state,
            // checkedValue is the constant true it is compared with, and the two apply flags
            // record whether a change to checked may be written.
            bool? isChecked;
            bool checkedValue;
            bool applyEncryption;
            bool applyLogging;
            // A change raised while the box lacks focus, such as a value set by code, skips the
            // whole body and leaves the data untouched.
            if (((CheckBox)sender).IsFocused)
            {
                // Set before any sender test, so it becomes true for every focused toggle, even
                // one that matches no branch or is refused at a prompt.
                hde = true;
                // Modem block: entered only when hcu's Typ is that modem type. hcu is read through
                // OBJEKTDATA for the test and then written through MODEMDATA.
                if (hcu != null && ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)hcu).Typ == Telves.Comms.Core.Enums.TYP.dje_qAVXK2J1S3M1QRJ0CS3VVDTWW4YRX59HNFTWJ73DVUQ5MH6M84H2HA_ejd)
                {
                    // Copies the box state straight into Bit_PoslatAlarm.
                    if (sender == ick)
                    {
                        isChecked = ick.IsChecked;
                        ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)hcu).Bit_PoslatAlarm = isChecked.Value;
                    }
                    if (sender == ict)
                    {
                        isChecked = ict.IsChecked;
                        checkedValue = true;
                        // True only when IsChecked is exactly true; a null state counts as
                        // unchecked and takes the iuq(false) path.
                        if (isChecked.GetValueOrDefault() == checkedValue & isChecked.HasValue)
                        {
                            iuq(true);
                        }
                        else
                        {
                            iuq(false);
                        }
                        // iti runs here after iuq has applied the new state, and again at the end
                        // of the modem block, so for this box it runs twice.
                        iti();
                    }
                    if (sender == icg)
                    {
                        // Plain copy into Bit_InterniModem.
                        isChecked = icg.IsChecked;
                        ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)hcu).Bit_InterniModem = isChecked.Value;
                    }
                    if (sender == idv)
                    {
                        isChecked = idv.IsChecked;
                        // Unlike the ict branch, this reads .Value directly, so the state must not
                        // be null.
                        bool repeatEnabled = isChecked.Value;
                        if (repeatEnabled)
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)hcu).TimeoutOpakovaniAlarmu = 1;
                            // The text box mirrors the stored value: ticked gives
                            // TimeoutOpakovaniAlarmu 1 and text "1", unticked gives 0 and "0".
                            // Writing both keeps them from drifting apart.
                            idw.Text = "1";
                        }
                        else
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)hcu).TimeoutOpakovaniAlarmu = 0;
                            idw.Text = "0";
                        }
                    }
                    // Runs for every focused check box while hcu is of the modem type, whichever
                    // sender matched above.
                    iti();
                }
                // Branch for ibu: a change to checked must be confirmed, while a change to
                // unchecked is written without asking.
                if (sender == ibu)
                {
                    // Defaults to writing; only a refused prompt clears it.
                    applyEncryption = true;
                    isChecked = ibu.IsChecked;
                    checkedValue = true;
                    if (isChecked.GetValueOrDefault() == checkedValue & isChecked.HasValue)
                    {
                        // The prompt text comes from a resource method. Only EventReturn.Yes
                        // counts as consent; any other return is treated as a refusal.
                        bool confirmed = hcb.PromptUser(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bic()) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes;
                        if (confirmed)
                        {
                            applyEncryption = true;
                        }
                        else
                        {
                            applyEncryption = false;
                            // Unticking the box brings the screen back to the stored value.
                            // Because the flag is now false, the SystemData field keeps its old
                            // value.
                            ibu.IsChecked = new bool?(false);
                        }
                    }
                    if (applyEncryption)
                    {
                        // hct.jdw picks which of four SystemData flags this box controls: 1 gives
                        // BitIR_Kryptovat, 2 gives Bit_0_Kryptovat, 3 gives Bit_1_Kryptovat and 4
                        // gives Bit_2_Kryptovat. Any other value writes nothing. jdw holds a
                        // single value, so at most one of the four tests fires.
                        if (hct.jdw == 1)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                            // IsChecked is read again here rather than reused. On the confirmed
                            // path it holds true; on the unticked path it holds false.
                            isChecked = ibu.IsChecked;
                            systemData.BitIR_Kryptovat = isChecked.Value;
                        }
                        if (hct.jdw == 2)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                            isChecked = ibu.IsChecked;
                            systemData.Bit_0_Kryptovat = isChecked.Value;
                        }
                        if (hct.jdw == 3)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                            isChecked = ibu.IsChecked;
                            systemData.Bit_1_Kryptovat = isChecked.Value;
                        }
                        if (hct.jdw == 4)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                            isChecked = ibu.IsChecked;
                            systemData.Bit_2_Kryptovat = isChecked.Value;
                        }
                    }
                }
                // Same confirm-then-write pattern as ibu, for the Logovat flags. Ticking asks
                // through a second resource prompt, a refusal unticks iby and leaves SystemData
                // unchanged, and unticking writes false at once.
                if (sender == iby)
                {
                    applyLogging = true;
                    isChecked = iby.IsChecked;
                    checkedValue = true;
                    if (isChecked.GetValueOrDefault() == checkedValue & isChecked.HasValue)
                    {
                        bool confirmed = hcb.PromptUser(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bid()) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.Yes;
                        if (confirmed)
                        {
                            applyLogging = true;
                        }
                        else
                        {
                            applyLogging = false;
                            iby.IsChecked = new bool?(false);
                        }
                    }
                    if (applyLogging)
                    {
                        // Same jdw mapping as for ibu: 1 gives BitIR_Logovat, and 2, 3 and 4 give
                        // Bit_0_Logovat, Bit_1_Logovat and Bit_2_Logovat.
                        if (hct.jdw == 1)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                            isChecked = iby.IsChecked;
                            systemData.BitIR_Logovat = isChecked.Value;
                        }
                        if (hct.jdw == 2)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                            isChecked = iby.IsChecked;
                            systemData.Bit_0_Logovat = isChecked.Value;
                        }
                        if (hct.jdw == 3)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                            isChecked = iby.IsChecked;
                            systemData.Bit_1_Logovat = isChecked.Value;
                        }
                        if (hct.jdw == 4)
                        {
                            Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                            isChecked = iby.IsChecked;
                            systemData.Bit_2_Logovat = isChecked.Value;
                        }
                    }
                }
                // Switches a SETPOINTDATA object between two layouts. Ticked shows iax, hides iaz,
                // sets Kriterium to 1 and passes 1 to ios for both iaw and iay. Unticked reverses
                // the visibility, sets Kriterium to 0 and calls ios only for iaw, so iay is left
                // as it was.
                if (sender == ias)
                {
                    isChecked = ias.IsChecked;
                    checkedValue = true;
                    if (isChecked.GetValueOrDefault() == checkedValue & isChecked.HasValue)
                    {
                        iax.Visibility = Visibility.Visible;
                        ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)hcu).Kriterium = 1;
                        ios(1, hcu, iaw);
                        ios(1, hcu, iay);
                        iaz.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        iax.Visibility = Visibility.Collapsed;
                        ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)hcu).Kriterium = 0;
                        ios(0, hcu, iaw);
                        iaz.Visibility = Visibility.Visible;
                    }
                }
                // Ticking sets Bit_KratkyPuls and doubles CasSepnuti; unticking clears it and
                // halves CasSepnuti. A round trip returns the starting value, for example 30 to 60
                // and back to 30. Each focused toggle applies the factor once, so the stored time
                // only matches the flag if the box and Bit_KratkyPuls agree when the page is
                // filled.
                if (sender == hwy)
                {
                    isChecked = hwy.IsChecked;
                    checkedValue = true;
                    if (isChecked.GetValueOrDefault() == checkedValue & isChecked.HasValue)
                    {
                        // Label hxa shows a resource string while ticked and a resource field
                        // while unticked.
                        hxa.Content = dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.akk();
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)hcu).Bit_KratkyPuls = true;
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)hcu).CasSepnuti *= 2;
                    }
                    else
                    {
                        hxa.Content = dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qN95Z9QCE9RQY9UDMUYXUYUNGTZ_ejd;
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)hcu).Bit_KratkyPuls = false;
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)hcu).CasSepnuti /= 2;
                    }
                }
                // Ticked stores CasRozepnuti 0, hides hxe and empties hxf. Unticked stores 1,
                // shows hxe and puts "1" in hxf, so the edit box starts from the stored value.
                if (sender == hxd)
                {
                    isChecked = hxd.IsChecked;
                    checkedValue = true;
                    if (isChecked.GetValueOrDefault() == checkedValue & isChecked.HasValue)
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)hcu).CasRozepnuti = 0;
                        hxe.Visibility = Visibility.Collapsed;
                        hxf.Text = string.Empty;
                    }
                    else
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.IMPVYSTUPDATA)hcu).CasRozepnuti = 1;
                        hxe.Visibility = Visibility.Visible;
                        hxf.Text = "1";
                    }
                }
                // Bit_SmerWiegand is written first so the helpers that follow see the new value.
                // ivd and ini run only for CITACDATA objects, while iye runs for every
                // VELICINADATA.
                if (sender == hqf)
                {
                    Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)hcu;
                    isChecked = hqf.IsChecked;
                    quantity.Bit_SmerWiegand = isChecked.Value;
                    // This type test guards the two CITACDATA-only calls; the cast above already
                    // requires hcu to be a VELICINADATA.
                    if (hcu is Telves.Comms.Core.DataFabric.PARAM.CITACDATA)
                    {
                        ivd((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)hcu);
                        ini((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)hcu);
                    }
                    iye((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)hcu);
                }
                // Ticked selects Wiegand_25bit and unticked selects Wiegand_26bit. The value is
                // written through CITACDATA for CNT_Electric and through PRUTOKDATA for CNT_Gas.
                // For any other Typ the encoder type is left unchanged, but iye still runs.
                if (sender == hqi)
                {
                    isChecked = hqi.IsChecked;
                    if (isChecked.Value)
                    {
                        if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)hcu).Typ == Telves.Comms.Core.Enums.TYP.CNT_Electric)
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)hcu).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.Wiegand_25bit;
                        }
                        if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)hcu).Typ == Telves.Comms.Core.Enums.TYP.CNT_Gas)
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)hcu).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.Wiegand_25bit;
                        }
                    }
                    else
                    {
                        if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)hcu).Typ == Telves.Comms.Core.Enums.TYP.CNT_Electric)
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)hcu).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.Wiegand_26bit;
                        }
                        if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)hcu).Typ == Telves.Comms.Core.Enums.TYP.CNT_Gas)
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)hcu).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.Wiegand_26bit;
                        }
                    }
                    // Only the electric counter gets ivd, which matches the CITACDATA cast it
                    // needs.
                    if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)hcu).Typ == Telves.Comms.Core.Enums.TYP.CNT_Electric)
                    {
                        ivd((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)hcu);
                    }
                    iye((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)hcu);
                }
                // Bit_SupeKompres is stored before iwl is called, so iwl works from the updated
                // object; the write must stay ahead of the call.
                if (sender == hql)
                {
                    Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA compressor = (Telves.Comms.Core.DataFabric.PARAM.KOMPRESDATA)hcu;
                    isChecked = hql.IsChecked;
                    compressor.Bit_SupeKompres = isChecked.Value;
                    iwl((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)hcu);
                }
                if (sender == ifq)
                {
                    // Plain copy into Bit_ArchivOH.
                    Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA diagnostics = (Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)hcu;
                    isChecked = ifq.IsChecked;
                    diagnostics.Bit_ArchivOH = isChecked.Value;
                }
                // hzw and hye cast hcu itself to SYSTEMDATA. hzy, iaa and iac further down write
                // to hcc.SystemData instead, whatever hcu holds.
                if (sender == hzw)
                {
                    Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = (Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)hcu;
                    isChecked = hzw.IsChecked;
                    systemData.Bit_ChranitMenuHeslem = isChecked.Value;
                }
                if (sender == hye)
                {
                    Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = (Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)hcu;
                    isChecked = hye.IsChecked;
                    systemData.Bit_PlynarenskaHodinaBezLC = isChecked.Value;
                }
                // The modem here is not hcu but the object iwu returns from hcc for the modem type
                // with index 0; hzi below uses index 1. Each box therefore drives
                // Bit_PosilatFaktArchiv on its own modem, and the returned object must be a
                // MODEMDATA or the cast throws.
                if (sender == hzh)
                {
                    Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem = (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)iwu(hcc, Telves.Comms.Core.Enums.TYP.dje_qAVXK2J1S3M1QRJ0CS3VVDTWW4YRX59HNFTWJ73DVUQ5MH6M84H2HA_ejd, 0);
                    isChecked = hzh.IsChecked;
                    modem.Bit_PosilatFaktArchiv = isChecked.Value;
                }
                if (sender == hzi)
                {
                    Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem = (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)iwu(hcc, Telves.Comms.Core.Enums.TYP.dje_qAVXK2J1S3M1QRJ0CS3VVDTWW4YRX59HNFTWJ73DVUQ5MH6M84H2HA_ejd, 1);
                    isChecked = hzi.IsChecked;
                    modem.Bit_PosilatFaktArchiv = isChecked.Value;
                }
                if (sender == hur)
                {
                    // Plain copy into Bit_Nemerit on the ZARIZENIDATA held in hcu.
                    Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA device = (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)hcu;
                    isChecked = hur.IsChecked;
                    device.Bit_Nemerit = isChecked.Value;
                }
                // ikw's checked state is never read. Any focused toggle of it, while the selected
                // tree node's Tag is a ZARIZENIDATA, calls ivi and then shows a status message
                // from a resource string.
                if (sender == ikw)
                {
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)
                    {
                        ivi();
                        hcb.ShowStatusMessage(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.blh());
                    }
                }
                if (sender == hvt)
                {
                    // Stores the box state in ModPouzitiBarRef, true when ticked and false
                    // otherwise.
                    isChecked = hvt.IsChecked;
                    if (isChecked.Value)
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)hcu).ModPouzitiBarRef = true;
                    }
                    else
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA)hcu).ModPouzitiBarRef = false;
                    }
                }
                // Inverted mapping: a ticked box stores Bit_Nepocitat false, an unticked one
                // stores true.
                if (sender == iem)
                {
                    Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA equation = (Telves.Comms.Core.DataFabric.PARAM.ROVNICEDATA)hcu;
                    isChecked = iem.IsChecked;
                    equation.Bit_Nepocitat = !isChecked.Value;
                }
                if (sender == igk)
                {
                    // Plain copy into Bit_CasVeJmene.
                    Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA ftpClient = (Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)hcu;
                    isChecked = igk.IsChecked;
                    ftpClient.Bit_CasVeJmene = isChecked.Value;
                }
                // ihe, ihg and ihi are shared by three client classes. The class of
                // hcc.SelectedNode.Tag chooses between FTPKLIENTDATA, HTTPKLIENTDATA and
                // DAESUNGKLIENTDATA, but the write goes to hcu cast to that class, so hcu must be
                // of the same class as the Tag. If the Tag is none of the three, nothing is
                // written.
                if (sender == ihe)
                {
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA ftpClient = (Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)hcu;
                        isChecked = ihe.IsChecked;
                        ftpClient.Bit_OkamziteHodnoty = isChecked.Value;
                    }
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA httpClient = (Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)hcu;
                        isChecked = ihe.IsChecked;
                        httpClient.Bit_OkamziteHodnoty = isChecked.Value;
                    }
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA daesungClient = (Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)hcu;
                        isChecked = ihe.IsChecked;
                        daesungClient.Bit_OkamziteHodnoty = isChecked.Value;
                    }
                }
                // Same three-way dispatch on the node Tag, writing Bit_DatovyArchiv.
                if (sender == ihg)
                {
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA ftpClient = (Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)hcu;
                        isChecked = ihg.IsChecked;
                        ftpClient.Bit_DatovyArchiv = isChecked.Value;
                    }
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA httpClient = (Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)hcu;
                        isChecked = ihg.IsChecked;
                        httpClient.Bit_DatovyArchiv = isChecked.Value;
                    }
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA daesungClient = (Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)hcu;
                        isChecked = ihg.IsChecked;
                        daesungClient.Bit_DatovyArchiv = isChecked.Value;
                    }
                }
                // Same three-way dispatch on the node Tag, writing Bit_DenniArchiv.
                if (sender == ihi)
                {
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA ftpClient = (Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)hcu;
                        isChecked = ihi.IsChecked;
                        ftpClient.Bit_DenniArchiv = isChecked.Value;
                    }
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA httpClient = (Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)hcu;
                        isChecked = ihi.IsChecked;
                        httpClient.Bit_DenniArchiv = isChecked.Value;
                    }
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA daesungClient = (Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)hcu;
                        isChecked = ihi.IsChecked;
                        daesungClient.Bit_DenniArchiv = isChecked.Value;
                    }
                }
                // ihk, ihm and iho exist only for FTP clients and cast hcu without any type test.
                if (sender == ihk)
                {
                    Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA ftpClient = (Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)hcu;
                    isChecked = ihk.IsChecked;
                    ftpClient.Bit_MesicniArchiv = isChecked.Value;
                }
                if (sender == ihm)
                {
                    Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA ftpClient = (Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)hcu;
                    isChecked = ihm.IsChecked;
                    ftpClient.Bit_FakturacniArchiv = isChecked.Value;
                }
                if (sender == iho)
                {
                    Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA ftpClient = (Telves.Comms.Core.DataFabric.PARAM.FTPKLIENTDATA)hcu;
                    isChecked = iho.IsChecked;
                    ftpClient.Bit_BinarniArchiv = isChecked.Value;
                }
                // ihq, ihs and ihu dispatch on the node Tag like ihe, but choose only between
                // HTTPKLIENTDATA and DAESUNGKLIENTDATA; an FTP Tag writes nothing.
                if (sender == ihq)
                {
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA httpClient = (Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)hcu;
                        isChecked = ihq.IsChecked;
                        httpClient.Bit_LogOperaci = isChecked.Value;
                    }
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA daesungClient = (Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)hcu;
                        isChecked = ihq.IsChecked;
                        daesungClient.Bit_LogOperaci = isChecked.Value;
                    }
                }
                if (sender == ihs)
                {
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA httpClient = (Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)hcu;
                        isChecked = ihs.IsChecked;
                        httpClient.Bit_CasSynchronizace = isChecked.Value;
                    }
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA daesungClient = (Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)hcu;
                        isChecked = ihs.IsChecked;
                        daesungClient.Bit_CasSynchronizace = isChecked.Value;
                    }
                }
                if (sender == ihu)
                {
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA httpClient = (Telves.Comms.Core.DataFabric.PARAM.HTTPKLIENTDATA)hcu;
                        isChecked = ihu.IsChecked;
                        httpClient.Bit_Prikazy = isChecked.Value;
                    }
                    if (hcc.SelectedNode.Tag is Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)
                    {
                        Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA daesungClient = (Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)hcu;
                        isChecked = ihu.IsChecked;
                        daesungClient.Bit_Prikazy = isChecked.Value;
                    }
                }
                if (sender == igx)
                {
                    // Flag that exists only on DAESUNGKLIENTDATA, cast without a type test.
                    Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA daesungClient = (Telves.Comms.Core.DataFabric.PARAM.DAESUNGKLIENTDATA)hcu;
                    isChecked = igx.IsChecked;
                    daesungClient.Bit_ProtokolCityGAS = isChecked.Value;
                }
                // hzy, iaa and iac write to hcc.SystemData, so they work whatever object hcu
                // holds.
                if (sender == hzy)
                {
                    Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                    isChecked = hzy.IsChecked;
                    systemData.Bit1_NoveSchemaVs = isChecked.Value;
                }
                if (sender == iaa)
                {
                    Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                    isChecked = iaa.IsChecked;
                    systemData.Bit1_RozsireneHlavniZobrazeni = isChecked.Value;
                }
                if (sender == iac)
                {
                    Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA systemData = hcc.SystemData;
                    isChecked = iac.IsChecked;
                    systemData.Bit1_OvladaniJednimTlacitkem = isChecked.Value;
                }
                // Ticked shows hhu and sets PoradiZobrazeniVelicinUzivatelske in the header of
                // hcc.StrktParametru. Unticked hides hhu and clears the flag.
                if (sender == hht)
                {
                    isChecked = hht.IsChecked;
                    if (isChecked.Value)
                    {
                        hhu.Visibility = Visibility.Visible;
                        hcc.StrktParametru.Hlavicka.PoradiZobrazeniVelicinUzivatelske = true;
                    }
                    else
                    {
                        hhu.Visibility = Visibility.Collapsed;
                        hcc.StrktParametru.Hlavicka.PoradiZobrazeniVelicinUzivatelske = false;
                    }
                }
                if (sender == iau)
                {
                    // Bit_ArchivStatus is written through the VELICINADATA view of a SETPOINTDATA
                    // cast, so hcu must be a SETPOINTDATA.
                    Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA setpoint = (Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)hcu;
                    isChecked = iau.IsChecked;
                    ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)setpoint).Bit_ArchivStatus = isChecked.Value;
                    // The status text joins a resource string, fixed sentences and a resource
                    // field. The handler itself changes only this one object.
                    hcb.ShowStatusMessage(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.avr() + ", musíte hodnotu nastavit rovněž i na nastavovacím plátně odpovídající velčiny v sekci vstupy a výstupy, případě v kanálu."
                     + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qFHR4TJFAAL2WZ8VFUS7TBERZGJ2M3CCCWAPGQKU6J5HNBGNQQE2A_ejd + "Pokud tuto změnu provádíte pro centrálu, kde je u FTP zaškrtlá číselnost souboru ze stavové knihy, je třeba nastavit stejnou hodnotu i v ní a novou centrálu do systému přenahrát regulérně celou.");
                }
                if (sender == huh)
                {
                    // Stores the box state in Bit_PrumerBezNul on ANALOGDATA.
                    isChecked = huh.IsChecked;
                    if (isChecked.Value)
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu).Bit_PrumerBezNul = true;
                    }
                    else
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu).Bit_PrumerBezNul = false;
                    }
                }
                // Inverted mapping like iem: ticked stores Bit_Nepretacet false and unticked
                // stores true. The double cast requires hcu to be a CITACDATA.
                if (sender == huj)
                {
                    isChecked = huj.IsChecked;
                    if (isChecked.Value)
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.CITACDATA)hcu).Bit_Nepretacet = false;
                    }
                    else
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(Telves.Comms.Core.DataFabric.PARAM.CITACDATA)hcu).Bit_Nepretacet = true;
                    }
                }
            }
        }
        #endregion

    }
}
