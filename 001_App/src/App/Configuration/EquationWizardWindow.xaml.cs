/*
 * A modal WPF dialog that helps build the MatVyraz text of the ROVNICEDATA attached to the tree
 * node selected in the main window. A mode combo picks one of four builders.
 * ModeCombo_SelectionChanged shows that builder's panels and calls its update method:
 * UpdateFormula, UpdateTimeResult, UpdateQuantityFormula or UpdateRangeResult. Each of these
 * rebuilds resultText from the current controls, and the text and combo handlers call them again
 * on every edit. The owner MainWindow, held in mainWindow, supplies combo contents, field
 * validation, labels and formula builders, so every handler goes through it. The edit button
 * writes resultText back into the equation, reparses it and lists its operations in an
 * ExportDialog.
 */
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using CommonCore;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace App.Configuration
{
    public sealed partial class EquationWizardWindow : Window
    {
        /// <summary>
        /// Owner window. Combo filling, field parsing, labels and tooltips all go through it. The
        /// text handlers check it for null so that an event raised before the constructor assigns
        /// it does nothing.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// The tree node's own equation object, not a copy made here. EditButton_Click writes
        /// resultText and the reparsed operation data straight into it.
        /// </summary>
        private ROVNICEDATA equation;
        /// <summary>
        /// Holds MatVyraz as it was when the window opened. Later edits go to resultText, not here.
        /// </summary>
        internal string expression;
        public EquationWizardWindow(MainWindow owner)
        {
            // mainWindow must be assigned before PopulateComboBoxes, UpdateHelpTooltips and the
            // tooltip below run, because all of them dereference it.
            InitializeComponent();
            mainWindow = owner;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            PopulateComboBoxes();
            UpdateHelpTooltips();
            editImage.ToolTip = mainWindow.CreateErrorBanner(ResourceStrings.jj(-103223330));
            requiredValueLabel.Content = CommonCore.Properties.Resources.sPozadovanaHodnota + ResourceStrings.jj(-103221517);
            upperBoundLabel.Content = CommonCore.Properties.Resources.sPozadovanaHodnota + ResourceStrings.jj(-103221553);
            // Index 2 opens the window in the third builder. If the selection-change handler is
            // wired, this replaces the index 0 that PopulateComboBoxes chose.
            modeCombo.SelectedIndex = 2;
            // The selected node must exist and carry a ROVNICEDATA in its Tag. Otherwise the cast
            // or member access throws and the window is not built.
            equation = (ROVNICEDATA)mainWindow.MainDetail.Tree.SelectedNode.Tag;
            expression = equation.MatVyraz;
            // Runs after the mode selection, so the stored expression replaces whatever an earlier
            // selection change computed into resultText.
            resultText.Text = equation.MatVyraz;
        }
        public void HandleEmptyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
        public void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            AcceptAndClose();
        }
        /// <summary>
        /// Setting DialogResult to true tells the ShowDialog caller that the user accepted. WPF
        /// allows this only while the window is shown modally, and throws otherwise.
        /// </summary>
        private void AcceptAndClose()
        {
            DialogResult = true;
            Close();
        }
        /// <summary>
        /// Resets every optional panel to hidden and then reveals only what the chosen index needs.
        /// Because the reset always runs first, panels never stay visible after switching mode. An
        /// index of -1, as after Items.Clear, ends with only regulatorPanel visible and OK enabled.
        /// </summary>
        private void ModeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            okButton.IsEnabled = true;
            regulatorPanel.Visibility = Visibility.Visible;
            firstOptionRadio.Visibility = Visibility.Hidden;
            secondOptionRadio.Visibility = Visibility.Hidden;
            thirdOptionRadio.Visibility = Visibility.Hidden;
            fourthOptionRadio.Visibility = Visibility.Hidden;
            quantityPanel.Visibility = Visibility.Hidden;
            valuePanel.Visibility = Visibility.Hidden;
            bindingPanel.Visibility = Visibility.Hidden;
            timePanel.Visibility = Visibility.Hidden;
            rangePanel.Visibility = Visibility.Hidden;
            if (modeCombo.SelectedIndex == 0)
            {
                firstOptionRadio.Visibility = Visibility.Visible;
                secondOptionRadio.Visibility = Visibility.Visible;
                // WPF raises Checked only when the value changes, so the handler is called
                // directly. This makes sure the value and binding panels show even when
                // firstOptionRadio was already checked.
                firstOptionRadio.IsChecked = true;
                OptionRadio_Checked(firstOptionRadio, null);
                UpdateFormula();
            }
            if (modeCombo.SelectedIndex == 1)
            {
                // The radio is checked before the panels are revealed, so that UpdateTimeResult
                // below sees the third option as the active time format.
                thirdOptionRadio.IsChecked = true;
                thirdOptionRadio.Visibility = Visibility.Visible;
                fourthOptionRadio.Visibility = Visibility.Visible;
                timePanel.Visibility = Visibility.Visible;
                UpdateTimeResult();
            }
            if (modeCombo.SelectedIndex == 2)
            {
                quantityPanel.Visibility = Visibility.Visible;
                // The quantity and range builders hide the regulator panel, so its radio buttons
                // cannot be used in those modes.
                regulatorPanel.Visibility = Visibility.Hidden;
                UpdateQuantityFormula();
            }
            if (modeCombo.SelectedIndex == 3)
            {
                rangePanel.Visibility = Visibility.Visible;
                regulatorPanel.Visibility = Visibility.Hidden;
                UpdateRangeResult();
            }
        }
        /// <summary>
        /// Items.Clear leaves the combo with no selection before the refill. Selecting index 0
        /// afterwards therefore always counts as a change.
        /// </summary>
        internal void PopulateComboBoxes()
        {
            modeCombo.Items.Clear();
            modeCombo.Items.Add(CommonCore.Properties.Resources.sRegulatory);
            modeCombo.Items.Add(CommonCore.Properties.Resources.sCasoveSpinani);
            modeCombo.Items.Add(CommonCore.Properties.Resources.sVystupniImpulsy);
            modeCombo.Items.Add(CommonCore.Properties.Resources.sProudovyVystup);
            modeCombo.SelectedIndex = 0;
            variableCombo.Items.Clear();
            // Thirty-two fixed entries. Entries at index 4, 6 and 7 use the same text pieces that
            // AppendOperand writes for OBJEKT, VLAKNO and POSUN operands, so the two lists must be
            // kept in step.
            variableCombo.Items.Add(ResourceStrings.jj(-103221542));
            variableCombo.Items.Add(ResourceStrings.jj(-103221547));
            variableCombo.Items.Add(ResourceStrings.jj(-103221713));
            variableCombo.Items.Add(ResourceStrings.jj(-103221721));
            variableCombo.Items.Add(ResourceStrings.jj(-103227841));
            variableCombo.Items.Add(ResourceStrings.jj(-103221697));
            variableCombo.Items.Add(ResourceStrings.jj(-103221751));
            variableCombo.Items.Add(ResourceStrings.jj(-103221757));
            variableCombo.Items.Add(ResourceStrings.jj(-103221732));
            variableCombo.Items.Add(ResourceStrings.jj(-103221738));
            variableCombo.Items.Add(ResourceStrings.jj(-103221661));
            variableCombo.Items.Add(ResourceStrings.jj(-103221638));
            variableCombo.Items.Add(ResourceStrings.jj(-103221641));
            variableCombo.Items.Add(ResourceStrings.jj(-103221696));
            variableCombo.Items.Add(ResourceStrings.jj(-103221669));
            variableCombo.Items.Add(ResourceStrings.jj(-103221678));
            variableCombo.Items.Add(ResourceStrings.jj(-103221329));
            variableCombo.Items.Add(ResourceStrings.jj(-103221319));
            variableCombo.Items.Add(ResourceStrings.jj(-103221326));
            variableCombo.Items.Add(ResourceStrings.jj(-103221361));
            variableCombo.Items.Add(ResourceStrings.jj(-103221352));
            variableCombo.Items.Add(ResourceStrings.jj(-103221355));
            variableCombo.Items.Add(ResourceStrings.jj(-103221265));
            variableCombo.Items.Add(ResourceStrings.jj(-103221255));
            variableCombo.Items.Add(ResourceStrings.jj(-103221262));
            variableCombo.Items.Add(ResourceStrings.jj(-103221300));
            variableCombo.Items.Add(ResourceStrings.jj(-103228443));
            variableCombo.Items.Add(ResourceStrings.jj(-103228420));
            variableCombo.Items.Add(ResourceStrings.jj(-103221287));
            variableCombo.Items.Add(ResourceStrings.jj(-103221293));
            variableCombo.Items.Add(ResourceStrings.jj(-103221462));
            variableCombo.Items.Add(ResourceStrings.jj(-103221468));
            // Selecting the first entry also fills variableText through
            // VariableCombo_SelectionChanged, if that handler is wired.
            variableCombo.SelectedIndex = 0;
            // FillSourceCombo is given a fresh Label that nothing here keeps. Only quantityCombo
            // is used afterwards, and UpdateQuantityFormula relies on its items being
            // ComboBoxItems with VELICINADATA tags.
            mainWindow.MainDetail.FillSourceCombo(TYP.SIGNAL, new Label(), quantityCombo);
            quantityCombo.SelectedIndex = 0;
            // bindingCombo and resultCombo are filled from the same GetValueListItems list.
            // unitCombo takes the filtered list instead. UpdateFormula and UpdateRangeResult cast
            // the selected items to ComboBoxItem.
            mainWindow.FillComboBox(bindingCombo, CommonParam.Dict_Vazby(mainWindow.MainDetail.GetValueListItems()));
            mainWindow.FillComboBox(resultCombo, CommonParam.Dict_Vazby(mainWindow.MainDetail.GetValueListItems()));
            mainWindow.FillComboBox(unitCombo, CommonParam.Dict_Vazby(mainWindow.MainDetail.GetFilteredValueItems()));
            bindingCombo.SelectedIndex = 0;
            resultCombo.SelectedIndex = 0;
            unitCombo.SelectedIndex = 0;
        }
        /// <summary>
        /// Serves all four option radios. It hides every sub-panel and then shows only those for
        /// the sender, and only if the sender is now checked. For an unchecked sender the panels
        /// simply stay hidden.
        /// </summary>
        private void OptionRadio_Checked(object sender, RoutedEventArgs e)
        {
            sourcePanel.Visibility = Visibility.Hidden;
            valuePanel.Visibility = Visibility.Hidden;
            bindingPanel.Visibility = Visibility.Hidden;
            fixedPanel.Visibility = Visibility.Hidden;
            fixedSubPanel.Visibility = Visibility.Hidden;
            offsetPanel.Visibility = Visibility.Hidden;
            slopePanel.Visibility = Visibility.Hidden;
            sumPanel.Visibility = Visibility.Hidden;
            if (sender == firstOptionRadio && firstOptionRadio.IsChecked == true)
            {
                valuePanel.Visibility = Visibility.Visible;
                bindingPanel.Visibility = Visibility.Visible;
            }
            if (sender == secondOptionRadio && secondOptionRadio.IsChecked == true)
            {
                sourcePanel.Visibility = Visibility.Visible;
                // Checking the first sub-radio and calling its handler directly gives the second
                // option a default sub-mode. This matters because Checked does not fire again on
                // an already-checked button.
                firstSubRadio.IsChecked = true;
                SubRadio_Checked(firstSubRadio, null);
            }
            // The time options only reformat resultText; their panel is shown by the mode handler.
            if ((sender == thirdOptionRadio && thirdOptionRadio.IsChecked == true)
                || (sender == fourthOptionRadio && fourthOptionRadio.IsChecked == true))
            {
                UpdateTimeResult();
            }
        }
        /// <summary>
        /// Acts only under the second regulator option. The first sub-mode shows the fixed, fixed
        /// sub and value panels; the second shows fixed, offset, slope, sum and value. resultText
        /// is not recomputed here and changes on the next value or combo edit.
        /// </summary>
        private void SubRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (secondOptionRadio.IsChecked == true)
            {
                sourcePanel.Visibility = Visibility.Visible;
                fixedPanel.Visibility = Visibility.Hidden;
                fixedSubPanel.Visibility = Visibility.Hidden;
                offsetPanel.Visibility = Visibility.Hidden;
                slopePanel.Visibility = Visibility.Hidden;
                sumPanel.Visibility = Visibility.Hidden;
                valuePanel.Visibility = Visibility.Hidden;
                if (sender == firstSubRadio && firstSubRadio.IsChecked == true)
                {
                    fixedPanel.Visibility = Visibility.Visible;
                    fixedSubPanel.Visibility = Visibility.Visible;
                    valuePanel.Visibility = Visibility.Visible;
                }
                if (sender == secondSubRadio && secondSubRadio.IsChecked == true)
                {
                    fixedPanel.Visibility = Visibility.Visible;
                    offsetPanel.Visibility = Visibility.Visible;
                    slopePanel.Visibility = Visibility.Visible;
                    sumPanel.Visibility = Visibility.Visible;
                    valuePanel.Visibility = Visibility.Visible;
                }
            }
        }
        private void RangeText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // ParseField checks the box as a decimal field. When it reports an error the result
            // keeps its last good value instead of being rebuilt.
            if (mainWindow != null && !mainWindow.ParseField((TextBox)sender, ViewModes.FieldKind.Decimal).HasError)
            {
                UpdateRangeResult();
            }
        }
        private void TimeText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (mainWindow != null && !mainWindow.ParseField((TextBox)sender, ViewModes.FieldKind.Decimal).HasError)
            {
                UpdateTimeResult();
            }
        }
        private void FormulaText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (mainWindow != null && !mainWindow.ParseField((TextBox)sender, ViewModes.FieldKind.Decimal).HasError)
            {
                UpdateFormula();
            }
        }
        /// <summary>
        /// Like the binding, unit and result combo handlers, this simply recomputes the builder
        /// that owns the combo whenever its selection changes.
        /// </summary>
        private void QuantityCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateQuantityFormula();
        }
        private void BindingCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateFormula();
        }
        private void UnitCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateFormula();
        }
        private void ResultCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateRangeResult();
        }
        internal void UpdateQuantityFormula()
        {
            // With no selection the result text is left as it is.
            if (quantityCombo.SelectedItem != null)
            {
                // Items placed by FillSourceCombo are expected to be ComboBoxItems whose Tag is a
                // VELICINADATA. A null Tag clears the result.
                VELICINADATA quantity = (VELICINADATA)((ComboBoxItem)quantityCombo.SelectedItem).Tag;
                if (quantity != null)
                {
                    string formula = mainWindow.MainDetail.BuildSetpointFormula(quantity);
                    resultText.Text = formula;
                }
                else
                {
                    resultText.Text = string.Empty;
                }
            }
        }
        internal void UpdateRangeResult()
        {
            // All the conditions must hold, so an empty or partly typed bound leaves the previous
            // result unchanged instead of attempting a conversion.
            bool ready = mainWindow != null && lowerBoundText != null && upperBoundText != null && lowerBoundText.Text != string.Empty && upperBoundText.Text != string.Empty
                && double.TryParse(lowerBoundText.Text, out _) && double.TryParse(upperBoundText.Text, out _);
            if (ready)
            {
                resultText.Text = mainWindow.MainDetail.BuildScaleText(resultCombo, Convert.ToDouble(lowerBoundText.Text), Convert.ToDouble(upperBoundText.Text));
            }
        }
        /// <summary>
        /// Rebuilds the regulator result from the radio state. The first option writes the binding
        /// name, the shifted value and the unit name, joined by fixed text pieces. The second
        /// option writes a coefficient, the binding name and the value. Numbers are parsed and
        /// printed with the current culture.
        /// </summary>
        internal void UpdateFormula()
        {
            if (mainWindow != null)
            {
                if (firstOptionRadio.IsChecked == true)
                {
                    if (bindingCombo.SelectedItem != null)
                    {
                        VELICINADATA binding = (VELICINADATA)((ComboBoxItem)bindingCombo.SelectedItem).Tag;
                        // A selected item whose Tag is null leaves the binding name empty rather
                        // than failing.
                        string bindingName = string.Empty;
                        string unitName = string.Empty;
                        if (binding != null)
                        {
                            bindingName = mainWindow.MainDetail.GetValueLabel(ViewModes.NameFormat.Object, binding);
                        }
                        // The unit is optional. With no selection or a null Tag, the unit name
                        // stays empty and the result is still written.
                        if (unitCombo.SelectedItem != null)
                        {
                            VELICINADATA unit = (VELICINADATA)((ComboBoxItem)unitCombo.SelectedItem).Tag;
                            if (unit != null)
                            {
                                unitName = mainWindow.MainDetail.GetValueLabel(ViewModes.NameFormat.Object, unit);
                            }
                        }
                        double value;
                        double hysteresis;
                        // Shows value plus half the hysteresis, since -h/2 + h equals +h/2. Value
                        // 20 and hysteresis 4 give 22. A box that holds no number leaves the
                        // previous result in place.
                        if (double.TryParse(firstValueText.Text, out value) && double.TryParse(secondValueText.Text, out hysteresis))
                        {
                            resultText.Text = bindingName + ResourceStrings.jj(-103221442) + (value - hysteresis / 2.0 + hysteresis).ToString() + ResourceStrings.jj(-103221495) + unitName + ResourceStrings.jj(-103266764);
                        }
                    }
                    else
                    {
                        // With no binding selected, resultText shows the sSpatnyFormat resource
                        // text instead of a formula.
                        resultText.Text = CommonCore.Properties.Resources.sSpatnyFormat;
                    }
                }
                if (secondOptionRadio.IsChecked == true)
                {
                    if (bindingCombo.SelectedItem != null)
                    {
                        VELICINADATA binding = (VELICINADATA)((ComboBoxItem)bindingCombo.SelectedItem).Tag;
                        string bindingName = string.Empty;
                        if (binding != null)
                        {
                            bindingName = mainWindow.MainDetail.GetValueLabel(ViewModes.NameFormat.Object, binding);
                        }
                        // Only one sub-radio is checked at a time, so at most one of the two
                        // branches below writes the result.
                        if (firstSubRadio.IsChecked == true)
                        {
                            double value;
                            double gain;
                            if (double.TryParse(firstValueText.Text, out value) && double.TryParse(gainText.Text, out gain))
                            {
                                // The coefficient is -1/gain, so a gain of 4 gives -0.25. Double
                                // division does not throw, so a gain of 0 prints negative
                                // infinity.
                                resultText.Text = (-1.0 / gain).ToString() + ResourceStrings.jj(-103234702) + bindingName + ResourceStrings.jj(-103261775) + value.ToString() + ResourceStrings.jj(-103266764);
                            }
                        }
                        if (secondSubRadio.IsChecked == true)
                        {
                            double value;
                            double offset;
                            double slope;
                            double sum;
                            if (double.TryParse(firstValueText.Text, out value) && double.TryParse(offsetText.Text, out offset)
                                && double.TryParse(slopeText.Text, out slope) && double.TryParse(sumText.Text, out sum))
                            {
                                // The coefficient is -(offset / sum / slope). Offset 10, sum 2 and
                                // slope 5 give -1. A zero sum or slope gives an infinite
                                // coefficient, or NaN when the offset is also 0.
                                resultText.Text = (-(offset / sum / slope)).ToString() + ResourceStrings.jj(-103234702) + bindingName + ResourceStrings.jj(-103267702) + value.ToString() + ResourceStrings.jj(-103266764);
                            }
                        }
                    }
                    else
                    {
                        resultText.Text = CommonCore.Properties.Resources.sSpatnyFormat;
                    }
                }
            }
        }
        /// <summary>
        /// Converts the start and end times to seconds as 3600·h + 60·m + s. The third option
        /// prints the two totals. The fourth option prints their sum followed by the start total.
        /// </summary>
        internal void UpdateTimeResult()
        {
            if (mainWindow != null)
            {
                // All six time fields are read whichever option is checked, so one that holds no
                // number leaves the previous result in place.
                double startHours;
                double startMinutes;
                double startSeconds;
                double endHours;
                double endMinutes;
                double endSeconds;
                if (!double.TryParse(startHoursText.Text, out startHours) || !double.TryParse(startMinutesText.Text, out startMinutes)
                    || !double.TryParse(startSecondsText.Text, out startSeconds) || !double.TryParse(endHoursText.Text, out endHours)
                    || !double.TryParse(endMinutesText.Text, out endMinutes) || !double.TryParse(endSecondsText.Text, out endSeconds))
                {
                    return;
                }
                if (thirdOptionRadio.IsChecked == true)
                {
                    // Start 1:02:03 gives 3723 and end 0:00:30 gives 30, each placed between fixed
                    // text pieces.
                    resultText.Text = ResourceStrings.jj(-103221503) + (3600.0 * startHours + 60.0 * startMinutes + startSeconds).ToString() + ResourceStrings.jj(-103221488) + (3600.0 * endHours + 60.0 * endMinutes + endSeconds).ToString() + ResourceStrings.jj(-103266764);
                }
                if (fourthOptionRadio.IsChecked == true)
                {
                    // With start 0:01:00 and end 0:00:30, the first number is 60 + 30 = 90 and the
                    // second is the start total, 60.
                    resultText.Text = ResourceStrings.jj(-103221404) + (3600.0 * (startHours + endHours) + 60.0 * (startMinutes + endMinutes) + startSeconds + endSeconds).ToString() + ResourceStrings.jj(-103221391) + (3600.0 * startHours + 60.0 * startMinutes + startSeconds).ToString();
                }
            }
        }
        /// <summary>
        /// The CultureHelper.JeCestina flag picks one of two sets of tooltip texts. Both sets are
        /// wrapped by CreateErrorBanner, the same way as the edit image tooltip.
        /// </summary>
        internal void UpdateHelpTooltips()
        {
            if (CultureHelper.JeCestina)
            {
                helpImage.ToolTip = mainWindow.CreateErrorBanner(ResourceStrings.jj(-103221432));
                infoImage.ToolTip = mainWindow.CreateErrorBanner(ResourceStrings.jj(-103220574));
            }
            else
            {
                helpImage.ToolTip = mainWindow.CreateErrorBanner(ResourceStrings.jj(-103220825));
                infoImage.ToolTip = mainWindow.CreateErrorBanner(ResourceStrings.jj(-103219662));
            }
        }
        private void VariableCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (variableCombo.SelectedItem != null)
            {
                // The item's ToString output is copied into variableText, which the edit image
                // copies to the clipboard.
                variableText.Text = variableCombo.SelectedItem.ToString();
            }
        }
        private void EditImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Copies whatever variableText holds, including text the user typed over the combo's
            // choice.
            mainWindow.CopyToClipboard(variableText.Text);
        }
        /// <summary>
        /// Commits resultText into the tree's equation before the dialog opens. The change remains
        /// even though the listing dialog offers no buttons, because ButtonPanel is hidden.
        /// </summary>
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            ExportDialog dialog = new ExportDialog(mainWindow);
            dialog.ButtonPanel.Visibility = Visibility.Hidden;
            equation.MatVyraz = resultText.Text;
            // UpravStrukturuDatRovnice returns a separate object. Only its operation list and the
            // three operation counts are copied back, so every other field of equation is kept.
            ROVNICEDATA parsed = ROVNICEDATA.UpravStrukturuDatRovnice(equation);
            equation.VyjadreniVyrazu = parsed.VyjadreniVyrazu;
            equation.PocetOperaci = parsed.PocetOperaci;
            equation.PocetOperaciPodminky = parsed.PocetOperaciPodminky;
            equation.PocetOperaciTelaPodminky = parsed.PocetOperaciTelaPodminky;
            // Each column heading is extended with the same trailing text piece that every row
            // uses.
            dialog.Title = CommonCore.Properties.Resources.sRovnice + ResourceStrings.jj(-103267667) + equation.MatVyraz + ResourceStrings.jj(-103268337);
            dialog.Column1Text.Text += CommonCore.Properties.Resources.sOperand1 + ResourceStrings.jj(-103268337);
            dialog.Column2Text.Text += CommonCore.Properties.Resources.sTyp + ResourceStrings.jj(-103268337);
            dialog.Column3Text.Text += CommonCore.Properties.Resources.sOperace + ResourceStrings.jj(-103268337);
            dialog.Column4Text.Text += CommonCore.Properties.Resources.sOperand2 + ResourceStrings.jj(-103268337);
            dialog.Column5Text.Text += CommonCore.Properties.Resources.sTyp + ResourceStrings.jj(-103268337);
            dialog.Column6Text.Text += CommonCore.Properties.Resources.sVysledek + ResourceStrings.jj(-103268337);
            dialog.Column7Text.Text += CommonCore.Properties.Resources.sTyp + ResourceStrings.jj(-103268337);
            // Each operation adds one entry to all seven columns, in the same order as the
            // headings. Operand columns use AppendOperand and type columns print the Val of each
            // operand type.
            foreach (MATOPERACE operation in equation.VyjadreniVyrazu)
            {
                AppendOperand(operation.Operand1, operation.TypOperandu1, dialog.Column1Text);
                dialog.Column2Text.Text += operation.TypOperandu1.Val.ToString();
                // TypOperace is used as an index into Constants.sTYPOPERACE, so a value outside
                // that array throws IndexOutOfRangeException and the dialog is never shown.
                dialog.Column3Text.Text += Constants.sTYPOPERACE[operation.TypOperace];
                AppendOperand(operation.Operand2, operation.TypOperandu2, dialog.Column4Text);
                dialog.Column5Text.Text += operation.TypOperandu2.Val.ToString();
                // The result is written as its Index between the same two text pieces
                // AppendOperand uses for SIGNAL operands, so results and signals read the same
                // way.
                dialog.Column6Text.Text += ResourceStrings.jj(-103220202) + operation.TypVysledku.Index.ToString() + ResourceStrings.jj(-103220114);
                dialog.Column7Text.Text += operation.TypVysledku.Val.ToString();
                // Called once after each operation's seven entries have been appended.
                dialog.ResetColumns();
            }
            dialog.ShowDialog();
        }
        /// <summary>
        /// Appends one operand's readable form to target without clearing it. An object reference
        /// takes precedence; otherwise the text depends on the TYPOPER kind. Kinds or values that
        /// no branch matches append nothing.
        /// </summary>
        private void AppendOperand(ADRESATYPCISLO operand, TYPOPERAND operandType, TextBlock target)
        {
            // A non-null TypCisloObjekt always prints its Oznaceni, wrapped on both sides by the
            // same text piece. For OBJEKT, POSUN and VLAKNO a prefix is written first.
            if (operand.TypCisloObjekt != null)
            {
                if (operandType.Oper == TYPOPER.OBJEKT)
                {
                    target.Text += ResourceStrings.jj(-103227841);
                }
                if (operandType.Oper == TYPOPER.POSUN)
                {
                    target.Text += ResourceStrings.jj(-103221757);
                }
                if (operandType.Oper == TYPOPER.VLAKNO)
                {
                    target.Text += ResourceStrings.jj(-103221751);
                }
                target.Text = target.Text + ResourceStrings.jj(-103220103) + operand.TypCisloObjekt.Oznaceni + ResourceStrings.jj(-103220103);
            }
            else
            {
                if (operandType.Oper == TYPOPER.SIGNAL)
                {
                    // A signal is shown by its index, not by its address.
                    target.Text += ResourceStrings.jj(-103220202) + operandType.Index.ToString() + ResourceStrings.jj(-103220114);
                }
                if (operandType.Oper == TYPOPER.VELICINA)
                {
                    if (operandType.Val == TYPVAL.SINGLE)
                    {
                        // The bytes of Hodnota are reinterpreted rather than converted
                        // numerically: the first four bytes are read as a float or an Int32. For
                        // example, the bit pattern 0x3F800000 shows as 1 for SINGLE and as
                        // 1065353216 otherwise.
                        target.Text = target.Text + BitConverter.ToSingle(BitConverter.GetBytes(operand.Hodnota), 0).ToString() + ResourceStrings.jj(-103263847);
                    }
                    else
                    {
                        target.Text = target.Text + BitConverter.ToInt32(BitConverter.GetBytes(operand.Hodnota), 0).ToString() + ResourceStrings.jj(-103263847);
                    }
                }
                if (operandType.Oper == TYPOPER.ATTRIB)
                {
                    // Only indexes 0 and 1 have a text. Any other index appends nothing.
                    switch (operandType.Index)
                    {
                        case 0:
                            target.Text += ResourceStrings.jj(-103220111);
                            break;
                        case 1:
                            target.Text += ResourceStrings.jj(-103220150);
                            break;
                    }
                }
                if (operandType.Oper == TYPOPER.CAS)
                {
                    // A CAS operand is chosen by its Adresa, not by its index. Only 312 to 319 and
                    // 321 to 324 have texts, so any other address, 320 included, appends nothing.
                    switch (operand.Adresa)
                    {
                        case 312:
                            target.Text += ResourceStrings.jj(-103220135);
                            break;
                        case 313:
                            target.Text += ResourceStrings.jj(-103220139);
                            break;
                        case 314:
                            target.Text += ResourceStrings.jj(-103219808);
                            break;
                        case 315:
                            target.Text += ResourceStrings.jj(-103219779);
                            break;
                        case 316:
                            target.Text += ResourceStrings.jj(-103219825);
                            break;
                        case 317:
                            target.Text += ResourceStrings.jj(-103219816);
                            break;
                        case 318:
                            target.Text += ResourceStrings.jj(-103219819);
                            break;
                        case 319:
                            target.Text += ResourceStrings.jj(-103219744);
                            break;
                        case 321:
                            target.Text += ResourceStrings.jj(-103219716);
                            break;
                        case 322:
                            target.Text += ResourceStrings.jj(-103219765);
                            break;
                        case 323:
                            target.Text += ResourceStrings.jj(-103219770);
                            break;
                        case 324:
                            target.Text += ResourceStrings.jj(-103219755);
                            break;
                    }
                }
            }
        }
    }
}
