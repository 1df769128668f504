/*
 * Recomputes which node context-menu items of the parameter editor are enabled, from the node
 * selected in DeviceTree, the type of the tree's first (root) node and the counters held in the
 * tree's PARAMETERSPROPERTY object. UpdateControlStates first has that object recount input
 * assignments, used numbers, the shortest archive period and per-type quantity counts, and only
 * then evaluates one Boolean rule per menu item, so each rule reads counts taken from the tree as
 * it is at that call. Most rules combine the selected node's level and type with
 * JePocetVelicinMensiNezMax limits keyed by the root type and free-input checks from JeVolnyVstup.
 * UpdateControlStates2 runs afterwards whether or not a node is selected.
 */
using System.Windows;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace DeviceConfig
{
	public sealed partial class ParameterEditorWindow : Window
	{
        /// <summary>
        /// All assignments sit inside the null check, so with no selected node every item keeps the
        /// state from the previous call. The selected node's Tag and the first node's Tag are cast
        /// to OBJEKTDATA, so a node carrying another Tag type makes the cast throw
        /// InvalidCastException, and an empty Nodes collection makes Nodes[0] throw.
        /// </summary>
        internal void UpdateControlStates()
        {
            if (DeviceTree.SelectedNode != null)
            {
                // The four calls below refresh the counters on this object before any rule reads
                // its fields; a rule moved above them would read counts left from an earlier state
                // of the tree.
                PARAMETERSPROPERTY PRLastnosti = DeviceTree.VlastnostiParametru;
                // Owner structure of the selected node, kept in a local for the JeVolnyVstup
                // free-input checks further down.
                TreeNodeStructure OwnerTreeNodeStructure = ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure;

                // A method of this window rather than of PRLastnosti; it is given the same owner
                // structure as the local above.
                ZjistiVstupMixKePrirazeni(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure);
                // These three recounts take the whole DeviceTree, plus its constant parameters for
                // the archive period, so their results cover all nodes and not just the selected
                // branch.
                PRLastnosti.ZjistiObsazeniCisel(DeviceTree);
                PRLastnosti.ZjistiNejmensiPerioduArchivy(DeviceTree, DeviceTree.KonstParametry);
                PRLastnosti.ZjistiPoctyVelicin(DeviceTree);

                // Enabled only for a level-0 selection whose type still has room, meaning
                // DejPocetMAXIMALNIPOCETZARIZENI for that type exceeds PocetTypuZarizeni. Example:
                // a maximum of 4 with 4 already counted gives 4 > 4, false, so the item is
                // disabled.
                NodeMenuItem01.IsEnabled = DeviceTree.SelectedNode.Level == 0 && DejPocetMAXIMALNIPOCETZARIZENI(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ) > PRLastnosti.PocetTypuZarizeni;
                // Always true here, since the enclosing if already requires a selected node.
                NodeMenuItem13.IsEnabled = DeviceTree.SelectedNode != null;

                // Items 07, 04, 05 and 06 share one exclusion: any of the encoder NAMUR, encoder
                // SCR, indexer, EXT1 or TMR flags disables them. 07 and 06 also need the selected
                // node itself to be TYP_ELCOR.
                NodeMenuItem07.IsEnabled = !PRLastnosti.JeEncoderNAMUR && !PRLastnosti.JeEncoderSCR && !PRLastnosti.JeIndexer && !PRLastnosti.JeEXT1 && !PRLastnosti.JeTMR && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR);
                // 04 and 05 instead test the root node's type with Umi_ELCOR3 and reject a
                // selected TYP_UNIELCOR_TMR node; here the root Tag is cast through SYSTEMDATA
                // before OBJEKTDATA.
                NodeMenuItem04.IsEnabled = !PRLastnosti.JeEncoderNAMUR && !PRLastnosti.JeEncoderSCR && !PRLastnosti.JeIndexer && !PRLastnosti.JeEXT1 && !PRLastnosti.JeTMR && (Umi_ELCOR3(((OBJEKTDATA)((SYSTEMDATA)DeviceTree.Nodes[0].Tag)).Typ)) && !(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_TMR);
                NodeMenuItem05.IsEnabled = !PRLastnosti.JeEncoderNAMUR && !PRLastnosti.JeEncoderSCR && !PRLastnosti.JeIndexer && !PRLastnosti.JeEXT1 && !PRLastnosti.JeTMR && (Umi_ELCOR3(((OBJEKTDATA)((SYSTEMDATA)DeviceTree.Nodes[0].Tag)).Typ)) && !(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_TMR);
                NodeMenuItem06.IsEnabled = !PRLastnosti.JeEncoderNAMUR && !PRLastnosti.JeEncoderSCR && !PRLastnosti.JeIndexer && !PRLastnosti.JeEXT1 && !PRLastnosti.JeTMR && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR);

                // Counts used ports, where a port counts as used when a device sits on it or its
                // AIO slot holds at least one board; 09 and 10 stay enabled while fewer than two
                // are used and the selection is TYP_ELCOR. Example: a device on COM1, nothing on
                // COM2 and zero slot-2 boards gives 1 + 0 = 1 < 2, enabled; adding one slot-2
                // board gives 2, disabled.
                NodeMenuItem09.IsEnabled = ((PRLastnosti.JeZarizeniNaCOM1 || PRLastnosti.PocetDesekAIO_SLOT1 > 0) ? 1 : 0) + ((PRLastnosti.JeZarizeniNaCOM2 || PRLastnosti.PocetDesekAIO_SLOT2 > 0) ? 1 : 0) < 2 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR;
                NodeMenuItem10.IsEnabled = ((PRLastnosti.JeZarizeniNaCOM1 || PRLastnosti.PocetDesekAIO_SLOT1 > 0) ? 1 : 0) + ((PRLastnosti.JeZarizeniNaCOM2 || PRLastnosti.PocetDesekAIO_SLOT2 > 0) ? 1 : 0) < 2 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR;

                // Enabled only when no SRM board is present and the selected node is TYP_ELCOR.
                NodeMenuItem11.IsEnabled = !PRLastnosti.JeDeskaSRM && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR && !(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_TMR));

                // Any one of three alternatives suffices: a TYP_UNIPROBEMINI selection without a
                // PT_4W board and fewer than 2 sensors counted across IB0 and IB1; a TYP_ELCOR
                // selection with fewer than 8; or a root type for which Umi_ELCOR3 is false, which
                // enables the item whatever is selected. Example: ELCOR with 3 on IB0 and 4 on IB1
                // gives 7 < 8, enabled.
                NodeMenuItem08.IsEnabled = (!PRLastnosti.JeDeskaPT_4W && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIPROBEMINI && (PRLastnosti.PocetCidelIB0 + PRLastnosti.PocetCidelIB1 < 2)) || (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR && (PRLastnosti.PocetCidelIB0 + PRLastnosti.PocetCidelIB1 < 8)) || (!Umi_ELCOR3(((OBJEKTDATA)((SYSTEMDATA)DeviceTree.Nodes[0].Tag)).Typ));

                // Uses the same five exclusion flags as 07 and accepts a selected TYP_UNIPROBEMINI
                // or TYP_ELCOR.
                NodeMenuItem12.IsEnabled = (!PRLastnosti.JeTMR && !PRLastnosti.JeEncoderNAMUR && !PRLastnosti.JeEncoderSCR && !PRLastnosti.JeIndexer && !PRLastnosti.JeEXT1 && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIPROBEMINI || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR));

                // Like 08 but without the PT_4W test, and with a third branch for TYP_UNIELCOR_TMR
                // that counts IB0 alone and is enabled while it holds fewer than 2; a root failing
                // Umi_ELCOR3 again enables it regardless of selection.
                NodeMenuItem02.IsEnabled = (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIPROBEMINI && (PRLastnosti.PocetCidelIB0 + PRLastnosti.PocetCidelIB1 < 2) || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR && (PRLastnosti.PocetCidelIB0 + PRLastnosti.PocetCidelIB1 < 8) || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_TMR && (PRLastnosti.PocetCidelIB0 < 2)) || (!Umi_ELCOR3(((OBJEKTDATA)((SYSTEMDATA)DeviceTree.Nodes[0].Tag)).Typ));
                // Copies the value just computed for 02, so it must stay after that assignment;
                // placed above it, 03 would copy the state from the previous call.
                NodeMenuItem03.IsEnabled = NodeMenuItem02.IsEnabled;

                // Any level-1 selection except TYP_UNIELCOR_DEN, TYP_OPTO_OUT_PREV_ULTRA_SONIC and
                // TYP_UNIELCOR_LD.
                NodeMenuItem14.IsEnabled = DeviceTree.SelectedNode.Level == 1 && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ != TYP.TYP_UNIELCOR_DEN && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ != TYP.TYP_OPTO_OUT_PREV_ULTRA_SONIC) && !(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_LD);

                // Only level-1 selections of the listed types; TYP_UNIELCOR_LD is among them, so
                // for an LD node 19 is enabled while 14 is not.
                NodeMenuItem19.IsEnabled = DeviceTree.SelectedNode.Level == 1 && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR_MODULE || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_TMR_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_OUT_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIPROBEMINI_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_VIRTUALUNIPROBE || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_LD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_PRES || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_DSP_HGP_PRES);

                NodeMenuItem25.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN;

                // 30 accepts a type set that overlaps 19: TYP_ELCOR_MODULE and TYP_DSP_HGP_PRES
                // are in both, while TYP_UNIELCOR_DEN, TYP_UNIELCOR_DEN_MOD and
                // TYP_UNIELCOR_IN_MOD appear only here.
                NodeMenuItem30.IsEnabled = DeviceTree.SelectedNode.Level == 1 && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR_MODULE || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_IN_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_DSP_HGP_PRES);

                // 57 and 62 are each tied to one level-1 type; 62 matches the same type as 25.
                NodeMenuItem57.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_OPTO_OUT_PREV_ULTRA_SONIC;
                NodeMenuItem62.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN;

                // Quantity items from here pair two checks: JeVolnyVstup, given -1 as its third
                // argument, must not return -1 for the given type on the selected node's owner
                // structure, and JePocetVelicinMensiNezMax must confirm that the root type's limit
                // for that quantity type is not yet reached.
                NodeMenuItem15.IsEnabled = DeviceTree.SelectedNode.Level == 1 && JeVolnyVstup(OwnerTreeNodeStructure, TYP.TYP_WATER, -1, PRLastnosti) != -1 && JePocetVelicinMensiNezMax(TYP.TYP_WATER, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem16.IsEnabled = DeviceTree.SelectedNode.Level == 1 && JeVolnyVstup(OwnerTreeNodeStructure, TYP.TYP_CO2, -1, PRLastnosti) != -1 && JePocetVelicinMensiNezMax(TYP.TYP_CO2, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // Gas needs room under two limits, TYP_GAS and TYP_GAS_NO_MEAS_VALUES; if either
                // is full the item is disabled.
                NodeMenuItem17.IsEnabled = DeviceTree.SelectedNode.Level == 1 && JeVolnyVstup(OwnerTreeNodeStructure, TYP.TYP_GAS, -1, PRLastnosti) != -1 && JePocetVelicinMensiNezMax(TYP.TYP_GAS, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti) && JePocetVelicinMensiNezMax(TYP.TYP_GAS_NO_MEAS_VALUES, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem18.IsEnabled = DeviceTree.SelectedNode.Level == 1 && JeVolnyVstup(OwnerTreeNodeStructure, TYP.TYP_HUMIDITY, -1, PRLastnosti) != -1 && JePocetVelicinMensiNezMax(TYP.TYP_HUMIDITY, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // 20 and 24 check the same TYP_DSP_HGP_MIX input and limit but are split by
                // selected type: 20 only for TYP_UNIELCOR_LD, 24 only for the four types listed on
                // its line.
                NodeMenuItem20.IsEnabled = DeviceTree.SelectedNode.Level == 1 && JeVolnyVstup(OwnerTreeNodeStructure, TYP.TYP_DSP_HGP_MIX, -1, PRLastnosti) != -1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_LD && JePocetVelicinMensiNezMax(TYP.TYP_DSP_HGP_MIX, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem21.IsEnabled = DeviceTree.SelectedNode.Level == 1 && JeVolnyVstup(OwnerTreeNodeStructure, TYP.TYP_DSP_HGP_PRES_NO_MEAS_VALUES, -1, PRLastnosti) != -1 && JePocetVelicinMensiNezMax(TYP.TYP_DSP_HGP_PRES_NO_MEAS_VALUES, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem22.IsEnabled = DeviceTree.SelectedNode.Level == 1 && JeVolnyVstup(OwnerTreeNodeStructure, TYP.TYP_HELIUM, -1, PRLastnosti) != -1 && JePocetVelicinMensiNezMax(TYP.TYP_HELIUM, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem24.IsEnabled = DeviceTree.SelectedNode.Level == 1 && JeVolnyVstup(OwnerTreeNodeStructure, TYP.TYP_DSP_HGP_MIX, -1, PRLastnosti) != -1 && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_TMR_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_OUT_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIPROBEMINI_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_VIRTUALUNIPROBE) && JePocetVelicinMensiNezMax(TYP.TYP_DSP_HGP_MIX, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // 23 has no quantity limit and uses JeVolnyVstupDefault's Boolean result directly,
                // passing NapajeniModemuVyst from DejVlastnostiZarizeni for the selected node's
                // type.
                NodeMenuItem23.IsEnabled = DeviceTree.SelectedNode.Level == 1 && JeVolnyVstupDefault(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).OwnerTreeNodeStructure, TYP.TYP_DSP_HGP_PRES_NO_MEAS_VALUES, DejVlastnostiZarizeni(((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ).NapajeniModemuVyst, PRLastnosti);
                // 26 to 29 ignore the selected node and its level and depend only on the root
                // type's limit, so they can be enabled on a level-0 selection too.
                NodeMenuItem26.IsEnabled = JePocetVelicinMensiNezMax(TYP.TYP_GASOUT_MOD, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem27.IsEnabled = JePocetVelicinMensiNezMax(TYP.TYP_CORRSYS, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem28.IsEnabled = JePocetVelicinMensiNezMax(TYP.TYP_OUTPUT_VLAN, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem29.IsEnabled = JePocetVelicinMensiNezMax(TYP.TYP_INPUT_VLAN, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // Ultrasonic output items require a level-1 TYP_UNIELCOR_DEN selection; 33 needs
                // room under both the ONE and ONE_NO_MEAS_VALUES limits.
                NodeMenuItem31.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_OPT_OUT_ULTRA_SONIC, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem32.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_OPT_OUT_ULTRA_SONIC_NO_MEAS_VALUES, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem33.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_OPT_OUT_ULTRA_SONIC_ONE, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti) && JePocetVelicinMensiNezMax(TYP.TYP_OPT_OUT_ULTRA_SONIC_ONE_NO_MEAS_VALUES, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // Operator precedence groups this as: level 1, and either the meter counter branch
                // or the module counter branch, and a root that is none of the three MIDAFEN
                // system types, and room under the TYP_PRL limit. Because && binds tighter than
                // ||, the "PocetTypuVelicin[TYP_PRL] < 1" test applies only to TYP_DSP_HGP_PRES.
                // The other module types need only a free module counter.
                NodeMenuItem34.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((PRLastnosti.MuzeBytKorekcniCitac1 || PRLastnosti.MuzeBytKorekcniCitac2) && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && (!Umi_ELCOR3(((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ) || ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ == TYP.TYP_UNIELCOR_TMR)) || (PRLastnosti.MuzeBytKorekcniCitacModulu1 || PRLastnosti.MuzeBytKorekcniCitacModulu2) && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_IN_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR_MODULE || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_DSP_HGP_PRES && PRLastnosti.PocetTypuVelicin[(int)TYP.TYP_PRL] < 1)) && (((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ != TYP.TYP_SYSTEM_MIDAFEN && ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ != TYP.TYP_SYSTEM_MIDAFEN_DEP && ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ != TYP.TYP_SYSTEM_MIDAFEN_B) && JePocetVelicinMensiNezMax(TYP.TYP_PRL, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // Most items from here follow one pattern: a level-1 TYP_UNIELCOR_DEN selection
                // plus room under the root type's limit for one quantity type.
                NodeMenuItem35.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_T_LIN, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem36.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_T_CIRCLE, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem37.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_P_ABS, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem38.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_P_GAUGE, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // 39 needs room under both TYP_DENSITY and TYP_DENSITY_RAW.
                NodeMenuItem39.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_DENSITY, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti) && JePocetVelicinMensiNezMax(TYP.TYP_DENSITY_RAW, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem40.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_REL_DENSITY, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // Built like 34 for the flow counter, with two differences: the TYP_UNIELCOR_DEN
                // branch has no root-type condition, and the parentheses make
                // PocetTypuVelicin[TYP_PRL_FLOW] < 1 apply to TYP_ELCOR_MODULE,
                // TYP_UNIELCOR_DEN_MOD and TYP_DSP_HGP_PRES, leaving TYP_UNIELCOR_IN_MOD
                // unchecked. Example: a TYP_ELCOR_MODULE selection with one PRL_FLOW already
                // counted disables this item.
                NodeMenuItem41.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((PRLastnosti.MuzeBytKorekcniPrutok1 || PRLastnosti.MuzeBytKorekcniPrutok2) && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN || (PRLastnosti.MuzeBytKorekcniPrutokModulu1 || PRLastnosti.MuzeBytKorekcniPrutokModulu2) && (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_IN_MOD || (((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_ELCOR_MODULE || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN_MOD || ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_DSP_HGP_PRES) && PRLastnosti.PocetTypuVelicin[(int)TYP.TYP_PRL_FLOW] < 1)) && (((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ != TYP.TYP_SYSTEM_MIDAFEN && ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ != TYP.TYP_SYSTEM_MIDAFEN_DEP && ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ != TYP.TYP_SYSTEM_MIDAFEN_B) && JePocetVelicinMensiNezMax(TYP.TYP_PRL_FLOW, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem42.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_DELTA_P, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // Copies 42, so it must stay after that assignment.
                NodeMenuItem43.IsEnabled = NodeMenuItem42.IsEnabled;
                NodeMenuItem44.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_T, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem45.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_CORRECTED_V, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem46.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_Z, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem47.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_ZB, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem48.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_K, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem49.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_C, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem50.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_H, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem51.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_MI, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem52.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_GVP, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem53.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_GVS, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem54.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_GVV, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem55.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_LOSS_T, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem56.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_LOSS_P, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // 58 to 61 depend only on root limits, like 26 to 29; 59 needs room under both
                // TYP_H_SYS and TYP_H_SYS_FBLOCK.
                NodeMenuItem58.IsEnabled = JePocetVelicinMensiNezMax(TYP.TYP_FLOW_BLOCK, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem59.IsEnabled = JePocetVelicinMensiNezMax(TYP.TYP_H_SYS, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti) && JePocetVelicinMensiNezMax(TYP.TYP_H_SYS_FBLOCK, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem60.IsEnabled = JePocetVelicinMensiNezMax(TYP.TYP_MEAS_FBLOCK, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem61.IsEnabled = JePocetVelicinMensiNezMax(TYP.TYP_P_SYS, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);

                // None of these assignments reads another item's state, so their order here, with
                // 69 and 70 before 66, does not affect the results.
                NodeMenuItem63.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_FBLOCK_DIFF_P, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem64.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_PR, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem65.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_CO, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem69.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_V_SYS, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem70.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_V_SYS_RAW, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem66.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_M_SYS, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem67.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_M_RAW, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem68.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_Q_SYS, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                NodeMenuItem71.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && JePocetVelicinMensiNezMax(TYP.TYP_Q_VN, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
                // Unlike the other items in this pattern, 72 also requires the root type to pass
                // Umi_ELCOR3.
                NodeMenuItem72.IsEnabled = DeviceTree.SelectedNode.Level == 1 && ((OBJEKTDATA)DeviceTree.SelectedNode.Tag).Typ == TYP.TYP_UNIELCOR_DEN && Umi_ELCOR3(((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ) && JePocetVelicinMensiNezMax(TYP.TYP_PP, ((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ, PRLastnosti);
            }
            // Placed outside the selection check, so it runs both with and without a selected
            // node.
            UpdateControlStates2();
        }
    }
}
