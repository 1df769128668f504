/*
 * Typed views over DataRow rows of the program's map, profile and schedule tables. Each class
 * wraps the row passed to its constructor, and each property reads or writes one named column, so
 * the row stays the only store of the data and every set goes straight into it. Getters built on
 * Cislo, Realne, Pravda or a nullable Field give a fixed default for an empty cell, while those
 * using Field of a non-nullable type or Convert throw on it. TemplateHlavniMapy also splits
 * IdGroup into a low 5-bit Velicina and a Mod above it, and two Modbus classes extend it.
 * TemplateSMS_CTR, TemplateSpinaci and TemplateTarifni stand on their own bases.
 */
using static Telves.Comms.Core.Enums;
using System;
using System.Data;

namespace Compass._Mapy
{
    /// <summary>
    /// Wraps one map row; Sloupec gives the column each property reads or writes, and the Modbus
    /// map and device classes below add their own columns on top.
    /// </summary>
    public class TemplateHlavniMapy : DataRowMapa
    {
        public TemplateHlavniMapy(DataRow _prvek) : base(_prvek)
        {
        }
        // Group
        public uint IdGroup
        {
            get
            {
                // Reads a whole number of any integer type, and an empty cell throws instead of
                // giving a default. A negative stored value comes back as a large uint.
                return (uint)Convert.ToInt32(prvek[Sloupec("IdGroup")]);
            }

            // In the default unchecked context a uint above int.MaxValue is stored as a negative
            // int, and the getter's cast turns it back, so 3000000000 round-trips through
            // -1294967296.
            set
            {
                prvek.SetField(Sloupec("IdGroup"), (int)value);
            }
        }
        public TYP TypeMeasurand
        {
            get
            {
                // Field<int> unboxes the cell as an exact int, so an empty cell or a column of
                // another integer type throws, unlike the Convert-based read of IdGroup.
                return (TYP)prvek.Field<int>(Sloupec("TypeMeasurand"));
            }

            set
            {
                prvek.SetField(Sloupec("TypeMeasurand"), (int)value);
            }
        }
        /// <summary>
        /// Velicina and Mod share IdGroup: the low 5 bits (0–31) are Velicina and the bits above
        /// are Mod. With IdGroup 71, Velicina is 71 &amp; 31 = 7 and Mod is 71 &gt;&gt; 5 = 2.
        /// </summary>
        public TypDat Velicina
        {
            get
            {
                return (TypDat)(IdGroup & 31); // 5 bitů modbus velicina
            }
            set
            {
                // Clears the low 5 bits and adds the new value, keeping Mod; from 71, setting 3
                // gives 64 + 3 = 67. The value is added, not masked, so one above 31 carries into
                // the Mod bits. Each setter re-reads IdGroup from the row and writes the whole
                // column back.
                IdGroup = (IdGroup & ~31u) + (byte)value;
            }
        }

        public byte Mod
        {
            get
            {
                // The byte cast keeps only the 8 bits above bit 5, so IdGroup bits 13 and up are
                // not read here.
                return (byte)(IdGroup >> 5); // 3 bity protokolu (minzprotokol,pevny,sio)
            }
            set
            {
                // Keeps the 5 Velicina bits and replaces everything above them with the new value,
                // so any higher IdGroup bits are dropped; from 67, setting 5 gives 3 + 160 = 163.
                IdGroup = (IdGroup & 31) + ((uint)value << 5);
            }
        }

        public uint VisualAddress
        {
            get
            {
                // Same exact-int read as TypeMeasurand; a negative stored int comes back as a
                // large uint.
                return (uint)prvek.Field<int>(Sloupec("VisualAddress"));
            }

            set
            {
                prvek.SetField(Sloupec("VisualAddress"), (int)value);
            }
        }
        public uint Value
        {
            get
            {
                // Reading through Int64 keeps the unsigned range: a uint above int.MaxValue,
                // stored by the setter as a negative int, comes back unchanged, and a long cell is
                // cut to its low 32 bits. An empty cell throws.
                return (uint)Convert.ToInt64(prvek[Sloupec("Value")]);
            }

            set
            {
                prvek.SetField(Sloupec("Value"), (int)value);
            }
        }
        public int NumberMeasurand
        {
            get
            {
                // Convert accepts any numeric cell type but throws on an empty cell.
                return Convert.ToInt32(prvek[Sloupec("NumberMeasurand")]);
            }

            set
            {
                prvek.SetField(Sloupec("NumberMeasurand"), value);
            }
        }
        public int IdParameter
        {
            get
            {
                // An empty cell reads as 0, the same as a stored 0, so callers can't tell the two
                // apart through this property.
                return prvek.Field<int?>(Sloupec("IdParameter")) ?? 0;
            }

            set
            {
                prvek.SetField(Sloupec("IdParameter"), value);
            }
        }
        public string Name
        {
            get
            {
                // Field<string> gives null for an empty cell; Mark reads the same way.
                return prvek.Field<string>(Sloupec("Name"));
            }

            set
            {
                prvek.SetField(Sloupec("Name"), value);
            }
        }
        public string Mark
        {
            get
            {
                return prvek.Field<string>(Sloupec("Mark"));
            }

            set
            {
                prvek.SetField(Sloupec("Mark"), value);
            }
        }

