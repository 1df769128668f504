// Stand-in for the GPRSNorm library (GPRSNorm.Norm): reads a GPRS communication archive file, one record a line,
// checks that it holds records no longer than the given limit, and writes the records as a text log.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GPRSNorm
{
    public partial class Norm
    {
        /// <summary>Reads the records of the archive: its non-empty lines.</summary>
        public List<string> Parse(string soubor)
        {
            return File.ReadAllLines(soubor).Where(r => r.Trim().Length > 0).ToList();
        }

        /// <summary>Checks the archive file: it must exist and hold records no longer than maxDelkaZaznamu.</summary>
        public State ParseCommunicationArchive(uint maxDelkaZaznamu, bool kontrola, int pocet, string soubor, bool log, bool prepsat)
        {
            if (!File.Exists(soubor))
                return State.ChybaSouboru;
            List<string> zaznamy = Parse(soubor);
            if (zaznamy.Count == 0 || zaznamy.Any(z => z.Length > maxDelkaZaznamu))
                return State.Nevyhovuje;
            return State.Vyhovuje;
        }

        public void SaveAsLog(string soubor, List<string> zaznamy)
        {
            File.WriteAllLines(soubor, zaznamy);
        }
    }
}
