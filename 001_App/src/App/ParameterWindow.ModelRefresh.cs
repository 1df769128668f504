/*
 * Works on the device parameter tree held in ParamTree and keeps the window's controls in step
 * with it. ValidateTreeNode changes a node only when PRM.DejZdaEnable allows its tag, and then
 * always finishes with RefreshModel. RefreshModel clears and reruns the tree check and rebuilds
 * back-references and display order before the window's tables are rebuilt. UpdateButtonStates
 * reacts to list selection and asks the same tree for data dependencies. GetDisplayLabel and
 * ResolveItemType turn quantities and tags into labels, item types and a group header, and
 * CollapseAllPanels resets the form by collapsing every settings panel.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Xml.Serialization;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using RD = CommonCore;
namespace App
{
    using CommonCore;
    using PRM = Telves.Comms.Core.DataFabric.PARAM;

    /// <summary>
    /// Interaction logic for ApplicationForm.xaml
    /// </summary>
    public sealed partial class ParameterWindow 
    {
        /// <summary>
        /// Builds the two-character label for one part of an equation and wraps it in braces when
        /// it is not the default label. Both the currentObject field and the quantity argument
        /// are cast to PRM.OBJEKTCISLODATA, so whichever one is read must be of that type or the
        /// cast throws InvalidCastException.
        /// </summary>
        internal string GetDisplayLabel(DisplayMode.EquationPart part, PRM.VELICINADATA quantity)
        {
            string label = string.Empty;
            bool isDefault = false;

            // For the Current part the label comes from the currentObject field, and the
            // quantity argument is ignored.
            if (part == DisplayMode.EquationPart.Current)
            {
                label = ((PRM.OBJEKTCISLODATA)currentObject).DejOznaceni(Enums.ZNACKY.DVOUMISTY);
                isDefault = ((PRM.OBJEKTCISLODATA)currentObject).OznaceniJeDefault;
            }

            // All three operand parts read the quantity argument, so the caller must pass the
            // operand's own quantity here.
            if (part == DisplayMode.EquationPart.Operand1 ||
                part == DisplayMode.EquationPart.Operand2 ||
                part == DisplayMode.EquationPart.Operand3 )
            {
                label = ((PRM.OBJEKTCISLODATA)quantity).DejOznaceni(Enums.ZNACKY.DVOUMISTY);
                isDefault = ((PRM.OBJEKTCISLODATA)quantity).OznaceniJeDefault;
            }

            // A part matching none of the branches keeps the empty label with isDefault false, so
            // it returns "{}". A non-default label "Q1" returns "{Q1}", and a default one returns
            // "Q1" unchanged.
            if (!isDefault)
            {
                return "{" + label + "}";
            }
            return label;
        }


        /// <summary>
        /// The six input/output tabs (selection.Index5, 1 to 6) in the order their tab toggles set
        /// them; Configuration's GetTypeForTabIndex numbers the same tabs 1 to 6.
        /// </summary>
        internal enum FL_Tag : byte
        {
            Vstup_CitacE = 1, Vstup_CitacA = 2, Vstup_CitacI = 3,
            Vystup_CitacE = 4, Vystup_CitacA = 5, Vystup_CitacI = 6
        }

        /// <summary>
        /// Maps an input or output FL_Tag byte to an item type and, as a side effect, sets
        /// DirectionGroup.Header to the input or output resource string.
        /// </summary>
        internal Enums.TYP ResolveItemType (byte tag)
        {
            switch (tag)
            {
                case (byte)FL_Tag.Vstup_CitacE:
                    // The header is set before returning, so the group caption always matches the
                    // direction of the last tag resolved.
                    DirectionGroup.Header = CommonCore.Properties.Resources.sVstup;
                    return Enums.TYP.FILE_53_CITACFAKTUR;


                case (byte)FL_Tag.Vstup_CitacA:
                    DirectionGroup.Header = CommonCore.Properties.Resources.sVstup;
                    return Enums.TYP.OUTPUT_349_VSTUP_K19_PRUMMAXAKTVPAS;
                case (byte)FL_Tag.Vstup_CitacI:
                    DirectionGroup.Header = CommonCore.Properties.Resources.sVstup;
                    return Enums.TYP.OUTPUT_348_VSTUP_K18_PRUMMAXIIVPAS;

                case (byte)FL_Tag.Vystup_CitacE:
                    DirectionGroup.Header = CommonCore.Properties.Resources.sVystup;
                    return Enums.TYP.OUTPUT_364_VYSTUP_IMPENERGIE;
                case (byte)FL_Tag.Vystup_CitacA:
                    DirectionGroup.Header = CommonCore.Properties.Resources.sVystup;
                    return Enums.TYP.OUTPUT_363_VYSTUP_IMPVYKON_3;
                case (byte)FL_Tag.Vystup_CitacI:
                    DirectionGroup.Header = CommonCore.Properties.Resources.sVystup;
                    return Enums.TYP.OUTPUT_362_VYSTUP_IMPVYKON_2;
            }

            // Any other tag returns 0 and leaves DirectionGroup.Header as it was, so callers must
            // treat 0 as "no type".
            return 0;
        }


        /// <summary>
        /// Nastavení FILE STRUKTURÝ v závislosti na FL
        /// </summary>
        internal bool ValidateTreeNode(PRM.TreeNodeStructure node)
        {
            // When the tag is not enabled, the user is shown the settings path to the switch that
            // controls it. The method then returns false without touching the tree or refreshing
            // the model.
            if (!PRM.DejZdaEnable(node.Tag))
            {
                host.ShowMessage(ResourceString.GetString(CommonCore.Properties.Resources.sNastaveni) + "  > " + CommonCore.Properties.Resources.sMetrologicky + "  >  " + CommonCore.Properties.Resources.sHwKlic + "  > " + CommonCore.Properties.Resources.sPrepinace + " > <Zavod. Nastaveni>");
                return false;
            }

            // Removal, confirmation and modem reset are separate ifs rather than an else chain. A
            // level-1 ALF_1A node is therefore removed and then still passed to ResetModemBits.
            try
            {
                // A level-1 node is removed from ParamTree directly, while a level-2 node goes
                // through ConfirmRemoval instead.
                if (node.Level == 1)
                {
                    ParamTree.Remove(node.Tag);
                }

                if (node.Level == 2)
                {
                    ConfirmRemoval(node);
                }

                if (node.Tag.Typ == Enums.TYP.ALF_1A || node.Tag.Typ == Enums.TYP.ALF_1N)
                {
                    ResetModemBits(node);
                }

            }
            catch (Exception ex)
            {
                // Exceptions from any step are only shown to the user. Steps after the failing one
                // are skipped, but the method still refreshes the model and returns true.
                host.ShowMessage(ex.Message);
            }

            // The refresh runs even after an error, so the check results always reflect the tree
            // as it is now.
            RefreshModel();
            return true;
        }

        /// <summary>
        /// Recomputes the remove or confirm button for whichever of the three lists raised the
        /// selection change. Items in these lists are cast to DisplayItem, so they must hold DisplayItem
        /// objects.
        /// </summary>
        internal void UpdateButtonStates(ListView listView)
        {
            // The setpoint remove button simply follows whether anything is selected.
            if (listView == SetpointList)
            {
                if (listView.SelectedIndex == -1)
                {
                    SetpointRemoveButton.IsEnabled = false;
                }
                else
                {

                    SetpointRemoveButton.IsEnabled = true;
                }
            }


            if (listView == DataList)
            {

                // A data item cannot be removed when nothing is selected or the item is read-only.
                // The next branch also blocks removal when ZavislostiAdresaDat returns any entries
                // for the item's tag.
                if (listView.SelectedIndex == -1 || (listView.SelectedItem != null && ((DisplayItem)listView.SelectedItem).GetIsSelected()))
                {
                    DataRemoveButton.IsEnabled = false;
                }
                else if (listView.SelectedItem != null && ParamTree.ZavislostiAdresaDat((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)listView.SelectedItem).Tag).Count > 0)
                {
                    DataRemoveButton.IsEnabled = false;
                }
                else
                {
                    DataRemoveButton.IsEnabled = true;

                    // In a restricted tree, removal stays allowed only for items whose owner
                    // node's parent is of type FILE_37_DALKOVOD.
                    if (host.IsTypeCode128(ParamTree) && !(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)listView.SelectedItem).Tag).OwnerTreeNodeStructure.Parent.Tag.Typ == Enums.TYP.FILE_37_DALKOVOD))
                    {
                        DataRemoveButton.IsEnabled = false;
                    }

                }

            }

            // The confirm button is enabled for any selection. It is switched off again only when
            // the selected item is read-only or of type FILE_53_CITACFAKTUR and also has entries
            // from ZavislostiAdresaDat.
            if (listView == ConfirmList)
            {
                if (listView.SelectedIndex == -1)
                {
                    ConfirmButton.IsEnabled = false;
                }
                else
                {
                    ConfirmButton.IsEnabled = true;

                    if (listView.SelectedItem != null && (((DisplayItem)listView.SelectedItem).GetIsSelected() || ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)listView.SelectedItem).Tag).Typ == Enums.TYP.FILE_53_CITACFAKTUR))
                    {
                        if (listView.SelectedItem != null && ParamTree.ZavislostiAdresaDat((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)((DisplayItem)listView.SelectedItem).Tag).Count > 0)
                        {
                            ConfirmButton.IsEnabled = false;
                        }
                        else
                        {
                            ConfirmButton.IsEnabled = true;

                        }

                    }
                }
            }
        }


        /// <summary>
        /// Function found error nodes in file structure.
        /// </summary>
        internal void RefreshModel()
        {
            // Does nothing while no tree is loaded.
            if (ParamTree != null)
            {
                // The error and warning lists are emptied first so that Check does not add to
                // results from an earlier run.
                ParamTree.ListChyb.Clear();
                ParamTree.ListWarning.Clear();

                // Check runs before the rebuilds, so it sees the back-references and display order
                // as they stood before this refresh.
                ParamTree.Check();

                ParamTree.RebuildZpetneOdkazy();
                ParamTree.RebuildPoradiZobrazeni();

                // BuildOrderTable and RefreshCheckResults are called last, after the
                // back-references and display order have been rebuilt.
                BuildOrderTable();

                RefreshCheckResults();
            }
        }

        //------------------- FORMA ---------------------------

        /// <summary>
        /// Nastavuje kartu s parametry u nového souboru konfigurace tak, že schová karty monitoru/konfigurace
        /// </summary>
        private void CollapseAllPanels()
        {
            // Collapsed removes a panel from layout as well as hiding it, so the remaining space
            // closes up. The method reads no state, so calling it again has the same result.
            PeriodPanel.Visibility = Visibility.Collapsed;
            ValuePanel2.Visibility = Visibility.Collapsed;

            FooterPanel.Visibility = Visibility.Collapsed;


            // schovat jednotlivé karty starého GUI
            FooterPanel.Visibility = Visibility.Collapsed;
            Section01.Visibility = Visibility.Collapsed;
            InfoPanel.Visibility = Visibility.Collapsed;
            Section02.Visibility = Visibility.Collapsed;
            Section03.Visibility = Visibility.Collapsed;
            Section04.Visibility = Visibility.Collapsed;
            DetailPanel.Visibility = Visibility.Collapsed;
            Section05.Visibility = Visibility.Collapsed;

            Section06.Visibility = Visibility.Collapsed;
            DetailPanel.Visibility = Visibility.Collapsed;
            Section07.Visibility = Visibility.Collapsed;

            Section08.Visibility = Visibility.Collapsed;
            Section09.Visibility = Visibility.Collapsed;
            Section10.Visibility = Visibility.Collapsed;
            Section11.Visibility = Visibility.Collapsed;



            Section12.Visibility = Visibility.Collapsed;
            Section13.Visibility = Visibility.Collapsed;
            Section14.Visibility = Visibility.Collapsed;
            Section15.Visibility = Visibility.Collapsed;
            ValuePanel3.Visibility = Visibility.Collapsed;
            EditPanel.Visibility = Visibility.Collapsed;
            Section16.Visibility = Visibility.Collapsed;

            Section17.Visibility = Visibility.Collapsed;
            Section18.Visibility = Visibility.Collapsed;
            Section19.Visibility = Visibility.Collapsed;
            BindingDetailsPanel.Visibility = Visibility.Collapsed;
            Section20.Visibility = Visibility.Collapsed;
            Section21.Visibility = Visibility.Collapsed;
            Section22.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            Section23.Visibility = Visibility.Collapsed;
            Section24.Visibility = Visibility.Collapsed;
            Section25.Visibility = Visibility.Collapsed;
            Section26.Visibility = Visibility.Collapsed;
            Section27.Visibility = Visibility.Collapsed;
            ConfirmPanel.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            Section28.Visibility = Visibility.Collapsed;
            ManualPanel.Visibility = Visibility.Collapsed;
            Section29.Visibility = Visibility.Collapsed;
            Section30.Visibility = Visibility.Collapsed;
            Section31.Visibility = Visibility.Collapsed;

            Section32.Visibility = Visibility.Collapsed;
            SecondaryPanel2.Visibility = Visibility.Collapsed;
            MainPanel.Visibility = Visibility.Collapsed;
            MainPanel.Visibility = Visibility.Collapsed;
            ResultPanel.Visibility = Visibility.Collapsed;
            Section33.Visibility = Visibility.Collapsed;
            Section34.Visibility = Visibility.Collapsed;
            PlaceholderLabel.Visibility = Visibility.Collapsed;

            Section35.Visibility = Visibility.Collapsed;
            //-----------------------------------------------------
            //-----------------------------------------------------
            DetailsPanel.Visibility = Visibility.Collapsed;

            //-----------------------------------------------------
            //-----------------------------------------------------

            TertiaryPanel.Visibility = Visibility.Collapsed;
            ExtraPanel.Visibility = Visibility.Collapsed;
            Section36.Visibility = Visibility.Collapsed;
            Section37.Visibility = Visibility.Collapsed;
            Section38.Visibility = Visibility.Collapsed;
            Section39.Visibility = Visibility.Collapsed;
            Section40.Visibility = Visibility.Collapsed;

            Section41.Visibility = Visibility.Collapsed;
            Section42.Visibility = Visibility.Collapsed;
            // CollapseMainPanels is called partway through the list, and the remaining sections
            // are collapsed after it returns.
            CollapseMainPanels();
            Section43.Visibility = Visibility.Collapsed;
            Section44.Visibility = Visibility.Collapsed;
            Section45.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            DetailPanel3.Visibility = Visibility.Collapsed;
            EncoderPanel.Visibility = Visibility.Collapsed;
            ExtraPanel2.Visibility = Visibility.Collapsed;
            Section46.Visibility = Visibility.Collapsed;
            Section47.Visibility = Visibility.Collapsed;
            Section48.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            Section49.Visibility = Visibility.Collapsed;
            Section50.Visibility = Visibility.Collapsed;
            BarometricPanel.Visibility = Visibility.Collapsed;
            Section51.Visibility = Visibility.Collapsed;
            Section52.Visibility = Visibility.Collapsed;
            Section53.Visibility = Visibility.Collapsed;
            NotePanel.Visibility = Visibility.Collapsed;
            AnalogPanel.Visibility = Visibility.Collapsed;
            CounterPanel.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            Section54.Visibility = Visibility.Collapsed;
            Section55.Visibility = Visibility.Collapsed;
            Section56.Visibility = Visibility.Collapsed;
            Section57.Visibility = Visibility.Collapsed;
            Section58.Visibility = Visibility.Collapsed;
            Section59.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            Section60.Visibility = Visibility.Collapsed;
            TariffPanel.Visibility = Visibility.Collapsed;
            Section61.Visibility = Visibility.Collapsed;
            ModPanel.Visibility = Visibility.Collapsed;
            SetpointPanel.Visibility = Visibility.Collapsed;
            Section62.Visibility = Visibility.Collapsed;
            Section63.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            Section64.Visibility = Visibility.Collapsed;
            LinkPanel.Visibility = Visibility.Collapsed;
            // statusPanel and editPanel are separate members from EditPanel above, because C#
            // names are case-sensitive.
            statusPanel.Visibility = Visibility.Collapsed;
            editPanel.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            CompressPanel.Visibility = Visibility.Collapsed;
            Section65.Visibility = Visibility.Collapsed;
            Section66.Visibility = Visibility.Collapsed;
            Section67.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            Section68.Visibility = Visibility.Collapsed;
            Section69.Visibility = Visibility.Collapsed;
            DetailsPanel2.Visibility = Visibility.Collapsed;
            WiegandPanel.Visibility = Visibility.Collapsed;
            Section70.Visibility = Visibility.Collapsed;
            //---------------------------------------------------
            FilterPanel.Visibility = Visibility.Collapsed;
            // After this line every panel named here is collapsed, and showing any of them again
            // is left to other code.
            Section71.Visibility = Visibility.Collapsed;
        }
    }
}
