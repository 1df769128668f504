/*
 * A WPF tile that shows stationVC and stationAction as text and stationStep out of
 * stationStepTotal as a progress bar. It acts as its own binding source. Each property setter
 * stores its value and raises PropertyChanged with the property's name, which refreshes the
 * bindings built in the constructor. The binding paths are plain strings, so they must match the
 * property names exactly.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;

namespace App
{
    /// <summary>
    /// One station's tile in MainWindow2's footer list: its serial number (stationVC), the last
    /// action, the path of its downloaded DT file and the current step of the total. Written from
    /// its callers (it exists nowhere in this program), after the same tile of the other programs
    /// (App.Configuration.StationPanel, App.ParamEditor.StationElement).
    /// </summary>
    public sealed class StationElement : UserControl, INotifyPropertyChanged
    {
        private string _stationVC;
        private string _stationAction;
        private string _stationPathDT;
        private uint _stationStep;
        private uint _stationStepTotal;

        public event PropertyChangedEventHandler PropertyChanged;

        internal MainWindow host;

        public StationElement(MainWindow host)
        {
            this.host = host;
            // Setting DataContext to the control itself makes the string bindings below resolve
            // against its own properties rather than an outside model.
            DataContext = this;
            StackPanel panel = new StackPanel();
            foreach (string name in new string[] { "stationVC", "stationAction" })
            {
                TextBlock text = new TextBlock();
                text.SetBinding(TextBlock.TextProperty, new Binding(name));
                panel.Children.Add(text);
            }
            ProgressBar bar = new ProgressBar();
            bar.Height = 12;
            // ProgressBar keeps Value within Minimum to Maximum. For example, step 3 of a total of
            // 12 fills a quarter of the bar, and a step above the total shows a full bar.
            bar.SetBinding(ProgressBar.MaximumProperty, new Binding("stationStepTotal"));
            bar.SetBinding(ProgressBar.ValueProperty, new Binding("stationStep"));
            panel.Children.Add(bar);
            Content = panel;
        }

        public string stationVC
        {
            get { return _stationVC; }
            set { _stationVC = value; RaisePropertyChanged("stationVC"); }
        }

        public string stationAction
        {
            get { return _stationAction; }
            set { _stationAction = value; RaisePropertyChanged("stationAction"); }
        }

        public string stationPathDT
        {
            get { return _stationPathDT; }
            set { _stationPathDT = value; RaisePropertyChanged("stationPathDT"); }
        }

        public uint stationStep
        {
            get { return _stationStep; }
            set { _stationStep = value; RaisePropertyChanged("stationStep"); }
        }

        public uint stationStepTotal
        {
            get { return _stationStepTotal; }
            set { _stationStepTotal = value; RaisePropertyChanged("stationStepTotal"); }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber that detaches between the
            // null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
