using System.Windows;
using System.Windows.Controls;

namespace App
{
    // Exists nowhere in this program under any name: its plainest working form, read off its only
    // caller (the gas page's calorific value button takes Output.HeatingValue as the new text and
    // converts it to the stored unit, as GasDensityWindow does for the density beside it).
    public sealed class NumberInputDialog : Window
    {
        public sealed class NumberResult
        {
            public string HeatingValue;
        }

        public NumberResult Output = new NumberResult();

        private readonly TextBox valueBox = new TextBox();

        public NumberInputDialog(string value, ParameterWindow paramWindow, MainWindow owner)
        {
            valueBox.Text = value;
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(valueBox);
            panel.Children.Add(okButton);
            Content = panel;
            owner.ConfigureWindow(this);
        }

        /// <summary>
        /// A text that is no number leaves the dialog open.
        /// </summary>
        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            double number;
            if (!double.TryParse(valueBox.Text, out number))
                return;
            Output.HeatingValue = valueBox.Text;
            DialogResult = true;
        }
    }
}
