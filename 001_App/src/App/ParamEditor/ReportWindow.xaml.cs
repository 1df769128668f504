/*
 * A dialog with four text boxes (placeT, floreT, wideT, feltT) whose contents are exported side by
 * side as columns of a text file. Each box's text is split on carriage returns into rows, and row
 * i of the file joins row i of all four boxes, with a filler cell where a box has fewer rows. The
 * two export buttons choose between fixed 50-character columns and cells wrapped in slashes. The
 * file name is built from the current date and resource strings, and the file goes under
 * MainWindow's ExportFolder. Window layout and the success and error messages are delegated to
 * MainWindow.
 */
using CommonCore.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.ParamEditor
{
    /// <summary>
    /// Interakční logika pro ReportWindow.xaml
    /// </summary>
    public sealed partial class ReportWindow : Window
    {
        MainWindow platformDispleje;
        public ReportWindow(MainWindow pw)
        {
            InitializeComponent();
            platformDispleje = pw;
            platformDispleje.ConfigureWindowLayout(this);
        }
        public void Exit_Click(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void menuExit(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void zavrit_Click(object sender, RoutedEventArgs e)
        {
            // A true DialogResult tells a ShowDialog caller that the window was confirmed.
            DialogResult = true;
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Checks the live keyboard state rather than e.Key, and makes Enter act like the close
            // button.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                zavrit_Click(zavrit, null);
            }
        }

        /// <summary>
        /// Adds a row break to all four boxes at once, which keeps their row counts aligned for the
        /// export that splits on "\r".
        /// </summary>
        internal void pridejKonecRadku()
        {
            placeT.Text += "\r";
            floreT.Text += "\r";
            wideT.Text += "\r";
            feltT.Text += "\r";
        }

        private void potvrdit_Click(object sender, RoutedEventArgs e)
        {
            bool vysledekRotace = false;
            string cestaResult, textVat;

            // Both export buttons share this handler. potvrdit selects fixed-width columns,
            // plusRotace selects slash-delimited cells, and any other sender keeps false.
            if (sender == potvrdit)
            {
                vysledekRotace = false;
            }
            if (sender == plusRotace)
            {
                vysledekRotace = true;
            }

            // The leading backslash separates the built file name from ExportFolder when the two
            // are concatenated.
            textVat = "\\" + platformDispleje.FormatLongDate(DateTime.Now) + CommonCore.Properties.Resources.zpDodani + (vysledekRotace ? CommonCore.Properties.Resources.plusRotate : CommonCore.Properties.Resources.minusRotate);


            try
            {
                cestaResult = platformDispleje.ExportFolder + textVat;
                SeedWriteTo(cestaResult, vysledekRotace);
                platformDispleje.ShowExportedMessage(cestaResult, CommonCore.Properties.Resources.sPrikazProveden);
            }
            catch { platformDispleje.ShowError(CommonCore.Properties.Resources.eExportJmeno); }
        }
        private void SeedWriteTo(string file, bool mirror)
        {
            // Opening a StreamWriter on a path overwrites an existing file of that name.
            using (System.IO.StreamWriter streamDev = new System.IO.StreamWriter(file))
            {
                string[] lisBox0ha = placeT.Text.Split(new string[] { "\r" }, StringSplitOptions.None);
                string[] lisBox1ha = floreT.Text.Split(new string[] { "\r" }, StringSplitOptions.None);
                string[] lisBox2ha = wideT.Text.Split(new string[] { "\r" }, StringSplitOptions.None);
                string[] lisBox3ha = feltT.Text.Split(new string[] { "\r" }, StringSplitOptions.None);
                // The row count is the longest box. For example, placeT "a\rb" and floreT "c" give
                // two rows, and row 2 gets a filler cell for floreT.
                int lisMax = Math.Max(Math.Max(lisBox0ha.Length, lisBox1ha.Length), Math.Max(lisBox2ha.Length, lisBox3ha.Length));
                for (int i = 0; i < lisMax; i++)
                {
                    if (i < lisBox0ha.Length)
                    {
                        SeedWriteTo(streamDev, lisBox0ha[i], mirror);
                    }
                    else { FillLineTo(streamDev, mirror); }
                    if (i < lisBox1ha.Length)
                    {
                        SeedWriteTo(streamDev, lisBox1ha[i], mirror);
                    }
                    else { FillLineTo(streamDev, mirror); }
                    if (i < lisBox2ha.Length)
                    {
                        SeedWriteTo(streamDev, lisBox2ha[i], mirror);
                    }
                    else { FillLineTo(streamDev, mirror); }
                    if (i < lisBox3ha.Length)
                    {
                        SeedWriteTo(streamDev, lisBox3ha[i], mirror);
                    }
                    else { FillLineTo(streamDev, mirror); }
                    // Ends the row after its four cells.
                    streamDev.WriteLine();
                }
            }
        }
        private void SeedWriteTo(System.IO.StreamWriter streamer, string text, bool rotateMyself)
        {
            if (rotateMyself)
            {
                // Slashes inside the text become "?" so they cannot be mistaken for cell
                // delimiters. For example, "a/b" is written as "/a?b/".
                streamer.Write("/" + text.Replace("/", "?") + "/");
            }
            else { streamer.Write(text.PadRight(50)); }
        }
        /// <summary>
        /// A filler cell for a box with no row at this index: "//" in slash mode, otherwise 50
        /// spaces to match a padded cell.
        /// </summary>
        private void FillLineTo(System.IO.StreamWriter streamer, bool rotateMyself)
        {
            if (rotateMyself)
            {
                streamer.Write("//");
            }
            else { streamer.Write(string.Empty.PadRight(50)); }
        }
    }
}
