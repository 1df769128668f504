/*
 * Tests for the shared helper library: the CultureHelper language switch, icon lookups, the
 * dictionaries that fill combo boxes, the archive bits that CommonParam sets and reads, and a few
 * conversions of text and enums. CultureHelper keeps its choice in static members, so every
 * culture test sets an id first, and the thread-culture test restores the thread's cultures when
 * it ends. The data-set tests build a small tree of system, device and child objects. They tick
 * each item that naplnDS lists by calling nastavBit, then list the items again and expect every
 * tick to be read back. The last test saves a tree through a temporary SQLite file to show that
 * the resource prefix and DatabaseStore fit together.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using CommonCore;
using KeyManager;
using Telves.Comms.Core.DataFabric;
using Xunit;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Enums;

namespace App.Tests
{
    public class CommonCoreTests
    {
        // Language switch: the id picks the culture, the decimal separator, the one language flag
        // and the date formats.
        [Theory]
        [InlineData(16, "en-SG", ".", CultureHelper.DATUM_FORMAT, true, false)]
        [InlineData(1, "en-US", ".", CultureHelper.DATUM_FORMAT_US, false, true)]
        [InlineData(99, "en-US", ".", CultureHelper.DATUM_FORMAT_US, false, true)]
        [InlineData(3, "cs-CZ", null, CultureHelper.DATUM_FORMAT, false, false)]
        public void NastavJazykID_SetsCultureFlagsAndFormats(int id, string culture, string separator, string format, bool engUs, bool engGb)
        {
            // The id is the only input, and the five assertions below all read static members that
            // this call sets.
            CultureHelper.nastavJazykID(id);

            Assert.Equal(culture, CultureHelper.zvolenyCulture.Name);
            // A null separator in the data means no fixed separator is expected; the chosen
            // culture must show the same separator as the current culture.
            Assert.Equal(separator ?? CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator,
                CultureHelper.zvolenyCulture.NumberFormat.NumberDecimalSeparator);
            Assert.Equal(format, CultureHelper.FormatCasu);
            Assert.Equal(engUs, CultureHelper.JeENG_US);
            Assert.Equal(engGb, CultureHelper.JeENG_GB);
        }

        [Fact]
        public void NastavJazykID_ObsoleteIdClearsFlagsButKeepsCulture()
        {
            // Id 1 sets JeENG_GB (see the data row for id 1 above). Setting it first makes the
            // next step prove that id 11 clears the flag rather than merely finding it clear.
            CultureHelper.nastavJazykID(1);
            CultureHelper.nastavJazykID(11);

            // The culture chosen for id 1 is kept, because id 11 changes only the flags.
            Assert.Equal("en-US", CultureHelper.zvolenyCulture.Name);
            Assert.False(CultureHelper.JeENG_GB);
        }

        [Fact]
        public void NastavCulture_AppliesChosenCultureOrArgumentToThread()
        {
            // Both thread cultures are saved here, because nastavCulture changes the running
            // thread and that change would carry into later tests on the same thread.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            CultureInfo beforeUi = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Id 15 is expected to give de-DE. With no argument, nastavCulture applies the
                // chosen culture to the thread, including its UI culture.
                CultureHelper.nastavJazykID(15);
                CultureHelper.nastavCulture();
                Assert.Equal("de-DE", CultureHelper.dejCulture().Name);
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);

                // A culture passed as an argument replaces the chosen one, and dejCulture then
                // returns that culture.
                CultureHelper.nastavCulture(CultureInfo.InvariantCulture);
                Assert.Equal(CultureInfo.InvariantCulture, CultureHelper.dejCulture());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
                Thread.CurrentThread.CurrentUICulture = beforeUi;
            }
        }

        // Icon lookup: type -> icon code -> name; a type past the table gives "brak", a code
        // without a name gives the resource text for "not found".
        [Theory]
        [InlineData(1, "bookmarks_white")]
        [InlineData(8, "bookmark_white")]
        [InlineData(200, "brak")]
        public void Ikony_TypeGivesIconName(byte typ, string nazev)
        {
            // This is a two-step lookup: DejTypIcony turns the type into an icon code, and
            // DejStringIkony turns the code into a name. Type 200 is past the table and gives
            // "brak".
            Assert.Equal(nazev, Ikony.DejStringIkony(Ikony.DejTypIcony(typ)));
        }

        [Fact]
        public void Ikony_UnknownCodeGivesNotFoundText()
        {
            Assert.Equal(CommonCore.Properties.Resources.sNenalezeno, Ikony.DejStringIkony(80));
            // The not-found text must not be empty; otherwise the equality check above would hold
            // too easily.
            Assert.False(string.IsNullOrEmpty(Ikony.DejStringIkony(80)));
        }

        [Fact]
        public void Dict_Zobrazeni_KeysAreIndexes()
        {
            Dictionary<object, string> dict = CommonParam.Dict_Zobrazeni(new[] { "a", "b", "c" });

            // The keys are compared as boxed ints, so the helper must key the dictionary with int
            // positions and not another numeric type.
            Assert.Equal(new object[] { 0, 1, 2 }, dict.Keys);
            Assert.Equal("c", dict[2]);
        }

        [Fact]
        public void Dict_Zobrazeni_Hodnoty_PairsValuesWithTexts()
        {
            Dictionary<object, string> dict = CommonParam.Dict_Zobrazeni_Hodnoty(
                CommonParam.TxtPoleObjemyVystup_hodnoty, new[] { "NF", "VF", "E", "I" });

            // Each value is paired with the text at the same position, so "E", the third text,
            // gets the key 3.
            Assert.Equal(new object[] { 0, 1, 3, 4 }, dict.Keys);
            Assert.Equal("E", dict[3]);
        }

        [Fact]
        public void Dict_OD_DO_UpperBoundIsExcluded()
        {
            Dictionary<object, string> dict = CommonParam.Dict_OD_DO(3, 6);

            // The upper bound is excluded: Dict_OD_DO(3, 6) gives keys 3, 4 and 5, and each value
            // is its key as text.
            Assert.Equal(new object[] { 3, 4, 5 }, dict.Keys);
            Assert.Equal("5", dict[5]);
        }
        // Baud rates offered per line: keys are indexes into Constants.Rychlosti (last -1: up to
        // its end).
        [Theory]
        [InlineData(CommonParam.KOMUNIKACE.IR, false, 3, 6)]
        [InlineData(CommonParam.KOMUNIKACE.IR, true, 3, -1)]
        [InlineData(CommonParam.KOMUNIKACE.RS232_CelysystemRychlost, false, 3, -1)]
        [InlineData(CommonParam.KOMUNIKACE.RS232_Port1Rychlost, true, 1, -1)]
        public void Dict_Rychlosti_OffersSpeedsByLineAndDevice(CommonParam.KOMUNIKACE komunikace, bool elcor3, int first, int last)
        {
            // A last index of -1 in the data stands for the final index of Constants.Rychlosti.
            if (last < 0) last = Telves.Comms.Core.Constants.Rychlosti.Length - 1;
            TreeStructure tree = new TreeStructure { SystemData = new SYSTEMDATA { Umi_ELCOR3 = elcor3 } };

            Dictionary<object, string> dict = CommonParam.Dict_Rychlosti(tree, komunikace);

            // The offered speeds must be one unbroken run of indexes. For example, IR without
            // ELCOR3 gives 3 to 6, and IR with ELCOR3 runs from 3 to the end of the table.
            Assert.Equal(Enumerable.Range(first, last - first + 1).Cast<object>(), dict.Keys);
            Assert.Equal(Telves.Comms.Core.Constants.Rychlosti[first].ToString(), dict[first]);
        }

        [Fact]
        public void Dict_Rychlosti_IrFlagOverloadLimitsIrSpeeds()
        {
            TreeStructure tree = new TreeStructure { SystemData = new SYSTEMDATA() };

            Assert.Equal(new object[] { 3, 4, 5, 6 }, CommonParam.Dict_Rychlosti(tree, true).Keys);
            // A count of Length - 3 matches the number of indexes from 3 up to the last one.
            Assert.Equal(Telves.Comms.Core.Constants.Rychlosti.Length - 3, CommonParam.Dict_Rychlosti(tree, false).Count);
        }

        // Archive buttons set the bit of the quantity they name.
        [Fact]
        public void NastavBit_SetsArchiveBitsOfQuantity()
        {
            VELICINADATA velicina = new VELICINADATA { Typ = TYP.Binarni_Vystup };

            // Each data set sets a different bit: DENNI sets the daily archive bit,
            // OKAMZITE_HODNOTY sets Bit_Zobrazovat, and METROLOGICKE_ON_OFF makes
            // jeVelicinaMetrologicka true. The monthly bit is left untouched.
            CommonParam.nastavBit(velicina, CommonParam.TYP_DS.DENNI, true);
            CommonParam.nastavBit(velicina, CommonParam.TYP_DS.OKAMZITE_HODNOTY, true);
            CommonParam.nastavBit(velicina, CommonParam.TYP_DS.METROLOGICKE_ON_OFF, true);

            Assert.True(velicina.Bit_ArchivDenni);
            Assert.True(velicina.Bit_Zobrazovat);
            Assert.False(velicina.Bit_ArchivMesicni);
            Assert.True(CommonParam.jeVelicinaMetrologicka(velicina));
        }

        [Fact]
        public void NastavBit_DeviceAlarmAndCallBits()
        {
            ZARIZENIDATA zarizeni = new ZARIZENIDATA();

            CommonParam.nastavBit(zarizeni, CommonParam.TYP_DS.ALARMY, true);
            // On a device, DENNI must not touch the call bit. Only ALARMY is expected to set a bit
            // here.
            CommonParam.nastavBit(zarizeni, CommonParam.TYP_DS.DENNI, true);

            Assert.True(zarizeni.Bit_Alarm);
            Assert.False(zarizeni.Bit_Volat);
        }

        // Output enable: only output types carry it, and dejBoolVystup reads back what nastavBit set.
        [Theory]
        [InlineData(TYP.Binarni_Vystup, true)]
        [InlineData(TYP.Puls_Vystup_Objem, true)]
        [InlineData(TYP.Casovac, false)]
        public void VystupniSignaly_SetAndReadBack(TYP typ, bool vystup)
        {
            VELICINADATA velicina = new VELICINADATA { Typ = typ };

            CommonParam.nastavBit(velicina, CommonParam.TYP_DS.VYSTUPNI_SIGNALY, true);

            // For a timer, setting the bit leaves nothing that can be read back, and umiArchivovat
            // must agree with dejBoolVystup.
            Assert.Equal(vystup, CommonParam.dejBoolVystup(velicina));
            Assert.Equal(vystup, CommonParam.umiArchivovat(CommonParam.TYP_DS.VYSTUPNI_SIGNALY, velicina));
        }

        [Fact]
        public void DejBoolVystup_AnalogOutputReadsSecondEnableBit()
        {
            // An analog output reports its output enable from Bit_VystupPovolen2.
            ANALOGDATA analog = new ANALOGDATA { Typ = TYP.Analogovy_Vystup, Bit_VystupPovolen2 = true };

            Assert.True(CommonParam.dejBoolVystup(analog));
        }

        // Job: the objects the programs add are listed in the data structure's data sets: the outputs a
        // channel tab adds (analog 50, pulse 52, binary 51) in the output signals, the binary input 31,
        // the setpoint 70 and the diagnostics 13 in the alarms, the meter 53 and analog input 30 in the
        // daily archive, the modem add's measured quantities and power state and windows in the data
        // and binary archives it names DS_ULOZ/MERENI/P_GsmSilaSignalu and DS_ZMEN/STAVY/P_PoruchaPresnostKomp,
        // GridApplication's window add in the binary archive it names TYP_DS_Setup;
        // the tick set there is what the list and the panel read back.
        [Theory]
        [InlineData(CommonParam.TYP_DS.VYSTUPNI_SIGNALY, new[] { TYP.VELICINAANALVYSTUP, TYP.VELICINAIMPVYSTUP, TYP.VELICINABINVYSTUP })]
        [InlineData(CommonParam.TYP_DS.ALARMY, new[] { TYP.VELICINABIN, TYP.UPSDATA, TYP.DIAGNOSTIKA })]
        [InlineData(CommonParam.TYP_DS.DENNI, new[] { TYP.CITAC, TYP.VELICINAANAL })]
        [InlineData(CommonParam.TYP_DS.DS_ULOZ, new[] { TYP.SKALARINT, TYP.ANALOG_IN })]
        [InlineData(CommonParam.TYP_DS.STAVY, new[] { TYP.BINARY_IN, TYP.OKNO })]
        [InlineData(CommonParam.TYP_DS.TYP_DS_Setup, new[] { TYP.WindowSetup })]
        public void DataSet_ListsTheAddedObjectsAndKeepsTheirTick(CommonParam.TYP_DS ds, TYP[] typy)
        {
            TreeStructure tree = new TreeStructure();
            // The chained assignment puts the same SYSTEMDATA in both tree.SystemData and the root
            // node, so code that reads either one sees the same object.
            TreeNodeStructure device = tree.Nodes.Add(tree.SystemData = new SYSTEMDATA()).Nodes.Add(new ZARIZENIDATA());
            foreach (TYP typ in typy)
                device.Add(typ, 0);

            // First pass: every item listed for the data set is ticked through its Tag object.
            foreach (CommonParam.DS_ITEM item in CommonParam.naplnDS(tree, ds))
                CommonParam.nastavBit((OBJEKTDATA)item.Tag, ds, true);

            List<CommonParam.DS_ITEM> items = CommonParam.naplnDS(tree, ds).ToList();
            // The list may hold more than the added objects. Only its first entries must be the
            // added types, in the order they were added, but Assert.All below requires every
            // listed item to be ticked.
            Assert.Equal(typy, items.Select(i => ((OBJEKTDATA)i.Tag).Typ).Take(typy.Length));
            Assert.All(items, i => Assert.True(i.BoolCheckBox));
        }

        // Job: a time window's alarm and call ticks (data sets 8 and 9), written by class, are
        // read back as set and as cleared.
        [Theory]
        [InlineData(CommonParam.TYP_DS.ALARMY)]
        [InlineData(CommonParam.TYP_DS.VOLAT_DISPECINK)]
        public void TimeWindow_AlarmAndCallTicksAreReadBack(CommonParam.TYP_DS ds)
        {
            TreeStructure tree = new TreeStructure();
            // Single() below requires that exactly one item, this time window, is listed for each
            // of the two data sets.
            tree.Nodes.Add(new SYSTEMDATA()).Nodes.Add(new ZARIZENIDATA()).Add(TYP.OKNO, 0);

            // The tick is set and then cleared, so a flag that only sets and never clears would
            // fail on the second round.
            foreach (bool stav in new[] { true, false })
            {
                CommonParam.nastavBit((OBJEKTDATA)CommonParam.naplnDS(tree, ds).Single().Tag, ds, stav);
                Assert.Equal(stav, CommonParam.naplnDS(tree, ds).Single().BoolCheckBox);
            }
        }

        // Job: the calculator's first data-structure toggle (dSALL) lists the data archive, whose
        // list ends with the system, and the tick set there is what the list reads back.
        [Fact]
        public void DatovyArchiv_FirstToggleListsTheSystemAndKeepsItsTick()
        {
            TreeStructure tree = new TreeStructure();
            tree.Nodes.Add(tree.SystemData = new SYSTEMDATA());

            // A tree holding only the system node must list exactly one item for dSALL.
            CommonParam.DS_ITEM system = CommonParam.naplnDS(tree, CommonParam.TYP_DS.dSALL).Single();
            CommonParam.nastavBit((OBJEKTDATA)system.Tag, CommonParam.TYP_DS.dSALL, true);

            // The dSALL tick is kept in Bit_DatovyArchiv.
            Assert.True(tree.SystemData.Bit_DatovyArchiv);
            Assert.True(CommonParam.naplnDS(tree, CommonParam.TYP_DS.dSALL).Single().BoolCheckBox);
        }

        [Theory]
        [InlineData("Stanice 1 (05.02)", "Stanice 1")]
        [InlineData("Stanice", "Stanice")]
        public void DejNazevSystemuBezAdresy_CutsAddress(string text, string nazev)
        {
            TreeStructure tree = new TreeStructure();
            // The text from the opening parenthesis onward is cut, along with the space in front
            // of it: "Stanice 1 (05.02)" gives "Stanice 1".
            tree.Nodes.Add(new SYSTEMDATA()).Text = text;

            Assert.Equal(nazev, CommonParam.dejNazevSystemuBezAdresy(tree));
        }

        [Fact]
        public void DejNazevSystemuBezAdresy_EmptyTitleGivesNotFound()
        {
            TreeStructure tree = new TreeStructure();
            tree.Nodes.Add(new SYSTEMDATA()).Text = "(05.02)";

            // A title that is only the address gives text starting with the not-found resource,
            // and a null tree gives an empty string.
            Assert.StartsWith(CommonCore.Properties.Resources.sNenalezeno, CommonParam.dejNazevSystemuBezAdresy(tree));
            Assert.Equal(string.Empty, CommonParam.dejNazevSystemuBezAdresy(null));
        }

        [Fact]
        public void DejInfoFW_SplitsVersionAndCrc()
        {
            TreeStructure tree = new TreeStructure
            {
                ConstParam = new SYSTEMDATAKONST
                {
                    VerzeAppFW = "APP v 1.23, ABCD",
                    VerzeLoaderFW = "LDR v 2.0, 0001",
                    VerzeMetrFW_E3 = "MET v 3.4.5, FFFF"
                }
            };

            // The version is expected between "v " and the comma, and the CRC after the comma:
            // "LDR v 2.0, 0001" gives the CRC "0001". The metrology version is read from
            // VerzeMetrFW_E3.
            CommonParam.InfoFW info = CommonParam.dejInfoFW(tree);

            Assert.Equal("1.23", info.fw_A);
            Assert.Equal("3.4.5", info.fw_M);
            Assert.Equal("0001", info.crc_L);
            // No key version is set in the test data, so fw_A_key stays null.
            Assert.Null(info.fw_A_key);
        }

        [Theory]
        [InlineData("Modbus TCP", PROTOCOLS.Modbus_TCP)]
        [InlineData("SMOG P3", PROTOCOLS.Smog_P3)]
        [InlineData("unilog SmartSCADA", PROTOCOLS.unilog)]
        [InlineData("neznamy", PROTOCOLS.SpojovaciRozhrani)]
        public void SelectProtocolFromString_MapsMenuNames(string nazev, PROTOCOLS protokol)
        {
            // A name that matches no menu entry falls back to SpojovaciRozhrani.
            Assert.Equal(protokol, CommonParam.selectProtocolFromString(nazev));
        }

        [Fact]
        public void ProtocolListNamesFirstEntryByOem()
        {
            List<string> seznam = CommonParam.SeznamProtokoluProgram_RenamePelmelio(OEM_Version.DE_Int);

            // Only the first entry is renamed for the OEM, so the two lists differ there but keep
            // the same length.
            Assert.Equal(CommonParam.dejNazevPelmelioProtokol(OEM_Version.DE_Int), seznam[0]);
            Assert.NotEqual(seznam[0], CommonParam.SeznamProtokoluProgram[0]);
            Assert.Equal(CommonParam.SeznamProtokoluProgram.Count, seznam.Count);
        }

        [Theory]
        [InlineData(SUB_COMMAND.DENNI, ARCHIVETYPE.DENNI)]
        [InlineData(SUB_COMMAND.ALARMY_TABULKA, ARCHIVETYPE.ALARMY_TABULKA)]
        [InlineData(SUB_COMMAND.None, ARCHIVETYPE.NAKUMULACNI_BINARNI)]
        public void Preved_SUB_COMMAND_Na_ARCHIVTYPE(SUB_COMMAND sub, ARCHIVETYPE archiv)
        {
            // SUB_COMMAND.None maps to NAKUMULACNI_BINARNI rather than to an error.
            Assert.Equal(archiv, CommonParam.preved_SUB_COMMAND_Na_ARCHIVTYPE(sub));
        }

        [Theory]
        [InlineData(2, BitControl_Modem.U_Blox)]
        [InlineData(7, BitControl_Modem.ZADNY)]
        public void DejMaskaModem_FromComboIndex(int index, BitControl_Modem maska)
        {
            // Combo index 7 gives ZADNY.
            Assert.Equal(maska, CommonParam.dejMaskaModem(index));
        }

        // Without a factory HASP key only the user key kinds are offered.
        [Fact]
        public void Dict_Klice_WithoutFactoryKeyOffersUserKeys()
        {
            Dictionary<object, string> klice = CommonParam.Dict_Klice();

            // The result depends on the machine running the test: the assertions assume no factory
            // HASP key is attached.
            Assert.Contains(EnumKey.Tovarni, klice.Keys);
            Assert.DoesNotContain(EnumKey.FixedKey, klice.Keys);
        }

        // Job (CalculatorApp, archive database picked in FileSelectWindow, then the wizard's connect
        // step keeps the read tree in it): Resources.timeStamp followed by the file's full path
        // is the connection string that DatabaseStore opens.
        [Fact]
        public void TimeStamp_StartsTheArchiveConnectionDatabaseStoreOpens()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".db3");
            // GetFullPath makes the path absolute before it is joined to the resource prefix to
            // form the connection string.
            string connection = CommonCore.Properties.Resources.timeStamp + System.IO.Path.GetFullPath(file);
            try
            {
                TreeStructure tree = new TreeStructure { SystemData = new SYSTEMDATA(), ConstParam = new SYSTEMDATAKONST() };
                DatabaseStore store = new DatabaseStore();

                store.SaveTreeStructure(connection, tree);

                Assert.Single(store.ReadTable(connection, "ReportData").Rows);
            }
            finally
            {
                // Pooled SQLite connections can keep the file open, so the pools are cleared
                // before the file is deleted.
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                System.IO.File.Delete(file);
            }
        }
    }
}
