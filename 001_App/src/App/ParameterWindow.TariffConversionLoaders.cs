/*
 * Loads the parameters of one selected item into shared edit controls, with one routine for each
 * item kind: tariff counters, converted counters, analog inputs, conversion coefficients and
 * binary inputs. Each routine follows the same order: fill the header, fill the content, then set
 * which panels are enabled or visible. Selection lists are filled through the host window before a
 * stored address is selected in them. What the lists hold depends on host.Device, and the
 * parameter tree is searched for the sources that can be offered.
 */
namespace App
{
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {

        #region Attributes
        #endregion

        #region CITACTARIF
        /// <summary>
        /// Unlike the other Show methods this one has no null check, so tariffData must not be
        /// null; reading Desetiny would throw.
        /// </summary>
        private void ShowTariffReading(Telves.Comms.Core.DataFabric.PARAM.CITACTARIFDATA tariffData)
        {
            // HEADER
            LoadParameter(tariffData);

            // CONTENT
            DecimalsCombo.SelectedIndex = (int)tariffData.Desetiny;

             // The decimal count is used directly as the list index, so Desetiny 2 selects the
             // third entry.
             UnitText.Text = tariffData.Jednotky;
            // The item's type is kept on the combo's Tag before the combo is filled.
            FirstTypeCombo.Tag = tariffData.Typ;
            // Builds list 0 for the counter source; the converted-counter routine uses list 1 for
            // its second source combo.
            host.FillComboBox(FirstTypeCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, tariffData)));
            // Selection has to follow the fill, since the address can only match items that
            // already exist.
            SelectAddressTypeIfFound(FirstTypeCombo, tariffData.AdresaDatCitace);
            RefreshUnitComboBox(FirstTypeCombo);

