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
            public IEnumerable<TreeNodeStructure> ListOfNodes()
            {
                Stack<TreeNodeStructure> stack = new Stack<TreeNodeStructure>();
                for (int i = Nodes.Count - 1; i >= 0; i--) stack.Push(Nodes[i]);
                while (stack.Count > 0)
                {
                    TreeNodeStructure node = stack.Pop();
                    yield return node;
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

            /// <summary>The number of top nodes, or of all nodes when includeSubTrees is set.</summary>
            public int GetNodeCount(bool includeSubTrees)
            {
                if (!includeSubTrees) return Nodes.Count;
                int n = 0;
                foreach (TreeNodeStructure node in ListOfNodes()) n++;
                return n;
            }

            /// <summary>The objects of all nodes.</summary>
            public List<OBJEKTDATA> ListOfAll()
            {
                List<OBJEKTDATA> list = new List<OBJEKTDATA>();
                foreach (TreeNodeStructure node in ListOfNodes()) if (node.Tag != null) list.Add(node.Tag);
                return list;
            }

            /// <summary>The numbered objects of the tree that the filter accepts (all with no filter).</summary>
            public List<OBJEKTCISLODATA> ListOfVeliciny(Func<OBJEKTCISLODATA, bool> filtr)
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

            /// <summary>Checks the tree: lists the objects of one type that share a number.</summary>
            public void Check(object sender)
            {
                ListChyb.Clear();
                HashSet<string> seen = new HashSet<string>();
                foreach (OBJEKTCISLODATA o in ListOfPoradiZobrazeni())
                {
                    if (!seen.Add(o.Typ + "/" + o.Cislo)) ListChyb.Chyby.Add(new TreeErrorList.Chyba { Objekt = o, Message = o.Oznaceni });
                }
            }

            /// <summary>The object in the stand-in's plain format.</summary>
            public System.IO.MemoryStream Serialize()
            {
                return PlainSerializer.Serialize(this);
            }
            public Telves.Comms.Core.DataFabric.PARAM.PARAMETERSPROPERTY CreateParametersProperty(byte[] p1) { return default; }
            public static Telves.Comms.Core.DataFabric.PARAM.TreeStructure CreateTreeStructureFromArray(byte[] p1, byte[] p2, bool p3) { return default; }
            public byte[] FlashForWrite { get; set; }
            public bool JeBarometrickyTlak { get; set; }
            public bool JeCitacPlynomeru1 { get; set; }
            public bool JeKorekcniCitac1 { get; set; }
            public bool JeKorekcniCitac2 { get; set; }
            public bool JeKorekcniCitacModulu1 { get; set; }
            public bool JeKorekcniCitacModulu2 { get; set; }
            public Telves.Comms.Core.DataFabric.EntityFabric KonstParametry { get; set; }
            public List<Telves.Comms.Core.AvailableTyp> ListAvailableSystem(Telves.Comms.Core.Enums.OEM_Version p1) { return default; }
            public void OpravMerneJednotky() { }
            public void OpravParametry() { }
            public void PrecislujCislo(Telves.Comms.Core.Enums.TYP p1) { }
            public void PrecislujIDVDatabazi(bool p1) { }
            public void PrepisDoOdvozeneVeliciny(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p1, bool p2) { }
            public void Rebuild(object p1) { }
            public void RebuildDelkyArchivu(object p1) { }
            public void RebuildParoveCitace() { }
            public void RebuildPoradiZobrazeni() { }
            public void RebuildRovnice() { }
            public void RebuildSkryteVazbyParametru() { }
            public void RebuildZpetneOdkazy() { }
            public void Remove(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p1) { }
            public List<byte> SeznamVolnychVstupu(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p1, Telves.Comms.Core.Enums.TYP p2) { return default; }
            public void Ulozparametry() { }
            public Telves.Comms.Core.DataFabric.PARAM.PARAMETERSPROPERTY VlastnostiParametru { get; set; }
            public bool VstupVyhovuje(byte p1, Telves.Comms.Core.Enums.TYP p2, Telves.Comms.Core.Enums.TYP p3) { return default; }
            public Telves.Comms.Core.DataFabric.PARAM.UPSDATA Vypocty { get; set; }
            public List<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA> ZavislostiAdresaDat(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p1) { return default; }
            public void ZjistiObsazeniVstupu(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA p1) { }
            public void Zkontroluj(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST p1) { }
            public System.Windows.Controls.ListView listView { get; set; }
            public bool JeZarizeniNaCOM1 { get; set; }
            public bool JeZarizeniNaCOM2 { get; set; }
            public int PocetCidelIB0 { get; set; }
            public int PocetCidelIB1 { get; set; }
            public void ZjistiObsazeniCisel() { }
            public int ZjistiDelkaArchivniStranky(Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST p1) { return default; }
            public OBSAZENIVSTUPU Obsazeni { get; set; }
            public STRKTPARAMETRU StrktParametru { get; set; }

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
        }
    }
}
