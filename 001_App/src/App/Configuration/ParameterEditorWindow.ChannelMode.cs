/*
 * Handles the channel and mode parts of the parameter editor window for the object selected in its
 * tree. OnChannelModeChanged writes a combo-box choice of low-frequency, high-frequency or encoder
 * input into flow (PRUTOK) or counter (CITAC) data, recomputes it and reloads the matching view.
 * RefreshModeOptions works the other way: it enables the combo items the parent device type allows
 * and selects the one that fits the counter's stored flags. Both that combo refresh and
 * UpdateCorrectionOptions detach their own event handlers while they set controls in code, then
 * attach them again at the end. The other members build a restriction summary label, write a file
 * from two line lists, collapse or show panels, and handle key presses in the object tree and the
 * channel list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.IO;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using CoreResources = CommonCore.Properties.Resources;


namespace App.Configuration
{
   public sealed partial class ParameterEditorWindow : Window
   {
      /// <summary>
      /// Reads the chosen item's Tag twice, once as a mode and once as an integer shifted down to
      /// an encoder type. For each object type it first returns early when the stored flags already
      /// describe the chosen mode, so reselecting the current choice changes nothing and
      /// recalculates nothing.
      /// </summary>
      internal void OnChannelModeChanged(ComboBox comboBox)
      {
         ViewModes.Mode mode = (ViewModes.Mode)((ComboBoxItem)comboBox.SelectedItem).Tag;
         // For example, a Tag of 3 gives encoder value 1 and a Tag of 5 gives 3. This value is
         // also computed for the two frequency items, but only the encoder guard and the default
         // branch use it.
         TYPENKODERU encoderType = (TYPENKODERU)(Convert.ToInt32(((ComboBoxItem)comboBox.SelectedItem).Tag) - 2);    //2; protoze v cboBoxVstup zacina index vstupu na 2

         if (this.SelectedObject.Typ == TYP.PRUTOK)
         {
            // The low-frequency check ignores Bit_SmerWiegand, so a flow object with that bit set
            // and no encoder still counts as already low-frequency and is left unchanged.
            if (
                   (mode == ViewModes.Mode.LowFrequency)
                       &&
                        (!((VELICINADATA)SelectedObject).Bit_VFVstup && ((PRUTOKDATA)SelectedObject).TypEncoderu == TYPENKODERU.NEENKODER_0)

                   )
               return;
            if (
                  (mode == ViewModes.Mode.HighFrequency)
                     &&
                    (((VELICINADATA)SelectedObject).Bit_VFVstup && !((VELICINADATA)SelectedObject).Bit_SmerWiegand && ((PRUTOKDATA)SelectedObject).TypEncoderu == TYPENKODERU.NEENKODER_0)

                )
               return;
            // Modes numbered 3 and above are treated as encoder choices. The object counts as
            // already in that mode only when both bits are clear and its encoder type equals the
            // one derived from the Tag.
            if (
                  ((int)mode >= 3)
                     &&
                    (!((VELICINADATA)SelectedObject).Bit_VFVstup && !((VELICINADATA)SelectedObject).Bit_SmerWiegand && ((PRUTOKDATA)SelectedObject).TypEncoderu == encoderType)

                )
               return;

            // Every branch sets all three fields, so nothing of the previous mode survives. Unlike
            // the counter branch below, flow objects get no check against the device's input
            // counts.
            switch (mode)
            {
               #region Mode.LowFrequency
               case ViewModes.Mode.LowFrequency:
                  {
                     ((VELICINADATA)SelectedObject).Bit_VFVstup = false;
                     ((VELICINADATA)SelectedObject).Bit_SmerWiegand = false;
                     ((PRUTOKDATA)SelectedObject).TypEncoderu = TYPENKODERU.NEENKODER_0;
                     break;
                  }
               #endregion
               #region Mode.HighFrequency
               case ViewModes.Mode.HighFrequency:
                  {
                     ((VELICINADATA)SelectedObject).Bit_VFVstup = true;
                     ((VELICINADATA)SelectedObject).Bit_SmerWiegand = false;
                     ((PRUTOKDATA)SelectedObject).TypEncoderu = TYPENKODERU.NEENKODER_0;
                     break;
                  }
               #endregion
               #region encoder
               // Any mode other than the two frequency ones lands here and stores the derived
               // encoder type.
               default:
                  {
                     ((PRUTOKDATA)SelectedObject).TypEncoderu = encoderType;
                     ((VELICINADATA)SelectedObject).Bit_VFVstup = false;
                     ((VELICINADATA)SelectedObject).Bit_SmerWiegand = false;
                     break;
                  }
               #endregion
            }

            // Both calls run after the switch, so they work on the flags just written.
            PARAM.VypoctiCitacDigit(SelectedObject);
            LoadFlowData((PRUTOKDATA)SelectedObject);
         }
         else if (this.SelectedObject.Typ == TYP.CITAC)
         {
            // The counter guards match the flow ones above, but read the counter's own
            // TypEncoderu.
            if (
                   (mode == ViewModes.Mode.LowFrequency)
                       &&
                        (!((VELICINADATA)SelectedObject).Bit_VFVstup && ((CITACDATA)SelectedObject).TypEncoderu == TYPENKODERU.NEENKODER_0)

                   )
               return;
            if (
                  (mode == ViewModes.Mode.HighFrequency)
                     &&
                    (((VELICINADATA)SelectedObject).Bit_VFVstup && !((VELICINADATA)SelectedObject).Bit_SmerWiegand && ((CITACDATA)SelectedObject).TypEncoderu == TYPENKODERU.NEENKODER_0)

                )
               return;
            if (
                  ((int)mode >= 3)
                     &&
                    (!((VELICINADATA)SelectedObject).Bit_VFVstup && !((VELICINADATA)SelectedObject).Bit_SmerWiegand && ((CITACDATA)SelectedObject).TypEncoderu == encoderType)

                )
               return;

            switch (mode)
            {
               #region Mode.LowFrequency
               case ViewModes.Mode.LowFrequency:
                  {
                     ((VELICINADATA)SelectedObject).Bit_VFVstup = false;
                     // Under a parent of type ZARIZENI_ZS_ETHERNET or ZARIZENI_SMEP,
                     // Bit_SmerWiegand keeps its previous value; every other parent type clears
                     // it.
                     if (this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI_ZS_ETHERNET && this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI_SMEP)
                        ((VELICINADATA)SelectedObject).Bit_SmerWiegand = false;
                     ((CITACDATA)SelectedObject).TypEncoderu = TYPENKODERU.NEENKODER_0;
                     break;
                  }
               #endregion
               #region Mode.HighFrequency
               case ViewModes.Mode.HighFrequency:
                  {
                     // High frequency is accepted only for inputs numbered below the device's
                     // PocetVstupuNamurVF. With a limit of 2, inputs 0 and 1 pass and input 2 does
                     // not. When the input is out of range, the combo is set back to its first
                     // item and the data stays untouched, though the recalculation and reload
                     // after the switch still run.
                     if (((VELICINADATA)SelectedObject).Vstup < SelectedObject.Parent.AttribZarizeni.PocetVstupuNamurVF)
                     {
                        ((VELICINADATA)SelectedObject).Bit_VFVstup = true;
                        if (this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI_ZS_ETHERNET && this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.ZARIZENI_SMEP)
                           ((VELICINADATA)SelectedObject).Bit_SmerWiegand = false;
                        ((CITACDATA)SelectedObject).TypEncoderu = TYPENKODERU.NEENKODER_0;
                        // The type check reads the tree node's parent, while the period comes from
                        // SelectedObject.Parent cast to ZARIZENIDATA, so that parent must be a
                        // device for this path. The counter takes the device's smallest period,
                        // and propisPerioduDoPrutoku then passes it on.
                        if (this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ.In(TYP.ZARIZENI_ZS, TYP.ZARIZENI_SM))
                        {
                           ((CITACDATA)SelectedObject).PeriodaMereniSekund = ((ZARIZENIDATA)SelectedObject.Parent).NejmensiPeriodaSekund;
                           PARAM.propisPerioduDoPrutoku((CITACDATA)SelectedObject);
                        }
                     }
                     else
                        comboBox.SelectedIndex = 0;
                     break;
                  }
               #endregion
               #region encoder
               default:
                  {
                     // Encoder mode follows the same pattern with PocetEnkoder as the limit. It
                     // also sets the measurement period from dejMinPeriodaCitacPrutok and passes
                     // it on, which the low-frequency case does not do.
                     if (((VELICINADATA)SelectedObject).Vstup < SelectedObject.Parent.AttribZarizeni.PocetEnkoder)
                     {
                        ((CITACDATA)SelectedObject).TypEncoderu = encoderType;
                        ((VELICINADATA)SelectedObject).Bit_VFVstup = false;
                        ((VELICINADATA)SelectedObject).Bit_SmerWiegand = false;
                        ((CITACDATA)SelectedObject).PeriodaMereniSekund = PARAM.dejMinPeriodaCitacPrutok((VELICINADATA)SelectedObject, 1);
                        PARAM.propisPerioduDoPrutoku((CITACDATA)SelectedObject);
                     }
                     else
                        comboBox.SelectedIndex = 0;
                     break;
                  }
               #endregion
            }

            PARAM.VypoctiCitacDigit(SelectedObject);
            LoadMeter((CITACDATA)SelectedObject);
         }

         // Runs for every object type, including ones handled by neither branch, and also after an
         // out-of-range choice has reset the combo.
         RecalculateDerivedValues(SelectedObject);

      }

      #region CollapseUnusedPanels()
      /// <summary>
      /// Hides six fixed panels; nothing in this method makes them visible again.
      /// </summary>
      internal void CollapseUnusedPanels()
      {
         Panel488.Visibility = Visibility.Collapsed;
         Panel490.Visibility = Visibility.Collapsed;
         Panel531.Visibility = Visibility.Collapsed;
         Panel533.Visibility = Visibility.Collapsed;
         Panel535.Visibility = Visibility.Collapsed;
         Panel537.Visibility = Visibility.Collapsed;
      }
      #endregion

      #region ShowRestrictionSummary()
      /// <summary>
      /// The label text is built only while FieldLabel605.Content is null, so the first call fixes
      /// it and later calls only make the panel visible.
      /// </summary>
      internal void ShowRestrictionSummary()
      {
         WrapPanel604.Visibility = Visibility.Visible;

         if (this.FieldLabel605.Content == null)
         {

            // The four restriction codes come from the first four slots of uiMCCRestriction, so
            // that array must hold at least four entries.
            Int32 uiRestrictMin = this.Tree.ConstParam.uiMCCRestriction[0];
            Int32 uiRestrictMax = this.Tree.ConstParam.uiMCCRestriction[1];
            Int32 uiRestrictMinHw = this.Tree.ConstParam.uiMCCRestriction[2];
            Int32 uiRestrictMaxHw = this.Tree.ConstParam.uiMCCRestriction[3];

            string summary = String.Empty;

            // CodeTable.Entries is a two-column table, so Length / 2 is its row count. Each loop
            // stops at the first row whose code column equals the value and appends that row's
            // text plus a separator; a value with no row adds nothing. For example, if codes 5 and
            // 9 are found and 7 and 11 are not, the summary holds the texts for 5 and 9, each
            // followed by the separator.
            for (Int32 nn = 0; nn < CodeTable.Entries.Length / 2; nn++)
            {
               if (Convert.ToInt32(CodeTable.Entries[nn, 0]) == uiRestrictMin)
               {
                  summary += CodeTable.Entries[nn, 1] + ResourceStrings.jj(-103266925);
                  break;
               }
            }
            for (Int32 nn = 0; nn < CodeTable.Entries.Length / 2; nn++)
            {
               if (Convert.ToInt32(CodeTable.Entries[nn, 0]) == uiRestrictMax)
               {
                  summary += CodeTable.Entries[nn, 1] + ResourceStrings.jj(-103266925);
                  break;
               }
            }
            for (Int32 nn = 0; nn < CodeTable.Entries.Length / 2; nn++)
            {
               if (Convert.ToInt32(CodeTable.Entries[nn, 0]) == uiRestrictMinHw)
               {
                  summary += CodeTable.Entries[nn, 1] + ResourceStrings.jj(-103266925);
                  break;
               }
            }
            for (Int32 nn = 0; nn < CodeTable.Entries.Length / 2; nn++)
            {
               if (Convert.ToInt32(CodeTable.Entries[nn, 0]) == uiRestrictMaxHw)
               {
                  summary += CodeTable.Entries[nn, 1] + ResourceStrings.jj(-103266925);
                  break;
               }
            }

            // While the text still ends with the separator, each pass cuts two characters from the
            // end, removing the trailing separator left by the loops.
            while (summary.EndsWith(ResourceStrings.jj(-103266925)))
               summary = summary.Substring(0, summary.Length - 2);

            this.FieldLabel605.Content = summary;


            // When none of the four codes matched, the label instead shows the sBezOmezeni text
            // followed by the four raw numbers, joined by the same separator.
            if (summary == String.Empty)
            {
               this.FieldLabel605.Content = ResourceStrings.jj(-103267612) + CoreResources.sBezOmezeni + ResourceStrings.jj(-103267996) + uiRestrictMin + ResourceStrings.jj(-103266925) + uiRestrictMax + ResourceStrings.jj(-103266925) + uiRestrictMinHw + ResourceStrings.jj(-103266925) + uiRestrictMaxHw + ResourceStrings.jj(-103266764);
            }


         }
      }
      #endregion

      #region ExportLinesToFile()
      /// <summary>
      /// Reads two line files and builds a header holding the first file's line count, one entry
      /// per line of that file, and a footer. It then overwrites the output file with the result.
      /// </summary>
      internal void ExportLinesToFile()
      {
         String content;
         // Lines are paired by index; a line the second file lacks is written empty. A missing
         // file throws FileNotFoundException.
         String[] names = File.ReadAllLines(ResourceStrings.jj(-103228346));
         String[] values = File.ReadAllLines(ResourceStrings.jj(-103227971));

         content = String.Empty;
         // Only the first file's count is used, so lines beyond it in the second file are never
         // written.
         content += ResourceStrings.jj(-103228016) + names.Length.ToString() + ResourceStrings.jj(-103227951);
         for (Int32 id = 0; id < names.Length; id++)
         {
            content += ResourceStrings.jj(-103228116) + names[id] + ResourceStrings.jj(-103228103) + (id < values.Length ? values[id] : String.Empty) + ResourceStrings.jj(-103228109);
         }
         content += ResourceStrings.jj(-103228148);
         File.WriteAllText(ResourceStrings.jj(-103228153), content);
      }
      #endregion

      #region UpdateCorrectionOptions()
      internal void UpdateCorrectionOptions()
      {
         // Acts only at the Service access level with a ZARIZENI_ZS_ETHERNET device selected;
         // otherwise nothing changes.
         if (hostWindow.CurrentAccess == ViewModes.AccessLevel.Service)
            if (Tree.SelectedNode.Tag.Typ == TYP.ZARIZENI_ZS_ETHERNET)
            {
               // The checkbox starts disabled and is enabled only if at least one child node of
               // the device is a counter (CITAC). A device with no children leaves it disabled.
               NotCountedCheckBox.IsEnabled = false;
               ZARIZENIDATA device = (ZARIZENIDATA)Tree.SelectedNode.Tag;
               // Both handlers are detached before the state is set in code and reattached at the
               // end, so this update does not itself invoke OnCheckBoxChecked.
               NotCountedCheckBox.Checked -= new RoutedEventHandler(OnCheckBoxChecked);
               NotCountedCheckBox.Unchecked -= new RoutedEventHandler(OnCheckBoxChecked);
               Panel931.Visibility = Visibility.Visible;
               Panel932.Visibility = Visibility.Visible;

               for (int name = 0; name < device.OwnerTreeNodeStructure.Nodes.Count; name++)
                  if (device.OwnerTreeNodeStructure.Nodes[name].Tag.Typ == TYP.CITAC)
                  {
                     NotCountedCheckBox.IsEnabled = true;
                     break;
                  }

               // Writes the device flag from the current checkbox state, even when the checkbox
               // has just been disabled.
               ApplyNotComputedFlag(device);
               NotCountedCheckBox.Checked += (OnCheckBoxChecked);
               NotCountedCheckBox.Unchecked += (OnCheckBoxChecked);
            }
      }
      #endregion

      #region ApplyNotComputedFlag()
      /// <summary>
      /// The flag is the inverse of the checkbox: unchecked sets Bit_Nepocitat, checked clears it,
      /// and the label text switches with it. IsChecked.Value throws InvalidOperationException when
      /// the checkbox is in the indeterminate null state.
      /// </summary>
      internal void ApplyNotComputedFlag(ZARIZENIDATA device)
      {
         if (!NotCountedCheckBox.IsChecked.Value)
         {
            device.Bit_Nepocitat = true;
            FieldLabel934.Content = ResourceStrings.jj(-103228038);
         }
         else
         {
            device.Bit_Nepocitat = false;
            FieldLabel934.Content = ResourceStrings.jj(-103228041);
         }

      }
      #endregion

      #region OnTreeKeyDown()
      /// <summary>
      /// Checks the live keyboard state rather than e.Key, and acts only when the tree has a
      /// selected node. Insert opens the context menu only when the event comes from ObjectTree,
      /// while Delete removes the selected object for any sender wired to this handler.
      /// </summary>
      private void OnTreeKeyDown(Object sender, KeyEventArgs e)
      {
         if (this.Tree.SelectedNode != null)
         {
            if (sender == ObjectTree)
            {
               if (Keyboard.IsKeyDown(Key.Insert))
               {
                  OpenContextMenu();
               }
            }


            if (Keyboard.IsKeyDown(Key.Delete))
            {
               DeleteSelectedObject();
            }
         }
      }
      #endregion

      #region OnChannelListKeyDown()
      private void OnChannelListKeyDown(Object sender, KeyEventArgs e)
      {
         // With no selection, the key only selects the first row, so a first Down lands on
         // row 0.
         if (DetailList.SelectedIndex == -1)
         {
            DetailList.SelectedIndex = 0;
            return;
         }
         // Up moves one row back and stops at row 0, so index 3 becomes 2. Down adds one. If both
         // keys are held, the two steps cancel out.
         if (Keyboard.IsKeyDown(Key.Up) && DetailList.SelectedIndex != 0)
         {
            int cbn = DetailList.SelectedIndex;

            DetailList.SelectedIndex = cbn - 1;
         }




         if (Keyboard.IsKeyDown(Key.Down))
         {
            int cbn = DetailList.SelectedIndex;

            DetailList.SelectedIndex = (cbn + 1);

         }
      }
      #endregion

      #region RefreshModeOptions(CITACDATA counter)

      /// <summary>
      /// Rebuilds the mode combo for a counter from its parent device type. All items start
      /// disabled and the five input panels start enabled. The device-type blocks below are
      /// separate ifs, not else-ifs, so a later matching block can change what an earlier one
      /// selected or enabled. Item 2 is chosen for ENKODER_1, item 1 for Bit_VFVstup, item 3 for
      /// the two VSTUP_EN encoder types, and item 0 otherwise.
      /// </summary>
      internal void RefreshModeOptions(CITACDATA counter)
      {
         // SelectionChanged is detached while the items and selection are set in code, so this
         // refresh does not raise OnSelectionChanged; it is reattached at the end.
         ChoiceBox235.SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
         TYP deviceType = ((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag.Typ;

         for (int n = 0; n < ChoiceBox235.Items.Count; n++)
            ((ComboBoxItem)ChoiceBox235.Items[n]).IsEnabled = false;

         IntegerPanel.IsEnabled = true;
         Panel220.IsEnabled = true;
         ImpulsePanel.IsEnabled = true;
         Panel240.IsEnabled = true;
         Panel242.IsEnabled = true;
         // ZARIZENI_SM allows items 1 and 2 and disables four panels; IntegerPanel stays enabled
         // unless the counter is ENKODER_1.
         if (deviceType == TYP.ZARIZENI_SM)
         {
            ((ComboBoxItem)ChoiceBox235.Items[1]).IsEnabled = true;
            ((ComboBoxItem)ChoiceBox235.Items[2]).IsEnabled = true;
            Panel220.IsEnabled = false;
            ImpulsePanel.IsEnabled = false;
            Panel240.IsEnabled = false;
            Panel242.IsEnabled = false;

            if (counter.TypEncoderu == TYPENKODERU.ENKODER_1)
            {
               ChoiceBox235.SelectedIndex = 2;
               IntegerPanel.IsEnabled = false;
            }
            else
               if (((VELICINADATA)counter).Bit_VFVstup)
               {
                  ChoiceBox235.SelectedIndex = 1;
               }
               else
                  ChoiceBox235.SelectedIndex = 0;
         }
         // ZARIZENI_SMP offers only the encoder item and disables all five panels, including
         // IntegerPanel, whatever the stored mode.
         if (deviceType == TYP.ZARIZENI_SMP)
         {
            ((ComboBoxItem)ChoiceBox235.Items[2]).IsEnabled = true;
            Panel220.IsEnabled = false;
            ImpulsePanel.IsEnabled = false;
            IntegerPanel.IsEnabled = false;
            Panel240.IsEnabled = false;
            Panel242.IsEnabled = false;
            if (counter.TypEncoderu == TYPENKODERU.ENKODER_1)
            {

               ChoiceBox235.SelectedIndex = 2;

            }
            else
               if (((VELICINADATA)counter).Bit_VFVstup)
               {
                  ChoiceBox235.SelectedIndex = 1;
               }
               else
                  ChoiceBox235.SelectedIndex = 0;
         }
         // ZARIZENI_EVSP and ZARIZENI_ZSNAMUR add item 3 and select it only for the two VSTUP_EN
         // encoder types; otherwise this block leaves the selection as it was.
         if ((deviceType == TYP.ZARIZENI_EVSP) || (deviceType == TYP.ZARIZENI_ZSNAMUR))
         {
            ((ComboBoxItem)ChoiceBox235.Items[3]).IsEnabled = true;
            if (counter.TypEncoderu == TYPENKODERU.VSTUP_EN__OVERENI || counter.TypEncoderu == TYPENKODERU.VSTUP_EN__SPECIAL)
            {
               ChoiceBox235.SelectedIndex = 3;
            }
         }
         // For E3-type hardware, item 0 is enabled and selected first. Under an AT134 system, item
         // 1 is added and chosen when Bit_VFVstup is set, and if JeKorekcniCitac1 is also true,
         // item 0 is then disabled.
         if (CommonCore.CommonParam.
            jeZarizeniTypHW_E3(((OBJEKTDATA)counter).OwnerTreeNodeStructure.Parent.Tag)
            )
         {
            ((ComboBoxItem)ChoiceBox235.Items[0]).IsEnabled = true;
            ChoiceBox235.SelectedIndex = 0;
            if (((OBJEKTDATA)this.Tree.SystemData).Typ == TYP.AT134
               )
            {
               ((ComboBoxItem)ChoiceBox235.Items[1]).IsEnabled = true;
               if (((VELICINADATA)counter).Bit_VFVstup)
               {
                  ChoiceBox235.SelectedIndex = 1;
                  if (this.Tree.JeKorekcniCitac1)
                  {
                     ((ComboBoxItem)ChoiceBox235.Items[0]).IsEnabled = false;
                  }
               }
               else
                  ChoiceBox235.SelectedIndex = 0;
            }
         }
         if (deviceType == TYP.ZARIZENI_ZS)
         {
            // Only counters on inputs 0 and 1 may choose high frequency or encoder, and an encoder
            // counter there also disables all five panels. Counters on other inputs are forced to
            // item 0.
            if (((OBJEKTDATA)counter).Typ == TYP.CITAC && (((VELICINADATA)counter).Vstup == 0 || ((VELICINADATA)counter).Vstup == 1))
            {
               ((ComboBoxItem)ChoiceBox235.Items[1]).IsEnabled = true;
               ((ComboBoxItem)ChoiceBox235.Items[2]).IsEnabled = true;
               if (counter.TypEncoderu == TYPENKODERU.ENKODER_1)
               {
                  ChoiceBox235.SelectedIndex = 2;
                  Panel220.IsEnabled = false;
                  ImpulsePanel.IsEnabled = false;
                  IntegerPanel.IsEnabled = false;
                  Panel240.IsEnabled = false;
                  Panel242.IsEnabled = false;
               }
               else
                  if (((VELICINADATA)counter).Bit_VFVstup)
                  {
                     ChoiceBox235.SelectedIndex = 1;
                  }
                  else
                     ChoiceBox235.SelectedIndex = 0;
            }
            else
            {
               ((ComboBoxItem)ChoiceBox235.Items[0]).IsEnabled = true;
               ChoiceBox235.SelectedIndex = 0;
            }
         }
         // ZARIZENI_ZS_ETHERNET offers items 0 and 1 only, chosen by Bit_VFVstup.
         if (deviceType == TYP.ZARIZENI_ZS_ETHERNET)
         {
            ((ComboBoxItem)ChoiceBox235.Items[0]).IsEnabled = true;
            ((ComboBoxItem)ChoiceBox235.Items[1]).IsEnabled = true;
            if (((VELICINADATA)counter).Bit_VFVstup)
            {
               ChoiceBox235.SelectedIndex = 1;
            }
            else
               ChoiceBox235.SelectedIndex = 0;
         }
         // A counter with both ENKODER_1 and Bit_VFVstup set matches no single item, so the
         // selection is cleared to -1 whatever the blocks above chose.
         if (counter.TypEncoderu == TYPENKODERU.ENKODER_1 && ((VELICINADATA)counter).Bit_VFVstup)
         {
            ChoiceBox235.SelectedIndex = -1;
         }

         UpdateFieldVisibility(counter);

         // Item 0 is labelled sNeaktivni for ZARIZENI_ZS, ZARIZENI_SMP and ZARIZENI_SM, and sNF
         // for every other type. A ZS counter on an input other than 0 or 1 gets sNF and a
         // disabled item 0, even though the block above selected that item.
         if (deviceType == TYP.ZARIZENI_ZS || deviceType == TYP.ZARIZENI_SMP || deviceType == TYP.ZARIZENI_SM)
         {
            ((ComboBoxItem)ChoiceBox235.Items[0]).IsEnabled = true;
            ((ComboBoxItem)ChoiceBox235.Items[0]).Content = CoreResources.sNeaktivni;
            if (deviceType == TYP.ZARIZENI_ZS)
            {
               if (((OBJEKTDATA)counter).Typ == TYP.CITAC && !(((VELICINADATA)counter).Vstup == 0 || ((VELICINADATA)counter).Vstup == 1))
               {
                  ((ComboBoxItem)ChoiceBox235.Items[0]).IsEnabled = false;
                  ((ComboBoxItem)ChoiceBox235.Items[0]).Content = CoreResources.sNF;
               }
            }
         }
         else
         {
            ((ComboBoxItem)ChoiceBox235.Items[0]).Content = CoreResources.sNF;
         }

         // Panel250 is shown only when the counter has Bit_VFVstup set and the OEM setting is _4.
         if (((VELICINADATA)counter).Bit_VFVstup && this.Tree.ConstParam.oem == OEM_Version._4)
         {
            Panel250.Visibility = Visibility.Visible;
         }
         else
         {
            Panel250.Visibility = Visibility.Collapsed;
         }

         ChoiceBox235.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
      }
      #endregion
   }
}
