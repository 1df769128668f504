// Stand-in for the device-communication library Telves.Comms: PARAM.TreeNodeStructure, one node of the device tree; its Tag holds the node's object.

using System;
using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class TreeNodeStructure
        {
            private OBJEKTDATA tag;

            public TreeNodeStructure()
            {
                Nodes = new TreeNodeStructureCollection(null, this);
            }

            public TreeNodeStructure(OBJEKTDATA tag) : this()
            {
                Tag = tag;
            }

            public OBJEKTDATA Tag
            {
                get { return tag; }
                set { tag = value; if (tag != null) tag.OwnerTreeNodeStructure = this; }
            }
            public TreeNodeStructureCollection Nodes { get; private set; }
            public TreeNodeStructure Parent { get; set; }
            public TreeStructure TreeStructure { get; internal set; }
            private string text;
            /// <summary>The node's text: the one given, else its object's name (DejNazev).</summary>
            public string Text { get { return text ?? (tag == null ? null : PARAM.DejNazev(tag)); } set { text = value; } }
            public string Name { get; set; }
            public string Mark { get; set; }
            /// <summary>Depth in the tree: the top nodes are level 0.</summary>
            public int Level => Parent == null ? 0 : Parent.Level + 1;
            /// <summary>The number of objects of the type under this node's tree that use the input (0 = free); with no input (-1), the first number no object of the type holds, which the callers give the object they add.</summary>
            public byte JeVolnyVstup(Telves.Comms.Core.Enums.TYP typ, int vstup = -1, object vlastnosti = null)
            {
                return (byte)Math.Min(255, PARAM.JeVolnyVstup(this, typ, vstup));
            }
            /// <summary>The object types that can be added under this node from the menu.</summary>
            public List<Telves.Comms.Core.AvailableTyp> ListAvailableVelicina(Telves.Comms.Core.Enums.MENU menu)
            {
                return Telves.Comms.Core.Constants.VelicinyAvailable.TryGetValue(menu, out List<Telves.Comms.Core.AvailableTyp> list) ? list : new List<Telves.Comms.Core.AvailableTyp>();
            }
            public System.Windows.Controls.TreeViewItem TreeViewNode { get; set; }
            /// <summary>Adds a new object of the type with the number under this node (or, where another object of the type holds that number, the first free one, JeVolnyVstup(typ, -1), as the editors add each setpoint and equation with 0); a quantity (VELICINADATA) takes it as its input (Vstup) too, as the editors add a channel on the input picked (CalculatorApp ParameterEditorWindow.ButtonHandlers.cs:32) and find a modem's quantities by it (ParameterEditorWindow.DisplayOrder.cs:415-425).</summary>
            public OBJEKTDATA Add(Telves.Comms.Core.Enums.TYP typ, byte cislo)
            {
                OBJEKTDATA o = CreateClassData(typ, null, null);
                if (o is OBJEKTCISLODATA c) c.Cislo = TreeStructure?.FindObjectTypCislo(o.Typ, cislo) == null ? cislo : JeVolnyVstup(o.Typ);
                if (o is VELICINADATA v) v.Vstup = cislo;
                Nodes.Add(o);
                return o;
            }

            /// <summary>The numbered objects under this node that the filter accepts.</summary>
            public List<OBJEKTCISLODATA> ListOfVeliciny(Func<OBJEKTCISLODATA, bool> filtr)
            {
                List<OBJEKTCISLODATA> list = new List<OBJEKTCISLODATA>();
                foreach (TreeNodeStructure n in Nodes)
                {
                    if (n.Tag is OBJEKTCISLODATA o && (filtr == null || filtr(o))) list.Add(o);
                    list.AddRange(n.ListOfVeliciny(filtr));
                }
                return list;
            }

            /// <summary>A copy of a node (text, name, mark and its object; the object stays owned by the original node).</summary>
            public TreeNodeStructure(TreeNodeStructure zdroj) : this()
            {
                if (zdroj == null) return;
                tag = zdroj.Tag;
                Text = zdroj.Text;
                Name = zdroj.Name;
                Mark = zdroj.Mark;
            }
        }
    }
}
