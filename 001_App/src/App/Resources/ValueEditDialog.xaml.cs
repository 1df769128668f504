/*
 * Edits the expression of the TYP.ROVNICE equation tied to one object, or offers to create one
 * when none exists. The constructor runs PridejRadek, which scans the tree's equations for those
 * addressed to that object. It fills the boxes from the active ones and leaves counts in public
 * fields for the caller. Confirming writes the edited expression back into the equation found, and
 * the check box sets its Bit_Nepocitat flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;

namespace App.Resources
{
    public sealed partial class ValueEditDialog : Window
    {
        private TreeStructure zm;
        private OBJEKTCISLODATA clzn;
        private ROVNICEDATA roz;
        private MainWindow m;
        /// <summary>
        /// These hold the scan results: MatchCount counts matches with Bit_Nepocitat clear and
        /// UnmatchedCount those with it set. Nothing resets them, so they add up across the
        /// recursive call.
        /// </summary>
        public bool IsEquationSet;
        public bool HasUnmatched;
        public bool IsFound;
        public int UnmatchedCount;
        public int MatchCount;
        public int PendingCount;
        public ROVNICEDATA CreatedEquation;
        public bool HasWarning;
        public ValueEditDialog(MainWindow mw, TreeStructure xz, OBJEKTCISLODATA cld)//pridava novou velicinu
        {
            InitializeComponent();
            m = mw;
            m.ConfigureWindow(this);
            zm = xz;
            clzn = cld;
            PridejRadek();
        }
        public void OnNoOpExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void tltoprirazeni_Click(object sender, RoutedEventArgs e)
        {
            // roz is set only by an active match in PridejRadek.
            roz.MatVyraz = ExpressionTextBox.Text;
            DialogResult = true;
            this.Close();
        }

        private void PridejRadek()
        {
            ROVNICEDATA xr = null;

            bool najitObj = false, hradeckontrola = false;
            byte cislo = 0;
            foreach (ROVNICEDATA nr in zm.ListOfVeliciny(p => p.Typ == TYP.ROVNICE))
            {
                xr = nr;
                najitObj = xr.AdresaDatVeliciny.TypCisloObjekt == clzn;
                if (!najitObj)
                {
                    continue;
                }
                hradeckontrola = !xr.Bit_Nepocitat;
                // With several active matches, each one overwrites the boxes and roz, leaving the
                // last one enumerated.
                if (hradeckontrola)
                {
                    cislo = ((OBJEKTCISLODATA)xr).Cislo;
                    NumberTextBox.Text = cislo.ToString();
                    NameTextBox.Text = ((OBJEKTCISLODATA)xr).Nazev;
                    ObjectNameTextBox.Text = clzn.Nazev;
                    ExpressionTextBox.Text = xr.MatVyraz;
                    ActiveCheckBox.IsChecked = true;
                    roz = xr;
                    IsEquationSet = true;
                    IsFound = true;
                    MatchCount++;
                    continue;
                }

                HasUnmatched = true;
                UnmatchedCount++;
            }

            if (MatchCount > 1)
            {
                m.ShowStatusMessage(global::App.Resources.Resources.GetLocalizedText139());
                HasWarning = true;
            }
            // One inactive match with no active match warns; one active match plus two inactive
            // ones does not.
            if (UnmatchedCount > 0 && MatchCount != 1)
            {
                m.ShowStatusMessage(AppResources.LocalizedString1752770793());
                HasWarning = true;
            }


            if (!HasWarning)
            {
                // This is reached only when nothing matched: an active match sets IsEquationSet,
                // and an inactive match on its own raises a warning.
                if (!IsEquationSet)
                {
                    if (EventReturn.Yes != m.PromptUser(Strings.Label107 + StringTable.jl(1752816712) + AppResources.LocalizedString1752770106 + StringTable.jl(1752816815) + AppResources.LocalizedString1752771091 + StringTable.jl(1752822322)))
                    {
                        IsEquationSet = false;


                    }
                    else
                    {
                        ROVNICEDATA as1 = (ROVNICEDATA)((UPSDATA)zm.Vypocty).Add(TYP.ROVNICE, 0);
                        as1.AdresaDatVeliciny.Update(clzn);

                        // This is set before the recursive rescan so that the rescan skips this
                        // prompt and creates no second equation.
                        IsEquationSet = true;
                        PridejRadek();
                        CreatedEquation = as1;
                        m.DetailView.RefreshView();
                    }
                }
            }
        }

        private void x_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // This reads the live state of the Return key, not e.Key, and calls the OK handler
            // with null arguments, which the handler ignores.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                tltoprirazeni_Click(OkButton, null);
            }
        }

        private void mkl_Checked(object sender, RoutedEventArgs e)
        {
            // IsFocused limits the write to user clicks, so setting IsChecked in PridejRadek
            // leaves Bit_Nepocitat alone.
            if (((CheckBox)sender).IsFocused && sender == ActiveCheckBox && roz != null)
            {
                roz.Bit_Nepocitat = !ActiveCheckBox.IsChecked.Value;
            }
        }
    }
}
