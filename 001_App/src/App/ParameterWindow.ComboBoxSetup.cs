/*
 * Fills every drop-down of the parameter window in one pass, run before values are shown in the
 * controls. Most lists come from CommonParam or Constants helpers that build a dictionary, which
 * is handed to host.FillComboBox. The remaining lists are built here as ComboBoxItem objects:
 * Content holds the displayed text or number and Tag holds the value that identifies the choice.
 * Both host.OemVersion and ParamTree are read during the fill, so they must be set before it
 * runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonCore;
using Telves.Comms.Core;

namespace App
{
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Each hand-built list is cleared before filling, so calling this again rebuilds the list
        /// instead of adding duplicate items. ParamTree.ConstParam is dereferenced near the end, so
        /// a null ParamTree throws partway through and leaves later combos unfilled.
        /// </summary>
        private void InitializeComboBoxes()
        {
            host.FillComboBox(DigitsBeforeCombo, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPoleCislaPred_hodnoty, CommonParam.TxtPoleCislaPred_zobrazeni()));
            host.FillComboBox(VolumeOutputCombo, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPoleObjemyVystup_hodnoty, CommonParam.TxtPoleObjemyVystup_zobrazeni(ParamTree)));
            host.FillComboBox(NormTypeCombo, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleTypyNorem_zobrazeni(), false));
            host.FillComboBox(CompressibilityCombo, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleKompres_zobrazeni(), false));
            host.FillComboBox(GasCombo, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPolebaseVolume_NumberOfDigit_hodnoty, CommonParam.TxtPolebaseVolume_NumberOfDigit_zobrazeni()));
            host.FillComboBox(GasSecondCombo, CommonParam.Dict_Zobrazeni_Hodnoty(CommonParam.TxtPolebaseVolume_NumberOfDigit_hodnoty, CommonParam.TxtPolebaseVolume_NumberOfDigit_zobrazeni()));
            host.FillComboBox(HourRangeCombo, CommonParam.Dict_OD_DO(0, 24));
            // In the gas-hour list, Tag is one higher than the displayed hour, and Tag 0 is kept
            // for the resource text. For example, Tag 7 displays 6, and Tag 24 displays 23.
            GasHourCombo.Items.Clear();
            ComboBoxItem item = new ComboBoxItem();
            item.Content = CommonCore.Properties.Resources.sPlynHodina;
            item.Tag = 0;
            GasHourCombo.Items.Add(item);
            for (int of = 1; of < 25; ++of)
            {
                ComboBoxItem obj = new ComboBoxItem();
                obj.Content = of - 1;
                obj.Tag = of;
                GasHourCombo.Items.Add(obj);
            }
            host.FillComboBox(MinuteCombo, CommonParam.Dict_OD_DO(0, 60));
            // The loop starts at 1, so Rychlosti[0] is never offered. Tag keeps the array index,
            // so list position and Tag differ by one: the first item shows Rychlosti[1] with Tag
            // 1.
            BaudRateCombo.Items.Clear();
            for (int index = 1; index < Constants.Rychlosti.Length; ++index)
            {
                ComboBoxItem obj = new ComboBoxItem();
                obj.Content = Constants.Rychlosti[index];
                obj.Tag = index;
                BaudRateCombo.Items.Add(obj);
            }
            // Built the same way as the first baud-rate list, so a Tag from either list refers to
            // the same Rychlosti entry.
            SecondBaudRateCombo.Items.Clear();
            for (int index = 1; index < Constants.Rychlosti.Length; ++index)
            {
                ComboBoxItem obj = new ComboBoxItem();
                obj.Content = Constants.Rychlosti[index];
                obj.Tag = index;
                SecondBaudRateCombo.Items.Add(obj);
            }
            // The two protocol entries carry the enum values converted to int as their Tags, not
            // their positions. The first label depends on host.OemVersion, which must already
            // be set.
            ProtocolCombo.Items.Clear();
            ComboBoxItem comboBoxItem1 = new ComboBoxItem();
            comboBoxItem1.Content = CommonParam.dejNazevPelmelioProtokol(host.OemVersion);
            comboBoxItem1.Tag = Convert.ToInt32(Enums.PROTOCOLS.TELV);
            ProtocolCombo.Items.Add(comboBoxItem1);
            ComboBoxItem comboBoxItem2 = new ComboBoxItem();
            comboBoxItem2.Content = ResourceString.GetString(StringTable.Get(-434645481));
            comboBoxItem2.Tag = Convert.ToInt32(Enums.PROTOCOLS.MAPA);
            ProtocolCombo.Items.Add(comboBoxItem2);
            // Receives the same protocol name as the first ProtocolCombo entry, so both lists use
            // the same wording for it.
            host.FillComboBox(ProtocolListCombo, CommonParam.Dict_Protocol(ParamTree, CommonParam.dejNazevPelmelioProtokol(host.OemVersion)));
            host.FillComboBox(ActiveCombo, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleAktivniUroven_zobrazeni(), false));
            host.FillComboBox(ModemTypeCombo, CommonParam.Dict_TypModemu(ParamTree));
            host.FillComboBox(FilterComboBox, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCitacFiltr_zobrazeni, false));
            host.FillComboBox(AuthModeCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleModAutentizace, true));
            host.FillComboBox(DecimalsCombo, CommonParam.Dict_OD_DO(0, 10));
            host.FillComboBox(ZeroToTwoCombo, CommonParam.Dict_OD_DO(0, 2));
            // Both input combos are emptied here before FillDigitsComboBox runs, so each starts from
            // an empty list.
            FirstInputCombo.Items.Clear();
            SecondInputCombo.Items.Clear();
            FillDigitsComboBox(FirstInputCombo);
            FillDigitsComboBox(SecondInputCombo);
            host.FillComboBox(DensityConversionCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPrepocetHustoty, true));
            host.FillComboBox(CalorificConversionCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPrepocetSpalnehoTepla, false));
            host.FillComboBox(firstCountComboBox, CommonParam.Dict_OD_DO(0, 32));
            host.FillComboBox(secondCountComboBox, CommonParam.Dict_OD_DO(0, 32));
            host.FillComboBox(monthCountComboBox, CommonParam.Dict_OD_DO(0, 13));
            host.FillComboBox(secondMonthCountComboBox, CommonParam.Dict_OD_DO(0, 13));
            host.FillComboBox(dayDepthComboBox, CommonParam.Dict_OD_DO(0, 32));
            host.FillComboBox(minuteDepthComboBox, CommonParam.Dict_OD_DO(0, 60));
            host.FillComboBox(hourDepthComboBox, CommonParam.Dict_OD_DO(0, 24));
            host.FillComboBox(BillingPeriodCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPolePeriodaFakturacnihoArchivu, true));
            CtrDateTimeTypeCombo.Items.Clear();
            // Every entry of TxtPoleCTR_TypeDateTime is added with Tag equal to its index. Indices
            // 5, 6, 8 and 9 are collapsed rather than skipped, so item position still equals Tag
            // and selecting by index stays aligned.
            for (int index = 0; index < Constants.TxtPoleCTR_TypeDateTime.Length; ++index)
            {
                ComboBoxItem cbi = new ComboBoxItem
                {
                    Content = ResourceString.GetString(Constants.TxtPoleCTR_TypeDateTime[index]),
                    Tag = index
                };
                if (Enums.In(index, 5, 6, 8, 9))
                    cbi.Visibility = Visibility.Collapsed;
                CtrDateTimeTypeCombo.Items.Add(cbi);
            }
            // Tag 0 shows the resource text. Tags 1 to 25 display the year Tag + 2009: Tag 1 shows
            // 2010, Tag 5 shows 2014, and Tag 25 shows 2034.
            YearCombo.Items.Clear();
            ComboBoxItem comboBoxItem3 = new ComboBoxItem();
            comboBoxItem3.Content = CommonCore.Properties.Resources.sNeaktivni;
            comboBoxItem3.Tag = 0;
            YearCombo.Items.Add(comboBoxItem3);
            for (int index = 1; index < 26; ++index)
            {
                ComboBoxItem comboBoxItem4 = new ComboBoxItem();
                comboBoxItem4.Content = index + 2009;
                comboBoxItem4.Tag = index;
                YearCombo.Items.Add(comboBoxItem4);
            }
            host.FillComboBox(DstCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleDST, true));
            host.FillComboBox(DateFormatCombo, CommonParam.Dict_Zobrazeni(Constants.TxtDateFormat, false));
            host.FillComboBox(WindowTypeCombo, CommonParam.Dict_ZobrazeniEnum(CommonParam.TxtPoleTypOknaHodiny_hodnoty, Constants.TxtPoleTypOkna, true));
            host.FillComboBox(CallMapCombo, CommonParam.Dict_TxtPoleTypMapyVolaniModem(CommonParam.TxtPoleTypMapyVolaniModem()));
            host.FillComboBox(RegionCombo, CommonParam.Dict_Varianta(Constants.TxtREGIONPOUZITI));
            CategoryBox.Items.Clear();
            // The ushort counter runs 0 to 254, giving 255 items that display 1 to 255. Tag is a
            // boxed ushort here, unlike the int Tags in the other lists, so code comparing this
            // Tag with a boxed int will not match.
            for (ushort index = 0; index < byte.MaxValue; ++index)
            {
                ComboBoxItem comboBoxItem5 = new ComboBoxItem();
                // The addition promotes the ushort to int, so Content holds an int one higher than
                // Tag.
                comboBoxItem5.Content = (index + 1);
                comboBoxItem5.Tag = index;
                CategoryBox.Items.Add(comboBoxItem5);
            }
            host.FillComboBox(LanguageCombo, CommonParam.Dict_Jazyk(ParamTree.ConstParam.SadaJazyku));
            host.FillComboBox(DiagnosticPeriodCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPolePeriodaPosilaniRegistrDiagn, true));
            // Tag 0 shows the resource text. After it, Tag equals the displayed number from 60 to
            // 255, and 1 to 59 are not offered. Item position and Tag therefore differ: item 1 has
            // Tag 60.
            TimeoutCombo.Items.Clear();
            ComboBoxItem comboBoxItem6 = new ComboBoxItem();
            comboBoxItem6.Content = CommonCore.Properties.Resources.sNikdy;
            comboBoxItem6.Tag = 0;
            TimeoutCombo.Items.Add(comboBoxItem6);
            for (int of = 60; of < 256; ++of)
            {
                ComboBoxItem comboBoxItem4 = new ComboBoxItem();
                comboBoxItem4.Content = of;
                comboBoxItem4.Tag = of;
                TimeoutCombo.Items.Add(comboBoxItem4);
            }
            // Tag 0 is shown as 360, and Tags 1 to 255 show their own value. A stored 0 therefore
            // appears as 360, while 1 appears as 1.
            IntervalCombo.Items.Clear();
            ComboBoxItem comboBoxItem7 = new ComboBoxItem();
            comboBoxItem7.Content = 360;
            comboBoxItem7.Tag = 0;
            IntervalCombo.Items.Add(comboBoxItem7);
            for (int of = 1; of < 256; ++of)
            {
                ComboBoxItem comboBoxItem4 = new ComboBoxItem();
                comboBoxItem4.Content = of;
                comboBoxItem4.Tag = of;
                IntervalCombo.Items.Add(comboBoxItem4);
            }
            host.FillComboBox(SwitchMeaningCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleVyznamPrepinace, true));
            host.FillComboBox(formatComboBox, CommonParam.Dict_Zobrazeni(DisplayMode.FormatTexts, false));
            host.FillComboBox(modComboBox, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleModCas(), false));
            // Holds 254 entries with Tags 0 to 253, with Tag equal to the shown number. Entry 0 is
            // collapsed but kept, so list position still equals Tag.
            AddressCombo.Items.Clear();
            for (int obj = 0; obj < 254; ++obj)
            {
                ComboBoxItem comboBoxItem4 = new ComboBoxItem();
                comboBoxItem4.Content = obj;
                comboBoxItem4.Tag = obj;
                if (obj == 0)
                    comboBoxItem4.Visibility = Visibility.Collapsed;
                AddressCombo.Items.Add(comboBoxItem4);
            }
            // Built exactly like AddressCombo, with the same 0 to 253 range and the same collapsed
            // entry 0.
            SecondAddressCombo.Items.Clear();
            for (int obj = 0; obj < 254; ++obj)
            {
                ComboBoxItem comboBoxItem4 = new ComboBoxItem();
                comboBoxItem4.Content = obj;
                comboBoxItem4.Tag = obj;
                if (obj == 0)
                    comboBoxItem4.Visibility = Visibility.Collapsed;
                SecondAddressCombo.Items.Add(comboBoxItem4);
            }
            // Tags are zero-based while the display is one-based: Tag 0 shows 1, and Tag 1 shows
            // 2.
            ChannelCombo.Items.Clear();
            for (int index = 0; index < 2; ++index)
            {
                ComboBoxItem comboBoxItem4 = new ComboBoxItem();
                comboBoxItem4.Content = index + 1;
                comboBoxItem4.Tag = index;
                ChannelCombo.Items.Add(comboBoxItem4);
            }
            host.FillComboBox(ParityCombo, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleParita(), false));
            // Four tariffs with zero-based Tags 0 to 3 that display 1 to 4.
            TariffCombo.Items.Clear();
            for (int index = 0; index < 4; ++index)
            {
                ComboBoxItem comboBoxItem4 = new ComboBoxItem();
                comboBoxItem4.Content = index + 1;
                comboBoxItem4.Tag = index;
                TariffCombo.Items.Add(comboBoxItem4);
            }
            host.FillComboBox(GasMeterTypeCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleTypPlynomeru, true));
            host.FillComboBox(ModCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleNastaveniModCitacNahr, true));
            host.FillComboBox(DsfgModeCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleDSFG_Rezim, true));
            host.FillComboBox(DsfgSignatureCombo, CommonParam.Dict_Zobrazeni(Constants.TxtPoleDSFG_TypPodpisu, true));
            // Tag equals the array index for every item. Only item 0 takes its text from a
            // resource instead of TxtPoleOptionPristrojModbus[0], so that array slot's own text is
            // never displayed.
            ModbusDeviceCombo.Items.Clear();
            for (int index = 0; index < Constants.TxtPoleOptionPristrojModbus.Length; ++index)
            {
                ComboBoxItem comboBoxItem5 = new ComboBoxItem();
                if (index == 0)
                    comboBoxItem5.Content = CommonCore.Properties.Resources.sVychoziPristroj;
                else
                    comboBoxItem5.Content = Constants.TxtPoleOptionPristrojModbus[index];
                comboBoxItem5.Tag = index;
                ModbusDeviceCombo.Items.Add(comboBoxItem5);
            }
            // Holds 51 items. Tag 0 shows the resource text, and Tags 1 to 50 display 800 + Tag.
            // For example, Tag 1 shows 801, and Tag 50 shows 850.
            PasswordIdCombo.Items.Clear();
            for (int index = 0; index < 51; ++index)
            {
                ComboBoxItem comboBoxItem5 = new ComboBoxItem();
                if (index == 0)
                    comboBoxItem5.Content = CommonCore.Properties.Resources.sNeni;
                else
                    comboBoxItem5.Content = 800 + index;
                comboBoxItem5.Tag = index;
                PasswordIdCombo.Items.Add(comboBoxItem5);
            }
            host.FillComboBox(modeComboBox, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovacMod(), false));
            host.FillComboBox(upDownComboBox, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovacSmer(), false));
            // TimerModeCombo and resetComboBox receive lists built from the same helper, so their
            // Tags carry the same meaning.
            host.FillComboBox(TimerModeCombo, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovac_Citani_i_Nulovani(), false));
            host.FillComboBox(resetComboBox, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovac_Citani_i_Nulovani(), false));
            host.FillComboBox(stopAutostartComboBox, CommonParam.Dict_Zobrazeni(CommonParam.TxtPoleCasovacCinnost(), false));
            CallMapModemCombo.Items.Clear();
            // Every modem type is added with Tag equal to its index so positions stay aligned.
            // Only indices 2 and 5 stay enabled, and the rest are shown but cannot be picked from
            // the drop-down.
            for (int index = 0; index < Constants.TxtPoleTypModemuMapaVolani.Length; ++index)
            {
                ComboBoxItem cbi = new ComboBoxItem
                {
                    Content = ResourceString.GetString(Constants.TxtPoleTypModemuMapaVolani[index]),
                    Tag = index
                };
                if (!Enums.In(index, 2, 5))
                    cbi.IsEnabled = false;
                CallMapModemCombo.Items.Add(cbi);
            }
        }
    }
}
