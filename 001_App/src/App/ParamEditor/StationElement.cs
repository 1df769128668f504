using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;

namespace App.ParamEditor
{
    /// <summary>
    /// One station's tile in the station window's list: its serial number (stationVC), the last
    /// action, the path of its downloaded DT file and the current step. Written from its callers
    /// (it exists nowhere in the tree); the other programs' tiles of this kind are
    /// App.Configuration.StationPanel and App.Resources.UserControl1.
    /// </summary>
    public sealed class StationElement : UserControl, INotifyPropertyChanged
    {
        private string _stationVC;
        private string _stationAction;
        private string _stationPathDT;
        private uint _stationStep;

        public event PropertyChangedEventHandler PropertyChanged;

        internal MainWindow host;

        public StationElement(MainWindow host)
        {
            this.host = host;
            DataContext = this;
            StackPanel panel = new StackPanel();
            foreach (string name in new string[] { "stationVC", "stationAction", "stationStep" })
            {
                TextBlock text = new TextBlock();
                text.SetBinding(TextBlock.TextProperty, new Binding(name));
                panel.Children.Add(text);
            }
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

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
