/*
 * Backs a station tile whose XAML bindings read its own properties, because the constructor makes
 * the control its own DataContext. Button clicks and mouse-overs hand the control or one of its
 * values to the two window objects passed in at construction, and those objects do the actual
 * work. Only cas, cestaDB and nazevStanice raise PropertyChanged when set. A middle-button press
 * anywhere on the grid shows or hides ExtraButton.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace App
{public sealed partial class StationPanel : UserControl, INotifyPropertyChanged
    {
        public StationPanel(MainWindow source, MainWindow2 actions)
        {
            this.InitializeComponent();
            // Pointing DataContext at the control itself makes bindings such as {Binding
            // PosledniChyba} resolve against these properties.
            this.DataContext = this;
            this.StationSource = source;
            this.Actions = actions;
            // The image binding gets an empty bitmap rather than null until a caller assigns a
            // real icon.
            this.IkonaObrazek = new BitmapImage();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// These auto-properties raise no change notification, so a bound element shows the value
        /// present when its binding reads it.
        /// </summary>
        public int Nastenka_ID { get; set; }
        public string stanice_CS { get; set; }
        public BitmapImage IkonaObrazek { get; set; }
        public string Time { get; set; }
        public string Name_station { get; set; }
        public string Serial_number { get; set; }
        public string Type_device { get; set; }
        public string PocetAkci { get; set; }
        public string PosledniCommand { get; set; }
        public string PosledniChyba { get; set; }
        public string ProcentaFW { get; set; }
        public string cas
        {
            get
            {
                return this.casValue;
            }
            set
            {
                // The value is stored before the event is raised, so handlers that read the
                // property back see the new value.
                this.casValue = value;
                this.RaisePropertyChanged("cas");
            }
        }
        public string cestaDB
        {
            get
            {
                return this.cestaDBValue;
            }
            set
            {
                this.cestaDBValue = value;
                this.RaisePropertyChanged("cestaDB");
            }
        }
        public string nazevStanice
        {
            get
            {
                return this.nazevStaniceValue;
            }
            set
            {
                this.nazevStaniceValue = value;
                this.RaisePropertyChanged("nazevStanice");
            }
        }
        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves several buttons and picks the action by comparing the sender with
            // each named button.
            if (sender == FirstActionButton)
            {
                this.Actions.OpenRecordDialog(this);
            }
            if (sender == SecondActionButton)
            {
                this.Actions.OpenRecordEditor(this);
            }
            if (sender == SerialButton)
            {
                this.StationSource.OpenNewestFile(this.Serial_number);
            }
        }
        /// <summary>
        /// The tooltip is rebuilt on every mouse entry, so it always reflects the tile's current
        /// state.
        /// </summary>
        private void Image_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Image)sender).ToolTip = this.Actions.BuildDataPanel(this);
        }
        private void ErrorLabel_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Label)sender).ToolTip = this.StationSource.CreateWarningPanel(this.PosledniChyba);
        }
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // MouseDown fires for every button, so the middle button's current state is checked
            // before toggling.
            if (Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                if (this.ExtraButton.Visibility == Visibility.Visible)
                {
                    // Hidden keeps the button's layout space, so the tile does not reflow when it
                    // is toggled.
                    this.ExtraButton.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.ExtraButton.Visibility = Visibility.Visible;
                }
            }
        }
        private void CommandLabel_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Label)sender).ToolTip = this.StationSource.CreateWarningPanel(this.PosledniCommand);
        }
        /// <summary>
        /// Both references are set once in the constructor and used by every handler.
        /// </summary>
        internal MainWindow StationSource;
        internal MainWindow2 Actions;
        private string casValue;
        private string cestaDBValue;
        private string nazevStaniceValue;
    }
}
