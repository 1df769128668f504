/*
 * Compares the parameter tree under a root node with the module entries reported by the current
 * test and builds a text report for the operator. The single method works in passes over the
 * entries and over the first-level children of root.Nodes[0]. The first pass lists reported
 * modules that have no parameter node, and the Event check adds to that list. Later passes list
 * parameter nodes, the barometric analog input and post-process nodes under outputs that have no
 * reported module. Every pass indexes root.Nodes[0], so the tree must have at least one top-level
 * node. The result is an empty string when nothing is missing.
 */
using System;
using System.Windows;
using CommonCore.Properties;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using ModuleCode = ModuleDirectory.ModuleCode;

namespace App
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        #region Private methods

        /// <summary>
        /// Lines in sNeniVparametrech name reported modules missing from the parameters, and lines
        /// in sZprava name parameter nodes missing from the reported modules. Each line ends with
        /// Environment.NewLine, and the two lists are joined under resource headers at the end.
        /// </summary>
        internal string CollectValidationErrors(TreeStructure root)
        {
            // Entries are walked in array order, and the reported lines follow that order.
            ModuleEntry[] zpravaKontroly = CurrentTest.Entries;
            string sReturn;
            string sNeniVparametrech;
            var sZprava = string.Empty;
            int i;
            int j;
            int k;
            bool bNalezeno;

            sNeniVparametrech = string.Empty;
            for (i = 0; i < zpravaKontroly.Length; i++)
            {
                // jePristroj entries must match a node on Typ, Adresa and Bit_PORT. jeModul
                // entries match on Typ alone. A code in neither set, such as
                // ZarizeniBarometrickyTlak or the Event codes, never counts as found here.
                var jePristroj = zpravaKontroly[i].Code == ModuleCode.ZarizeniTeploty ||
                                 zpravaKontroly[i].Code == ModuleCode.ZarizeniTlak ||
                                 zpravaKontroly[i].Code == ModuleCode.ZarizeniObjemuPvrch ||
                                 zpravaKontroly[i].Code == ModuleCode.ZarizeniObjemuPTlk ||
                                 zpravaKontroly[i].Code == ModuleCode.ZarizeniSpotreby ||
                                 zpravaKontroly[i].Code == ModuleCode.AdresarResetu;

                var jeModul = zpravaKontroly[i].Code == ModuleCode.ADConvertor ||
                              zpravaKontroly[i].Code == ModuleCode.ADCONVERTORSDEF ||
                              zpravaKontroly[i].Code == ModuleCode.ADConvertorData16Bit ||
                              zpravaKontroly[i].Code == ModuleCode.MereniObjemu ||
                              zpravaKontroly[i].Code == ModuleCode.ZarizeniInt8u ||
                              zpravaKontroly[i].Code == ModuleCode.ZarizeniProTeploty ||
                              zpravaKontroly[i].Code == ModuleCode.Zarizeni ||
                              zpravaKontroly[i].Code == ModuleCode.ZarizeniVah ||
                              zpravaKontroly[i].Code == ModuleCode.ZarizeniNadrze ||
                              zpravaKontroly[i].Code == ModuleCode.ZarizeniCasovePredvolby ||
                              zpravaKontroly[i].Code == ModuleCode.ZarizeniXXFT2 ||
                              zpravaKontroly[i].Code == ModuleCode.ZarizeniI2CDevice ||
                              zpravaKontroly[i].Code == ModuleCode.ZarizeniOznamovani ||
                              zpravaKontroly[i].Code == ModuleCode.ZarizeniFloat;

                bNalezeno = false;
                // Only the direct children of root.Nodes[0] are searched. Deeper nodes cannot
                // satisfy a module entry in this pass.
                for (j = 0; j < root.Nodes[0].Nodes.Count; j++)
                {
                    // The casts to ZARIZENIDATA run only after jePristroj and the Typ comparison
                    // are true, because && short-circuits.
                    if (jePristroj &&
                        (root.Nodes[0].Nodes[j].Tag.Typ == zpravaKontroly[i].Type) &&
                        (((ZARIZENIDATA) root.Nodes[0].Nodes[j].Tag).Adresa == zpravaKontroly[i].Address) &&
                        (((ZARIZENIDATA) root.Nodes[0].Nodes[j].Tag).Bit_PORT == zpravaKontroly[i].PortType))
                    {
                        bNalezeno = true;
                        break;
                    }

                    if (jeModul && root.Nodes[0].Nodes[j].Tag.Typ == zpravaKontroly[i].Type)
                    {
                        bNalezeno = true;
                        break;
                    }

                    // A barometric entry is reported while the tree's barometric flag is off. It
                    // is reported on the first child visited, before the loop breaks. It is never
                    // reported if root.Nodes[0] has no children. It cannot be listed twice,
                    // because the check after the loop only covers jePristroj and jeModul codes.
                    if (zpravaKontroly[i].Code == ModuleCode.ZarizeniBarometrickyTlak && !root.JeBarometrickyTlak)
                    {
                        sNeniVparametrech = sNeniVparametrech + zpravaKontroly[i].ModuleName + Environment.NewLine;
                        break;
                    }
                }

                // Entries with a null Name, or with a code outside both sets, are never reported
                // as missing.
                if (!bNalezeno && zpravaKontroly[i].ModuleName != null && (jePristroj || jeModul))
                {
                    sNeniVparametrech = sNeniVparametrech + zpravaKontroly[i].ModuleName + Environment.NewLine;
                }
            }

            // Only post-process object number 0 is looked up. Without it, the Event check is
            // skipped entirely.
            var postprocess = root.FindObjectTypCislo(TYP.POSTPROCESS, 0);
            if (postprocess != null)
            {
                // Entries are scanned until the first one whose Type equals the post-process Typ.
                // Only if no entry matches is every named Event0 to Event9 entry reported as
                // missing. For example, entries [Event0 "A", Event1 "B", entry with the
                // post-process Typ, Event2 "C"] add nothing, and [Event0 "A", Event1 "B"] add
                // "A" and "B".
                var sUdalosti = string.Empty;
                for (k = 0; k < zpravaKontroly.Length; k++)
                {
                    if (((OBJEKTDATA) postprocess).Typ == zpravaKontroly[k].Type)
                    {
                        sUdalosti = string.Empty;
                        break;
                    }

                    if (zpravaKontroly[k].ModuleName != null &&
                        (zpravaKontroly[k].Code == ModuleCode.Event0 ||
                         zpravaKontroly[k].Code == ModuleCode.Event1 ||
                         zpravaKontroly[k].Code == ModuleCode.Event2 ||
                         zpravaKontroly[k].Code == ModuleCode.Event3 ||
                         zpravaKontroly[k].Code == ModuleCode.Event4 ||
                         zpravaKontroly[k].Code == ModuleCode.Event5 ||
                         zpravaKontroly[k].Code == ModuleCode.Event6 ||
                         zpravaKontroly[k].Code == ModuleCode.Event7 ||
                         zpravaKontroly[k].Code == ModuleCode.Event8 ||
                         zpravaKontroly[k].Code == ModuleCode.Event9))
                    {
                        sUdalosti = sUdalosti + zpravaKontroly[k].ModuleName + Environment.NewLine;
                    }
                }
                sNeniVparametrech = sNeniVparametrech + sUdalosti;
            }

            sZprava = string.Empty;
            // Reverse pass: each top-level parameter node, apart from the excluded types, must
            // match some reported entry.
            for (i = 0; i < root.Nodes[0].Nodes.Count; i++)
            {
                if (root.Nodes[0].Nodes[i].Tag.Typ != TYP.VYSTUP &&
                    root.Nodes[0].Nodes[i].Tag.Typ != TYP.VSTUP &&
                    root.Nodes[0].Nodes[i].Tag.Typ != TYP.SYNCHRONE_KOMUNIKACE_UART2 &&
                    root.Nodes[0].Nodes[i].Tag.Typ != TYP.KODOVAC &&
                    root.Nodes[0].Nodes[i].Tag.Typ != TYP.POLOHA &&
                    root.Nodes[0].Nodes[i].Tag.Typ != TYP.TYP_LICENCE &&
                    root.Nodes[0].Nodes[i].Tag.Typ != TYP.UDALOST
                )
                {
                    bNalezeno = false;
                    for (j = 0; j < zpravaKontroly.Length; j++)
                    {
                        // These sets differ from the first pass. ZarizeniSpotreby is missing from
                        // jePristroj and appears in jeModul, so here it matches on Typ alone.
                        // AdresarResetu is in both sets, so it can match either way.
                        var jePristroj = zpravaKontroly[j].Code == ModuleCode.ZarizeniTeploty ||
                                         zpravaKontroly[j].Code == ModuleCode.ZarizeniTlak ||
                                         zpravaKontroly[j].Code == ModuleCode.ZarizeniObjemuPvrch ||
                                         zpravaKontroly[j].Code == ModuleCode.ZarizeniObjemuPTlk ||
                                         zpravaKontroly[j].Code == ModuleCode.AdresarResetu;
                        if (jePristroj &&
                            (root.Nodes[0].Nodes[i].Tag.Typ == zpravaKontroly[j].Type) &&
                            (((ZARIZENIDATA) root.Nodes[0].Nodes[i].Tag).Adresa == zpravaKontroly[j].Address) &&
                            (((ZARIZENIDATA) root.Nodes[0].Nodes[i].Tag).Bit_PORT == zpravaKontroly[j].PortType))
                        {
                            bNalezeno = true;
                            break;
                        }

                        var jeModul = zpravaKontroly[j].Code == ModuleCode.ADConvertor ||
                                      zpravaKontroly[j].Code == ModuleCode.ADCONVERTORSDEF ||
                                      zpravaKontroly[j].Code == ModuleCode.ADConvertorData16Bit ||
                                      zpravaKontroly[j].Code == ModuleCode.MereniObjemu ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniInt8u ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniProTeploty ||
                                      zpravaKontroly[j].Code == ModuleCode.Zarizeni ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniVah ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniNadrze ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniCasovePredvolby ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniSpotreby ||
                                      zpravaKontroly[j].Code == ModuleCode.AdresarResetu ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniXXFT2 ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniI2CDevice ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniOznamovani ||
                                      zpravaKontroly[j].Code == ModuleCode.ZarizeniFloat;
                        if (jeModul && root.Nodes[0].Nodes[i].Tag.Typ == zpravaKontroly[j].Type)
                        {
                            bNalezeno = true;
                            break;
                        }
                    }

                    if (!bNalezeno)
                    {
                        // The node's display text, taken through OwnerTreeNodeStructure, is what
                        // the operator sees in the list.
                        sZprava = sZprava + root.Nodes[0].Nodes[i].Tag.OwnerTreeNodeStructure.Text + Environment.NewLine;
                    }
                }
            }

            // The barometric check counts as found only when the tree flag is on and some entry
            // has the barometric code. If the flag is off, or no such entry is reported, the
            // hardware analog input returned by FindHardwareAnalogInput is listed as a parameter
            // without a module, if one exists.
            bNalezeno = false;
            for (i = 0; i < zpravaKontroly.Length; i++)
            {
                if (root.JeBarometrickyTlak && zpravaKontroly[i].Code == ModuleCode.ZarizeniBarometrickyTlak)
                {
                    bNalezeno = true;
                    break;
                }
            }

            if (!bNalezeno)
            {
                object analogovyVstup = FindHardwareAnalogInput(root);
                if (analogovyVstup != null)
                {
                    sZprava = sZprava + ((ANALOGDATA) analogovyVstup).OwnerTreeNodeStructure.Text + Environment.NewLine;
                }
            }

            for (i = 0; i < root.Nodes[0].Nodes.Count; i++)
            {
                // Under each VYSTUP node, child nodes are checked one level down.
                if (root.Nodes[0].Nodes[i].Tag.Typ == TYP.VYSTUP)
                {
                    for (j = 0; j < root.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {
                        // bNalezeno is reset for each child. A POSTPROCESS child is listed unless
                        // a named Event0 to Event9 entry has the same Type. Children of any other
                        // type are never listed, whether matched or not.
                        bNalezeno = false;
                        for (k = 0; k < zpravaKontroly.Length; k++)
                        {
                            if ((zpravaKontroly[k].ModuleName != null) &&
                                (zpravaKontroly[k].Code == ModuleCode.Event0 ||
                                 zpravaKontroly[k].Code == ModuleCode.Event1 ||
                                 zpravaKontroly[k].Code == ModuleCode.Event2 ||
                                 zpravaKontroly[k].Code == ModuleCode.Event3 ||
                                 zpravaKontroly[k].Code == ModuleCode.Event4 ||
                                 zpravaKontroly[k].Code == ModuleCode.Event5 ||
                                 zpravaKontroly[k].Code == ModuleCode.Event6 ||
                                 zpravaKontroly[k].Code == ModuleCode.Event7 ||
                                 zpravaKontroly[k].Code == ModuleCode.Event8 ||
                                 zpravaKontroly[k].Code == ModuleCode.Event9) &&
                                (root.Nodes[0].Nodes[i].Nodes[j].Tag.Typ == zpravaKontroly[k].Type))
                            {
                                bNalezeno = true;
                                break;
                            }
                        }

                        if (!bNalezeno && root.Nodes[0].Nodes[i].Nodes[j].Tag.Typ == TYP.POSTPROCESS)
                        {
                            sZprava = sZprava + root.Nodes[0].Nodes[i].Nodes[j].Tag.OwnerTreeNodeStructure.Text + Environment.NewLine;
                        }
                    }
                }
            }

            sReturn = string.Empty;
            // The transducer text from BuildTransducerErrorMessage always comes first. A non-empty
            // one is followed by an extra newline, which leaves a blank line before the next
            // section.
            sReturn = BuildTransducerErrorMessage(root, zpravaKontroly);
            if (sReturn != string.Empty)
                sReturn = sReturn + Environment.NewLine;

            // The missing-in-parameters section is the resource header, a newline, then the
            // collected names.
            if (sNeniVparametrech != string.Empty)
            {
                sReturn = sReturn + CommonCore.Properties.Resources.sNeniVparametrechJePristroj + Environment.NewLine + sNeniVparametrech;
            }

            if (sZprava != string.Empty)
            {
                // A blank separator is added only when earlier text exists. When the transducer
                // text is present but the missing list is empty, this adds a second newline after
                // the one already appended.
                if (sReturn != string.Empty)
                {
                    sReturn = sReturn + Environment.NewLine;
                }

                sReturn = sReturn + CommonCore.Properties.Resources.sJeVparametrechNeniPristroj + Environment.NewLine + sZprava;
            }

            // The result is an empty string only when all three sources are empty, so callers can
            // treat an empty result as "no discrepancies".
            return sReturn;
        }

        #endregion
    }
}
