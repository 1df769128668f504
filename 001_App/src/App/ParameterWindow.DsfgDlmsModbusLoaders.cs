/*
 * Fills the parameter window's controls from three kinds of device parameter object: a DSfG
 * client, a DLMS server and a Modbus device. Each loader writes values into text boxes, combos and
 * check boxes, and sets tooltips from resource strings. The DSfG and DLMS loaders run
 * LoadParameter first. The DLMS loader and ShowCurrentTime both write the scheduled-time box of
 * activeSection. The DLMS loader also depends on the window's selectedIndex field to choose the
 * push setup. The Modbus loader records the device in currentModbusDevice before filling its
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        void LoadDsfgClientData(DSFGKLIENTDATA data)
        {
            // Common parameter loading runs before any DSfG-specific field is written.
            LoadParameter(data);

            dsfgHeaderLeft.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sAdresaInstalace + ", " + CommonCore.Properties.Resources.sGPRSAKCEzakaze);
            dsfgHeaderRight.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sAdresaInstalace + ", " + CommonCore.Properties.Resources.sGPRSAKCEzakaze);

            codeword1Box.Text = data.Codeword1;
            codeword2Box.Text = data.Codeword2;
            dsfgModeCombo.SelectedIndex = (int)data.Bit_Rezim;
            signatureTypeCombo.SelectedIndex = (int)data.Bit_TypPodpisu;
            // Resets any background colour left on the four address boxes before their new text
            // goes in.
            instAddress1Box.Background = Brushes.White;
            instAddress2Box.Background = Brushes.White;
            instAddress3Box.Background = Brushes.White;
            instAddress4Box.Background = Brushes.White;

            // Box 1 takes element 1 and box 2 takes element 0, while boxes 3 and 4 take elements 2
            // and 3. Trailing NUL characters from the fixed-size entries are trimmed away.
            instAddress1Box.Text = data.instE_addresses[1].ToString().Trim('\0');
            instAddress2Box.Text = data.instE_addresses[0].ToString().Trim('\0');
            instAddress3Box.Text = data.instE_addresses[2].ToString().Trim('\0');
            instAddress4Box.Text = data.instE_addresses[3].ToString().Trim('\0');
            // Uses the same order as the installation addresses: box 1 gets element 1 and box 2
            // gets element 0.
            centralId1Box.Text = data.ZentraleID[1];
            centralId2Box.Text = data.ZentraleID[0];
            centralId3Box.Text = data.ZentraleID[2];
            centralId4Box.Text = data.ZentraleID[3];
            busIdBox.Text = data.busIdentification;
            archGroupName1Box.Text = data.archGroupNames[0];
            archGroupName2Box.Text = data.archGroupNames[1];

            // The seed is formatted with the invariant culture and then inserted into the resource
            // format string.
            keySeedBox.Text = string.Format(CommonCore.Properties.Resources.sSec256KeySeed,
                data.CRC_seed.ToString(CommonCore.CultureHelper.INV));
            maxPacketSizeBox.Text = data.GPRS_maxPaketSize.ToString();
            instAddress1Box.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sInstalAddress1 + ", " + CommonCore.Properties.Resources.sInstalAddressC1 + ", " + CommonCore.Properties.Resources.sInstalMutiplPeriod);
            instAddress2Box.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sInstalAddress2 + ", " + CommonCore.Properties.Resources.sInstalAddressC2 + ", " + CommonCore.Properties.Resources.sInstalMutiplPeriod);
            instAddress3Box.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sInstalAddress3 + ", " + CommonCore.Properties.Resources.sInstalAddressC3 + ", " + CommonCore.Properties.Resources.sInstalMutiplPeriod);
            instAddress4Box.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sInstalAddress4 + ", " + CommonCore.Properties.Resources.sInstalAddressC4 + ", " + CommonCore.Properties.Resources.sInstalMutiplPeriod);
            centralId1Box.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sLonVercateAdresaCentraly1);
            centralId2Box.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sLonVercateAdresaCentraly2);
            centralId3Box.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sLonVercateAdresaCentraly3);
            centralId4Box.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sLonVercateAdresaCentraly4);
            codeword1Box.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sVenderPassword1);
            codeword2Box.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sVenderPassword2);
            // The bus identification box gets a tooltip built from an empty string.
            busIdBox.ToolTip = host.CreateWarningPanel(string.Empty);
            archGroupName1Box.ToolTip = host.CreateWarningPanel(
                 CommonCore.Properties.Resources.sNazevAGZaznamu);
            archGroupName2Box.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sNazevAGZaznamu);
            dsfgModeCombo.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sSignDataArrayType);
            signatureTypeCombo.ToolTip = host.CreateWarningPanel(
                 CommonCore.Properties.Resources.sUpozorneniTypPodpisu);
            keySeedBox.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sSec256KeySeedHelp);
            maxPacketSizeBox.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sMaximalPacketSize);


        }

        void LoadDlmsServerData(DLMSSERVERDATA data)
        {
            // The handler is detached so that the writes to TimeTextBox below do not fire
            // OnScheduledTimeChanged. It is reattached at the end of the method. If anything
            // throws in between, it stays detached.
            activeSection.RemoveTextChangedHandler(OnScheduledTimeChanged);
            dlmsExtraPanel.Visibility = Visibility.Collapsed;
            callMapLabel.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sMapaVolani);
            callMapCombo.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sMapaVolani);
            deviationMinimizeBox.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sMinimalizaceOdchylek);
            deviationLabel.ToolTip = host.CreateWarningPanel(
                CommonCore.Properties.Resources.sDeviationHelp1 + " ITC " + CommonCore.Properties.Resources.sDeviationHelp2);

            LoadParameter(data);
            radioMode0.Content = CommonCore.Properties.Resources.sPush + " 1";
            radioMode1.Content = CommonCore.Properties.Resources.sPush + " 2";
            radioMode2.Content = CommonCore.Properties.Resources.sPush + " 3";
            radioMode3.Content = CommonCore.Properties.Resources.sPush + " 4";

            // These defaults remain when no call-map entry matches the selected profile.
            pushChannelCombo.SelectedIndex = 0;
            pushContactBox.Text = string.Empty;

            // Every call-map item is scanned. Within one item, the first entry whose Bit_Profil
            // equals selectedIndex wins, and break leaves only the inner loop, so a match in a
            // later item overwrites an earlier one. Example: with selectedIndex 2 and entries with
            // profiles 0, 2, 2, entry 1 supplies the channel and contact.
            foreach (VOLANIMAPADATA callMap in ParamTree.ListOfVeliciny(PredicateCache.Shared.IsCallMapData))
            {
                for (var mapIndex = 0; mapIndex < callMap.MapaHodnot.Count; mapIndex++)
                {
                    var profileMatches = callMap.MapaHodnot[mapIndex].Bit_Profil == selectedIndex;
                    if (profileMatches)
                    {
                        pushChannelCombo.SelectedIndex = Convert.ToInt32(callMap.MapaHodnot[mapIndex].Bit_Kanal);
                        pushContactBox.Text = callMap.MapaHodnot[mapIndex].KomunikacniKontakt;
                        break;
                    }
                }
            }

            // selectedIndex must be a valid index into pushSetupData. It is the same value used
            // for the call-map match above, so the channel, contact and timing all describe one
            // push setup.
            startDelayBox.Text = data.pushSetupData[selectedIndex].startDelay.ToString();
            repetitionDelayBox.Text = data.pushSetupData[selectedIndex].repetitionDelay.ToString();
            retriesBox.Text = data.pushSetupData[selectedIndex].numberOfRetries.ToString();
            cf51Check.IsChecked = data.pushSetupData[selectedIndex].Bit_CF51;
            cf61Check.IsChecked = data.pushSetupData[selectedIndex].Bit_CF61;
            cf62Check.IsChecked = data.pushSetupData[selectedIndex].Bit_CF62;
            cf63Check.IsChecked = data.pushSetupData[selectedIndex].Bit_CF63;
            cf64Check.IsChecked = data.pushSetupData[selectedIndex].Bit_CF64;
            cf65Check.IsChecked = data.pushSetupData[selectedIndex].Bit_CF65;

            // The alarm check-box captions and the visibility of hamerFlowPanel are chosen by the
            // device type in ParamTree.
            if (!host.IsTypeCode137(ParamTree))
            {
                energyAlarmsCheck.Content = CommonCore.Properties.Resources.sDOWNEnergeticAlarms;
                generalAlarmsImprovedCheck.Content = CommonCore.Properties.Resources.sDOWNGeneralAlarmsForDLMScommImprove;
                generalAlarmsCheck.Content = CommonCore.Properties.Resources.sDOWNGeneralAlarms;
                soundAlarmCheck.Content = CommonCore.Properties.Resources.sSoundAlarm;

                hamerFlowPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                energyAlarmsCheck.Content = CommonCore.Properties.Resources.sDOWNHamerFlowAndEnergeticAlarms;
                generalAlarmsImprovedCheck.Content = CommonCore.Properties.Resources.sDOWNGeneralAlarmsHamerFlowForDLMScommImprove;
                generalAlarmsCheck.Content = CommonCore.Properties.Resources.sDOWNGeneralAlarmsHamerFlow;
                soundAlarmCheck.Content = CommonCore.Properties.Resources.sSoundAlarmHamerFlow;

                hamerFlowPanel.Visibility = Visibility.Visible;
            }



            // Any nonzero nonDLMS_deviation checks the box.
            nonDlmsDeviationCheck.IsChecked = Convert.ToBoolean(data.nonDLMS_deviation);

            // Shown as four-digit uppercase hex; for example, 42 becomes "002A".
            assocPermissionBox.Text = data.IM_assocLockSetup.permission.ToString("X4");

            // A raw scheduled time of zero means the lock applies immediately.
            lockImmediatelyCheck.IsChecked = data.IM_assocLockSetup.scheduled_timeRaw == 0;
            assocLockPanel.Visibility = Visibility.Visible;

            // IsChecked is nullable, and GetValueOrDefault treats null as unchecked. When the lock
            // is immediate there is no stored time, so the current time fills the field.
            if (lockImmediatelyCheck.IsChecked.GetValueOrDefault())
            {
                activeSection.DateBox.Text = host.FormatDateTime(DateTime.Now);
            }
            else
            {
                // Only in the scheduled case is the stored time decoded into a DateTime.
                var scheduledTime = data.IM_assocLockSetup.scheduled_time.GetDateTime();
                activeSection.DateBox.Text = host.FormatDateTime(scheduledTime);
            }
            lockDurationBox.Text = data.IM_assocLockSetup.preset_duration_s.ToString();
            orphanedThresholdBox.Text = data.orphanedThreshold.ToString();

            frameCounterHighBox.Text = data.frameCounterThresholds.high_threshold.ToString();
            frameCounterLowBox.Text = data.frameCounterThresholds.low_threshold.ToString();

            // Reattached only after every field is set, so later edits by the user reach
            // OnScheduledTimeChanged.
            activeSection.AddTextChangedHandler(OnScheduledTimeChanged);
        }

        /// <summary>
        /// Writes the FormatCasu text directly rather than through host.FormatDateTime. The handler is not detached here,
        /// so OnScheduledTimeChanged fires if it is attached.
        /// </summary>
        public void ShowCurrentTime()
        {
            activeSection.DateBox.Text = DateTime.Now.ToString(CommonCore.CultureHelper.FormatCasu);
        }

        private void LoadModbusDeviceData(PRISTROJMODBUSDATA device)
        {
            // The device is stored in the window field before RefreshModel runs.
            currentObject = device;
            RefreshModel();
            // Adresa is read through the DISPLAYDATA cast and used directly as the combo index, so
            // address 5 selects the sixth item.
            modbusAddressCombo.SelectedIndex = (int)((DISPLAYDATA)device).Adresa;
            // Only items carrying a Tag are compared. The first tag equal to RychlostRS232 is
            // selected; for example, a tag of "9600" matches 9600. If nothing matches, the
            // previous selection stays.
            for (int itemIndex = 0; itemIndex < baudRateCombo.Items.Count; itemIndex++)
            {
                var hasTag = ((ComboBoxItem)baudRateCombo.Items[itemIndex]).Tag != null;
                if (hasTag)
                {
                    var rateMatches = Convert.ToInt32(((ComboBoxItem)baudRateCombo.Items[itemIndex]).Tag) == device.RychlostRS232;
                    if (rateMatches)
                    {
                        baudRateCombo.SelectedIndex = itemIndex;
                        break;
                    }
                }
            }

            // The StopBits and Parity values are used directly as indexes, so the combo items must
            // follow the order of those enum values.
            stopBitsCombo.SelectedIndex = (byte)device.StopBits;
            parityCombo.SelectedIndex = (byte)device.Parity;
            optionCombo.SelectedIndex = (int)device.Option;
            // The label states the unit, and timeoutBox shows the timeout as a number of
            // milliseconds.
            timeoutLabel.Content = CommonCore.Properties.Resources.sTimeOut + " (ms)";
            timeoutBox.Text = device.Timeout.ToString();
        }
    }
}
