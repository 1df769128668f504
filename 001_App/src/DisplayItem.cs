/*
 * Holds the data for one entry in a selection list: an image, a checkbox value, text fields, an
 * optional number and an arbitrary tag. Selection, index and order are stored in private fields
 * and read or written only through Get/Set methods. No setter here raises a change notification.
 */
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

public sealed class DisplayItem
{
    /// <summary>
    /// This is reached only through GetIsSelected and SetIsSelected, not through a property, so WPF
    /// property bindings cannot read it.
    /// </summary>
    private bool isSelected;

    private int index;

    private int order;

    public BitmapImage ImageData { get; set; }

    public bool BoolCheckBox { get; set; }

    public string Mark { get; set; }

    public string Name { get; set; }

    public int? VisAddr { get; set; }

    public object Tag { get; set; }

    public bool GetIsSelected()
    {
        return this.isSelected;
    }

    public void SetIsSelected(bool value)
    {
        this.isSelected = value;
    }

    public string Description { get; set; }

    public string Subtitle { get; set; }

    /// <summary>
    /// Whether the item's quantity is metrological; set from the Tag by the editors' metrology
    /// refresh, and like isSelected reached only through its Get/Set pair.
    /// </summary>
    private bool isMetrological;

    public bool IsInMetrology()
    {
        return this.isMetrological;
    }

    public void SetMetrological(bool value)
    {
        this.isMetrological = value;
    }

    /// <summary>
    /// The modification text of a device entry (its offer number and suffixes).
    /// </summary>
    public string DeviceModification { get; set; }

    /// <summary>
    /// The user-facing kind of a quantity (computed, statistical, or its device).
    /// </summary>
    public string VelicinaProUzivatele { get; set; }

    public int GetIndex()
    {
        return this.index;
    }

    public void SetIndex(int value)
    {
        this.index = value;
    }

    public int GetOrder()
    {
        return this.order;
    }

    public void SetOrder(int value)
    {
        this.order = value;
    }
}
