/*
 * Dialog for editing the expression of the equation record tied to one coefficient object. The
 * constructor stores the tree and the coefficient, then LoadEquation scans every equation record
 * in the tree whose address object equals the coefficient. It counts active and inactive matches
 * and fills the fields from each active one, so the last active match wins. Depending on the
 * counts it shows a warning or offers to add a new record and rescans. OK writes the expression
 * back and closes with DialogResult true, and the public counters and flags let the caller inspect
 * the outcome.
 */
using System.Windows;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

/// <summary>
/// Okno s výběrem členů rovnice - pouze rovnice, matice vyjadřující vztah nelze definovat
/// </summary>
namespace App.ParamEditor
{
    public sealed partial class EquationEditDialog : Window
    {
        private TreeStructure initData;
        private PARAM.OBJEKTCISLODATA coefficient;
        private PARAM.ROVNICEDATA equation;
        private MainWindow inst { get; }
        public bool equationFound;                //rovnice byla nalezena a je aktivni
        public bool hasInactive;
        public bool hasActive;
        public int inactiveCount; //pocet neaktivnich rovnic
        public int activeCount;   //pocet aktivnich rovnic
        public int reservedCount;

        /// <summary>
        /// Set only when the user agrees to add a new record in LoadEquation; otherwise it stays
        /// null.
        /// </summary>
        public PARAM.ROVNICEDATA createdEquation;
        /// <summary>
        /// Set when LoadEquation shows either count warning, which suppresses the add-new prompt.
        /// </summary>
        public bool messageShown;
        public EquationEditDialog(MainWindow inst, TreeStructure initTree, PARAM.OBJEKTCISLODATA koef)
        {
            InitializeComponent();
            this.inst = inst;
            this.inst.ConfigureWindowLayout(this);
            initData = initTree;
            coefficient = koef;
            // Runs after InitializeComponent because it writes into the named boxes.
            LoadEquation();
        }

        public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the expression text goes back to the record; edits to the other boxes are not
            // applied here.
            equation.MatVyraz = expressionBox.Text;
            DialogResult = true;
            Close();
        }

        private void ExpressionBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
        }
        private void LoadEquation()
        {
            PARAM.ROVNICEDATA DAT = default;
            bool sameObject = default, isActive = default;
            byte cisloKOher = default;
            foreach (PARAM.ROVNICEDATA dat in initData.ListOfVeliciny(x => x.Typ == TYP.ROVNICE))
            {
                // A record whose Bit_Nepocitat is clear counts as active and overwrites the fields
                // and equation, so with several active matches the last in iteration order is
                // kept; inactive matches are only counted.
                DAT = dat; sameObject = DAT.AdresaDatVeliciny.TypCisloObjekt == coefficient; if (!sameObject) continue; isActive = !DAT.Bit_Nepocitat; if (isActive) { cisloKOher = DAT.Cislo; numberBox.Text = cisloKOher.ToString(); nameBox.Text = DAT.Nazev; sourceBox.Text = coefficient.Nazev; expressionBox.Text = DAT.MatVyraz; activeCheckBox.IsChecked = true; equation = DAT; equationFound = true; hasActive = true; activeCount++; } else { hasInactive = true; inactiveCount++; }
            }
            // Example: two active and one inactive match trigger both messages, while one active
            // plus any number of inactive matches triggers neither.
            if (activeCount > 1) { inst.ShowMessage(CommonCore.Properties.Resources.sViceAktivnichRovnic); messageShown = true; }
            if (inactiveCount > 0 && activeCount != 1) { inst.ShowMessage(CommonCore.Properties.Resources.sPouzeNeaktivniRovnice); messageShown = true; }
            // The prompt appears only when there is no match at all. On yes, a record is added
            // with 0, pointed at the coefficient, and LoadEquation runs again to fill the fields
            // before the report view is refreshed.
            if (!messageShown && !equationFound) { bool addNew = inst.AskUserConfirmation(CommonCore.Properties.Resources.sNenalezeno + StringLookup.ws(-787202185) + CommonCore.Properties.Resources.sRovnice + StringLookup.ws(-787202267) + CommonCore.Properties.Resources.sPridat + StringLookup.ws(-787213105)) == EventReturn.Yes; if (addNew) { PARAM.ROVNICEDATA r = (PARAM.ROVNICEDATA)initData.Vypocty.Add(TYP.ROVNICE, 0); r.AdresaDatVeliciny.Update(coefficient); equationFound = true; LoadEquation(); this.createdEquation = r; inst.ActiveReportWindow.RefreshView(); } else { equationFound = false; } }
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Reads the keyboard state and reuses the OK handler, so Enter confirms from any
            // focused control.
            if (Keyboard.IsKeyDown(Key.Return)) { OkButton_Click(okButton, null); }
        }
        private void ActiveCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            // Reacting only when the check box itself has focus ignores the IsChecked set during
            // loading; the null check skips the case where no equation was loaded.
            bool canUpdate = (sender as System.Windows.Controls.CheckBox).IsFocused && sender == activeCheckBox && equation != null; if (canUpdate) { equation.Bit_Nepocitat = !activeCheckBox.IsChecked.Value; }
        }
    }
}
