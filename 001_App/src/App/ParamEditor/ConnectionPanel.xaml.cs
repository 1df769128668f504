/*
 * A WPF user control that binds to itself and holds the settings of one connection as properties.
 * The constructor stores two MainWindow references, loads starting texts through StringLookup and
 * asks the controller to fill three combo boxes. The int and bool properties raise PropertyChanged
 * through OnPropertyChanged on every set, so bound controls refresh. The string properties are
 * plain auto-properties and raise nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.ParamEditor {
    public sealed partial class ConnectionPanel : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged {
        
        internal MainWindow Controller;
        
        internal MainWindow Channel;
        
        public ConnectionPanel(MainWindow controller, MainWindow mainWindow) {
            this.InitializeComponent();
            // DataContext is this control itself, so bindings in the XAML resolve against the
            // properties declared below.
            this.DataContext = this;
            Controller = controller;
            Channel = mainWindow;
            EnableRow = true;
            NameStation = StringLookup.Get(-787183167);
            MaxPaket = StringLookup.Get(-787183183);
            TimeOut = StringLookup.Get(-787183170);
            Repeat = StringLookup.Get(-787206545);
            // The controller fills each combo box; the panel keeps no list of its own.
            Controller.FillSerialNumberList(ProtocolComboBox);
            IPPort = StringLookup.Get(-787183196);
            COM = StringLookup.Get(-787183225);
            Controller.FillStopBitsList(PortComboBox);
            Address1 = StringLookup.Get(-787194218);
            Address2 = StringLookup.Get(-787194218);
            Controller.FillProtocolList(SpeedComboBox);
            // These go through the notifying setters after DataContext is set, so bindings already
            // attached see the starting values.
            Encryption = false;
            TypeChanel = 1;
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Backing field for Protocol; each int and bool field here backs one notifying property.
        /// </summary>
        private int protocol;
        
        private int speed;
        
        private int typeChanel;
        
        private bool enableRow;
        
        private bool encryption;
        
        public int Protocol {
            get {
                return this.protocol;
            }
            set {
                this.protocol = value;
                // Each setter raises PropertyChanged even when the new value equals the old one,
                // with the property name taken from StringLookup.
                this.OnPropertyChanged(StringLookup.Get(-787214805));
            }
        }
        
        public int Speed {
            get {
                return this.speed;
            }
            set {
                this.speed = value;
                this.OnPropertyChanged(StringLookup.Get(-787214785));
            }
        }
        
        public int TypeChanel {
            get {
                return this.typeChanel;
            }
            set {
                this.typeChanel = value;
                this.OnPropertyChanged(StringLookup.Get(-787183220));
            }
        }
        
        public bool Encryption {
            get {
                return this.encryption;
            }
            set {
                this.encryption = value;
                this.OnPropertyChanged(StringLookup.Get(-787183517));
            }
        }
        
        public bool EnableRow {
            get {
                return this.enableRow;
            }
            set {
                this.enableRow = value;
                this.OnPropertyChanged(StringLookup.Get(-787183534));
            }
        }
        
        /// <summary>
        /// Unlike the properties above, these auto-properties raise no PropertyChanged, so a later
        /// assignment from code does not update a bound control.
        /// </summary>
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
        
        protected void OnPropertyChanged(string propertyName) {
            // Copying the delegate to a local makes the null test and the call use the same
            // handler list, even if a subscriber detaches between them. With no subscribers
            // nothing happens.
            global::System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler == null)) {
                return;
            }
            handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        private void OnGridMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
    }
}
