/*
 * Displays a station's progress as a WPF user control bound to itself. Setting the step, step
 * total, file path or action stores the value and raises PropertyChanged so bindings refresh,
 * while the VC value is stored without notification. A routed-event handler opens the file named
 * by the path in a modal ArchiveWindow when it exists, and otherwise asks the host window to log a
 * message.
 */
namespace App.Configuration
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    
    
    /// <summary>
    /// StationPanel
    /// </summary>
    public sealed partial class StationPanel : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged {
        
        private uint _stationStep;
        
        private uint _stationStepTotal;
        
        private string _stationPathDT;
        
        private string _stationAction;
        
        /// <summary>
        /// Owning window passed in by the constructor, and null when the parameterless constructor
        /// is used. ShowFile hands it to ArchiveWindow and uses it for logging.
        /// </summary>
        internal MainWindow host;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _stationVin;
        
        /// <summary>
        /// StationPanel 构造函数
        /// </summary>  
        /// <summary>
        /// The form StationControl's view creates; the control hands it its host.
        /// </summary>
        public StationPanel() : this(null) {
        }

        public StationPanel(MainWindow host) {
            this.InitializeComponent();
            // Bindings in the control's markup resolve against this instance, so the notifying
            // setters below are what keep the display current.
            this.DataContext = this;
            this.host = host;
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Unlike the other properties, setting this raises no change notification, so bound views
        /// do not see later updates.
        /// </summary>
        public string stationVC {
            get {
                return _stationVin;
            }
            set {
                _stationVin = value;
            }
        }
        
        public uint stationStep {
            get {
                return _stationStep;
            }
            set {
                _stationStep = value;
                RaisePropertyChanged(ResourceStrings.jj(-103243246));
            }
        }
        
        public uint stationStepTotal {
            get {
                return _stationStepTotal;
            }
            set {
                _stationStepTotal = value;
                RaisePropertyChanged(ResourceStrings.jj(-103243164));
            }
        }
        
        public string stationPathDT {
            get {
                return _stationPathDT;
            }
            set {
                _stationPathDT = value;
                RaisePropertyChanged(ResourceStrings.jj(-103243187));
            }
        }
        
        public string stationAction {
            get {
                return _stationAction;
            }
            set {
                _stationAction = value;
                RaisePropertyChanged(ResourceStrings.jj(-103243183));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate first means a subscriber that detaches between the null check
            // and the call cannot make the invocation hit null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if ((handler == null)) {
                return;
            }
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
        
        private void ShowFile(object sender, System.Windows.RoutedEventArgs e) {
            // Checked on each call. A null or empty path makes File.Exists return false, which
            // takes the log branch.
            bool fileExists = File.Exists(this.stationPathDT);
            if (fileExists) {
                ArchiveWindow nk = new ArchiveWindow(this.host, this.stationPathDT);
                nk.isStopped = true;
                // ShowDialog blocks until the archive window closes.
                nk.ShowDialog();
            }
            else {
                this.host.ShowLogMessage(ResourceStrings.jj(-103242843));
            }
        }
    }
}