        public double Offset
        {
            get
            {
                // The defaults 0 for Offset and 1 for Digit hide an empty cell;
                // TemplateModbusPristroj.DigitOffsetIsNull reads both columns raw to tell that
                // case apart.
                return Realne("Offset") ?? 0;
            }

            set
            {
                prvek.SetField(Sloupec("Offset"), value);
            }
        }
        public double Digit
        {
            get
            {
                return Realne("Digit") ?? 1;
            }
            set
            {
                prvek.SetField(Sloupec("Digit"), value);
            }
        }

        public int Address
        {
            get
            {
                return Cislo("Address") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Address"), value);
            }
        }
        public int BitNumber
        {
            get
            {
                return Cislo("BitNumber") ?? 0;
            }

            set
            {
                prvek.SetField(Sloupec("BitNumber"), value);
            }
        }
        public int DeviceType
        {
            get
            {
                return prvek.Field<int?>(Sloupec("DeviceType")) ?? 0;
            }

            set
            {
                prvek.SetField(Sloupec("DeviceType"), value);
            }
        }

        // The quick-button map tables (PageMapWindow, PageMappingWindow) keep a row's page name
        // in their last column, where an SMS map keeps the number.
        public string NamePage
        {
            get
            {
                return prvek.Field<string>(Sloupec("TelephoneNumber"));
            }
            set
            {
                // Writing NamePage overwrites TelephoneNumber on the same row, and the other way
                // round, since both use one column.
                prvek.SetField(Sloupec("TelephoneNumber"), value);
            }
        }
        // 3G parametry
        public string TelephoneNumber
        {
            get
            {
                return prvek.Field<string>(Sloupec("TelephoneNumber"));
            }

            set
            {
                prvek.SetField(Sloupec("TelephoneNumber"), value);
            }
        }
        public int Channel
        {
            get
            {
                return Cislo("Channel") ?? 0;
            }

            set
            {
                prvek.SetField(Sloupec("Channel"), value);
            }
        }
        public int Modem
        {
            get
            {
                return Cislo("Modem") ?? 0;
            }

            set
            {
                prvek.SetField(Sloupec("Modem"), value);
            }
        }
        public string Contact
        {
            get
            {
                // A call map's columns may hold any value (ResourcesApp's MARModemMapaVOLANISW), and
                // a new row's contact is the number 0.
                object value = prvek[Sloupec("Contact")];
                return value is DBNull ? null : value.ToString();
            }

            set
            {
                // Writes a string, while the getter turns any stored value into text, so a stored
                // 0 reads back as "0".
                prvek.SetField(Sloupec("Contact"), value);
            }
        }
    }
    /// <summary>
    /// Adds a Modbus map row's record count, profile flag, type, read/write direction and group to
    /// the main map view.
    /// </summary>
    public class TemplateModbusMapa : TemplateHlavniMapy
    {
        public TemplateModbusMapa(DataRow _prvek) : base(_prvek)
        {
        }
        public int NumberRecords
        {
            get
            {
                return Cislo("NumberRecords") ?? 0;
            }

            set
            {
                prvek.SetField(Sloupec("NumberRecords"), value);
            }
        }
        public bool ProfileOfRecords
        {
            get
            {
                return Pravda("ProfileOfRecords") ?? false;
            }

            set
            {
                prvek.SetField(Sloupec("ProfileOfRecords"), value);
            }
        }
        public TYPMODBUS Type
        {
            get
            {
                // The int from Cislo is cast to the enum without a range check, so a number with
                // no named member passes through; only an empty cell becomes nicdef.
                return (TYPMODBUS?)Cislo("Type") ?? TYPMODBUS.nicdef;
            }

            set
            {
                prvek.SetField(Sloupec("Type"), (int)value);
            }
        }
        public MODBUS_RW RW
        {
            get
            {
                // An empty cell reads as MODBUS_RW.read, the same way Type falls back to nicdef.
                return (MODBUS_RW?)Cislo("RW") ?? MODBUS_RW.read;
            }

            set
            {
                prvek.SetField(Sloupec("RW"), (int)value);
            }
        }
        public string Group
        {
            get
            {
                return prvek.Field<string>(Sloupec("Group"));
            }

            set
            {
                prvek.SetField(Sloupec("Group"), value);
            }
        }
        public object[] ItemArray
        {
            get
            {
                // Gives or replaces all the row's column values at once, in column order,
                // bypassing Sloupec and the per-property defaults.
                return prvek.ItemArray;
            }
            set
            {
                prvek.ItemArray = value;
            }
        }
    }
    /// <summary>
    /// Device rows add measurand and query columns. These properties name their columns directly
    /// rather than through Sloupec, so the table must have columns with exactly these names or
    /// DataRow throws.
    /// </summary>
    public class TemplateModbusPristroj : TemplateHlavniMapy
    {
        public TemplateModbusPristroj(DataRow _prvek) : base(_prvek)
        {
        }
        public bool DigitOffsetIsNull
        {
            get
            {
                // True only when both cells are empty; the inherited Digit and Offset getters
                // would show 1 and 0 instead.
                return prvek.Field<double?>("Digit") == null && prvek.Field<double?>("Offset") == null;
            }
        }
        public int InputMeasurand
        {
            get
            {
                return prvek.Field<int?>("InputMeasurand") ?? 0;
            }

            set
            {
                prvek.SetField("InputMeasurand", value);
            }
        }
        public int Query
        {
            get
            {
                return prvek.Field<int?>("Query") ?? 0;
            }
            set
            {
                prvek.SetField("Query", value);
            }
        }

