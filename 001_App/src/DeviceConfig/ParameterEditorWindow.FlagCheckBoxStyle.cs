using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Builds a CheckBox style that routes both Checked and Unchecked to OnFlagCheckBoxClick,
        /// so one handler sees every state change.
        /// </summary>
        private Style CreateFlagCheckBoxStyle()
        {
            var style = new Style(typeof(CheckBox));
            // These events also fire when IsChecked is set in code, not only on clicks.
            style.Setters.Add(new EventSetter(ToggleButton.CheckedEvent, new RoutedEventHandler(OnFlagCheckBoxClick)));
            style.Setters.Add(new EventSetter(ToggleButton.UncheckedEvent, new RoutedEventHandler(OnFlagCheckBoxClick)));
            return style;
        }
    }
}
