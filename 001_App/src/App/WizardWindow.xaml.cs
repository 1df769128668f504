/*
 * Builds one numbered checkbox per WIZZARD value in enum order and keeps their ticked states in an
 * XML file whose path starts with the main window's data directory. The constructor creates the
 * boxes first, then either loads the file or ticks every box and writes a fresh file. Every
 * Checked or Unchecked event rewrites the whole file from the boxes, so the file follows each
 * change. CheckBoxes is the shared state that creation, loading, saving and GetSelectedSteps all
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using static Telves.Comms.Core.Enums;
using static App.DisplayMode;

namespace App
{
    public sealed partial class WizardWindow : Window
    {
        private readonly MainWindow mainWindow;
        #region UI-SlaveVariables

        /// <summary>
        /// One entry per WIZZARD value, created once by CreateCheckBoxes; loading and saving only
        /// walk these entries.
        /// </summary>
        internal Dictionary<WIZZARD, CheckBox> CheckBoxes;

        #endregion

        internal string SettingsFilePath = string.Empty;

        public WizardWindow(MainWindow owner)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            mainWindow = owner;
            SettingsFilePath = mainWindow.DataFolder + StringTable.Get(-434694238);
            // Must run before loading, since LoadSettings iterates CheckBoxes; the handlers are
            // already attached, so each box that loading changes also rewrites the file.
            CreateCheckBoxes();
            if (System.IO.File.Exists(SettingsFilePath))
            {
                LoadSettings();
            }
            else
            {
                ResetToDefaults();
            }
        }

        internal void ResetToDefaults()
        {
            CheckAll();
            // Saving explicitly writes the file even when every box was already ticked and no
            // Checked event fired.
            SaveSettings();
        }


        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
        }

        #region FuncNrotus

        private void CreateCheckBoxes()
        {
            CheckBoxes = new Dictionary<WIZZARD, CheckBox>();
            // Numbers follow enum order, and a hidden step takes no number: its decrement cancels
            // the loop's increment, so if steps 4 and 5 are hidden the next visible box shows 4.
            var number = 1;
            foreach (WIZZARD step in Enum.GetValues(typeof(WIZZARD)).Cast<WIZZARD>())
            {
                var checkBox = new CheckBox
                {
                    Content = string.Format(StringTable.Get(-434658539), number, mainWindow.GetWizardPageTitle(step)),
                    Name = step.ToString(),
                    Margin = new Thickness(5),
                    FontSize = 18,
                    FontWeight = FontWeights.Bold
                };
                var isMandatory = new[] { WIZZARD.Viteje, WIZZARD.Pripojeni_k_zarizeni, WIZZARD.DatumCas_1, WIZZARD.UlozitObjemy, WIZZARD.Diagnostika}.Contains(step);

                if (isMandatory)
                {
                    // Disabling only blocks clicks; CheckAll and LoadSettings still set these
                    // boxes.
                    checkBox.IsEnabled = false;
                }

                if (mainWindow.OemVersion != OEM_Version.GBS_CoEx)
                {
                    var isHidden = new[] { WIZZARD.DatumCas_2, WIZZARD.DatumCas_3}.Contains(step);

                    if (isHidden)
                    {
                        number--;
                        checkBox.Visibility = Visibility.Collapsed;
                    }
                }

                checkBox.Checked += OnCheckBoxChanged;
                checkBox.Unchecked += OnCheckBoxChanged;
                CheckBoxes[step] = checkBox;
                CheckBoxPanel.Children.Add(checkBox);
                number++;
            }
        }

        private void SaveSettings()
        {
            // Writes one element per dictionary entry, named by the step; a null IsChecked is
            // stored as false.
            var root = new XElement(StringTable.Get(-434658556),
                CheckBoxes.Select(pair =>
            {
                return new XElement(StringTable.Get(-434658456), new object[]
                {
                    new XAttribute(StringTable.Get(-434637899), pair.Key.ToString()),
                    new XAttribute(StringTable.Get(-434658533), pair.Value.IsChecked ?? false)
                });
            }));
            root.Save(SettingsFilePath);
        }

        private void LoadSettings()
        {
            try
            {
                var root = XElement.Load(SettingsFilePath);

                foreach (var pair in CheckBoxes)
                {
                    // Takes the first element whose name attribute matches the step, so later
                    // duplicates and unknown names are ignored.
                    var element = root.Elements(StringTable.Get(-434658456)).Where((item) =>
                    {
                        return ((string)item.Attribute(StringTable.Get(-434637899))) == pair.Key.ToString();
                    }).FirstOrDefault();

                    // A step missing from the file keeps the state it already has.
                    if (element == null)
                        continue;

                    // A missing attribute falls back to a table string; any value bool.Parse
                    // rejects throws and reaches the catch below.
                    pair.Value.IsChecked = bool.Parse(
                    (string)element.Attribute(StringTable.Get(-434658533)) ?? StringTable.Get(-434658505));
                }

            }

            catch (Exception)
            {
                // Any failure, such as a malformed file, ticks every box and overwrites the file.
                ResetToDefaults();
            }

        }

        private void CheckAll()
        {
            foreach (var checkBox in CheckBoxes.Values)
            {
                checkBox.IsChecked = true;
            }
        }

        #endregion

        #region Events
        private void OnCheckBoxChanged(object sender, RoutedEventArgs e)
        {
            SaveSettings();
        }

        private void OnAuxiliaryButtonClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnExtraButtonClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

        #endregion

        internal WIZZARD[] GetSelectedSteps()
        {
            // Returns the steps whose box is not exactly true, in enum order; hidden and disabled
            // boxes count like the others.
            return (from keypair in this.CheckBoxes
                    where keypair.Value.IsChecked != true
                    select keypair.Key).ToArray();
        }
    }
}