        public double OffsetMeasurand
        {
            get
            {
                return prvek.Field<double?>("OffsetMeasurand") ?? 0;
            }

            set
            {
                prvek.SetField("OffsetMeasurand", value);
            }
        }
        public double DigitMeasurand
        {
            get
            {
                // An empty cell reads as 1, as with the base Digit, while OffsetMeasurand reads an
                // empty cell as 0.
                return prvek.Field<double?>("DigitMeasurand") ?? 1;
            }
            set
            {
                prvek.SetField("DigitMeasurand", value);
            }
        }
        public byte DecimalPlaceMeasurand
        {
            get
            {
                // The int is cut to a byte, so a stored 300 reads as 44.
                return (byte)(prvek.Field<int?>("DecimalPlaceMeasurand") ?? 0);
            }

            set
            {
                prvek.SetField("DecimalPlaceMeasurand", value);
            }
        }
        public string UnitMeasurand
        {
            get
            {
                return prvek.Field<string>("UnitMeasurand");
            }

            set
            {
                prvek.SetField("UnitMeasurand", value);
            }
        }
        public int AddressQuery
        {
            get
            {
                return prvek.Field<int?>("AddressQuery") ?? 0;
            }

            set
            {
                prvek.SetField("AddressQuery", value);
            }
        }
        public int FunctionCode
        {
            get
            {
                return prvek.Field<int?>("FunctionCode") ?? 0;
            }

            set
            {
                prvek.SetField("FunctionCode", value);
            }
        }
        public int LengthQuery
        {
            get
            {
                return prvek.Field<int?>("LengthQuery") ?? 0;
            }

            set
            {
                prvek.SetField("LengthQuery", value);
            }
        }
    }

    /// <summary>
    /// Profile rows for SMS, with each int property reading an empty cell as 0 through Cislo.
    /// </summary>
    public class TemplateSMS_CTR : DataRowMapa
    {
        public TemplateSMS_CTR(DataRow _prvek) : base(_prvek)
        {
        }
        public int Profile
        {
            get
            {
                return Cislo("Profile") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Profile"), value);
            }
        }
        public byte Type_SMS_CTR
        {
            get
            {
                // Reads the column "Type" (the second of a profile table). Values above 255 lose
                // their high bits, so 260 reads as 4.
                return (byte)(Cislo("Type") ?? 0);
            }
            set
            {
                prvek.SetField(Sloupec("Type"), (int)value);
            }
        }
        public int Object
        {
            get
            {
                return Cislo("Object") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Object"), value);
            }
        }
        public int Frequency
        {
            get
            {
                return Cislo("Frequency") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Frequency"), value);
            }
        }
        public int Attribute
        {
            get
            {
                return Cislo("Attribute") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Attribute"), value);
            }
        }
    }
    /// <summary>
    /// Switching-schedule rows: a row type, a DST flag, and a start and a duration each split into
    /// day, hour, minute and second columns.
    /// </summary>
    public class TemplateSpinaci : Spinaci_Tarifni
    {
        public TemplateSpinaci(DataRow _prvek) : base(_prvek)
        {
        }
        public OKNO_AKCE TypeRow
        {
            get
            {
                // Field<int?> needs an int-typed column; an empty cell gives OKNO_AKCE.Spinace,
                // and any other number is cast to the enum unchecked.
                return (OKNO_AKCE?)prvek.Field<int?>(Sloupec("Type")) ?? OKNO_AKCE.Spinace;
            }
            set
            {
                prvek.SetField(Sloupec("Type"), (int)value);
            }
        }
        public bool DST
        {
            get
            {
                return prvek.Field<bool?>(Sloupec("DST")) ?? false;
            }

            set
            {
                prvek.SetField(Sloupec("DST"), value);
            }
        }

