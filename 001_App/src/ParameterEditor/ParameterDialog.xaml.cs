/*
 * Shows up to ten rows, each reporting whether one item can be found in a parameter tree and
 * offering a button when it cannot. The constructor stores the MainWindow and the tree, then
 * PopulateValues fills each row by calling mainWindow.dao.bny with a TYP code and an index. A
 * found item shows its Nazev and the row icon; a missing item shows DeviceHelper.idr() text and
 * the row button. HandleRowButtonClick maps each button back to the same TYP and index, calls
 * MainWindow and dao methods against mainWindow.dao.xd, and then swaps the button for the icon.
 * Rows 4, 5 and 7 depend on the MainWindow tests dir and diq, which both methods apply the same
 * way.
 */
using System.Windows;
using System.Windows.Controls;

namespace ParameterEditor
{
    /// <summary>
    /// Interaction logic for ParameterDialog.xaml
    /// </summary>
    public sealed partial class ParameterDialog : Window
    {
        /// <summary>
        /// The tree every PopulateValues lookup reads; it is assigned once in the constructor.
        /// </summary>
        Telves.Comms.Core.DataFabric.PARAM.TreeStructure treeStructure;
        /// <summary>
        /// Owning window, used for the dir and diq tests and for all dao and dp* calls in both
        /// methods.
        /// </summary>
        MainWindow mainWindow;
        /// <summary>
        /// InitializeComponent must run first so the rowN controls exist, and treeStructure must be
        /// assigned before PopulateValues, which reads it for every row; dmu receives this dialog
        /// before either of those happens.
        /// </summary>
        public ParameterDialog(MainWindow window, Telves.Comms.Core.DataFabric.PARAM.TreeStructure tree)
        {
            this.InitializeComponent();
            mainWindow = window;
            mainWindow.dmu(this);
            treeStructure = tree;
            PopulateValues();
        }
        /// <summary>
        /// Closes without setting DialogResult, so a caller of ShowDialog does not get true from
        /// this path.
        /// </summary>
        public void HandleCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void HandleIgnoredExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        private void HandleKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Return)) { }
        }

        /// <summary>
        /// In WPF, DialogResult can be set only on a window opened with ShowDialog; the caller then
        /// receives true.
        /// </summary>
        private void HandleConfirmClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Every row follows one pattern: set the label from DeviceHelper, look up one item, then
        /// show either Nazev with the icon or idr() text with the button. The explicit casts let a
        /// null result through to the else branch, but a non-null result of another type throws
        /// InvalidCastException and stops the remaining rows.
        /// </summary>
        internal void PopulateValues()
        {
            this.row1Label.Content = DeviceHelper.dje_qHCMLE6KKD6H2JME9HR5HUU75MQ_ejd;
            
            // TYP 30 with indices 4, 5 and 6 feeds rows 1 to 3, and HandleRowButtonClick uses the
            // same three pairs for their buttons.
            Telves.Comms.Core.DataFabric.PARAM.VELICINADATA quantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)30, 4);
            if (quantity != null)
            {
                this.row1Value.Text = quantity.Nazev;
                this.row1Icon.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.row1Value.Text = DeviceHelper.idr();
                this.row1Button.Visibility = System.Windows.Visibility.Visible;
            }

            this.row2Label.Content = DeviceHelper.dje_q5XU34V4G67S9YWFKVYGBTEVTG327Y5PW9TSQFEHXH3T464HQDDRQ_ejd;
            quantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)30, 5);
            if (quantity != null)
            {
                this.row2Value.Text = quantity.Nazev;
                this.row2Icon.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.row2Value.Text = DeviceHelper.idr();
                this.row2Button.Visibility = System.Windows.Visibility.Visible;
            }

            this.row3Label.Content = DeviceHelper.dje_qY6HZEDRJPLM74RRRXPR2TM6BELXY4K2X6Y8EG7H2D2Q7B4QKZZQA_ejd;
            quantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)30, 6);
            if (quantity != null)
            {
                this.row3Value.Text = quantity.Nazev;
                this.row3Icon.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.row3Value.Text = DeviceHelper.idr();
                this.row3Button.Visibility = System.Windows.Visibility.Visible;
            }
            this.row4Label.Content = DeviceHelper.dje_qTXA3VSYNPE7GKW7ZJLGBZDBR7HW9W4N272UJCGRYXAVZ9WXJSYFQ_ejd;
            // Row 4 uses TYP 31 with index 3 when dir(treeStructure) is true, and with index 5
            // otherwise; the row 4 button makes the same choice, so it targets the index this row
            // looked up.
            Telves.Comms.Core.DataFabric.PARAM.VELICINADATA dataQuantity = null;
            if (mainWindow.dir(treeStructure))
            {
                dataQuantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)31, 3);
            }
            else
            {
                dataQuantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)31, 5);
            }
            if (dataQuantity != null)
            {
                this.row4Value.Text = dataQuantity.Nazev;
                this.row4Icon.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.row4Value.Text = DeviceHelper.idr();
                this.row4Button.Visibility = System.Windows.Visibility.Visible;
            }
            this.row5Label.Content = DeviceHelper.dje_qXMPA7AJG8APPGTHSJMR9L8PHPZ_ejd;
            // The reset keeps row 4's result out of row 5. When dir is true no lookup runs, so row
            // 5 always shows idr() text and its button.
            dataQuantity = null;
            if (!mainWindow.dir(treeStructure))
            {
                dataQuantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)31, 6);
            }
            if (dataQuantity != null)
            {
                this.row5Value.Text = dataQuantity.Nazev;
                this.row5Icon.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.row5Value.Text = DeviceHelper.idr();
                this.row5Button.Visibility = System.Windows.Visibility.Visible;
            }

            this.row6Label.Content = DeviceHelper.dje_qCSNR8CSW76SQ46MYBMC72WJARA_ejd;
            // Rows 6 and 7 read MODEMDATA from TYP 141, using index 0 here and index 1 for row 7.
            Telves.Comms.Core.DataFabric.PARAM.MODEMDATA modem = (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)141, 0);
            if (modem != null)
            {
                this.row6Value.Text = modem.Nazev;
                this.row6Icon.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.row6Value.Text = DeviceHelper.idr();
                this.row6Button.Visibility = System.Windows.Visibility.Visible;
            }
            // Row 7 is filled only when diq(treeStructure) is true; otherwise this method leaves
            // its label, value, icon and button untouched. Its label is row 6's label with "2"
            // appended.
            if (mainWindow.diq(treeStructure))
            {
                this.row7Label.Content = DeviceHelper.dje_qCSNR8CSW76SQ46MYBMC72WJARA_ejd + "2";
                Telves.Comms.Core.DataFabric.PARAM.MODEMDATA secondModem = (Telves.Comms.Core.DataFabric.PARAM.MODEMDATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)141, 1);
                if (secondModem != null)
                {
                    this.row7Value.Text = secondModem.Nazev;
                    this.row7Icon.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.row7Value.Text = DeviceHelper.idr();
                    this.row7Button.Visibility = System.Windows.Visibility.Visible;
                }
            }
            this.row8Label.Content = DeviceHelper.dje_q8VHCV6S68P89CBFTSPWNWKRUEX_ejd;
            // TYP 48 indices 8 and 16 feed rows 8 and 9, and the same numbers 8 and 16 are what
            // those rows' buttons pass to bnw.
            Telves.Comms.Core.DataFabric.PARAM.OKNODATA windowData = (Telves.Comms.Core.DataFabric.PARAM.OKNODATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)48, 8);
            if (windowData != null)
            {
                this.row8Value.Text = windowData.Nazev;
                this.row8Icon.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.row8Value.Text = DeviceHelper.idr();
                this.row8Button.Visibility = System.Windows.Visibility.Visible;
            }
            this.row9Label.Content = DeviceHelper.dje_qRJDX8BQKDQR9C6KQETF4KP8Z62_ejd;
            Telves.Comms.Core.DataFabric.PARAM.OKNODATA secondWindowData = (Telves.Comms.Core.DataFabric.PARAM.OKNODATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)48, 16);
            if (secondWindowData != null)
            {
                this.row9Value.Text = secondWindowData.Nazev;
                this.row9Icon.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.row9Value.Text = DeviceHelper.idr();
                this.row9Button.Visibility = System.Windows.Visibility.Visible;
            }

            this.row10Label.Content = DeviceHelper.dje_q68AY7Z26UKSVB3ZXPFD6CASQJZ_ejd;
            // Row 10 reads TYP 59 index 0 but casts it to VELICINADATA, the same type used for
            // rows 1 to 5.
            Telves.Comms.Core.DataFabric.PARAM.VELICINADATA lastQuantity = (Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)mainWindow.dao.bny(treeStructure, (Telves.Comms.Core.Enums.TYP)59, 0);
            if (lastQuantity != null)
            {
                this.row10Value.Text = lastQuantity.Nazev;
                this.row10Icon.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.row10Value.Text = DeviceHelper.idr();
                this.row10Button.Visibility = System.Windows.Visibility.Visible;
            }
        }
        /// <summary>
        /// Buttons are told apart by comparing sender by reference. The checks are separate ifs,
        /// but each button is a distinct object, so one click runs one branch at most. Every branch
        /// works through mainWindow.dao.xd rather than the dialog's treeStructure, and ends by
        /// showing the row icon and collapsing the button, which also removes the button from
        /// layout.
        /// </summary>
        private void HandleRowButtonClick(object sender, RoutedEventArgs e)
        {
            // Assigned only in the row 4 branch.
            byte index;
            if (sender == row1Button)
            {
                // Rows 1 to 5 call dpb first, rows 6, 7 and 10 call dpa instead, and rows 8 and 9
                // call neither. If bhe returns null, reading Tag throws NullReferenceException
                // before the icon changes.
                mainWindow.dpb(mainWindow.dao.xd);
                Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure firstNode = mainWindow.dao.bhe(mainWindow.dao.xd, (Telves.Comms.Core.Enums.TYP)30, 4);
                mainWindow.dao.bnv((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)firstNode.Tag, mainWindow.dao.acg);
                this.row1Icon.Visibility = System.Windows.Visibility.Visible;
                this.row1Button.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (sender == row2Button)
            {
                mainWindow.dpb(mainWindow.dao.xd);
                Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure secondNode = mainWindow.dao.bhe(mainWindow.dao.xd, (Telves.Comms.Core.Enums.TYP)30, 5);
                mainWindow.dao.bnv((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)secondNode.Tag, mainWindow.dao.acg);
                // Row 2 passes its node to bnv twice, first with acg and then with acl, whereas
                // rows 1 and 3 pass acg only.
                mainWindow.dao.bnv((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)secondNode.Tag, mainWindow.dao.acl);
                row2Icon.Visibility = System.Windows.Visibility.Visible;
                row2Button.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (sender == row3Button)
            {
                mainWindow.dpb(mainWindow.dao.xd);
                Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure thirdNode = mainWindow.dao.bhe(mainWindow.dao.xd, (Telves.Comms.Core.Enums.TYP)30, 6);
                mainWindow.dao.bnv((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)thirdNode.Tag, mainWindow.dao.acg);
                this.row3Icon.Visibility = System.Windows.Visibility.Visible;
                this.row3Button.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (sender == row4Button)
            {
                mainWindow.dpb(mainWindow.dao.xd);
                // For example, when dir(treeStructure) is false, index becomes 5, so bhe is asked
                // for TYP 31 index 5, the same pair PopulateValues used for row 4.
                index = 0;
                if (mainWindow.dir(treeStructure))
                {
                    index = 3;
                }
                else
                {
                    index = 5;
                }
                Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure dataNode = mainWindow.dao.bhe(mainWindow.dao.xd, (Telves.Comms.Core.Enums.TYP)31, index);
                // Row 4 is the only row that passes ack to bnv.
                mainWindow.dao.bnv((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)dataNode.Tag, mainWindow.dao.ack);
                this.row4Icon.Visibility = System.Windows.Visibility.Visible;
                this.row4Button.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (sender == row5Button)
            {
                mainWindow.dpb(mainWindow.dao.xd);
                // For rows 5, 6, 7 and 10 the node that bhe returns is discarded.
                mainWindow.dao.bhe(mainWindow.dao.xd, (Telves.Comms.Core.Enums.TYP)31, 6);
                row5Icon.Visibility = System.Windows.Visibility.Visible;
                row5Button.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (sender == row6Button)
            {
                // After bhe, the row 6 branch changes BitControl_0 on the SYSTEMDATA held in the
                // first node of treeStructure. Masking with 249 (binary 11111001) clears the bits
                // worth 2 and 4, and OR with 2 then sets the 2 bit again. For example, a value of
                // 6 becomes 0 and then 2, so the 2 bit always ends up set and the 4 bit cleared. A
                // first node whose Tag is not SYSTEMDATA throws InvalidCastException.
                mainWindow.dpa(mainWindow.dao.xd);
                mainWindow.dao.bhe(mainWindow.dao.xd, (Telves.Comms.Core.Enums.TYP)141, 0);
                ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)treeStructure.Nodes[0].Tag).BitControl_0 &= 249;
                ((Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)treeStructure.Nodes[0].Tag).BitControl_0 |= 2;
                this.row6Icon.Visibility = System.Windows.Visibility.Visible;
                this.row6Button.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (sender == row7Button)
            {
                mainWindow.dpa(mainWindow.dao.xd);
                mainWindow.dao.bhe(mainWindow.dao.xd, (Telves.Comms.Core.Enums.TYP)141, 1);
                this.row7Icon.Visibility = System.Windows.Visibility.Visible;
                this.row7Button.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (sender == row8Button)
            {
                // Rows 8 and 9 call only bnw, with 8 and 16, the same numbers their rows used as
                // TYP 48 indices.
                mainWindow.dao.bnw(8);
                this.row8Icon.Visibility = System.Windows.Visibility.Visible;
                this.row8Button.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (sender == row9Button)
            {
                mainWindow.dao.bnw(16);
                this.row9Icon.Visibility = System.Windows.Visibility.Visible;
                this.row9Button.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (sender == row10Button)
            {
                // Row 10 uses dpa and then bhe with TYP 59 index 0, matching its PopulateValues
                // lookup.
                mainWindow.dpa(mainWindow.dao.xd);
                mainWindow.dao.bhe(mainWindow.dao.xd, (Telves.Comms.Core.Enums.TYP)59, 0);
                this.row10Icon.Visibility = System.Windows.Visibility.Visible;
                this.row10Button.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
