/*
 * Converts a density value between its standard and normal forms using a factor pair chosen in the
 * combo box. Each combo item's Tag holds {HustotaVzduchu[i], PrepocetHustotyPlynu[i]}. The two
 * arrow buttons convert one box into the other, and TextBox_TextChanged decides whether OK is
 * enabled. OK stores the standard box's text in Result and closes the dialog with DialogResult set
 * to true.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Telves.Comms.Core.DataFabric.PARAM;


namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for DensityConversionWindow.xaml
    /// </summary>
    public partial class DensityConversionWindow : Window
    {
        private ParameterEditorWindow editorWindow;
        private TreeStructure setup;
        private MainWindow mainWindow;

        public ConversionResult Result = new ConversionResult();

        /// <summary>
        /// t must parse as a float in the current culture, or float.Parse throws. The loop runs to
        /// the length of HustotaVzduchu, so TxtPrepocetHustoty and PrepocetHustotyPlynu need at
        /// least as many entries.
        /// </summary>
        public DensityConversionWindow(string t, ParameterEditorWindow h, MainWindow n)
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            editorWindow = h;
            mainWindow = n;

            setup = editorWindow.Tree;

            unitInfoLabel.Content = "Hustota, " + Telves.Comms.Core.ResourceString.GetJednotky(setup.SystemData.TypHutnotaDefaultJednotka) + ", ";

            for (int i = 0; i < Telves.Comms.Core.Constants.HustotaVzduchu.Length; i++)
            {
                ComboBoxItem o = new ComboBoxItem();
                o.Content = Telves.Comms.Core.ResourceString.GetString(Telves.Comms.Core.Constants.TxtPrepocetHustoty[i]);
                o.Tag = new[] { Telves.Comms.Core.Constants.HustotaVzduchu[i], Telves.Comms.Core.Constants.PrepocetHustotyPlynu[i] };
                conversionCombo.Items.Add(o);
            }
            conversionCombo.SelectedIndex = 0;
            // The initial normal value is t × Tag[0] / Tag[1]. For example, t = 1 with Tag {2,
            // 0.5} gives 4.0000.
            normalTextBox.Text = string.Format("{0:F4}", (float.Parse(t) * (((double[])((ComboBoxItem)conversionCombo.SelectedItem).Tag)[0]) / (((double[])((ComboBoxItem)conversionCombo.SelectedItem).Tag)[1])));

            // The standard box shows t itself with four decimals, so 1 appears with four zero
            // decimals.
            standardTextBox.Text = string.Format("{0:F4}", float.Parse(t));
        }

        public void HandleCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void OnCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void OnButtonClick(object t, RoutedEventArgs n)
        {
            // OK does not parse again; whether it is enabled is decided only in
            // TextBox_TextChanged.
            if (t == okButton)
            {
                Result.ResultText = string.Format("{0:F4}", standardTextBox.Text);
                this.DialogResult = true;

            }

            if (t == toStandardButton)
            {
                // Both boxes must be non-empty, and the conversion runs only when
                // ParseField reports HasError as false. It computes normal × Tag[1] / Tag[0], so
                // with Tag {2, 0.5} a normal value of 4 gives 1.0000.
                if (standardTextBox.Text != string.Empty && normalTextBox.Text != string.Empty)
                {
                    if (!mainWindow.ParseField(normalTextBox, ViewModes.FieldKind.Decimal).HasError)
                        standardTextBox.Text = string.Format("{0:F4}", (((float)mainWindow.ParseField(normalTextBox, ViewModes.FieldKind.Decimal).Value) * (((double[])((ComboBoxItem)conversionCombo.SelectedItem).Tag)[1])) / (((double[])((ComboBoxItem)conversionCombo.SelectedItem).Tag)[0]));
                }
            }

            // This is the inverse of the standard conversion: standard ÷ Tag[1] × Tag[0]. With Tag
            // {2, 0.5}, a standard value of 1 gives 4.0000, which matches the constructor.
            if (t == toNormalButton)
            {
                if (standardTextBox.Text != string.Empty && normalTextBox.Text != string.Empty)
                {
                    if (!mainWindow.ParseField(standardTextBox, ViewModes.FieldKind.Decimal).HasError)
                        normalTextBox.Text = string.Format("{0:F4}", (((float)mainWindow.ParseField(standardTextBox, ViewModes.FieldKind.Decimal).Value) / (((double[])((ComboBoxItem)conversionCombo.SelectedItem).Tag)[1])) * (((double[])((ComboBoxItem)conversionCombo.SelectedItem).Tag)[0]));
                }
            }

        }

        /// <summary>
        /// Even indices hide the unit label and odd ones show it, so index 1 shows it and index 2
        /// hides it.
        /// </summary>
        private void conversionCombo_SelectionChanged(object t, SelectionChangedEventArgs n)
        {
            if (t == conversionCombo)
            {
                if (conversionCombo.SelectedIndex % 2 == 0 || conversionCombo.SelectedIndex == 0)
                    unitInfoLabel.Visibility = Visibility.Hidden;
                else
                    unitInfoLabel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Any key except Escape opens the drop-down, so the list stays visible while choosing by
        /// keyboard.
        /// </summary>
        private void conversionCombo_PreviewKeyDown(object t, System.Windows.Input.KeyEventArgs n)
        {
            if (n.Key != Key.Escape)
                ((ComboBox)t).IsDropDownOpen = true;
        }

        private void TextBox_TextChanged(object t, System.Windows.Controls.TextChangedEventArgs n)
        {
            // Only typing by the user counts here. Text written by the arrow buttons arrives
            // without focus and leaves OK as it is; an emptied box disables OK, and so does a
            // standard box, the text OK hands on, that holds no number.
            if (((TextBox)t).IsFocused)
            {
                if (((TextBox)t).Text != string.Empty && mainWindow.ParseField(((TextBox)t), ViewModes.FieldKind.Number).HasError == false && mainWindow.ParseField(standardTextBox, ViewModes.FieldKind.Number).HasError == false)
                {
                    okButton.IsEnabled = true;
                }
                else { okButton.IsEnabled = false; }
            }
        }

        /// <summary>
        /// Holds the text OK hands back; ResultText stays null unless OK was pressed.
        /// </summary>
        public sealed class ConversionResult
        {
            public string ResultText;
        }
    }
}
