/*
 * Builds one macro expression string in ResultText from the controls of four modes, then writes it
 * into the equation taken from the selected tree node. ModeSelector decides which panels are
 * visible and which builder runs: UpdateExpressionResult, UpdateTimeResult, ShowQuantityFormula or
 * UpdateFormulaResult. Selection and text events rebuild the string; text events first pass the
 * box through mainWindow.ValidateTextBox. SaveExpression is the one place that copies ResultText
 * into equation.MatVyraz and reparses it. The details report, Generate and Calculate all call it
 * first, so each of them sees the text as it stands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using System.Windows.Input;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using CommonCore;
using KeyManager;

namespace App
{
	/// <summary>
	/// Interaction logic for EquationEditor.xaml
	/// </summary>
	public sealed partial class EquationEditor : Window
	{
		#region Private Member

		/// <summary>
		/// Supplies DetailView, validation, tooltip panels, the clipboard and error display. It is
		/// null until the constructor assigns it, which is why the event handlers test it.
		/// </summary>
		private MainWindow mainWindow;
		/// <summary>
		/// Edited in place: SaveExpression overwrites its MatVyraz and parsed operations, so
		/// changes stay on the tree node's object whether or not OK is pressed.
		/// </summary>
		private ROVNICEDATA equation;
		/// <summary>
		/// Captured before any editing, because SaveExpression later overwrites equation.MatVyraz
		/// in place.
		/// </summary>
		internal string OriginalExpression;

		/// <summary>
		/// Set by Generate and read by Calculate, so it stays null until Generate has been clicked
		/// once. Calculate pairs it with the input values by position.
		/// </summary>
		private List<OBJEKTCISLODATA> usedQuantities;

		#endregion

		/// <summary>
		/// mainWindow must be assigned before PopulateLists and LocalizeTooltips, since both call
		/// into it, and PopulateLists also fires the mode handler.
		/// </summary>
		public EquationEditor(MainWindow parentWindow)
		{
			InitializeComponent();
			
			mainWindow = parentWindow;
			
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			
			PopulateLists();
			
			LocalizeTooltips();

			ApplyImage.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.UPDOWN);

			FirstArgLabel.Content = CommonCore.Properties.Resources.sPozadovanaHodnota + CommonCore.Properties.Resources.sHz;
			SecondArgLabel.Content = CommonCore.Properties.Resources.sPozadovanaHodnota + CommonCore.Properties.Resources.sHz;

			ModeSelector.SelectedIndex = 2;

			// The selected tree node's Tag must be a ROVNICEDATA. Everything that saves or reports
			// works on this object.
			equation = (mainWindow.DetailView.ParamTree.SelectedNode.Tag as ROVNICEDATA);
			OriginalExpression = equation.MatVyraz;
			ResultText.Text = equation.MatVyraz;
			// The licensed panel starts hidden and is shown only when the key flag jeTovarniKlic
			// is true.
			LicensedPanel.Visibility = Visibility.Collapsed; //OVERENI PRO TOVARNI KLIC
			if (AHoHASP.HASP.HaspInfo.jeTovarniKlic)
			{
				LicensedPanel.Visibility = Visibility.Visible;
			}
        }

		/// <summary>
		/// Bound to ApplicationCommands.Help and does nothing, so the command is handled without
		/// any effect.
		/// </summary>
		public void OnPlaceholderExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		private void OnOkClick(object sender, RoutedEventArgs e)
		{
			AcceptAndClose();
		}

		/// <summary>
		/// Setting DialogResult to true makes ShowDialog return true to the caller. It does not
		/// call SaveExpression, so the caller has to read ResultText or the equation itself.
		/// </summary>
		private void AcceptAndClose()
		{
			DialogResult = true;
			Close();
		}

		#region Helpers

		internal void PopulateLists()
		{
			// Item order matters: the mode handler branches on SelectedIndex 0 to 3 in exactly
			// this order.
			ModeSelector.Items.Clear();
            ModeSelector.Items.Add(CommonCore.Properties.Resources.sRegulatory);
			ModeSelector.Items.Add(CommonCore.Properties.Resources.sCasoveSpinani);
            ModeSelector.Items.Add(CommonCore.Properties.Resources.sVystupniImpulsy);
            ModeSelector.Items.Add(CommonCore.Properties.Resources.sProudovyVystup);
			// Selecting index 0 here already fires OnModeSelectionChanged, before the operand
			// boxes below are filled.
			ModeSelector.SelectedIndex = 0;

			// Each symbol is plain text. Picking one copies it to SymbolText, and the apply image
			// puts it on the clipboard.
			SymbolList.Items.Clear();
			SymbolList.Items.Add(CommonCore.Properties.Resources.s1);
			SymbolList.Items.Add(CommonCore.Properties.Resources.s2);
			SymbolList.Items.Add(CommonCore.Properties.Resources.s3);
			SymbolList.Items.Add(CommonCore.Properties.Resources.s4);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sEVST1);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sPrUK1);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sPrUK2);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sPrUK3);
			
			SymbolList.Items.Add(CommonCore.Properties.Resources.sCAS1);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sCAS2);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sCAS3);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sCAS4);

			SymbolList.Items.Add(CommonCore.Properties.Resources.sTH1);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sTH2);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sTH3);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sTH4);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sTH5);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sTH6);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sTH7);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sTH8);

			SymbolList.Items.Add(CommonCore.Properties.Resources.sSTL1);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sSTL2);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sSTL3);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sSTL4);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sSTL5);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sSTL6);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sSTL7);
			
			SymbolList.Items.Add(CommonCore.Properties.Resources.sALARM);
			

			SymbolList.Items.Add(CommonCore.Properties.Resources.sCNTR);
			
			SymbolList.Items.Add(CommonCore.Properties.Resources.sEVM1);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sEVM2);
			SymbolList.Items.Add(CommonCore.Properties.Resources.sEVM3);

			SymbolList.SelectedIndex = 0;

			// The pulse quantity list comes from the VELICINA quantities. A throwaway Label is
			// passed because FillInputCombo asks for one.
			mainWindow.DetailView.FillInputCombo(Telves.Comms.Core.Enums.TYP.cCTR, new Label(), QuantityBox);
			QuantityBox.SelectedIndex = 0;

			// OperandOneBox and FunctionBox are filled from BuildFilteredQuantityNodes. OperandTwoBox gets
			// BuildQuantityNodes, so the second regulator operand is always chosen from the load
			// set.
			mainWindow.FillComboBox(OperandOneBox, CommonCore.CommonParam.Dict_Vazby(mainWindow.DetailView.BuildFilteredQuantityNodes()));
			mainWindow.FillComboBox(FunctionBox, CommonCore.CommonParam.Dict_Vazby(mainWindow.DetailView.BuildFilteredQuantityNodes()));
			mainWindow.FillComboBox(OperandTwoBox, CommonCore.CommonParam.Dict_Vazby(mainWindow.DetailView.BuildQuantityNodes()));

			// Setting these indexes fires the selection handlers, which rebuild ResultText for the
			// mode that is current.
			OperandOneBox.SelectedIndex = 0;
			FunctionBox.SelectedIndex = 0;
			OperandTwoBox.SelectedIndex = 0;
		}

		#endregion

		/// <summary>
		/// Handles the SelectionChanged event of the ModeSelector control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void OnModeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Every mode change first collapses all mode panels and radios, then shows only what
			// the selected index needs. No panel from an earlier mode stays visible.
			OkButton.IsEnabled = true;

			CommonPanel.Visibility = Visibility.Visible;

			DirectRadio.Visibility = Visibility.Collapsed;
			ManualRadio.Visibility = Visibility.Collapsed;
			IntervalTimeRadio.Visibility = Visibility.Collapsed;
			TotalTimeRadio.Visibility = Visibility.Collapsed;
			PulsePanel.Visibility = Visibility.Collapsed;
			FirstDetailPanel.Visibility = Visibility.Collapsed;
			SecondDetailPanel.Visibility = Visibility.Collapsed;

			TimePanel.Visibility = Visibility.Collapsed;
			FormulaPanel.Visibility = Visibility.Collapsed;

			//spinani
			if (ModeSelector.SelectedIndex == 0)
			{
				DirectRadio.Visibility = Visibility.Visible;
				ManualRadio.Visibility = Visibility.Visible;

				// Checked is raised only when IsChecked changes. If DirectRadio was already
				// checked, no event comes, so the next line calls the handler directly to lay out
				// the panels.
				DirectRadio.IsChecked = true;
				// Rucni vyvolani eventu
				OnModeRadioChecked(DirectRadio, null);

				// Builds the Direct formula straight away from the current operand boxes and value
				// texts.
				UpdateExpressionResult();
			}

			//casove spinani
			if (ModeSelector.SelectedIndex == 1)
			{
				// This may raise Checked, which also calls UpdateTimeResult. The explicit call
				// below covers the case where it was already checked.
				IntervalTimeRadio.IsChecked = true;

				IntervalTimeRadio.Visibility = Visibility.Visible;
				TotalTimeRadio.Visibility = Visibility.Visible;

				TimePanel.Visibility = Visibility.Visible;

				UpdateTimeResult();
			}

			//vystupni impulsy
			if (ModeSelector.SelectedIndex == 2)
			{
				// Pulse mode hides the radio row completely. ResultText is taken over by the
				// formula for the chosen quantity.
				PulsePanel.Visibility = Visibility.Visible;

				//Skryti rozhravi pro Relize
				CommonPanel.Visibility = Visibility.Collapsed;

				ShowQuantityFormula();
			}

			//Proudovy vystup
			if (ModeSelector.SelectedIndex == 3)
			{
				///nastavní pro proudový vystuo
				FormulaPanel.Visibility = Visibility.Visible;
				// Current-output mode only rewrites ResultText once both argument boxes hold text.
				// They start empty, so the previous text stays until then.
				CommonPanel.Visibility = Visibility.Collapsed;
				UpdateFormulaResult();
			}
		}

		/// <summary>
		/// Handles the Checked event of the RadioButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void OnModeRadioChecked(object sender, RoutedEventArgs e)
		{
			//Schovam vse
			SubModePanel.Visibility = Visibility.Collapsed;
			// The handler also runs for IntervalTimeRadio and TotalTimeRadio and is called
			// directly with a null e, so it resets every detail panel before deciding.
			FirstDetailPanel.Visibility = Visibility.Collapsed;
			SecondDetailPanel.Visibility = Visibility.Collapsed;

			SubOptionPanel.Visibility = Visibility.Collapsed;
			ReferencePanel.Visibility = Visibility.Collapsed;
			RangePanel.Visibility = Visibility.Collapsed;
			RangeDetailPanel.Visibility = Visibility.Collapsed;
			CoefficientPanel.Visibility = Visibility.Collapsed;

			// Both the sender and IsChecked are tested, so only the radio that just became checked
			// changes the layout.
			if (sender == DirectRadio && DirectRadio.IsChecked.GetValueOrDefault())
			{
				FirstDetailPanel.Visibility = Visibility.Visible;
				SecondDetailPanel.Visibility = Visibility.Visible;
			}
			if (sender == ManualRadio && ManualRadio.IsChecked.GetValueOrDefault())
			{
				// Manual mode always starts on the first sub-mode. The handler is called directly
				// because Checked does not fire if SubRadioFirst was already checked.
				SubModePanel.Visibility = Visibility.Visible;
				//Rucni vyvolani eventu
				SubRadioFirst.IsChecked = true;
				OnSubModeRadioChecked(SubRadioFirst, null);
			}
			// The time radios only rebuild the time expression. TimePanel itself is shown by the
			// mode handler.
			if (sender == IntervalTimeRadio && IntervalTimeRadio.IsChecked.GetValueOrDefault() ||
				sender == TotalTimeRadio && TotalTimeRadio.IsChecked.GetValueOrDefault()) UpdateTimeResult();
		}

		private void OnSubModeRadioChecked(object sender, RoutedEventArgs e)
		{
			//Schovam vse
			if (ManualRadio.IsChecked.GetValueOrDefault())
			{
				// This does nothing unless ManualRadio is checked, and only Checked is subscribed,
				// so unchecking a sub-mode radio has no effect.
				SubModePanel.Visibility = Visibility.Visible;
				SubOptionPanel.Visibility = Visibility.Collapsed;
				ReferencePanel.Visibility = Visibility.Collapsed;
				RangePanel.Visibility = Visibility.Collapsed;
				RangeDetailPanel.Visibility = Visibility.Collapsed;
				CoefficientPanel.Visibility = Visibility.Collapsed;
				FirstDetailPanel.Visibility = Visibility.Collapsed;

				// The first sub-mode needs the reference value plus the first quantity and value.
				// The second needs torque, step and coefficient instead of the reference.
				if (sender == SubRadioFirst && SubRadioFirst.IsChecked.GetValueOrDefault())
				{
					SubOptionPanel.Visibility = Visibility.Visible;
					ReferencePanel.Visibility = Visibility.Visible;
					FirstDetailPanel.Visibility = Visibility.Visible;
				}

				if (sender == SubRadioSecond && SubRadioSecond.IsChecked.GetValueOrDefault())
				{
					SubOptionPanel.Visibility = Visibility.Visible;
					RangePanel.Visibility = Visibility.Visible;
					RangeDetailPanel.Visibility = Visibility.Visible;
					CoefficientPanel.Visibility = Visibility.Visible;

					FirstDetailPanel.Visibility = Visibility.Visible;
				}
			}
		}

		private void OnQuantitySelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Rebuilds the pulse formula whenever the pulse quantity changes.
			ShowQuantityFormula();
		}

		private void OnFormulaArgTextChanged(object sender, TextChangedEventArgs e)
		{
			// Text is validated as a number, and the formula is rebuilt only when
			// validation reports no error.
			if (mainWindow != null && !mainWindow.ValidateTextBox(sender as TextBox, DisplayMode.FieldIndex.INT).HasError)
				UpdateFormulaResult();
		}

		private void OnTimeTextChanged(object sender, TextChangedEventArgs e)
		{
			// The same gate as the formula arguments. A box that fails validation leaves the
			// previous time expression in ResultText.
			if (mainWindow != null && !mainWindow.ValidateTextBox(sender as TextBox, DisplayMode.FieldIndex.INT).HasError)
				UpdateTimeResult();
		}

		private void OnRegulatorTextChanged(object sender, TextChangedEventArgs e)
		{
			// Shared by the first value, second value, reference, torque, step and coefficient
			// boxes. Any one of them rebuilds the regulator formula once it validates.
			if (mainWindow != null && !mainWindow.ValidateTextBox(sender as TextBox, DisplayMode.FieldIndex.INT).HasError)
				UpdateExpressionResult();
		}

		internal void ShowQuantityFormula()
		{
			// With no selection, ResultText is left untouched.
			if (QuantityBox.SelectedItem != null)
			{
				VELICINADATA tmpID = (QuantityBox.SelectedItem as ComboBoxItem).Tag as VELICINADATA;
				// An item whose Tag is not a VELICINADATA clears the result instead of building a
				// formula.
				if (tmpID != null)
				{
					String sEntita = mainWindow.DetailView.BuildValueText(tmpID);
					ResultText.Text = sEntita;
				}
				else
				{
					ResultText.Text = string.Empty;
				}
			}
		}

		internal void UpdateFormulaResult()
		{
			double _fArg1, _fArg2;
			if (mainWindow != null && FirstArgText != null && SecondArgText != null &&
				double.TryParse(FirstArgText.Text, out _fArg1) && double.TryParse(SecondArgText.Text, out _fArg2))
				ResultText.Text = mainWindow.DetailView.BuildScaleFormula(FunctionBox, _fArg1, _fArg2);
		}

		/// <summary>
		/// Builds the regulator expression for whichever of DirectRadio or ManualRadio is checked.
		/// Both blocks test their own radio, so with neither checked ResultText is unchanged.
		/// </summary>
		internal void UpdateExpressionResult()
		{
			if (mainWindow != null)
			{
				if (DirectRadio.IsChecked.GetValueOrDefault())
				{
					if (OperandOneBox.SelectedItem != null && OperandTwoBox.SelectedItem != null)
					{
						// If the Tag is not a VELICINADATA, the operand text stays empty and the
						// formula is built with a blank quantity.
						VELICINADATA tmpCisloL = (OperandOneBox.SelectedItem as ComboBoxItem).Tag as VELICINADATA;
						string _sCislo1 = string.Empty;
						string _sCislo2 = string.Empty;

						if (tmpCisloL != null)
						{
							_sCislo1 = mainWindow.DetailView.GetDisplayLabel(DisplayMode.EquationPart.MOTOR, tmpCisloL);
						}

						if (OperandTwoBox.SelectedItem != null)
						{
							VELICINADATA tmpCisloLoad = (OperandTwoBox.SelectedItem as ComboBoxItem).Tag as VELICINADATA;

							if (tmpCisloLoad != null)
							{
								// Both operands use the MOTOR equation part, including the one
								// taken from the load list.
								_sCislo2 = mainWindow.DetailView.GetDisplayLabel(DisplayMode.EquationPart.MOTOR, tmpCisloLoad);
							}
						}

						//Moment setrvačnosti
						double _fInertia;
						double _fLoad;

						// The factor simplifies to inertia plus half the load. For example, first
						// value 2 and second value 4 give 2 - 2 + 4 = 4, so the text is "A*(4)-B".
						// Numbers print with the current culture's decimal separator.
						if (double.TryParse(FirstValueText.Text, out _fInertia) && double.TryParse(SecondValueText.Text, out _fLoad))
							ResultText.Text = _sCislo1 + "*(" + (_fInertia - _fLoad / 2.0 + _fLoad) + ")-" + _sCislo2;
					}
					else {
						ResultText.Text = CommonCore.Properties.Resources.sSpatnyFormat;
					}
				}

				//Rucni pomoci parametru
				if (ManualRadio.IsChecked.GetValueOrDefault())
				{
					if (OperandOneBox.SelectedItem != null)
					{
						VELICINADATA tmpCislo = (OperandOneBox.SelectedItem as ComboBoxItem).Tag as VELICINADATA;
						string _sCislo1 = string.Empty;
						// _iPuv is always 0, so it adds nothing to the coefficients below.
						int _iPuv = 0;

						if (tmpCislo != null)
						{
							_sCislo1 = mainWindow.DetailView.GetDisplayLabel(DisplayMode.EquationPart.MOTOR, tmpCislo);
						}

						//Delta pomoci rychlosti 0-max
						if (SubRadioFirst.IsChecked.GetValueOrDefault())
						{
							double _fMaxRychlost;
							double _fZpMax;

							// The coefficient is -1 divided by the reference. For example,
							// reference 4 and value 1500 give "-0.25*(A)*1500". A reference of 0
							// produces a double infinity, not an exception.
							if (double.TryParse(FirstValueText.Text, out _fMaxRychlost) && double.TryParse(ReferenceText.Text, out _fZpMax))
								ResultText.Text = (-_iPuv + (-1.0 / _fZpMax)).ToString() + "*" +
									"(" + _sCislo1 + ")*" + _fMaxRychlost;
						}

						//Delta pomoci podminky MK < 0.01 M
						if (SubRadioSecond.IsChecked.GetValueOrDefault())
						{
							double _fMaxRychlost, _fMoment;
							// RangeStepText feeds _fK and CoefficientText feeds _fP.
							double _fK, _fP;

							// The coefficient is -(torque / coefficient / step). For example,
							// torque 10, coefficient 2 and step 5 give -1, so the text is
							// "-1*(A)*1500".
							if (double.TryParse(FirstValueText.Text, out _fMaxRychlost) && double.TryParse(RangeValueText.Text, out _fMoment) &&
								double.TryParse(RangeStepText.Text, out _fK) && double.TryParse(CoefficientText.Text, out _fP))
								ResultText.Text = (-_iPuv + (-(_fMoment / _fP / _fK))).ToString() + "*" +
									"(" + _sCislo1 + ")*" + _fMaxRychlost;
						}
					}
					else
					{
						ResultText.Text = CommonCore.Properties.Resources.sSpatnyFormat;
					}
				}
			}
		}

		internal void UpdateTimeResult()
		{
			// All six boxes are converted to seconds on every call, whichever time radio is
			// checked.
			if (mainWindow != null)
			{
				double _fHod, _fMin, _fSek;
				double _fHod2, _fMin2, _fSek2;
				if (!double.TryParse(FirstHoursText.Text, out _fHod) || !double.TryParse(FirstMinutesText.Text, out _fMin) ||
					!double.TryParse(FirstSecondsText.Text, out _fSek) || !double.TryParse(SecondHoursText.Text, out _fHod2) ||
					!double.TryParse(SecondMinutesText.Text, out _fMin2) || !double.TryParse(SecondSecondsText.Text, out _fSek2))
					return;

				if (IntervalTimeRadio.IsChecked.GetValueOrDefault())
				{
					// Each row becomes seconds as h*3600 + min*60 + s. For example, 1 h 2 min 3 s
					// and 0 h 1 min 0 s give "T3723-T60".
					ResultText.Text = "T" + (_fHod * 3600.0 + _fMin * 60.0 + _fSek).ToString() + 
						"-T" + (_fHod2 * 3600.0 + _fMin2 * 60.0 + _fSek2).ToString();
				}

				if (TotalTimeRadio.IsChecked.GetValueOrDefault())
				{
					// The first term is the sum of both rows and the second is the first row
					// alone. With the same inputs this gives "(T3783-T3723)".
					ResultText.Text = "(T" + ((_fHod + _fHod2) * 3600.0 + (_fMin + _fMin2) * 60.0 + _fSek + _fSek2).ToString() + 
						"-T" + (_fHod * 3600.0 + _fMin * 60.0 + _fSek).ToString() + ")";
				}
			}
		}

		#region HELP WINDOW

		/// <summary>
		/// Handles the SelectionChanged event of the FunctionBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void OnFunctionSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// A new function rebuilds the current-output formula with the argument texts already
			// entered.
			UpdateFormulaResult();
		}

		/// <summary>
		/// Handles the SelectionChanged event of the OperandOneBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void OnOperandOneSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Runs the full regulator rebuild. Outside the regulator mode no radio matches, so
			// nothing changes.
			UpdateExpressionResult();
		}
		/// <summary>
		/// Handles the SelectionChanged event of the OperandTwoBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void OnOperandTwoSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateExpressionResult();
		}

		internal void LocalizeTooltips()
		{
			// Uses one resource pair when CultureHelper.JeCestina is true and the En-suffixed pair
			// otherwise.
			if (CommonCore.CultureHelper.JeCestina)
			{
				HelpImageLeft.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.USERDEF);
				HelpImageRight.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.RELI);
			}
			else
			{
				HelpImageLeft.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.USERDEFEn);
				HelpImageRight.ToolTip = mainWindow.CreateWarningPanel(CommonCore.Properties.Resources.RELIEn);
			}
		}

		private void OnSymbolSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SymbolText is read-only, so this handler is the only way its text changes.
			if(SymbolList.SelectedItem != null) SymbolText.Text = SymbolList.SelectedItem.ToString();
		}

		/// <summary>
		/// Handles the MouseLeftButtonDown event of the ApplyImage control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnApplyImageMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Copies whatever symbol is shown, through the main window's clipboard helper.
			mainWindow.CopyToClipboard(SymbolText.Text);
		}

		/// <summary>
		/// Handles the Click event of the button control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void OnDetailsClick(object sender, RoutedEventArgs e)
		{
			// ReportWindow shows the parsed operations as seven text columns: operand 1, its type,
			// operation, operand 2, its type, result and result type.
			var okno = new ReportWindow(mainWindow);

			okno.macroRow.Visibility = Visibility.Collapsed;

			// Saving first reparses ResultText, so the report and the title show the current text
			// rather than the stored one.
			SaveExpression();

			//Naplni okno
			okno.Title = CommonCore.Properties.Resources.sRovnice + "\"" + equation.MatVyraz + "\"";
			okno.firstLineText.Text += CommonCore.Properties.Resources.sOperand1 + ":" + Environment.NewLine;
			okno.secondLineText.Text += CommonCore.Properties.Resources.sTyp + ":" + Environment.NewLine;
			okno.thirdLineText.Text += CommonCore.Properties.Resources.sOperace + ":" + Environment.NewLine;
			okno.fourthLineText.Text += CommonCore.Properties.Resources.sOperand2 + ":" + Environment.NewLine;
			okno.fifthLineText.Text += CommonCore.Properties.Resources.sTyp + ":" + Environment.NewLine;
			okno.sixthLineText.Text += CommonCore.Properties.Resources.sVysledek + ":" + Environment.NewLine;
			okno.seventhLineText.Text += CommonCore.Properties.Resources.sTyp + ":" + Environment.NewLine;

			//Smyčka vypíše operace vyrazu
			for (int i = 0; i < equation.VyjadreniVyrazu.Count; i++)
			{
				// Each MATOPERACE becomes one row across all seven columns.
				MATOPERACE vyraz = equation.VyjadreniVyrazu[i];

				//Nekonzistentní výraz
				if (equation.PocetOperaci != equation.PocetOperaciTelaPodminky)
				{
					// Section headers are inserted only when PocetOperaci differs from
					// PocetOperaciTelaPodminky. For example, PocetOperaciPodminky 2 and
					// PocetOperaciTelaPodminky 3 put headers before operations 0, 2 and 5.
					if (i == 0)
					{
						okno.firstLineText.Text += Telves.Comms.Core.ResourceString.GetString("RB9500");
						okno.AppendLabelTexts();
					}
					if (i == equation.PocetOperaciPodminky)
					{
						okno.firstLineText.Text += Telves.Comms.Core.ResourceString.GetString("RB9501");
						okno.AppendLabelTexts();
					}
					if (i == equation.PocetOperaciPodminky + equation.PocetOperaciTelaPodminky)
					{
						okno.firstLineText.Text += Telves.Comms.Core.ResourceString.GetString("RB9499");
						okno.AppendLabelTexts();
					}
				}

				//Vypisu prvni operand
				AppendOperandText(vyraz.Operand1, vyraz.TypOperandu1, okno.firstLineText);
				// The operand's descriptive text goes in the first column and its value type in
				// the second.
				okno.secondLineText.Text += vyraz.TypOperandu1.Val.ToString();

				//operace
				okno.thirdLineText.Text += Telves.Comms.Core.Constants.sTYPOPERACE[vyraz.TypOperace];

				//Vypisu druhy operand
				AppendOperandText(vyraz.Operand2, vyraz.TypOperandu2, okno.fourthLineText);
				okno.fifthLineText.Text += vyraz.TypOperandu2.Val.ToString();

				//vysledek
				okno.sixthLineText.Text += "$" + vyraz.TypVysledku.Index.ToString() + "(";
				// The result is written as "$" followed by the result index and an opening
				// bracket.
				okno.seventhLineText.Text += vyraz.TypVysledku.Val.ToString();

				// Called once per operation after all columns of the row are filled.
				okno.AppendLabelTexts();
			}
			okno.ShowDialog();
		}

		/// <summary>
		/// Appends a readable description of one operand to the target column. Object operands are
		/// named by their Oznaceni, and the others are described by operand kind.
		/// </summary>
		private void AppendOperandText(ADRESATYPCISLO operand, TYPOPERAND operandType, TextBlock target)
		{
			// A referenced object wins: parameter, value and macro-quantity operands print their
			// kind followed by the quoted Oznaceni.
			if (operand.TypCisloObjekt != null)
			{
				if (operandType.Oper == Telves.Comms.Core.Enums.TYPOPER.PARAMETR) target.Text += CommonCore.Properties.Resources.sParametr;
                if (operandType.Oper == Telves.Comms.Core.Enums.TYPOPER.VELICINA) target.Text += CommonCore.Properties.Resources.sHodnotaParametru;
				if (operandType.Oper == Telves.Comms.Core.Enums.TYPOPER.MAKROVELICINA) target.Text += CommonCore.Properties.Resources.sMakroVelicina;

				target.Text += ": \"" + operand.TypCisloObjekt.Oznaceni + "\"" + Environment.NewLine;
			}
			else
			{
				byte iIndex = 0;
				// For a constant, the shown value is the operand type's Index, not Hodnota.
				if (operandType.Oper == Telves.Comms.Core.Enums.TYPOPER.KONSTANTA) target.Text += CommonCore.Properties.Resources.sHodnota + " = " + (iIndex = operandType.Index) + "\n";


				if (operandType.Oper == Telves.Comms.Core.Enums.TYPOPER.BOOL)
				{
					if (operandType.Val == Telves.Comms.Core.Enums.TYPVAL.FLOAT)
					{
						// GetBytes and ToSingle or ToInt32 reinterpret the raw bits of Hodnota,
						// reading from byte 0, rather than converting the number.
						target.Text += BitConverter.ToSingle(BitConverter.GetBytes(operand.Hodnota), 0) + CommonCore.Properties.Resources.sZacatekZavorky;
					}
					else
					{
						target.Text += BitConverter.ToInt32(BitConverter.GetBytes(operand.Hodnota), 0) + CommonCore.Properties.Resources.sZacatekZavorky;
					}
				}

				if (operandType.Oper == Telves.Comms.Core.Enums.TYPOPER.RAMPA)
				{
					// Only ramp indexes 0 and 1 have a text. Other indexes add nothing.
					switch (operandType.Index)
					{
						case 0: target.Text += CommonCore.Properties.Resources.sVychoziNeboZadanaRampa; break;
                        case 1: target.Text += CommonCore.Properties.Resources.sRampaPodleConst; break;
						default: break;
					}
				}

				if (operandType.Oper == Telves.Comms.Core.Enums.TYPOPER.TIMER)
				{
					// Each timer address in the switch maps to one resource text. Any other
					// address adds nothing to the column.
					switch (operand.Adresa)
					{
                        case 312: target.Text += CommonCore.Properties.Resources.sCasNaPrvnimPozadavku; break;
                        case 313: target.Text += CommonCore.Properties.Resources.sCasPoslednihoPozadavku; break;
                        case 314: target.Text += CommonCore.Properties.Resources.sCasPrvnihoPozadavku_EVST1; break;
                        case 315: target.Text += CommonCore.Properties.Resources.sCasPoslednihoPozadavku_EVST1; break;
                        case 316: target.Text += CommonCore.Properties.Resources.sCasPrvnihoPozadavku_EVM; break;
                        case 317: target.Text += CommonCore.Properties.Resources.sCasPoslednihoPozadavku_EVM; break;
                        case 318: target.Text += CommonCore.Properties.Resources.sCasPrvnihoPozadavku_PrM; break;
                        case 319: target.Text += CommonCore.Properties.Resources.sCasPoslednihoPozadavku_PrM; break;
                        case 321: target.Text += CommonCore.Properties.Resources.sCasPrvnihoRestartu; break;
                        case 322: target.Text += CommonCore.Properties.Resources.sCasPoslednihoRestartu; break;
                        case 323: target.Text += CommonCore.Properties.Resources.sCasRozbehu; break;
                        case 324: target.Text += CommonCore.Properties.Resources.sCasBrzdeni; break;
						default: break;
					}
				}
			}
		}
		#endregion

		#region LIMIT VELICIN

		/// <summary>
		/// Handles the Click event of the GenerateButton and CalculateButton controls.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void OnLimitButtonClick(object sender, RoutedEventArgs e)
		{
			// One handler serves both buttons. Generate must run before Calculate, because
			// Calculate reads the usedQuantities that Generate sets.
			if (sender == GenerateButton)
			{
				//Vytvori se vyraz
				SaveExpression();

				// PouziteVeliciny is read after saving, so the inputs match the quantities in the
				// current expression.
				usedQuantities = equation.PouziteVeliciny();

				// Clearing first removes the rows of an earlier Generate, so there is only ever
				// one row per quantity.
				InputsPanel.Children.Clear();

				for (int i = 0; i < usedQuantities.Count; i++)
				{
					StackPanel sp = new StackPanel() { Orientation = Orientation.Horizontal };
					Label label = new Label() { Content = usedQuantities[i].Oznaceni };
					// The default inputs count up from 1: the first quantity gets 1, the second 2,
					// and so on.
					TextBox textBox = new TextBox() { Text = (i + 1).ToString(), Width = 100, Margin = new Thickness(5) };
					// Every new box is wired to the validator, which can disable Calculate.
					textBox.TextChanged += new TextChangedEventHandler(OnInputValueTextChanged);

					sp.Children.Add(label);
					sp.Children.Add(textBox);

					InputsPanel.Children.Add(sp);
				}
			}

			if (sender == CalculateButton)
			{
				//Vytvori se vyraz
				SaveExpression();

				// Values come back in the order of the rows, which is the order of usedQuantities
				// from the last Generate.
				List<double> _dHodnotyList = ReadInputValues(InputsPanel);

				// Vypocti pairs the quantities with the values by position.
				double v = equation.Vypocti(usedQuantities, _dHodnotyList);

				CalculatedLabel.Content = CommonCore.Properties.Resources.sVypocet + v.ToString();
			}
		}

		public List<double> ReadInputValues(StackPanel InputsPanel)
		{
			// The list is built only from TextBoxes nested one level down in the row panels. The
			// labels are ignored.
			List<double> _dHodnotyList = new List<double>();

			//Prevod hodnot do StackPanelu
			foreach (UIElement element in InputsPanel.Children)
			{
				StackPanel _StackPanel = element as StackPanel;

				if (_StackPanel != null)
				{
					foreach (UIElement _element in _StackPanel.Children)
					{
						TextBox _TextBox = _element as TextBox;
						if (_TextBox != null)
						{
							double _dHodnota;
							// Commas become dots and the text is parsed with the invariant
							// culture, so "1,5" gives 1.5. Text that does not parse is skipped,
							// which makes the list shorter than the number of rows.
							if (double.TryParse(_TextBox.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _dHodnota))
								_dHodnotyList.Add(_dHodnota);
						}
					}
				}
			}

			return _dHodnotyList;
		}

		/// <summary>
		/// Writes ResultText into equation.MatVyraz and rebuilds the parsed operations with
		/// UpravVyjadreniVyrazu.
		/// </summary>
		internal void SaveExpression()
		{
			equation.MatVyraz = ResultText.Text;

			string _sErrorString;
			Telves.Comms.Core.DataFabric.PARAM.TreeErrorList errors = equation.UpravVyjadreniVyrazu();
			_sErrorString = string.Empty;
			// All parse errors are joined, one per line, into a single message. The new text stays
			// in MatVyraz even when there are errors.
			if (errors.Chyby.Count > 0)
			{
				foreach (Telves.Comms.Core.DataFabric.PARAM.TreeErrorList.Chyba chyba in errors.Chyby)
				{
					_sErrorString += chyba.Message + "\n";
				}
				mainWindow.ShowError(_sErrorString);
			}
		}

		private void OnInputValueTextChanged(object sender, TextChangedEventArgs e)
		{
			// Calculate is disabled first and enabled again only if this box validates and every
			// row holds a number. One bad box disables Calculate until it is corrected.
			this.CalculateButton.IsEnabled = false;

			if (mainWindow != null && !mainWindow.ValidateTextBox(sender as TextBox, DisplayMode.FieldIndex.INT).HasError &&
				ReadInputValues(InputsPanel).Count == InputsPanel.Children.Count)
				this.CalculateButton.IsEnabled = true;
		}

		#endregion
	}
}
