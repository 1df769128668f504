/*
 * Builds the parameter dialog's selection and display logic: choosing address types and input
 * numbers in combo boxes, enabling timer modes, capping modem text fields for one OEM edition,
 * flagging quantity labels with leading or trailing whitespace, and showing device and hint
 * information. Several methods read the shared ParamTree and host and the
 * currentObject field. FillInputCombo rebuilds the input list, then calls
 * ShowDeviceInfo and UpdateInfoImage to refresh the labels and icons. On load, the modem init text
 * is stored first and then split by ParseInitString into the ParsedInit parts.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using System.Windows.Media.Animation;
using AHoHASP;
using Telves.Comms.Core.DataFabric;
using CommonCore;

namespace App
{
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public sealed partial class ParameterWindow : Window
    {
        /// <summary>
        /// Walks every item and stops at the first whose OBJEKTCISLODATA tag matches the address
        /// type. Any earlier item whose tag is null or of another type resets the selection to
        /// index 0. If no item matches, the result is index 0 or whatever that reset last set.
        /// </summary>
        internal void SelectAddressTypeOrDefault(ComboBox combo, ADRESATYPCISLO addressType)
        {
            for (int i = 0; i < combo.Items.Count; i++)
                if (((ComboBoxItem)combo.Items[i]).Tag != null && ((ComboBoxItem)combo.Items[i]).Tag is OBJEKTCISLODATA)
                {
                    // Both sides are cast to EntityFabric before comparing, so the match uses
                    // EntityFabric equality rather than the raw OBJEKTCISLODATA reference.
                    if ((EntityFabric)(OBJEKTCISLODATA)((ComboBoxItem)combo.Items[i]).Tag == (EntityFabric)addressType.TypCisloObjekt) { combo.SelectedIndex = i; break; }
                }
                else
                    combo.SelectedIndex = 0;
        }

        /// <summary>
        /// Unlike SelectAddressTypeOrDefault, items with other tags are skipped, so the current
        /// selection stays unchanged when nothing matches.
        /// </summary>
        internal void SelectAddressTypeIfFound(ComboBox combo, ADRESATYPCISLO addressType)
        {
            for (int i = 0; i < combo.Items.Count; i++)
                if (((ComboBoxItem)combo.Items[i]).Tag is OBJEKTCISLODATA
                    && (EntityFabric)(OBJEKTCISLODATA)((ComboBoxItem)combo.Items[i]).Tag == (EntityFabric)addressType.TypCisloObjekt) { combo.SelectedIndex = i; break; }
        }

        /// <summary>
        /// The two mode pairs exclude each other. A timerControlMod of 0 enables only items 2 and
        /// 3, and any other value enables only items 0 and 1. TimerModeCombo must hold at least
        /// four items.
        /// </summary>
        internal void UpdateTimerModeItems(TIMERDATA timer)
        {
            if (Convert.ToInt32(timer.timerControlMod) == 0)
            {
                ((ComboBoxItem)TimerModeCombo.Items[0]).IsEnabled = false;
                ((ComboBoxItem)TimerModeCombo.Items[1]).IsEnabled = false;
                ((ComboBoxItem)TimerModeCombo.Items[2]).IsEnabled = true;
                ((ComboBoxItem)TimerModeCombo.Items[3]).IsEnabled = true;
            }
            else
            {
                ((ComboBoxItem)TimerModeCombo.Items[0]).IsEnabled = true;
                ((ComboBoxItem)TimerModeCombo.Items[1]).IsEnabled = true;
                ((ComboBoxItem)TimerModeCombo.Items[2]).IsEnabled = false;
                ((ComboBoxItem)TimerModeCombo.Items[3]).IsEnabled = false;
            }
        }

        private void OnDetailsClicked(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the details window closes.
            DetailsWindow win = new DetailsWindow(host);
            win.ShowDialog();
        }

        internal void ApplyFieldLimits(object sender)
        {
            // Fields are limited only for the ZENDEFENTECH edition. For any other edition, or a
            // null host, the existing limits and tooltips are left as they are.
            if (host != null && host.OemVersion == Telves.Comms.Core.Enums.OEM_Version.ZENDEFENTECH)
            {
                // A MaxLength of 0 means no length limit in WPF, so every field is first made
                // unlimited and stripped of its hint.
                NameBox.MaxLength = 0;    //Uživatelské jméno
                CodeBox.MaxLength = 0;     //Heslo
                DescriptionBox.MaxLength = 0;    //APN
                AddressBox.MaxLength = 0;    //IP a port
                NameBox.ToolTip = null;     
                CodeBox.ToolTip = null;     
                DescriptionBox.ToolTip = null;     
                AddressBox.ToolTip = null;
                if (currentObject is Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)
                {
                    // Caps apply only when the edited object is MODEMDATA and the tree holds at
                    // least one quantity of area AA_VSTUP. Otherwise the fields stay unlimited.
                    if (ParamTree.ListOfVeliciny(p => p.TypOblastiAA == ADRESATYPOBLASTI.AA_VSTUP).Count > 0)
                    {
                        NameBox.MaxLength = 60;    //Uživatelské jméno
                        CodeBox.MaxLength = 16;     //Heslo
                        DescriptionBox.MaxLength = 38;    //APN
                        AddressBox.MaxLength = 21;    //IP a port
                        NameBox.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sMaxZnaku + "60");     
                        CodeBox.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sMaxZnaku + "16");     
                        DescriptionBox.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sMaxZnaku + "38");     
                        // The address hint adds a second limit for the port part after the
                        // 21-character total.
                        AddressBox.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sMaxZnaku + "21" + CommonCore.Properties.Resources.sIPport + "5");
                    }
                }
            }
        }


        internal void CheckWhitespaceInLabels()
        {
            #region Kontrola bílých znaků
            // The check runs only when HaspInfo.jeTovarniKlic is set, so other keys never see the
            // warning.
            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                string result = string.Empty;

                foreach (OBJEKTCISLODATA quantity in ParamTree.ListOfVeliciny())
                {
                    string label = quantity.Oznaceni;
                    // Comparing each label with its trimmed form detects whitespace at that end. A
                    // label with spaces at both ends produces two report lines.
                    bool hasLeadingWhitespace = label != label.TrimStart();
                    bool hasTrailingWhitespace = label != label.TrimEnd();
                    if (hasLeadingWhitespace)
                        result += quantity.Oznaceni + " (" + CommonCore.Properties.Resources.sTabulkaVelicin + " -> "
                             + ParamTree.SystemData.VerzeTelvesuCislo + " -> " + CommonCore.Properties.Resources.sZacatekTextu + ")" + "\n";
                    if (hasTrailingWhitespace)
                        result += quantity.Oznaceni + " (" + CommonCore.Properties.Resources.sTabulkaVelicin + " -> "
                             + ParamTree.SystemData.VerzeTelvesuCislo + " -> " + CommonCore.Properties.Resources.sKonecTextu + ")" + "\n";
                }
                // The message box appears only when at least one label was reported.
                if (result != string.Empty)
                    host.ShowMessage(CommonCore.Properties.Resources.sVelicinyObsahujiZnaky + "\n\n" + result);
            }
            #endregion         
        }

        internal string GetVersionInfo()
        {
            string result = string.Empty;

            if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
            {
                string[] versionParts = ParamTree.SystemData.VerzeTelvesu.Split('.');
                if (Convert.ToInt32(versionParts[0]) == 1 && Convert.ToInt32(versionParts[3]) < 70)
                {
                    result += "Pozor, pro editaci omezení délky mít aktualizován telves!";
                }
                result += GetTelvesuVersionName();
            }

            return result;
        }


        internal void ShowDeviceInfo(ZARIZENIDATA device)
        {
            // For E3 const parameters, the port description goes on a second line in parentheses.
            // Otherwise only the device name is shown.
            if (CommonParam.jeKosnt_E3(device.OwnerTreeStructure.ConstParam))
            {
                InfoLabel.Content = GetDeviceName() + "\n (" + GetDevicePortDescription(device) + ")";
            }
            else
                InfoLabel.Content = GetDeviceName();
        }

        internal void FillInputCombo(VELICINADATA quantity)
        {

            // The handler is detached while the items are cleared and rebuilt, so
            // OnNormSelectionChanged does not run for the temporary selection changes. It is
            // reattached once the selection is set.
            InputCombo.SelectionChanged -= new SelectionChangedEventHandler(OnNormSelectionChanged);
            InputCombo.Items.Clear();
            int i = 0;
            int count = 0;
            int from = 0;
            ComboBoxItem c;
            count = quantity.VstupPocet;
            from = quantity.VstupOd;
            // Each item shows the one-based number and keeps the zero-based input in Tag. With
            // VstupOd 2 and VstupPocet 3, the items show 3, 4 and 5 with tags 2, 3 and 4.
            for (i = from; i < from + count; i++)
            {
                c = new ComboBoxItem();
                c.Content = i + 1;
                c.Tag = i;
                InputCombo.Items.Add(c);
            }
            // The index is relative to VstupOd, so Vstup 3 with VstupOd 2 selects index 1. A Vstup
            // outside the range gives an index outside the item list.
            InputCombo.SelectedIndex = quantity.Vstup - from;

            InputCombo.SelectionChanged += new SelectionChangedEventHandler(OnNormSelectionChanged);


            if (quantity.Parent is ZARIZENIDATA)
            {
                ShowDeviceInfo((ZARIZENIDATA)quantity.Parent);
            }
            if (ShouldHideValuePanel())
            {
                ValuePanel2.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                ValuePanel2.Visibility = System.Windows.Visibility.Visible;
                // The type-specific hiding rules below are skipped in CONFY3 mode. They can only
                // hide the panel that was just made visible, never show it.
                if (host.Device != DisplayMode.Cancel.CONFY3)
                {
                    switch (quantity.Typ)
                    {
                        case TYP.ADRESAT_ACO:
                            // For ACO addressees, a modem hides the panel above input 3, ACO BZ
                            // and PL modules above input 4, and IO above input 2. ACO BZ IN and
                            // OUT modules always hide it.
                            if (quantity.Parent.Typ == TYP.MODEM
                                && quantity.Vstup > 3)
                                ValuePanel2.Visibility = System.Windows.Visibility.Hidden;
                            if (Enums.In((quantity.Parent.Typ), new TYP[] { TYP.MODUL_ACO_BZ, TYP.MODUL_ACO_PL })
                                && quantity.Vstup > 4)
                                ValuePanel2.Visibility = System.Windows.Visibility.Hidden;
                            if (Enums.In((quantity.Parent.Typ), new TYP[] { TYP.MODUL_ACO_BZ_IN, TYP.MODUL_ACO_BZ_OUT }))
                                ValuePanel2.Visibility = System.Windows.Visibility.Hidden;
                            if (quantity.Parent.Typ == TYP.IO
                                && quantity.Vstup > 2)
                                ValuePanel2.Visibility = System.Windows.Visibility.Hidden;
                            break;
                        case TYP.RSTL_ADRESAT:
                            if (CommonParam.jeZarizeniTypHW_E3(quantity.OwnerTreeNodeStructure.Parent.Tag))
                                ValuePanel2.Visibility = System.Windows.Visibility.Hidden;
                            if (quantity.Parent.Typ == TYP.IO)
                                ValuePanel2.Visibility = System.Windows.Visibility.Hidden;
                            break;
                    }
                }
                // The info icon is refreshed only when the value panel is shown. When the panel is
                // hidden, the icon keeps its previous state.
                UpdateInfoImage();
            }
        }


        /// <summary>
        /// The icon appears only for E3 const parameters and only when the description or type text
        /// is non-empty. The joined text becomes its tooltip.
        /// </summary>
        internal void UpdateInfoImage()
        {
            if (CommonParam.jeKosnt_E3(ParamTree.ConstParam))
            {
                string ksFak = string.Empty;
                string descriptionText = BuildDescription();
                string typeText = GetTypeDescription(currentObject.Typ);

                if (descriptionText != string.Empty)
                    ksFak += descriptionText;
                // The separator " (" is added only when both parts are present, so a single part
                // is shown alone.
                if (descriptionText != string.Empty && typeText != string.Empty)
                    ksFak += " (";
                if (typeText != string.Empty)
                    ksFak += typeText;

                if (ksFak != string.Empty)
                {
                    InfoImage.ToolTip = host.CreateWarningPanel(ksFak);
                    InfoImage.Visibility = System.Windows.Visibility.Visible;
                }
                else
                    InfoImage.Visibility = System.Windows.Visibility.Hidden;
            }
            else
                InfoImage.Visibility = System.Windows.Visibility.Hidden;

        }

        /// <summary>
        /// The input must contain the start marker and end with the end marker. For "[SET]AB[END]",
        /// start is 5 and end is 7, giving body "AB", prefix "[SET]" and suffix "[END]".
        /// </summary>
        internal void ParseInitString(string initString, ref string prefix, ref string body, ref string suffix)
        {
            int start = 0;
            bool isValid;

            string sStart = "[SET]";
            string sEnd = "[END]";
            if (initString.Contains(sStart) && initString.EndsWith(sEnd))
            {
                start = initString.IndexOf(sStart) + sStart.Length;
                int end = initString.LastIndexOf(sEnd);
                // When the end marker is not after the start marker's end, the body keeps its
                // incoming value, while the prefix is still set.
                if (start >= 0 && end > start)
                    body = initString.Substring(start, end - start);
                prefix = initString.Substring(0, start);
                isValid = true;
            }
            else
            {
                // On bad format the body is replaced by the error text and the prefix is left
                // unchanged. The suffix is set to the end marker in both cases.
                body = (CommonCore.Properties.Resources.sSpatnyFormat);
                isValid = false;
            }
            suffix = sEnd;

            // The name box colour and tooltip reflect the result. Invalid text gets a red
            // background and a hint showing the expected format.
            if (isValid)
            {
                NameBox.Background = Brushes.White;
                NameBox.ToolTip = null;
            }
            else
            {
                NameBox.Background = Brushes.IndianRed;
                NameBox.ToolTip = host.CreateWarningPanel(CommonCore.Properties.Resources.sSpatnyFormat + "\n" + DisplayMode.InitFormatHint);
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Casts the field to MODEMDATA, so loading expects that type: the plain view shows this
            // button for every object, so without a modem selected the click does nothing. The
            // default init text depends on whether the modem type is SHDSL.
            if (!(currentObject is Telves.Comms.Core.DataFabric.PARAM.MODEMDATA))
                return;
            if (((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)currentObject).TypModemu == TYPMODEMU.MODEM_SHDSL)
                NameBox.Text = "[SET]SPEED210[END]";
            else
                NameBox.Text = "[SET]ATI18%TAZDR00[END]";
            ((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)currentObject).SpecialInicializace = NameBox.Text;

            // The text is stored in SpecialInicializace before parsing, so the parsed ParsedInit
            // parts always match the stored value.
            ParseInitString(((Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)currentObject).SpecialInicializace, ref ParsedInit.Name, ref ParsedInit.Value, ref ParsedInit.Unit);
        }
    }
}
