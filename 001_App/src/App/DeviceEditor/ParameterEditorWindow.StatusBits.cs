/*
 * Builds and refreshes two check-box lists of device status bits for the diagnostic node selected
 * in DeviceTree: fault bits go into FaultBitsList and the rest into ListView635. RefreshBits
 * creates the rows from the PARAM.BityStatusu matrix unless it is told this is initialization,
 * then UpdateCheckStates ticks each row from the 64-bit mask pair chosen by the radio buttons.
 * Each row's ListViewItem carries an ArchiveItem holding the bit number, display name and lock
 * flag, which UpdateCheckStates reads back. BuildItemState separately derives type and capability
 * flags for a tree-node tag.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Windows.Threading;

namespace App.DeviceEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// When inicializace is true the existing rows are kept and only their check states, labels
        /// and enabled states are refreshed from the current masks.
        /// </summary>
        internal void RefreshBits(bool inicializace)
        {
            Nullable<bool> locCheckboxJeOdskrtnuty;
            
            // Stay zero when none of the three mask radio buttons is checked, which leaves every
            // box unticked.
            ulong locMaskaStatusu0 = 0, locMaskaStatusu1 = 0;
            // Row index into BityStatusu and so picks which bit definitions apply to this device.
            int locVerzeStavoveDefinice = PARAM.VerzeProMaticiBityStatusu(DeviceTree.KonstParametry);
            ulong locMaskaMetrolog = 0, locMaskaMetrolog1 = 0;

            // Metrology lock masks come from the root node's type: the low mask only for
            // ELCOR3-capable types, the high mask for any metrological type.
            if (PARAM.DejVlastnostiTypu(DeviceTree.Nodes[0].Tag.Typ).MetrologickyPristroj)
            {
                if (PARAM.Umi_ELCOR3(((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ))
                    locMaskaMetrolog = PARAM.KONST.t_MASKA_METROLOG_ELCOR3;
                locMaskaMetrolog1 = PARAM.KONST.t_MASKA1_METROLOG_ELCOR3;
            }


            if (!inicializace)
            {

            // generuj senzory v diagnostice
            FaultBitsList.Items.Clear();
            ListView635.Items.Clear();


            // Walks every column of the chosen row; null columns and bits the device lacks are
            // skipped below.
            for (int locI = 0; locI < PARAM.BityStatusu.GetLength(1); locI++)
            {
                // Unless bypassFilter is set, non-ELCOR3 devices hide bits 48 and up, and ELCOR3
                // devices hide bits 48 to 57 but keep 58 and up.
                if (!bypassFilter && PARAM.BityStatusu[locVerzeStavoveDefinice, locI] != null &&
                    ((!PARAM.Umi_ELCOR3(((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ) && PARAM.BityStatusu[locVerzeStavoveDefinice, locI].PoradiBitu >= 48) ||
                     (PARAM.Umi_ELCOR3(((OBJEKTDATA)DeviceTree.Nodes[0].Tag).Typ) && PARAM.BityStatusu[locVerzeStavoveDefinice, locI].PoradiBitu >= 48 && PARAM.BityStatusu[locVerzeStavoveDefinice, locI].PoradiBitu < 58))) continue;

                // The null test must come first because the existence check dereferences
                // PoradiBitu.
                if ((PARAM.BityStatusu[locVerzeStavoveDefinice, locI] == null || !PARAM.ExistenceStavovehoBituPristroje[PARAM.PoradiPristrojeExistenceBitu(DeviceTree.KonstParametry), PARAM.BityStatusu[locVerzeStavoveDefinice, locI].PoradiBitu])) continue;

                   
                        // Each row is a horizontal StackPanel whose child 0 is the CheckBox and
                        // child 1 the Label; UpdateCheckStates depends on that order.
                        CheckBox locCheckBox = new CheckBox();
                        locCheckBox.Margin = new Thickness(0, 0, 10, 0);
                        // Handlers are attached before UpdateCheckStates sets IsChecked, so that
                        // initial assignment also raises Checked or Unchecked.
                        locCheckBox.Checked += Nastav_diagnosticticky;
                        locCheckBox.Unchecked += Nastav_diagnosticticky;
                        Label locLabel = new Label();
                        locLabel.Margin = new Thickness(0, 0, 0, 0);
                        StackPanel locStack = new StackPanel();
                        locStack.Orientation = Orientation.Horizontal;
                        locStack.Children.Add(locCheckBox);
                        locStack.Children.Add(locLabel);
                        ListViewItem locItem = new ListViewItem();
                        locItem.Content = locStack;
                        // Lets the handler reach the row, and through the row's Tag the
                        // ArchiveItem, from the sender check box.
                        locCheckBox.Tag = locItem;
                        ArchiveItem locBit = new ArchiveItem();

                        if (PARAM.BityStatusu[locVerzeStavoveDefinice, locI].StavovyBitJeChyba)
                            FaultBitsList.Items.Add(locItem);
                        else
                            ListView635.Items.Add(locItem);
                                       
                        locCheckboxJeOdskrtnuty = RadioButton631.IsChecked;
                        // Rows are locked only while RadioButton631 is selected and the metrology
                        // mask has the bit set; for example bit 35 tests bit 3 of
                        // locMaskaMetrolog1.
                        if (locCheckboxJeOdskrtnuty == true &&
                            (PARAM.BityStatusu[locVerzeStavoveDefinice, locI].PoradiBitu < 32 && ((((ulong)locMaskaMetrolog >> PARAM.BityStatusu[locVerzeStavoveDefinice, locI].PoradiBitu) & (ulong)0x1) > 0) ||
                             PARAM.BityStatusu[locVerzeStavoveDefinice, locI].PoradiBitu >= 32 && ((((ulong)locMaskaMetrolog1 >> PARAM.BityStatusu[locVerzeStavoveDefinice, locI].PoradiBitu - 32) & (ulong)0x1) > 0)))
                            locBit.SetLocked(1);
                        else
                            locBit.SetLocked(0);

                        locBit.Name = PARAM.resourceManager.GetString(PARAM.BityStatusu[locVerzeStavoveDefinice, locI].NazevTextu);
                        // The bit number stored here is what UpdateCheckStates uses to pick the
                        // mask and shift.
                        locBit.Tag = (int)PARAM.BityStatusu[locVerzeStavoveDefinice, locI].PoradiBitu;
                        locItem.Tag = locBit;
                    
                }

            }

            // The selected node's Tag must be DIAGNOSTIKADATA, otherwise these casts throw.
            locCheckboxJeOdskrtnuty = RadioButton631.IsChecked;
            if (locCheckboxJeOdskrtnuty == true)
            {
                locMaskaStatusu0 = ((DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).MaskaStatusu0;
                locMaskaStatusu1 = ((DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).MaskaStatusu1;
            }

            locCheckboxJeOdskrtnuty = AlarmRadio.IsChecked;
            if (locCheckboxJeOdskrtnuty == true)
            {
                locMaskaStatusu0 = ((DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).MaskaAlarm0;
                locMaskaStatusu1 = ((DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).MaskaAlarm1;
            }

            // The radio buttons are checked in sequence, so if several were selected the last one
            // here would win.
            locCheckboxJeOdskrtnuty = RadioButton633.IsChecked;
            if (locCheckboxJeOdskrtnuty == true)
            {
                locMaskaStatusu0 = ((DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).MaskaVolat0;
                locMaskaStatusu1 = ((DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag).MaskaVolat1;
            }

            // Runs on both paths, so initialization still applies current masks to rows built
            // earlier.
            UpdateCheckStates(FaultBitsList, locMaskaStatusu0, locMaskaStatusu1);
            UpdateCheckStates(ListView635, locMaskaStatusu0, locMaskaStatusu1);
        }

        private void UpdateCheckStates(ListView listView, ulong locMaskaStatusu0, ulong locMaskaStatusu1)
        {
            for (int locCounter = 0; locCounter < listView.Items.Count; locCounter++)
            {
                int locBit = (int)((ArchiveItem)((ListViewItem)listView.Items[locCounter]).Tag).Tag;
                CheckBox locCheckBox = (CheckBox)((StackPanel)((ListViewItem)listView.Items[locCounter]).Content).Children[0];

                // Bits 0 to 31 come from the first mask and higher bits from the second after
                // subtracting 32; bit 40 tests bit 8 of locMaskaStatusu1.
                if (locBit < 32)
                    locCheckBox.IsChecked = (((locMaskaStatusu0 >> locBit) & (ulong)0x1) > 0);
                else
                    locCheckBox.IsChecked = (((locMaskaStatusu1 >> (locBit - 32)) & (ulong)0x1) > 0);

                ((Label)((StackPanel)((ListViewItem)listView.Items[locCounter]).Content).Children[1]).Content = ((ArchiveItem)((ListViewItem)listView.Items[locCounter]).Tag).Name;


                // Locked rows are disabled so the user cannot change bits reserved by the
                // metrology mask.
                if (((ArchiveItem)((ListViewItem)listView.Items[locCounter]).Tag).GetLocked() == 0)
                    ((ListViewItem)listView.Items[locCounter]).IsEnabled = true;
                else
                    ((ListViewItem)listView.Items[locCounter]).IsEnabled = false;

            }
        }

        /// <summary>
        /// Capability flags for a tree node, all false with a default typ unless BuildItemState
        /// fills them.
        /// </summary>
        private struct ItemState
        {
            public TYP typ;
            public bool jePodsystem;
            public bool jePristroj;
            public bool canMeasureSignalParameters; 
        }

        private ItemState BuildItemState(object locNodeTag)
        {
            ItemState temp = new ItemState();
            // Only tags that pass the DIAGNOSTIKADATA check and have a parent get filled; typ and
            // the subsystem and device flags describe the parent node's type.
            if (PARAM.JeTridaZdedena(locNodeTag.GetType(), typeof(DIAGNOSTIKADATA)) && ((OBJEKTDATA)locNodeTag).Parent != null)
            {
                temp.typ = ((OBJEKTDATA)locNodeTag).Parent.OwnerTreeNodeStructure.Tag.Typ;
                temp.jePodsystem = PARAM.DejVlastnostiTypu(temp.typ).JePodsystem;
                temp.jePristroj = PARAM.DejVlastnostiTypu(temp.typ).JePristroj;

                // At tree level 2, signal measurement is allowed for non-subsystem parents whose
                // node is not a factory or EAK node or is one of the listed diagnostic types;
                // active JSON calls or CanRead allow it at level 2 regardless.
                if (((OBJEKTDATA)locNodeTag).OwnerTreeNodeStructure.Level == 2)
                    temp.canMeasureSignalParameters = (!temp.jePodsystem &&
                                                    (!NodeSelection.JeTovarnaNebo_EAK(locNodeTag) || ((OBJEKTDATA)locNodeTag).Typ == TYP.DIAGNOSTIKA_GPRS || ((OBJEKTDATA)locNodeTag).Typ == TYP.DIAGNOSTIKA_IQRF || ((OBJEKTDATA)locNodeTag).Typ == TYP.DIAGNOSTIKA_WM || ((OBJEKTDATA)locNodeTag).Typ == TYP.DIAGNOSTIKA_ANALOGOVY || ((OBJEKTDATA)locNodeTag).Typ == TYP.DIAGNOSTIKA_ANALOGOVY_OUT || ((OBJEKTDATA)locNodeTag).Typ == TYP.DIAGNOSTIKA_MBUS_REPEATERA_S2))
                                                   || presenter.JsonCallsActive || CanRead;
                else
                    temp.canMeasureSignalParameters = false;
            }

            return temp;
        }
    }
}
