/*
 * Shows or hides panels and fills unit choices in the parameter editor, based on the selected
 * object's TYP, flags in Tree's system and constant data, and the host window's access level and
 * device kind. It also colours the object tree to show errors and warnings. Most methods read
 * shared state from Tree and rely on hostWindow for error banners, the clipboard, log messages and
 * confirm dialogs. RefreshTreeErrors walks the tree and calls ApplyItemErrors for each item, which
 * in turn calls SetItemHighlight. TryRemoveNode first asks BuildDependencyMessage for a warning
 * text and only asks for confirmation when that text is non-empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static Telves.Comms.Core.Enums;
using System.Windows.Controls;
using System.Windows.Documents;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Windows.Media;
using System.Windows.Input;

namespace App.Configuration
{
    /// <summary>
    /// Interaction logic for ParameterEditorWindow.xaml
    /// </summary>
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Panel542 is shown only when the system reports Umi_ELCOR3 and RegionPouziti is Fouling.
        /// Even then it is collapsed again when the host's DateTimeSource2 is Jednotka and access
        /// is Pripojit. The tooltip and checkbox are set before that second test, so they already
        /// match Bit1_NoveSchemaVs if the panel is shown later.
        /// </summary>
        internal void UpdateSchemaVisibility()
        {
            //IS ELCOR
            if (Tree.SystemData.Umi_ELCOR3 && Tree.SystemData.RegionPouziti == REGIONPOUZITI.Fouling)
            {
                SchemaHelpImage.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sNapovedaSchema);
                Panel542.Visibility = Visibility.Visible;
                NewSchemaCheck.IsChecked = Tree.SystemData.Bit1_NoveSchemaVs;
                if (hostWindow.DateTimeSource2 == ViewModes.DeviceKind.Jednotka && hostWindow.CurrentAccess == ViewModes.AccessLevel.Pripojit)
                {
                    Panel542.Visibility = Visibility.Collapsed;
                }
            }
            else
                Panel542.Visibility = Visibility.Collapsed;
        }

        internal bool IsUniFlow(PRUTOKPREPDATA flow)
        {
            return flow.Bit_PrutokUNI;
        }

        /// <summary>
        /// Works out a read-only enabled/disabled state from the quantity's TYP. A Pulz quantity is
        /// read through an ANALOGDATA cast, so it must really be that type or the cast throws.
        /// Polohovaci and Dvoustavovy_vystup read Bit_VystupPovolen. Every other type falls to the
        /// default and shows as disabled.
        /// </summary>
        internal void ShowValueState(VELICINADATA quantity)
        {
            bool enabled = false;

            switch (quantity.Typ)
            {
                case TYP.Pulz:
                    enabled = ((ANALOGDATA)quantity).Bit_VystupPovolen2;
                    break;
                case TYP.Polohovaci:
                case TYP.Dvoustavovy_vystup:
                    enabled = quantity.Bit_VystupPovolen;
                    break;
                default:

                    break;
            }
            // The state panel is made visible for every type, including those that fall to the
            // default branch.
            Panel216.Visibility = Visibility.Visible;
            FieldLabel217.Content = CommonCore.Properties.Resources.sStav;
            StateText.Text = enabled ? CommonCore.Properties.Resources.sPovoleno : CommonCore.Properties.Resources.sZakazano;
            // The tooltip joins three resource texts with separators taken from ResourceStrings.
            EditHintImage.ToolTip = hostWindow.CreateErrorBanner(CommonCore.Properties.Resources.sEditovatV + ResourceStrings.jj(-103267667) + CommonCore.Properties.Resources.sDatovaStruktura + ResourceStrings.jj(-103256901) + CommonCore.Properties.Resources.sVystupniSignaly);

            StateText.Foreground = enabled ? Brushes.Green : Brushes.Red;
            // Disabling the text keeps it display-only, while the green or red colour still shows
            // the state.
            StateText.IsEnabled = false;
        }

        /// <summary>
        /// SelectedObject must be an OBJEKTCISLODATA. The warning is hidden only when both
        /// OznaceniJeDefault and NazevJeDefault are true; if either one is false, the panel is
        /// shown.
        /// </summary>
        internal void UpdateDefaultWarning()
        {
            if (!((OBJEKTCISLODATA)this.SelectedObject).OznaceniJeDefault || !((OBJEKTCISLODATA)this.SelectedObject).NazevJeDefault)
                this.DefaultWarningPanel.Visibility = Visibility.Visible;
            else
                this.DefaultWarningPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Panel223 is collapsed and UnitInput enabled first, so nothing is left over from the
        /// previous call. Without UmiUpravyUS_JednoTlacitko, only Panel220 is shown. With it,
        /// Panel223 replaces Panel220. Diskretni_vstup and Vstup_4_20 keep the input editable and
        /// fill ChoiceBox224 from UNIT.US_3900. Other types lock the input and fill from
        /// UNIT.PocitVypnApridomTL.
        /// </summary>
        internal void ConfigureUnitPanel(TYP type, UNIT unit)
        {
            Panel223.Visibility = Visibility.Collapsed;

            UnitInput.IsEnabled = true;
            if (Tree.ConstParam.UmiUpravyUS_JednoTlacitko)
            {
                Panel220.Visibility = Visibility.Collapsed;
                Panel223.Visibility = Visibility.Visible;
                if (type == TYP.Diskretni_vstup || type == TYP.Vstup_4_20)
                {
                    if (type == TYP.Diskretni_vstup)
                    {
                        // This method only ever makes ButtonWrap and ExtraButtonsPanel visible; it
                        // never collapses them.
                        ButtonWrap.Visibility = Visibility.Visible;
                        ExtraButtonsPanel.Visibility = Visibility.Visible;
                    }
                    this.FillUnitCombo(ChoiceBox224, UNIT.US_3900, unit);

                }
                else
                {
                    UnitInput.IsEnabled = false;
                    this.FillUnitCombo(ChoiceBox224, UNIT.PocitVypnApridomTL, unit);
                }
            }
            else
                Panel220.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// A one-argument overload that forwards the combo to FillComboBox together with
        /// ViewModes.kbg.
        /// </summary>
        internal void FillUnitCombo(ComboBox comboBox)
        {
            FillComboBox(comboBox, ViewModes.kbg);
        }

        /// <summary>
        /// One mouse handler serves both copy images and tells them apart by comparing sender
        /// references. The serial number is copied from the displayed text, while the board code
        /// comes from Tree.ConstParam. Each copy reveals its own check-mark image, which this
        /// handler never hides again. A click from any other sender does nothing.
        /// </summary>
        private void OnCopyClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender == DeskSerialImage)
            {
                hostWindow.CopyToClipboard(DeskSerialText.Text);
                DeskSerialCheckImage.Visibility = Visibility.Visible;
            }
            if (sender == DeskCodeImage)
            {
                hostWindow.CopyToClipboard(Tree.ConstParam.VyrobniCisloDesky.ToString());
                DeskCodeCheckImage.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Every optional panel is collapsed and the label width reset to 160 before the switch, so
        /// each call starts from the same base layout. Panel725 is always visible. For example,
        /// Pulz_NFREQ ends up showing Panel728, LimitPanel, AlarmPanel2, HysteresisPanel,
        /// ModePanel2, GroupPanel and AddressPanel2. AnalogovePrepinac alone widens the label to
        /// 180 and shows Panel742. Any type not listed keeps only Panel725.
        /// </summary>
        internal void ApplyRowLayout(TYP type)
        {
            FieldLabel726.Width = 160;
            Panel725.Visibility = Visibility.Visible;
            ActionButton774.Visibility = Visibility.Collapsed;
            Panel728.Visibility = Visibility.Collapsed;
            LimitPanel.Visibility = Visibility.Collapsed;
            AlarmPanel2.Visibility = Visibility.Collapsed;
            Panel734.Visibility = Visibility.Collapsed;
            OffsetPanel.Visibility = Visibility.Collapsed;
            FilterPanel3.Visibility = Visibility.Collapsed;
            HysteresisPanel.Visibility = Visibility.Collapsed;
            Panel742.Visibility = Visibility.Collapsed;
            CalibPanel.Visibility = Visibility.Collapsed;
            Panel764.Visibility = Visibility.Collapsed;

            LogPanel.Visibility = Visibility.Collapsed;
            ModePanel2.Visibility = Visibility.Collapsed;
            GroupPanel.Visibility = Visibility.Collapsed;
            AddressPanel2.Visibility = Visibility.Collapsed;

            ExtraPanel2.Visibility = Visibility.Collapsed;

            switch (type)
            {
                case TYP.PracovniCyklus:
                    ActionButton774.Visibility = Visibility.Visible;
                    Panel728.Visibility = Visibility.Visible;
                    LimitPanel.Visibility = Visibility.Visible;
                    AlarmPanel2.Visibility = Visibility.Visible;
                    Panel734.Visibility = Visibility.Visible;
                    OffsetPanel.Visibility = Visibility.Visible;
                    FilterPanel3.Visibility = Visibility.Visible;
                    HysteresisPanel.Visibility = Visibility.Visible;
                    CalibPanel.Visibility = Visibility.Visible;
                    Panel764.Visibility = Visibility.Visible;
                    LogPanel.Visibility = Visibility.Visible;
                    ExtraPanel2.Visibility = Visibility.Visible;
                    break;
                case TYP.Pulz_NFREQ:
                    Panel728.Visibility = Visibility.Visible;
                    LimitPanel.Visibility = Visibility.Visible;
                    AlarmPanel2.Visibility = Visibility.Visible;
                    HysteresisPanel.Visibility = Visibility.Visible;
                    ModePanel2.Visibility = Visibility.Visible;
                    GroupPanel.Visibility = Visibility.Visible;
                    AddressPanel2.Visibility = Visibility.Visible;
                    break;
                case TYP.AnalogovePrepinac:
                    FieldLabel726.Width = 180;
                    Panel742.Visibility = Visibility.Visible;
                    ModePanel2.Visibility = Visibility.Visible;
                    GroupPanel.Visibility = Visibility.Visible;
                    AddressPanel2.Visibility = Visibility.Visible;
                    ExtraPanel2.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Runs only in Soubor access while ChannelTab is checked. OnTabChecked is called again by
        /// hand with a null event argument. OnSelectionChanged is detached for that call, so
        /// changes OnTabChecked makes to InputCombo do not fire it, and it is attached again
        /// afterwards.
        /// </summary>
        internal void ResetSchemaToggle()
        {
            if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Soubor && ChannelTab.IsChecked == true)
            {
                InputCombo.SelectionChanged -= OnSelectionChanged;
                OnTabChecked(ChannelTab, null);
                InputCombo.SelectionChanged += OnSelectionChanged;
            }
        }

        internal void ShowUnitText(CITACDATA counter)
        {
            // The inlines are cleared on every call, so the red note disappears once its condition
            // no longer holds.
            InfoText222.Inlines.Clear();
            // The note appears only on a device for which IsMidDevice returns true and whose units
            // differ from the reference text. The counter must also be a VELICINAJEDNDESETINYDATA
            // for the cast to work.
            if (hostWindow.IsMidDevice(Tree) && ((VELICINAJEDNDESETINYDATA)counter).Jednotky != ResourceStrings.jj(-103225809))
            {
                InfoText222.Inlines.Add(new Run(CommonCore.Properties.Resources.sJednotka + ResourceStrings.jj(-103225818)) { Foreground = Brushes.IndianRed });
            }

        }

        /// <summary>
        /// Resets the button caption, then scans every Rovnice object. The caption becomes the
        /// equation's Oznaceni and MatVyraz when that equation targets SelectedObject and
        /// Bit_Nepocitat is false. If several equations match, the last one in the list sets the
        /// caption.
        /// </summary>
        internal void UpdateEquationButton()
        {
            ActionButton895.Content = CommonCore.Properties.Resources.sRovnice;
            foreach (ROVNICEDATA equation in Tree.ListOfVeliciny(i => Telves.Comms.Core.Enums.In(((OBJEKTDATA)i).Typ, TYP.Rovnice)))
            {

                if (equation.AdresaDatVeliciny.TypCisloObjekt == SelectedObject)
                {
                    if (!equation.Bit_Nepocitat)
                    {
                        ActionButton895.Content = (((OBJEKTCISLODATA)equation).Oznaceni + ResourceStrings.jj(-103267667) + equation.MatVyraz);
                    }
                }
            }

        }

        /// <summary>
        /// Does nothing when Bit_Nepocitat is set. Otherwise it gathers every address with a
        /// non-null target across all operations of the expression. An input name is filled in only
        /// when exactly one such address exists. With zero addresses, or two or more, the caption
        /// still shows the labels but with an empty name.
        /// </summary>
        internal void UpdateEquationInputs(ROVNICEDATA equation)
        {
            if (!equation.Bit_Nepocitat)
            {
                List<ADRESATYPCISLO> addresses = new List<ADRESATYPCISLO>();
                foreach (var operation in equation.VyjadreniVyrazu)
                {
                    addresses.AddRange(operation.AdresaDatList().Where(address => address.TypCisloObjekt != null));
                }

                string inputName = string.Empty;
                if (addresses.Count == 1)
                {
                    inputName = CommonCore.CommonParam.dejNazevOznaceni(addresses[0].TypCisloObjekt);
                }

                ActionButton895.Content = CommonCore.Properties.Resources.sRovnice + ResourceStrings.jj(-103267996) + CommonCore.Properties.Resources.sVstup + ResourceStrings.jj(-103267667) + inputName + ResourceStrings.jj(-103266764);
            }
        }

        internal string GetFlowUnits(CITACDATA counter)
        {
            var flowAddress = counter.AdresaDatPrutoku;
            // When no flow object is linked, a fixed resource text is returned instead of units.
            return flowAddress.TypCisloObjekt != null ? ((VELICINAJEDNDESETINYDATA)flowAddress.TypCisloObjekt).Jednotky : ResourceStrings.jj(-103267702);
        }

        /// <summary>
        /// Sets one flag on a fixed group of buttons, tabs and toggles. In WPF, disabling
        /// ScrollArea also disables everything it contains.
        /// </summary>
        internal void SetButtonsEnabled(bool enabled)
        {
            ActionButton969.IsEnabled = enabled;
            ActionButton971.IsEnabled = enabled;
            ActionButton972.IsEnabled = enabled;
            ActionButton973.IsEnabled = enabled;
            ActionButton976.IsEnabled = enabled;
            ActionButton977.IsEnabled = enabled;
            ComponentToggleOne.IsEnabled = enabled;
            ArchiveTab.IsEnabled = enabled;
            ComponentToggleSeven.IsEnabled = enabled;
            ScrollArea.IsEnabled = enabled;
        }

        /// <summary>
        /// A linear scan over quantities that pass IsQuantityObjectAlt. It stops at the first
        /// IDVDatabazi equal to id and returns false if none match.
        /// </summary>
        internal bool HasObjectWithId(ushort id)
        {
            foreach (VELICINADATA quantity in Tree.ListOfVeliciny(FilterCache.Default.IsQuantityObjectAlt))
            {
                if (quantity.IDVDatabazi == id)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Logs only when show is true and the HaspInfo flag jeQualariaKlic is set. Each name is
        /// followed by a separator, so the list ends with one. An empty list still logs the
        /// message, just with no names.
        /// </summary>
        internal void WarnEquationOutputs(List<ROVNICEDATA> equations, bool show)
        {
            string names;
            if (show)
            {
                if (AHoHASP.HASP.HaspInfo.jeQualariaKlic)
                {
                    names = string.Empty;
                    foreach (ROVNICEDATA equation in equations)
                    {
                        names += ((OBJEKTCISLODATA)equation).Nazev + ResourceStrings.jj(-103268015);
                    }
                    hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sHlaskaRovniceVystupy + ResourceStrings.jj(-103268337) + names);
                }
            }
        }

        /// <summary>
        /// Every item is made visible first, so when IsMidDevice returns false the handler leaves
        /// the full list showing. Otherwise, items whose text does not contain the reference unit
        /// wrapped in two fixed texts are hidden. Each item is expected to be a ComboBoxItem.
        /// </summary>
        private void FilterTempUnits(object sender, System.EventArgs e)
        {
            //Initialize all items in ComboBox
            for (int i = 0; i < CalorificConversionCombo.Items.Count; i++)
            {
                ((ComboBoxItem)CalorificConversionCombo.Items[i]).Visibility = Visibility.Visible;
            }

            bool isMid = hostWindow.IsMidDevice(Tree);

            if (!isMid)
                return;

            for (int i = 0; i < CalorificConversionCombo.Items.Count; i++)
            {
                // The unit is read again for each item, but the result is the same each time
                // because it depends only on ReferenceTempBox and system data. Under the
                // MID_1360_1M_OS_17 default, either of two matching texts is swapped for a third
                // before the comparison.
                string tempUnit = ReferenceTempBox.Text;
                if (Tree.SystemData.TypTeplotaDefaultJednotka == UNIT.MID_1360_1M_OS_17 && (ResourceStrings.jj(-103225802) == tempUnit || ResourceStrings.jj(-103225849) == tempUnit))
                {
                    tempUnit = ResourceStrings.jj(-103225836);
                }
                if (!((ComboBoxItem)CalorificConversionCombo.Items[i]).Content.ToString().Contains(ResourceStrings.jj(-103225745) + tempUnit + ResourceStrings.jj(-103268089)))
                {
                    ((ComboBoxItem)CalorificConversionCombo.Items[i]).Visibility = Visibility.Collapsed;
                }
            }

            // If filtering hides every item, a log message is shown instead of leaving the list
            // empty with no explanation.
            bool noneVisible = true;
            for (int i = 0; i < CalorificConversionCombo.Items.Count; i++)
            {
                if (((ComboBoxItem)CalorificConversionCombo.Items[i]).Visibility == Visibility.Visible)
                {
                    noneVisible = false;
                }
            }

            if (noneVisible)
            {
                hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sHlaskaVztaznaTeplotaMID);
            }
        }

        /// <summary>
        /// Runs only in Novy access and when the tree has items. It visits exactly three levels
        /// (top, child, leaf), so any deeper items are never recoloured. Every visited entry must
        /// be a TreeViewItem.
        /// </summary>
        internal void RefreshTreeErrors()
        {
            if (ObjectTree.Items.Count > 0 && hostWindow.CurrentAccess == ViewModes.AccessLevel.Novy)
            {
                for (int i = 0; i < ObjectTree.Items.Count; i++)
                {
                    TreeViewItem topItem = (TreeViewItem)ObjectTree.Items[i];
                    ApplyItemErrors(topItem);
                    for (int j = 0; j < topItem.Items.Count; j++)
                    {
                        TreeViewItem childItem = (TreeViewItem)topItem.Items[j];
                        ApplyItemErrors(childItem);
                        for (int k = 0; k < childItem.Items.Count; k++)
                        {
                            TreeViewItem leafItem = (TreeViewItem)childItem.Items[k];
                            ApplyItemErrors(leafItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each call starts by clearing the highlight and tooltip. Then each matching error paints
        /// the item IndianRed, and each matching warning paints it Khaki. Because later calls
        /// overwrite earlier ones, an object with both an error and a warning ends up Khaki with
        /// the warning tooltip, and with several errors only the last message is kept.
        /// </summary>
        internal void ApplyItemErrors(TreeViewItem item)
        {
            SetItemHighlight(item, Brushes.Transparent, null);

            foreach (var error in Tree.ListChyb.Chyby)
            {
                if (((OBJEKTDATA)item.Tag) != error.velicina)
                    continue;

                SetItemHighlight(item, Brushes.IndianRed, error.Message);
            }

            foreach (var warning in Tree.ListWarning.Chyby)
            {
                if (((OBJEKTDATA)item.Tag) == warning.velicina)
                    SetItemHighlight(item, Brushes.Khaki, warning.Message);
            }
        }

        /// <summary>
        /// The item header must be a StackPanel whose second child is a TextBlock. A null message
        /// clears the tooltip instead of building an empty banner.
        /// </summary>
        internal void SetItemHighlight(TreeViewItem item, Brush background, string message)
        {
            ((TextBlock)(((StackPanel)item.Header).Children[1])).Background = background;
            if (message != null)
                ((TextBlock)(((StackPanel)item.Header).Children[1])).ToolTip = hostWindow.CreateErrorBanner(message);
            else
                ((TextBlock)(((StackPanel)item.Header).Children[1])).ToolTip = null;
        }

        /// <summary>
        /// An empty string means nothing depends on the node, and TryRemoveNode relies on that to
        /// skip the confirmation. Dependents directly under SYSTEMDATA are listed by Text. Other
        /// dependents are listed by Name and Mark with separators. A final separator and the
        /// sPokracovat prompt close the message.
        /// </summary>
        internal string BuildDependencyMessage(TreeNodeStructure node)
        {
            List<OBJEKTDATA> dependents = Tree.ZavislostiAdresaDat(node.Tag);

            if (dependents.Count > 0)
            {
                string message = CommonCore.Properties.Resources.sZmenaOvlivni + ResourceStrings.jj(-103255840);
                for (int i = 0; i < dependents.Count; i++)
                {
                    if (dependents[i].Parent is SYSTEMDATA)
                        message += dependents[i].OwnerTreeNodeStructure.Text + ResourceStrings.jj(-103268015);
                    else
                        message += dependents[i].OwnerTreeNodeStructure.Name + ResourceStrings.jj(-103268089) +
                                dependents[i].OwnerTreeNodeStructure.Mark + ResourceStrings.jj(-103225733);
                }
                message += ResourceStrings.jj(-103268015) + CommonCore.Properties.Resources.sPokracovat;

                return message;
            }
            else
                return string.Empty;
        }

        //Vrací zda se odstranil nějaký uzel
        internal bool TryRemoveNode(TreeNodeStructure node)
        {
            // When dependents exist, declining the dialog leaves Tree unchanged and returns false.
            // With no dependents, the node is removed without asking.
            string message = BuildDependencyMessage(node);
            if (message != string.Empty)
            {
                if (hostWindow.ShowConfirmDialog(message) == EventReturn.Yes)
                {
                    Tree.Remove(node.Tag);
                    return true;
                }
                else
                    return false;
            }
            else
            {
                Tree.Remove(node.Tag);
                return true;
            }
        }

        /// <summary>
        /// Maps each filter option control to a discrete-input TYP. FilterOptionFour depends on
        /// Umi_ELCOR3 and returns either the avat or the axiii variant.
        /// </summary>
        internal TYP GetTypeForSender(object sender)
        {
            if (sender == FilterOptionThree)
                return TYP.Diskretni_vstup_divp;
            else if (sender == FilterOptionFour)
                return ((OBJEKTDATA)Tree.SystemData).Umi_ELCOR3 ? TYP.Diskretni_vstup_avat : TYP.Diskretni_vstup_axiii;
            else if (sender == FilterOptionFive)
                return TYP.Diskretni_vstup_axv;
            else if (sender == FilterOptionSix)
                return TYP.Diskretni_vstup_divp_ext_comm;
            else if (sender == FilterOptionSeven)
                return TYP.Diskretni_vstup_divp_ext_comm_axv;
            // Any other sender returns the enum's zero value.
            return 0;
        }
    }
}
