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
      /// <summary>
      /// Reading DBNull into a non-nullable T throws, so pass a nullable T for columns that may be
      /// empty.
      /// </summary>
      protected T Field<T>(string columnName)
      {
         T value = DataRowExtensions.Field<T>(prvek, columnName);
         return value;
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
   /// The column names must exist in the row's table, or the row indexer throws.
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
            bool? stored = DataRowExtensions.Field<bool?>(prvek, "Enable");
            bool value = stored.GetValueOrDefault();
            return value;
         }
         set
         {
            // The setters always store a non-null value, so a cell written through this class
            // never reads back as missing.
            DataRowExtensions.SetField<bool>(prvek, "Enable", value);
         }
      }
      public Telves.Comms.Core.Enums.OKNO_PERIOD Period
      {
         get
         {
            int? stored = DataRowExtensions.Field<int?>(prvek, "Period");
            // The period is stored as an int and the cast is unchecked. Any number comes back as
            // is, including one not defined in OKNO_PERIOD, and an empty cell gives 0.
            Telves.Comms.Core.Enums.OKNO_PERIOD value = (Telves.Comms.Core.Enums.OKNO_PERIOD)stored.GetValueOrDefault();
            return value;
         }
         set
         {
            DataRowExtensions.SetField<int>(prvek, "Period", (int)value);
         }
      }
      public bool Monday
      {
         get
         {
            bool? stored = DataRowExtensions.Field<bool?>(prvek, "Monday");
            bool value = stored.GetValueOrDefault();
            return value;
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, "Monday", value);
         }
      }
      public bool Tuesday
      {
         get
         {
            bool? stored = DataRowExtensions.Field<bool?>(prvek, "Tuesday");
            bool value = stored.GetValueOrDefault();
            return value;
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, "Tuesday", value);
         }
      }
      public bool Wednesday
      {
         get
         {
            bool? stored = DataRowExtensions.Field<bool?>(prvek, "Wednesday");
            bool value = stored.GetValueOrDefault();
            return value;
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, "Wednesday", value);
         }
      }
      public bool Thursday
      {
         get
         {
            bool? stored = DataRowExtensions.Field<bool?>(prvek, "Thursday");
            bool value = stored.GetValueOrDefault();
            return value;
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, "Thursday", value);
         }
      }
      public bool Friday
      {
         get
         {
            bool? stored = DataRowExtensions.Field<bool?>(prvek, "Friday");
            bool value = stored.GetValueOrDefault();
            return value;
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, "Friday", value);
         }
      }
      public bool Saturday
      {
         get
         {
            bool? stored = DataRowExtensions.Field<bool?>(prvek, "Saturday");
            bool value = stored.GetValueOrDefault();
            return value;
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, "Saturday", value);
         }
      }
      public bool Sunday
      {
         get
         {
            bool? stored = DataRowExtensions.Field<bool?>(prvek, "Sunday");
            bool value = stored.GetValueOrDefault();
            return value;
         }
         set
         {
            DataRowExtensions.SetField<bool>(prvek, "Sunday", value);
         }
      }
   }
}
