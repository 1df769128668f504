/*
 * Provides a user control that serves as its own binding source for a set of numeric, flag and
 * text settings. The constructor seeds the text fields from the string table, asks the host to
 * fill three lists, and sets defaults for the notifying properties. Five properties raise
 * PropertyChanged through RaisePropertyChanged, while the remaining ones are plain auto-properties
 * that raise nothing.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Resources
{
    public sealed partial class SerialSettingsPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies the list-filling methods the constructor calls on protocolBox, portBox and
        /// addressBox.
        /// </summary>
        internal MainWindow Host;
        internal MainWindow2 Options;
        private int protocol;
        private int speed;
        private int typeChanel;
        private bool enableRow;
        private bool encryption;

        public SerialSettingsPanel(MainWindow host, MainWindow2 options)
        {
            InitializeComponent();
            // Setting the DataContext to the control itself lets the XAML bind directly to these
            // properties.
            DataContext = this;
            this.Host = host;
            this.Options = options;
            // These defaults are assigned through the properties, so they also raise
            // PropertyChanged.
            EnableRow = true;
            // Text fields are only seeded here; because their setters raise no event, a later
            // assignment is not pushed to bound controls.
            NameStation = StringTable.jl(1752744939);
            MaxPaket = StringTable.jl(1752744955);
            TimeOut = StringTable.jl(1752744846);
            Repeat = StringTable.jl(1752813119);
            this.Host.FillVersionList(protocolBox);
            IPPort = StringTable.jl(1752744832);
            COM = StringTable.jl(1752744869);
            this.Host.FillSpeedList(portBox);
            Address1 = StringTable.jl(1752807475);
            Address2 = StringTable.jl(1752807475);
            this.Host.FillModeList(addressBox);
            Encryption = false;
            TypeChanel = 1;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int Protocol
        {
            get { return protocol; }
            set
            {
                protocol = value;
                // The property name comes from the string table, so it has to match the binding
                // path in the markup, or the view ignores the change.
                RaisePropertyChanged(StringTable.jl(1752819798));
            }
        }

        public int Speed
        {
            get { return speed; }
            set
            {
                speed = value;
                RaisePropertyChanged(StringTable.jl(1752819778));
            }
        }

        public int TypeChanel
        {
            get { return typeChanel; }
            set
            {
                typeChanel = value;
                RaisePropertyChanged(StringTable.jl(1752744888));
            }
        }

        public bool Encryption
        {
            get { return encryption; }
            set
            {
                encryption = value;
                RaisePropertyChanged(StringTable.jl(1752759369));
            }
        }

        public bool EnableRow
        {
            get { return enableRow; }
            set
            {
                enableRow = value;
                RaisePropertyChanged(StringTable.jl(1752759386));
            }
        }

        public string NameStation { get; set; }

        public string MaxPaket { get; set; }

        public string TimeOut { get; set; }

        public string Repeat { get; set; }

        public string IPPort { get; set; }

        public string COM { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Command { get; set; }

        public string Period { get; set; }

        public string Time { get; set; }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check means that a handler removed
            // on another thread between the check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void OnGridMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                return;
            }
        }
    }
}
