// Stand-in for the device-communication library Telves.Comms: PARAM, the static class of the device data model (its nested types are in PARAM/) and its static helpers.

using System;
using System.Collections.Generic;
using System.Data;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        private static readonly Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTITYPU> vlastnostiTypu = new Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTITYPU>();

        /// <summary>The properties of an object type; one instance per type, so that what is set stays.</summary>
        public static VLASTNOSTITYPU DejVlastnostiTypu(this Telves.Comms.Core.Enums.TYP typ)
        {
            lock (vlastnostiTypu)
            {
                if (!vlastnostiTypu.TryGetValue(typ, out VLASTNOSTITYPU v)) vlastnostiTypu[typ] = v = new VLASTNOSTITYPU { Typ = typ };
                return v;
            }
        }
        /// <summary>The base type whose marks the type shares; the stand-in keeps no table of derived types, so each type is its own base.</summary>
        public static Telves.Comms.Core.Enums.TYP PrevedNaZakladniTypZnacky(Telves.Comms.Core.Enums.TYP typ, bool vstupy, bool vystupy)
        {
            return typ;
        }

        /// <summary>The double-precision counter type of a type: the stand-in's types have no separate double variants, so the type stays.</summary>
        public static Telves.Comms.Core.Enums.TYP PrevedTypNaDouble(Telves.Comms.Core.Enums.TYP typ)
        {
            return typ;
        }

        /// <summary>The table of CTR ids and names.</summary>
        public static CTRITEM[] CTR_List { get; set; } = new CTRITEM[0];

        /// <summary>The index in CTR_List of the entry with the given id, or -1.</summary>
        public static int ctrFindInd(ushort id)
        {
            return Array.FindIndex(CTR_List, x => x._ID == id);
        }

        /// <summary>The mark of the object of the given type and number in the tree of the given node (the type and number when the tree has no such object).</summary>
        public static string DejOznaceni(Telves.Comms.Core.Enums.TYP typ, byte cislo, Telves.Comms.Core.Enums.ZNACKY znacka, TreeNodeStructure node)
        {
            OBJEKTCISLODATA o = node?.TreeStructure?.FindObjectTypCislo(typ, cislo);
            return o != null ? o.DejOznaceni(znacka) : typ.ToString() + cislo;
        }

        private static readonly Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTIZARIZENI> vlastnostiZarizeni = new Dictionary<Telves.Comms.Core.Enums.TYP, VLASTNOSTIZARIZENI>();

        /// <summary>The properties of a device type; one instance per type, so that what is set stays.</summary>
        public static VLASTNOSTIZARIZENI DejVlastnostiZarizeni(this Telves.Comms.Core.Enums.TYP typ)
        {
            lock (vlastnostiZarizeni)
            {
                if (!vlastnostiZarizeni.TryGetValue(typ, out VLASTNOSTIZARIZENI v)) vlastnostiZarizeni[typ] = v = new VLASTNOSTIZARIZENI();
                return v;
            }
        }
        /// <summary>The actual values of the tree that the data file holds: one node per quantity.</summary>
        public static ActualStructure CreateActualStructureFromContentDT(ContentDT contentDT, bool jenZobrazovane = false)
        {
            // The actual information carries the time of the reading, which the instant-values windows show.
            ActualStructure actual = new ActualStructure { Nodes = new List<ActualNodeStructure>(), ActualInformation = new ACTUAL_INFORMATION { Cas = new DATETIMEFabric(DateTime.Now) } };
            TreeStructure tree = contentDT?.treeStructure;
            if (tree == null) return actual;
            foreach (OBJEKTCISLODATA o in tree.ListOfVeliciny(x => x is VELICINADATA))
            {
                VELICINADATA v = (VELICINADATA)o;
                if (jenZobrazovane && !v.Bit_Zobrazovat) continue;
                actual.Nodes.Add(new ActualNodeStructure { Name = v.Nazev, Mark = v.Oznaceni, Velicina = v, Unit = v.Jednotky });
            }
            return actual;
        }

        /// <summary>The archive of the given kind and time range that the data file holds (columns and rows start empty in the stand-in).</summary>
        public static ArchiveStructure CreateArchiveStructureFromDT(ContentDT contentDT, Telves.Comms.Core.Enums.ARCHIVETYPE typArchivu, DateTime od, DateTime? @do = null, bool vse = false, bool setup = false, bool kontrola = false)
        {
            return new ArchiveStructure { typArchive = typArchivu, treeStructure = contentDT?.treeStructure, Columns = new List<ARCHIVECOLUMN>(), Rows = new List<ARCHIVEROW>() };
        }

        /// <summary>A tree from the constant parameters and the parameter structure in the stand-in's format.</summary>
        public static TreeStructure CreateTreeStructureFromArray(byte[] konstanty, byte[] parametry, bool EXP = false)
        {
            TreeStructure tree = CreateTreeStructureFromDT(new System.IO.MemoryStream(parametry ?? new byte[0]));
            tree.ConstParam = new SYSTEMDATAKONST();
            if (konstanty != null) tree.ConstParam.Deserialize(new System.IO.MemoryStream(konstanty));
            return tree;
        }

        /// <summary>A tree read back from what TreeStructure.Serialize wrote.</summary>
        public static TreeStructure CreateTreeStructureFromDT(System.IO.MemoryStream stream, bool EXP = false)
        {
            return TreeStructure.Deserialize(stream);
        }

        /// <summary>The full mark of an object: its mark, with its name where the mode asks for it.</summary>
        public static string DejCelouZnackuPromennych(object objekt, MODDEJCELOUZNACKUPROMENNYCH mod, TreeNodeStructure node = null, bool sJednotkou = false)
        {
            if (!(objekt is OBJEKTCISLODATA o)) return objekt?.ToString() ?? string.Empty;
            string text = o.Oznaceni;
            if ((mod & (MODDEJCELOUZNACKUPROMENNYCH.Nazev | MODDEJCELOUZNACKUPROMENNYCH.OznaceniANazev)) != 0) text += " " + o.Nazev;
            if (sJednotkou && o is VELICINADATA v && !string.IsNullOrEmpty(v.Jednotky)) text += " [" + v.Jednotky + "]";
            return text;
        }

        /// <summary>Resets the object's settable values to their defaults.</summary>
        public static void DejDataDefault(object objekt, bool vse)
        {
            if (objekt == null) return;
            foreach (System.Reflection.PropertyInfo p in objekt.GetType().GetProperties())
            {
                if (!p.CanWrite || p.GetIndexParameters().Length > 0 || !p.Name.StartsWith("Bit_")) continue;
                if (p.PropertyType == typeof(bool)) p.SetValue(objekt, false);
            }
        }

        /// <summary>The lines describing a GWF encoder memory (one line per 4 bytes).</summary>
        public static void DejDigit_Decoder_GWF(object umi, object data, ref List<string> radky, object p4 = null, bool p5 = false)
        {
            DejRadkyPameti(data as byte[], ref radky);
        }

        /// <summary>The lines describing an SCR module memory (one line per 4 bytes).</summary>
        public static void DejDigit_Decoder_SCR(object umi, object data, ref List<string> radky, object p4 = null, bool p5 = false)
        {
            DejRadkyPameti(data as byte[], ref radky);
        }

        private static void DejRadkyPameti(byte[] data, ref List<string> radky)
        {
            if (radky == null) radky = new List<string>();
            if (data == null) return;
            for (int i = 0; i + 4 <= data.Length; i += 4) radky.Add(string.Format("{0:X4}: {1}", i, BitConverter.ToString(data, i, 4)));
        }

        /// <summary>The name of an object (its text for anything that is not a numbered object).</summary>
        public static string DejNazev(object objekt)
        {
            return objekt is OBJEKTCISLODATA o ? o.Nazev : objekt?.ToString() ?? string.Empty;
        }

        /// <summary>The name of a device object with its number.</summary>
        public static string DejNazevZarizeni(OBJEKTDATA objekt, int cislo)
        {
            return (objekt is OBJEKTCISLODATA o ? o.Nazev : objekt?.Typ.ToString()) + " " + cislo;
        }

        /// <summary>The log text of a binary quantity for the given state.</summary>
        public static string DejTextProLog01(bool stav, OBJEKTDATA objekt)
        {
            VELICINABINDATA b = objekt as VELICINABINDATA;
            if (b == null) return stav ? "1" : "0";
            return stav ? b.TextProLog1 : b.TextProLog0;
        }

        /// <summary>The software kind of the device: the stand-in reads it from the device constants' variant.</summary>
        public static int DejTypSW(object konstParametry)
        {
            return konstParametry is EntityFabric e ? (int)e.VariantaPristroje : 0;
        }

        /// <summary>Whether the object may be edited: it is in a tree.</summary>
        public static bool DejZdaEnable(OBJEKTDATA objekt)
        {
            return objekt != null && objekt.OwnerTreeNodeStructure != null;
        }

        /// <summary>Where the value of an object comes from: the index of the object in its tree (-1 when it has none), with its mark.</summary>
        public static int DejZdrojHodnoty(object objekt, int typ, ref int index, ref string text)
        {
            OBJEKTCISLODATA o = objekt as OBJEKTCISLODATA;
            if (o?.OwnerTreeStructure == null) { index = -1; return -1; }
            index = o.OwnerTreeStructure.ListOfPoradiZobrazeni().IndexOf(o);
            text = o.Oznaceni;
            return index;
        }

        /// <summary>Whether another object of the node's type uses the same input.</summary>
        public static bool ExistujeParovyCitacKorCitacPrutok(object node, bool vcetneSebe = false)
        {
            return ExistujeParovyObjekt(node);
        }

        public static bool ExistujeParovyCitacSmerCitac(object node, bool vcetneSebe = false)
        {
            return ExistujeParovyObjekt(node);
        }

        public static bool ExistujeParovyCitacSmerPrutok(object node, bool vcetneSebe = false)
        {
            return ExistujeParovyObjekt(node);
        }

        private static bool ExistujeParovyObjekt(object node)
        {
            VELICINADATA v = (node as TreeNodeStructure)?.Tag as VELICINADATA ?? node as VELICINADATA;
            if (v?.OwnerTreeStructure == null) return false;
            foreach (OBJEKTCISLODATA o in v.OwnerTreeStructure.ListOfVeliciny(x => x is VELICINADATA))
            {
                if (!ReferenceEquals(o, v) && ((VELICINADATA)o).Vstup == v.Vstup && o.Typ != v.Typ) return true;
            }
            return false;
        }

        /// <summary>The actual value node of the object of the given type and number.</summary>
        public static ActualNodeStructure GetActualNodeStructure(System.Collections.IList nodes, Telves.Comms.Core.Enums.TYP typ, int cislo)
        {
            if (nodes == null) return null;
            foreach (object n in nodes)
            {
                if (n is ActualNodeStructure a && a.Velicina != null && a.Velicina.Typ == typ && a.Velicina.Cislo == cislo) return a;
            }
            return null;
        }

        /// <summary>The tree node (searched through the children too) whose object has the given type and number.</summary>
        public static TreeNodeStructure GetNodeStructure(System.Collections.IList nodes, Telves.Comms.Core.Enums.TYP typ, byte cislo)
        {
            if (nodes == null) return null;
            foreach (object n in nodes)
            {
                if (!(n is TreeNodeStructure node)) continue;
                if (node.Tag is OBJEKTCISLODATA o && o.Typ == typ && o.Cislo == cislo) return node;
                TreeNodeStructure found = GetNodeStructure(node.Nodes, typ, cislo);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The protocol codes the device can use; the stand-in offers every known protocol.</summary>
        public static List<byte> GetProtocols(Telves.Comms.Core.Enums.TYP typ, object konstParametry)
        {
            List<byte> list = new List<byte>();
            foreach (Telves.Comms.Core.Enums.PROTOCOLS p in Enum.GetValues(typeof(Telves.Comms.Core.Enums.PROTOCOLS))) if ((int)p >= 0 && (int)p < 256) list.Add((byte)p);
            return list;
        }

        /// <summary>The OEM variants as a table (ID, Name).</summary>
        public static DataTable GetVersionOEM()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Name", typeof(string));
            foreach (Telves.Comms.Core.Enums.OEM_Version v in Enum.GetValues(typeof(Telves.Comms.Core.Enums.OEM_Version))) table.Rows.Add((int)v, v.ToString());
            return table;
        }

        /// <summary>Whether one more object of the type fits into the tree of the given node or tree.</summary>
        public static bool JePocetVelicinMensiNezMax(object stromNeboUzel, Telves.Comms.Core.Enums.TYP typ, object vlastnosti = null)
        {
            TreeStructure tree = stromNeboUzel as TreeStructure ?? (stromNeboUzel as TreeNodeStructure)?.TreeStructure;
            if (tree == null) return true;
            int pocet = tree.ListOfVeliciny(x => x.Typ == typ).Count;
            return pocet < DejPocetMAXIMALNIPOCETZARIZENI(typ);
        }

        /// <summary>Whether the type is the named class or derives from it.</summary>
        public static bool JeTridaZdedena(Type typ, string nazevTridy)
        {
            for (Type t = typ; t != null; t = t.BaseType)
            {
                if (t.FullName != null && t.FullName.Replace('+', '.') == nazevTridy) return true;
            }
            return false;
        }

        /// <summary>Whether the type is the given class or derives from it.</summary>
        public static bool JeTridaZdedena(Type typ, Type trida)
        {
            return typ != null && trida != null && (typ == trida || typ.IsSubclassOf(trida));
        }

        /// <summary>Whether the equation uses the quantity.</summary>
        public static bool JeVelicinaVRovnici(VELICINADATA velicina, ROVNICEDATA rovnice)
        {
            return rovnice != null && rovnice.JeVelicinaVRovnici(velicina);
        }

        /// <summary>The number of objects of the type in the node's tree that use the input (0 = the input is free); with no input given (-1), the number a new object of the type takes, the first that no object of the type in the tree holds.</summary>
        public static int JeVolnyVstup(TreeNodeStructure node, object typ, int vstup, object vlastnosti = null)
        {
            TreeStructure tree = node?.TreeStructure;
            if (tree == null) return 0;
            int n = 0;
            if (vstup < 0 && typ is Telves.Comms.Core.Enums.TYP novy)
            {
                while (tree.ListOfVeliciny(x => x.Typ == novy && x.Cislo == n).Count > 0) n++;
                return n;
            }
            foreach (OBJEKTCISLODATA o in tree.ListOfVeliciny(x => x is VELICINADATA))
            {
                if (((VELICINADATA)o).Vstup == vstup && (typ == null || !(typ is Telves.Comms.Core.Enums.TYP t) || o.Typ == t)) n++;
            }
            return n;
        }

        /// <summary>Whether an object of the type may still be added under the node.</summary>
        public static bool JeVolnyVstupDefault(TreeNodeStructure node, object typ, int vstup = -1, object vlastnosti = null)
        {
            return typ is Telves.Comms.Core.Enums.TYP t ? JePocetVelicinMensiNezMax(node, t) : true;
        }

        public static bool Je_OEM_Pakistan(this Telves.Comms.Core.Enums.OEM_Version? oem)
        {
            return oem.HasValue && oem.Value.ToString().IndexOf("Pakistan", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>Fills the list with the numbered objects of the object's tree that it may be linked to.</summary>
        public static void NaplnNastavComboVazby(ListStructure list, int typ, OBJEKTDATA objekt, bool sPrazdnou)
        {
            list.Items.Clear();
            if (sPrazdnou) list.Items.Add(new ListNodeStructure { Text = string.Empty });
            if (objekt?.OwnerTreeStructure == null) return;
            foreach (OBJEKTCISLODATA o in objekt.OwnerTreeStructure.ListOfVeliciny(x => !ReferenceEquals(x, objekt)))
            {
                list.Items.Add(new ListNodeStructure { Tag = o, Text = o.Oznaceni });
            }
        }

        /// <summary>The same list for a binding kind given as an object type.</summary>
        public static void NaplnNastavComboVazby(ListStructure list, Telves.Comms.Core.Enums.TYP typ, OBJEKTDATA objekt, bool sPrazdnou)
        {
            NaplnNastavComboVazby(list, (int)typ, objekt, sPrazdnou);
        }

        /// <summary>Sets the measuring period of the node's quantity and of the quantities under it, and as the smallest period of the node's other objects (the system, devices).</summary>
        public static void PeriodMeasureChange(TreeStructure tree, TreeNodeStructure node, int perioda = 0)
        {
            if (node == null) return;
            if (node.Tag is VELICINADATA v && perioda > 0) v.PeriodaMereniSekund = (ushort)perioda;
            else if (node.Tag is OBJEKTCISLODATA o && perioda > 0) o.NejmensiPeriodaSekund = (ushort)perioda;
            foreach (TreeNodeStructure child in node.Nodes) PeriodMeasureChange(tree, child, perioda);
        }

        public static void PeriodMeasureNodeChange(TreeNodeStructure node, TreeNodeStructure od, TreeNodeStructure @do, object p4)
        {
            if (od?.Tag is VELICINADATA a && @do?.Tag is VELICINADATA b) b.PeriodaMereniSekund = a.PeriodaMereniSekund;
        }

        /// <summary>Copies the settings of the node's quantity to the quantities derived from it (the nodes under it).</summary>
        public static void PrepisDoOdvozeneVeliciny(TreeStructure tree, TreeNodeStructure node, bool vse)
        {
            if (!(node?.Tag is VELICINADATA zdroj)) return;
            foreach (TreeNodeStructure child in node.Nodes)
            {
                if (child.Tag is VELICINADATA v) { v.Jednotky = zdroj.Jednotky; v.PeriodaMereniSekund = zdroj.PeriodaMereniSekund; }
            }
        }

        /// <summary>Swaps the byte order of a 32-bit value.</summary>
        public static uint ProhodLong(uint value)
        {
            return (value >> 24) | ((value >> 8) & 0xFF00) | ((value << 8) & 0xFF0000) | (value << 24);
        }

        /// <summary>The big-endian 16-bit value at the offset.</summary>
        public static uint ProhodShort(byte[] data, int offset = 0)
        {
            return (uint)(data[offset] << 8 | data[offset + 1]);
        }

        /// <summary>Swaps the byte order of a 16-bit value.</summary>
        public static ushort ProhodShort(ushort value)
        {
            return (ushort)((value >> 8) | (value << 8));
        }

        /// <summary>Moves the links of the object from one number to another.</summary>
        public static void ProhodZavislost(OBJEKTDATA objekt, byte z, byte na)
        {
            if (objekt?.OwnerTreeStructure == null) return;
            foreach (OBJEKTCISLODATA o in objekt.OwnerTreeStructure.ListOfPoradiZobrazeni())
            {
                if (o.Typ == objekt.Typ && o.Cislo == z) o.Cislo = na;
            }
        }

        /// <summary>The object has taken a new number: the other object of its type that held it takes the number the object had.</summary>
        public static void ProhodZavislost(OBJEKTCISLODATA objekt, byte puvodni)
        {
            if (objekt?.OwnerTreeStructure == null) return;
            foreach (OBJEKTCISLODATA o in objekt.OwnerTreeStructure.ListOfPoradiZobrazeni())
            {
                if (o != objekt && o.Typ == objekt.Typ && o.Cislo == objekt.Cislo) o.Cislo = puvodni;
            }
        }

        private static readonly List<KeyValuePair<object, UserRequest>> userRequests = new List<KeyValuePair<object, UserRequest>>();

        /// <summary>Registers the handler through which the library asks the program.</summary>
        public static void RegisterUserReq(object owner, UserRequest handler, EventReturn defaultAnswer)
        {
            lock (userRequests) userRequests.Add(new KeyValuePair<object, UserRequest>(owner, handler));
        }

        /// <summary>The archive as a table: one column per archive column, one row per archive row.</summary>
        public static DataTable SetDataTableFromArchiveStructure(ArchiveStructure archiv)
        {
            DataTable table = new DataTable();
            if (archiv?.Columns == null) return table;
            foreach (ARCHIVECOLUMN c in archiv.Columns) table.Columns.Add(c.ColumnName, typeof(string));
            if (archiv.Rows != null)
            {
                foreach (ARCHIVEROW r in archiv.Rows) table.Rows.Add(r.Values == null ? new object[0] : r.Values.ToArray());
            }
            return table;
        }

        public static DataTable SetDataTableFromArchiveStructure_SetupArchive_part(ArchiveStructure archiv)
        {
            return SetDataTableFromArchiveStructure(archiv);
        }

        /// <summary>Whether the text is an IP address.</summary>
        public static bool TextNaIP(this string text, string ip)
        {
            return System.Net.IPAddress.TryParse(text, out _);
        }

        /// <summary>Whether the text is an IP address with an optional ":port"; the port is returned.</summary>
        public static bool TextNaIPaPORT(this string text, string ip, ref ushort port)
        {
            if (string.IsNullOrEmpty(text)) return false;
            int i = text.LastIndexOf(':');
            if (i > 0 && ushort.TryParse(text.Substring(i + 1), out ushort p)) { port = p; text = text.Substring(0, i); }
            return System.Net.IPAddress.TryParse(text, out _);
        }

        /// <summary>How the actual value of the node is edited (0 = not editable).</summary>
        public static int TypeEditActualValue(object node, ActualValueSetup.TYPEVALUE typ)
        {
            return node == null ? 0 : (int)typ;
        }

        /// <summary>Whether the device type has the ELCOR3 extensions; the stand-in knows of none.</summary>
        public static bool Umi_ELCOR3(Telves.Comms.Core.Enums.TYP typ)
        {
            return false;
        }

        /// <summary>Whether the device supports group passwords: one of its property bits.</summary>
        public static bool Umi_HeslaSkupin(object konstParametry)
        {
            return Umi_Vlastnost(konstParametry, 0);
        }

        /// <summary>Whether the device property bit is set in the device constants.</summary>
        public static bool Umi_Vlastnost(object konstParametry, int bit)
        {
            int[] vlastnosti = (konstParametry as EntityFabric)?.VlastnostiPristroje;
            if (vlastnosti == null || bit < 0 || bit / 32 >= vlastnosti.Length) return false;
            return (vlastnosti[bit / 32] & (1 << (bit % 32))) != 0;
        }

        public static bool Umi_a_ma_CidloLite(object konstParametry)
        {
            return Umi_Vlastnost(konstParametry, 1);
        }

        /// <summary>The version of the status-bit table of the device: the stand-in reads it from the device constants' variant.</summary>
        public static int VerzeProMaticiBityStatusu(object konstParametry)
        {
            return konstParametry is EntityFabric e ? (int)e.VariantaPristroje : 0;
        }

        /// <summary>Moves the links of the quantity of the given type from one number to another in the tree.</summary>
        public static bool VymenZavislostiNaVm(Telves.Comms.Core.Enums.TYP typ, int z, int na, TreeStructure tree)
        {
            OBJEKTCISLODATA o = tree?.FindObjectTypCislo(typ, z);
            if (o == null) return false;
            o.Cislo = (byte)na;
            return true;
        }

        /// <summary>The display digits of a counter: the stand-in keeps the digits the object holds.</summary>
        public static void VypoctiCitacDigit(object objekt)
        {
        }

        public static void VypoctiEnergieDigit(object objekt)
        {
        }

        public static void VypoctiPrutokPrepZakladniDigit(object objekt)
        {
        }

        public static void VypoctiPrutokZakladniZobrazovaciDigit(object objekt)
        {
        }

        /// <summary>The user area of the data: the stand-in keeps it plain, so nothing is changed.</summary>
        public static void XorujUZIVATELSKE(byte[] data, int delka)
        {
        }

        /// <summary>Sets the characters of the text from the start index on (count of them) to the given character.</summary>
        public static string memset(string text, int znak, int od, int pocet)
        {
            if (text == null) return null;
            char[] c = text.ToCharArray();
            for (int i = od; i < od + pocet && i < c.Length; i++) c[i] = (char)znak;
            return new string(c);
        }

        /// <summary>Copies the counter's measuring period to the flows that use its input.</summary>
        public static void propisPerioduDoPrutoku(CITACDATA citac)
        {
            if (citac?.OwnerTreeStructure == null) return;
            foreach (OBJEKTCISLODATA o in citac.OwnerTreeStructure.ListOfVeliciny(x => x is PRUTOKDATA))
            {
                if (((PRUTOKDATA)o).Vstup == citac.Vstup) ((PRUTOKDATA)o).PeriodaMereniSekund = citac.PeriodaMereniSekund;
            }
        }

        public static KONSTANTY KONST { get; } = new KONSTANTY();
        public static JAZYKFROMTO ArrayStringJazykFromTo { get; } = new JAZYKFROMTO();
        /// <summary>The library resources; the stand-in has no texts and gives each key back as its token.</summary>
        public static System.Resources.ResourceManager resourceManager { get; } = new TokenResourceManager();
        public static BITSTATUSU[,] BityStatusu { get; set; } = new BITSTATUSU[0, 0];
        public static bool[,] ExistenceStavovehoBituPristroje { get; set; } = new bool[0, 0];
        /// <summary>The most objects of a type that a tree may hold (one byte of numbers).</summary>
        public static int DejPocetMAXIMALNIPOCETZARIZENI(Telves.Comms.Core.Enums.TYP typ)
        {
            return 255;
        }
        /// <summary>The shortest measuring period of the quantity: its own period, at least the given minimum.</summary>
        public static ushort dejMinPeriodaCitacPrutok(VELICINADATA velicina, int minimum)
        {
            return (ushort)Math.Max(velicina?.PeriodaMereniSekund ?? 0, minimum);
        }

        /// <summary>Sets the measuring period of the object (and of the quantities under it).</summary>
        public static void PeriodMeasureChange(object objekt, int perioda)
        {
            if (objekt is OBJEKTDATA o && o.OwnerTreeNodeStructure != null) PeriodMeasureChange(o.OwnerTreeStructure, o.OwnerTreeNodeStructure, perioda);
            else if (objekt is VELICINADATA v) v.PeriodaMereniSekund = (ushort)perioda;
        }

        /// <summary>The actual values read from a device stream (the stand-in's plain format of one value per quantity) for the tree.</summary>
        public static ActualStructure CreateActualStructureFromDT(System.IO.MemoryStream stream, TreeStructure tree, bool jenZobrazovane = false)
        {
            ActualStructure actual = CreateActualStructureFromContentDT(new ContentDT { treeStructure = tree }, jenZobrazovane);
            if (stream == null) return actual;
            stream.Position = 0;
            string[] lines = new System.IO.StreamReader(stream).ReadToEnd().Split('\n');
            for (int i = 0; i < actual.Nodes.Count && i < lines.Length; i++)
            {
                if (double.TryParse(lines[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double v)) { actual.Nodes[i].Value = v; actual.Nodes[i].ValueString = lines[i].Trim(); }
            }
            return actual;
        }

        /// <summary>The status text of the diagnostic of the given kind: the number of values and the raw bytes.</summary>
        public static string GetActualStatusString(Telves.Comms.Core.Enums.TYPDIAGNOSTIKY typ, TreeStructure tree, ActualStructure actual, byte[] data)
        {
            return typ + ": " + (actual?.Nodes?.Count ?? 0) + (data == null ? string.Empty : " " + BitConverter.ToString(data));
        }

        /// <summary>The part of the stream from the offset on.</summary>
        public static System.IO.MemoryStream SubStreamForObject(System.IO.MemoryStream stream, int offset)
        {
            byte[] all = stream.ToArray();
            if (offset >= all.Length) return new System.IO.MemoryStream();
            return new System.IO.MemoryStream(all, offset, all.Length - offset);
        }

        /// <summary>The index of the row of the device in the status-bit existence table: its status-bit table version.</summary>
        public static int PoradiPristrojeExistenceBitu(EntityFabric konstParametry)
        {
            return VerzeProMaticiBityStatusu(konstParametry);
        }

        /// <summary>A float stored by the device: IEEE single, little-endian, at the offset.</summary>
        public static float HonzaFloatToFloat(byte[] data, int offset)
        {
            return BitConverter.ToSingle(data, offset);
        }

        /// <summary>The module configuration as text: one hex byte pair per module entry of four bytes.</summary>
        public static string DejStringKonfiguraceModulu(byte[] data, Telves.Comms.Core.Enums.TYP typ)
        {
            if (data == null) return string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i + 4 <= data.Length; i += 4) sb.AppendLine(BitConverter.ToString(data, i, 4));
            return sb.ToString();
        }

        /// <summary>The index of the measuring period of the object in Constants.PeriodaCas (-1 when it is not there).</summary>
        public static int DejItemIndexPeriodyMereniData(object objekt)
        {
            int perioda = (objekt as VELICINADATA)?.PeriodaMereniSekund ?? -1;
            return Array.IndexOf(Telves.Comms.Core.Constants.PeriodaCas, (ushort)Math.Max(0, perioda));
        }

        /// <summary>The gas devices (temperature and pressure) that the editors add under their dialogs' names and cast to TLAKELGASDATA: POCIT and TLAK (the calculator's and ResourcesApp's CommSetupWindow, ParamEditor's AddDeviceDialog), CHYBA_PS_DATAV_OK and CHYBA_PS_DATAV_CHYBA (GridApplication's SettingsWindow2).</summary>
        private static readonly Telves.Comms.Core.Enums.TYP[] PlynovaZarizeni = { Telves.Comms.Core.Enums.TYP.POCIT, Telves.Comms.Core.Enums.TYP.TLAK, Telves.Comms.Core.Enums.TYP.CHYBA_PS_DATAV_OK, Telves.Comms.Core.Enums.TYP.CHYBA_PS_DATAV_CHYBA };

        /// <summary>The channel types that the editors' free-input add makes, one per channel tab, and the class their channel lists cast each to: the meter (53) CITACDATA, binary inputs and outputs (31, 51) BINARDATA, analog inputs and outputs (30, 50) ANALOGDATA, the pulse output (52) IMPVYSTUPDATA (CalculatorApp ParameterEditorWindow.ListSelection.cs:273-301, ResourcesApp's twin Resources/DetailPage.PortedMembers.cs:11428-11456), and those of ParamEditor's channel page (GetTypeForHeaderIndex), as its node editor casts them by number (ParameterWindow.SelectedNode): analog inputs and outputs (30, 50), binary inputs and outputs (31, 51), pulse outputs (52); its meter input is the meter CITAC (53), a CITACDATA by its name. The quantities that the editors' modem add makes on the hardware's modem inputs (VLASTNOSTIZARIZENI) and casts to VELICINADATA, and the class of each: the signal strength, battery voltage and battery capacity, measured values that the add gives the data-archive tick, an analog quantity (ANALOGDATA: the calculator's and ResourcesApp's SKALARINT, GridApplication's ANALOG_IN, ParamEditor's VelicinaAnalog), as the battery diagnostics find the modem's battery capacity as an ANALOGDATA of the hardware on its input (BatteryDiagnostics.cs:740-745, ArchiveReportBuilder.cs:522-529); the power states, which it gives the binary-archive tick, a binary quantity (VELICINABINDATA: BOOLEANCUSTOMDATA, BINARY_IN, VelicinaStav) (CalculatorApp ParameterEditorWindow.DisplayOrder.cs:270-353, ResourcesApp Resources/DetailPage.PortedMembers.cs:4566-4645, GridApplication ParameterWindow.ModemItems.cs:62-148, ParamEditor ParameterWindow.StructureCompletion.cs:25-107).</summary>
        private static readonly Dictionary<Telves.Comms.Core.Enums.TYP, Type> TridyKanalu = new Dictionary<Telves.Comms.Core.Enums.TYP, Type> { { Telves.Comms.Core.Enums.TYP.BINARNI_VSTUP_DEVICE, typeof(CITACDATA) }, { Telves.Comms.Core.Enums.TYP.BINARNI_VSTUP_KANALU, typeof(CITACDATA) }, { Telves.Comms.Core.Enums.TYP.VELICINAANAL, typeof(ANALOGDATA) }, { Telves.Comms.Core.Enums.TYP.VELICINAANALVYSTUP, typeof(ANALOGDATA) }, { Telves.Comms.Core.Enums.TYP.VELICINABIN, typeof(BINARDATA) }, { Telves.Comms.Core.Enums.TYP.VELICINABINVYSTUP, typeof(BINARDATA) }, { Telves.Comms.Core.Enums.TYP.VELICINAIMPVYSTUP, typeof(IMPVYSTUPDATA) }, { Telves.Comms.Core.Enums.TYP.SKALARINT, typeof(ANALOGDATA) }, { Telves.Comms.Core.Enums.TYP.ANALOG_IN, typeof(ANALOGDATA) }, { Telves.Comms.Core.Enums.TYP.VelicinaAnalog, typeof(ANALOGDATA) }, { Telves.Comms.Core.Enums.TYP.Stav_DIN, typeof(VELICINABINDATA) } };

        /// <summary>The class of its own that CreateClassData makes the type's objects as: a gas device (PlynovaZarizeni) a TLAKELGASDATA, the setpoint UPSDATA (TYP 70) a SETPOINTDATA, a channel type or modem quantity its class (TridyKanalu), another type the nested class named after the type (one of its TYP names, with or without its underscores, + "DATA", or the name itself where it is a class name such as CITACDATA); null where the type has none (CreateClassData then makes a plain quantity).</summary>
        private static Type TridaTypu(Telves.Comms.Core.Enums.TYP typ)
        {
            Type t = Array.IndexOf(PlynovaZarizeni, typ) >= 0 ? typeof(TLAKELGASDATA) : typ == Telves.Comms.Core.Enums.TYP.UPSDATA ? typeof(SETPOINTDATA) : TridyKanalu.TryGetValue(typ, out Type kanal) ? kanal : Array.Find(Array.ConvertAll(Enum.GetNames(typeof(Telves.Comms.Core.Enums.TYP)), n => Enum.Parse<Telves.Comms.Core.Enums.TYP>(n) == typ ? typeof(PARAM).GetNestedType(n + "DATA") ?? typeof(PARAM).GetNestedType(n.Replace("_", string.Empty) + "DATA") ?? (n.EndsWith("DATA") ? typeof(PARAM).GetNestedType(n) : null) : null), x => x != null);
            return t != null && typeof(OBJEKTDATA).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null ? t : null;
        }

        /// <summary>A new object for the type: a gas device (PlynovaZarizeni) is a TLAKELGASDATA, the setpoint UPSDATA (TYP 70) a SETPOINTDATA, a channel type or modem quantity its class (TridyKanalu), the meter (53) that channel tab 1 adds read at SLOW5, the period that tab lists, as is every program's meter (CalculatorApp ParameterEditorWindow.DataSourceLists.cs:360, .ListSelection.cs:702-704, ResourcesApp's twin); another type, the nested class named after the type (one of its TYP names, with or without its underscores, + "DATA", or the name itself where it is a class name such as CITACDATA), else a quantity; numbered after the last object of that type in the tree.</summary>
        public static OBJEKTDATA CreateClassData(Telves.Comms.Core.Enums.TYP typ, TreeStructure tree, object rodic = null)
        {
            Type t = TridaTypu(typ);
            OBJEKTDATA o = t != null ? (OBJEKTDATA)Activator.CreateInstance(t) : new VELICINADATA();
            o.Typ = typ;
            if (o is VELICINADATA kanal1 && typ == Telves.Comms.Core.Enums.TYP.BINARNI_VSTUP_KANALU) kanal1.Perioda = Telves.Comms.Core.Enums.TYP_PERIODA.SLOW5;
            if (o is OBJEKTCISLODATA c && tree != null) c.Cislo = (byte)tree.ListOfVeliciny(x => x.Typ == typ).Count;
            if (rodic is OBJEKTDATA p) o.Parent = p;
            return o;
        }

        /// <summary>The whole archive of the given kind that the data file holds, with no time range.</summary>
        public static ArchiveStructure CreateArchiveStructureFromDT(ContentDT contentDT, Telves.Comms.Core.Enums.ARCHIVETYPE typArchivu, bool vse)
        {
            return CreateArchiveStructureFromDT(contentDT, typArchivu, DateTime.MinValue, DateTime.MaxValue, vse);
        }
    }
}
