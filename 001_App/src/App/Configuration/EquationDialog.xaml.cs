/*
 * Finds the equations in the tree that target one quantity, shows the active one for editing, and
 * on OK writes the edited expression back to it. LoadEquation counts active and inactive matches,
 * logs a conflict through the main window and sets HasError. If there is no conflict and no
 * equation, it offers to add one and then reloads. Callers read the public flags once the
 * constructor has run. The two wait classes below apply a theme to their wait indicator, and
 * closing the wait window sets a flag on the main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
	public sealed partial class EquationDialog : Window
	{
		private TreeStructure tree;

		private OBJEKTCISLODATA quantity;

		private ROVNICEDATA equation;

		private MainWindow mainWindow;

		public bool HasEquation;

		public bool HasInactive;

		public bool IsEditing;

		public int InactiveCount;

		public int ActiveCount;

		public int SpareCount;

		public ROVNICEDATA CreatedEquation;

		public bool HasError;

		public EquationDialog(MainWindow mainWindow, TreeStructure tree, OBJEKTCISLODATA quantity)
		{
			InitializeComponent();
			this.mainWindow = mainWindow;
			this.mainWindow.ConfigureDialogWindow(this);
			this.tree = tree;
			this.quantity = quantity;
			// Runs last because it fills the dialog's controls and may show a confirm dialog.
			LoadEquation();
		}

		public void OnEmptyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		public void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		private void OnOkClick(object sender, RoutedEventArgs e)
		{
			equation.MatVyraz = ExpressionBox.Text;
			DialogResult = true;
			Close();
		}

		private void LoadEquation()
		{
			ROVNICEDATA rOVNICEDATA = null;
			bool flag2 = false;
			// A match is an equation whose TypCisloObjekt is this quantity; Bit_Nepocitat splits
			// matches into active and inactive.
			foreach (ROVNICEDATA item in tree.ListOfVeliciny((OBJEKTCISLODATA k) => Enums.In(k.Typ, Enums.TYP.en_rovnice)))
			{
				flag2 = item.AdresaDatVeliciny.TypCisloObjekt == quantity;
				if (!flag2)
				{
					continue;
				}
				flag2 = !item.Bit_Nepocitat;
				if (flag2)
				{
					NumberBox.Text = ((OBJEKTCISLODATA)item).Cislo.ToString();
					NameBox.Text = ((OBJEKTCISLODATA)item).Nazev;
					ParentNameBox.Text = quantity.Nazev;
					ExpressionBox.Text = item.MatVyraz;
					// Checked means the equation counts, the inverse of Bit_Nepocitat.
					InactiveCheckBox.IsChecked = true;
					equation = item;
					HasEquation = true;
					IsEditing = true;
					ActiveCount++;
				}
				else
				{
					HasInactive = true;
					InactiveCount++;
				}
			}
			flag2 = ActiveCount > 1;
			if (flag2)
			{
				mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sViceAktivnichRovnic);
				HasError = true;
			}
			// For example, 2 inactive and 0 active is an error, while 1 inactive and 1 active is
			// not.
			flag2 = InactiveCount > 0 && ActiveCount != 1;
			if (flag2)
			{
				mainWindow.ShowLogMessage(CommonCore.Properties.Resources.sPouzeNeaktivniRovnice);
				HasError = true;
			}
			flag2 = !HasError;
			if (flag2)
			{
				flag2 = !HasEquation;
				if (flag2)
				{
					// This branch runs only when no match was found at all, since any inactive
					// match with no active one already set HasError.
					flag2 = mainWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sNenalezeno + TextLookup.jj(-103267667) + CommonCore.Properties.Resources.sRovnice + TextLookup.jj(-103267585) + CommonCore.Properties.Resources.sPridat + TextLookup.jj(-103255771)) == EventReturn.OK;
					if (flag2)
					{
						rOVNICEDATA = (ROVNICEDATA)tree.Vypocty.Add(Enums.TYP.en_rovnice, 0);
						rOVNICEDATA.AdresaDatVeliciny.Update(quantity);
						// Set before the nested call so that call shows the equation instead of
						// asking again.
						HasEquation = true;
						LoadEquation();
						CreatedEquation = rOVNICEDATA;
						mainWindow.MainDetail.RefreshView();
					}
					else
					{
						HasEquation = false;
					}
				}
			}
		}

		private void OnWindowKeyDown(object sender, KeyEventArgs e)
		{
			// Reads the live key state instead of e.Key, and passes null event args to the OK
			// handler.
			bool flag = Keyboard.IsKeyDown(Key.Return);
			if (flag)
			{
				OnOkClick(OkButton, null);
			}
		}

		private void OnInactiveCheckChanged(object sender, RoutedEventArgs e)
		{
			// The IsFocused test ignores changes made in code, such as the one in LoadEquation.
			bool flag2 = ((CheckBox)sender).IsFocused && sender == InactiveCheckBox && equation != null;
			if (flag2)
			{
				equation.Bit_Nepocitat = !InactiveCheckBox.IsChecked.Value;
			}
		}
	}
}
namespace App.Configuration
{
	public sealed partial class WaitWindow : Window
	{
		private MainWindow mainWindow;

		public WaitWindow(MainWindow mainWindow)
		{
			InitializeComponent();
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			Topmost = true;
			this.mainWindow = mainWindow;
			DevExpress.Xpf.Core.ThemeManager.SetThemeName(waitIndicator, TextLookup.jj(-103267676));
		}

		private void OnClosed(object sender, EventArgs e)
		{
			mainWindow.EquationDialogClosed = true;
		}
	}
}
namespace App.Configuration
{
	public sealed partial class WaitControl : UserControl
	{
		public WaitControl()
		{
			InitializeComponent();
			DevExpress.Xpf.Core.ThemeManager.SetThemeName(waitIndicator, TextLookup.jj(-103267676));
		}
	}
}
