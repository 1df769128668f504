/*
 * Configures how a counter or flow channel takes its input by writing a combo-box choice into the
 * selected node's flag bits and encoder type, then recomputing digits and refreshing the matching
 * detail view. It also fills a restriction label once from four codes looked up in a two-column
 * table, and writes a report that pairs the lines of two files. For a device node in service mode,
 * it sets up the counted checkbox and copies its state into the device's do-not-count flag. All
 * methods work on shared window state: currentObject, ParamTree, host and the named controls.
 */
using CommonCore;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;


namespace App
{
    public sealed partial class ParameterWindow
    {
        /// <summary>
        /// The selected ComboBoxItem's Tag is read twice: once as an InputMode, and once as a
        /// number minus 2 for the encoder type. For example, a Tag of 4 gives TYPENKODERU value 2.
        /// The node in currentObject is cast to the counter or flow data types according to its Typ.
        /// </summary>
        internal void ApplyInputMode(ComboBox sndr)
        {
            DisplayMode.InputMode selectedIdx = (DisplayMode.InputMode)(((ComboBoxItem)sndr.SelectedItem).Tag);
            // The encoder value is only used in the Wng_Encoder-and-above test and in the default
            // branch. For the first two choices it is computed but never used.
            TYPENKODERU typEnckdr = (TYPENKODERU)(Convert.ToInt32(((ComboBoxItem)sndr.SelectedItem).Tag) - 2);

            switch (currentObject.Typ)
            {
                case (TYP.CITAC):
                    // The whole update is skipped when the node already matches the selection. For
                    // example, picking nikde while the VF bit is clear and the encoder is NIC
                    // returns at once, so nothing is recalculated and UpdateInputControls is not
                    // called.
                    if (!((selectedIdx == DisplayMode.InputMode.nikde && !((VELICINADATA)currentObject).Bit_VFVstup && ((CITACDATA)currentObject).TypEncoderu == TYPENKODERU.NIC)
                        || (selectedIdx == DisplayMode.InputMode.NAMUR_VF && ((VELICINADATA)currentObject).Bit_VFVstup && !((VELICINADATA)currentObject).Bit_SmerWiegand && ((CITACDATA)currentObject).TypEncoderu == TYPENKODERU.NIC)
                        || (selectedIdx >= DisplayMode.InputMode.Wng_Encoder && !((VELICINADATA)currentObject).Bit_VFVstup && !((VELICINADATA)currentObject).Bit_SmerWiegand && ((CITACDATA)currentObject).TypEncoderu == typEnckdr)))
                    {
                        switch (selectedIdx)
                        {
                            case DisplayMode.InputMode.nikde:     // Nenastaveno
                                ((VELICINADATA)currentObject).Bit_VFVstup = false;
                                // The Wiegand direction bit is cleared only when the parent is
                                // neither a ZARIZENI nor a ProfilIO8 node. Under those two parent
                                // types the bit is kept as it was.
                                bool jeDalsiN = currentObject.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI && !(currentObject.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ProfilIO8);
                                if (jeDalsiN)
                                {
                                    ((VELICINADATA)currentObject).Bit_SmerWiegand = false;
                                }
                                ((CITACDATA)currentObject).TypEncoderu = TYPENKODERU.NIC;
                                break;
                            case DisplayMode.InputMode.NAMUR_VF:	// NAMUR_VF
                                // NAMUR is accepted only when the input index is below the
                                // device's NAMUR input count. Otherwise the combo goes back to its
                                // first item and the flags stay unchanged. Digits and details are
                                // still recomputed below.
                                if (((VELICINADATA)currentObject).Vstup < currentObject.Parent.AttribZarizeni.PocetVstupuNamurVF)
                                {
                                    ((VELICINADATA)currentObject).Bit_VFVstup = true;
                                    bool plati = currentObject.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI && !(currentObject.OwnerTreeNodeStructure.Parent.Tag.Typ == TYP.ProfilIO8);
                                    if (plati)
                                    {
                                        ((VELICINADATA)currentObject).Bit_SmerWiegand = false;
                                    }
                                    ((CITACDATA)currentObject).TypEncoderu = TYPENKODERU.NIC;
                                    // Under the two modem parent types, the counter's measuring
                                    // period is set to the device's smallest period. It is then
                                    // propagated to the flow side through propisPerioduDoPrutoku.
                                    bool datDobu = Telves.Comms.Core.Enums.In(currentObject.OwnerTreeNodeStructure.Parent.Tag.Typ, TYP.ModemGprsAdsl, TYP.ModemGsAnaFtp);
                                    if (datDobu)
                                    {
                                        ((CITACPERIODAMERENIDATA)currentObject).PeriodaMereniSekund =
                                            ((ZARIZENIDATA)currentObject.Parent).NejmensiPeriodaSekund;
                                        PARAM.propisPerioduDoPrutoku((CITACDATA)currentObject);
                                    }
                                }
                                else
                                {
                                    sndr.SelectedIndex = 0;
                                }
                                break;
                            default:
                                // Encoder modes need the input index to be below the device's
                                // encoder count. The measuring period comes from
                                // dejMinPeriodaCitacPrutok with argument 1, and is then propagated
                                // like in the NAMUR case.
                                if (((VELICINADATA)currentObject).Vstup < currentObject.Parent.AttribZarizeni.PocetEnkoder)
                                {
                                    ((CITACDATA)currentObject).TypEncoderu = typEnckdr;
                                    ((VELICINADATA)currentObject).Bit_VFVstup = false;
                                    ((VELICINADATA)currentObject).Bit_SmerWiegand = false;
                                    ((CITACPERIODAMERENIDATA)currentObject).PeriodaMereniSekund = PARAM.dejMinPeriodaCitacPrutok((VELICINADATA)currentObject, 1);
                                    PARAM.propisPerioduDoPrutoku((CITACDATA)currentObject);
                                }
                                else
                                {
                                    sndr.SelectedIndex = 0;
                                }
                                break;
                        }
                        // This runs after all flags are written, so the digit calculation and the
                        // detail view see the new mode.
                        PARAM.VypoctiCitacDigit(currentObject);
                        ShowMeterDetails((CITACDATA)currentObject);
                    }
                    else
                    {
                        return;
                    }
                    break;
                case (TYP.PRUTOK):
                    // Flow channels use the same "already in this mode" test as counters. Unlike
                    // counters, they have no input-count limits, no parent-type exception for the
                    // Wiegand bit, and no period changes.
                    if (!((selectedIdx == DisplayMode.InputMode.nikde && !((VELICINADATA)currentObject).Bit_VFVstup && ((PRUTOKDATA)currentObject).TypEncoderu == TYPENKODERU.NIC)
                        || (selectedIdx == DisplayMode.InputMode.NAMUR_VF && ((VELICINADATA)currentObject).Bit_VFVstup && !((VELICINADATA)currentObject).Bit_SmerWiegand && ((PRUTOKDATA)currentObject).TypEncoderu == TYPENKODERU.NIC)
                        || (selectedIdx >= DisplayMode.InputMode.Wng_Encoder && !((VELICINADATA)currentObject).Bit_VFVstup && !((VELICINADATA)currentObject).Bit_SmerWiegand && ((PRUTOKDATA)currentObject).TypEncoderu == typEnckdr)))
                    {
                        switch (selectedIdx)
                        {
                            case DisplayMode.InputMode.nikde:     // Nenastaveno
                                ((VELICINADATA)currentObject).Bit_VFVstup = false;
                                ((VELICINADATA)currentObject).Bit_SmerWiegand = false;
                                ((PRUTOKDATA)currentObject).TypEncoderu = TYPENKODERU.NIC;
                                break;
                            case DisplayMode.InputMode.NAMUR_VF:	// NAMUR_VF
                                ((VELICINADATA)currentObject).Bit_VFVstup = true;
                                ((VELICINADATA)currentObject).Bit_SmerWiegand = false;
                                ((PRUTOKDATA)currentObject).TypEncoderu = TYPENKODERU.NIC;
                                break;
                            default:
                                ((PRUTOKDATA)currentObject).TypEncoderu = typEnckdr;
                                ((VELICINADATA)currentObject).Bit_VFVstup = false;
                                ((VELICINADATA)currentObject).Bit_SmerWiegand = false;
                                break;
                        }
                        PARAM.VypoctiCitacDigit(currentObject);
                        LoadFlow((PRUTOKDATA)currentObject);
                    }
                    else
                    {
                        return;
                    }
                    break;
            }
            // This is reached only after a change was applied, or when Typ is neither a counter
            // nor a flow.
            RecalculateDerived(currentObject);
        }
        /// <summary>
        /// The label is built only while its Content is null, so later calls just make the panel
        /// visible. The four restriction codes are looked up in order. A code with no matching row
        /// is skipped without adding text.
        /// </summary>
        internal void BuildRestrictionSummary()
        {
            ValuePanel.Visibility = Visibility.Visible;
            if (RestrictionLabel.Content == null)
            {
                int prvni = ParamTree.ConstParam.uiMCCRestriction[0];
                int druhy = ParamTree.ConstParam.uiMCCRestriction[1];
                int treti = ParamTree.ConstParam.uiMCCRestriction[2];
                int ctvrty = ParamTree.ConstParam.uiMCCRestriction[3];
                string oddelovac = StringTable.Get(-434669433);
                string popis = string.Empty;
                foreach (int kod in new int[] { prvni, druhy, treti, ctvrty })
                {
                    // Cells is treated as two columns, so Length / 2 is the row count. For
                    // example, 20 cells give 10 rows. Column 0 holds the code and column 1 holds
                    // the text added to the label.
                    for (int i = 0; i < RestrictionTable.Cells.Length / 2; i++)
                    {
                        if (Convert.ToInt32(RestrictionTable.Cells[i, 0]) == kod)
                        {
                            popis = popis + RestrictionTable.Cells[i, 1]?.ToString() + oddelovac;
                            break;
                        }
                    }
                }
                // Each pass removes two characters while the text still ends with the separator.
                // This strips the separator added after the last matched description.
                while (popis.EndsWith(oddelovac))
                {
                    popis = popis.Substring(0, popis.Length - 2);
                }
                RestrictionLabel.Content = popis;
                // If no code matched any row, the label instead shows fixed wording, the
                // no-restriction resource and the four raw code numbers joined by the separator.
                if (popis == string.Empty)
                {
                    RestrictionLabel.Content = string.Concat(new string[]
                    {
                        StringTable.Get(-434671578),
                        CommonCore.Properties.Resources.sBezOmezeni,
                        StringTable.Get(-434671589),
                        prvni.ToString(),
                        oddelovac,
                        druhy.ToString(),
                        oddelovac,
                        treti.ToString(),
                        oddelovac,
                        ctvrty.ToString(),
                        StringTable.Get(-434671600)
                    });
                }
            }
        }
        /// <summary>
        /// Both files are read whole, with paths taken from the string table. The header holds the
        /// first file's line count. The loop runs over that count and writes line i of both files
        /// together on one report line.
        /// </summary>
        internal void SaveComparisonReport()
        {
            string[] prvniRadky = File.ReadAllLines(StringTable.Get(-434644540));
            string[] druheRadky = File.ReadAllLines(StringTable.Get(-434644583));
            string vystup = string.Empty;
            vystup = vystup + StringTable.Get(-434644558) + prvniRadky.Length.ToString() + StringTable.Get(-434644355);
            for (int i = 0; i < prvniRadky.Length; i++)
            {
                vystup = vystup + StringTable.Get(-434644370) + prvniRadky[i] + StringTable.Get(-434644379) + (i < druheRadky.Length ? druheRadky[i] : string.Empty) + StringTable.Get(-434644461);
            }
            // The finished text is written in one call. File.WriteAllText replaces any existing
            // file at that path.
            vystup += StringTable.Get(-434644466);
            File.WriteAllText(StringTable.Get(-434644473), vystup);
        }
        /// <summary>
        /// This acts only when host.Device equals Service and the selected tree node is a ZARIZENI
        /// device. In every other case it changes nothing.
        /// </summary>
        internal void OnWiegandSmeruChanged()
        {
            bool jeNastaven = host.Device == DisplayMode.Cancel.Service;
            if (jeNastaven)
            {
                bool datav = ParamTree.SelectedNode.Tag.Typ == TYP.ZARIZENI;
                if (datav)
                {
                    // The checkbox starts disabled and is enabled only if at least one direct
                    // child node is a counter. Deeper descendants are not checked.
                    CountedCheck.IsEnabled = false;
                    ZARIZENIDATA zrzmiPomca = (ZARIZENIDATA)(ParamTree.SelectedNode.Tag);
                    // OnOptionChecked is detached while the checkbox is set up, so that setup does
                    // not trigger it. It is attached again at the end, after the device flag has
                    // been synced.
                    CountedCheck.Checked -= OnOptionChecked;
                    CountedCheck.Unchecked -= OnOptionChecked;

                    gBDalsiBTNHardware.Visibility = Visibility.Visible;
                    gBDalsiBTNSoftware.Visibility = Visibility.Visible;
                    for (int i = 0; i < zrzmiPomca.OwnerTreeNodeStructure.Nodes.Count; i++)
                    {
                        if (zrzmiPomca.OwnerTreeNodeStructure.Nodes[i].Tag.Typ == TYP.CITAC)
                        {
                            CountedCheck.IsEnabled = true;
                            break;
                        }
                    }
                    UpdateSkipCalculation(zrzmiPomca);
                    CountedCheck.Checked += OnOptionChecked;
                    CountedCheck.Unchecked += OnOptionChecked;
                }
            }
        }
        /// <summary>
        /// The do-not-count flag is the inverse of the checkbox: unchecked sets Bit_Nepocitat to
        /// true, and checked sets it to false. The status label gets the matching string-table
        /// text. IsChecked.Value expects the checkbox not to be in the null state.
        /// </summary>
        internal void UpdateSkipCalculation(ZARIZENIDATA zrzmiNstvni)
        {
            bool jeNastaven = !CountedCheck.IsChecked.Value;
            if (jeNastaven)
            {
                zrzmiNstvni.Bit_Nepocitat = true;
                StatusLabel3.Content = StringTable.Get(-434644264);
            }
            else
            {
                zrzmiNstvni.Bit_Nepocitat = false;
                StatusLabel3.Content = StringTable.Get(-434644265);
            }
        }
    }
}
