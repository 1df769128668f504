using System;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

public sealed partial class ModuleList
{
    public DeviceInfo2[] Entries;

    public MODULYINFO Info;

    public ModuleList(MODULYINFO info)
    {
        this.Entries = this.LoadEntries(info);
        this.Info = info;
    }

    public ModuleList(byte[] data)
    {
        MODULYINFO info = new MODULYINFO(new System.IO.MemoryStream(data));
        this.Entries = this.LoadEntries(info);
        this.Info = info;
    }

    internal string JoinNames()
    {
        string text = string.Empty;
        int i = 0;
        while (i < this.Entries.Length)
        {
            if (this.Entries[i].Name != null)
            {
                // Each non-null name is trimmed and followed by the separator, including the last
                // one. An empty list gives an empty string.
                text = text + this.Entries[i].Name.Trim() + TextLookup.jj(-103268015);
            }
            i++;
        }
        return text;
    }

    internal DeviceInfo2[] LoadEntries(MODULYINFO info)
    {
        // Sets Entries itself as well as returning it, so the constructor's assignment stores the
        // same array.
        this.Entries = new DeviceInfo2[info.Moduly.Count];
        for (int i = 0; i < info.Moduly.Count; i++)
        {
            this.Entries[i].Name = info.Moduly[i].modul.moduleName;
            this.Entries[i].Port = info.Moduly[i].Typ;
            this.Entries[i].Channel = info.Moduly[i].Address;
            this.Entries[i].Number = info.Moduly[i].modul.moduleID;
            this.Entries[i].Serial = info.Moduly[i].modul.serialNo;
            // State and Number both come from moduleID, and Kind is mapped from State.
            this.Entries[i].State = (ModuleList.ModuleId)info.Moduly[i].modul.moduleID;
            this.Entries[i].Kind = this.MapType(this.Entries[i].State);
        }
        return this.Entries;
    }

    internal bool ContainsModuleId(ModuleList.ModuleId id)
    {
        for (int i = 0; i < this.Entries.Length; i++)
        {
            // Compares against the raw moduleID kept in Number.
            if (this.Entries[i].Number == (ushort)id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The module ID of a device module.
    /// </summary>
    public enum ModuleId : ushort
    {
        // Which identifiers these stand for is not known here; like ModuleDirectory's named codes
        // they take 0xE000 on, which no identifier the program names uses, so they match no module.
        AnalogInput3 = 0xE000,
        SlotLabels,
        // The parameter editor's twin statements name the same two modules.
        EXTENDED = SlotLabels,
        MANUAL = AnalogInput3,
    }

    /// <summary>
    /// The type names the factory tooltip of a module button shows.
    /// </summary>
    internal readonly TypeNames TypeLabels = new TypeNames();

    internal sealed class TypeNames
    {
        internal string ToString(TYP type)
        {
            return type.ToString();
        }
    }

    /// <summary>
    /// The category of a module from its ID; several IDs share one category and an unknown ID
    /// gives NEZADANO.
    /// </summary>
    internal TYP MapType(ModuleId id)
    {
        switch (id)
        {
            case (ModuleId)0x8802:
            case (ModuleId)0x8805:
                return TYP.VZ;
            case (ModuleId)0x8803:
                return TYP.IZ;
            case (ModuleId)0x8C00:
                return (TYP)97;
            case (ModuleId)0x8C01:
                return (TYP)99;
            case (ModuleId)0x8C02:
            case (ModuleId)0x8C03:
                return (TYP)98;
            case (ModuleId)0x8C04:
                return TYP.PO;
            case (ModuleId)0xF00A:
                return TYP.TZ;
            case (ModuleId)0x8C05:
                return TYP.SS;
            case (ModuleId)0x9000:
            case (ModuleId)0x9001:
            case (ModuleId)0x9002:
            case (ModuleId)0x9003:
            case (ModuleId)0x9004:
            case (ModuleId)0x9005:
            case (ModuleId)0x9006:
            case (ModuleId)0x9007:
            case (ModuleId)0x9008:
            case (ModuleId)0x9009:
                return TYP.PZ;
            case (ModuleId)0xF000:
            case (ModuleId)0xF001:
            case (ModuleId)0xF007:
            case (ModuleId)0xF008:
                return (TYP)37;
            case (ModuleId)0xF002:
            case (ModuleId)0xF005:
                return (TYP)38;
            case (ModuleId)0xF003:
                return (TYP)97;
            case (ModuleId)0xF004:
                return TYP.UZ;
            case (ModuleId)0xF006:
                return TYP.PD;
            case (ModuleId)0xF009:
                return TYP.KM;
            default:
                return TYP.NEZADANO;
        }
    }
}
