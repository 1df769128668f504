/*
 * Dialog for choosing which records to take: all of them, only those since the last read, or a
 * from/to date range. The radio handlers set Result.Mode and enable the range inputs only for the
 * range choice. Accept reads both date boxes and refuses to close on a bad range entry. Otherwise
 * it copies the bounds into Result and closes with DialogResult true, so a caller reads Result
 * only after ShowDialog returns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;
using CommonCore.Properties;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for DateRangeWindow.xaml
    /// </summary>
    public sealed partial class DateRangeWindow : Window
    {
        /// <summary>
        /// Mode is set by the radio handlers and TimeRange by Accept; both are meaningful only
        /// after the dialog closed with true.
        /// </summary>
        public DateRangeWindow.DateRangeResult Result = new DateRangeWindow.DateRangeResult();

        #region Data members

        private Cas_Od_Do timeRange;

        private MainWindow controller;

        #endregion

        #region Constructor

        public DateRangeWindow(MainWindow controller, bool disableSinceLast)
        {
            InitializeComponent();
            this.controller = controller;
            this.controller.ConfigureWindowLayout(this);
            // The lower bound starts from the from box's value and the upper bound from the
            // maximum time constant, and the to box shows DateTime.MaxValue to match.
            this.timeRange.casOd = new DATETIMEFabric(this.fromInput.GetDateTime());
            this.timeRange.casDo = new DATETIMEFabric(Constants.MAX_TIME_VALUE);
            this.toInput.DateText.Text = this.controller.FormatShortDate(DateTime.MaxValue);
            this.fromLabel.Content = CommonCore.Properties.Resources.sMin + Environment.NewLine + CommonCore.Properties.Resources.sDatumCas + " " + CommonCore.Properties.Resources.sCasOd.ToLower() + "...";
            this.toLabel.Content = CommonCore.Properties.Resources.sMax + Environment.NewLine + CommonCore.Properties.Resources.sDatumCas + " " + CommonCore.Properties.Resources.sCasDo.ToLower() + "...";
            this.allRadioButton.IsChecked = new bool?(true);
            // When the caller passes true, only All and Range can be picked.
            if (disableSinceLast)
            {
                this.sinceLastRadioButton.IsEnabled = false;
            }
        }

        #endregion

        #region Interaction

        public void AcceptCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Accept();
        }

        private void CloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            base.Close();
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            this.Accept();
        }

        private void RadioButtonChecked(object sender, RoutedEventArgs e)
        {
            // Only the range choice enables rangeGrid; the other two grey it out because they do
            // not depend on the typed dates.
            bool isAll = sender == this.allRadioButton;
            if (isAll)
            {
                this.rangeGrid.IsEnabled = false;
                this.Result.Mode = AppConstants.ControlHandle.All;
            }
            bool isRange = sender == this.rangeRadioButton;
            if (isRange)
            {
                this.rangeGrid.IsEnabled = true;
                this.Result.Mode = AppConstants.ControlHandle.Range;
            }
            bool isSinceLast = sender == this.sinceLastRadioButton;
            if (isSinceLast)
            {
                this.rangeGrid.IsEnabled = false;
                this.Result.Mode = AppConstants.ControlHandle.SinceLast;
            }
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            // The live key state is tested instead of e.Key, so any key pressed while Enter is
            // held also accepts.
            bool isEnterDown = Keyboard.IsKeyDown(Key.Return);
            if (isEnterDown)
            {
                this.Accept();
            }
        }

        internal void Accept()
        {
            // Both bounds are read for every mode, so Result.TimeRange holds the box values
            // whichever choice is accepted.
            this.timeRange.casOd = new DATETIMEFabric(this.fromInput.GetDateTime());
            this.timeRange.casDo = new DATETIMEFabric(this.toInput.GetDateTime());
            // For Range, a box that GetDateTime painted red holds no date of the format, so the
            // window stays open until it is corrected.
            if (this.Result.Mode == AppConstants.ControlHandle.Range && (this.fromInput.DateText.Background == System.Windows.Media.Brushes.IndianRed || this.toInput.DateText.Background == System.Windows.Media.Brushes.IndianRed))
            {
                return;
            }
            this.Result.TimeRange = this.timeRange;
            base.DialogResult = new bool?(true);
            base.Close();
        }

        public sealed class DateRangeResult
        {
            public Cas_Od_Do TimeRange;

            public AppConstants.ControlHandle Mode;
        }

        #endregion
    }
}
