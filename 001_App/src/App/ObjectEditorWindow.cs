using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;

namespace App
{
    // Exists nowhere in this program under any name: its plainest working form, read off its only
    // caller (the converter page's edit button, which rebuilds the equations afterwards; the
    // calculator's and ParamEditor's twins open their equation dialog there, with the same three
    // arguments and flags). It edits the expression of the object's one active equation; with
    // none, it offers to add one.
    public sealed class ObjectEditorWindow : Window
    {
        /// <summary>
        /// Several active equations, or inactive ones only: the user was told, nothing opens.
        /// </summary>
        internal bool InitFailed;

        /// <summary>
        /// An equation to edit was found or added.
        /// </summary>
        internal bool CanEdit;

        /// <summary>
        /// The equation added here, which the caller then shows.
        /// </summary>
        internal PARAM.OBJEKTDATA Result;

        private PARAM.ROVNICEDATA equation;

        private readonly TextBox expressionBox = new TextBox();

        public ObjectEditorWindow(MainWindow owner, PARAM.TreeStructure tree, PARAM.OBJEKTCISLODATA quantity)
        {
            int active = 0;
            int inactive = 0;
            foreach (PARAM.ROVNICEDATA item in tree.ListOfVeliciny(k => k.Typ == (Enums.TYP)60))
            {
                if (item.AdresaDatVeliciny.TypCisloObjekt != quantity)
                    continue;
                if (item.Bit_Nepocitat)
                {
                    inactive++;
                    continue;
                }
                equation = item;
                active++;
            }
            if (active > 1)
            {
                owner.ShowMessage(CommonCore.Properties.Resources.sViceAktivnichRovnic);
                InitFailed = true;
            }
            if (inactive > 0 && active != 1)
            {
                owner.ShowMessage(CommonCore.Properties.Resources.sPouzeNeaktivniRovnice);
                InitFailed = true;
            }
            if (!InitFailed && equation == null && owner.AskUser(CommonCore.Properties.Resources.sNenalezeno + " " + CommonCore.Properties.Resources.sRovnice + " " + CommonCore.Properties.Resources.sPridat) == PARAM.EventReturn.true_)
            {
                equation = (PARAM.ROVNICEDATA)tree.Vypocty.Add((Enums.TYP)60, 0);
                equation.AdresaDatVeliciny.Update(quantity);
                Result = equation;
            }
            CanEdit = equation != null;
            if (CanEdit)
                expressionBox.Text = equation.MatVyraz;
            Button okButton = new Button { Content = "OK", IsDefault = true };
            okButton.Click += OnOkClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(expressionBox);
            panel.Children.Add(okButton);
            Content = panel;
            owner.ConfigureWindow(this);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            equation.MatVyraz = expressionBox.Text;
            DialogResult = true;
        }
    }
}
