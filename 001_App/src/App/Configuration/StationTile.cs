/*
 * A tile control that shows one station's data and binds to itself. It forwards button clicks to
 * the CommunicationWindow and MainWindow passed in, and builds tooltips on demand when the mouse
 * enters an icon or label. Only CurrentTime, cestaDB and nazevStanice raise PropertyChanged. A
 * middle-button press toggles the details button.
 */
#pragma warning disable 1591

namespace App.Configuration
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    
    
    public sealed partial class StationTile : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged {
        
        internal MainWindow Service;
        
        internal CommunicationWindow Actions;
        
        private string currentTime;
        
        private string databasePath;
        
        private string stationName;
        
        public StationTile(MainWindow service, CommunicationWindow actions) {
            this.InitializeComponent();
            // Setting DataContext to the tile itself lets the markup bind directly to the tile's
            // own properties.
            this.DataContext = this;
            Service = service;
            Actions = actions;
            // The icon starts as an empty BitmapImage rather than null.
            IkonaObrazek = new BitmapImage();
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Auto-properties raise no change notification, so bindings do not pick up values assigned
        /// after the binding has read them.
        /// </summary>
        public string stanice_CS { get; set; }
        
        public int Nastenka_ID { get; set; }
        
        public System.Windows.Media.Imaging.BitmapImage IkonaObrazek { get; set; }
        
        public string Time { get; set; }
        
        public string Name_station { get; set; }
        
        public string Serial_number { get; set; }
        
        public string Type_device { get; set; }
        
        public string PocetAkci { get; set; }
        
        public string PosledniCommand { get; set; }
        
        public string PosledniChyba { get; set; }
        
        public string ProcentaFW { get; set; }
        
        public string CurrentTime {
            get {
                return currentTime;
            }
            set {
                currentTime = value;
                // The name comes from TextLookup.jj, and a WPF binding refreshes only if it equals
                // the bound property's name.
                NotifyPropertyChanged(TextLookup.jj(-103247080));
            }
        }
        
        public string cestaDB {
            get {
                return databasePath;
            }
            set {
                databasePath = value;
                NotifyPropertyChanged(TextLookup.jj(-103247086));
            }
        }
        
        public string nazevStanice {
            get {
                return stationName;
            }
            set {
                stationName = value;
                NotifyPropertyChanged(TextLookup.jj(-103247008));
            }
        }
        
        protected void NotifyPropertyChanged(string propertyName) {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber detaches in between.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// One handler serves three buttons and picks the action by comparing the sender.
        /// </summary>
        private void OnButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            if (sender == PrevButton) {
                Actions.OpenStoredPage(this);
            }
            if (sender == NextButton) {
                Actions.OpenPageEditor(this);
            }
            if (sender == CopySerialButton) {
                Service.OpenLatestFile(Serial_number);
            }
        }
        
        /// <summary>
        /// The tooltip is rebuilt on each mouse enter, so it reflects the tile's current state.
        /// </summary>
        private void OnIconMouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            ((System.Windows.Controls.Image)sender).ToolTip = Actions.BuildValuePanel(this);
        }
        
        private void OnCommandLabelMouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            ((System.Windows.Controls.Label)sender).ToolTip = Service.CreateErrorBanner(PosledniCommand);
        }
        
        /// <summary>
        /// Both the command label and the error label get their tooltip from CreateErrorBanner,
        /// each with its own text.
        /// </summary>
        private void OnErrorLabelMouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            ((System.Windows.Controls.Label)sender).ToolTip = Service.CreateErrorBanner(PosledniChyba);
        }
        
        private void OnGridMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // This checks the live middle-button state rather than the button that raised the
            // event.
            if (System.Windows.Input.Mouse.MiddleButton == System.Windows.Input.MouseButtonState.Pressed) {
                if (DetailsButton.Visibility == System.Windows.Visibility.Visible) {
                    DetailsButton.Visibility = System.Windows.Visibility.Collapsed;
                }
                else {
                    DetailsButton.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
    }
}

#pragma warning restore 1591
