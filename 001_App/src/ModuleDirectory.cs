/*
 * Builds a table of module entries from a location's hardware configuration, taken either from an
 * already loaded MODULYINFO or from raw configuration bytes, and keeps that configuration in
 * Source. Both constructors pass the configuration to List, which fills Entries with one element
 * per configured module and sorts each module into a category through MapModuleType.
 * JoinModuleNames and ContainsModuleCode read only Entries, so they rely on a constructor having
 * run List first.
 */
using System;
using System.IO;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

/// <summary>
/// Trida obsahujici vsechny moduly dane lokace
/// </summary>
public sealed partial class ModuleDirectory
{
    /// <summary>
    /// Module identifiers (moduleID) as the category switch, the configurator and the callers of
    /// ContainsModuleCode name them; _XXXX is the identifier 0xXXXX, Event0 to Event9 are 0x9000 to 0x9009.
    /// </summary>
    public enum ModuleCode : ushort
    {
        _0000 = 0x0000,
        _0001 = 0x0001,
        _0002 = 0x0002,
        _0003 = 0x0003,
        _0004 = 0x0004,
        _8000 = 0x8000,
        _8001 = 0x8001,
        _8002 = 0x8002,
        _8003 = 0x8003,
        _8004 = 0x8004,
        _8005 = 0x8005,
        _8006 = 0x8006,
        _8007 = 0x8007,
        _8008 = 0x8008,
        _8009 = 0x8009,
        _800A = 0x800A,
        _800B = 0x800B,
        _800C = 0x800C,
        _800D = 0x800D,
        _800E = 0x800E,
        _800F = 0x800F,
        _8010 = 0x8010,
        _FF04 = 0xFF04,
        _FF06 = 0xFF06,
        Event0 = 0x9000,
        Event1 = 0x9001,
        Event2 = 0x9002,
        Event3 = 0x9003,
        Event4 = 0x9004,
        Event5 = 0x9005,
        Event6 = 0x9006,
        Event7 = 0x9007,
        Event8 = 0x9008,
        Event9 = 0x9009,
        // Which identifiers the named members stand for is not known here; they take 0xE000 on,
        // which no identifier the program names uses, so they match no module until it is known.
        Zarizeni = 0xE000,
        ZarizeniTeploty,
        ZarizeniProTeploty,
        ZarizeniTlak,
        ZarizeniBarometrickyTlak,
        ZarizeniObjemuPvrch,
        ZarizeniObjemuPTlk,
        ZarizeniSpotreby,
        ZarizeniNadrze,
        ZarizeniVah,
        ZarizeniFloat,
        ZarizeniInt8u,
        ZarizeniI2CDevice,
        ZarizeniXXFT2,
        ZarizeniOznamovani,
        ZarizeniCasovePredvolby,
        MereniObjemu,
        AdresarResetu,
        ADConvertor,
        ADCONVERTORSDEF,
        ADConvertorData16Bit,
        FTLR002,
        CalibrationCompleted
    }

    /// <summary>
    /// Pole vsech nactenych definovanych drajvru
    /// </summary>
    public ModuleEntry[] Entries;
    /// <summary>
    /// info o hw z ini
    /// </summary>
    public MODULYINFO Source;

    /// <summary>
    /// Default layout with no modules, used when the device has no module configuration.
    /// </summary>
    public ModuleDirectory()
    {
        Entries = new ModuleEntry[0];
    }
    /// <summary>
    /// Konstruktor vytvoreny jen z dat UI
    /// </summary>
    public ModuleDirectory(MODULYINFO hw)
    {
        // List also assigns Entries itself and returns that same array, so this assignment stores
        // the array it has already built.
        Entries = List(hw);
        //vlozim nastavene info o location z ini
        this.Source = hw;
    }
    /// <summary>
    /// Konstruktor vytvori pole ze vsech modulu v ini vcetne odreseni driveru
    /// </summary>
    /// <param name="Data">Data konfigurace ini</param>
    public ModuleDirectory(byte[] Data)
    {
        // The raw bytes are wrapped in a memory stream so that MODULYINFO can read the
        // configuration from them before the entries are built.
        var hw0 = new MODULYINFO(new MemoryStream(Data));
        Entries = List(hw0);
        //vlozim nastavene info o location z ini
        Source = hw0;
    }