            UnitText.Text = tariffData.Jednotky;
            TariffPanel.Visibility = System.Windows.Visibility.Visible;
            // The tariff number is used directly as the index into TariffCombo.
            TariffCombo.SelectedIndex = tariffData.Tarif;
        }
        #endregion

        #region CITACPREPDATA
        private void ShowCounterConversion(Telves.Comms.Core.DataFabric.PARAM.CITACPREPDATA counterData)
        {
            // A null item shows the not-found state instead of the editor.
            if (counterData != null)
            {
                // HEADER
                LoadParameter(counterData);

                // CONTENT
                UnitText.Text = counterData.Jednotky;
                DecimalsCombo.SelectedIndex = counterData.Desetiny;

                // Both gas lists are refreshed on every call so items from a previously shown
                // object do not remain.
                UpdateComboBoxItems(GasCombo);
                UpdateComboBoxItems(GasSecondCombo);
                // Visible is set first so that a collapse from an earlier object does not carry
                // over; it is collapsed again only when UmiBytPlynomer is set, and VolumeText then
                // shows the whole-digit count from system data.
                GasCombo.Visibility = System.Windows.Visibility.Visible;
                if (ParamTree.ConstParam.UmiBytPlynomer)
                {
                    GasCombo.Visibility = System.Windows.Visibility.Collapsed;
                    VolumeText.Text = ParamTree.SystemData.PocetCelychMistObjemPrep.ToString();
                }

                // Only the UKRAJINA variant offers selectable sources; other variants leave both
                // source combos untouched here.
                if (host.Device == DisplayMode.Cancel.UKRAJINA)
                {
                    // A fixed type is used for both combos instead of counterData.Typ.
                    FirstTypeCombo.Tag = Telves.Comms.Core.Enums.TYP.CITAC_PREP_ZKOLUKRAJ;
                    host.FillComboBox(FirstTypeCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, counterData)));
                    SelectAddressTypeIfFound(FirstTypeCombo, counterData.AdresaDatCitace);
                    RefreshUnitComboBox(FirstTypeCombo);

                    // The second combo uses list 1 and is matched against AdresaDatPrepoctu, while
                    // the first uses list 0 and AdresaDatCitace.
                    SecondSourceCombo.Tag = Telves.Comms.Core.Enums.TYP.CITAC_PREP_ZKOLUKRAJ;
                    host.FillComboBox(SecondSourceCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(1, counterData)));
                    SelectAddressTypeIfFound(SecondSourceCombo, counterData.AdresaDatPrepoctu);
                    RefreshUnitComboBox(SecondSourceCombo);
                }

                // After the content loads, the result label is refreshed. The footer below enables
                // EditPanel when AllowEdit is set, and otherwise only when host.IsLocked reports
                // the tree unlocked.
                UpdateResultLabel();

                // FOOTER
                if (AllowEdit)
                    EditPanel.IsEnabled = true;
                else
                    if (host.IsTypeCode137(ParamTree))
                        EditPanel.IsEnabled = false;
                    else
                        EditPanel.IsEnabled = true;

                ShowEditControls(counterData.Typ, counterData.TypJednotky);
                // Runs last, so the change state is computed from fully loaded controls.
                RefreshDefaultMarks();
            }
            else
                ShowNotFound();
        }
        #endregion

        #region ANALOGDATA
        private void ShowAnalogData(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA analogData)
        {
            if (analogData != null)
            {
                // HEADER
                ApplyModePanels();
                // ApplyModePanels runs before the data loads, so panel visibility for the device
                // variant is set first.
                LoadAnalogData(analogData);
                // The casts need currentObject to be an OBJEKTCISLODATA and its parent tree
                // node's Tag to be a ZARIZENIDATA; otherwise they throw InvalidCastException.
                ObjectGroup.Header =
                  CommonCore.CommonParam.dejNazevOznaceni((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)currentObject)
                  + StringTable.Get(-434646713)
                  + GetDevicePortDescription((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)currentObject.OwnerTreeNodeStructure.Parent.Tag)
                  + StringTable.Get(-434671600);
                // Moves the tree selection to the parent of the selected object.
                ParamTree.SelectedNode = currentObject.Parent.OwnerTreeNodeStructure;
            }
            else
                ShowNotFound();
        }
        #endregion

        #region KOEFPREPDATA
        private void ShowCoefficientPrep(Telves.Comms.Core.DataFabric.PARAM.KOEFPREPDATA coefData) 
        {
            if (coefData != null) 
            {
                // HEADER
                LoadParameter(coefData);

                // CONTENT
                float lf;
                // The substitute values are shown using the current culture's number formatting.
                PressureText.Text = (lf = coefData.NahradniTlak).ToString();
                TemperatureText.Text = (lf = coefData.NahradniTeplota).ToString();
                CompressibilityText.Text = (lf = coefData.NahradniKompresibilita).ToString();

                DecimalsCombo.SelectedIndex = coefData.Desetiny;
                // Both source lists are cleared first so repeated calls do not pile up entries.
                TemperatureSourceCombo.Items.Clear();
                PressureSourceCombo.Items.Clear();
                ValuePanel3.Visibility = System.Windows.Visibility.Visible;
                if (host.Device == DisplayMode.Cancel.UKRAJINA)
                {
                    // In the UKRAJINA variant both combos get the same list, built with index 0.
                    host.FillComboBox(PressureSourceCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, coefData)));
                    host.FillComboBox(TemperatureSourceCombo, CommonCore.CommonParam.Dict_Vazby(CreateBindingList(0, coefData)));
                }
                else
                {
                    // The constant-value entry with a null Tag must be added first, because a
                    // false calculation-mode flag below selects index 0.
                    var cbi = new System.Windows.Controls.ComboBoxItem
                    {
                        Content = CommonCore.Properties.Resources.sKonstantniHodnota,
                        Tag = null
                    };
                    PressureSourceCombo.Items.Add(cbi);
                    cbi = new System.Windows.Controls.ComboBoxItem
                    {
                        Content = CommonCore.Properties.Resources.sKonstantniHodnota,
                        Tag = null
                    };
                    TemperatureSourceCombo.Items.Add(cbi);
                    // Collects every tree item recognised as an analog temperature,
                    // compressibility or pressure input.
                    var coll = ParamTree.ListOfAll(item => dejONIDATA2CBAryAnalog.dejIsAnalogTeplota(item)
                    || dejONIDATA2CBAryAnalog.dejIsAnalogKompres(item)
                    || dejONIDATA2CBAryAnalog.dejIsAnalogTlak(item));
                    foreach (var dataShared in coll)
                    {
                        // Each entry shows, and carries as its Tag, the object on the first child
                        // node of the matching item.
                        cbi = new System.Windows.Controls.ComboBoxItem
                        {
                            Content = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)dataShared.OwnerTreeNodeStructure.Nodes[0].Tag).Oznaceni,
                            Tag = dataShared.OwnerTreeNodeStructure.Nodes[0].Tag
                        };
                        // Only ANALOG_TLAKDIF items go to the pressure list; every other match
                        // goes to the temperature list.
                        if (dataShared.Typ == Telves.Comms.Core.Enums.TYP.ANALOG_TLAKDIF)
                            PressureSourceCombo.Items.Add(cbi);
                        else
                            TemperatureSourceCombo.Items.Add(cbi);
                    }
                    // Extra inputs found by the host are appended after the tree items, so they
                    // follow them in the list.
                    if (host.FindAnalogInput7(ParamTree) != null)
                    {
                        var dekTep = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)host.FindAnalogInput7(ParamTree);
                        var cbi3 = new System.Windows.Controls.ComboBoxItem();
                        cbi3.Content = dekTep.Oznaceni;
                        cbi3.Tag = dekTep;
                        TemperatureSourceCombo.Items.Add(cbi3);
                    }
                    if (host.FindAnalogInputByType(ParamTree, DisplayMode.AnalogInputKind.TLAK) != null)
                    {
                        var dekTlak = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)host.FindAnalogInputByType(ParamTree, DisplayMode.AnalogInputKind.TLAK);
                        var cbi1 = new System.Windows.Controls.ComboBoxItem();
                        cbi1.Content = dekTlak.Oznaceni;
                        cbi1.Tag = dekTlak;
                        PressureSourceCombo.Items.Add(cbi1);
                    }
                    if (host.FindAnalogInputByType(ParamTree, DisplayMode.AnalogInputKind.DIFTLAK) != null)
                    {
                        var dekTlakDif = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)host.FindAnalogInputByType(ParamTree, DisplayMode.AnalogInputKind.DIFTLAK);
                        var cbi1 = new System.Windows.Controls.ComboBoxItem();
                        cbi1.Content = dekTlakDif.Oznaceni;
                        cbi1.Tag = dekTlakDif;
                        PressureSourceCombo.Items.Add(cbi1);
                    }
                }
                // The compressibility combo is not refilled here; false selects index 0 and true
                // selects index 1 of its existing items.
                if (!coefData.ModVypoctuKompres)
                    CompressibilityCombo.SelectedIndex = 0;
                else
                    CompressibilityCombo.SelectedIndex = 1;

                // When the mode flag is false the constant entry is selected; when it is true the
                // stored address is looked up. Pressure below follows the same rule.
                if (!coefData.ModVypoctuTeploty)
                    TemperatureSourceCombo.SelectedIndex = 0;
                else
                    SelectAddressTypeIfFound(TemperatureSourceCombo, coefData.AdresaDatTeploty);

                if (!coefData.ModVypoctuTlaku)
                    PressureSourceCombo.SelectedIndex = 0;
                else
                    SelectAddressTypeIfFound(PressureSourceCombo, coefData.AdresaDatTlaku);
                // Runs only after both selections are made, so the dependent controls follow the
                // final choice.
                ApplyMeasurementSource(PressureSourceCombo);
                ApplyMeasurementSource(TemperatureSourceCombo);

                InfoImage2.ToolTip = host.CreateWarningPanel(Telves.Comms.Core.ResourceString.GetString(StringTable.Get(-434646025)));

                // The barometric panel is shown only when the tree has barometric pressure, and
                // its check box then mirrors ModPouzitiBarRef.
                if (ParamTree.JeBarometrickyTlak)
                {
                    BarometricPanel.Visibility = System.Windows.Visibility.Visible;
                    if (coefData.ModPouzitiBarRef)
                        BarometricRefCheck.IsChecked = true;
                    else
                        BarometricRefCheck.IsChecked = false;
                }
                // Called after all controls are loaded, so the change state reflects the loaded
                // values.
                RefreshDefaultMarks();
            }
            else
                ShowNotFound();
            
        }
        #endregion

        #region BINARDATA
        private void ShowBinaryData(Telves.Comms.Core.DataFabric.PARAM.BINARDATA binaryData)
        {
            if (binaryData != null)
            {
                // HEADER
                LoadParameter(binaryData);

                // CONTENT
                FillInputCombo(binaryData);
                // The output state is shown only for binary inputs of type BINAR_BIS.
                if (binaryData.Typ == Telves.Comms.Core.Enums.TYP.BINAR_BIS)
                    ShowOutputState(binaryData);
                // The lists are filled before ActiveBitCombo is matched against the active-bit
                // value.
                FillEquationList();
                host.SelectMatchingItem(ActiveBitCombo, System.Convert.ToInt32(binaryData.Bit_Aktivni));
                LoadTextProLogs(binaryData);

                // The duration is shown through ToString with no unit conversion.
                DurationText.Text = binaryData.CasTrvani.ToString();
            }
        }
        #endregion
    }
}
