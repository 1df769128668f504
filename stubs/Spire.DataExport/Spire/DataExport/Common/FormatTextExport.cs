// Stand-in for the Spire.DataExport library (Spire.DataExport.Common.FormatTextExport): an export that writes values as text in the formats of DataFormats.
using System;
using System.Globalization;

namespace Spire.DataExport.Common
{
    public abstract class FormatTextExport : ExportBase
    {
        public FormatTextExport()
        {
            DataFormats = new DataFormats();
        }

        public DataFormats DataFormats { get; private set; }

        internal CultureInfo Kultura
        {
            get { return string.IsNullOrEmpty(DataFormats.CultureName) ? CultureInfo.CurrentCulture : new CultureInfo(DataFormats.CultureName); }
        }

        /// <summary>Writes one value; a format text given for its column wins over DataFormats.</summary>
        internal string Formatuj(object hodnota, string formatSloupce)
        {
            CultureInfo kultura = Kultura;
            if (hodnota == null || hodnota is DBNull)
                return string.Empty;
            if (hodnota is DateTime)
                return ((DateTime)hodnota).ToString(formatSloupce ?? DataFormats.DateTime, kultura);
            if (hodnota is TimeSpan)
                return ((TimeSpan)hodnota).ToString(formatSloupce ?? "c", kultura);
            if (hodnota is double || hodnota is float)
                return Convert.ToDouble(hodnota).ToString(formatSloupce ?? DataFormats.Float, kultura);
            if (hodnota is decimal)
                return ((decimal)hodnota).ToString(formatSloupce ?? DataFormats.Currency, kultura);
            IFormattable f = hodnota as IFormattable;
            return f != null ? f.ToString(formatSloupce, kultura) : hodnota.ToString();
        }
    }
}
