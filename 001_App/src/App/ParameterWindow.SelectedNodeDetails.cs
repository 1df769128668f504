/*
 * Refreshes the detail area of the parameter window for the tree node the user has selected. The
 * single method first collapses every panel. It then switches on the node's Tag.Typ to reveal the
 * panels for that kind and passes the Tag, cast to its concrete data class, to a loader. After the
 * switch, separate class checks on the Tag (ZARIZENIDATA, SYSTEMDATA, VELICINADATA,
 * OBJEKTCISLODATA and the VELICINADESETINYDATA pair) add more panels and values, and one node can
 * pass through several of them. Last, the Tag is stored in currentObject before bindings and
 * button states are refreshed, so those two calls run on the finished layout.
 */
using System;
using System.IO.Compression;
using System.Net.Http;
using System.Windows;
using System.Windows.Markup;
using static AHoHASP.HASP;
using CommonCore;
using CommonCore.Properties;
using Microsoft.Win32;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using CheckBox = System.Windows.Controls.CheckBox;
using DataGrid = System.Windows.Controls.DataGrid;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;
using TextBlock = System.Windows.Controls.TextBlock;
using TextBox = System.Windows.Controls.TextBox;

namespace App
{
	public sealed partial class ParameterWindow : Window, IStyleConnector, IComponentConnector
	{
		private void UpdateDetailsForSelectedNode()
		{
			// Nothing happens unless the host is in DisplayMode.Cancel.Comtrade and the tree has a
			// selected node, so in any other mode the panels keep whatever state they already had.
			bool flag = host.Device == DisplayMode.Cancel.Comtrade && ParamTree != null && ParamTree.SelectedNode != null;
			if (flag)
			{
				TreeNodeStructure selectedNode = ParamTree.SelectedNode;
				// Everything is hidden first so panels from the previously selected node never
				// carry over; the cases below mostly only turn panels on, and SystemPanel and
				// ArchivePanel are reopened only in the SYSTEMDATA and VELICINADATA blocks.
				SystemPanel.Visibility = Visibility.Collapsed;
				ArchivePanel.Visibility = Visibility.Collapsed;
				CollapseAllPanels();
				ContentScroller.Visibility = Visibility.Visible;
				ContentScroller.IsEnabled = true;
				// The header defaults to the node text; the STTARIF branch and the VELICINADATA
				// block later overwrite it.
				ObjectGroup.Header = selectedNode.Text;
				// Precondition: each case uses a direct cast, so the Tag's class must match what
				// its Typ implies or an InvalidCastException is thrown. A Typ with no case gets
				// only the class checks after the switch.
				switch (selectedNode.Tag.Typ)
				{
				case TYP.JEDNMODULDATA:
				case TYP.MODULCITACDATA:
				case TYP.KOMUNIKACEDATA:
				{
					// Three Typ values share the CITACDATA path; the values are shown before
					// UpdateFieldVisibility runs on the same object.
					ShowMainPanels();
					ShowMeterDetails((CITACDATA)selectedNode.Tag);
					UpdateFieldVisibility((CITACDATA)selectedNode.Tag);
					break;
				}
				case TYP.MODULKOREKTORUDATA:
				{
					ShowPanelGroupB();
					ShowCordData((CITACKORDATA)selectedNode.Tag);
					break;
				}
				case TYP.HW_PARAMER_ROZDIL:
				case TYP.MODULROZDILDATA:
				{
					ShowPanelGroupB();
					NastavKorekciTeploty2((CITACROZDILDATA)selectedNode.Tag);
					break;
				}
				case TYP.HW_PARAMER_TARIF:
				case TYP.MODULTARIFDATA:
				{
					ShowPanelGroupB();
					ShowTariffReading((CITACTARIFDATA)selectedNode.Tag);
					break;
				}
				case TYP.VSTUPBIN:
				{
					ShowAdvancedOptions();
					// ShowBinaryData also serves VSTUPANIN and VSTUPANIN2X; only the panel layout
					// called before it differs.
					ShowBinaryData((BINARDATA)selectedNode.Tag);
					break;
				}
				case TYP.VSTUPANA:
				{
					ShowAdvancedPanels();
					// LoadAnalogData is shared with the VSTUPAKTIVNI kinds and the STTARIF kinds,
					// each with its own panel set.
					LoadAnalogData((ANALOGDATA)selectedNode.Tag);
					break;
				}
				case TYP.VSTUPANIN:
				case TYP.VSTUPANIN2X:
				{
					ShowExtendedPanels();
					ShowBinaryData((BINARDATA)selectedNode.Tag);
					break;
				}
				case TYP.VSTUPIMPULSNI:
				{
					ShowDetailPanels();
					LoadOutputData((IMPVYSTUPDATA)selectedNode.Tag);
					break;
				}
				case TYP.VSTUPAKTIVNI:
				case TYP.VSTUPAKTIVNI2X:
				{
					ShowSummaryPanels();
					LoadAnalogData((ANALOGDATA)selectedNode.Tag);
					break;
				}
				case TYP.SETPOINT:
				{
					ShowFooterPanels();
					RegistrujObjekt((SETPOINTDATA)selectedNode.Tag);
					break;
				}
				case TYP.KOMUNIKACEMODUL:
				{
					DetailsPanel.Visibility = Visibility.Visible;
					LoadModemData((MODEMDATA)selectedNode.Tag);
					// InitializeModemView runs only after LoadModemData has received the
					// MODEMDATA.
					InitializeModemView();
					break;
				}
				case TYP.DEFINOVANA:
				{
					ShowDefaultPanels();
					ShowCounterConversion((CITACPREPDATA)selectedNode.Tag);
					break;
				}
				case TYP.KOEFICIENTYMODULPREP:
				{
					ShowTopPanels();
					ShowCoefficientPrep((KOEFPREPDATA)selectedNode.Tag);
					break;
				}
				case TYP.HW_OPERACNIROVNICE:
				{
					ShowInputPanels();
					ShowEquation((ROVNICEDATA)selectedNode.Tag);
					break;
				}
				case TYP.MODULKOMPENZACE:
				case TYP.HW_KOMPENZACEIV:
				case TYP.HW_ANTIHUNTING:
				{
					// The three flags differ per case: the compensation kinds pass 1, 1, 0,
					// ROZDIL_VYHREVNOST passes 0, 1, 0 and the energy kinds pass 1, 1, 1.
					ShowSelectedPanels(1, 1, 0);
					LoadCompression((KOMPRESDATA)selectedNode.Tag);
					break;
				}
				case TYP.MODULNAHRDATA:
				{
					ShowPanelGroupB();
					LoadCitationData((CITACNAHRDATA)selectedNode.Tag);
					break;
				}
				case TYP.MODULPREPNAHRDATA:
				{
					ShowPanelGroupB();
					LoadCitationPrepData((CITACPREPNAHRDATA)selectedNode.Tag);
					break;
				}
				case TYP.ROZDIL_VYHREVNOST:
				{
					ShowSelectedPanels(0, 1, 0);
					LoadCalorificValue((VYHREVNOSTDATA)selectedNode.Tag);
					break;
				}
				case TYP.ROZDIL_ENERGIE:
				case TYP.ROZDIL_MERENIVYTEPLA:
				{
					ShowSelectedPanels(1, 1, 1);
					LoadEnergy((ENERGIEDATA)selectedNode.Tag);
					break;
				}
				case TYP.DEFINOVANAPREP:
				{
					ShowSidePanels();
					LoadFlowPrep((PRUTOKPREPDATA)selectedNode.Tag);
					break;
				}
				case TYP.MODULPRUTOK:
				{
					ShowPanelGroupA();
					LoadFlow((PRUTOKDATA)selectedNode.Tag);
					break;
				}
				case TYP.DEFINOVANAPREPRTC:
				{
					ShowPanelGroupB();
					LoadFlowPrepBasic((PRUTOKPREPDATA)selectedNode.Tag);
					break;
				}
				// These Typ values have no loader; they only reveal the toolbar and communication
				// panels.
				case TYP.KOMUNIKACENAHLAS:
				case TYP.KOMUNIKACEACK:
				case TYP.KOMUNIKACEALARM:
				case TYP.INTERVALKD:
				case TYP.TIMER_SMAZAT:
				case TYP.TIMER_VYNULOVAT:
				{
					ToolbarPanel.Visibility = Visibility.Visible;
					CommunicationPanel.Visibility = Visibility.Visible;
					break;
				}
				case TYP.MODULOKNO:
				{
					ShowReportPanels();
					LoadBinaryWindow((OKNODATA)selectedNode.Tag);
					break;
				}
				case TYP.MODULDIAGNOSTIKA:
				{
					ShowPanelGroupC();
					LoadDiagnostics((DIAGNOSTIKADATA)selectedNode.Tag);
					break;
				}
				case TYP.Server:
				{
					// ApplyTypeLayout receives the Typ itself, and ClientHttp and ClientDaesung
					// call it the same way before their own loaders.
					ApplyTypeLayout(selectedNode.Tag.Typ);
					ShowFtpClientData((FTPKLIENTDATA)selectedNode.Tag);
					break;
				}
				case TYP.ClientHttp:
				{
					ApplyTypeLayout(selectedNode.Tag.Typ);
					ShowHttpClientData((HTTPKLIENTDATA)selectedNode.Tag);
					break;
				}
				case TYP.SYNCHRONIZACE:
				{
					SyncPanel.Visibility = Visibility.Visible;
					ShowSyncData((SYNCHRCASUDATA)selectedNode.Tag);
					break;
				}
				case TYP.TIMERCITAC:
				{
					TimerPanel.Visibility = Visibility.Visible;
					ShowTimerData((TIMERDATA)selectedNode.Tag);
					break;
				}
				case TYP.TIMERVSTUPBIN:
				case TYP.TIMERVSTUPIMP:
				case TYP.TIMERVSTUPINPULS:
				case TYP.TIMERVSTUPOKNO:
				{
					ShowPanelGroupD();
					LoadObject(selectedNode.Tag);
					break;
				}
				case TYP.KASOVA:
				case TYP.KASOVAMESIC:
				{
					BinaryPanel.Visibility = Visibility.Visible;
					BindingDetailsPanel.Visibility = Visibility.Visible;
					DurationPanel.Visibility = Visibility.Visible;
					LoadTextProLogs((VELICINABINDATA)selectedNode.Tag);
					// The duration is shown with ToString on CasTrvani, so its format follows that
					// value's own ToString.
					DurationText.Text = ((VELICINABINDATA)selectedNode.Tag).CasTrvani.ToString();
					break;
				}
				case TYP.KOREKTORMODUL:
				{
					// KOREKTORMODUL shows no panels of its own here; anything visible for it comes
					// from the class checks after the switch.
					break;
				}
				case TYP.MODULDEFAULTMERENI:
				{
					DefaultPanel.Visibility = Visibility.Visible;
					DefaultText.Text = CommonCore.Properties.Resources.sTextPocitane;
					break;
				}
				case TYP.MODULDEFAULTSTATISTICKA:
				{
					DefaultPanel.Visibility = Visibility.Visible;
					DefaultText.Text = CommonCore.Properties.Resources.sTextStatisticke;
					break;
				}
				case TYP.STTARIF:
				case TYP.STTARIF_ARITMETICKY:
				{
					// Values come from the first child in the owner tree node's Nodes; when that
					// list is empty the case shows no panels and leaves only the header set
					// earlier.
					bool flag2 = selectedNode.Tag.OwnerTreeNodeStructure.Nodes.Count != 0;
					if (flag2)
					{
						ApplyModePanels();
						LoadAnalogData((ANALOGDATA)selectedNode.Tag.OwnerTreeNodeStructure.Nodes[0].Tag);
						// These two panels are hidden again after the layout and load, so this
						// order must be kept or they would stay visible.
						ToolbarPanel.Visibility = Visibility.Collapsed;
						AnalogSettingsPanel.Visibility = Visibility.Collapsed;
						ObjectGroup.Header = selectedNode.Text;
						bool flag3 = selectedNode.Tag.Typ == TYP.STTARIF_ARITMETICKY;
						if (flag3)
						{
							// For the arithmetic variant the header gets the lower-cased sNebo
							// resource in parentheses, e.g. node text T becomes "T (" +
							// lower-cased sNebo + ")".
							ObjectGroup.Header = selectedNode.Text + " (" + CommonCore.Properties.Resources.sNebo.ToLower() + ")";
						}
						break;
					}
					break;
				}
				case TYP.MODULPODLE:
				{
					ShowToolbarPanels();
					LoadModbusDeviceData((PRISTROJMODBUSDATA)selectedNode.Tag);
					break;
				}
				case TYP.LOGICKYBLOK:
				{
					ShowDetailExtraPanels();
					LoadDeviceData((ELCOR2DATA)selectedNode.Tag);
					break;
				}
				case TYP.ClientDaesung:
				{
					ApplyTypeLayout(selectedNode.Tag.Typ);
					ShowDaesungClientData((DAESUNGKLIENTDATA)selectedNode.Tag);
					break;
				}
				case TYP.ClientDsfg:
				{
					// Collapsed first so it never stays open from an earlier node; it reopens only
					// when AllowEdit is set or HaspInfo.jeTovarniKlic is true.
					DsfgEditPanel.Visibility = Visibility.Collapsed;
					bool flag17 = AllowEdit || HaspInfo.jeTovarniKlic;
					if (flag17)
					{
						DsfgEditPanel.Visibility = Visibility.Visible;
					}
					LoadDsfgClientData((DSFGKLIENTDATA)selectedNode.Tag);
					break;
				}
				case TYP.ServerDlms:
				{
					DlmsPanel.Visibility = Visibility.Visible;
					LoadDlmsServerData((DLMSSERVERDATA)selectedNode.Tag);
					break;
				}
				case TYP.HUSTOTA:
				{
					// HUSTOTA reveals no panel in this case; only the loader runs.
					ShowDensityData((HUSTOTADATA)selectedNode.Tag);
					break;
				}
				}
				// From here on the checks use the Tag's class rather than Typ and are not
				// exclusive, so they add to the layout the switch produced.
				bool flag4 = (object)selectedNode.Tag is ZARIZENIDATA;
				if (flag4)
				{
					// && binds tighter than ||, so RYCSTHPRISTROJ passes whatever its hardware
					// attribute is, while other devices need the attribute clear and a Typ other
					// than RTUPRISTROJ.
					bool flag5 = !selectedNode.Tag.Attrib.HardwarePristroje && selectedNode.Tag.Typ != TYP.RTUPRISTROJ || selectedNode.Tag.Typ == TYP.RYCSTHPRISTROJ;
					if (flag5)
					{
						MeasurePanel.Visibility = Visibility.Visible;
						NoMeasureCheck.IsChecked = new bool?(((ZARIZENIDATA)selectedNode.Tag).Bit_Nemerit);
						bool flag6 = selectedNode.Tag.Typ == TYP.RYCSTHPRISTROJ;
						if (flag6)
						{
							// The serial-number row is shown at most once: break leaves the loop
							// on the first non-null FindNode result, and with no child nodes the
							// body never runs.
							for (int i = 0; i < selectedNode.Tag.OwnerTreeNodeStructure.Nodes.Count; i++)
							{
								bool flag7 = host.FindAnalogInput7(ParamTree) != null;
								if (flag7)
								{
									SerialNumberPanel.Visibility = Visibility.Visible;
									SerialNumberText1.Visibility = Visibility.Visible;
									// The serial number is wrapped in parentheses, e.g. 1234 is
									// shown as "(1234)", and empty strings fill the last two
									// ShowStatusText arguments.
									ShowStatusText(SerialNumberText1, CommonCore.Properties.Resources.sVyrobniC + " " + CommonCore.Properties.Resources.sTemperature, string.Format("({0})", ((HWMELCOR2DATA)selectedNode.Tag).VyrobniCisloTeploty), string.Empty, string.Empty);
									break;
								}
							}
						}
						bool flag8 = selectedNode.Tag.Typ == TYP.RYCSTH4WPRISTROJ;
						if (flag8)
						{
							SerialNumberPanel.Visibility = Visibility.Visible;
							SerialNumberText1.Visibility = Visibility.Visible;
							SerialNumberText2.Visibility = Visibility.Visible;
							// The two sensors get labels ending in " 1" and " 2", each followed by
							// its own serial number in parentheses.
							ShowStatusText(SerialNumberText1, CommonCore.Properties.Resources.sVyrobniC + " " + CommonCore.Properties.Resources.sTemperature + " 1", string.Format("({0})", ((TEPLOTA_4WDATA)selectedNode.Tag).VyrobniCisloPT1), string.Empty, string.Empty);
							ShowStatusText(SerialNumberText2, CommonCore.Properties.Resources.sVyrobniC + " " + CommonCore.Properties.Resources.sTemperature + " 2", string.Format("({0})", ((TEPLOTA_4WDATA)selectedNode.Tag).VyrobniCisloPT2), string.Empty, string.Empty);
						}
						bool flag9 = selectedNode.Tag.Typ == TYP.USERDEFINESUPER;
						if (flag9)
						{
							AsyncMessagePanel.Visibility = Visibility.Visible;
							AsyncMessageCheck.IsChecked = new bool?(((ZARIZENIDATA)selectedNode.Tag).Bit_Asynchr_MSG);
							VmCorrectionPanel.Visibility = Visibility.Visible;
							VmCorrectionCheck.IsChecked = new bool?(((ZARIZENIDATA)selectedNode.Tag).Bit_KorekceVm);
						}
					}
					// The toolbar, device data and control states are applied to every
					// ZARIZENIDATA whether or not the measure block above ran, and
					// RefreshControlStates runs after ShowDeviceData.
					ToolbarPanel.Visibility = Visibility.Visible;
					ShowDeviceData(selectedNode.Tag);
					RefreshControlStates((ZARIZENIDATA)selectedNode.Tag);
				}
				bool flag10 = (object)selectedNode.Tag is SYSTEMDATA;
				if (flag10)
				{
					// System nodes call the select and toggle handlers directly with null event
					// args; PeriodPanel is collapsed after OnSelectClick and before
					// OnToggleChecked.
					SectionButton_Click(SelectButton, null);
					PeriodPanel.Visibility = Visibility.Collapsed;
					SystemPanel.Visibility = Visibility.Visible;
					OnToggleChecked(SystemToggle, null);
				}
				bool flag11 = (object)selectedNode.Tag is VELICINADATA;
				if (flag11)
				{
					DatabaseIdPanel.Visibility = Visibility.Visible;
					DatabaseIdText.Text = ((VELICINADATA)selectedNode.Tag).IDVDatabazi.ToString();
					// This replaces any header set earlier, including the one from the STTARIF
					// branch, with the result of dejNazevOznaceni.
					ObjectGroup.Header = CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)((VELICINADATA)selectedNode.Tag));
					NameText.Text = ((OBJEKTCISLODATA)((VELICINADATA)selectedNode.Tag)).Nazev;
					LabelText.Text = ((OBJEKTCISLODATA)((VELICINADATA)selectedNode.Tag)).Oznaceni;
					// SetNameText runs after NameText has received Nazev, so whatever it sets
					// follows that plain name.
					SetNameText(NameText, (VELICINADATA)selectedNode.Tag);
					MainPanel.Visibility = Visibility.Visible;
					SecondaryPanel2.Visibility = Visibility.Visible;
					bool flag12 = (object)selectedNode.Tag is CITACDATA;
					if (flag12)
					{
						UpdateMainReaderHeader((CITACDATA)selectedNode.Tag);
					}
					// Archive panels and flag checkboxes appear only when HaspInfo.jeTovarniKlic
					// is true; otherwise ArchivePanel stays collapsed from the start of the
					// method.
					bool flag13 = HaspInfo.jeTovarniKlic;
					if (flag13)
					{
						ArchivePanel.Visibility = Visibility.Visible;
						// Each archive panel is shown only when umiArchivovat returns true for its
						// TYP_DS kind on this object.
						PamArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.PAM, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						MinArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.MIN, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						BillingArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.FAKTURACNI, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						DayArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.DEN, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						MonthArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.MES, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						BinaryArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.BINARNI, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						StateArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.STAV, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						ExtremeBinArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.EXTREM_BIN, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						ExtremeMinArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.EXTREM_MIN, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						ExtremeDayArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.EXTREM_DEN, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						ExtremeMonthArchivePanel.Visibility = (CommonParam.umiArchivovat(CommonParam.TYP_DS.EXTREM_MES, (OBJEKTCISLODATA)selectedNode.Tag) ? Visibility.Visible : Visibility.Collapsed);
						// Each checkbox gets a bool? built from a plain bool, so it is never left
						// in the indeterminate state.
						DataArchiveCheck.IsChecked = new bool?(((VELICINADATA)selectedNode.Tag).Bit_ArchivDatovy);
						DayArchiveCheck.IsChecked = new bool?(((VELICINADATA)selectedNode.Tag).Bit_ArchivDenni);
						MonthArchiveCheck.IsChecked = new bool?(((VELICINADATA)selectedNode.Tag).Bit_ArchivMesicni);
						BinaryArchiveCheck.IsChecked = new bool?(((VELICINADATA)selectedNode.Tag).Bit_ArchivBinarni);
						ExtremeArchiveCheck.IsChecked = new bool?(((VELICINADATA)selectedNode.Tag).Bit_ArchivExtrem);
						BillingArchiveCheck.IsChecked = new bool?(((VELICINADATA)selectedNode.Tag).Bit_ArchivFakturacni);
						DisplayCheck.IsChecked = new bool?(((VELICINADATA)selectedNode.Tag).Bit_Zobrazovat);
						MetrologicalCheck.IsChecked = new bool?(CommonParam.jeVelicinaMetrologicka(selectedNode.Tag));
						CallCheck.IsChecked = new bool?(CommonParam.dejBoolVolat((OBJEKTCISLODATA)selectedNode.Tag));
						AlarmCheck.IsChecked = new bool?(CommonParam.dejBoolAlarm((OBJEKTCISLODATA)selectedNode.Tag));
						OutputCheck.IsChecked = new bool?(CommonParam.dejBoolVystup((OBJEKTCISLODATA)selectedNode.Tag));
					}
				}
				bool flag14 = (object)selectedNode.Tag is OBJEKTCISLODATA;
				if (flag14)
				{
					NumberPanel.Visibility = Visibility.Visible;
					// Cislo is cast to int and used as the combo box index, so Cislo 3 selects the
					// fourth entry.
					CategoryBox.SelectedIndex = (int)((OBJEKTCISLODATA)selectedNode.Tag).Cislo;
					SecondaryPanel2.Visibility = Visibility.Visible;
					LabelText.Text = ((OBJEKTCISLODATA)selectedNode.Tag).Oznaceni;
					bool flag15 = selectedNode.Tag.Typ == TYP.MODULDIAGNOSTIKA;
					if (flag15)
					{
						// Diagnostics objects still get the label and secondary panel, but the
						// number panel is hidden again.
						NumberPanel.Visibility = Visibility.Collapsed;
					}
				}
				// The parent condition applies to both class checks, so the detail panel stays
				// hidden under a MODULDEFAULTSTATISTICKA parent.
				bool flag16 = ((object)selectedNode.Tag is VELICINADESETINYDATA || (object)selectedNode.Tag is VELICINAJEDNDESETINYDATA) && selectedNode.Tag.Parent.Typ != TYP.MODULDEFAULTSTATISTICKA;
				if (flag16)
				{
					DetailPanel.Visibility = Visibility.Visible;
				}
				// selectedObject is set only after all panels are filled, and the binding and
				// button refreshes follow in that order.
				currentObject = selectedNode.Tag;
				RefreshControlsState();
				RefreshDefaultMarks();
			}
		}
	}
}
