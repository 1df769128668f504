/*
 * Builds and queries the parameter tree behind the modem mask of ParameterEditorWindow.
 * FindModemData goes through a fixed set of required items: auxiliary quantities 4–6, analog
 * outputs, the modem or technology item, two PLC port nodes and a diagnostics item. It looks each
 * one up with FindNodeData, and for any that is absent it calls controller.dpa or dpb and then bhe
 * to add it, adjusting bit fields and calling bnv with a button for some of them. FindNodeData
 * scans the two levels under the root node and matches items by type and by a key that depends on
 * their kind. The other members drive the UI: the edit dialog, a flag panel shown for one
 * technology and region, and a value info panel read from bit flags.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace ParameterEditor
{
    /// <summary>
    /// ParameterEditorWindow.xaml - maska pro interpretaci dat z modemu
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {

        /// <summary>
        /// nastaveni a vraceni ModemData
        /// </summary>
        /// <returns></returns>
        internal MODEMDATA FindModemData()
        {
            // Stays null unless a modem item is created. If modem 0 is missing, the new modem 0 is
            // returned. If modem 0 exists and technology item 1 is missing, the new item 1 is
            // returned. If both exist, the caller gets null.
            MODEMDATA vystup = null;






            #region zacatek - nactu data o bitu pripojeni, odesilat bez provedeni a vystup ve frekvencnich jednotkach

            // Each of the three blocks below looks up an auxiliary quantity by input number. Only
            // when it is missing do they call controller.dpb, create it with bhe and pass the new
            // node's Tag to bnv with an archive button. Calling the method again therefore adds
            // nothing that already exists.
            VELICINADATA connectionBit = (VELICINADATA)FindNodeData(Tree, TYP.Velicina0_Pomocna, 4);

            if (connectionBit == null)
            {
                controller.dpb(Tree);

                TreeNodeStructure connectionBitNode = bhe(Tree, TYP.Velicina0_Pomocna, 4);

                bnv((VELICINADATA)connectionBitNode.Tag, DataArchiveButton);
            }



            VELICINADATA sendWithoutExecBit = (VELICINADATA)FindNodeData(Tree, TYP.Velicina0_Pomocna, 5);

            if (sendWithoutExecBit == null)
            {
                controller.dpb(Tree);

                TreeNodeStructure sendWithoutExecNode = bhe(Tree, TYP.Velicina0_Pomocna, 5);

                bnv((VELICINADATA)sendWithoutExecNode.Tag, DataArchiveButton);
                // Input 5 is the only auxiliary quantity of the three passed to bnv with both
                // archive buttons.
                bnv((VELICINADATA)sendWithoutExecNode.Tag, ExtremeArchiveButton);
            }


            VELICINADATA frequencyUnitsBit = (VELICINADATA)FindNodeData(Tree, TYP.Velicina0_Pomocna, 6);

            if (frequencyUnitsBit == null)
            {
                controller.dpb(Tree);

                TreeNodeStructure frequencyUnitsNode = bhe(Tree, TYP.Velicina0_Pomocna, 6);

                bnv((VELICINADATA)frequencyUnitsNode.Tag, DataArchiveButton);
            }
            #endregion


            #region zacatek - nactu data o tom co ma vystupovat na me analogove vystupy


            VELICINADATA currentOutput = null;

            // controller.dir chooses whether input 3 or input 5 is the required analog output. The
            // same test is repeated when creating the item, so the created input number matches
            // the one looked up.
            if (controller.dir(Tree))
            {
                currentOutput = (VELICINADATA)FindNodeData(Tree, TYP.Velicina1_VystupyAnalog, 3);
            }
            else
            {
                currentOutput = (VELICINADATA)FindNodeData(Tree, TYP.Velicina1_VystupyAnalog, 5);
            }

            if (currentOutput == null)
            {
                controller.dpb(Tree);
                byte outputIndex = 0;

                if (controller.dir(Tree))
                {
                    outputIndex = 3;
                }
                else
                {
                    outputIndex = 5;
                }
                

                TreeNodeStructure currentOutputNode = bhe(Tree, TYP.Velicina1_VystupyAnalog, outputIndex);

                bnv((VELICINADATA)currentOutputNode.Tag, InstantBinaryButton);
            }





            VELICINADATA analogOutputCurrent = null;

            // The index 6 lookup runs for both values of dir, so the add below runs only when
            // the value is missing.
            analogOutputCurrent = (VELICINADATA)FindNodeData(Tree, TYP.Velicina1_VystupyAnalog, 6);

            if (analogOutputCurrent == null)
            {
                controller.dpb(Tree);
                bhe(Tree, TYP.Velicina1_VystupyAnalog, 6);
            }


            #endregion




            #region zacatek - vyhodnotim, v jakem prvku se ma rozhodovat o navazani spojeni


            //  nejprve se zkusi podivat, zda je v strome modem
            //  pokud ne, tak zkusi najit technology
            bool isModem = false;

            // Modem items are keyed by their Cislo number, not by Vstup; see the MODEMDATA test in
            // FindNodeData.
            MODEMDATA modemData = (MODEMDATA)FindNodeData(Tree, TYP.Technology0_Modem, 0);

            if (modemData != null)
            {
                // jedna se o modem
                isModem = true;
            }
            else
            {
                controller.dpa(Tree);
                // When no modem 0 exists it is created and returned, and isModem stays false, so
                // technology item 1 is not checked in this call. The root's BitControl_0 is then
                // rewritten: masking with 0xf9 clears bits 1 and 2, and OR 0x02 sets bit 1, so
                // that two-bit field always ends as 01. For example, 0x06 becomes 0x02.
                TreeNodeStructure modemNode = bhe(Tree, TYP.Technology0_Modem, 0);

                ((SYSTEMDATA)Tree.Nodes[0].Tag).BitControl_0 &= 0xf9;
                ((SYSTEMDATA)Tree.Nodes[0].Tag).BitControl_0 |= 0x02;


                // tridu modem
                vystup = (MODEMDATA)modemNode.Tag;
            }



            //  hledam technology
            if (isModem)
            {
                // Reached only when modem 0 already existed; a missing technology item 1 is
                // created and becomes the return value.
                MODEMDATA technologyData = (MODEMDATA)FindNodeData(Tree, TYP.Technology0_Modem, 1);

                if (technologyData == null)
                {
                    controller.dpa(Tree);

                    // tridu technology
                    vystup = (MODEMDATA)bhe(Tree, TYP.Technology0_Modem, 1).Tag;
                }
            }


            #endregion




            #region zacatek - vyhodnotim je na kterem portu je zapojena PLC

            // PLC port nodes are found by BitControl bits 2–5 (mask 0x3c): the value is 8 for the
            // first port and 16 for the second.
            OKNODATA port1Data = (OKNODATA)FindNodeData(Tree, TYP.NODE0, 8);

            if (port1Data == null)
            {
                controller.dpa(Tree);

                // The new node takes its input number from JeVolnyVstup on the selected node, cast
                // to byte. Its BitControl is masked with 0xc3, which clears bits 2–5, then ORed
                // with 0x08, so BitControl & 0x3c is exactly 8 and a later lookup with 8 finds it.
                // For example, 0xFF becomes 0xC3 and then 0xCB.
                TreeNodeStructure port1Node = bhe(Tree, TYP.NODE0, (byte)JeVolnyVstup(Tree.SelectedNode, TYP.NODE0, -1, Tree.VlastnostiParametru));

                ((OKNODATA)port1Node.Tag).BitControl &= 0xc3;
                ((OKNODATA)port1Node.Tag).BitControl |= 0x08;

                bnv((VELICINADATA)port1Node.Tag, InstantBinaryButton);
            }


            OKNODATA port2Data = (OKNODATA)FindNodeData(Tree, TYP.NODE0, 16);

            if (port2Data == null)
            {
                controller.dpa(Tree);

                // Same steps as the first port but ORed with 0x10, so the masked value is 16.
                TreeNodeStructure port2Node = bhe(Tree, TYP.NODE0, (byte)JeVolnyVstup(Tree.SelectedNode, TYP.NODE0, -1, Tree.VlastnostiParametru));

                ((OKNODATA)port2Node.Tag).BitControl &= 0xc3;
                ((OKNODATA)port2Node.Tag).BitControl |= 0x10;

                bnv((VELICINADATA)port2Node.Tag, InstantBinaryButton);
            }


            #endregion


            #region zacatek - kalibrace

            // Diagnostics item 0 matches only as a DIAGNOSTIKADATA, by its Cislo number.
            VELICINADATA diagnosticsData = (VELICINADATA)FindNodeData(Tree, TYP.Diagnostika_DRAP_oddelene, 0);

            if (diagnosticsData == null)
            {
                controller.dpa(Tree);

                bhe(Tree, TYP.Diagnostika_DRAP_oddelene, 0);
            }


            #endregion ee



            return vystup;
        }

        /// <summary>
        /// metoda hleda ve strome data daneho typu a skupiny
        /// </summary>
        /// <param name="mStrom"></param>
        /// <param name="mTyp"></param>
        /// <param name="mSkupina"></param>
        /// <returns></returns>
        internal OBJEKTDATA FindNodeData(TreeStructure mStrom, TYP mTyp, int mSkupina)
        {
            // Returns the first match in tree order, or null when no item under the root's groups
            // fits.
            OBJEKTDATA vystup = null;

            int groupIndex;

            // Only the groups directly under Tree.Nodes[0] and their children are searched; the
            // root itself and deeper levels are not.
            for (groupIndex = 0; groupIndex < mStrom.Nodes[0].Nodes.Count; groupIndex++)
            {
                int itemIndex = 0;

                while (itemIndex < mStrom.Nodes[0].Nodes[groupIndex].Tag.OwnerTreeNodeStructure.Nodes.Count)
                {
                    // The four tests run in this order and the first that holds ends the scan, so
                    // an item whose class passes more than one test is returned by the earliest.
                    // Quantities must match on both Typ and Vstup.
                    if (JeTridaZdedena(mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag.GetType(), typeof(VELICINADATA))
                            && mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag.Typ == mTyp
                            && ((VELICINADATA)mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag).Vstup == mSkupina)
                    {
                        vystup = (VELICINADATA)mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag;

                        break;
                    }


                    // This test does not check the item's Typ. When NODE0 is requested, any
                    // OKNODATA whose BitControl & 0x3c equals mSkupina matches, so only values
                    // within that mask, such as 8 or 16, can ever match.
                    if (JeTridaZdedena(mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag.GetType(), typeof(OKNODATA))
                            && mTyp == TYP.NODE0
                            && (((OKNODATA)mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag).BitControl & 0x3c) == mSkupina)
                    {
                        vystup = (OKNODATA)mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag;

                        break;
                    }


                    // Modems match on the Cislo number rather than on Vstup.
                    if (JeTridaZdedena(mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag.GetType(), typeof(MODEMDATA))
                            && mTyp == TYP.Technology0_Modem
                            && ((OBJEKTCISLODATA)mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag).Cislo == mSkupina)
                    {
                        vystup = (MODEMDATA)mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag;

                        break;
                    }


                    // Diagnostika - prvek
                    if (JeTridaZdedena(mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag.GetType(), typeof(OBJEKTCISLODATA))
                            && mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag is DIAGNOSTIKADATA
                            && mTyp == TYP.Diagnostika_DRAP_oddelene
                            && ((OBJEKTCISLODATA)mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag).Cislo == mSkupina)
                    {
                        vystup = (DIAGNOSTIKADATA)mStrom.Nodes[0].Nodes[groupIndex].Nodes[itemIndex].Tag;

                        break;
                    }

                    itemIndex++;
                }

                // The break in the inner loop leaves only that loop; this check stops the group
                // loop as well.
                if (vystup != null)
                {
                    break;
                }
            }


            return vystup;
        }


        /// <summary>
        /// tlacitko - akce = otevre okno parametru
        ///                 - po zavreni oznaci ve strome korenovy prvek
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEditButtonClick(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the dialog closes, so the root is reselected and its Tag
            // passed to bnp only afterwards.
            ParameterDialog mPraceSAdresniky = new ParameterDialog(controller, Tree);

            mPraceSAdresniky.ShowDialog();



            Tree.SelectedNode = Tree.Nodes[0];
            bnp(Tree.Nodes[0].Tag);
        }



        /// <summary>
        /// metoda nastavuje asistenta pripojeni
        ///
        /// 1] pokud se jedna o technologii ELCOR3 a dany region, tak zobrazim volbu
        /// 2] jinak volbu skryji
        /// </summary>
        internal void UpdateFlagVisibility()
        {
            // CheckBox11 is set from bit 0 of the root's BitControl1 only while the panel is
            // shown; when the panel is collapsed, the check box keeps its previous state.
            if (Umi_ELCOR3(Tree.Nodes[0].Tag.Typ) && ((SYSTEMDATA)Tree.Nodes[0].Tag).RegionPouziti == REGIONPOUZITI.Tunisko)
            {
                FlagPanel.Visibility = Visibility.Visible;
                CheckBox11.IsChecked = (((SYSTEMDATA)Tree.Nodes[0].Tag).BitControl1 & 0x01) > 0;
            }
            else
            {
                FlagPanel.Visibility = Visibility.Collapsed;
            }

        }




        /// <summary>
        /// metoda tvori kontroly nad polozkou, jestli se jedna o operaci DES vystup
        /// </summary>
        /// <param name="pVelicina"></param>
        /// <returns></returns>
        internal bool HasOverrideFlag(VELICINADATA pVelicina)
        {
            // True when bit 4 (0x10) of BitControl is set. For example, 0x30 gives true and 0x20
            // gives false.
            bool vystup = (pVelicina.BitControl & 0x10) > 0;

            return vystup;
        }


        /// <summary>
        /// metoda nastavuje tooltip u aktualniho nastaveni a nastavuje hodnotu
        /// </summary>
        /// <param name="pVelicina"></param>
        internal void ShowValueInfo(VELICINADATA pVelicina)
        {
            // Stays false for any type other than the three handled below, so those types show the
            // red state.
            bool vystup = false;

            switch (((OBJEKTDATA)pVelicina).Typ)
            {
                case TYP.Velicina2_VstupyAnalog:
                    // For analog inputs the flag is bit 5 (0x20) of TypKanalu, and the result is
                    // true when that bit is clear.
                    vystup = (((ANALOGDATA)pVelicina).TypKanalu & 0x20) > 0 ? false : true;
                    break;

                case TYP.Velicina3_VystupyVyhodnocene:
                case TYP.Velicina4_VystupyNasobena:

                    // Evaluated and multiplied outputs read the same bit 5 from BitControl
                    // instead.
                    vystup = (pVelicina.BitControl & 0x20) > 0 ? false : true;
                    break;

            }


            InfoPanel.Visibility = Visibility.Visible;

            Label11.Content = MessageTexts.dje_qH97EZK6MN23F5F7AMFYQLP4DYQ_ejd;
            // The text and colour follow vystup: true gives green, false gives red. The box is
            // disabled, so it only displays the state.
            TextBox05.Text = vystup ? MessageTexts.dje_qZF682N3FRSDXXRNF5HZDQ52C22_ejd : MessageTexts.isx();
            // The tooltip is built by joining message texts with two Strings.mv pieces and passing
            // the whole string to controller.dmx.
            Image02.ToolTip = controller.dmx(MessageTexts.hqq() + Strings.mv(228643517) + MessageTexts.dje_qMWL8MVTWLSRR2G6J22KCEWKVX62PVNGYZF8U5N87HJ4H7G25GTJQ_ejd + Strings.mv(228636306) + MessageTexts.dje_qQR9VW5MN6W64Q5XQZXN32F73NND92PARXP95MQKJUU9RFKKNZB2Q_ejd);
            TextBox05.Foreground = vystup ? System.Windows.Media.Brushes.Green : System.Windows.Media.Brushes.Red;
            TextBox05.IsEnabled = false;
        }

    }
}
