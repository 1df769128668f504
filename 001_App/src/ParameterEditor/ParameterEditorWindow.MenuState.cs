/*
 * Recomputes the enabled state of the editor's numbered menu items from the node selected in Tree.
 * UpdateMenuState first runs controller.UpdateTree and three calls on the tree's parameters
 * object, then reads that object's flags and counts, the selected node's type and level, and the
 * type of the first root node. One group of items depends on the device type and on input, slot
 * and sensor flags. A second group depends on the node sitting at level 1, its module type,
 * free-input checks and the per-type count limits tested by PARAM.JePocetVelicinMensiNezMax.
 * RefreshCommands runs last, whether or not a node is selected.
 */
using System.Windows;
using static Telves.Comms.Core.Enums;
using PARAM = Telves.Comms.Core.DataFabric.PARAM;

namespace ParameterEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Every IsEnabled value here is a pure function of the current selection, the parameters
        /// object and the root type, so calling this again after any tree edit brings the menu back
        /// in line with the tree.
        /// </summary>
        internal void UpdateMenuState()
        {
            // With no selection nothing is assigned, so every item keeps whatever state the
            // previous call gave it; only RefreshCommands still runs.
            if (Tree.SelectedNode != null)
            {
                // ownerStructure is captured once and passed to the JeVolnyVstup checks, while the
                // JeVolnyVstupDefault checks read the same property again from the selected node's
                // Tag.
                PARAM.PARAMETERSPROPERTY parameters = Tree.VlastnostiParametru;
                PARAM.TreeNodeStructure ownerStructure = Tree.SelectedNode.Tag.OwnerTreeNodeStructure;
                // controller.UpdateTree and the three Zjisti calls all run before any property of
                // parameters is read below, so every check in this method works on state prepared
                // in this order.
                controller.UpdateTree(Tree);
                parameters.ZjistiObsazeniCisel(Tree);
                parameters.ZjistiNejmensiPerioduArchivy(Tree, Tree.KonstParametry);
                parameters.ZjistiPoctyVelicin(Tree);

                // selectedType decides most module-type branches. rootType, read from the first
                // root node, is what every count-limit check and the ELCOR3 tests on the root are
                // measured against.
                TYP selectedType = Tree.SelectedNode.Tag.Typ;
                TYP rootType = Tree.Nodes[0].Tag.Typ;

                // Device level
                bool isDeviceLevel = Tree.SelectedNode.Level == 0;
                // Only this item is restricted to level 0. The limit must be strictly greater than
                // the current count: with a limit of 3 and PocetTypuZarizeni 2 it is enabled, and
                // at 3 it is disabled.
                MenuItem01.IsEnabled = isDeviceLevel && PARAM.DejPocetMAXIMALNIPOCETZARIZENI(selectedType) > parameters.PocetTypuZarizeni;
                MenuItem16.IsEnabled = Tree.SelectedNode != null;
                // Each of these three items needs its own Je...System flag to be false and the
                // selected type's Systemy property to be true; the selection level plays no part.
                MenuItem04.IsEnabled = !parameters.JeHWSystem && PARAM.DejVlastnostiTypu(selectedType).Systemy;
                MenuItem05.IsEnabled = !parameters.JeVypocetSystem && PARAM.DejVlastnostiTypu(selectedType).Systemy;
                MenuItem06.IsEnabled = !parameters.JeStatistikaSystem && PARAM.DejVlastnostiTypu(selectedType).Systemy;

                // noSpecialInput is true only when all five flags are false. A single one set, for
                // example JeIndexer, disables items 10, 7, 8, 9 and 15 together.
                bool noSpecialInput = !parameters.JeEncoderNAMUR && !parameters.JeEncoderSCR && !parameters.JeIndexer && !parameters.JeEXT1 && !parameters.JeTMR;
                MenuItem10.IsEnabled = noSpecialInput && selectedType == TYP.Zarizeni131;
                // Items 07 and 08 share one condition. The cast of the root node's Tag to
                // PARAM.SYSTEMDATA throws InvalidCastException if that Tag is some other type.
                MenuItem07.IsEnabled = noSpecialInput && PARAM.Umi_ELCOR3(((PARAM.SYSTEMDATA)Tree.Nodes[0].Tag).Typ) && selectedType != TYP.Zarizeni134;
                MenuItem08.IsEnabled = noSpecialInput && PARAM.Umi_ELCOR3(((PARAM.SYSTEMDATA)Tree.Nodes[0].Tag).Typ) && selectedType != TYP.Zarizeni134;
                MenuItem09.IsEnabled = noSpecialInput && selectedType == TYP.Zarizeni131;

                // Each of the two slots adds at most 1, whether it holds a COM device, AIO boards,
                // or both. Example: a device on COM1, with COM2 empty and PocetDesekAIO_SLOT2 at
                // 0, gives 1 + 0 = 1, so items 12 and 13 stay enabled for Zarizeni131; both slots
                // occupied gives 2 and disables them.
                int usedSlots = (parameters.JeZarizeniNaCOM1 || parameters.PocetDesekAIO_SLOT1 > 0 ? 1 : 0)
                              + (parameters.JeZarizeniNaCOM2 || parameters.PocetDesekAIO_SLOT2 > 0 ? 1 : 0);
                MenuItem12.IsEnabled = usedSlots < 2 && selectedType == TYP.Zarizeni131;
                MenuItem13.IsEnabled = usedSlots < 2 && selectedType == TYP.Zarizeni131;

                MenuItem14.IsEnabled = !parameters.JeDeskaSRM && selectedType == TYP.Zarizeni131 && selectedType != TYP.Zarizeni134;

                int sensorCount = parameters.PocetCidelIB0 + parameters.PocetCidelIB1;
                // Three alternatives are OR-ed together. Zarizeni128 without JeDeskaPT_4W allows
                // up to 2 sensors (IB0 = 1, IB1 = 0 gives a sum of 1, so enabled), while
                // Zarizeni131 allows up to 8. When Umi_ELCOR3 is false for the root type, the item
                // is enabled regardless of type or sensor count.
                MenuItem11.IsEnabled = (!parameters.JeDeskaPT_4W && selectedType == TYP.Zarizeni128 && sensorCount < 2)
                                    || (selectedType == TYP.Zarizeni131 && sensorCount < 8)
                                    || !PARAM.Umi_ELCOR3(((PARAM.SYSTEMDATA)Tree.Nodes[0].Tag).Typ);
                MenuItem15.IsEnabled = noSpecialInput && (selectedType == TYP.Zarizeni128 || selectedType == TYP.Zarizeni131);

                // MenuItem03 first copies MenuItem02's result and is then forced off for
                // Zarizeni134, so the copy has to stay ahead of the override.
                MenuItem02.IsEnabled = CanAddExtension();
                MenuItem03.IsEnabled = MenuItem02.IsEnabled;
                if (selectedType == TYP.Zarizeni134)
                {
                    MenuItem03.IsEnabled = false;
                }

                // Module level
                bool isModuleLevel = Tree.SelectedNode.Level == 1;
                // At level 1 this is enabled for every module type except Modul29, Modul28 and
                // Modul148.
                MenuItem17.IsEnabled = isModuleLevel && selectedType != TYP.Modul29 && selectedType != TYP.Modul28 && selectedType != TYP.Modul148;
                MenuItem33.IsEnabled = isModuleLevel && (selectedType == TYP.Modul96 || selectedType == TYP.Modul132 || selectedType == TYP.Modul135 || selectedType == TYP.Modul129
                                    || selectedType == TYP.Modul138 || selectedType == TYP.Modul148 || selectedType == TYP.Modul149 || selectedType == TYP.Modul152);
                MenuItem39.IsEnabled = isModuleLevel && selectedType == TYP.Modul29;
                MenuItem44.IsEnabled = isModuleLevel && (selectedType == TYP.Modul29 || selectedType == TYP.Modul96 || selectedType == TYP.Modul98 || selectedType == TYP.Modul140 || selectedType == TYP.Modul152);
                MenuItem71.IsEnabled = isModuleLevel && selectedType == TYP.Modul28;
                MenuItem76.IsEnabled = isModuleLevel && selectedType == TYP.Modul29;

                // JeVolnyVstup is compared with -1, so any other return value counts as a free
                // input. Each item also needs its own type to be under the count limit. Item 20
                // needs both Velicina32 and Velicina53 under their limits.
                MenuItem18.IsEnabled = isModuleLevel && PARAM.JeVolnyVstup(ownerStructure, TYP.Velicina30, -1, parameters) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina30, rootType, parameters);
                MenuItem19.IsEnabled = isModuleLevel && PARAM.JeVolnyVstup(ownerStructure, TYP.Velicina31, -1, parameters) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina31, rootType, parameters);
                MenuItem20.IsEnabled = isModuleLevel && PARAM.JeVolnyVstup(ownerStructure, TYP.Velicina32, -1, parameters) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina32, rootType, parameters) && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina53, rootType, parameters);
                MenuItem21.IsEnabled = isModuleLevel && PARAM.JeVolnyVstup(ownerStructure, TYP.Velicina34, -1, parameters) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina34, rootType, parameters);

                // Items 22 to 32 differ only in the type passed (Velicina30 or Velicina31) and in
                // which DejVlastnostiZarizeni property of selectedType is handed to
                // JeVolnyVstupDefault.
                MenuItem22.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina30, PARAM.DejVlastnostiZarizeni(selectedType).BarTlak, parameters);
                MenuItem23.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina30, PARAM.DejVlastnostiZarizeni(selectedType).InterniTeplota, parameters);
                MenuItem24.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina30, PARAM.DejVlastnostiZarizeni(selectedType).NapetiBaterie, parameters);
                MenuItem25.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina30, PARAM.DejVlastnostiZarizeni(selectedType).KapacitaBaterie, parameters);
                MenuItem26.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina30, PARAM.DejVlastnostiZarizeni(selectedType).GsmSilaSignalu, parameters);
                MenuItem27.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina30, PARAM.DejVlastnostiZarizeni(selectedType).NapetiBaterieModemu, parameters);
                MenuItem28.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina30, PARAM.DejVlastnostiZarizeni(selectedType).KapacitaBaterieModemu, parameters);
                MenuItem29.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina31, PARAM.DejVlastnostiZarizeni(selectedType).ExterniNapajeni, parameters);
                MenuItem30.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina31, PARAM.DejVlastnostiZarizeni(selectedType).NapajeniModemu, parameters);
                MenuItem31.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina31, PARAM.DejVlastnostiZarizeni(selectedType).ExterniNapajeniModemu, parameters);
                MenuItem32.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina31, PARAM.DejVlastnostiZarizeni(selectedType).OtevreniVika, parameters);

                // Item 34 adds a module-type restriction to the free-input and count checks: it is
                // enabled only when the selected module is Modul148.
                MenuItem34.IsEnabled = isModuleLevel && PARAM.JeVolnyVstup(ownerStructure, TYP.Velicina50, -1, parameters) != -1 && selectedType == TYP.Modul148 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina50, rootType, parameters);
                MenuItem35.IsEnabled = isModuleLevel && PARAM.JeVolnyVstup(ownerStructure, TYP.Velicina51, -1, parameters) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina51, rootType, parameters);
                MenuItem36.IsEnabled = isModuleLevel && PARAM.JeVolnyVstup(ownerStructure, TYP.Velicina52, -1, parameters) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina52, rootType, parameters);
                // Same free-input and Velicina50 count checks as item 34, but enabled for this
                // list of sixteen module types instead of Modul148.
                MenuItem38.IsEnabled = isModuleLevel && PARAM.JeVolnyVstup(ownerStructure, TYP.Velicina50, -1, parameters) != -1
                                    && (selectedType == TYP.Modul4 || selectedType == TYP.Modul104 || selectedType == TYP.Modul113 || selectedType == TYP.Modul118
                                        || selectedType == TYP.Modul121 || selectedType == TYP.Modul143 || selectedType == TYP.Modul107 || selectedType == TYP.Modul123
                                        || selectedType == TYP.Modul6 || selectedType == TYP.Modul101 || selectedType == TYP.Modul40 || selectedType == TYP.Modul132
                                        || selectedType == TYP.Modul135 || selectedType == TYP.Modul129 || selectedType == TYP.Modul138 || selectedType == TYP.Modul149)
                                    && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina50, rootType, parameters);
                MenuItem37.IsEnabled = isModuleLevel && PARAM.JeVolnyVstupDefault(Tree.SelectedNode.Tag.OwnerTreeNodeStructure, TYP.Velicina51, PARAM.DejVlastnostiZarizeni(selectedType).NapajeniModemuVyst, parameters);

                // These four items have no level or type condition. They turn on or off from the
                // count limit alone, even when a device node is selected.
                MenuItem40.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Velicina58, rootType, parameters);
                MenuItem41.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Velicina55, rootType, parameters);
                MenuItem42.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Velicina57, rootType, parameters);
                MenuItem43.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Velicina65, rootType, parameters);

                // Computed quantities
                MenuItem45.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina33, rootType, parameters);
                MenuItem46.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina46, rootType, parameters);
                MenuItem47.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina45, rootType, parameters) && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina54, rootType, parameters);

                // rootAllowsCorrection turns off items 48 and 55 for roots of type Zarizeni117,
                // Zarizeni120 or Zarizeni142, whatever the other flags say.
                bool rootAllowsCorrection = rootType != TYP.Zarizeni117 && rootType != TYP.Zarizeni120 && rootType != TYP.Zarizeni142;
                bool isModuleOf96Family = selectedType == TYP.Modul96 || selectedType == TYP.Modul98 || selectedType == TYP.Modul152;

                // Two branches. The first needs Modul29, a MuzeBytKorekcniCitac flag, and a root
                // that either lacks ELCOR3 or is Zarizeni134. The second needs a
                // MuzeBytKorekcniCitacModulu flag with Modul140, or a 96-family module while
                // PocetTypuVelicin[49] is below 1. Example: Modul98, Modulu1 true, index 49 at 0,
                // root Zarizeni131 passes to the count check; with index 49 at 1 the same node
                // fails, but Modul140 would not.
                MenuItem48.IsEnabled = isModuleLevel
                                    && (((parameters.MuzeBytKorekcniCitac1 || parameters.MuzeBytKorekcniCitac2)
                                            && selectedType == TYP.Modul29 && (!PARAM.Umi_ELCOR3(rootType) || rootType == TYP.Zarizeni134))
                                        || ((parameters.MuzeBytKorekcniCitacModulu1 || parameters.MuzeBytKorekcniCitacModulu2)
                                            && (selectedType == TYP.Modul140 || (isModuleOf96Family && parameters.PocetTypuVelicin[49] < 1))))
                                    && rootAllowsCorrection
                                    && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina49, rootType, parameters);
                // From here on most items follow one pattern: a Modul29 node at level 1 plus the
                // count limit for a single type.
                MenuItem49.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina77, rootType, parameters);
                MenuItem50.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina78, rootType, parameters);
                MenuItem51.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina72, rootType, parameters);
                MenuItem52.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina73, rootType, parameters);
                MenuItem53.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina68, rootType, parameters) && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina79, rootType, parameters);
                MenuItem54.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina69, rootType, parameters);
                // Same shape as item 48, using the Prutok flags and PocetTypuVelicin[87], except
                // that the Modul29 branch has no ELCOR3 condition on the root.
                MenuItem55.IsEnabled = isModuleLevel
                                    && (((parameters.MuzeBytKorekcniPrutok1 || parameters.MuzeBytKorekcniPrutok2) && selectedType == TYP.Modul29)
                                        || ((parameters.MuzeBytKorekcniPrutokModulu1 || parameters.MuzeBytKorekcniPrutokModulu2)
                                            && (selectedType == TYP.Modul140 || (isModuleOf96Family && parameters.PocetTypuVelicin[87] < 1))))
                                    && rootAllowsCorrection
                                    && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina87, rootType, parameters);
                MenuItem56.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina35, rootType, parameters);
                // MenuItem57 copies MenuItem56, so both depend on the Velicina35 limit.
                MenuItem57.IsEnabled = MenuItem56.IsEnabled;
                MenuItem58.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina36, rootType, parameters);
                MenuItem59.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina47, rootType, parameters);
                MenuItem60.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina74, rootType, parameters);
                MenuItem61.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina75, rootType, parameters);
                MenuItem62.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina76, rootType, parameters);
                MenuItem63.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina61, rootType, parameters);
                MenuItem64.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina62, rootType, parameters);
                MenuItem65.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina66, rootType, parameters);
                MenuItem66.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina59, rootType, parameters);
                MenuItem67.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina70, rootType, parameters);
                MenuItem68.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina60, rootType, parameters);
                MenuItem69.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina48, rootType, parameters);
                MenuItem70.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina67, rootType, parameters);

                // Like items 40 to 43, these depend only on count limits. Item 73 needs both
                // Velicina81 and Velicina86 under their limits.
                MenuItem72.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Velicina80, rootType, parameters);
                MenuItem73.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Velicina81, rootType, parameters) && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina86, rootType, parameters);
                MenuItem74.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Velicina82, rootType, parameters);
                MenuItem75.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.Velicina83, rootType, parameters);

                MenuItem77.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina151, rootType, parameters);
                MenuItem78.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina95, rootType, parameters);
                MenuItem79.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina89, rootType, parameters);
                MenuItem83.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina125, rootType, parameters);
                MenuItem84.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina126, rootType, parameters);
                MenuItem80.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina88, rootType, parameters);
                MenuItem81.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina124, rootType, parameters);
                MenuItem82.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina146, rootType, parameters);
                MenuItem85.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina127, rootType, parameters);
                // Unlike its neighbours, item 86 also needs Umi_ELCOR3 to hold for the root type.
                MenuItem86.IsEnabled = isModuleLevel && selectedType == TYP.Modul29 && PARAM.Umi_ELCOR3(rootType) && PARAM.JePocetVelicinMensiNezMax(TYP.Velicina141, rootType, parameters);
            }
            // RefreshCommands runs after all assignments, including when no node is selected and
            // nothing above was changed.
            RefreshCommands();
        }
    }
}
