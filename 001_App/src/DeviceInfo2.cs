using System;
using System.Windows.Controls;
using static Telves.Comms.Core.Enums;

/// <summary>
/// One module of the device as ModuleList reads it: name, port, address (Channel), module ID
/// (Number, and State as a ModuleList.ModuleId), serial number and category (Kind), plus the
/// icon, flags and status text that ModuleInfoWindow sets. A struct, so the array elements are
/// edited in place.
/// </summary>
public struct DeviceInfo2
{
    public string Name;
    public ZARIZENIPORT Port;
    public byte Channel;
    public ushort Number;
    public uint Serial;
    public ModuleList.ModuleId State;
    public TYP Kind;
    public int Flags;
    public Image Icon;
    public string Description;
}
