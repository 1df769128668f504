/*
 * A WPF user control that edits one station's communication settings and acts as its own binding
 * source. The constructor points DataContext at itself, hands the main window to the Panel
 * element, seeds default values and has the main window fill three combo boxes. Protocol, Speed,
 * TypeChanel, Encryption and EnableRow raise PropertyChanged on every set so bound controls
 * refresh. The string settings are plain auto-properties, so later changes made to them from code
 * are not announced to the view.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Configuration
{
    public sealed partial class StationControl : UserControl, INotifyPropertyChanged
    {
        internal MainWindow Binder;
        internal CommunicationWindow Config;
        private int protocol;
        private int speed;
        private int typeChanel;
        private bool enableRow;
        private bool encryption;
        public StationControl(MainWindow binder, CommunicationWindow config)
        {
            this.InitializeComponent();
            // Bindings declared in the markup resolve against this control's own properties, so
            // DataContext must be set before any of them are read.
            this.DataContext = this;
            this.Binder = binder;
            // Gives the Panel element the same main window reference that this control keeps in
            // Binder.
            this.Panel.host = binder;
            this.Config = config;
            this.EnableRow = true;
            // The string defaults below raise no notification, so they are set here in the
            // constructor rather than changed later.
            this.NameStation = "MAIN";
            this.MaxPaket = "4096";
            this.TimeOut = "100";
            this.Repeat = "2";
            // The main window supplies the item lists, so PortBox, SpeedBox and ChannelBox get the
            // choices that the main window's Fill methods produce.
            this.Binder.FillParityList(this.PortBox);
            this.IPPort = "502";
            this.COM = "COM";
            this.Binder.FillSpeedList(this.SpeedBox);
            this.Address1 = "ADDRESS";
            this.Address2 = "ADDRESS";
            this.Binder.FillProtocolList(this.ChannelBox);
            this.Encryption = false;
            this.TypeChanel = 1;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public int Protocol
        {
            get
            {
                return this.protocol;
            }
            set
            {
                this.protocol = value;
                this.RaisePropertyChanged("Protocol");
            }
        }
        public int Speed
        {
            get
            {
                return this.speed;
            }
            set
            {
                this.speed = value;
                this.RaisePropertyChanged("Speed");
            }
        }
        public int TypeChanel
        {
            get
            {
                return this.typeChanel;
            }
            set
            {
                this.typeChanel = value;
                this.RaisePropertyChanged("TypeChanel");
            }
        }
        public bool Encryption
        {
            get
            {
                return this.encryption;
            }
            set
            {
                this.encryption = value;
                this.RaisePropertyChanged("Encryption");
            }
        }
        public bool EnableRow
        {
            get
            {
                return this.enableRow;
            }
            set
            {
                this.enableRow = value;
                this.RaisePropertyChanged("EnableRow");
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
        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChangedEventHandler;
            if ((propertyChangedEventHandler = this.PropertyChanged) != null)
            {
                propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private void OnGridMouseDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