        #region Start pocatecni rozvrh
        public int Start_Day
        {
            get
            {
                // Each start part is read on its own, with 0 for an empty cell; nothing here
                // checks that hours or minutes stay in range or carries one part into another.
                return Cislo("Start_Day") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Start_Day"), value);
            }
        }
        public int Start_Hour
        {
            get
            {
                return Cislo("Start_Hour") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Start_Hour"), value);
            }
        }
        public int Start_Minute
        {
            get
            {
                return Cislo("Start_Minute") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Start_Minute"), value);
            }
        }
        public int Start_Second
        {
            get
            {
                return Cislo("Start_Second") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Start_Second"), value);
            }
        }
        #endregion

        #region Trvání
        public int Duration_Day
        {
            get
            {
                // Duration parts are likewise separate columns, each read as 0 when empty.
                return Cislo("Duration_Day") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Duration_Day"), value);
            }
        }
        public int Duration_Hour
        {
            get
            {
                return Cislo("Duration_Hour") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Duration_Hour"), value);
            }
        }
        public int Duration_Minute
        {
            get
            {
                return Cislo("Duration_Minute") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Duration_Minute"), value);
            }
        }
        public int Duration_second
        {
            get
            {
                return Cislo("Duration_second") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Duration_second"), value);
            }
        }
        #endregion

    }
    /// <summary>
    /// Tariff rows carry their own IdGroup with the same conversions as TemplateHlavniMapy, since
    /// this class does not derive from it, plus a start time, tariff numbers and an activation
    /// date.
    /// </summary>
    public class TemplateTarifni : Spinaci_Tarifni
    {
        public TemplateTarifni(DataRow _prvek) : base(_prvek)
        {
        }
        public uint IdGroup
        {
            get
            {
                // As in TemplateHlavniMapy, an empty cell throws and a negative stored int reads
                // as a large uint.
                return (uint)Convert.ToInt32(prvek[Sloupec("IdGroup")]);
            }

            set
            {
                prvek.SetField(Sloupec("IdGroup"), (int)value);
            }
        }

        #region Start pocatecni rozvrh
        public int Day
        {
            get
            {
                return Cislo("Day") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Day"), value);
            }
        }
        public int Hour
        {
            get
            {
                return Cislo("Hour") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Hour"), value);
            }
        }
        public int Minute
        {
            get
            {
                return Cislo("Minute") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Minute"), value);
            }
        }
        public int Second
        {
            get
            {
                return Cislo("Second") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Second"), value);
            }
        }
        #endregion

        public int Tariff
        {
            get
            {
                return Cislo("Tariff") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("Tariff"), value);
            }
        }
        public bool Active
        {
            get
            {
                // An empty cell reads as inactive.
                return prvek.Field<bool?>(Sloupec("Active")) ?? false;
            }

            set
            {
                prvek.SetField(Sloupec("Active"), value);
            }
        }
        public int TariffID
        {
            get
            {
                return Cislo("TariffID") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("TariffID"), value);
            }
        }
        public int TariffYear
        {
            get
            {
                return Cislo("TariffYear") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("TariffYear"), value);
            }
        }
        public int DefaultTarif
        {
            get
            {
                return Cislo("DefaultTarif") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("DefaultTarif"), value);
            }
        }
        public int PublicHoliday
        {
            get
            {
                return Cislo("PublicHoliday") ?? 0;
            }
            set
            {
                prvek.SetField(Sloupec("PublicHoliday"), value);
            }
        }
        public DateTime DateActivation
        {
            get
            {
                // An empty cell reads as the current time at each call and is not written back, so
                // two reads of the same empty row give different values.
                return prvek.Field<DateTime?>(Sloupec("DateActivation")) ?? DateTime.Now;
            }

            set
            {
                prvek.SetField(Sloupec("DateActivation"), value);
            }
        }
        public int StartDay
        {
            get
            {
                // StartDay and StartMonth are columns of their own, apart from Day and the other
                // start fields above; each reads an empty cell as 0.
                return Cislo("StartDay") ?? 0;
            }

            set
            {
                prvek.SetField(Sloupec("StartDay"), value);
            }
        }
        public int StartMonth
        {
            get
            {
                return Cislo("StartMonth") ?? 0;
            }

            set
            {
                prvek.SetField(Sloupec("StartMonth"), value);
            }
        }
    }
}
