/*
 * Keeps the input-mode fields of the edited measurement object consistent with what its parent
 * device supports, and supplies a few small helpers for the editor window. The input mode is held
 * in three places: bit 32 and bit 64 of BitControl, and TypEncoderu. OnInputModeChanged turns a
 * combo box choice into those fields, limited by the device's capacities, then reloads the
 * matching editor panel. ApplyInputRules removes settings the device cannot take for the current
 * Vstup. Both methods end in RefreshDerivedState, which recomputes dependent values across the
 * tree.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Common;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace DeviceConfig
{
	public sealed partial class ParameterEditorWindow : Window
	{
		/// <summary>
		/// Does nothing while ModeComboBox has no selection. CurrentData is cast to OBJEKTDATA,
		/// VELICINADATA, CITACDATA or PRUTOKDATA according to its Typ, so it must really be that
		/// class.
		/// </summary>
		internal void ApplyInputRules()
		{
			if (this.ModeComboBox.SelectedItem == null)
			{
				return;
			}
			// For a TYP._53 object, resets to plain mode (both bits cleared, encoder 0) when Vstup
			// is past the parent device's limit for its current mode. Encoder modes are limited by
			// PocetEnkoder, bit 32 alone by PocetVstupuNamurVF, and bits 32+64 by
			// PocetVstupuWiegandVF. Example: PocetEnkoder 2, Vstup 2, TypEncoderu 1 gives 2 >= 2,
			// so the mode is reset.
			if (((OBJEKTDATA)this.CurrentData).Typ == TYP._53 && ((((CITACDATA)this.CurrentData).TypEncoderu > 0 && ((VELICINADATA)this.CurrentData).Vstup >= PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetEnkoder) || (((CITACDATA)this.CurrentData).TypEncoderu == 0 && (((VELICINADATA)this.CurrentData).BitControl & 32) == 32 && (((VELICINADATA)this.CurrentData).BitControl & 64) != 64 && ((VELICINADATA)this.CurrentData).Vstup >= PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetVstupuNamurVF) || (((CITACDATA)this.CurrentData).TypEncoderu == 0 && (((VELICINADATA)this.CurrentData).BitControl & 32) == 32 && (((VELICINADATA)this.CurrentData).BitControl & 64) == 64 && ((VELICINADATA)this.CurrentData).Vstup >= PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetVstupuWiegandVF)))
			{
				VELICINADATA velicinadata = (VELICINADATA)this.CurrentData;
				// 223 is 255 without 32, and 191 is 255 without 64, so these two masks clear the
				// bit-32 and bit-64 flags.
				velicinadata.BitControl &= 223;
				VELICINADATA velicinadata2 = (VELICINADATA)this.CurrentData;
				velicinadata2.BitControl &= 191;
				((CITACDATA)this.CurrentData).TypEncoderu = 0;
			}
			// Same limit check and reset as above, for TYP._34 flow objects whose encoder field is
			// on PRUTOKDATA.
			if (((OBJEKTDATA)this.CurrentData).Typ == TYP._34 && ((((PRUTOKDATA)this.CurrentData).TypEncoderu > 0 && ((VELICINADATA)this.CurrentData).Vstup >= PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetEnkoder) || (((PRUTOKDATA)this.CurrentData).TypEncoderu == 0 && (((VELICINADATA)this.CurrentData).BitControl & 32) == 32 && (((VELICINADATA)this.CurrentData).BitControl & 64) != 64 && ((VELICINADATA)this.CurrentData).Vstup >= PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetVstupuNamurVF) || (((PRUTOKDATA)this.CurrentData).TypEncoderu == 0 && (((VELICINADATA)this.CurrentData).BitControl & 32) == 32 && (((VELICINADATA)this.CurrentData).BitControl & 64) == 64 && ((VELICINADATA)this.CurrentData).Vstup >= PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetVstupuWiegandVF)))
			{
				VELICINADATA velicinadata3 = (VELICINADATA)this.CurrentData;
				velicinadata3.BitControl &= 223;
				VELICINADATA velicinadata4 = (VELICINADATA)this.CurrentData;
				velicinadata4.BitControl &= 191;
				((PRUTOKDATA)this.CurrentData).TypEncoderu = 0;
			}
			// These checks on the parent device run for every Typ of CurrentData, not only _53 and
			// _34. They clear bit 64 on inputs that cannot carry it.
			if (((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP._129)
			{
				if (((VELICINADATA)this.CurrentData).Vstup == 2)
				{
					VELICINADATA velicinadata5 = (VELICINADATA)this.CurrentData;
					velicinadata5.BitControl &= 191;
				}
			}
			else if (((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP._132 || ((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP._135)
			{
				if (((VELICINADATA)this.CurrentData).Vstup == 3)
				{
					VELICINADATA velicinadata6 = (VELICINADATA)this.CurrentData;
					velicinadata6.BitControl &= 191;
				}
			}
			else if (((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP._140)
			{
				// For parent TYP._140, inputs 1 and 5 to 7 lose bit 64. Inputs 0 and 1 get bit 32
				// forced on, so input 1 always ends with 32 set and 64 cleared.
				if (((VELICINADATA)this.CurrentData).Vstup == 1 || (((VELICINADATA)this.CurrentData).Vstup >= 5 && ((VELICINADATA)this.CurrentData).Vstup <= 7))
				{
					VELICINADATA velicinadata7 = (VELICINADATA)this.CurrentData;
					velicinadata7.BitControl &= 191;
				}
				if (((VELICINADATA)this.CurrentData).Vstup == 0 || ((VELICINADATA)this.CurrentData).Vstup == 1)
				{
					VELICINADATA velicinadata8 = (VELICINADATA)this.CurrentData;
					velicinadata8.BitControl |= 32;
				}
			}
			else if (((VELICINADATA)this.CurrentData).Vstup % 2 == 1)
			{
				VELICINADATA velicinadata9 = (VELICINADATA)this.CurrentData;
				velicinadata9.BitControl &= 191;
			}
			// Must run after the bits above are final, because the recomputation reads them.
			this.RefreshDerivedState();
		}
		/// <summary>
		/// Runs the PARAM recomputations for the edited node in a fixed order. VypoctiCitacDigit
		/// runs on the data first, then the three ExistujeParovyCitac checks on its tree node, and
		/// last PrepisDoOdvozeneVeliciny over the whole DeviceTree.
		/// </summary>
		internal void RefreshDerivedState()
		{
			PARAM.VypoctiCitacDigit(this.CurrentData);
			PARAM.ExistujeParovyCitacSmerPrutok(((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure, true);
			PARAM.ExistujeParovyCitacSmerCitac(((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure, true);
			PARAM.ExistujeParovyCitacKorCitacPrutok(((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure, true);
			PARAM.PrepisDoOdvozeneVeliciny(this.DeviceTree, ((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure, true);
		}
		/// <summary>
		/// k's selected item must be a ComboBoxItem whose Tag is an InputMode. _0 means plain, _1
		/// means bit 32 without bit 64, and _2 or above means encoder number Tag minus _2. Only
		/// TYP._34 and TYP._53 objects are changed.
		/// </summary>
		internal void OnInputModeChanged(ComboBox k)
		{
			TYP typ = ((OBJEKTDATA)this.CurrentData).Typ;
			if (typ == TYP._34)
			{
				// Returns early, skipping the panel reload and RefreshDerivedState, when the
				// choice already matches the data. The _0 test ignores bit 64. _2 is never matched
				// here, because the encoder test starts at _3.
				if ((InputMode)((ComboBoxItem)k.SelectedItem).Tag == InputMode._0 && (((VELICINADATA)((PRUTOKDATA)this.CurrentData)).BitControl & 32) != 32 && ((PRUTOKDATA)this.CurrentData).TypEncoderu == (byte)0 || (InputMode)((ComboBoxItem)k.SelectedItem).Tag == InputMode._1 && (((VELICINADATA)((PRUTOKDATA)this.CurrentData)).BitControl & 32) == 32 && (((VELICINADATA)((PRUTOKDATA)this.CurrentData)).BitControl & 64) != 64 && ((PRUTOKDATA)this.CurrentData).TypEncoderu == (byte)0 || (InputMode)((ComboBoxItem)k.SelectedItem).Tag >= InputMode._3 && (((VELICINADATA)((PRUTOKDATA)this.CurrentData)).BitControl & 32) != 32 && (((VELICINADATA)((PRUTOKDATA)this.CurrentData)).BitControl & 64) != 64 && ((PRUTOKDATA)this.CurrentData).TypEncoderu == (byte)((InputMode)((ComboBoxItem)k.SelectedItem).Tag - InputMode._2))
				{
					return;
				}
				switch ((InputMode)((ComboBoxItem)k.SelectedItem).Tag)
				{
				case InputMode._0:
				{
					VELICINADATA velicinadata5 = (VELICINADATA)((PRUTOKDATA)this.CurrentData);
					velicinadata5.BitControl &= 223;
					VELICINADATA velicinadata6 = (VELICINADATA)((PRUTOKDATA)this.CurrentData);
					velicinadata6.BitControl &= 191;
					((PRUTOKDATA)this.CurrentData).TypEncoderu = 0;
					break;
				}
				case InputMode._1:
				{
					VELICINADATA velicinadata7 = (VELICINADATA)((PRUTOKDATA)this.CurrentData);
					velicinadata7.BitControl |= 32;
					VELICINADATA velicinadata8 = (VELICINADATA)((PRUTOKDATA)this.CurrentData);
					velicinadata8.BitControl &= 191;
					((PRUTOKDATA)this.CurrentData).TypEncoderu = 0;
					break;
				}
				// Example: Tag _4 stores TypEncoderu 2. Tag _2 stores 0 and clears both bits,
				// ending the same as _0.
				default:
					((PRUTOKDATA)this.CurrentData).TypEncoderu = (byte)((InputMode)((ComboBoxItem)k.SelectedItem).Tag - InputMode._2);
					{
						VELICINADATA velicinadata9 = (VELICINADATA)((PRUTOKDATA)this.CurrentData);
						velicinadata9.BitControl &= 223;
						VELICINADATA velicinadata10 = (VELICINADATA)((PRUTOKDATA)this.CurrentData);
						velicinadata10.BitControl &= 191;
						break;
					}
				}
				// Digits are recomputed before LoadFlowData so the reloaded panel shows the new
				// values.
				Telves.Comms.Core.DataFabric.PARAM.VypoctiCitacDigit(this.CurrentData);
				this.LoadFlowData((PRUTOKDATA)this.CurrentData);
			}
			else if (typ == TYP._53)
			{
				if ((InputMode)((ComboBoxItem)k.SelectedItem).Tag == InputMode._0 && (((VELICINADATA)((CITACDATA)this.CurrentData)).BitControl & 32) != 32 && ((CITACDATA)this.CurrentData).TypEncoderu == (byte)0 || (InputMode)((ComboBoxItem)k.SelectedItem).Tag == InputMode._1 && (((VELICINADATA)((CITACDATA)this.CurrentData)).BitControl & 32) == 32 && (((VELICINADATA)((CITACDATA)this.CurrentData)).BitControl & 64) != 64 && ((CITACDATA)this.CurrentData).TypEncoderu == (byte)0 || (InputMode)((ComboBoxItem)k.SelectedItem).Tag >= InputMode._3 && (((VELICINADATA)((CITACDATA)this.CurrentData)).BitControl & 32) != 32 && (((VELICINADATA)((CITACDATA)this.CurrentData)).BitControl & 64) != 64 && ((CITACDATA)this.CurrentData).TypEncoderu == (byte)((InputMode)((ComboBoxItem)k.SelectedItem).Tag - InputMode._2))
				{
					return;
				}
				switch ((InputMode)((ComboBoxItem)k.SelectedItem).Tag)
				{
				case InputMode._0:
				{
					VELICINADATA velicinadata = (VELICINADATA)((CITACDATA)this.CurrentData);
					velicinadata.BitControl &= 223;
					// Under parent TYP._152 or TYP._135, bit 64 is left as it was when switching
					// to _0 or _1.
					if (((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ != TYP._152 && ((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ != TYP._135)
					{
						VELICINADATA velicinadata2 = (VELICINADATA)((CITACDATA)this.CurrentData);
						velicinadata2.BitControl &= 191;
					}
					((CITACDATA)this.CurrentData).TypEncoderu = 0;
					break;
				}
				case InputMode._1:
					// Mode _1 is only accepted when Vstup is below the parent's
					// PocetVstupuNamurVF.
					if (((VELICINADATA)((CITACDATA)this.CurrentData)).Vstup < PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetVstupuNamurVF)
					{
						VELICINADATA velicinadata3 = (VELICINADATA)((CITACDATA)this.CurrentData);
						velicinadata3.BitControl |= 32;
						if (((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ != TYP._152 && ((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ != TYP._135)
						{
							VELICINADATA velicinadata4 = (VELICINADATA)((CITACDATA)this.CurrentData);
							velicinadata4.BitControl &= 191;
						}
						((CITACDATA)this.CurrentData).TypEncoderu = 0;
						// For parent TYP._140 or TYP._98, the period is set to the parent device's
						// NejmensiPerioda; the parent Tag must then be a ZARIZENIDATA. The period
						// is then copied to every sibling TYP._34 object on the same Vstup.
						if (((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP._140 || ((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP._98)
						{
							((CITACDATA)this.CurrentData).PeriodaMereni = ((ZARIZENIDATA)((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).NejmensiPerioda;
							int i = 0;
							while (i < ((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).OwnerTreeNodeStructure.Nodes.Count)
							{
								OBJEKTDATA objektdata = (OBJEKTDATA)((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).OwnerTreeNodeStructure.Nodes[i].Tag;
								if (objektdata.Typ == TYP._34 && ((PRUTOKDATA)objektdata).Vstup == ((CITACDATA)this.CurrentData).Vstup)
								{
									((PRUTOKDATA)objektdata).PeriodaMereni = ((CITACDATA)this.CurrentData).PeriodaMereni;
								}
								i++;
							}
						}
					}
					else
					{
						// If the input cannot take this mode, the combo box is moved back to its
						// first item; the data fields are not changed in this branch.
						k.SelectedIndex = 0;
					}
					break;
				default:
					// Encoder modes are only accepted when Vstup is below the parent's
					// PocetEnkoder.
					if (((VELICINADATA)((CITACDATA)this.CurrentData)).Vstup < PARAM.DejVlastnostiZarizeni(((OBJEKTDATA)((OBJEKTDATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ).PocetEnkoder)
					{
						((CITACDATA)this.CurrentData).TypEncoderu = (byte)((InputMode)((ComboBoxItem)k.SelectedItem).Tag - InputMode._2);
						VELICINADATA velicinadata11 = (VELICINADATA)((CITACDATA)this.CurrentData);
						velicinadata11.BitControl &= 223;
						VELICINADATA velicinadata12 = (VELICINADATA)((CITACDATA)this.CurrentData);
						velicinadata12.BitControl &= 191;
						// An encoder under TYP._98 needs a period of at least 60, and under
						// TYP._140 at least 10. Example: _140 with period 5 is raised to 10, then
						// copied to sibling TYP._34 objects on the same input.
						if ((((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP._98 && ((CITACDATA)this.CurrentData).PeriodaMereni < 60) || (((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP._140 && ((CITACDATA)this.CurrentData).PeriodaMereni < 10))
						{
							if (((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).Typ == TYP._140)
							{
								((CITACDATA)this.CurrentData).PeriodaMereni = 10;
							}
							else
							{
								((CITACDATA)this.CurrentData).PeriodaMereni = 60;
							}
							int j = 0;
							while (j < ((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).OwnerTreeNodeStructure.Nodes.Count)
							{
								OBJEKTDATA objektdata2 = (OBJEKTDATA)((OBJEKTDATA)((VELICINADATA)this.CurrentData).OwnerTreeNodeStructure.Parent.Tag).OwnerTreeNodeStructure.Nodes[j].Tag;
								if (objektdata2.Typ == TYP._34 && ((PRUTOKDATA)objektdata2).Vstup == ((CITACDATA)this.CurrentData).Vstup)
								{
									((PRUTOKDATA)objektdata2).PeriodaMereni = ((CITACDATA)this.CurrentData).PeriodaMereni;
								}
								j++;
							}
						}
					}
					else
					{
						k.SelectedIndex = 0;
					}
					break;
				}
				// Digits are recomputed first so that LoadCounter shows the updated counter.
				Telves.Comms.Core.DataFabric.PARAM.VypoctiCitacDigit(this.CurrentData);
				this.LoadCounter((CITACDATA)this.CurrentData);
			}
			// Reached for every Typ, including those this method leaves unchanged. It is skipped
			// only by the early returns above.
			this.RefreshDerivedState();
		}
		/// <summary>
		/// Type.GetType resolves assembly-qualified names or types in the calling assembly and
		/// mscorlib. Otherwise every loaded assembly is searched and the first match wins. Returns
		/// null when no type is found. Activator.CreateInstance throws if the type has no public
		/// parameterless constructor.
		/// </summary>
		public object CreateInstanceByName(string k)
		{
			Type type = System.Type.GetType(k);
			object result;
			if (type != null)
			{
				result = Activator.CreateInstance(type);
			}
			else
			{
				Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
				for (int i = 0; i < assemblies.Length; i++)
				{
					Assembly assembly = assemblies[i];
					Type type2 = assembly.GetType(k);
					if (type2 != null)
					{
						object obj = Activator.CreateInstance(type2);
						result = obj;
						return result;
					}
				}
				result = null;
			}
			return result;
		}
		internal byte[] XorCopyBytes(byte[] k)
		{
			byte[] array = new byte[k.Length];
			// ToArray makes a new array, so XorujUZIVATELSKE works on a copy and k is left
			// unchanged. A null k throws here.
			array = k.ToArray<byte>();
			Telves.Comms.Core.DataFabric.PARAM.XorujUZIVATELSKE(array, array.Length);
			byte[] result = array;
			return result;
		}
		/// <summary>
		/// Returns the localized text only when the parent of the node's data is TYP._132, _129 or
		/// _135; for any other parent it returns an empty string.
		/// </summary>
		internal string GetNodeLabel(TreeNodeStructure k)
		{
			string result;
			if (((OBJEKTDATA)((OBJEKTDATA)k.Tag).Parent).Typ != TYP._132 && ((OBJEKTDATA)((OBJEKTDATA)k.Tag).Parent).Typ != TYP._129 && ((OBJEKTDATA)((OBJEKTDATA)k.Tag).Parent).Typ != TYP._135)
			{
				result = string.Empty;
			}
			else
			{
				result = Localizer.lt(857945220);
			}
			return result;
		}
	}
}
