using System.Data;

namespace Compass._Mapy
{
   /// <summary>
   /// Wraps a DataRow. Subclasses expose its columns as typed properties, and writes go straight
   /// into the row.
   /// </summary>
   public class DataRowMapa
   {
      public DataRow prvek;
      public DataRowMapa(DataRow _prvek)
      {
         prvek = _prvek;
      }
      // The map tables (the map windows' column builders, ModbusRowMapper.FillRow's columns) name
      // their columns through each program's own strings, in one order per kind: the 18 of a
      // Modbus map, the 10 of an SMS text map, the 19 of a switching-window table, the 23 of a
      // tariff table, the 4 of a call map and the 5 of an SMS-CTR profile table.
      internal static readonly string[] SloupceModbus = { "IdGroup", "Group", "Name", "Mark", "IdParameter", "VisualAddress", "TypeMeasurand", "NumberMeasurand", "Value", "RW", "Address", "BitNumber", "Type", "Digit", "Offset", "NumberRecords", "ProfileOfRecords", "DeviceType" };
      internal static readonly string[] SloupceSms = { "IdGroup", "Group", "Name", "Mark", "NumberMeasurand", "Value", "VisualAddress", "TypeMeasurand", "IdParameter", "TelephoneNumber" };
      internal static readonly string[] SloupceSpinaci = { "Enable", "Type", "Period", "DST", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday", "Start_Day", "Start_Hour", "Start_Minute", "Start_Second", "Duration_Day", "Duration_Hour", "Duration_Minute", "Duration_second" };
      internal static readonly string[] SloupceTarifni = { "IdGroup", "Enable", "Period", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday", "Day", "Hour", "Minute", "Second", "Tariff", "Active", "TariffID", "TariffYear", "DefaultTarif", "PublicHoliday", "DateActivation", "StartDay", "StartMonth" };
      internal static readonly string[] SloupceVolani = { "IdGroup", "Channel", "Modem", "Contact" };
      internal static readonly string[] SloupceSmsCtr = { "Profile", "Type", "Object", "Frequency", "Attribute" };
      internal static string[] Sloupce(DataTable table)
      {
         foreach (string[] sloupce in new string[][] { SloupceModbus, SloupceSms, SloupceSpinaci, SloupceTarifni, SloupceVolani, SloupceSmsCtr })
         {
            if (table.Columns.Count == sloupce.Length)
               return sloupce;
         }
         return new string[0];
      }
      /// <summary>
      /// A field's column: its own name where the table has it, else its place in a map table.
      /// </summary>
      protected string Sloupec(string name)
      {
         return Sloupec(prvek.Table, name);
      }
      internal static string Sloupec(DataTable table, string name)
      {
         int index = System.Array.IndexOf(Sloupce(table), name);
         if (table.Columns.Contains(name) || index < 0)
            return name;
         return table.Columns[index].ColumnName;
      }
      /// <summary>
      /// A whole-number field as int, whatever integer type the table's column or its writer keeps
      /// there (a byte, an enum, a uint); an empty cell gives null.
      /// </summary>
      protected int? Cislo(string name)
      {
         object value = prvek[Sloupec(name)];
         return value is System.DBNull ? null : System.Convert.ToInt32(value);
      }
      /// <summary>
      /// A number field as double, whatever the table's column or its writer keeps there (a float, a
      /// whole number, the text typed in a cell of no set type); an empty cell gives null.
      /// </summary>
      protected double? Realne(string name)
      {
         object value = prvek[Sloupec(name)];
         return value is System.DBNull ? null : System.Convert.ToDouble(value);
      }
      /// <summary>
      /// A flag as bool, whatever the table's column keeps there (a bool, or the weekday bit as a
      /// number); an empty cell gives null.
      /// </summary>
      protected bool? Pravda(string name)
      {
         object value = prvek[Sloupec(name)];
         return value is System.DBNull ? null : System.Convert.ToBoolean(value);
      }
      /// <summary>
      /// Reading DBNull into a non-nullable T throws, so pass a nullable T for columns that may be
      /// empty.
      /// </summary>
      protected T Field<T>(string columnName)
      {
         return DataRowExtensions.Field<T>(prvek, columnName);
      }
      /// <summary>
      /// Sets a value by column position, while the property setters below go by column name.
      /// </summary>
      protected void SetField<T>(int columnIndex, T value)
      {
         DataRowExtensions.SetField<T>(prvek, columnIndex, value);
      }
   }
   /// <summary>
   /// One weekly tariff switching row, made of an enable flag, a period and one flag per weekday.
   /// The columns must exist in the row's table, under their names or at their places in a
   /// map table (DataRowMapa.Sloupce), or the row indexer throws.
   /// </summary>
   public class Spinaci_Tarifni : DataRowMapa
   {
      public Spinaci_Tarifni(DataRow _prvek) : base(_prvek)
      {
      }
      public bool Enable
      {
         get
         {
            // An empty or DBNull cell reads as false.
            bool? stored = DataRowExtensions.Field<bool?>(prvek, Sloupec("Enable"));
            return stored.GetValueOrDefault();
         }
         set
         {
            // The setters always store a non-null value, so a cell written through this class
            // never reads back as missing.
            DataRowExtensions.SetField<bool>(prvek, Sloupec("Enable"), value);
         }
      }
      public Telves.Comms.Core.Enums.OKNO_PERIOD Period
      {
         get
         {
            int? stored = Cislo("Period");
            // The period is stored as an int and the cast is unchecked. Any number comes back as
            // is, including one not defined in OKNO_PERIOD, and an empty cell gives 0.
            return (Telves.Comms.Core.Enums.OKNO_PERIOD)stored.GetValueOrDefault();
         }
         set
         {
            DataRowExtensions.SetField<int>(prvek, Sloupec("Period"), (int)value);
         }
      }
      public bool Monday
      {
         get
         {
            bool? stored = Pravda("Monday");
            return stored.GetValueOrDefault();
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, Sloupec("Monday"), value);
         }
      }
      public bool Tuesday
      {
         get
         {
            bool? stored = Pravda("Tuesday");
            return stored.GetValueOrDefault();
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, Sloupec("Tuesday"), value);
         }
      }
      public bool Wednesday
      {
         get
         {
            bool? stored = Pravda("Wednesday");
            return stored.GetValueOrDefault();
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, Sloupec("Wednesday"), value);
         }
      }
      public bool Thursday
      {
         get
         {
            bool? stored = Pravda("Thursday");
            return stored.GetValueOrDefault();
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, Sloupec("Thursday"), value);
         }
      }
      public bool Friday
      {
         get
         {
            bool? stored = Pravda("Friday");
            return stored.GetValueOrDefault();
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, Sloupec("Friday"), value);
         }
      }
      public bool Saturday
      {
         get
         {
            bool? stored = Pravda("Saturday");
            return stored.GetValueOrDefault();
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, Sloupec("Saturday"), value);
         }
      }
      public bool Sunday
      {
         get
         {
            bool? stored = Pravda("Sunday");
            return stored.GetValueOrDefault();
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, Sloupec("Sunday"), value);
         }
      }
   }
}