    /// <summary>
    /// Vrati zakodovany retezec vsech modulu v aktualnim ini
    /// </summary>
    /// <returns>Retezec ve formatu Nazev modulu,Nazev modulu</returns>
    public string JoinModuleNames()
    {
        // Each non-null name is trimmed and followed by the delimiter, so the result always ends
        // with a delimiter: names " A " and "B" give A, delimiter, B, delimiter, and with no
        // entries the result stays empty.
        string ret = string.Empty;
        for(int i = 0; i < Entries.Length; i++)
        {
            if(Entries[i].ModuleName != null)
            ret += Entries[i].ModuleName.Trim() + SetupSoftware.Properties.Resources.Parameter_delimiter;
        }
        return ret;
    }
    /// <summary>
    /// Vrati pole ModuleEntry podle hw (obsahuje i spravna urceni Type)
    /// </summary>
    /// <param name="hw0">Nactena konfigurace ini</param>
    /// <returns>Pole definovanych modulu</returns>
    internal ModuleEntry[] List(MODULYINFO hw0)
    {
        // There is one element per configured module, in the same order. Because ModuleEntry is a
        // struct, indexing the array edits each element in place, and fields not set below keep
        // their default values.
        Entries = new ModuleEntry[hw0.Moduly.Count];
        for (int i = 0; i < hw0.Moduly.Count; i++)
        {
            Entries[i].ModuleName = hw0.Moduly[i].modul.moduleName;
            Entries[i].PortType = hw0.Moduly[i].Typ;
            Entries[i].Address = hw0.Moduly[i].Address;
            Entries[i].Id = hw0.Moduly[i].modul.moduleID;
            Entries[i].SerialNo = hw0.Moduly[i].modul.serialNo;
            // Code and Id hold the same module identifier, with Code typed as ModuleCode so it can
            // drive the category switch.
            Entries[i].Code = (ModuleCode)hw0.Moduly[i].modul.moduleID;
            Entries[i].Type = MapModuleType(Entries[i].Code);
        }
        return Entries;
    }

    /// <summary>
    /// Vrati typ modulu podle module ID
    /// </summary>
    /// <param name="code">Module ID</param>
    /// <returns>Typ modulu (TPP, TPV...)</returns>
    internal TYP MapModuleType(ModuleCode code) // alternativní výpočet TYPE na základě id driveru
    {
        // Several identifiers share one category; for example, every code from 0x9000 to 0x9009
        // gives PZ, and any code not listed falls through to NEZADANO.
        switch (code)
        {
            case (ModuleCode)0x8802:
            case (ModuleCode)0x8805:
                return TYP.VZ; //147
            case (ModuleCode)0x8803:
                return TYP.IZ; //148;
            case (ModuleCode)0x8C00:
                return (TYP)97;
            case (ModuleCode)0x8C01:
                return (TYP)99;
            case (ModuleCode)0x8C02:
            case (ModuleCode)0x8C03:
                return (TYP)98;
            case (ModuleCode)0x8C04:
                return TYP.PO; //140;
            case (ModuleCode)0xF00A:
                return TYP.TZ; //155; // TZ transformování zdroje
            case (ModuleCode)0x8C05:
                return TYP.SS; //152
            case (ModuleCode)0x9000:
            case (ModuleCode)0x9001:
            case (ModuleCode)0x9002:
            case (ModuleCode)0x9003:
            case (ModuleCode)0x9004:
            case (ModuleCode)0x9005:
            case (ModuleCode)0x9006:
            case (ModuleCode)0x9007:
            case (ModuleCode)0x9008:
            case (ModuleCode)0x9009:
                return TYP.PZ; //141;
            case (ModuleCode)0xF000:
            case (ModuleCode)0xF001:
            case (ModuleCode)0xF007:
            case (ModuleCode)0xF008:
                return (TYP)37;
            case (ModuleCode)0xF002:
            case (ModuleCode)0xF005:
                return (TYP)38;
            case (ModuleCode)0xF003:
                return (TYP)97;
            case (ModuleCode)0xF004:
                return TYP.UZ; //149;
            case (ModuleCode)0xF006:
                return TYP.PD; //150
            case (ModuleCode)0xF009:
                return TYP.KM; //154
            default:
                return TYP.NEZADANO;
        }
    }
    /// <summary>
    /// Vrati informaci, jestli ve vsech modulech je definovane moduleID
    /// </summary>
    /// <param name="code">Moduleid</param>
    /// <returns>true - nalezeno, false - ne</returns>
    internal bool ContainsModuleCode(ModuleCode code)
    {
        // The scan compares the numeric Id of each entry and returns at the first match, so an
        // empty Entries array gives false.
        for (int i = 0; i < Entries.Length; i++)
        {
            if (Entries[i].Id == (UInt16)code)
            {
                return true;
            }
        }
        return false;
    }
}
