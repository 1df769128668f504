// Stand-in for the device-communication library Telves.Comms: PARAM.ROVNICEDATA, a quantity object of the device tree (an equation, whose operands are taken from its text: each tree object whose mark stands in it at a word's end, or where the number it ends in ends, and, if it begins with a digit, where no word or number goes on before it, not inside a longer mark, and which its text's operations are taken from: numbers, a T and a number (a time of that many seconds, a constant as a number is, where no operand stands), those operands (also in braces or quotes), + - * / and parentheses).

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
            /// <summary>The objects the operands of the equation point at: those of its text (OperandyTextu), then those of its operations (an unset operand, address 0, points at none).</summary>
            public List<OBJEKTCISLODATA> PouziteVeliciny()
            {
                List<OBJEKTCISLODATA> list = OperandyTextu();
                foreach (MATOPERACE op in VyjadreniVyrazu ?? new List<MATOPERACE>())
                {
                    foreach (ADRESATYPCISLO a in op.AdresaDatList())
                    {
                        OBJEKTCISLODATA o = a.TypCisloObjekt ?? (a.Value == 0 ? null : OwnerTreeStructure?.FindObjectTypCislo(a.Typ, a.Cislo));
                        if (o != null && !list.Contains(o)) list.Add(o);
                    }
                }
                return list;
            }
            /// <summary>The operands of the expression's text (MatVyraz), in the order they first stand in it (see ZnackyTextu).</summary>
            private List<OBJEKTCISLODATA> OperandyTextu()
            {
                return ZnackyTextu().Select(z => z.Objekt).Distinct().ToList();
            }
            /// <summary>The places of the operands in the expression's text (MatVyraz), by place: each tree object whose mark stands in it at a word's end (a mark that ends in its number, where the number ends; a mark that begins with a digit, where no word or number goes on before it, as the programs write a given mark in quotes or braces and a number glued to other text is a constant or part of a hidden text) and not inside a longer mark standing there, as the programs write an operand by its mark (DejOznaceni), also right after and right before other text (the calculator's and ResourcesApp's analog-output scale text, BuildScaleText, writes it between two resource texts); two objects of one mark stand there in tree order.</summary>
            private List<(int Index, int Length, OBJEKTCISLODATA Objekt)> ZnackyTextu()
            {
                if (string.IsNullOrEmpty(MatVyraz) || OwnerTreeStructure == null) return new List<(int, int, OBJEKTCISLODATA)>();
                List<OBJEKTCISLODATA> oznacene = OwnerTreeStructure.ListOfVeliciny(o => o.Oznaceni != string.Empty);
                return oznacene.SelectMany(o => Regex.Matches(MatVyraz, (char.IsDigit(o.Oznaceni[0]) ? @"(?<![\w.,])" : "") + Regex.Escape(o.Oznaceni) + (char.IsDigit(o.Oznaceni[o.Oznaceni.Length - 1]) ? @"(?!\d)" : @"(?!\w)")).Where(m => !oznacene.Exists(d => d.Oznaceni.Length > o.Oznaceni.Length && Regex.Matches(MatVyraz, Regex.Escape(d.Oznaceni)).Any(n => n.Index <= m.Index && n.Index + n.Length >= m.Index + m.Length))).Select(m => (m.Index, m.Length, o))).OrderBy(z => z.Index).ToList();
            }
            /// <summary>Takes the expression's text apart into its operations (VyjadreniVyrazu; PocetOperaci, the condition's none, its body all): numbers (KONSTANTA, the value in Hodnota and, as far as a byte holds it, in Index, which the equation editor's Details prints), a T and a number where no operand stands (a time of that many seconds, a constant as a number is, as the equation editor's time builder writes it: "T3723-T60"), operands (OBJEKT, where ZnackyTextu finds them, also in braces or quotes), + - * / (TypOperace 0-3, a leading - taking from 0) and parentheses with the usual precedence, each operation's result (SIGNAL, TypVysledku.Index the operation's place) an operand of a later one, a lone value one + operation with an unset second operand. Returns the text from where it cannot be read on (the whole text where it ends too soon), leaving no operations, or null.</summary>
            private string Rozloz()
            {
                List<(int Index, int Length, OBJEKTCISLODATA Objekt)> znacky = ZnackyTextu();
                List<MATOPERACE> operace = new List<MATOPERACE>();
                string s = MatVyraz ?? string.Empty, zbytek = null;
                int i = 0;
                char Znak() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; return i < s.Length ? s[i] : '\0'; }
                bool Je(char c) { if (Znak() != c) return false; i++; return true; }
                (TYPOPERAND, ADRESATYPCISLO) Konstanta(double x) { return (new TYPOPERAND { Oper = Telves.Comms.Core.Enums.TYPOPER.KONSTANTA, Index = (byte)x }, new ADRESATYPCISLO { Hodnota = x }); }
                (TYPOPERAND, ADRESATYPCISLO) Operace(int typ, (TYPOPERAND, ADRESATYPCISLO) a, (TYPOPERAND, ADRESATYPCISLO) b)
                {
                    operace.Add(new MATOPERACE { TypOperace = typ, TypOperandu1 = a.Item1, Operand1 = a.Item2, TypOperandu2 = b.Item1, Operand2 = b.Item2, TypVysledku = new TYPOPERAND { Oper = Telves.Comms.Core.Enums.TYPOPER.SIGNAL, Index = (byte)operace.Count } });
                    return (new TYPOPERAND { Oper = Telves.Comms.Core.Enums.TYPOPER.SIGNAL, Index = (byte)(operace.Count - 1) }, new ADRESATYPCISLO());
                }
                (TYPOPERAND, ADRESATYPCISLO)? Cinitel()
                {
                    if (Je('(')) { (TYPOPERAND, ADRESATYPCISLO)? v = Vyraz(0); return v != null && Je(')') ? v : null; }
                    if (Je('-')) { (TYPOPERAND, ADRESATYPCISLO)? v = Cinitel(); return v == null ? null : Operace(1, Konstanta(0), v.Value); }
                    // A given mark may stand in braces or quotes ({A}, "A"), as the programs write it (GridApplication's GetDisplayLabel, so its equation editor's builders).
                    int k = Znak() == '{' || Znak() == '"' ? 1 : 0;
                    (int Index, int Length, OBJEKTCISLODATA Objekt) z = znacky.Find(m => m.Index == i + k && (k == 0 || m.Index + m.Length < s.Length && s[m.Index + m.Length] == (s[i] == '{' ? '}' : '"')));
                    if (z.Objekt != null)
                    {
                        ADRESATYPCISLO a = new ADRESATYPCISLO();
                        a.Update(z.Objekt);
                        i += z.Length + 2 * k;
                        return (new TYPOPERAND { Oper = Telves.Comms.Core.Enums.TYPOPER.OBJEKT }, a);
                    }
                    Match cislo = Regex.Match(s.Substring(i), @"^T?(\d+([.,]\d+)?)");
                    if (!cislo.Success) return null;
                    i += cislo.Length;
                    return Konstanta(double.Parse(cislo.Groups[1].Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                }
                // Level 0 adds and takes (TypOperace 0, 1) terms of level 1, which multiplies and divides (2, 3) factors.
                (TYPOPERAND, ADRESATYPCISLO)? Vyraz(int uroven)
                {
                    string znaky = uroven == 0 ? "+-" : "*/";
                    (TYPOPERAND, ADRESATYPCISLO)? v = uroven == 0 ? Vyraz(1) : Cinitel();
                    while (v != null && (Je(znaky[0]) || Je(znaky[1])))
                    {
                        int typ = 2 * uroven + znaky.IndexOf(s[i - 1]);
                        (TYPOPERAND, ADRESATYPCISLO)? w = uroven == 0 ? Vyraz(1) : Cinitel();
                        v = w == null ? null : Operace(typ, v.Value, w.Value);
                    }
                    return v;
                }
                Znak();
                if (i < s.Length)
                {
                    (TYPOPERAND, ADRESATYPCISLO)? v = Vyraz(0);
                    Znak();
                    if (v == null || i < s.Length) zbytek = i < s.Length ? s.Substring(i) : s;
                    else if (operace.Count == 0) Operace(0, v.Value, (new TYPOPERAND(), new ADRESATYPCISLO()));
                }
                VyjadreniVyrazu = zbytek == null ? operace : new List<MATOPERACE>();
                PocetOperaci = PocetOperaciTelaPodminky = VyjadreniVyrazu.Count;
                PocetOperaciPodminky = 0;
                return zbytek;
            }
            /// <summary>The equation with its expression taken apart into operations (Rozloz).</summary>
            public static ROVNICEDATA UpravStrukturuDatRovnice(ROVNICEDATA rovnice)
            {
                if (rovnice == null) return rovnice;
                rovnice.Rozloz();
                return rovnice;
            }
            /// <summary>Takes the expression apart into operations (Rozloz); lists the text it cannot read as an error.</summary>
            public TreeErrorList UpravVyjadreniVyrazu()
            {
                TreeErrorList chyby = new TreeErrorList();
                string zbytek = Rozloz();
                if (zbytek != null) chyby.Chyby.Add(new TreeErrorList.Chyba { velicina = this, Message = zbytek });
                return chyby;
            }
            public List<MATOPERACE> VyjadreniVyrazu { get; set; } = new List<MATOPERACE>();
            /// <summary>Evaluates the operations in turn (0 +, 1 -, 2 *, 3 /, dividing by 0 giving NaN) and gives the last one's result: an object operand takes the value at its place in the quantities (none given: its Hodnota), an earlier result (SIGNAL) that result, any other its Hodnota (an unset one 0).</summary>
            public double Vypocti(List<OBJEKTCISLODATA> veliciny, List<double> hodnoty)
            {
                double vysledek = 0;
                if (VyjadreniVyrazu == null) return vysledek;
                double[] vysledky = new double[256];
                double Hodnota(ADRESATYPCISLO a, TYPOPERAND t)
                {
                    int k = a?.TypCisloObjekt == null || veliciny == null ? -1 : veliciny.IndexOf(a.TypCisloObjekt);
                    return k >= 0 && k < hodnoty.Count ? hodnoty[k] : t?.Oper == Telves.Comms.Core.Enums.TYPOPER.SIGNAL ? vysledky[t.Index] : a?.Hodnota ?? 0;
                }
                for (int i = 0; i < VyjadreniVyrazu.Count; i++)
                {
                    MATOPERACE op = VyjadreniVyrazu[i];
                    double x = Hodnota(op.Operand1, op.TypOperandu1), y = Hodnota(op.Operand2, op.TypOperandu2);
                    switch (op.TypOperace)
                    {
                        case 1: vysledek = x - y; break;
                        case 2: vysledek = x * y; break;
                        case 3: vysledek = y == 0 ? double.NaN : x / y; break;
                        default: vysledek = x + y; break;
                    }
                    vysledky[op.TypVysledku?.Index ?? 0] = vysledek;
                }
                return vysledek;
            }
            public int PocetOperaciTelaPodminky { get; set; }
        }
    }
}
