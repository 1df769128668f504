/*
 * Shows a station's step count, step total, file path and action, bound to the control itself
 * because DataContext is set to it. Each of those four setters stores the value and raises
 * PropertyChanged with a name from PropertyNames, which the bindings use to refresh. The button
 * opens the file at stationPathDT in a modal frmCopyDevice given the host window, or reports on
 * the host's status bar that the file is missing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace App.Resources
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public sealed partial class UserControl1 : UserControl, INotifyPropertyChanged
    {
        private uint m_Step;
        private uint m_Total;
        private string m_FilePath;
        private string m_Action;
        /// <summary>
        /// Main window passed in by the constructor and handed on to frmCopyDevice and to status
        /// messages.
        /// </summary>
        internal MainWindow hostController;

        public UserControl1(MainWindow core)
        {
            InitializeComponent();
            DataContext = this;
            hostController = core;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private string m_StationVC;
        public string stationVC
        {
            get {
                return m_StationVC;
            }
            set {
                m_StationVC = value;
            }
        }

        public uint stationStep
        {
            get { return m_Step; }
            set
            {
                m_Step = value;
                RaisePropertyChanged(PropertyNames.Step);
            }
        }
        public uint stationStepTotal
        {
            get { return m_Total; }
            set
            {
                m_Total = value;
                RaisePropertyChanged(PropertyNames.stepTotal);
            }
        }
        public string stationPathDT
        {
            get { return m_FilePath; }
            set
            {
                m_FilePath = value;
                RaisePropertyChanged(PropertyNames.FilePath);
            }
        }
        public string stationAction
        {
            get { return m_Action; }
            set
            {
                m_Action = value;
                RaisePropertyChanged(PropertyNames.Action);
            }
        }
        protected void RaisePropertyChanged(string propertyName)
        {
            // With no handler attached the event is null, so raising is skipped.
            if (null != this.PropertyChanged)
            {
                PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A path that is null, empty or names no existing file takes the else branch, since
            // File.Exists returns false for all of those.
            if (System.IO.File.Exists(stationPathDT))
            {
                frmCopyDevice log = new frmCopyDevice(hostController, stationPathDT);
                log.closeOnSave = true;
                log.ShowDialog();
            }
            else
            {
                hostController.ShowStatusMessage("Žurnal trenutnih upisa ne postoji");
            }

        }

        // The names of the properties that the view binds to.
        private static class PropertyNames
        {
            /// <summary>
            /// Each value must equal its property's name exactly, or bound views will not see the
            /// change.
            /// </summary>
            public const string Step = "stationStep";
            public const string stepTotal = "stationStepTotal";
            public const string FilePath = "stationPathDT";
            public const string Action = "stationAction";
        }
    }
}
