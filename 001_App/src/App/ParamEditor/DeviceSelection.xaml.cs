/*
 * A user control showing one device's status, with itself as DataContext so that its XAML binds
 * straight to these properties. Only cas, cestaDB and nazevStanice raise PropertyChanged. The
 * other properties are plain backing-field accessors that don't notify bindings when set. Button
 * clicks and mouse hovers are handed to the MainWindow and StationWindow given to the constructor,
 * which open dialogs and files and build tooltips from this control's values.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;


namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for DeviceSelection.xaml
    /// </summary>
    public sealed partial class DeviceSelection : UserControl, INotifyPropertyChanged
    {
        private string sCas, sCestaDB, sNazevStanice;
        private string sTime, sName_Stat, sSerial_Number, sType_device, sProcAkt, sLastCommand, sLastEr, sFWproc, sStaniceCS;
        private int iNastenka_ID = 0;
        public event PropertyChangedEventHandler PropertyChanged;

        internal MainWindow mainWindow;
        internal StationWindow stationWindow;
        public DeviceSelection(MainWindow mainWindow, StationWindow stationWindow)
        {
            InitializeComponent();
            // Making the control its own DataContext lets the XAML bindings resolve against the
            // properties declared below.
            DataContext = this;
            this.mainWindow = mainWindow;
            this.stationWindow = stationWindow;
            // The icon starts as an empty BitmapImage rather than null. It is an auto-property
            // with no notification, so replacing it after binding does not update the view.
            IkonaObrazek = new BitmapImage();
        }

        public string cas
        {
            get { return sCas; }
            set { sCas = value; OnPropertyChanged("cas"); }
        }
        public string cestaDB
        {
            get { return sCestaDB; }
            set { sCestaDB = value; OnPropertyChanged("cestaDB"); }
        }
        public string nazevStanice
        {
            get { return sNazevStanice; }
            set { sNazevStanice = value; OnPropertyChanged("nazevStanice"); }
        }
        public string stanice_CS
        {
            get { return sStaniceCS; }
            set { sStaniceCS = value; }
        }
        public int Nastenka_ID
        {
            get { return iNastenka_ID; }
            set { iNastenka_ID = value; }
        }
        /// <summary>
        /// Copies the delegate into a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public BitmapImage IkonaObrazek { get; set; }


        public string Time
        {
            get { return sTime; }
            set { sTime = value; }
        }
        public string Name_station
        {
            get { return sName_Stat; }
            set { sName_Stat = value; }
        }
        public string Serial_number
        {
            get { return sSerial_Number; }
            set { sSerial_Number = value; }
        }
        public string Type_device
        {
            get { return sType_device; }
            set { sType_device = value; }
        }
        public string PocetAkci
        {
            get { return sProcAkt; }
            set { sProcAkt = value; }
        }
        public string PosledniCommand
        {
            get { return sLastCommand; }
            set { sLastCommand = value; }
        }
        public string PosledniChyba
        {
            get { return sLastEr; }
            set { sLastEr = value; }
        }
        public string ProcentaFW
        {
            get { return sFWproc; }
            set { sFWproc = value; }
        }

        /// <summary>
        /// One handler serves three buttons, which it tells apart by reference comparison with the
        /// named elements. Any other sender does nothing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (sender==Video)
            {
                stationWindow.OpenDataDialog(this);
            }
            if (sender==Config)
            {
                stationWindow.OpenSettingsDialog(this);
            }
            if (sender == Vypis)
            {
                mainWindow.OpenLatestFile(Serial_number);
            }
        }

        /// <summary>
        /// Builds a fresh tooltip on every hover, so it reflects the current values. The sender
        /// must be an Image or the cast fails.
        /// </summary>
        void IkonaObrazek_MouseEnter(object sender, MouseEventArgs e)
        {
            object sndr = sender;
            Image targetImage = (Image)sndr;
            targetImage.ToolTip = stationWindow.CreateDataPanel(this);
        }

        /// <summary>
        /// Builds the error tooltip from the current PosledniChyba text on each hover. The sender
        /// must be a Label.
        /// </summary>
        private void PosledniChyba_MouseEnter(object sender, MouseEventArgs e)
        {
            object sndr = sender;
            Label targetLabel = (Label)sndr;
            targetLabel.ToolTip = mainWindow.BuildErrorPanel(PosledniChyba);
        }

        /// <summary>
        /// Only the middle button toggles the editace panel. Collapsed, unlike Hidden, also frees
        /// its space in the layout.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                if (editace.Visibility==Visibility.Visible)
                {
                    editace.Visibility=Visibility.Collapsed;
                }
                else
                {
                    editace.Visibility=Visibility.Visible;
                }
            }

        }

    }
}
