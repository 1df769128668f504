// Stand-in for the device-communication library Telves.Comms: PARAM.TreeStructure, the device tree (nodes holding the *DATA objects) with its lookups.

using System;
using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TreeStructure
        {
            public TreeStructure()
            {
                Nodes = new TreeNodeStructureCollection(this, null);
                ListChyb = new TreeErrorList();
                ListWarning = new TreeErrorList();
            }

            public TreeNodeStructureCollection Nodes { get; private set; }
            public TreeNodeStructure SelectedNode { get; set; }
            public SYSTEMDATA SystemData { get; set; }
            public SYSTEMDATAKONST ConstParam { get; set; }
            public HWMELCOR2DATA ZarizeniHW { get; set; }
            public TreeErrorList ListChyb { get; set; }
            public TreeErrorList ListWarning { get; set; }

            /// <summary>All nodes in depth-first order (a node before its children).</summary>
            public IEnumerable<TreeNodeStructure> ListOfNodes(Func<TreeNodeStructure, bool> filtr = null)
            {
                Stack<TreeNodeStructure> stack = new Stack<TreeNodeStructure>();
                for (int i = Nodes.Count - 1; i >= 0; i--) stack.Push(Nodes[i]);
                while (stack.Count > 0)
                {
                    TreeNodeStructure node = stack.Pop();
                    if (filtr == null || filtr(node)) yield return node;
                    for (int i = node.Nodes.Count - 1; i >= 0; i--) stack.Push(node.Nodes[i]);
                }
            }

            /// <summary>The node at the given position when the whole tree is walked depth-first.</summary>
            public TreeNodeStructure GetTreeNodeAbsoluteIndex(int index)
            {
                int i = 0;
                foreach (TreeNodeStructure node in ListOfNodes())
                {
                    if (i++ == index) return node;
                }
                return null;
            }

            /// <summary>The number of top nodes, or of all nodes when flatViev (the flat view of the whole tree) is set.</summary>
            public int GetNodeCount(bool flatViev)
            {
                if (!flatViev) return Nodes.Count;
                int n = 0;
                foreach (TreeNodeStructure node in ListOfNodes()) n++;
                return n;
            }

            /// <summary>The objects of all nodes.</summary>
            public List<OBJEKTDATA> ListOfAll(Func<OBJEKTDATA, bool> filtr = null)
            {
                List<OBJEKTDATA> list = new List<OBJEKTDATA>();
                foreach (TreeNodeStructure node in ListOfNodes()) if (node.Tag != null && (filtr == null || filtr(node.Tag))) list.Add(node.Tag);
                return list;
            }

            /// <summary>The numbered objects of the tree that the filter accepts (all with no filter).</summary>
            public List<OBJEKTCISLODATA> ListOfVeliciny(Func<OBJEKTCISLODATA, bool> filtr = null)
            {
                List<OBJEKTCISLODATA> list = new List<OBJEKTCISLODATA>();
                foreach (TreeNodeStructure node in ListOfNodes())
                {
                    if (node.Tag is OBJEKTCISLODATA o && (filtr == null || filtr(o))) list.Add(o);
                }
                return list;
            }

            /// <summary>The numbered objects in display order (tree order).</summary>
            public List<OBJEKTCISLODATA> ListOfPoradiZobrazeni()
            {
                List<OBJEKTCISLODATA> list = new List<OBJEKTCISLODATA>();
                foreach (TreeNodeStructure node in ListOfNodes()) if (node.Tag is OBJEKTCISLODATA o) list.Add(o);
                return list;
            }

            /// <summary>The object of the given type and number, or null.</summary>
            public OBJEKTCISLODATA FindObjectTypCislo(Telves.Comms.Core.Enums.TYP typ, int cislo)
            {
                foreach (TreeNodeStructure node in ListOfNodes())
                {
                    if (node.Tag is OBJEKTCISLODATA o && o.Typ == typ && o.Cislo == cislo) return o;
                }
                return null;
            }

            /// <summary>The first object of the given type, or null.</summary>
            public OBJEKTCISLODATA FindObjectTypCislo(Telves.Comms.Core.Enums.TYP typ)
            {
                return ListOfVeliciny(x => x.Typ == typ).Find(x => true);
            }

            /// <summary>Checks the tree: lists the objects of one type that share a number.</summary>
            public void Check(object sender = null)
            {
                ListChyb.Clear();
                HashSet<string> seen = new HashSet<string>();
                foreach (OBJEKTCISLODATA o in ListOfPoradiZobrazeni())
                {
                    if (!seen.Add(o.Typ + "/" + o.Cislo)) ListChyb.Chyby.Add(new TreeErrorList.Chyba { velicina = o, Message = o.Oznaceni });
                }
            }

            /// <summary>The object in the stand-in's plain format.</summary>
            /// <summary>The tree in the stand-in's plain format: one line per node (depth, class, object in PlainSerializer form, Base64), after lines of depth -1 with the device constants when the tree has them and the parameter structure (header and display order).</summary>
            public System.IO.MemoryStream Serialize()
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (ConstParam != null) sb.Append("-1\t").Append(ConstParam.GetType().Name).Append('\t').Append(Convert.ToBase64String(PlainSerializer.Serialize(ConstParam).ToArray())).Append("\t\n");
                if (StrktParametru != null) sb.Append("-1\t").Append(nameof(STRKTPARAMETRU)).Append('\t').Append(Convert.ToBase64String(PlainSerializer.Serialize(StrktParametru).ToArray())).Append("\t\n");
                foreach (TreeNodeStructure node in ListOfNodes())
                {
                    string data = node.Tag == null ? string.Empty : Convert.ToBase64String(PlainSerializer.Serialize(node.Tag).ToArray());
                    sb.Append(node.Level).Append('\t').Append(node.Tag?.GetType().Name ?? string.Empty).Append('\t').Append(data).Append('\t').Append(node.Text).Append('\n');
                }
                return new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(sb.ToString()));
            }

            /// <summary>Writes the tree (see Serialize()) into the stream.</summary>
            public void Serialize(System.IO.MemoryStream stream)
            {
                Serialize().WriteTo(stream);
            }

            /// <summary>A tree read back from what Serialize wrote.</summary>
            public static TreeStructure Deserialize(System.IO.Stream stream)
            {
                TreeStructure tree = new TreeStructure();
                List<TreeNodeStructure> path = new List<TreeNodeStructure>();
                string text = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8).ReadToEnd();
                foreach (string line in text.Split('\n'))
                {
                    string[] f = line.Split('\t');
                    if (f.Length < 4 || !int.TryParse(f[0], out int level)) continue;
                    object data = null;
                    Type t = f[1].Length == 0 ? null : typeof(PARAM).GetNestedType(f[1]);
                    if (t != null && (typeof(OBJEKTDATA).IsAssignableFrom(t) || t == typeof(STRKTPARAMETRU)))
                    {
                        data = Activator.CreateInstance(t);
                        PlainSerializer.Deserialize(data, new System.IO.MemoryStream(Convert.FromBase64String(f[2])));
                    }
                    OBJEKTDATA tag = data as OBJEKTDATA;
                    if (data is STRKTPARAMETRU strkt) { tree.StrktParametru = strkt; continue; }
                    if (level < 0) { tree.ConstParam = tag as SYSTEMDATAKONST; continue; }
                    TreeNodeStructure node = new TreeNodeStructure(tag) { Text = f[3] };
                    if (level == 0 || level > path.Count) tree.Nodes.Add(node);
                    else path[level - 1].Nodes.Add(node);
                    if (path.Count > level) path.RemoveRange(level, path.Count - level);
                    path.Add(node);
                    if (tag is SYSTEMDATA sd && tree.SystemData == null) tree.SystemData = sd;
                    if (tag is HWMELCOR2DATA hw && tree.ZarizeniHW == null) tree.ZarizeniHW = hw;
                    if (tag is UPSDATA u && u.Typ == Telves.Comms.Core.Enums.TYP.VYPOCTY && tree.vypocty == null) tree.vypocty = u;
                }
                foreach (OBJEKTDATA o in tree.ListOfAll()) tree.NajdiAdresy(o);
                return tree;
            }

            /// <summary>Points each address (ADRESATYPCISLO) that the object holds, in its properties, lists and nested objects as the stand-in's format keeps them (not its links, PlainSerializer.Odkazy), at the tree's object of its type and number, as ZdrojHodnoty finds it.</summary>
            private void NajdiAdresy(object o)
            {
                if (o is ADRESATYPCISLO a) { if (a.Value != 0) a.TypCisloObjekt = FindObjectTypCislo(a.Typ, a.Cislo); return; }
                if (o is System.Collections.IList list) { foreach (object x in list) if (x != null && !x.GetType().IsValueType) NajdiAdresy(x); return; }
                foreach (System.Reflection.PropertyInfo p in o.GetType().GetProperties())
                {
                    if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0 || p.PropertyType.IsValueType || p.PropertyType == typeof(string) || Array.IndexOf(PlainSerializer.Odkazy, p.PropertyType) >= 0) continue;
                    object v = p.GetValue(o);
                    if (v != null) NajdiAdresy(v);
                }
            }
            /// <summary>The parameter properties of the tree (the stand-in keeps the bytes it was given).</summary>
            public PARAMETERSPROPERTY CreateParametersProperty(byte[] data)
            {
                VlastnostiParametru = new PARAMETERSPROPERTY();
                return VlastnostiParametru;
            }
            public static TreeStructure CreateTreeStructureFromArray(byte[] konstanty, byte[] parametry, bool EXP = false)
            {
                return PARAM.CreateTreeStructureFromArray(konstanty, parametry, EXP);
            }
            public object FlashForWrite { get; set; }
            public bool JeBarometrickyTlak { get; set; }
            public bool JeCitacPlynomeru1 { get; set; }
            public bool JeKorekcniCitac1 { get; set; }
            public bool JeKorekcniCitac2 { get; set; }
            public bool JeKorekcniCitacModulu1 { get; set; }
            public bool JeKorekcniCitacModulu2 { get; set; }
            public Telves.Comms.Core.DataFabric.EntityFabric KonstParametry { get; set; }
            /// <summary>The object types the user can add (all menus).</summary>
            public List<Telves.Comms.Core.AvailableTyp> ListAvailableSystem(Telves.Comms.Core.Enums.OEM_Version oem)
            {
                List<Telves.Comms.Core.AvailableTyp> list = new List<Telves.Comms.Core.AvailableTyp>();
                foreach (List<Telves.Comms.Core.AvailableTyp> l in Telves.Comms.Core.Constants.VelicinyAvailable.Values) list.AddRange(l);
                return list;
            }
            /// <summary>The stand-in tree keeps no derived tables, so there is nothing to rebuild.</summary>
            public void OpravMerneJednotky()
            {
            }
            /// <summary>The stand-in tree keeps no derived tables, so there is nothing to rebuild.</summary>
            public void OpravParametry()
            {
            }
            /// <summary>Numbers the objects of the type 0, 1, 2... in tree order.</summary>
            public void PrecislujCislo(Telves.Comms.Core.Enums.TYP typ)
            {
                int i = 0;
                foreach (OBJEKTCISLODATA o in ListOfVeliciny(x => x.Typ == typ)) o.Cislo = (byte)i++;
            }
            /// <summary>Numbers the database ids of the quantities 1, 2, 3... in tree order.</summary>
            public void PrecislujIDVDatabazi(bool vse)
            {
                int i = 1;
                foreach (OBJEKTCISLODATA o in ListOfVeliciny(x => x is VELICINADATA)) ((VELICINADATA)o).IDVDatabazi = i++;
            }
            public void PrepisDoOdvozeneVeliciny(OBJEKTDATA objekt, bool vse)
            {
                PARAM.PrepisDoOdvozeneVeliciny(this, objekt?.OwnerTreeNodeStructure, vse);
            }
            /// <summary>The stand-in tree keeps no derived tables, so there is nothing to rebuild.</summary>
            public void Rebuild(object p1)
            {
            }
            /// <summary>The archive lengths follow from the tree (ZjistiDelkaArchivniStranky), so nothing is kept to rebuild.</summary>
            public void RebuildDelkyArchivu(object p1 = null)
            {
            }
            /// <summary>The stand-in tree keeps no derived tables, so there is nothing to rebuild.</summary>
            public void RebuildParoveCitace()
            {
            }
            /// <summary>Fills the display order (StrktParametru.PoradiZobrazeni) from the tree: an entry per numbered object (ListOfPoradiZobrazeni), Poradi its place. Under the user's order (the header's PoradiZobrazeniVelicinUzivatelske) the entries held keep their places, each the object of the key the editors pack it by (Typ + Cislo * 256), and the objects not in it follow in tree order.</summary>
            public void RebuildPoradiZobrazeni()
            {
                List<OBJEKTCISLODATA> objekty = ListOfPoradiZobrazeni();
                List<OBJEKTCISLODATA> poradi = new List<OBJEKTCISLODATA>();
                if (StrktParametru.Hlavicka.PoradiZobrazeniVelicinUzivatelske && StrktParametru.PoradiZobrazeni?.PolePoradiZobrazeni != null)
                {
                    foreach (PORADIZOBRAZENI.PORADIZOBRAZENINODE e in StrktParametru.PoradiZobrazeni.PolePoradiZobrazeni)
                    {
                        OBJEKTCISLODATA o = objekty.Find(x => (int)x.Typ + 256 * x.Cislo == (int)e.Typ + 256 * e.Cislo);
                        if (o != null) { objekty.Remove(o); poradi.Add(o); }
                    }
                }
                poradi.AddRange(objekty);
                PORADIZOBRAZENI.PORADIZOBRAZENINODE[] pole = new PORADIZOBRAZENI.PORADIZOBRAZENINODE[poradi.Count];
                for (int i = 0; i < pole.Length; i++) pole[i] = new PORADIZOBRAZENI.PORADIZOBRAZENINODE { Typ = poradi[i].Typ, Cislo = poradi[i].Cislo, Poradi = (byte)i, Oznaceni = poradi[i].Oznaceni };
                StrktParametru.PoradiZobrazeni = new PORADIZOBRAZENI { PolePoradiZobrazeni = pole };
            }
            /// <summary>The stand-in tree keeps no derived tables, so there is nothing to rebuild.</summary>
            public void RebuildRovnice()
            {
            }
            /// <summary>The stand-in tree keeps no derived tables, so there is nothing to rebuild.</summary>
            public void RebuildSkryteVazbyParametru()
            {
            }
            /// <summary>The stand-in tree keeps no derived tables, so there is nothing to rebuild.</summary>
            public void RebuildZpetneOdkazy()
            {
            }
            /// <summary>Removes the node of the object from the tree.</summary>
            public void Remove(OBJEKTDATA objekt)
            {
                TreeNodeStructure node = objekt?.OwnerTreeNodeStructure;
                if (node == null) return;
                if (node.Parent != null) node.Parent.Nodes.Remove(node);
                else Nodes.Remove(node);
                if (ReferenceEquals(SelectedNode, node)) SelectedNode = null;
            }
            /// <summary>The inputs (0-255) of the device that none of its own quantities (those under its node) uses; an object that is no device has none, nor has the computations object (TYP.VYPOCTY), which stands among the system object's devices.</summary>
            public List<byte> SeznamVolnychVstupu(OBJEKTDATA objekt, Telves.Comms.Core.Enums.TYP typ)
            {
                List<byte> list = new List<byte>();
                if (!(objekt is ZARIZENIDATA) || objekt.Typ == Telves.Comms.Core.Enums.TYP.VYPOCTY) return list;
                HashSet<int> used = new HashSet<int>();
                foreach (OBJEKTCISLODATA o in objekt.OwnerTreeNodeStructure.ListOfVeliciny(x => x is VELICINADATA)) used.Add(o.Vstup);
                for (int i = 0; i < 256; i++) if (!used.Contains(i)) list.Add((byte)i);
                return list;
            }
            /// <summary>The stand-in tree keeps no derived tables, so there is nothing to rebuild.</summary>
            public void Ulozparametry()
            {
            }
            public PARAMETERSPROPERTY VlastnostiParametru { get; set; }
            /// <summary>Whether no quantity of the tree uses the input.</summary>
            public bool VstupVyhovuje(byte vstup, Telves.Comms.Core.Enums.TYP typ, Telves.Comms.Core.Enums.TYP typZarizeni)
            {
                return ListOfVeliciny(x => x is VELICINADATA v && v.Vstup == vstup).Count == 0;
            }
            private UPSDATA vypocty;
            /// <summary>The computations object (TYP.VYPOCTY, the node under which equations, maps and windows are added): the tree's own, made on first use when it has none under the system object (Nodes[0], whose devices and their objects the programs walk), at the top in a tree without one.</summary>
            public UPSDATA Vypocty
            {
                get { if (vypocty == null) { vypocty = new ZARIZENIDATA(); vypocty.Typ = Telves.Comms.Core.Enums.TYP.VYPOCTY; (SystemData?.OwnerTreeNodeStructure?.Nodes ?? Nodes).Add(vypocty); } return vypocty; }
                set { vypocty = value; }
            }
            /// <summary>The objects of the tree that have an address (ADRESATYPCISLO) pointing at the object.</summary>
            public List<OBJEKTDATA> ZavislostiAdresaDat(OBJEKTDATA objekt)
            {
                List<OBJEKTDATA> list = new List<OBJEKTDATA>();
                if (!(objekt is OBJEKTCISLODATA cil)) return list;
                uint adresa = ADRESATYPCISLO.Zabal(cil.Typ, cil.Cislo);
                foreach (OBJEKTDATA o in ListOfAll())
                {
                    foreach (System.Reflection.PropertyInfo p in o.GetType().GetProperties())
                    {
                        if (p.PropertyType == typeof(ADRESATYPCISLO) && p.GetIndexParameters().Length == 0 && (ADRESATYPCISLO)p.GetValue(o) == adresa) { list.Add(o); break; }
                    }
                }
                return list;
            }
            /// <summary>Counts, per input number, the counters and flows of the tree that use it (Obsazeni).</summary>
            public void ZjistiObsazeniVstupu(OBJEKTDATA objekt)
            {
                Obsazeni = new OBSAZENIVSTUPU { VstupuCITAC = new int[257], VstupuPRUTOK = new int[257] };
                foreach (OBJEKTCISLODATA o in ListOfVeliciny(x => x is VELICINADATA && !ReferenceEquals(x, objekt)))
                {
                    int v = ((VELICINADATA)o).Vstup + 1;
                    if (v < 0 || v > 256) continue;
                    if (o is CITACDATA) Obsazeni.VstupuCITAC[v]++;
                    if (o is PRUTOKDATA) Obsazeni.VstupuPRUTOK[v]++;
                }
            }
            /// <summary>Checks the tree (see Check).</summary>
            public void Zkontroluj(SYSTEMDATAKONST konst)
            {
                Check(konst);
            }
            public System.Windows.Controls.ListView listView { get; set; }
            public bool JeZarizeniNaCOM1 { get; set; }
            public bool JeZarizeniNaCOM2 { get; set; }
            public int PocetCidelIB0 { get; set; }
            public int PocetCidelIB1 { get; set; }
            /// <summary>The stand-in tree keeps no derived tables, so there is nothing to rebuild.</summary>
            public void ZjistiObsazeniCisel()
            {
            }
            /// <summary>The length in bytes of one archive page: the stand-in's pages hold one 4-byte value per archived quantity.</summary>
            public int ZjistiDelkaArchivniStranky(SYSTEMDATAKONST konst)
            {
                return 4 * ListOfVeliciny(x => x is VELICINADATA v && v.Bit_ArchivDatovy).Count;
            }
            public OBSAZENIVSTUPU Obsazeni { get; set; }
            /// <summary>The parameter structure of the tree: its header and binary archive layout (the editors read and set the header's flags, CalculatorApp ParameterEditorWindow.DataSourceLists.cs:77).</summary>
            public STRKTPARAMETRU StrktParametru { get; set; } = new STRKTPARAMETRU { Hlavicka = new HLAVICKAPARAMETRU(), OperaceSBinarnimArchivem = new OPERACEBINARCHIV() };

            /// <summary>For each type, how many objects of the tree use each number (0 = free).</summary>
            public Dictionary<Telves.Comms.Core.Enums.TYP, int[]> ObsazeniCisel
            {
                get
                {
                    Dictionary<Telves.Comms.Core.Enums.TYP, int[]> d = new Dictionary<Telves.Comms.Core.Enums.TYP, int[]>();
                    foreach (Telves.Comms.Core.Enums.TYP t in Enum.GetValues(typeof(Telves.Comms.Core.Enums.TYP))) d[t] = new int[256];
                    foreach (OBJEKTCISLODATA o in ListOfPoradiZobrazeni()) if (o.Cislo >= 0 && o.Cislo < 256) d[o.Typ][o.Cislo]++;
                    return d;
                }
            }

            /// <summary>A copy of a tree, or a tree read from the stand-in's format: its bytes, or a parameter file that FilePar wrote (a path).</summary>
            public TreeStructure(object zdroj) : this()
            {
                System.IO.MemoryStream ms = zdroj is TreeStructure t ? t.Serialize() : zdroj is byte[] b ? new System.IO.MemoryStream(b) : zdroj is string f && System.IO.File.Exists(f) ? new System.IO.MemoryStream(System.IO.File.ReadAllBytes(f)) : zdroj as System.IO.MemoryStream;
                if (ms == null) return;
                TreeStructure kopie = Deserialize(ms);
                foreach (TreeNodeStructure n in new List<TreeNodeStructure>(kopie.Nodes)) { kopie.Nodes.Remove(n); Nodes.Add(n); }
                SystemData = kopie.SystemData;
                ZarizeniHW = kopie.ZarizeniHW;
                ConstParam = kopie.ConstParam;
                vypocty = kopie.vypocty;
                StrktParametru = kopie.StrktParametru;
                if (zdroj is TreeStructure z) { ConstParam = z.ConstParam; VlastnostiParametru = z.VlastnostiParametru; KonstParametry = z.KonstParametry; }
            }

            /// <summary>Whether the device has a single channel: the tree holds at most one counter.</summary>
            public bool JednoKanal()
            {
                return ListOfVeliciny(x => x is CITACDATA).Count <= 1;
            }

            /// <summary>The device objects of the tree that the filter accepts.</summary>
            public List<ZARIZENIDATA> ListOfZarizeni(Func<ZARIZENIDATA, bool> filtr)
            {
                List<ZARIZENIDATA> list = new List<ZARIZENIDATA>();
                foreach (OBJEKTDATA o in ListOfAll()) if (o is ZARIZENIDATA z && (filtr == null || filtr(z))) list.Add(z);
                return list;
            }

            /// <summary>Checks the tree and clears the errors it can (numbers shared within a type are renumbered).</summary>
            public System.Threading.Tasks.Task OpravitChybyvStrukture(object sender)
            {
                Check(sender);
                if (ListChyb.Chyby.Count > 0)
                {
                    foreach (Telves.Comms.Core.Enums.TYP t in new HashSet<Telves.Comms.Core.Enums.TYP>(ListChyb.Chyby.ConvertAll(c => c.velicina.Typ))) PrecislujCislo(t);
                    Check(sender);
                }
                return System.Threading.Tasks.Task.CompletedTask;
            }

            /// <summary>The tree as OPC item names (one per quantity mark).</summary>
            public string[] ToOPC()
            {
                return ListOfVeliciny(x => x is VELICINADATA).ConvertAll(o => o.Oznaceni).ToArray();
            }

            /// <summary>The tree as SCADA lines (mark;name;type;number).</summary>
            public string[] ToSCADA()
            {
                return ListOfPoradiZobrazeni().ConvertAll(o => o.Oznaceni + ";" + o.Nazev + ";" + o.Typ + ";" + o.Cislo).ToArray();
            }

            /// <summary>The objects whose values feed the object (the objects it has addresses of).</summary>
            public List<OBJEKTDATA> ZdrojHodnoty(OBJEKTDATA objekt)
            {
                List<OBJEKTDATA> list = new List<OBJEKTDATA>();
                if (objekt == null) return list;
                foreach (System.Reflection.PropertyInfo p in objekt.GetType().GetProperties())
                {
                    if (p.PropertyType != typeof(ADRESATYPCISLO) || p.GetIndexParameters().Length > 0) continue;
                    ADRESATYPCISLO a = (ADRESATYPCISLO)p.GetValue(objekt);
                    OBJEKTCISLODATA zdroj = a == null || a.Value == 0 ? null : FindObjectTypCislo(a.Typ, a.Cislo);
                    if (zdroj != null) list.Add(zdroj);
                }
                return list;
            }

            /// <summary>The module of the device that runs the software of the given kind, or null.</summary>
            public T_moduleInfo FindModule(Telves.Comms.Core.TYPSW typ)
            {
                List<T_moduleInfo> moduly = ZarizeniHW?.KonfiguraceModulu?.Moduly;
                return moduly == null ? null : moduly.Find(m => m.modul != null && m.modul.moduleName == typ.ToString());
            }

            /// <summary>Starts the tree with a system object of the type at its top (the variant is its number); its archive period is one of Constants.PeriodaCas (an hour), as the editors name it by its place there (CalculatorApp ParameterEditorWindow.Tabs.cs:300-301, GridApplication ParameterWindow.ModeToggles.cs:353-357).</summary>
            public void CreateSystemData(Telves.Comms.Core.Enums.TYP typ, byte varianta)
            {
                SYSTEMDATA system = new SYSTEMDATA();
                system.Typ = typ;
                system.Cislo = varianta;
                system.PeriodaArchivuSekund = 3600;
                Nodes.Add(system);
                SystemData = system;
            }
            /// <summary>Adds a new object of the type with the number under the given node (at the top when none); a system or hardware object becomes the tree's own when it has none, as in Deserialize.</summary>
            public OBJEKTDATA Add(Telves.Comms.Core.Enums.TYP typ, byte cislo, TreeNodeStructure rodic)
            {
                OBJEKTDATA o = CreateClassData(typ, this, rodic?.Tag);
                if (o is OBJEKTCISLODATA c) c.Cislo = cislo;
                if (rodic != null) rodic.Nodes.Add(o);
                else Nodes.Add(o);
                if (o is SYSTEMDATA sd && SystemData == null) SystemData = sd;
                if (o is HWMELCOR2DATA hw && ZarizeniHW == null) ZarizeniHW = hw;
                return o;
            }
        }
    }
}
