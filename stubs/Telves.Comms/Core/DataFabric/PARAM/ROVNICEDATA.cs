// Stand-in for the device-communication library Telves.Comms: PARAM.ROVNICEDATA, a quantity object of the device tree (an equation, whose operands are taken from its text: each tree object whose mark stands in it at a word's end, or where the number it ends in ends, and, if it begins with a digit, where no word or number goes on before it, not inside a longer mark).

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class ROVNICEDATA : VELICINADATA
        {
            public string MatVyraz { get; set; } = string.Empty; // a new equation has an empty expression, which the output panels search (LoadEquationSource)
            /// <summary>Whether an operand of the equation points at the quantity.</summary>
            public bool JeVelicinaVRovnici(VELICINADATA velicina)
            {
                return velicina != null && PouziteVeliciny().Contains(velicina);
            }
            public int PocetOperaci { get; set; }
            public int PocetOperaciPodminky { get; set; }
            /// <summary>The objects the operands of the equation point at: those of its operations and those of its text (OperandyTextu).</summary>
            public List<OBJEKTCISLODATA> PouziteVeliciny()
            {
                List<OBJEKTCISLODATA> list = new List<OBJEKTCISLODATA>();
                foreach (MATOPERACE op in VyjadreniVyrazu ?? new List<MATOPERACE>())
                {
                    foreach (ADRESATYPCISLO a in op.AdresaDatList())
                    {
                        OBJEKTCISLODATA o = a.TypCisloObjekt ?? OwnerTreeStructure?.FindObjectTypCislo(a.Typ, a.Cislo);
                        if (o != null && !list.Contains(o)) list.Add(o);
                    }
                }
                foreach (OBJEKTCISLODATA o in OperandyTextu()) if (!list.Contains(o)) list.Add(o);
                return list;
            }
            /// <summary>The operands of the expression's text (MatVyraz): each tree object whose mark stands in it at a word's end (a mark that ends in its number, where the number ends; a mark that begins with a digit, where no word or number goes on before it, as the programs write a given mark in quotes or braces and a number glued to other text is a constant or part of a hidden text) and not inside a longer mark standing there, as the programs write an operand by its mark (DejOznaceni), also right after and right before other text (the calculator's and ResourcesApp's analog-output scale text, BuildScaleText, writes it between two resource texts), in tree order.</summary>
            private List<OBJEKTCISLODATA> OperandyTextu()
            {
                if (string.IsNullOrEmpty(MatVyraz) || OwnerTreeStructure == null) return new List<OBJEKTCISLODATA>();
                List<OBJEKTCISLODATA> oznacene = OwnerTreeStructure.ListOfVeliciny(o => o.Oznaceni != string.Empty);
                return oznacene.FindAll(o => Regex.Matches(MatVyraz, (char.IsDigit(o.Oznaceni[0]) ? @"(?<![\w.,])" : "") + Regex.Escape(o.Oznaceni) + (char.IsDigit(o.Oznaceni[o.Oznaceni.Length - 1]) ? @"(?!\d)" : @"(?!\w)")).Any(m => !oznacene.Exists(d => d.Oznaceni.Length > o.Oznaceni.Length && Regex.Matches(MatVyraz, Regex.Escape(d.Oznaceni)).Any(n => n.Index <= m.Index && n.Index + n.Length >= m.Index + m.Length))));
            }
            /// <summary>The equation with its expression taken apart: an operation (+) per operand of its text, with the operation count.</summary>
            public static ROVNICEDATA UpravStrukturuDatRovnice(ROVNICEDATA rovnice)
            {
                if (rovnice == null) return rovnice;
                rovnice.VyjadreniVyrazu = new List<MATOPERACE>();
                foreach (OBJEKTCISLODATA o in rovnice.OperandyTextu())
                {
                    MATOPERACE op = new MATOPERACE { TypOperandu1 = new TYPOPERAND { Oper = Telves.Comms.Core.Enums.TYPOPER.OBJEKT }, TypOperandu2 = new TYPOPERAND(), TypVysledku = new TYPOPERAND() };
                    op.Operand1.Update(o);
                    rovnice.VyjadreniVyrazu.Add(op);
                }
                rovnice.PocetOperaci = rovnice.VyjadreniVyrazu.Count;
                return rovnice;
            }
            /// <summary>Checks the expression: each operand must point at an object of the tree.</summary>
            public TreeErrorList UpravVyjadreniVyrazu()
            {
                TreeErrorList chyby = new TreeErrorList();
                if (VyjadreniVyrazu == null) return chyby;
                foreach (MATOPERACE op in VyjadreniVyrazu)
                {
                    foreach (ADRESATYPCISLO a in op.AdresaDatList())
                    {
                        if (a.Value != 0 && a.TypCisloObjekt == null && OwnerTreeStructure?.FindObjectTypCislo(a.Typ, a.Cislo) == null) chyby.Chyby.Add(new TreeErrorList.Chyba { velicina = this, Message = a.Typ + " " + a.Cislo });
                    }
                }
                return chyby;
            }
            public List<MATOPERACE> VyjadreniVyrazu { get; set; } = new List<MATOPERACE>();
            /// <summary>Evaluates the expression left to right on the values of the quantities (operation 0 +, 1 -, 2 *, 3 /).</summary>
            public double Vypocti(List<OBJEKTCISLODATA> veliciny, List<double> hodnoty)
            {
                double vysledek = 0;
                if (VyjadreniVyrazu == null) return vysledek;
                for (int i = 0; i < VyjadreniVyrazu.Count; i++)
                {
                    MATOPERACE op = VyjadreniVyrazu[i];
                    double x = 0;
                    OBJEKTCISLODATA o = op.Operand1?.TypCisloObjekt;
                    int k = o == null ? -1 : veliciny.IndexOf(o);
                    if (k >= 0 && k < hodnoty.Count) x = hodnoty[k];
                    else if (op.Operand1 != null) x = op.Operand1.Hodnota;
                    switch (op.TypOperace)
                    {
                        case 1: vysledek -= x; break;
                        case 2: vysledek *= x; break;
                        case 3: vysledek = x == 0 ? double.NaN : vysledek / x; break;
                        default: vysledek += x; break;
                    }
                }
                return vysledek;
            }
            public int PocetOperaciTelaPodminky { get; set; }
        }
    }
}
