// Stand-in for the DevExpress printing library (DevExpress.XtraPrinting): writes the small PDF files that the report
// and control exports produce (text lines in a standard font, or one JPEG picture on a page).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DevExpress.XtraPrinting
{
    internal static class PdfSoubor
    {
        private const double SirkaA4 = 595, VyskaA4 = 842;

        /// <summary>Writes the lines on A4 pages, 60 lines a page; letters outside Latin-1 lose their accents.</summary>
        internal static void ZapisText(string path, IList<string> radky, bool naSirku)
        {
            double w = naSirku ? VyskaA4 : SirkaA4, h = naSirku ? SirkaA4 : VyskaA4;
            int naStranu = (int)((h - 80) / 12);
            List<byte[]> obsahy = new List<byte[]>();
            for (int start = 0; start == 0 || start < radky.Count; start += naStranu)
            {
                StringBuilder sb = new StringBuilder("BT /F1 9 Tf 12 TL 40 " + (h - 40).ToString(CultureInfo.InvariantCulture) + " Td\n");
                foreach (string radek in radky.Skip(start).Take(naStranu))
                    sb.Append('(').Append(Escapuj(radek)).Append(") '\n");
                sb.Append("ET");
                obsahy.Add(Encoding.Latin1.GetBytes(sb.ToString()));
            }
            Zapis(path, w, h, obsahy, null, 0, 0);
        }

        /// <summary>Writes one page holding the JPEG picture scaled to fit the page.</summary>
        internal static void ZapisObrazek(string path, byte[] jpeg, int sirka, int vyska, bool naSirku)
        {
            double w = naSirku ? VyskaA4 : SirkaA4, h = naSirku ? SirkaA4 : VyskaA4;
            double meritko = Math.Min((w - 20) / sirka, (h - 20) / vyska);
            string cm = string.Format(CultureInfo.InvariantCulture, "q {0:0.##} 0 0 {1:0.##} 10 {2:0.##} cm /Im1 Do Q", sirka * meritko, vyska * meritko, h - 10 - vyska * meritko);
            Zapis(path, w, h, new List<byte[]> { Encoding.ASCII.GetBytes(cm) }, jpeg, sirka, vyska);
        }

        private static string Escapuj(string text)
        {
            string bezDiakritiky = new string((text ?? string.Empty).Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
            StringBuilder sb = new StringBuilder();
            foreach (char c in bezDiakritiky)
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else if (c == '\t') sb.Append("    ");
                else if (c < 32) continue;
                else sb.Append(c > 255 ? '?' : c);
            }
            return sb.ToString();
        }

        private static void Zapis(string path, double w, double h, List<byte[]> obsahy, byte[] jpeg, int sirka, int vyska)
        {
            // objects: 1 catalog, 2 pages, 3 font, 4 image (if any), then page and content pairs
            List<byte[]> objekty = new List<byte[]>();
            int prvniStrana = jpeg == null ? 4 : 5;
            string deti = string.Join(" ", Enumerable.Range(0, obsahy.Count).Select(i => (prvniStrana + 2 * i) + " 0 R"));
            objekty.Add(Encoding.ASCII.GetBytes("<< /Type /Catalog /Pages 2 0 R >>"));
            objekty.Add(Encoding.ASCII.GetBytes("<< /Type /Pages /Kids [" + deti + "] /Count " + obsahy.Count + " >>"));
            objekty.Add(Encoding.ASCII.GetBytes("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"));
            if (jpeg != null)
                objekty.Add(Proud(string.Format("<< /Type /XObject /Subtype /Image /Width {0} /Height {1} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode", sirka, vyska), jpeg));
            string zdroje = "<< /Font << /F1 3 0 R >>" + (jpeg != null ? " /XObject << /Im1 4 0 R >>" : "") + " >>";
            for (int i = 0; i < obsahy.Count; i++)
            {
                objekty.Add(Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources {2} /Contents {3} 0 R >>", w, h, zdroje, prvniStrana + 2 * i + 1)));
                objekty.Add(Proud("<<", obsahy[i]));
            }
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                List<long> pozice = new List<long>();
                Pis(fs, "%PDF-1.4\n");
                for (int i = 0; i < objekty.Count; i++)
                {
                    pozice.Add(fs.Position);
                    Pis(fs, (i + 1) + " 0 obj\n");
                    fs.Write(objekty[i], 0, objekty[i].Length);
                    Pis(fs, "\nendobj\n");
                }
                long xref = fs.Position;
                Pis(fs, "xref\n0 " + (objekty.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long p in pozice)
                    Pis(fs, p.ToString("D10") + " 00000 n \n");
                Pis(fs, "trailer\n<< /Size " + (objekty.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            }
        }

        private static byte[] Proud(string slovnik, byte[] data)
        {
            byte[] hlava = Encoding.ASCII.GetBytes(slovnik + " /Length " + data.Length + " >>\nstream\n");
            byte[] pata = Encoding.ASCII.GetBytes("\nendstream");
            return hlava.Concat(data).Concat(pata).ToArray();
        }

        private static void Pis(Stream s, string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            s.Write(b, 0, b.Length);
        }
    }
}
