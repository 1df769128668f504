/*
 * A date-range dialog whose Enter key, OK command and confirm button all go through
 * ConfirmSelection, which copies both date inputs into Result and closes with DialogResult true
 * only when neither input is flagged invalid; Cancel closes without setting DialogResult, so
 * ShowDialog returns false.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace App.ParamEditor
{
  public sealed partial class ConfirmWindow : Window
  {
    MainWindow w_Parent;

    /// <summary>
    /// Filled on every confirm attempt, including rejected ones, so its dates are meaningful only
    /// after the dialog returned true.
    /// </summary>
    public ConfirmWindow.DateRangeResult Result = new ConfirmWindow.DateRangeResult();

    public ConfirmWindow(MainWindow p)
    {
      InitializeComponent();
      w_Parent = p;
      w_Parent.ConfigureWindowLayout(this);
    }
    public void OnOkExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      ConfirmSelection();
    }
    public void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      Close();
    }

    private void Confirm_button_Click(object sender, RoutedEventArgs e)
    {
      ConfirmSelection();
    }

    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
      // Reads the live keyboard state rather than the event's key, so any key pressed while Return
      // is held also confirms.
      if(Keyboard.IsKeyDown(Key.Return))
      {
        ConfirmSelection();
      }
    }

    internal void ConfirmSelection()
    {
      Result.Start = StartDateInput.GetDateTime();
      Result.End = EndDateInput.GetDateTime();
      // A box that GetDateTime painted red holds no date of the format, so the window stays open
      // until it is corrected.
      if (StartDateInput.DateText.Background == System.Windows.Media.Brushes.IndianRed || EndDateInput.DateText.Background == System.Windows.Media.Brushes.IndianRed)
      {
        return;
      }

      DialogResult = true;
      Close();
    }

    public sealed class DateRangeResult
    {
      public DateTime Start;
      public DateTime End;
    }
  }
}
