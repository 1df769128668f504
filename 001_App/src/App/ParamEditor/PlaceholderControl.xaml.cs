using System.Windows.Controls;

namespace App.ParamEditor
{
  /// <summary>
  /// Interaction logic for PlaceholderControl.xaml
  /// </summary>
  public sealed partial class PlaceholderControl : UserControl
  {
    /// <summary>
    /// Empty control; its XAML holds only a blank Grid.
    /// </summary>
    public PlaceholderControl()
    {
      InitializeComponent();
    }
  }
}
