using System.Windows;

namespace App.Resources
{
    // Exists nowhere under this program: the part of the GridApplication's MessageDialog that
    // this program calls (message with OK; kind 1 is an error, 0 an information).
    public sealed partial class MessageDialog : Window
    {
        public MessageDialog(MainWindow sender, string message, int kind)
        {
            InitializeComponent();
            if (kind == 1)
                Title = CommonCore.Properties.Resources.sChyba;
            else
                Title = CommonCore.Properties.Resources.sInfo;
            MessageText.Text = message;
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
