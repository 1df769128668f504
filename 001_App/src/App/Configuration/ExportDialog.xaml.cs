/*
 * Saves the text of the dialog's column boxes to a file in the owner's data folder. Each column's
 * text holds its rows separated by the literal "<br>", which ResetColumns appends to end a row.
 * OnExportClick names the file and calls WriteExportFile, which splits the first four columns and
 * writes them row by row as fixed-width or bracketed tagged cells. OK, Enter and the Close command
 * end the dialog, and OK also sets DialogResult to true.
 */
namespace App.Configuration
{
   /// <summary>
   /// Interakční logika pro ExportDialog.xaml
   /// </summary>
   public sealed partial class ExportDialog : System.Windows.Window
   {
      /// <summary>
      /// Owner that supplies the data folder, the date formatting, and the result and error
      /// messages used by OnExportClick.
      /// </summary>
      private MainWindow mainWindow;
      public ExportDialog(MainWindow owner)
      {
         InitializeComponent();
         WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
         mainWindow = owner;
      }
      public void OnHelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
      {
      }
      public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
      {
         Close();
      }
      private void OnOkClick(object sender, System.Windows.RoutedEventArgs e)
      {
         DialogResult = true;
         Close();
      }
      private void OnWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
      {
         // Reads the live keyboard state instead of e.Key, so any key-down event that arrives
         // while Return is held confirms the dialog. OnOkClick ignores its arguments, which is why
         // null is passed.
         bool enterPressed = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Return);
         if (enterPressed)
         {
            OnOkClick(OkButton, null);
         }
      }
      internal void ResetColumns()
      {
         // Appends the row separator to each of the seven column texts, ending the current row in
         // every column, including columns 5 to 7, which WriteExportFile does not write.
         Column1Text.Text += "<br>";
         Column2Text.Text += "<br>";
         Column3Text.Text += "<br>";
         Column4Text.Text += "<br>";
         Column5Text.Text += "<br>";
         Column6Text.Text += "<br>";
         Column7Text.Text += "<br>";
      }
      private void OnExportClick(object sender, System.Windows.RoutedEventArgs e)
      {
         bool tagged = false;
         string path, fileName;
         // ExportButton selects the padded format and ExportAllButton the tagged one, whose file
         // name ends in "K3" instead of "Std". Any other sender keeps the padded default.
         bool isExport = sender == ExportButton;
         if (isExport)
         {
            tagged = false;
         }
         bool isExportAll = sender == ExportAllButton;
         if (isExportAll)
         {
            tagged = true;
         }
         fileName = "Cal" + mainWindow.FormatDateLong(System.DateTime.Now) + "_" + (tagged ? "K3" : "Std");
         try
         {
            // The path is joined by plain concatenation with no extension, so DataFolder must end
            // with a path separator. Any failure in writing or in the notification shows the same
            // save error.
            path = mainWindow.DataFolder + fileName;
            WriteExportFile(path, tagged);
            mainWindow.NotifyExportResult(path, CommonCore.Properties.Resources.sPrikazProveden);
         }
         catch
         {
            mainWindow.ShowErrorMessage("Chyba při uložení csv souboru.");
         }
      }
      private void WriteExportFile(string path, bool tagged)
      {
         // Overwrites any existing file of the same name. The finally block disposes the writer,
         // so data is flushed and the file closed even when a write throws.
         System.IO.StreamWriter writer = new System.IO.StreamWriter(path);
         try
         {
            string[] column1 = Column1Text.Text.Split(new string[] { "<br>" }, System.StringSplitOptions.None);
            string[] column2 = Column2Text.Text.Split(new string[] { "<br>" }, System.StringSplitOptions.None);
            string[] column3 = Column3Text.Text.Split(new string[] { "<br>" }, System.StringSplitOptions.None);
            string[] column4 = Column4Text.Text.Split(new string[] { "<br>" }, System.StringSplitOptions.None);
            // Rows run to the longest of the four columns, and shorter columns get empty cells.
            // Example: column1 "a<br>b" splits to [a, b] and column2 "x" to [x], so rowCount is 2
            // and row 2 writes "b" and then an empty cell. A text ending in "<br>" yields a
            // trailing empty string, which is written as an ordinary empty value rather than as an
            // empty cell.
            int rowCount = System.Math.Max(System.Math.Max(column1.Length, column2.Length), System.Math.Max(column3.Length, column4.Length));
            for (int row = 0; row < rowCount; row++)
            {
               bool hasColumn1 = row < column1.Length;
               if (hasColumn1)
               {
                  WriteCell(writer, column1[row], tagged);
               }
               else
               {
                  WriteEmptyCell(writer, tagged);
               }
               bool hasColumn2 = row < column2.Length;
               if (hasColumn2)
               {
                  WriteCell(writer, column2[row], tagged);
               }
               else
               {
                  WriteEmptyCell(writer, tagged);
               }
               bool hasColumn3 = row < column3.Length;
               if (hasColumn3)
               {
                  WriteCell(writer, column3[row], tagged);
               }
               else
               {
                  WriteEmptyCell(writer, tagged);
               }
               bool hasColumn4 = row < column4.Length;
               if (hasColumn4)
               {
                  WriteCell(writer, column4[row], tagged);
               }
               else
               {
                  WriteEmptyCell(writer, tagged);
               }
               writer.WriteLine();
            }
         }
         finally
         {
            ((System.IDisposable)writer).Dispose();
         }
      }
      private void WriteCell(System.IO.StreamWriter writer, string value, bool tagged)
      {
         // "&" is replaced first so that the ampersands introduced by "&lt;" and "&gt;" are not
         // escaped a second time.
         bool useTags = tagged;
         if (useTags)
         {
            // Tagged cells are wrapped in angle brackets, with "&", "<" and ">" escaped inside. A
            // missing cell is written as "<-->".
            writer.Write("<" + value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;") + "> ");
         }
         else
         {
            // PadRight pads to 50 characters but never truncates, so a longer value widens its row
            // and shifts the columns after it.
            writer.Write(value.PadRight(50));
         }
      }
      private void WriteEmptyCell(System.IO.StreamWriter writer, bool tagged)
      {
         bool useTags = tagged;
         if (useTags)
         {
            writer.Write("<--> ");
         }
         else
         {
            // Fifty spaces, the same width as a padded short value, keep the later columns
            // aligned.
            writer.Write(string.Empty.PadRight(50));
         }
      }
   }
}
