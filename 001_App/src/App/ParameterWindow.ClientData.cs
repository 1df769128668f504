/*
 * Fills the shared parameter form from one stored settings record, with one method for each kind
 * of record: FTP client, HTTP client, Daesung client, time sync and timer. Each method first hands
 * the record to LoadParameter and then copies its fields into the same set of text boxes, check
 * boxes and combo boxes, so which controls end up holding values depends on the record kind.
 * Address fields are shown as the address, a separator from the string table and the port as an
 * unsigned 16-bit number. The timer path keeps the record in currentObject and fills three address
 * combo boxes from binding lists before picking their current values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;
using static App.StringTable;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;



namespace App;

/// <summary>
/// ParameterWindow
/// </summary>
public sealed partial class ParameterWindow : Window, IComponentConnector, IStyleConnector
{
    private void ShowFtpClientData(FTPKLIENTDATA data)
    {
        // LoadParameter runs before any field is copied, so the controls below are set only after
        // it has handled the record.
        LoadParameter(data);
        // The port is cast to ushort before formatting, so it always prints as a number from 0 to
        // 65535.
        ipAddressTextBox.Text = data.IPAdresa + StringTable.Get(-434674436) + ((ushort)data.IPPort).ToString();
        SetTruncatedText(userNameTextBox, data.UzivatelskeJmeno);
        passwordTextBox.Text = data.UzivatelskeHeslo;
        pathTextBox.Text = data.Cesta;
        fileNameTextBox.Text = data.NazevSouboru;
        timeInNameCheckBox.IsChecked = data.Bit_CasVeJmene;
        ipAddressLabel.Content = StringTable.Get(-434645899);
        // The enum value is used directly as the item index, so the format combo box must list its
        // items in the same order as the enum values.
        formatComboBox.SelectedIndex = (int)data.FormatStruktury;
        instantValuesCheckBox.IsChecked = data.Bit_OkamziteHodnoty;
        dataArchiveCheckBox.IsChecked = data.Bit_DatovyArchiv;
        dailyArchiveCheckBox.IsChecked = data.Bit_DenniArchiv;
        monthlyArchiveCheckBox.IsChecked = data.Bit_MesicniArchiv;
        billingArchiveCheckBox.IsChecked = data.Bit_FakturacniArchiv;
        binaryArchiveCheckBox.IsChecked = data.Bit_BinarniArchiv;
        // Archive depths are matched by item tag rather than by position, so the depth lists can
        // be reordered without breaking this.
        SelectComboItemByTag(dayDepthComboBox, data.Depth_Day);
        SelectComboItemByTag(hourDepthComboBox, data.Depth_Hour);
        SelectComboItemByTag(minuteDepthComboBox, data.Depth_Minute);
        // Among these methods, only the FTP path calls this check after filling the form.
        ValidateRequiredField();
    }

    private void ShowHttpClientData(HTTPKLIENTDATA data)
    {
        LoadParameter(data);
        ipAddressTextBox.Text = data.IPAdresa + StringTable.Get(-434674436) + ((ushort)data.IPPort).ToString();
        SetTruncatedText(userNameTextBox, data.UzivatelskeJmeno);
        passwordTextBox.Text = data.UzivatelskeHeslo;
        pathTextBox.Text = data.UzivatelskaAplikace;
        // The same address label is reused by every client kind, and each method sets its own
        // caption text.
        ipAddressLabel.Content = StringTable.Get(-434645919);
        instantValuesCheckBox.IsChecked = data.Bit_OkamziteHodnoty;
        dataArchiveCheckBox.IsChecked = data.Bit_DatovyArchiv;
        dailyArchiveCheckBox.IsChecked = data.Bit_DenniArchiv;
        operationLogCheckBox.IsChecked = data.Bit_LogOperaci;
        syncTimeCheckBox.IsChecked = data.Bit_CasSynchronizace;
        commandsCheckBox.IsChecked = data.Bit_Prikazy;
    }

    private void ShowDaesungClientData(DAESUNGKLIENTDATA data)
    {
        LoadParameter(data);
        cityGasProtocolCheckBox.IsChecked = data.Bit_ProtokolCityGAS;
        ipAddressTextBox.Text = data.IPAdresa + StringTable.Get(-434674436) + ((ushort)data.IPPort).ToString();
        // Each secondary endpoint label joins a string-table prefix with the shared IP-port
        // resource text.
        ipPortLabel.Content = StringTable.Get(-434645987) + CommonCore.Properties.Resources.sIPport;
        qdtIpAddressTextBox.Text = data.IPAdresaQDT + StringTable.Get(-434674436) + ((ushort)data.IPPortQDT).ToString();
        qdtIpAddressLabel.Content = StringTable.Get(-434646008) + CommonCore.Properties.Resources.sIPport;
        bsIpAddressTextBox.Text = data.IPAdresaBS + StringTable.Get(-434674436) + ((ushort)data.IPPortBS).ToString();
        bsIpAddressLabel.Content = StringTable.Get(-434646010) + CommonCore.Properties.Resources.sIPport;
        lwm2mIpAddressTextBox.Text = data.IPAdresaLWM2M + StringTable.Get(-434674436) + ((ushort)data.IPPortLWM2M).ToString();
        lgSerialTextBox.Text = data.LGUSerial;
        instantValuesCheckBox.IsChecked = data.Bit_OkamziteHodnoty;
        dataArchiveCheckBox.IsChecked = data.Bit_DatovyArchiv;
        dailyArchiveCheckBox.IsChecked = data.Bit_DenniArchiv;
        operationLogCheckBox.IsChecked = data.Bit_LogOperaci;
        syncTimeCheckBox.IsChecked = data.Bit_CasSynchronizace;
        commandsCheckBox.IsChecked = data.Bit_Prikazy;
        SelectComboItemByTag(dayDepthComboBox, data.Depth_Day);
        SelectComboItemByTag(hourDepthComboBox, data.Depth_Hour);
        SelectComboItemByTag(minuteDepthComboBox, data.Depth_Minute);
    }

    internal void ShowSyncData(SYNCHRCASUDATA data)
    {
        LoadParameter(data);
        // This scans for the first item whose non-null Tag converts to a byte equal to Mod; for
        // example, a Tag of "2" matches Mod 2. If no item matches, the current selection stays as
        // it was, and a Tag that cannot convert to a byte throws.
        for (int i = 0; i < modComboBox.Items.Count; i++)
        {
            if (((ComboBoxItem)modComboBox.Items[i]).Tag != null && Convert.ToByte(((ComboBoxItem)modComboBox.Items[i]).Tag) == data.Mod)
            {
                modComboBox.SelectedIndex = i;
                break;
            }
        }
        address1TextBox.Text = data.IPAdresa1;
        address2TextBox.Text = data.IPAdresa2;
        phoneNumberTextBox.Text = data.TelefonniCislo;
    }

    private void ShowTimerData(TIMERDATA timer)
    {
        // currentObject must be set first because it is read back and cast to TIMERDATA at the end
        // of this method.
        currentObject = timer;
        RefreshModel();
        // Each combo box gets its type tag before FillComboBox, and list kinds 0, 1 and 2 map to
        // the read-bit, settings-bit and output combo boxes.
        readBitAddressComboBox.Tag = Telves.Comms.Core.Enums.TYP.BB;
        host.FillComboBox(readBitAddressComboBox, (Dictionary<object, string>)CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, timer)));
        // Only the read-bit combo box uses the IfFound variant, while the other two use OrDefault.
        SelectAddressTypeIfFound(readBitAddressComboBox, timer.AdresaBituCitani);
        settingsBitAddressComboBox.Tag = Telves.Comms.Core.Enums.TYP.BB;
        host.FillComboBox(settingsBitAddressComboBox, (Dictionary<object, string>)CommonCore.CommonParam.Dict_Vazby(CreateBindingList(1, timer)));
        SelectAddressTypeOrDefault(settingsBitAddressComboBox, timer.AdresaBituNastaveni);
        outputAddressComboBox.Tag = Telves.Comms.Core.Enums.TYP.BB;
        host.FillComboBox(outputAddressComboBox, (Dictionary<object, string>)CommonCore.CommonParam.Dict_Vazby(CreateBindingList(2, timer)));
        SelectAddressTypeOrDefault(outputAddressComboBox, timer.AdresaVystupu);
        // The stored values become item indexes directly, so every combo box's item order must
        // match the value order.
        modeComboBox.SelectedIndex = Convert.ToInt32(timer.timerControlMod);
        upDownComboBox.SelectedIndex = Convert.ToInt32(timer.timerControlNahoruDolu);
        TimerModeCombo.SelectedIndex = (int)timer.timerControlCitani;
        overflowTextBox.Text = timer.Preteceni.ToString();
        resetComboBox.SelectedIndex = (int)timer.timerControlNulovani;
        stopAutostartComboBox.SelectedIndex = Convert.ToInt32(timer.timerControlStopSamospusteni);
        // Mode-dependent items are adjusted last, after every selection above has been set.
        UpdateTimerModeItems((TIMERDATA)currentObject);
    }
}
