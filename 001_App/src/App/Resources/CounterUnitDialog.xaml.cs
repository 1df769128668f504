#pragma warning disable 1591

namespace App.Resources
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    

    // The counter's unit and digit from a source unit and range (the parameter page's counter-unit
    // dialog; the Configuration program's CounterUnitDialog, as this program holds none).
    public sealed partial class CounterUnitDialog : System.Windows.Window {
        
        private DetailPage editor;
        
        /// <summary>
        /// The page's object (hcu) must be a CITACDATA; the explicit casts here and in OnSelectionChanged
        /// throw InvalidCastException otherwise.
        /// </summary>
        public CounterUnitDialog(DetailPage editor) {
            this.InitializeComponent();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.editor = editor;
            this.editor.FillUnitCombo(this.SourceUnitBox, Telves.Comms.Core.Enums.UNIT.MILIKRYT_KG, Telves.Comms.Core.Enums.UNIT.BEZ_JEDNOTKY);
            this.editor.FillUnitCombo(TargetUnitBox, Telves.Comms.Core.Enums.UNIT.MILIKRYT_KG, ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(this.editor.hcu)).TypJednotky);
            this.editor.FillUnitCombo(PrimaryRangeBox);
            this.editor.FillUnitCombo(SecondaryRangeBox);
            // Stays disabled until all four combos have a selection.
            OkButton.IsEnabled = false;
        }
        
        /// <summary>
        /// Handling Help with an empty body makes that command do nothing in this window.
        /// </summary>
        private void OnCommandIgnored(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }
        
        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }
        
        private void OnOkClick(object sender, System.Windows.RoutedEventArgs e) {
            if (sender == this.OkButton) {
                // Setting DialogResult closes a window opened with ShowDialog.
                this.DialogResult = true;
            }
        }
        
        private void OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            // Only reacts while the list is open, so programmatic selection changes skip this
            // part; the key handler opens the list so keyboard choices count too.
            if (((System.Windows.Controls.ComboBox)sender).IsDropDownOpen) {
                if (sender == PrimaryRangeBox) {
                    if (PrimaryRangeBox.SelectedItem != null) {
                        // Looks for the partner item whose value equals the reciprocal of the
                        // chosen one, e.g. 10 for 0.1, compared by exact double equality.
                        for (int i = 0; i < SecondaryRangeBox.Items.Count; i++) {
                            if (System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(SecondaryRangeBox.Items[i])).Content) == (1.0 / System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(PrimaryRangeBox.SelectedItem)).Content))) {
                                // Detached while the partner's selection is set so that change
                                // can't re-enter this handler mid-update.
                                SecondaryRangeBox.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                                SecondaryRangeBox.SelectedIndex = i;
                                SecondaryRangeBox.SelectedItem = SecondaryRangeBox.Items[i];
                                SecondaryRangeBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                                break;
                            }
                            // Every non-matching item clears the selection, so with no reciprocal
                            // match the partner box ends unselected.
                            SecondaryRangeBox.SelectedIndex = -1;
                        }
                    }
                }
                if (sender == SecondaryRangeBox) {
                    if (SecondaryRangeBox.SelectedItem != null) {
                        for (int i = 0; i < PrimaryRangeBox.Items.Count; i++) {
                            if (System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(PrimaryRangeBox.Items[i])).Content) == (1.0 / System.Convert.ToDouble(((System.Windows.Controls.ComboBoxItem)(SecondaryRangeBox.SelectedItem)).Content))) {
                                PrimaryRangeBox.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                                PrimaryRangeBox.SelectedIndex = i;
                                PrimaryRangeBox.SelectedItem = PrimaryRangeBox.Items[i];
                                PrimaryRangeBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnSelectionChanged);
                                break;
                            }
                            PrimaryRangeBox.SelectedIndex = -1;
                        }
                    }
                }
                if (sender == SourceUnitBox) {
                    SourceSymbolLabel.Content = TextLookup.jj(-103251718) + ((System.Windows.Controls.ComboBoxItem)(SourceUnitBox.SelectedItem)).Content;
                    TargetSymbolLabel.Content = ((System.Windows.Controls.ComboBoxItem)(SourceUnitBox.SelectedItem)).Content + TextLookup.jj(-103251768);
                }
            }
            // Runs after every selection change, programmatic ones included, once all four boxes
            // have a selection, and writes into the edited object each time.
            if ((((SourceUnitBox.SelectedIndex != -1) 
                        && (TargetUnitBox.SelectedIndex != -1)) 
                        && (PrimaryRangeBox.SelectedIndex != -1)) 
                        && (SecondaryRangeBox.SelectedIndex != -1)) {
                OkButton.IsEnabled = true;
                // A combo position becomes a UNIT by adding MILIKRYT_KG, so the items must follow
                // enum order from that value. Primary index 4 gives 10; with matching source and
                // target units the digit is 10.
                double digit = ((GetRangeFactor(PrimaryRangeBox.SelectedIndex) * Telves.Comms.Core.Constants.DigitJednotek[((Telves.Comms.Core.Enums.UNIT)((SourceUnitBox.SelectedIndex + ((int)(Telves.Comms.Core.Enums.UNIT.MILIKRYT_KG)))))]) 
                            / Telves.Comms.Core.Constants.DigitJednotek[((Telves.Comms.Core.Enums.UNIT)((TargetUnitBox.SelectedIndex + ((int)(Telves.Comms.Core.Enums.UNIT.MILIKRYT_KG)))))]);
                ResultLabel.Content = digit.ToString();
                ((Telves.Comms.Core.DataFabric.PARAM.CITACDIGITYDATA)(((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(editor.hcu)))).DigitZakladni = digit;
                ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(editor.hcu)).TypJednotky = ((Telves.Comms.Core.Enums.UNIT)(((int)(System.Convert.ToByte(((Telves.Comms.Core.Enums.UNIT)((TargetUnitBox.SelectedIndex + ((int)(Telves.Comms.Core.Enums.UNIT.MILIKRYT_KG))))))))));
                ((Telves.Comms.Core.DataFabric.PARAM.VELICINAJEDNDESETINYDATA)(((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(editor.hcu)))).Jednotky = ((System.Windows.Controls.ComboBoxItem)(TargetUnitBox.SelectedItem)).Content.ToString();
                // These recalculations and the derived-quantity rewrite run after the new digit
                // and unit are stored on the object.
                Telves.Comms.Core.DataFabric.PARAM.VypoctiCitacDigit(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(editor.hcu)))));
                Telves.Comms.Core.DataFabric.PARAM.VypoctiPrutokZakladniZobrazovaciDigit(((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)(editor.hcu)))));
                editor.hcc.PrepisDoOdvozeneVeliciny(editor.hcu, true);
            }
        }
        
        private void OnComboPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key != System.Windows.Input.Key.Escape) {
                ((System.Windows.Controls.ComboBox)sender).IsDropDownOpen = true;
            }
        }
        
        /// <summary>
        /// Index 0 to 6 maps to 10 raised to (index minus 3), so index 0 gives 0.001 and index 6
        /// gives 1000. Any other index, including -1, gives 0 and makes the computed digit 0.
        /// </summary>
        private double GetRangeFactor(int index) {
            switch (index)
            {
                case 0:
                {
                    return 0.001;
                }
                case 1:
                {
                    return 0.01;
                }
                case 2:
                {
                    return 0.1;
                }
                case 3:
                {
                    return 1;
                }
                case 4:
                {
                    return 10;
                }
                case 5:
                {
                    return 100;
                }
                case 6:
                {
                    return 1000;
                }
            }
            return 0;
        }
    }
}

#pragma warning restore 1591
