/*
 * Shows one checkbox per ConfigTables.WIZZARD value and keeps their states in an XML file under
 * the main window's data folder. The constructor builds the boxes, then either restores saved
 * states or checks every box and writes the file. From then on, every check or uncheck rewrites
 * the whole file. GetSelectedWizards reports the values whose boxes are not checked.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Linq.Expressions;
using System.Xml.Linq;

namespace App.Resources
{
    /// <summary>
    /// Interaction logic for SelectionDialog.xaml
    /// </summary>
    public sealed partial class SelectionDialog
    {
        private MainWindow mainwindow;
        
        internal Dictionary<ConfigTables.WIZZARD, CheckBox> checkBoxes;
        internal string settingsPath = string.Empty;

        public SelectionDialog(MainWindow k)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            
            mainwindow = k;
            // The file name comes from ResourceLookup and is appended straight onto DataFolder2
            // with no separator added.
            settingsPath = mainwindow.DataFolder2 + ResourceLookup.jl(1752795524);

            // Loop over the enumerator names
            CreateCheckboxes();

            // Check for the existence of the wizard file
            if (System.IO.File.Exists(settingsPath))
            {
                // Setting IsChecked here fires cb_CheckChanged, so the file is rewritten during
                // the load. The loop still reads the copy already loaded into memory, so those
                // rewrites do not affect which states are restored.
                LoadCheckboxesState();
            }
            else
            {
                DefaultCheckbox();
                // DefaultCheckbox already saves once per box through the Checked events, and this
                // call writes the final state once more.
                SaveCheckboxesState();
            }
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e) { this.Close(); }

        private void ExeCheckWizard(object sender, KeyEventArgs e)
        {
        }

        private void CreateCheckboxes()
        {
            checkBoxes = new Dictionary<ConfigTables.WIZZARD, CheckBox>();
            // Labels are numbered from 1 in enum order, so the third value is shown as "3. "
            // followed by its step text.
            int number = 1;
            foreach (ConfigTables.WIZZARD value in Enum.GetValues(typeof(ConfigTables.WIZZARD)).Cast<ConfigTables.WIZZARD>())
            {
                var cb = new CheckBox
                {
                    Content = string.Format("{0}. {1}", number, mainwindow.GetStepText(value)),
                    Name = value.ToString(),
                    Margin = new Thickness(5),
                    FontSize = 18,
                    FontWeight = FontWeights.Bold
                };
                cb.Checked += new RoutedEventHandler(cb_CheckChanged);
                cb.Unchecked += new RoutedEventHandler(cb_CheckChanged);
                checkBoxes[value] = cb;
                checkBoxPanel.Children.Add(cb);
                number++;
            }
        }

        private void SaveCheckboxesState()
        {
            // The root is an Enabled element holding one Checkbox element per entry. An
            // indeterminate (null) state is written as false.
            var xml = new XElement("Enabled", 
                from kvp in checkBoxes
                select new XElement("Checkbox",
                    new XAttribute("Name", kvp.Key.ToString()),
                    new XAttribute("Checked", kvp.Value.IsChecked ?? false)
                )
            );
            xml.Save(settingsPath);
        }

        private void LoadCheckboxesState()
        {
            if (!System.IO.File.Exists(settingsPath)) return;

            var settings = XElement.Load(settingsPath);

            foreach (var x in checkBoxes)
            {
                // Entries are matched by enum name. A box with no saved entry keeps its initial
                // unchecked state.
                var y = settings.Elements("Checkbox").FirstOrDefault(cb => (string)cb.Attribute("Name") == x.Key.ToString());
                if (y != null)
                    x.Value.IsChecked = Boolean.Parse((string)y.Attribute("Checked") ?? "true");
            }
        }

        private void DefaultCheckbox()
        {
            foreach (CheckBox item in checkBoxes.Values)
            {
                item.IsChecked = true;
            }
        }

        private void SelectAll_CheckChanged(object sender, RoutedEventArgs e)
        {
            // Each box that changes fires its own save, so one click can rewrite the file many
            // times.
            DefaultCheckbox();
        }

        private void DeselectAll_CheckChanged(object sender, RoutedEventArgs e)
        {
            foreach (CheckBox item in checkBoxes.Values)
            {
                item.IsChecked = false;
            }
        }

        private void cb_CheckChanged(object sender, RoutedEventArgs e)
        {
            SaveCheckboxesState();
        }

        private void btn_New(object sender, RoutedEventArgs e)
        {
        }

        private void btn_OK(object sender, RoutedEventArgs e)
        {
            // OK button onclicked
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Return the wizards whose checkbox in checkBoxes is not checked
        /// </summary>
        /// <returns>Array of wizards not checked</returns>
        internal ConfigTables.WIZZARD[] GetSelectedWizards()
        {
            // Keys are included when IsChecked is false or null, which means every box that is not
            // checked.
            return (from kvp in checkBoxes
                    where kvp.Value.IsChecked != true
                    select kvp.Key).ToArray();
        }

        
    }
}
