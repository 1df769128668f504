/*
 * Holds one configured module as a plain value: its name, port type, address, identifier, serial
 * number, code and category, plus slot, icon, state flags and extra text that ModuleDirectory.List
 * does not fill. Because this is a struct, a copy taken from the array is independent of the
 * stored element.
 */
using System;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;


/// <summary>
/// Struct pro definici parametru driveru
/// </summary>
public struct ModuleEntry
{
    /// <summary>
    /// Plne jmeno modulu
    /// </summary>
    public String ModuleName;
    /// <summary>
    /// Typ spojeni
    /// </summary>
    public ZARIZENIPORT PortType;
    /// <summary>
    /// Adresa modulu
    /// </summary>
    public byte Address;
    /// <summary>
    /// ID Driveru modulu
    /// </summary>
    public UInt16 Id;
    /// <summary>
    /// Seriove cislo modulu
    /// </summary>
    public UInt64 SerialNo;
    /// <summary>
    /// Slot modulu
    /// </summary>
    public byte Slot;
    /// <summary>
    /// Ikona modulu
    /// </summary>
    public Image Icon;
    /// <summary>
    /// Systemovy kod modulu
    /// </summary>
    public ModuleDirectory.ModuleCode Code;
    public bool IsEnabled;
    public bool IsActive;
    /// <summary>
    /// Dalsi informace o modulu
    /// </summary>
    public string OtherInfo;

    /// <summary>
    /// Typ modulu TP cislo
    /// </summary>
    public TYP Type;
  /// <summary>
  /// Výpis struktury v simplifikované podobě
  /// </summary>
  public override string ToString()
  {
     // For identifier 0x8C04, name X and serial number 12, this yields "[ 0x8C04: X: 12". A UInt16
     // identifier always comes out as exactly four hex digits.
     return "[ 0x" + Id.ToString("X4") + ": " + ModuleName + ": " + SerialNo.ToString();
  }

}
