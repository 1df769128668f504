/*
 * Shows a modal dialog where the user picks All, Range or None as the date mode and, for Range, a
 * start and end date. The constructor seeds the stored pair with the start picker's date and a
 * maximum end. The radio buttons set state.rangeMode and enable the date grid only for Range. The
 * OK command, the OK button and the Return key each lead to Confirm, which reads both pickers into
 * the pair, copies it to state and closes with DialogResult true, so callers read state after
 * ShowDialog returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App.Resources
{
    /// <summary>
    /// Interaction logic for DateRangeDialog.xaml
    /// </summary>
    public sealed partial class DateRangeDialog : Window
    {
        /// <summary>
        /// Holds the start and end dates; the same instance is handed out through
        /// state.selectedRange, so values kept from an earlier read survive a failed parse.
        /// </summary>
        Cas_Od_Do m_RDFCas = new Cas_Od_Do();
        MainWindow m_objCore;
        public DateRangeState state = new DateRangeState();

        public DateRangeDialog(MainWindow w, bool isCluster)
        {
            InitializeComponent();
            m_objCore = w;
            m_objCore.ConfigureWindow(this);

            m_RDFCas.casOd = new DATETIMEFabric(startPicker.GetDateTime());
            // The end starts at the maximum time value and the end box shows DateTime.MaxValue, so
            // an untouched end stands for the latest possible date.
            m_RDFCas.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);
            endPicker.dateTextBox.Text = m_objCore.FormatDate(System.DateTime.MaxValue);

            startLabel.Content = @"Datum od: " + Strings.Label019 + " do: " + Strings.Text084 + @" je u svim modovima " + Strings.Text006.ToLower() + ".";
            endLabel.Content = @"Datum od: " + Strings.LocalizedText205 + " do: " + Strings.Text084 + @" je u svim modovima " + Strings.Text001.ToLower() + ".";
            allRadio.IsChecked = true;

            // For a cluster the None mode cannot be chosen; All stays selected as set above.
            if (isCluster)
            {
                noneRadio.IsEnabled = false;

            }
        }

        public void OnOkCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Confirm();
        }

        private void OnCloseCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Return))
            {
                Confirm();
            }
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            Confirm();
        }

        private void cmdRadioButtonClicked(object source, RoutedEventArgs e)
        {
            if (source == allRadio)
            {
                rangeGrid.IsEnabled = false;
                state.rangeMode = ConfigTables.DateRangeMode.All;
            }
            if (source == rangeRadio)
            {
                rangeGrid.IsEnabled = true;
                state.rangeMode = ConfigTables.DateRangeMode.Range;
            }
            if (source == noneRadio)
            {
                rangeGrid.IsEnabled = false;
                state.rangeMode = ConfigTables.DateRangeMode.None;
            }

        }

        internal void Confirm()
        {
            try
            {
                // If only the end box fails to parse, casOd already holds the new start while
                // casDo keeps its earlier value, for example MAX_TIME_VALUE from the constructor.
                m_RDFCas.casOd = new DATETIMEFabric(startPicker.GetDateTime());
                m_RDFCas.casDo = new DATETIMEFabric(endPicker.GetDateTime());
            }
            catch (FormatException)
            {
                // In range mode a box whose text is in none of the picker's forms keeps the dialog
                // open until it is corrected; the other modes take no date from the boxes.
                if (state.rangeMode == ConfigTables.DateRangeMode.Range)
                    return;
            }

            state.selectedRange = m_RDFCas;

            DialogResult = true;
            this.Close();
        }

        public sealed class DateRangeState
        {
            public Cas_Od_Do selectedRange;
            public ConfigTables.DateRangeMode rangeMode;
        }
    }
}
