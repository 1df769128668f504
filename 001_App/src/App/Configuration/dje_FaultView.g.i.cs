namespace App.Configuration {
    
    
    public sealed class NotificationWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        private MainWindow mainWindow;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox messageTextBox;
        
        private bool contentLoaded;
        
        public NotificationWindow(MainWindow mainWindow) {
            this.InitializeComponent();
            this.Left = 0d;
            this.Top = 200d;
            this.mainWindow = mainWindow;
            this.messageTextBox.Text = ResourceStrings.jj(-103242905);
        }
        
        public void OnNoOpExecuted(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e) {
        }
        
        public void OnCloseExecuted(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e) {
            this.Close();
        }
        
        private void OnWindowClosed(object sender, global::System.EventArgs e) {
            this.mainWindow.NotificationPanel = null;
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (contentLoaded) {
                return;
            }
            contentLoaded = true;
            System.Uri resourceLocator;
            resourceLocator = new System.Uri(ResourceStrings.jj(-103243608), System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocator);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            ((NotificationWindow)(target)).Closed += new global::System.EventHandler(this.OnWindowClosed);
            return;
            case 2:
            ((global::System.Windows.Input.CommandBinding)(target)).Executed += new global::System.Windows.Input.ExecutedRoutedEventHandler(this.OnNoOpExecuted);
            return;
            case 3:
            ((global::System.Windows.Input.CommandBinding)(target)).Executed += new global::System.Windows.Input.ExecutedRoutedEventHandler(this.OnCloseExecuted);
            return;
            case 4:
            this.messageTextBox = ((global::System.Windows.Controls.TextBox)(target));
            return;
            }
            this.contentLoaded = true;
        }
    }
}
