/*
 * Groups the parameter quantities held in ParamTree by their Typ and shows them in a modal
 * ReportWindow. ShowReport filters the tree's entries, sends each quantity into one group list
 * through a switch on its kind, and then passes each list with its group label to BuildRows.
 * BuildRows sorts that list in place and turns every quantity into a four-string row: label,
 * displayed number, name and designation. ShowReport appends those strings column by column to
 * four text fields of one report window, calls AppendLabelTexts after each group and finally opens
 * the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
	public sealed partial class ParameterWindow : Window
	{


		/// <summary>
		/// Collects quantities into groups, writes every group's rows into a single report window
		/// and shows it modally. Groups appear in the order of the BuildRows calls below.
		/// </summary>
		internal void ShowReport()
		{
			// One list per group. The switch adds each quantity to at most one of them.
			List<VELICINADATA> systemObjects = new List<VELICINADATA>();
			List<VELICINADATA> lineObjects = new List<VELICINADATA>();
			List<VELICINADATA> systemBlocks = new List<VELICINADATA>();
			List<VELICINADATA> lineBlocks = new List<VELICINADATA>();
			List<VELICINADATA> textBlocks = new List<VELICINADATA>();
			List<VELICINADATA> miniDevices = new List<VELICINADATA>();
			List<VELICINADATA> transformKnots = new List<VELICINADATA>();
			List<VELICINADATA> overloadObjects = new List<VELICINADATA>();
			List<VELICINADATA> voltageLines = new List<VELICINADATA>();
			List<VELICINADATA> texts = new List<VELICINADATA>();
			List<VELICINADATA> devices = new List<VELICINADATA>();
			List<VELICINADATA> otherObjects = new List<VELICINADATA>();
			// The filter delegate is built on first use and stored in
			// PredicateCache.QuantityEntryFilter, so later calls reuse the same instance. Only
			// entries passing IsQuantityEntry reach the switch.
			foreach (VELICINADATA quantity in ParamTree.ListOfVeliciny(PredicateCache.QuantityEntryFilter ?? (PredicateCache.QuantityEntryFilter = new Func<OBJEKTCISLODATA, bool>(PredicateCache.Shared.IsQuantityEntry))))
			{
				// The switch has no default branch. A Typ value not named in any case is added to
				// no list and never appears in the report.
				switch (quantity.Typ)
				{
					case Telves.Comms.Core.Enums.TYP.SYSTEM_KNOT:
					case Telves.Comms.Core.Enums.TYP.SYSTEM_PHASE:
					case Telves.Comms.Core.Enums.TYP.MAGNETIC_OBJECT:
					case Telves.Comms.Core.Enums.TYP.TRANSFORM_OBJECT:
						systemObjects.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.BRANCH_PHASE:
					case Telves.Comms.Core.Enums.TYP.LINE_PHASE:
					case Telves.Comms.Core.Enums.TYP.MAGNET_LINE:
					case Telves.Comms.Core.Enums.TYP.TRANS_LINE:
					case Telves.Comms.Core.Enums.TYP.LOAD_LINE:
					case Telves.Comms.Core.Enums.TYP.FLUX_LINE:
					case Telves.Comms.Core.Enums.TYP.PROTECT_LINE:
						lineObjects.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.SYSTEM_BLOCK:
						systemBlocks.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.LINE_BLOCK:
					case Telves.Comms.Core.Enums.TYP.FLOW_LINE:
					case Telves.Comms.Core.Enums.TYP.FLOW_BLOCK:
					case Telves.Comms.Core.Enums.TYP.VOLTAGE_BLOCK:
						lineBlocks.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.ELECTRICAL_MINIDEVICE:
						miniDevices.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.TRANS_KNOT:
						transformKnots.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.TEXT_BLOCK:
						textBlocks.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.OVERLOAD_OBJECT:
					case Telves.Comms.Core.Enums.TYP.OVERLOAD_LINE:
						overloadObjects.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.VOLTAGE_LINE:
						voltageLines.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.TEXT:
						texts.Add(quantity);
						break;

					case Telves.Comms.Core.Enums.TYP.ELECTRICAL_DEVICE:
						devices.Add(quantity);
						break;

					// This catch-all set of kinds goes to otherObjects, which is written last,
					// just before the dialog opens.
					case Telves.Comms.Core.Enums.TYP.CLOCK:
					case Telves.Comms.Core.Enums.TYP.FLUX:
					case Telves.Comms.Core.Enums.TYP.STABLE_NODE:
					case Telves.Comms.Core.Enums.TYP.PROTECT_NODE:
					case Telves.Comms.Core.Enums.TYP.PROTECT_NODE1:
					case Telves.Comms.Core.Enums.TYP.UPS_NODE:
					case Telves.Comms.Core.Enums.TYP.THREE_WAY_SWITCH:
					case Telves.Comms.Core.Enums.TYP.TRA_STAB_NODE:
					case Telves.Comms.Core.Enums.TYP.TEXT_LINE:
					case Telves.Comms.Core.Enums.TYP.TRANS_BLOCK:
					case Telves.Comms.Core.Enums.TYP.RELAY_NODE:
					case Telves.Comms.Core.Enums.TYP.METER:
					case Telves.Comms.Core.Enums.TYP.METER_LINE:
					case Telves.Comms.Core.Enums.TYP.SENSOR:
					case Telves.Comms.Core.Enums.TYP.SENSOR_LINE:
					case Telves.Comms.Core.Enums.TYP.CONTACT:
					case Telves.Comms.Core.Enums.TYP.FUSE:
					case Telves.Comms.Core.Enums.TYP.BREAKER:
					case Telves.Comms.Core.Enums.TYP.DISCONNECTOR:
					case Telves.Comms.Core.Enums.TYP.CAPACITOR:
					case Telves.Comms.Core.Enums.TYP.INDUCTOR:
					case Telves.Comms.Core.Enums.TYP.RESISTOR:
					case Telves.Comms.Core.Enums.TYP.GENERATOR:
					case Telves.Comms.Core.Enums.TYP.MOTOR:
					case Telves.Comms.Core.Enums.TYP.BATTERY:
					case Telves.Comms.Core.Enums.TYP.INVERTER:
					case Telves.Comms.Core.Enums.TYP.RECTIFIER:
					case Telves.Comms.Core.Enums.TYP.GROUND:
					case Telves.Comms.Core.Enums.TYP.LABEL:
					case Telves.Comms.Core.Enums.TYP.IMAGE:
					case Telves.Comms.Core.Enums.TYP.FRAME:
					case Telves.Comms.Core.Enums.TYP.ARROW:
					case Telves.Comms.Core.Enums.TYP.COUNTER:
					case Telves.Comms.Core.Enums.TYP.TIMER:
					case Telves.Comms.Core.Enums.TYP.INDICATOR:
					case Telves.Comms.Core.Enums.TYP.ALARM:
					case Telves.Comms.Core.Enums.TYP.SCRIPT:
						otherObjects.Add(quantity);
						break;
				}
			}

			// One window is created per call. Every group below adds its lines to the same four
			// text fields.
			ReportWindow win = new ReportWindow(host);
			// Display order follows these calls, not the order in which the lists are declared.
			// For example, textBlocks comes after lineBlocks, and transformKnots comes after
			// miniDevices.
			foreach (List<string> row in BuildRows(systemObjects, "4c3206f1084e4e96ebfaaa8d402e1d9dc736c76cfc08edb93382dace25c8037d39b4a940e71515fd"))
			{
				// Each row adds exactly one line to each of the four fields, so line n of every
				// column belongs to the same quantity. Adding a line to only some fields would put
				// the columns out of step.
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			// Called after every group, even when the group was empty and added no lines.
			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(lineObjects, "4c3206f1084e4e96ebfaaa8d402e1d9dc605e97cce38a58dac01f080785a11b2e3439a11b8543c38"))
			{
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(systemBlocks, "4c3206f1084e4e96ebfaaa8d402e1d9dc61c9de5c308fe87d6b5d34"))
			{
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(lineBlocks, "4c3206f1084e4e96ebfaaa8d402e1d9dc64fc2390356c0edc20542feb358f47bd"))
			{
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(textBlocks, "4c3206f1084e4e96ebfaaa8d402e1d9dc67ad3f39ce16cd7caa854bff4cb8aeb82"))
			{
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(overloadObjects, Telves.Comms.Core.Enums.TYP.OVERLOAD_OBJECT.ToString()))
			{
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(voltageLines, "4c3206f1084e4e96ebfaaa8d402e1d9dc523c7b06949d60a2a793f11fce3fb4f1"))
			{
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(texts, "4c3206f1084e4e96ebfaaa8d402e1d9dc61e374a1d35474dc79ad331e957e334e"))
			{
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(devices, "4c3206f1084e4e96ebfaaa8d402e1d9dc652f6562732dac456f066b027b5c19521"))
			{
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(miniDevices, "4c3206f1084e4e96ebfaaa8d402e1d9dc652f6562732dac456f066b2bfcaf5f04b"))
			{
				win.firstLineText.Text += row[0] + "\n";
				win.secondLineText.Text += row[1] + "\n";
				win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(transformKnots, "4c3206f1084e4e96ebfaaa8d402e1d9dc658f953458728db494e15f98ff80d962b03e8dfff49cd5c"))
			{
                win.firstLineText.Text += row[0] + "\n";
                win.secondLineText.Text += row[1] + "\n";
                win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();

			foreach (List<string> row in BuildRows(otherObjects, "4c3206f1084e4e96ebfaaa8d402e1d9dc679f8f98d4c2dba7de7f2b58e1e1d3c69b7da7491fbbd7c"))
			{
                win.firstLineText.Text += row[0] + "\n";
                win.secondLineText.Text += row[1] + "\n";
                win.thirdLineText.Text += row[2] + "\n";
				win.fourthLineText.Text += row[3] + "\n";
			}

			win.AppendLabelTexts();
			// ShowDialog blocks until the user closes the report window.
			win.ShowDialog();
		}

		/// <summary>
		/// Turns a group into display rows, ordered by the cached comparison. The caller's list is
		/// reordered as a side effect.
		/// </summary>
		internal List<List<string>> BuildRows(List<VELICINADATA> quantities, string label)
		{
			List<List<string>> Result = new List<List<string>>();

			// List.Sort reorders quantities in place. The comparison delegate is created once and
			// cached in PredicateCache.VelicinaComparer1, the same way as the filter.
			quantities.Sort(PredicateCache.VelicinaComparer1 ?? (PredicateCache.VelicinaComparer1 = new Comparison<VELICINADATA>(PredicateCache.Shared.CompareByNumber)));

			foreach (VELICINADATA quantity in quantities)
			{
				List<string> row =
					new List<string>();

				// The group label repeats in every row, so each line of the first column names its
				// group.
				row.Add(label);
				// The shown number is one higher than the stored Cislo: a Cislo of 0 is shown as
				// "1", and 41 is shown as "42".
				row.Add((quantity.Cislo + 1).ToString());
				row.Add(quantity.Nazev);

				// The designation is the fourth element, which ShowReport appends to
				// fourthLineText.
				row.Add(quantity.Oznaceni);

				Result.Add(row);
			}


			// For an empty input list the result is empty, so the caller's loop adds no lines for
			// that group.
			return (quantities.Count == 0) ? Result : Result;
		}
	}
}
