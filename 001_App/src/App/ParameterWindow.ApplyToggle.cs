/*
 * Passes the window's stored value for currentObject to OnModeChanged
 * again, but only while ApplyToggle is checked; otherwise the call does nothing.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.IO.Ports;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using Telves.Comms.Core.Protocols;
namespace App
{
    public sealed partial class ParameterWindow : System.Windows.Window {
        
        /// <summary>
        /// The toggle is read on every call, so its current position decides whether anything is
        /// passed on.
        /// </summary>
        internal void ApplyParametersIfChecked () {
            // IsChecked is a nullable bool because a toggle can also be in an indeterminate state.
            bool? sensorChecked = ApplyToggle.IsChecked;
            // Comparing with true treats both false and null as off, so only a plainly checked
            // toggle leads to the call.
            if ( sensorChecked == true ) {
                // The field's current value is passed as it stands, with no null or validity check
                // made here.
                OnModeChanged(currentObject);
            }
        }
    }
}
