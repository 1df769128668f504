/*
 * Keeps the parameter editor's menu items enabled or disabled to match the tree node currently
 * selected in DeviceTree. When a node is selected, the properties object from the tree first has
 * its counts and flags recomputed, and then each item's IsEnabled is set from three things: the
 * selected node's Level and Typ, the root node's Typ (Nodes[0]), and limit checks in PARAM. When
 * nothing is selected, every item keeps its previous state. RefreshState runs at the end in both
 * cases.
 */
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Windows.Controls.Ribbon;
using Telves.Comms.Win;
using Telves.Comms.Core.DataFabric;
using KeyManager;
using static Telves.Comms.Core.Enums;
using System.Windows.Media.Effects;

namespace App.DeviceEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        #region Ostatni funkce
        /// <summary>
        /// Internal entry point that brings the menu back in line with the tree. Every rule below
        /// only reads state, apart from the selection handler and the three recount calls at the
        /// top of the block, so calling it again with the same selection gives the same result.
        /// </summary>
        internal void UpdateMenuItemStates()
        {
            // Every assignment in this block reads SelectedNode.Tag, so the whole menu update is
            // skipped when nothing is selected rather than risking a null dereference.
            if (DeviceTree.SelectedNode != null)
            {
                // lp_Par is the shared properties object held by the tree. Its flags and counters
                // feed almost every rule below.
                PARAMETERSPROPERTY lp_Par = DeviceTree.VlastnostiParametru;
                // lStruct is the selected node's owning structure. The JeVolnyVstup calls further
                // down search it for a free input.
                TreeNodeStructure lStruct = DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure;
                // The selection-change handler runs on the same structure before any counts are
                // refreshed.
                Zpracuj_TTV_Select_Change(DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure);

                // These three calls come before the first rule that reads lp_Par, so the flags and
                // counts used below come from the current tree and not from an earlier selection.
                lp_Par.ZjistiObsazeniCisel(DeviceTree);
                lp_Par.ZjistiNejmensiPerioduArchivy(DeviceTree, DeviceTree.KonstParametry);
                lp_Par.ZjistiPoctyVelicin(DeviceTree);

                // The root-level add item is enabled only while the type's maximum exceeds the
                // current count. For example, a maximum of 2 with PocetTypuZarizeni at 2 gives 2 >
                // 2, which is false, so the item is disabled.
                MenuItem129.IsEnabled = (DeviceTree.SelectedNode.Level == 0) && PARAM.DejPocetMAXIMALNIPOCETZARIZENI(DeviceTree.SelectedNode.Tag.Typ) > lp_Par.PocetTypuZarizeni;
                MenuItem144.IsEnabled = (DeviceTree.SelectedNode) != null;
                // Each of these three system items is enabled only while its system is absent and
                // the selected type's properties allow Systemy, so each system can be added at
                // most once.
                MenuItem132.IsEnabled = !lp_Par.JeHWSystem && PARAM.DejVlastnostiTypu(DeviceTree.SelectedNode.Tag.Typ).Systemy;
                MenuItem133.IsEnabled = !lp_Par.JeVypocetSystem && PARAM.DejVlastnostiTypu(DeviceTree.SelectedNode.Tag.Typ).Systemy;
                MenuItem134.IsEnabled = !lp_Par.JeStatistikaSystem && PARAM.DejVlastnostiTypu(DeviceTree.SelectedNode.Tag.Typ).Systemy;
                // This item and the three below it are all disabled as soon as any of
                // JeEncoderNAMUR, JeEncoderSCR, JeIndexer, JeEXT1 or JeTMR is set, so only one of
                // those kinds can be present. This item and 137 also require the selected node to
                // be ZCL.
                MenuItem138.IsEnabled = !lp_Par.JeEncoderNAMUR && !lp_Par.JeEncoderSCR && !lp_Par.JeIndexer && !lp_Par.JeEXT1 && !lp_Par.JeTMR && DeviceTree.SelectedNode.Tag.Typ == TYP.ZCL;
                // The explicit cast to SYSTEMDATA throws InvalidCastException if the root's Tag is
                // any other type. This item and 136 require the root type to pass Umi_ELCOR3 and
                // the selected node to be anything but ZNR.
                MenuItem135.IsEnabled = !lp_Par.JeEncoderNAMUR && !lp_Par.JeEncoderSCR && !lp_Par.JeIndexer && !lp_Par.JeEXT1 && !lp_Par.JeTMR && PARAM.Umi_ELCOR3(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Typ) && DeviceTree.SelectedNode.Tag.Typ != TYP.ZNR;
                MenuItem136.IsEnabled = !lp_Par.JeEncoderNAMUR && !lp_Par.JeEncoderSCR && !lp_Par.JeIndexer && !lp_Par.JeEXT1 && !lp_Par.JeTMR && PARAM.Umi_ELCOR3(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Typ) && DeviceTree.SelectedNode.Tag.Typ != TYP.ZNR;
                MenuItem137.IsEnabled = !lp_Par.JeEncoderNAMUR && !lp_Par.JeEncoderSCR && !lp_Par.JeIndexer && !lp_Par.JeEXT1 && !lp_Par.JeTMR && DeviceTree.SelectedNode.Tag.Typ == TYP.ZCL;
                // A slot counts as occupied (1) when it has a device on its COM port or at least
                // one AIO board. For example, a device on COM1 with slot 2 empty gives 1 + 0 = 1,
                // which is less than 2, so items 140 and 141 stay enabled for a ZCL node.
                int lObsazenoSlot1 = (!lp_Par.JeZarizeniNaCOM1 && lp_Par.PocetDesekAIO_SLOT1 <= 0) ? 0 : 1;
                int lObsazenoSlot2 = (!lp_Par.JeZarizeniNaCOM2 && lp_Par.PocetDesekAIO_SLOT2 <= 0) ? 0 : 1;
                MenuItem140.IsEnabled = lObsazenoSlot1 + lObsazenoSlot2 < 2 && DeviceTree.SelectedNode.Tag.Typ == TYP.ZCL;
                MenuItem141.IsEnabled = lObsazenoSlot1 + lObsazenoSlot2 < 2 && DeviceTree.SelectedNode.Tag.Typ == TYP.ZCL;
                MenuItem142.IsEnabled = !lp_Par.JeDeskaSRM && (DeviceTree.SelectedNode.Tag.Typ == TYP.ZCL && DeviceTree.SelectedNode.Tag.Typ != TYP.ZNR);
                MenuItem139.IsEnabled = !lp_Par.JeDeskaPT_4W && lp_Par.PocetCidelIB0 + lp_Par.PocetCidelIB1 < 2 || DeviceTree.SelectedNode.Tag.Typ == TYP.ZCL && lp_Par.PocetCidelIB0 + lp_Par.PocetCidelIB1 < 8 || !PARAM.Umi_ELCOR3(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Typ);
                // Because && binds tighter than ||, the item is enabled in any of three cases. The
                // first is: no PT_4W board, the node is ZIL, and IB0 + IB1 is below 2. The second
                // is: the node is ZCL and the total is below 8. The third is: the root fails
                // Umi_ELCOR3. For example, a ZCL node with 7 sensors is enabled and one with 8 is
                // disabled, unless the root fails Umi_ELCOR3.
                MenuItem139.IsEnabled = !lp_Par.JeDeskaPT_4W && DeviceTree.SelectedNode.Tag.Typ == TYP.ZIL && lp_Par.PocetCidelIB0 + lp_Par.PocetCidelIB1 < 2 || DeviceTree.SelectedNode.Tag.Typ == TYP.ZCL && lp_Par.PocetCidelIB0 + lp_Par.PocetCidelIB1 < 8 || !PARAM.Umi_ELCOR3(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Typ);
                MenuItem143.IsEnabled = !lp_Par.JeTMR && !lp_Par.JeEncoderNAMUR && !lp_Par.JeEncoderSCR && !lp_Par.JeIndexer && !lp_Par.JeEXT1 && (DeviceTree.SelectedNode.Tag.Typ == TYP.ZIL || DeviceTree.SelectedNode.Tag.Typ == TYP.ZCL);
                // This uses the same precedence as above but adds ZNR, which counts only IB0
                // against 2. For example, a ZNR node with IB0 = 1 and IB1 = 5 is still enabled.
                MenuItem130.IsEnabled = DeviceTree.SelectedNode.Tag.Typ == TYP.ZIL && lp_Par.PocetCidelIB0 + lp_Par.PocetCidelIB1 < 2 || DeviceTree.SelectedNode.Tag.Typ == TYP.ZCL && lp_Par.PocetCidelIB0 + lp_Par.PocetCidelIB1 < 8 || DeviceTree.SelectedNode.Tag.Typ == TYP.ZNR && lp_Par.PocetCidelIB0 < 2 || !PARAM.Umi_ELCOR3(((SYSTEMDATA)DeviceTree.Nodes[0].Tag).Typ);
                // Item 131 always follows item 130.
                MenuItem131.IsEnabled = MenuItem130.IsEnabled;

                // Most of the rules below apply only to nodes directly under the root (Level 1).
                bool lUroven1 = DeviceTree.SelectedNode.Level == 1;
                // Item 145 is allowed for every Level 1 type except OBL, POD and GPA.
                MenuItem145.IsEnabled = lUroven1 && (DeviceTree.SelectedNode.Tag.Typ != TYP.OBL && DeviceTree.SelectedNode.Tag.Typ != TYP.POD) && DeviceTree.SelectedNode.Tag.Typ != TYP.GPA;
                MenuItem150.IsEnabled = lUroven1 && (DeviceTree.SelectedNode.Tag.Typ == TYP.TEP || DeviceTree.SelectedNode.Tag.Typ == TYP.PPR || DeviceTree.SelectedNode.Tag.Typ == TYP.BPL || DeviceTree.SelectedNode.Tag.Typ == TYP.Gaz_GC || DeviceTree.SelectedNode.Tag.Typ == TYP.Gaz_PGC || DeviceTree.SelectedNode.Tag.Typ == TYP.GPA || DeviceTree.SelectedNode.Tag.Typ == TYP.GPAAga || DeviceTree.SelectedNode.Tag.Typ == TYP.GPAAir);
                MenuItem156.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL;
                MenuItem161.IsEnabled = lUroven1 && (DeviceTree.SelectedNode.Tag.Typ == TYP.OBL || DeviceTree.SelectedNode.Tag.Typ == TYP.TEP || DeviceTree.SelectedNode.Tag.Typ == TYP.TEPModul || DeviceTree.SelectedNode.Tag.Typ == TYP.PrutokModul || DeviceTree.SelectedNode.Tag.Typ == TYP.GPAAir);
                MenuItem188.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.POD;
                MenuItem193.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL;

                // Each add item in this group needs two things. JeVolnyVstup must return something
                // other than -1 for that type within lStruct, and JePocetVelicinMensiNezMax must
                // pass for that type under the root node's Typ.
                MenuItem146.IsEnabled = lUroven1 && PARAM.JeVolnyVstup(lStruct, TYP.SV, -1, lp_Par) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.SV, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem147.IsEnabled = lUroven1 && PARAM.JeVolnyVstup(lStruct, TYP.POI, -1, lp_Par) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.POI, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                // Item 148 also needs the KIProte count to be under its limit, so reaching either
                // limit disables it.
                MenuItem148.IsEnabled = lUroven1 && PARAM.JeVolnyVstup(lStruct, TYP.KI, -1, lp_Par) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.KI, DeviceTree.Nodes[0].Tag.Typ, lp_Par) && PARAM.JePocetVelicinMensiNezMax(TYP.KIProte, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem149.IsEnabled = lUroven1 && PARAM.JeVolnyVstup(lStruct, TYP.Alarm, -1, lp_Par) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.Alarm, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                // For GPS inputs, item 151 serves only GPA nodes, while item 155 serves the list
                // of types given there.
                MenuItem151.IsEnabled = lUroven1 && PARAM.JeVolnyVstup(lStruct, TYP.GPS, -1, lp_Par) != -1 && DeviceTree.SelectedNode.Tag.Typ == TYP.GPA && PARAM.JePocetVelicinMensiNezMax(TYP.GPS, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem152.IsEnabled = lUroven1 && PARAM.JeVolnyVstup(lStruct, TYP.Sledovane, -1, lp_Par) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.Sledovane, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem153.IsEnabled = lUroven1 && PARAM.JeVolnyVstup(lStruct, TYP.Detecti, -1, lp_Par) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.Detecti, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem155.IsEnabled = lUroven1 && PARAM.JeVolnyVstup(lStruct, TYP.GPS, -1, lp_Par) != -1 && (DeviceTree.SelectedNode.Tag.Typ == TYP.AVA || DeviceTree.SelectedNode.Tag.Typ == TYP.ABB || DeviceTree.SelectedNode.Tag.Typ == TYP.AVB || DeviceTree.SelectedNode.Tag.Typ == TYP.ASA || DeviceTree.SelectedNode.Tag.Typ == TYP.AVA2 || DeviceTree.SelectedNode.Tag.Typ == TYP.AVA3 || DeviceTree.SelectedNode.Tag.Typ == TYP.ABB2 || DeviceTree.SelectedNode.Tag.Typ == TYP.AVB2 || DeviceTree.SelectedNode.Tag.Typ == TYP.ASA2 || DeviceTree.SelectedNode.Tag.Typ == TYP.ABB3 || DeviceTree.SelectedNode.Tag.Typ == TYP.AVB3 || DeviceTree.SelectedNode.Tag.Typ == TYP.PPR || DeviceTree.SelectedNode.Tag.Typ == TYP.BPL || DeviceTree.SelectedNode.Tag.Typ == TYP.Gaz_GC || DeviceTree.SelectedNode.Tag.Typ == TYP.Gaz_PGC || DeviceTree.SelectedNode.Tag.Typ == TYP.GPAAga) && PARAM.JePocetVelicinMensiNezMax(TYP.GPS, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                // Instead of a plain free-input search, this rule passes the device's
                // NapajeniModemuVyst value to JeVolnyVstupDefault, whose bool result is used
                // directly.
                MenuItem154.IsEnabled = lUroven1 && PARAM.JeVolnyVstupDefault(DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Sledovane, PARAM.DejVlastnostiZarizeni(DeviceTree.SelectedNode.Tag.Typ).NapajeniModemuVyst, lp_Par);
                // These four items have no level or type gate and depend only on the count limits
                // for the root type.
                MenuItem157.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.ZUJ, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem158.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Alarm2, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem159.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.LINK_F, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem160.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.LINK_8, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                // Most items from here on follow one pattern: the node is on Level 1, the selected
                // node is OBL, and the item's own type is still under its maximum for the root
                // type.
                MenuItem162.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Pocitadlo, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem163.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Prepocet, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem164.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.GRG, DeviceTree.Nodes[0].Tag.Typ, lp_Par) && PARAM.JePocetVelicinMensiNezMax(TYP.CLSys, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                // There are two routes to enabling this item. In the first, a correction counter
                // is possible (MuzeBytKorekcniCitac1 or 2) on an OBL node whose root either fails
                // Umi_ELCOR3 or is ZNR. In the second, a module correction counter is possible on
                // a PrutokModul, TEP or TEPModul node, or on a GPAAir node when
                // PocetTypuVelicin[49] is below 1. Because of precedence, the [49] check applies
                // to GPAAir alone. Whichever route applies, the root must not be ZMT, ZPT or ZST,
                // and the KorCitac limit must not be reached.
                MenuItem165.IsEnabled = lUroven1 && ((lp_Par.MuzeBytKorekcniCitac1 || lp_Par.MuzeBytKorekcniCitac2) && (DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && (!PARAM.Umi_ELCOR3(DeviceTree.Nodes[0].Tag.Typ) || DeviceTree.Nodes[0].Tag.Typ == TYP.ZNR)) || (lp_Par.MuzeBytKorekcniCitacModulu1 || lp_Par.MuzeBytKorekcniCitacModulu2) && (DeviceTree.SelectedNode.Tag.Typ == TYP.PrutokModul || DeviceTree.SelectedNode.Tag.Typ == TYP.TEP || DeviceTree.SelectedNode.Tag.Typ == TYP.TEPModul || DeviceTree.SelectedNode.Tag.Typ == TYP.GPAAir && lp_Par.PocetTypuVelicin[49] < 1)) && (DeviceTree.Nodes[0].Tag.Typ != TYP.ZMT && DeviceTree.Nodes[0].Tag.Typ != TYP.ZPT && DeviceTree.Nodes[0].Tag.Typ != TYP.ZST) && PARAM.JePocetVelicinMensiNezMax(TYP.KorCitac, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem166.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_T, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem167.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_B, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem168.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_D, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem169.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_X, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem170.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_C, DeviceTree.Nodes[0].Tag.Typ, lp_Par) && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_G, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem171.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_E, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                // This mirrors 73 for flow, with one difference in the brackets. The
                // PocetTypuVelicin[87] < 1 check covers TEP, TEPModul and GPAAir together, while
                // PrutokModul is enabled without it.
                MenuItem172.IsEnabled = lUroven1 && ((lp_Par.MuzeBytKorekcniPrutok1 || lp_Par.MuzeBytKorekcniPrutok2) && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL || (lp_Par.MuzeBytKorekcniPrutokModulu1 || lp_Par.MuzeBytKorekcniPrutokModulu2) && (DeviceTree.SelectedNode.Tag.Typ == TYP.PrutokModul || (DeviceTree.SelectedNode.Tag.Typ == TYP.TEP || DeviceTree.SelectedNode.Tag.Typ == TYP.TEPModul || DeviceTree.SelectedNode.Tag.Typ == TYP.GPAAir) && lp_Par.PocetTypuVelicin[87] < 1)) && (DeviceTree.Nodes[0].Tag.Typ != TYP.ZMT && DeviceTree.Nodes[0].Tag.Typ != TYP.ZPT && DeviceTree.Nodes[0].Tag.Typ != TYP.ZST) && PARAM.JePocetVelicinMensiNezMax(TYP.KorPrutok, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem173.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Limita, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                // Item 174 always follows item 173.
                MenuItem174.IsEnabled = MenuItem173.IsEnabled;
                MenuItem175.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LimitaSys, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem176.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Regulace, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem177.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_V, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem178.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_M, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem179.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_Z, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem180.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_U, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem181.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.LINK_R, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem182.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Tarif, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem183.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Impuls, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem184.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Vystup, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem185.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.DigVystup, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem186.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Sumace, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem187.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Maximum, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                // These four items also skip the level and type gates and depend only on the count
                // limits. Item 190 needs both Synt and SyntSys to be under their limits.
                MenuItem189.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.IEC_TASK, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem190.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Synt, DeviceTree.Nodes[0].Tag.Typ, lp_Par) && PARAM.JePocetVelicinMensiNezMax(TYP.SyntSys, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem191.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.LINK_A, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem192.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.LINK_H, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem194.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Kalibrace, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem195.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Hustota, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem196.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Vlhkost, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem200.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Energie, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem201.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Vykon, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem197.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Spalne, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                HideMenuItem.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Skryta, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                ExportMenuItem.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Export, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                MenuItem202.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.JePocetVelicinMensiNezMax(TYP.Diagnostika, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
                // Item 203 additionally requires the root type to pass Umi_ELCOR3.
                MenuItem203.IsEnabled = lUroven1 && DeviceTree.SelectedNode.Tag.Typ == TYP.OBL && PARAM.Umi_ELCOR3(DeviceTree.Nodes[0].Tag.Typ) && PARAM.JePocetVelicinMensiNezMax(TYP.Modbus, DeviceTree.Nodes[0].Tag.Typ, lp_Par);
            }
            // RefreshState runs whether or not a node was selected, so it always follows the menu
            // update.
            RefreshState();
        }
        #endregion

    }
}
