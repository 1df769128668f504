using System;
using System.Drawing.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.DataFabric;
using System.Xml.Serialization;

/// <summary>
/// Hodnota s poradim, nazvem, poznamkou a detailem
/// </summary>
sealed class ValueBox
{
    /// <summary>
    /// Poradi
    /// </summary>
    public Int32 Index { get; set; }
    /// <summary>
    /// Nazev
    /// </summary>
    public String Title { get; set; }
    /// <summary>
    /// Poznamka
    /// </summary>
    public String Note { get; set; }
    /// <summary>
    /// Detail
    /// </summary>
    public String Detail { get; set; }
}
