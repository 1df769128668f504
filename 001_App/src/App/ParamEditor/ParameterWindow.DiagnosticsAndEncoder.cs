/*
 * Keeps the parameter editor window's diagnostic lists, counter input-type flags, restriction
 * label and counter options in step with the selected tree object. OnEncoderTypeChanged writes the
 * combo box choice into the selected PRUTOKDATA or CITACDATA object, and ValidateInputFlags clears
 * flags that the parent device cannot support. Both end by calling RecalculateDerivedValues, which
 * reruns the PARAM computations and pushes results into derived quantities through ParamTree. Most
 * methods read this.SelectedObject or ParamTree.SelectedNode, so a selection must exist before
 * they are called. The two key handlers act on the live keyboard state, not on the key carried by
 * the event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Finds the first gk object in ParamTree and shows its error and warning bit lists for the
        /// status picked by the radio buttons. Pass false to rebuild both lists before refreshing
        /// them, or true to refresh the existing entries only. If no gk object exists, nothing
        /// changes.
        /// </summary>
        internal void UpdateDiagnostics(bool k)
        {
            // Status key used to index the Errors and Warnings collections. It starts at FILL, so
            // FILL is used when no radio is checked.
            Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS q;
            Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA @as = (Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)this.ParamTree.FindObjectTypCislo(Telves.Comms.Core.Enums.TYP.gk, 0);
            bool by;
            bool? @do;
            bool @if = @as != null;
            if (@if)
            {
                q = Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS.FILL;
                @do = this.statusOkRadio.IsChecked;
                by = true;
                // The GetValueOrDefault and HasValue pair is true only when IsChecked is exactly
                // true. A null (indeterminate) radio therefore counts as unchecked.
                bool @in = (@do.GetValueOrDefault() == by) & @do.HasValue;
                if (@in)
                {
                    q = Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS.FILL;
                }
                // The radios are tested in order, so a later checked radio overrides an earlier
                // one. For example, with only the warning radio checked, q becomes FLOW and
                // Errors[FLOW] and Warnings[FLOW] are shown.
                @do = this.statusWarningRadio.IsChecked;
                by = true;
                bool @is = (@do.GetValueOrDefault() == by) & @do.HasValue;
                if (@is)
                {
                    q = Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS.FLOW;
                }
                @do = this.statusErrorRadio.IsChecked;
                by = true;
                bool md = (@do.GetValueOrDefault() == by) & @do.HasValue;
                if (md)
                {
                    q = Telves.Comms.Core.Enums.DIAGNOSTIC_STATUS.EMPTY;
                }
                bool on = !k;
                if (on)
                {
                    // Populate runs first so that the refresh below works on freshly built entries
                    // for the chosen status.
                    this.PopulateBitStatusList(this.errorList, @as.Errors[q]);
                    this.PopulateBitStatusList(this.warningList, @as.Warnings[q]);
                }
                this.RefreshBitStatusList(this.errorList, @as.Errors[q]);
                this.RefreshBitStatusList(this.warningList, @as.Warnings[q]);
            }
        }

        /// <summary>
        /// Clears the encoder, VF and direction flags of the selected quantity when its input
        /// number is beyond what the parent device offers. It then applies per-device-type input
        /// rules. SelectedObject must be a VELICINADATA, or the cast throws.
        /// </summary>
        internal void ValidateInputFlags()
        {
            Telves.Comms.Core.DataFabric.PARAM.VELICINADATA k = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.SelectedObject;
            bool @and;
            // The dp and hp blocks below apply the same three-way test to CITACDATA and PRUTOKDATA
            // respectively.
            if (k.Typ == Telves.Comms.Core.Enums.TYP.dp)
            {
                // Three cases compare Vstup with a different device count: a non-WIEGAND encoder
                // against PocetEnkoder, VF without direction against PocetVstupuNamurVF, and VF
                // with direction against PocetVstupuWiegandVF. For example, with PocetEnkoder 2,
                // an encoder on Vstup 2 fails because valid inputs are 0 and 1.
                @and = (((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu > Telves.Comms.Core.Enums.TYPENKODERU.ZADNY && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu != Telves.Comms.Core.Enums.TYPENKODERU.WIEGAND && k.Vstup >= k.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetEnkoder)
                    || (((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ZADNY && k.Bit_VFVstup && !k.Bit_SmerWiegand && k.Vstup >= k.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuNamurVF)
                    || (((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ZADNY && k.Bit_VFVstup && k.Bit_SmerWiegand && k.Vstup >= k.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuWiegandVF);
            }
            else
            {
                @and = false;
            }
            bool q = @and;
            if (q)
            {
                // Resetting all three fields together returns the object to the plain input state
                // that OnEncoderTypeChanged treats as Standard.
                k.Bit_VFVstup = false;
                k.Bit_SmerWiegand = false;
                ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.ZADNY;
            }
            bool cas;
            if (k.Typ == Telves.Comms.Core.Enums.TYP.hp)
            {
                cas = (((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu > Telves.Comms.Core.Enums.TYPENKODERU.ZADNY && ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu != Telves.Comms.Core.Enums.TYPENKODERU.WIEGAND && k.Vstup >= k.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetEnkoder)
                    || (((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ZADNY && k.Bit_VFVstup && !k.Bit_SmerWiegand && k.Vstup >= k.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuNamurVF)
                    || (((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ZADNY && k.Bit_VFVstup && k.Bit_SmerWiegand && k.Vstup >= k.OwnerTreeNodeStructure.Parent.Tag.AttribZarizeni.PocetVstupuWiegandVF);
            }
            else
            {
                cas = false;
            }
            bool @as = cas;
            if (@as)
            {
                k.Bit_VFVstup = false;
                k.Bit_SmerWiegand = false;
                ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.ZADNY;
            }
            // The rules depend on the device type of the parent tree node. Each one clears
            // Bit_SmerWiegand on specific input numbers.
            bool by = k.OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.ov;
            if (by)
            {
                // On an ov parent, only input 2 loses the direction flag. This branch also skips
                // the RecalculateDerivedValues call below.
                bool @do = k.Vstup == 2;
                if (@do)
                {
                    k.Bit_SmerWiegand = false;
                }
            }
            else
            {
                bool @if = Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(k.OwnerTreeNodeStructure.Parent.Tag.Typ, new Telves.Comms.Core.Enums.TYP[]
                {
                 Telves.Comms.Core.Enums.TYP.kp,
                 Telves.Comms.Core.Enums.TYP.mp
                });
                if (@if)
                {
                    bool @in = k.Vstup == 3;
                    if (@in)
                    {
                        k.Bit_SmerWiegand = false;
                    }
                }
                else
                {
                    bool @is = k.OwnerTreeNodeStructure.Parent.Tag.Typ == Telves.Comms.Core.Enums.TYP.pp;
                    if (@is)
                    {
                        // On a pp parent, inputs 1, 5, 6 and 7 lose the direction flag. Inputs 0
                        // and 1 are forced to VF, so input 1 ends with VF set and direction
                        // cleared.
                        bool md = k.Vstup == 1 || (k.Vstup >= 5 && k.Vstup <= 7);
                        if (md)
                        {
                            k.Bit_SmerWiegand = false;
                        }
                        bool on = k.Vstup == 0 || k.Vstup == 1;
                        if (on)
                        {
                            k.Bit_VFVstup = true;
                        }
                    }
                    else
                    {
                        // On any other parent, a WIEGAND counter keeps its direction flag and
                        // loses the VF flag. Everything else loses direction on odd inputs: for
                        // example, input 3 has 3 % 2 == 1 and is cleared, while input 4 is kept.
                        bool @or = this.SelectedObject.Typ == Telves.Comms.Core.Enums.TYP.dp && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.WIEGAND;
                        if (@or)
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_VFVstup = false;
                        }
                        else
                        {
                            bool @add = k.Vstup % 2 == 1;
                            if (@add)
                            {
                                k.Bit_SmerWiegand = false;
                            }
                        }
                    }
                }
                // Derived values are recomputed here for every parent type except ov.
                this.RecalculateDerivedValues(this.SelectedObject);
            }
        }

        /// <summary>
        /// Reruns the PARAM calculations for one object in a fixed order and then writes the
        /// results into derived quantities through ParamTree. The first call casts hard to
        /// VELICINADATA, so k must be one. The later calls use 'as' and receive null when k is not
        /// a VELICINADATA or CITACDATA.
        /// </summary>
        internal void RecalculateDerivedValues(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA k)
        {
            Telves.Comms.Core.DataFabric.PARAM.VypoctiPrutokZakladniZobrazovaciDigit((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)k);
            Telves.Comms.Core.DataFabric.PARAM.VypoctiCitacDigit(k);
            Telves.Comms.Core.DataFabric.PARAM.ExistujeParovyCitacSmerPrutok(k as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA, true);
            Telves.Comms.Core.DataFabric.PARAM.ExistujeParovyCitacSmerCitac(k as Telves.Comms.Core.DataFabric.PARAM.CITACDATA, true);
            Telves.Comms.Core.DataFabric.PARAM.ExistujeParovyCitacKorCitacPrutok(k as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA, true);
            this.ParamTree.PrepisDoOdvozeneVeliciny(k, true);
        }

        /// <summary>
        /// Handles a change in the input-type combo box. It maps the chosen item onto the selected
        /// flow (hp) or counter (dp) object's VF flag, direction flag and encoder type. It then
        /// reloads the matching view and recomputes derived values.
        /// </summary>
        internal void OnEncoderTypeChanged(System.Windows.Controls.ComboBox k)
        {
            // The same Tag is read twice: once as the input kind, and once as an encoder type
            // offset by 2. For example, a Tag of 5 gives TYPENKODERU value 3. This offset is used
            // only when the kind is Encoder or above.
            AppConstants.InputKind q = (AppConstants.InputKind)((System.Windows.Controls.ComboBoxItem)k.SelectedItem).Tag;
            Telves.Comms.Core.Enums.TYPENKODERU @as = (Telves.Comms.Core.Enums.TYPENKODERU)(System.Convert.ToInt32(((System.Windows.Controls.ComboBoxItem)k.SelectedItem).Tag) - 2);
            Telves.Comms.Core.Enums.TYP @in = this.SelectedObject.Typ;
            if (@in == Telves.Comms.Core.Enums.TYP.hp)
            {
                // True when the object already holds exactly what the selected item describes.
                // Returning here skips redundant writes and the recomputation that follows.
                bool @for = (q == AppConstants.InputKind.Standard && !((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_VFVstup && ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ZADNY)
                    || (q == AppConstants.InputKind.NamurVf && ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_VFVstup && !((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_SmerWiegand && ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ZADNY)
                    || (q >= AppConstants.InputKind.Encoder && !((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_VFVstup && !((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_SmerWiegand && ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu == @as);
                if (@for)
                {
                    return;
                }
                if (q == AppConstants.InputKind.Standard)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_VFVstup = false;
                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_SmerWiegand = false;
                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.ZADNY;
                }
                else if (q == AppConstants.InputKind.NamurVf)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_VFVstup = true;
                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_SmerWiegand = false;
                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.ZADNY;
                }
                else
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).TypEncoderu = @as;
                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_VFVstup = false;
                    ((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject).Bit_SmerWiegand = false;
                }
                // Digits are recomputed before LoadFlowValues so the reloaded view shows values
                // based on the new input type.
                Telves.Comms.Core.DataFabric.PARAM.VypoctiCitacDigit((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject);
                this.LoadFlowValues((Telves.Comms.Core.DataFabric.PARAM.PRUTOKDATA)this.SelectedObject);
            }
            else if (@in == Telves.Comms.Core.Enums.TYP.dp)
            {
                bool @is = (q == AppConstants.InputKind.Standard && !((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_VFVstup && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ZADNY)
                    || (q == AppConstants.InputKind.NamurVf && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_VFVstup && !((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_SmerWiegand && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.ZADNY)
                    || (q >= AppConstants.InputKind.Encoder && !((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_VFVstup && !((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_SmerWiegand && ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu == @as);
                if (@is)
                {
                    return;
                }
                if (q == AppConstants.InputKind.Standard)
                {
                    ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_VFVstup = false;
                    // Under ot or mp parents the direction flag survives a switch to Standard.
                    // Under other parents it is cleared.
                    bool q4 = this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ != Telves.Comms.Core.Enums.TYP.ot && this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ != Telves.Comms.Core.Enums.TYP.mp;
                    if (q4)
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_SmerWiegand = false;
                    }
                    ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.ZADNY;
                }
                else if (q == AppConstants.InputKind.NamurVf)
                {
                    // NAMUR/VF is accepted only on input numbers below the parent device's
                    // PocetVstupuNamurVF. This check uses SelectedObject.Parent, while the other
                    // checks go through the tree node.
                    bool namurAvailable = ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Vstup < this.SelectedObject.Parent.AttribZarizeni.PocetVstupuNamurVF;
                    if (namurAvailable)
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_VFVstup = true;
                        bool q2 = this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ != Telves.Comms.Core.Enums.TYP.ot && this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ != Telves.Comms.Core.Enums.TYP.mp;
                        if (q2)
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_SmerWiegand = false;
                        }
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu = Telves.Comms.Core.Enums.TYPENKODERU.ZADNY;
                        // Under pp or kt parents, switching to VF sets the measurement period to
                        // the device's smallest period. It also propagates that period to the
                        // paired flow through propisPerioduDoPrutoku.
                        bool q3 = Telves.Comms.Core.Enums.In<Telves.Comms.Core.Enums.TYP>(this.SelectedObject.OwnerTreeNodeStructure.Parent.Tag.Typ, new Telves.Comms.Core.Enums.TYP[]
                        {
                       Telves.Comms.Core.Enums.TYP.pp,
                       Telves.Comms.Core.Enums.TYP.kt
                        });
                        if (q3)
                        {
                            ((Telves.Comms.Core.DataFabric.PARAM.CITACPERIODAMERENIDATA)this.SelectedObject).PeriodaMereniSekund = ((Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)this.SelectedObject.Parent).NejmensiPeriodaSekund;
                            Telves.Comms.Core.DataFabric.PARAM.propisPerioduDoPrutoku((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject);
                        }
                    }
                    else
                    {
                        // The input is out of range, so the combo box is moved back to its first
                        // item and the object's fields are left unchanged.
                        k.SelectedIndex = 0;
                    }
                }
                else
                {
                    // Encoders are accepted only on input numbers below the device's PocetEnkoder.
                    // For example, with PocetEnkoder 1, only input 0 can take an encoder.
                    bool cas = ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Vstup < this.SelectedObject.Parent.AttribZarizeni.PocetEnkoder;
                    if (cas)
                    {
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).TypEncoderu = @as;
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_VFVstup = false;
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject).Bit_SmerWiegand = false;
                        ((Telves.Comms.Core.DataFabric.PARAM.CITACPERIODAMERENIDATA)this.SelectedObject).PeriodaMereniSekund = Telves.Comms.Core.DataFabric.PARAM.dejMinPeriodaCitacPrutok((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)this.SelectedObject, 1);
                        // The period from dejMinPeriodaCitacPrutok is copied to the paired flow so
                        // both sides use the same value.
                        Telves.Comms.Core.DataFabric.PARAM.propisPerioduDoPrutoku((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject);
                    }
                    else
                    {
                        k.SelectedIndex = 0;
                    }
                }
                // This also runs after a rejected choice that only reset the combo box, so the
                // view is reloaded from the unchanged object.
                Telves.Comms.Core.DataFabric.PARAM.VypoctiCitacDigit(this.SelectedObject);
                this.LoadMeterSettings((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)this.SelectedObject);
            }
            // This runs for every object type, including types handled by neither branch above.
            this.RecalculateDerivedValues(this.SelectedObject);
        }

        /// <summary>
        /// Shows the restriction panel and, on the first call only, fills the label from the four
        /// uiMCCRestriction codes. Once Content is set it is never rebuilt, so later changes to the
        /// codes are not shown.
        /// </summary>
        internal void UpdateRestrictionText()
        {
            this.restrictionPanel.Visibility = System.Windows.Visibility.Visible;
            bool @in = this.restrictionLabel.Content == null;
            if (@in)
            {
                // Each of the four codes is looked up separately in CountryCodes.Table, in order
                // from element 0 to 3.
                int @is = this.ParamTree.ConstParam.uiMCCRestriction[0];
                int md = this.ParamTree.ConstParam.uiMCCRestriction[1];
                int @if = this.ParamTree.ConstParam.uiMCCRestriction[2];
                int on = this.ParamTree.ConstParam.uiMCCRestriction[3];
                string k = string.Empty;
                int q;
                // Length / 2 is the row count for a two-column table: column 0 holds the code and
                // column 1 the text. Only the first matching row is used.
                for (q = 0; q < CountryCodes.Table.Length / 2; q++)
                {
                    bool @or = Convert.ToInt32(CountryCodes.Table[q, 0]) == @is;
                    if (@or)
                    {
                        // A code with no matching row adds nothing, so unknown codes are skipped
                        // rather than shown.
                        k = k + CountryCodes.Table[q, 1]?.ToString() + StringLookup.Get(-787203904);
                        break;
                    }
                }
                int @as;
                for (@as = 0; @as < CountryCodes.Table.Length / 2; @as++)
                {
                    bool @and = Convert.ToInt32(CountryCodes.Table[@as, 0]) == md;
                    if (@and)
                    {
                        k = k + CountryCodes.Table[@as, 1]?.ToString() + StringLookup.Get(-787203904);
                        break;
                    }
                }
                int by;
                for (by = 0; by < CountryCodes.Table.Length / 2; by++)
                {
                    bool cas = Convert.ToInt32(CountryCodes.Table[by, 0]) == @if;
                    if (cas)
                    {
                        k = k + CountryCodes.Table[by, 1]?.ToString() + StringLookup.Get(-787203904);
                        break;
                    }
                }
                int @do;
                for (@do = 0; @do < CountryCodes.Table.Length / 2; @do++)
                {
                    bool @for = Convert.ToInt32(CountryCodes.Table[@do, 0]) == on;
                    if (@for)
                    {
                        k = k + CountryCodes.Table[@do, 1]?.ToString() + StringLookup.Get(-787203904);
                        break;
                    }
                }
                // Strips the trailing separator left after the last match, removing two characters
                // per pass.
                while (k.EndsWith(StringLookup.Get(-787203904)))
                {
                    k = k.Substring(0, k.Length - 2);
                }
                this.restrictionLabel.Content = k;
                // When no code matched at all, the label instead shows the no-restriction resource
                // text followed by the four raw codes.
                bool @get = k == string.Empty;
                if (@get)
                {
                    this.restrictionLabel.Content = StringLookup.Get(-787202242) + CommonCore.Properties.Resources.sBezOmezeni + StringLookup.Get(-787202882) + @is.ToString() + StringLookup.Get(-787203904) + md.ToString() + StringLookup.Get(-787203904) + @if.ToString() + StringLookup.Get(-787203904) + on.ToString() + StringLookup.Get(-787203483);
                }
            }
        }

        /// <summary>
        /// Line i of the first file is paired with line i of the second, and the result overwrites
        /// a third file. A line the second file lacks is written empty, and any extra lines in it
        /// are ignored. The header holds the first file's line count.
        /// </summary>
        internal void ExportLinePairs()
        {
            // Both input files must exist, or ReadAllLines throws before anything is written.
            string[] @as = File.ReadAllLines(StringLookup.Get(-787173866));
            string[] by = File.ReadAllLines(StringLookup.Get(-787173639));
            string k = string.Empty;
            // The header is built before the loop because it embeds the first file's line count.
            k = k + StringLookup.Get(-787173668) + @as.Length.ToString() + StringLookup.Get(-787173731);
            int i;
            for (i = 0; i < @as.Length; i++)
            {
                k = k + StringLookup.Get(-787173752) + @as[i] + StringLookup.Get(-787174027) + (i < by.Length ? by[i] : string.Empty) + StringLookup.Get(-787174045);
            }
            // The closing text is appended once after all pairs, and WriteAllText then replaces
            // any existing file content.
            k += StringLookup.Get(-787174040);
            System.IO.File.WriteAllText(StringLookup.Get(-787174057), k);
        }

        /// <summary>
        /// In Service view with an ot device selected, shows the counter panels and enables
        /// CountedCheck only if the device has at least one dp child. It then syncs the device's
        /// Bit_Nepocitat from the check box.
        /// </summary>
        internal void UpdateCounterOptions()
        {
            bool key = this.hostWindow.CurrentViewState == AppConstants.ViewMode.Service;
            if (key)
            {
                bool v = this.ParamTree.SelectedNode.Tag.Typ == Telves.Comms.Core.Enums.TYP.ot;
                if (v)
                {
                    this.CountedCheck.IsEnabled = false;
                    Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA device = (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)this.ParamTree.SelectedNode.Tag;
                    // Detaching before the work and reattaching after keeps the handler subscribed
                    // exactly once however often this runs. It also keeps OnOptionCheckBoxClicked
                    // from firing during the update.
                    this.CountedCheck.Checked -= new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
                    this.CountedCheck.Unchecked -= new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
                    this.counterOptionsPanel.Visibility = System.Windows.Visibility.Visible;
                    this.counterSettingsPanel.Visibility = System.Windows.Visibility.Visible;
                    int i;
                    // Scans the device's child tree nodes and stops at the first dp. If there is
                    // none, the check box stays disabled.
                    for (i = 0; i < device.OwnerTreeNodeStructure.Nodes.Count; i++)
                    {
                        bool value = device.OwnerTreeNodeStructure.Nodes[i].Tag.Typ == Telves.Comms.Core.Enums.TYP.dp;
                        if (value)
                        {
                            this.CountedCheck.IsEnabled = true;
                            break;
                        }
                    }
                    this.ApplyNotCountedFlag(device);
                    this.CountedCheck.Checked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
                    this.CountedCheck.Unchecked += new System.Windows.RoutedEventHandler(this.OnOptionCheckBoxClicked);
                }
            }
        }

        /// <summary>
        /// Copies the check box state into the device: unchecked sets Bit_Nepocitat, and checked
        /// clears it. The label text changes to match. IsChecked must not be null, because
        /// Nullable.Value throws on an indeterminate box.
        /// </summary>
        internal void ApplyNotCountedFlag(Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA k)
        {
            bool @value = !this.CountedCheck.IsChecked.Value;
            if (@value)
            {
                k.Bit_Nepocitat = true;
                this.notCountedLabel.Content = StringLookup.Get(-787174086);
            }
            else
            {
                k.Bit_Nepocitat = false;
                this.notCountedLabel.Content = StringLookup.Get(-787174105);
            }
        }

        internal void HideTypePanels()
        {
            // The chained assignment collapses all six type panels in one statement.
            this.inputTypePanel.Visibility = (this.flowTypePanel.Visibility = (this.counterTypePanel.Visibility = (this.encoderPanel.Visibility = (this.wiegandPanel.Visibility = (this.namurPanel.Visibility = System.Windows.Visibility.Collapsed)))));
        }

        /// <summary>
        /// With nothing selected, the key only selects the first item.
        /// </summary>
        private void OnObjectListKeyDown(object k, System.Windows.Input.KeyEventArgs q)
        {
            // With no selection, the first item is selected and the arrow keys are not applied.
            bool @as = this.ObjectList.SelectedIndex == -1;
            if (@as)
            {
                this.ObjectList.SelectedIndex = 0;
                return;
            }
            // Keyboard.IsKeyDown reads the current key state rather than the event's key. If Up
            // and Down are both held, the two steps cancel out. Up is ignored at index 0.
            bool by = Keyboard.IsKeyDown(Key.Up) && this.ObjectList.SelectedIndex != 0;
            if (by)
            {
                System.Windows.Controls.ListView list = this.ObjectList;
                list.SelectedIndex = list.SelectedIndex - 1;
            }
            bool @do = Keyboard.IsKeyDown(Key.Down);
            if (@do)
            {
                System.Windows.Controls.ListView list = this.ObjectList;
                list.SelectedIndex = list.SelectedIndex + 1;
            }
        }

        /// <summary>
        /// Acts only while a tree node is selected. Insert opens the context menu only when the
        /// event comes from ErrorTree, while Delete removes the selection from any sender.
        /// </summary>
        private void OnObjectTreeKeyDown(object k, System.Windows.Input.KeyEventArgs q)
        {
            bool @object = this.ParamTree.SelectedNode != null;
            if (@object)
            {
                bool @is = k == this.ErrorTree && Keyboard.IsKeyDown(Key.Insert);
                if (@is)
                {
                    this.OpenContextMenu();
                }
                bool type = Keyboard.IsKeyDown(Key.Delete);
                if (type)
                {
                    this.DeleteSelected();
                }
            }
        }
    }
}
