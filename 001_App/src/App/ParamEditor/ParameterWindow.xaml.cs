/*
 * Builds the parameter window from one of several sources and binds the resulting TreeStructure to
 * its controls. Every constructor chains to the parameterless one for InitializeComponent and
 * stores the host MainWindow. ParamTree then comes from a content object, a string, two byte
 * arrays or a finished tree, and BindData displays it. BindData refuses trees without Umi_ELCOR3
 * unless the host's view state and licence allow them. It also fills combos and labels, resets
 * every State field and builds the switch and password status lines from ConstParam flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using static AHoHASP.HASP;
using static CommonCore.CommonParam;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.ParamEditor
{
	public sealed partial class ParameterWindow : System.Windows.Window
	{
		/// <summary>
		/// Static table built once for the type. Several MENU keys share the same lookup string.
		/// Keys run from 1 to 97 except 50, so reading key 50 through the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public static Dictionary<MENU, string> MenuNames = new Dictionary<MENU, string>
		{
			{ (MENU)1, StringLookup.ws(-787169339) },
			{ (MENU)2, StringLookup.ws(-787169339) },
			{ (MENU)3, StringLookup.ws(-787169352) },
			{ (MENU)4, StringLookup.ws(-787169366) },
			{ (MENU)5, StringLookup.ws(-787169405) },
			{ (MENU)6, StringLookup.ws(-787169395) },
			{ (MENU)7, StringLookup.ws(-787169692) },
			{ (MENU)8, StringLookup.ws(-787169717) },
			{ (MENU)9, StringLookup.ws(-787169749) },
			{ (MENU)10, StringLookup.ws(-787169783) },
			{ (MENU)11, StringLookup.ws(-787169556) },
			{ (MENU)12, StringLookup.ws(-787169616) },
			{ (MENU)13, StringLookup.ws(-787169625) },
			{ (MENU)14, StringLookup.ws(-787169643) },
			{ (MENU)15, StringLookup.ws(-787169643) },
			{ (MENU)16, StringLookup.ws(-787169616) },
			{ (MENU)17, StringLookup.ws(-787169616) },
			{ (MENU)18, StringLookup.ws(-787169616) },
			{ (MENU)19, StringLookup.ws(-787169616) },
			{ (MENU)20, StringLookup.ws(-787169659) },
			{ (MENU)21, StringLookup.ws(-787169923) },
			{ (MENU)22, StringLookup.ws(-787169659) },
			{ (MENU)23, StringLookup.ws(-787169659) },
			{ (MENU)24, StringLookup.ws(-787169957) },
			{ (MENU)25, StringLookup.ws(-787169659) },
			{ (MENU)26, StringLookup.ws(-787169923) },
			{ (MENU)27, StringLookup.ws(-787169659) },
			{ (MENU)28, StringLookup.ws(-787169923) },
			{ (MENU)29, StringLookup.ws(-787169659) },
			{ (MENU)30, StringLookup.ws(-787169625) },
			{ (MENU)31, StringLookup.ws(-787169659) },
			{ (MENU)32, StringLookup.ws(-787169659) },
			{ (MENU)33, StringLookup.ws(-787169625) },
			{ (MENU)34, StringLookup.ws(-787169625) },
			{ (MENU)35, StringLookup.ws(-787169625) },
			{ (MENU)36, StringLookup.ws(-787169625) },
			{ (MENU)37, StringLookup.ws(-787169625) },
			{ (MENU)38, StringLookup.ws(-787169625) },
			{ (MENU)39, StringLookup.ws(-787169969) },
			{ (MENU)40, StringLookup.ws(-787169969) },
			{ (MENU)41, StringLookup.ws(-787169969) },
			{ (MENU)42, StringLookup.ws(-787169986) },
			{ (MENU)43, StringLookup.ws(-787169986) },
			{ (MENU)44, StringLookup.ws(-787169616) },
			{ (MENU)45, StringLookup.ws(-787169625) },
			{ (MENU)46, StringLookup.ws(-787169643) },
			{ (MENU)47, StringLookup.ws(-787169625) },
			{ (MENU)48, StringLookup.ws(-787170030) },
			{ (MENU)49, StringLookup.ws(-787169616) },
			{ (MENU)51, StringLookup.ws(-787169625) },
			{ (MENU)52, StringLookup.ws(-787169643) },
			{ (MENU)53, StringLookup.ws(-787170044) },
			{ (MENU)54, StringLookup.ws(-787169804) },
			{ (MENU)55, StringLookup.ws(-787169814) },
			{ (MENU)56, StringLookup.ws(-787169832) },
			{ (MENU)57, StringLookup.ws(-787169643) },
			{ (MENU)58, StringLookup.ws(-787169804) },
			{ (MENU)59, StringLookup.ws(-787169814) },
			{ (MENU)60, StringLookup.ws(-787169643) },
			{ (MENU)61, StringLookup.ws(-787169804) },
			{ (MENU)62, StringLookup.ws(-787169643) },
			{ (MENU)63, StringLookup.ws(-787169804) },
			{ (MENU)64, StringLookup.ws(-787169848) },
			{ (MENU)65, StringLookup.ws(-787169857) },
			{ (MENU)66, StringLookup.ws(-787169848) },
			{ (MENU)67, StringLookup.ws(-787169876) },
			{ (MENU)68, StringLookup.ws(-787169876) },
			{ (MENU)69, StringLookup.ws(-787169876) },
			{ (MENU)70, StringLookup.ws(-787169876) },
			{ (MENU)71, StringLookup.ws(-787169876) },
			{ (MENU)72, StringLookup.ws(-787169917) },
			{ (MENU)73, StringLookup.ws(-787170189) },
			{ (MENU)74, StringLookup.ws(-787170205) },
			{ (MENU)75, StringLookup.ws(-787170222) },
			{ (MENU)76, StringLookup.ws(-787170236) },
			{ (MENU)77, StringLookup.ws(-787170247) },
			{ (MENU)78, StringLookup.ws(-787170288) },
			{ (MENU)79, StringLookup.ws(-787170298) },
			{ (MENU)80, StringLookup.ws(-787170298) },
			{ (MENU)81, StringLookup.ws(-787170057) },
			{ (MENU)82, StringLookup.ws(-787170066) },
			{ (MENU)83, StringLookup.ws(-787170066) },
			{ (MENU)84, StringLookup.ws(-787170057) },
			{ (MENU)85, StringLookup.ws(-787170110) },
			{ (MENU)86, StringLookup.ws(-787170117) },
			{ (MENU)87, StringLookup.ws(-787170130) },
			{ (MENU)88, StringLookup.ws(-787170205) },
			{ (MENU)89, StringLookup.ws(-787170172) },
			{ (MENU)90, StringLookup.ws(-787170440) },
			{ (MENU)91, StringLookup.ws(-787170477) },
			{ (MENU)92, StringLookup.ws(-787170205) },
			{ (MENU)93, StringLookup.ws(-787170205) },
			{ (MENU)94, StringLookup.ws(-787170495) },
			{ (MENU)95, StringLookup.ws(-787170495) },
			{ (MENU)96, StringLookup.ws(-787170512) },
			{ (MENU)97, StringLookup.ws(-787169957) }
		};

		/// <summary>
		/// Builds the view; every other constructor starts here.
		/// </summary>
		public ParameterWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// LoadContent runs before BindData, which reads ParamTree.
		/// </summary>
		public ParameterWindow(MainWindow W, ContentDT kontD)
			: this()
		{
			hostWindow = W;
			LoadContent(kontD);
			BindData();
		}

		/// <summary>
		/// sourceKind is marked FromFile and the text is kept in searchText before LoadFromString
		/// parses it. Binding happens inside LoadFromString and is skipped for an empty string.
		/// </summary>
		public ParameterWindow(MainWindow W, string nazov)
			: this()
		{
			hostWindow = W;
			sourceKind = AppConstants.SourceKind2.FromFile;
			searchText = nazov;
			LoadFromString(searchText);
		}

		/// <summary>
		/// Marked FromDevice; LoadTree builds ParamTree from the two arrays before BindData reads
		/// it.
		/// </summary>
		public ParameterWindow(MainWindow W, byte[] main, byte[] target)
			: this()
		{
			hostWindow = W;
			sourceKind = AppConstants.SourceKind2.FromDevice;
			LoadTree(main, target);
			BindData();
		}

		/// <summary>
		/// Uses a tree built elsewhere and leaves sourceKind at its default.
		/// </summary>
		public ParameterWindow(MainWindow W, TreeStructure treeStructureMODULY)
			: this()
		{
			hostWindow = W;
			ParamTree = treeStructureMODULY;
			BindData();
		}

		/// <summary>
		/// An empty string leaves ParamTree and the host untouched. Otherwise CreateStructure
		/// builds the tree, BindData shows it, and only then is the host's imported key cleared; if
		/// BindData throws, ClearImportedKey is not reached.
		/// </summary>
		internal void LoadFromString(string d)
		{
			if (d != string.Empty)
			{
				ParamTree = CreateStructure(d);
				BindData();
				hostWindow.ClearImportedKey();
			}
		}

		/// <summary>
		/// Must run after ParamTree is set. The tree is passed to the host's SetCurrentTree before
		/// the checks below, so even a tree that is then refused has already been handed to the
		/// host.
		/// </summary>
		private void BindData()
		{
			hostWindow.SetCurrentTree(ParamTree);
			// Trees without Umi_ELCOR3 are refused in view state 0 or Basic. In other view states
			// they are also refused when the LegacyDevices feature is not licensed. Each refusal
			// throws with a resource message and stops binding.
			if (!((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3)
			{
				if (hostWindow.CurrentViewState == 0 || hostWindow.CurrentViewState == AppConstants.ViewMode.Basic)
				{
					throw new Exception(CommonCore.Properties.Resources.sStarePouzePro);
				}
				if (!hostWindow.IsFeatureLicensed(AppConstants.FeatureFlag.LegacyDevices))
				{
					throw new Exception(CommonCore.Properties.Resources.sNepodporovano);
				}
			}
			HeaderGrid.Visibility = Visibility.Collapsed;
			SidePanel.Visibility = Visibility.Collapsed;
			// These three calls run before the combo selection loops below.
			LoadCoefficientsAndSummary();
			PopulateCombos();
			RefreshUnitLabels();
			calorificLabel.Content = CommonCore.Properties.Resources.sSpalneTeploProTeplotuHoreni;
			// Only temperature unit codes 32 to 35 add a suffix to calorificLabel. Each code uses
			// its own opening lookup string, then the unit name from GetJednotky, then a shared
			// closing string. Any other code leaves the resource text unchanged.
			if ((int)ParamTree.SystemData.TypTeplotaDefaultJednotka == 32)
			{
				calorificLabel.Content = calorificLabel.Content?.ToString() + StringLookup.ws(-787170517) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringLookup.ws(-787170539);
			}
			if ((int)ParamTree.SystemData.TypTeplotaDefaultJednotka == 33)
			{
				calorificLabel.Content = calorificLabel.Content?.ToString() + StringLookup.ws(-787170532) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringLookup.ws(-787170539);
			}
			if ((int)ParamTree.SystemData.TypTeplotaDefaultJednotka == 34)
			{
				calorificLabel.Content = calorificLabel.Content?.ToString() + StringLookup.ws(-787170547) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringLookup.ws(-787170539);
			}
			if ((int)ParamTree.SystemData.TypTeplotaDefaultJednotka == 35)
			{
				calorificLabel.Content = calorificLabel.Content?.ToString() + StringLookup.ws(-787170330) + Telves.Comms.Core.ResourceString.GetJednotky(ParamTree.SystemData.TypTeplotaDefaultJednotka) + StringLookup.ws(-787170539);
			}
			InputTypeTextBox.Text = ParamTree.SystemData.Adresa1.ToString();
			FlowTypeTextBox.Text = ParamTree.SystemData.Adresa2.ToString();
			// Selects the CompositionCombo item whose tag equals PrepocetPodleNormy. Each
			// non-matching pass sets SelectedIndex to -1, so with no match the combo ends with
			// nothing selected; an empty combo keeps its old index.
			for (int num = 0; num < CompositionCombo.Items.Count; num++)
			{
				if ((PREPOCETPODLENORMY)((ComboBoxItem)CompositionCombo.Items[num]).Tag == ParamTree.SystemData.PrepocetPodleNormy)
				{
					CompositionCombo.SelectedIndex = num;
					break;
				}
				CompositionCombo.SelectedIndex = -1;
			}
			// Each composition item is enabled only if JeMoznaKombinaceRegionNorma accepts that
			// norm for the tree's RegionPouziti and iVerzeSW.
			for (int num2 = 0; num2 < CompositionCombo.Items.Count; num2++)
			{
				((ComboBoxItem)CompositionCombo.Items[num2]).IsEnabled = ParamTree.SystemData.JeMoznaKombinaceRegionNorma(ParamTree.SystemData.RegionPouziti, (PREPOCETPODLENORMY)((ComboBoxItem)CompositionCombo.Items[num2]).Tag, ParamTree.ConstParam.iVerzeSW);
			}
			ApplyNormMode();
			// Only display values 0 and 128 are handled. Any other value leaves IsExtended and
			// addressText4 as they were.
			if (ParamTree.ConstParam.display == 0)
			{
				IsExtended = true;
				addressText4.Text = CommonCore.Properties.Resources.sUzivatelMenu;
			}
			// In display mode 128, items tagged 11 or -11 are disabled in ModeCombo2 and
			// PeriodCombo. PeriodBackupCombo is changed only when HasFabricLinks returns true.
			// Convert.ToInt32 lets each tag be any numeric type.
			if (ParamTree.ConstParam.display == 128)
			{
				IsExtended = false;
				addressText4.Text = CommonCore.Properties.Resources.sScrollMenu;
				for (int num3 = 0; num3 < ModeCombo2.Items.Count; num3++)
				{
					if (Convert.ToInt32(((ComboBoxItem)ModeCombo2.Items[num3]).Tag) == 11 || Convert.ToInt32(((ComboBoxItem)ModeCombo2.Items[num3]).Tag) == -11)
					{
						((ComboBoxItem)ModeCombo2.Items[num3]).IsEnabled = false;
					}
				}
				for (int num4 = 0; num4 < PeriodCombo.Items.Count; num4++)
				{
					if (Convert.ToInt32(((ComboBoxItem)PeriodCombo.Items[num4]).Tag) == 11 || Convert.ToInt32(((ComboBoxItem)PeriodCombo.Items[num4]).Tag) == -11)
					{
						((ComboBoxItem)PeriodCombo.Items[num4]).IsEnabled = false;
					}
				}
				if (HasFabricLinks())
				{
					for (int num5 = 0; num5 < PeriodBackupCombo.Items.Count; num5++)
					{
						if (Convert.ToInt32(((ComboBoxItem)PeriodBackupCombo.Items[num5]).Tag) == 11 || Convert.ToInt32(((ComboBoxItem)PeriodBackupCombo.Items[num5]).Tag) == -11)
						{
							((ComboBoxItem)PeriodBackupCombo.Items[num5]).IsEnabled = false;
						}
					}
				}
			}
			GasToggle2.IsChecked = true;
			// After GasToggle2 is checked, every State reference is nulled and every index zeroed,
			// so no view or port choice from an earlier tree remains.
			State.FirstRef = null;
			State.SecondRef = null;
			State.ThirdRef = null;
			State.DataSourceType = (TYP_DS)0;
			State.FifthRef = null;
			State.SeventhRef = null;
			State.IndexI = 0;
			State.IndexJ = 0;
			State.IndexK = 0;
			State.IndexL = 0;
			State.IndexM = 0;
			State.CategoryIndex = 0;
			State.IndexQ = 0;
			State.IndexR = 0;
			State.IndexS = 0;
			State.IndexT = 0;
			State.IndexU = 0;
			State.IndexV = 0;
			State.IndexW = 0;
			State.IndexX = 0;
			State.IndexP = 0;
			// These flags are cleared first and then set from this tree, so nothing from an
			// earlier bind carries over.
			isLocked = false;
			isServiceSwitch = false;
			if (ParamTree.ConstParam.PrepinacMetrologicky)
			{
				isLocked = true;
			}
			if (ParamTree.ConstParam.PrepinacServisni)
			{
				isServiceSwitch = true;
			}
			// The four cases cover every combination of the two flags, and each rebuilds
			// flowTypeText from scratch with the same two labels. The status after the
			// metrological label is green when isLocked is set and IndianRed otherwise. The status
			// after the service label is green when isServiceSwitch is set and IndianRed
			// otherwise.
			if (isLocked && isServiceSwitch)
			{
				flowTypeText.Inlines.Clear();
				flowTypeText.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + StringLookup.ws(-787202185) + CommonCore.Properties.Resources.sMetrologicky + StringLookup.ws(-787202185))
				{
					Foreground = Brushes.Black
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787170352))
				{
					Foreground = Brushes.Green
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787203904) + CommonCore.Properties.Resources.sPrepinacServisni + StringLookup.ws(-787202185))
				{
					Foreground = Brushes.Black
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787170352))
				{
					Foreground = Brushes.Green
				});
			}
			if (isLocked && !isServiceSwitch)
			{
				flowTypeText.Inlines.Clear();
				flowTypeText.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + StringLookup.ws(-787202185) + CommonCore.Properties.Resources.sMetrologicky + StringLookup.ws(-787202185))
				{
					Foreground = Brushes.Black
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787170352))
				{
					Foreground = Brushes.Green
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787203904) + CommonCore.Properties.Resources.sPrepinacServisni + StringLookup.ws(-787202185))
				{
					Foreground = Brushes.Black
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787170337))
				{
					Foreground = Brushes.IndianRed
				});
			}
			if (!isLocked && isServiceSwitch)
			{
				flowTypeText.Inlines.Clear();
				flowTypeText.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + StringLookup.ws(-787202185) + CommonCore.Properties.Resources.sMetrologicky + StringLookup.ws(-787202185))
				{
					Foreground = Brushes.Black
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787170337))
				{
					Foreground = Brushes.IndianRed
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787203904) + CommonCore.Properties.Resources.sPrepinacServisni + StringLookup.ws(-787202185))
				{
					Foreground = Brushes.Black
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787170352))
				{
					Foreground = Brushes.Green
				});
			}
			if (!isLocked && !isServiceSwitch)
			{
				flowTypeText.Inlines.Clear();
				flowTypeText.Inlines.Add(new Run(CommonCore.Properties.Resources.sPrepinace + StringLookup.ws(-787202185) + CommonCore.Properties.Resources.sMetrologicky + StringLookup.ws(-787202185))
				{
					Foreground = Brushes.Black
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787170337))
				{
					Foreground = Brushes.IndianRed
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787203904) + CommonCore.Properties.Resources.sPrepinacServisni + StringLookup.ws(-787202185))
				{
					Foreground = Brushes.Black
				});
				flowTypeText.Inlines.Add(new Run(StringLookup.ws(-787170337))
				{
					Foreground = Brushes.IndianRed
				});
			}
			// With Umi_ELCOR3 a single combined password entry is shown, green only when both
			// HesloProZapis and HesloProCteni are set. Without it, the read and full-access
			// passwords get separate entries, each colored by its own flag.
			if (((OBJEKTDATA)ParamTree.SystemData).Umi_ELCOR3)
			{
				if (ParamTree.ConstParam.HesloProZapis && ParamTree.ConstParam.HesloProCteni)
				{
					noteText.Inlines.Clear();
					noteText.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesla + StringLookup.ws(-787202185))
					{
						Foreground = Brushes.Black
					});
					noteText.Inlines.Add(new Run(StringLookup.ws(-787170352))
					{
						Foreground = Brushes.Green
					});
				}
				else
				{
					noteText.Inlines.Clear();
					noteText.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesla + StringLookup.ws(-787202185))
					{
						Foreground = Brushes.Black
					});
					noteText.Inlines.Add(new Run(StringLookup.ws(-787170337))
					{
						Foreground = Brushes.IndianRed
					});
				}
			}
			else
			{
				noteText.Inlines.Clear();
				if (ParamTree.ConstParam.HesloProCteni)
				{
					noteText.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesloProCteni + StringLookup.ws(-787202185))
					{
						Foreground = Brushes.Black
					});
					noteText.Inlines.Add(new Run(StringLookup.ws(-787170352))
					{
						Foreground = Brushes.Green
					});
				}
				else
				{
					noteText.Inlines.Add(new Run(CommonCore.Properties.Resources.sHesloProCteni + StringLookup.ws(-787202185))
					{
						Foreground = Brushes.Black
					});
					noteText.Inlines.Add(new Run(StringLookup.ws(-787170337))
					{
						Foreground = Brushes.IndianRed
					});
				}
				if (ParamTree.ConstParam.HesloProZapis)
				{
					noteText.Inlines.Add(new Run(StringLookup.ws(-787203904) + CommonCore.Properties.Resources.sHesloUplnyPristup + StringLookup.ws(-787202185))
					{
						Foreground = Brushes.Black
					});
					noteText.Inlines.Add(new Run(StringLookup.ws(-787170352))
					{
						Foreground = Brushes.Green
					});
				}
				else
				{
					noteText.Inlines.Add(new Run(StringLookup.ws(-787203904) + CommonCore.Properties.Resources.sHesloUplnyPristup + StringLookup.ws(-787202185))
					{
						Foreground = Brushes.Black
					});
					noteText.Inlines.Add(new Run(StringLookup.ws(-787170337))
					{
						Foreground = Brushes.IndianRed
					});
				}
			}
			// Service view shows GasToggle1, 5 and 7 and hides the others. It selects the first
			// tree node and calls OnTabChecked for GasToggle1 directly, with null event args. It
			// then checks one ViewModeRadio from the integer in the first SettingsTable row, so
			// the table needs at least one row; a value other than 0, 1 or 2 checks none. Other
			// views hide EditorGrid and GasToggle1.
			if (hostWindow.CurrentViewState == AppConstants.ViewMode.Service)
			{
				GasToggle1.Visibility = Visibility.Visible;
				GasToggle2.Visibility = Visibility.Collapsed;
				GasToggle3.Visibility = Visibility.Collapsed;
				GasToggle4.Visibility = Visibility.Collapsed;
				GasToggle5.Visibility = Visibility.Visible;
				GasToggle6.Visibility = Visibility.Collapsed;
				GasToggle7.Visibility = Visibility.Visible;
				GasToggle8.Visibility = Visibility.Collapsed;
				ExpandToggle.Visibility = Visibility.Collapsed;
				GasToggle10.Visibility = Visibility.Collapsed;
				ParamTree.SelectedNode = ParamTree.Nodes[0];
				DetailPanel.Visibility = Visibility.Visible;
				ExpandToggle2.IsChecked = true;
				// activeModeSender records ExpandToggle2, matching the IsChecked set on the line
				// before.
				activeModeSender = ExpandToggle2;
				OnTabChecked(GasToggle1, null);
				ContentScroller.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
				if (hostWindow.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787190804)) == 0)
				{
					ViewModeRadio1.IsChecked = true;
				}
				if (hostWindow.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787190804)) == 1)
				{
					ViewModeRadio2.IsChecked = true;
				}
				if (hostWindow.SettingsTable.Rows[0].Field<int>(StringLookup.ws(-787190804)) == 2)
				{
					ViewModeRadio3.IsChecked = true;
				}
			}
			else
			{
				EditorGrid.Visibility = Visibility.Collapsed;
				GasToggle1.Visibility = Visibility.Collapsed;
			}
			StatusLabel.Content = BuildArchiveLengthText();
			systemNameLabel.Content = CommonCore.Properties.Resources.sVerze + StringLookup.ws(-787202851) + CommonCore.Properties.Resources.sZarizeni.ToLower();
			ShowFirmwareInfo(ParamTree);
			// PercentGroup is only ever made visible here, when OemVersion equals 4; this method
			// never collapses it.
			if (hostWindow.OemVersion == (OEM_Version)4)
			{
				PercentGroup.Visibility = Visibility.Visible;
			}
			SwapTableButton.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sVymenaKorTabulky + StringLookup.ws(-787202851) + CommonCore.Properties.Resources.sPlynomeru);
			SwapTableButton2.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sVymenaKorTabulky + StringLookup.ws(-787202851) + CommonCore.Properties.Resources.sPlynomeru);
			FillDisplayOrderGrid();
			RefreshLayout();
			if (hostWindow.IsRootNode(ParamTree))
			{
				ChildStationPanel.Visibility = Visibility.Collapsed;
			}
			// The three maintenance buttons are hidden first and shown, with their tooltips, only
			// when HaspInfo.jeTovarniKlic is set.
			DeleteButton.Visibility = Visibility.Collapsed;
			MoveButton.Visibility = Visibility.Collapsed;
			ExportOpcButton.Visibility = Visibility.Collapsed;
			if (HaspInfo.jeTovarniKlic)
			{
				MoveButton.Visibility = Visibility.Visible;
				MoveHintIcon.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787170363));
				DeleteButton.Visibility = Visibility.Visible;
				DeleteButton.ToolTip = hostWindow.BuildErrorPanel(StringLookup.ws(-787170616));
				ExportOpcButton.Visibility = Visibility.Visible;
			}
			hostWindow.TitleText.Text = hostWindow.BuildStationHeader(ParamTree);
			// With a current host node, the host's tree panel is collapsed for this window and the
			// quantity-name tooltip is set.
			if (hostWindow.CurrentNode != null)
			{
				hostWindow.SetWindowVisibility(this, AppConstants.PanelKind.Tree, Visibility.Collapsed);
				QuantityNameButton.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sZadejteNazevVeliciny);
			}
			// A station name that differs from NazevStaniceJakoCesta only raises a message;
			// binding continues.
			if (ParamTree.SystemData.NazevStanice != ParamTree.SystemData.NazevStaniceJakoCesta)
			{
				hostWindow.ShowMessage(CommonCore.Properties.Resources.sSpatneZnaky);
			}
			// DevelopmentCheck is cleared and set again only when HaspInfo.Je_VYVOJ_CELY is true,
			// so it never keeps a value from an earlier bind.
			DevelopmentCheck.IsChecked = false;
			if (HaspInfo.Je_VYVOJ_CELY)
			{
				DevelopmentCheck.IsChecked = true;
			}
		}
	}
}
