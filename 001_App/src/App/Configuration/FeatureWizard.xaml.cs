/*
 * Shows a window with one numbered check box for each value of the WIZZARD enum and keeps their
 * checked states in an XML file under the main window's config folder. The constructor builds the
 * boxes first, then either loads the saved states or, when the file is absent, checks every box
 * and writes the file. After that, every check or uncheck rewrites the whole file. Boxes start
 * unchecked, so setting a box to true while loading or resetting also fires an intermediate save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Xml.Linq;
using System.IO;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for FeatureWizard.xaml
    /// </summary>
    public sealed partial class FeatureWizard : Window
    {
        private MainWindow mainWindow;
        /// <summary>
        /// Maps each page to its check box. It is filled once by CreateCheckBoxes, and every later
        /// method reads it.
        /// </summary>
        internal Dictionary<ViewModes.WIZZARD, CheckBox> checkBoxes;
        internal string settingsPath = String.Empty;

        public FeatureWizard(MainWindow owner)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen; ;
            mainWindow = owner;
            // Must be set before any call to LoadSettings or SaveSettings, because both read and
            // write this path.
            settingsPath = mainWindow.ConfigFolder + ResourceStrings.jj(-103275920);
            // Runs before loading or resetting, since both walk the dictionary this call fills.
            CreateCheckBoxes();
            bool exists = (File.Exists(settingsPath));
            if (exists)
                LoadSettings();
            else
                ResetToDefaults();
        }

        internal void ResetToDefaults()
        {
            CheckAll();
            SaveSettings();
        }

        public void OnHelpExecuted(Object sender, ExecutedRoutedEventArgs e)
        {
            
        }

        public void OnCancelExecuted(Object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void CreateCheckBoxes()
        {
            // Hidden boxes are still stored here, so they are still saved and loaded.
            checkBoxes = new Dictionary<ViewModes.WIZZARD, CheckBox>();
            int number = 1;
            foreach (ViewModes.WIZZARD page in Enum.GetValues(typeof(ViewModes.WIZZARD)).Cast<ViewModes.WIZZARD>())
            {
                CheckBox checkBox = new CheckBox() { Content = String.Format(ResourceStrings.jj(-103250262), number, mainWindow.GetPageTitle(page)), Name = page.ToString(),Margin = new Thickness(5,5,5,5),FontSize =18,FontWeight = FontWeights.Bold };
                // Disabled boxes can't be toggled by the user, but code such as CheckAll or
                // LoadSettings can still set them.
                bool isMandatory = ((new[] { ViewModes.WIZZARD.Viteje, ViewModes.WIZZARD.Pripojeni_k_zarizeni, ViewModes.WIZZARD.DateTimeSettings, ViewModes.WIZZARD.UlozitObjemy, ViewModes.WIZZARD.Diagnostika}).Contains(page));
                if (isMandatory)
                    checkBox.IsEnabled = false;
                bool isOem = !(mainWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.None);
                if (isOem)
                {
                    // Collapsing a box and decrementing the counter keeps the visible numbering
                    // gapless. If the third page is hidden, the counter goes from 3 to 2 and back
                    // to 3, so the next visible box is numbered 3.
                    bool isHidden = (new[] { ViewModes.WIZZARD.DateTimeSourceCheck, ViewModes.WIZZARD.DateTimeConfirm }).Contains(page);
                    if (isHidden)
                    {
                        number--;
                        checkBox.Visibility = Visibility.Collapsed;
                    }
                }
                checkBox.Checked += OnCheckChanged;
                checkBox.Unchecked += OnCheckChanged;
                checkBoxes[page] = checkBox;
                optionsPanel.Children.Add(checkBox);
                number++;
            }
        }

        private void SaveSettings()
        {
            // Writes one child element per dictionary entry, holding the page name and its state,
            // and an indeterminate (null) state is written as false.
            XElement root = new XElement(ResourceStrings.jj(-103250245), from entry in checkBoxes
                             select new XElement(ResourceStrings.jj(-103251633), new XAttribute(ResourceStrings.jj(-103270244), entry.Key.ToString()), new XAttribute(ResourceStrings.jj(-103251620), entry.Value.IsChecked ?? default(bool))));
            root.Save(settingsPath);
        }

        private void LoadSettings()
        {
            try
            {
                XElement root = XElement.Load(settingsPath);
                foreach (KeyValuePair<ViewModes.WIZZARD, CheckBox> entry in checkBoxes)
                {
                    // Entries are matched by the enum name, so a page missing from the file keeps
                    // its current state, which is unchecked unless set earlier.
                    XElement item = root.Elements(ResourceStrings.jj(-103251633)).FirstOrDefault(element => (string)element.Attribute(ResourceStrings.jj(-103270244)) == entry.Key.ToString());
                    bool found = item != null;
                    if (found)
                        entry.Value.IsChecked = bool.Parse((string)item.Attribute(ResourceStrings.jj(-103251620)) ?? ResourceStrings.jj(-103250296));
                }
            }
            catch (Exception)
            {
                // Any failure, such as malformed XML or a value bool.Parse rejects, replaces the
                // stored file with all boxes checked.
                ResetToDefaults();
                return;
            }
        }

        private void CheckAll()
        {
            CheckBox current = default(CheckBox);
            foreach (CheckBox checkBox in checkBoxes.Values)
            {
                current = checkBox;
                current.IsChecked = true;
            }
        }

        private void OnCheckChanged(object sender, RoutedEventArgs e)
        {
            // Saves the full set on every single change rather than once when the dialog closes.
            SaveSettings();
        }

        private void OnAuxiliaryClick(object sender, RoutedEventArgs e)
        {

        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // Settings are already on disk from each change, so OK only reports a true dialog
            // result to the caller.
            DialogResult = true;
            Close();
        }

        internal ViewModes.WIZZARD[] GetSelectedOptions()
        {
            return (from entry in checkBoxes
                    where entry.Value.IsChecked != true
                    select entry.Key).ToArray();
        }
    }
}
