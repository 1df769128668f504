/*
 * Drives which groups of settings the parameter window offers by switching the WPF Visibility of
 * its named panels. CollapseMainPanels hides one fixed set of panels, and each Show/Apply helper
 * turns on the group for one view. Several helpers add further panels only when
 * ArchiveContext.CurrentMode is Extended. ShowDefaultPanels also branches on HasBothEntities.
 * Apart from ApplyModePanels, the helpers only ever set Visible, so a panel shown by one call
 * stays shown until something collapses it.
 */
using System.Windows;
using System.Windows.Markup;

namespace App
{
	public sealed partial class ParameterWindow : Window, IComponentConnector, IStyleConnector
	{
		/// <summary>
		/// Collapsed takes a panel out of layout entirely rather than leaving empty space. The set
		/// is fixed and leaves out MainPanel, SecondaryPanel2, SecondaryPanel, DetailPanel,
		/// TertiaryPanel, SummaryPanel, StandardPanel and the binding, report and value panels.
		/// Whatever the show helpers made visible there stays visible after this call.
		/// </summary>
		private void CollapseMainPanels()
		{
			this.ToolbarPanel.Visibility = Visibility.Collapsed;
			this.ModePanel.Visibility = Visibility.Collapsed;
			this.DetailPanel2.Visibility = Visibility.Collapsed;
			OptionsPanel.Visibility = Visibility.Collapsed;
			SettingsPanel.Visibility = Visibility.Collapsed;
			StatusPanel.Visibility = Visibility.Collapsed;
			NamePanel.Visibility = Visibility.Collapsed;
			defaultNamePanel.Visibility = Visibility.Collapsed;
			ChannelPanel.Visibility = Visibility.Collapsed;
			ChartPanel.Visibility = Visibility.Collapsed;
			ArchivePanel.Visibility = Visibility.Collapsed;
			CalibrationPanel.Visibility = Visibility.Collapsed;
			ScalePanel.Visibility = Visibility.Collapsed;
			LimitsPanel.Visibility = Visibility.Collapsed;
			AlarmPanel.Visibility = Visibility.Collapsed;
			OutputPanel.Visibility = Visibility.Collapsed;
			InputPanel.Visibility = Visibility.Collapsed;
			TimePanel.Visibility = Visibility.Collapsed;
			IntervalPanel.Visibility = Visibility.Collapsed;
			AddressPanel.Visibility = Visibility.Collapsed;
			ProtocolPanel.Visibility = Visibility.Collapsed;
			extraButtonsPanel.Visibility = Visibility.Collapsed;
			ServicePanel.Visibility = Visibility.Collapsed;
			DiagnosticsPanel.Visibility = Visibility.Collapsed;
			CommandPanel.Visibility = Visibility.Collapsed;
			AccessPanel.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Only sets panels Visible and never checks the access mode, so its result is the same at
		/// every access level.
		/// </summary>
		private void ShowMainPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.FooterPanel.Visibility = Visibility.Visible;
			HeaderPanel.Visibility = Visibility.Visible;
			TitlePanel.Visibility = Visibility.Visible;
			ValuePanel.Visibility = Visibility.Visible;
			UnitPanel.Visibility = Visibility.Visible;
			DetailPanel.Visibility = Visibility.Visible;
			DescriptionPanel.Visibility = Visibility.Visible;
			TypePanel.Visibility = Visibility.Visible;
			ButtonsPanel.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Shows the common frame plus exactly one of EntityPanel or EditPanel, chosen by
		/// HasBothEntities.
		/// </summary>
		private void ShowDefaultPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.DetailPanel.Visibility = Visibility.Visible;
			this.ButtonsPanel.Visibility = Visibility.Visible;
			// The branch not taken is left as it was rather than collapsed, and CollapseMainPanels
			// does not reset either panel. If the entity state changes between calls, both panels
			// can end up visible.
			bool flag = this.HasBothEntities();
			if (flag)
			{
				this.EntityPanel.Visibility = Visibility.Visible;
			}
			else
			{
				this.EditPanel.Visibility = Visibility.Visible;
			}
			// In Extended mode TertiaryPanel and ExtraPanel are added; at other access levels they
			// are left untouched, not hidden.
			bool flag2 = ArchiveContext.CurrentMode == AccessKind.AccessMode.Extended;
			if (flag2)
			{
				this.TertiaryPanel.Visibility = Visibility.Visible;
				this.ExtraPanel.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Smallest view: the shared frame plus ValuePanel3, with no mode check.
		/// </summary>
		private void ShowTopPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.ValuePanel3.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Adds only its four panels and leaves the shared frame (MainPanel, SecondaryPanel2) to
		/// whatever state it already has.
		/// </summary>
		private void ShowToolbarPanels()
		{
			this.DetailPanel3.Visibility = Visibility.Visible;
			this.ToolbarPanel.Visibility = Visibility.Visible;
			this.ChartPanel.Visibility = Visibility.Visible;
			this.ToolbarExtraPanel.Visibility = Visibility.Visible;
		}

		private void ShowDetailExtraPanels()
		{
			this.DetailPanel3.Visibility = Visibility.Visible;
			this.DetailExtraPanel.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// The only helper that collapses panels depending on access level. In Extended mode it
		/// hides SecondaryPanel and DetailPanel and shows RestrictedPanel and PrivilegedPanel.
		/// Otherwise it shows SecondaryPanel, DetailPanel and StandardPanel. Neither branch hides
		/// the other branch's extra panels, so StandardPanel or RestrictedPanel/PrivilegedPanel
		/// keep any earlier Visible state.
		/// </summary>
		private void ApplyModePanels()
		{
			this.ModePanel.Visibility = Visibility.Visible;
			this.DetailPanel2.Visibility = Visibility.Visible;
			this.ModeHeaderPanel.Visibility = Visibility.Visible;
			this.ToolbarPanel.Visibility = Visibility.Visible;
			this.ModeOptionsPanel.Visibility = Visibility.Visible;
			bool flag = ArchiveContext.CurrentMode == AccessKind.AccessMode.Extended;
			if (flag)
			{
				this.SecondaryPanel.Visibility = Visibility.Collapsed;
				this.DetailPanel.Visibility = Visibility.Collapsed;
				this.RestrictedPanel.Visibility = Visibility.Visible;
				this.PrivilegedPanel.Visibility = Visibility.Visible;
			}
			else
			{
				this.SecondaryPanel.Visibility = Visibility.Visible;
				this.DetailPanel.Visibility = Visibility.Visible;
				this.StandardPanel.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Shows the binding group; BindingExtraPanel is added only in Extended mode.
		/// </summary>
		private void ShowAdvancedOptions()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.AdvancedPanel.Visibility = Visibility.Visible;
			this.BindingPanel.Visibility = Visibility.Visible;
			this.BindingDetailsPanel.Visibility = Visibility.Visible;
			bool flag = ArchiveContext.CurrentMode == AccessKind.AccessMode.Extended;
			if (flag)
			{
				this.BindingExtraPanel.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Shows the standard secondary group; PrivilegedPanel is added only in Extended mode.
		/// </summary>
		private void ShowAdvancedPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.SecondaryPanel.Visibility = Visibility.Visible;
			this.StandardPanel.Visibility = Visibility.Visible;
			this.DetailPanel.Visibility = Visibility.Visible;
			bool flag = ArchiveContext.CurrentMode == AccessKind.AccessMode.Extended;
			if (flag)
			{
				this.PrivilegedPanel.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Shows the same panels as ShowAdvancedOptions, plus ToolbarPanel and StatusPanel at every
		/// access level.
		/// </summary>
		private void ShowExtendedPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.AdvancedPanel.Visibility = Visibility.Visible;
			this.BindingPanel.Visibility = Visibility.Visible;
			this.BindingDetailsPanel.Visibility = Visibility.Visible;
			bool flag = ArchiveContext.CurrentMode == AccessKind.AccessMode.Extended;
			if (flag)
			{
				this.BindingExtraPanel.Visibility = Visibility.Visible;
			}
			this.ToolbarPanel.Visibility = Visibility.Visible;
			this.StatusPanel.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// AdvancedPanel and DetailPanel appear only in Extended mode, while the four value panels,
		/// the summary, the toolbar and the status panel show at every level.
		/// </summary>
		private void ShowDetailPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.FooterPanel.Visibility = Visibility.Visible;
			bool flag = ArchiveContext.CurrentMode == AccessKind.AccessMode.Extended;
			if (flag)
			{
				this.AdvancedPanel.Visibility = Visibility.Visible;
				this.DetailPanel.Visibility = Visibility.Visible;
			}
			this.FirstValuePanel.Visibility = Visibility.Visible;
			this.SecondValuePanel.Visibility = Visibility.Visible;
			this.ThirdValuePanel.Visibility = Visibility.Visible;
			this.FourthValuePanel.Visibility = Visibility.Visible;
			this.SummaryPanel.Visibility = Visibility.Visible;
			this.ToolbarPanel.Visibility = Visibility.Visible;
			this.StatusPanel.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Shows the same panels as ShowAdvancedPanels, plus SummaryPanel, ToolbarPanel and
		/// StatusPanel. As there, PrivilegedPanel depends on Extended mode.
		/// </summary>
		private void ShowSummaryPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.SecondaryPanel.Visibility = Visibility.Visible;
			this.StandardPanel.Visibility = Visibility.Visible;
			this.DetailPanel.Visibility = Visibility.Visible;
			this.SummaryPanel.Visibility = Visibility.Visible;
			this.ToolbarPanel.Visibility = Visibility.Visible;
			this.StatusPanel.Visibility = Visibility.Visible;
			bool flag = ArchiveContext.CurrentMode == AccessKind.AccessMode.Extended;
			if (flag)
			{
				this.PrivilegedPanel.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Shows a fixed set with no access or entity check.
		/// </summary>
		private void ShowFooterPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.FooterHeaderPanel.Visibility = Visibility.Visible;
			this.SaveOptionsPanel.Visibility = Visibility.Visible;
			this.ConfirmPanel.Visibility = Visibility.Visible;
			this.ManualHeaderPanel.Visibility = Visibility.Visible;
			this.ManualPanel.Visibility = Visibility.Visible;
			this.ManualOptionsPanel.Visibility = Visibility.Visible;
			this.SummaryPanel.Visibility = Visibility.Visible;
			this.ResultPanel.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// ToolbarPanel and AccessPanel appear only in Extended mode; TertiaryPanel is shown
		/// regardless.
		/// </summary>
		private void ShowInputPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.InputHeaderPanel.Visibility = Visibility.Visible;
			this.InputOptionsPanel.Visibility = Visibility.Visible;
			this.TertiaryPanel.Visibility = Visibility.Visible;
			bool flag = ArchiveContext.CurrentMode == AccessKind.AccessMode.Extended;
			if (flag)
			{
				this.ToolbarPanel.Visibility = Visibility.Visible;
				this.AccessPanel.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Unlike ShowAdvancedOptions and ShowExtendedPanels, this shows BindingExtraPanel without
		/// checking the access mode.
		/// </summary>
		private void ShowReportPanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.AdvancedPanel.Visibility = Visibility.Visible;
			this.BindingPanel.Visibility = Visibility.Visible;
			this.BindingDetailsPanel.Visibility = Visibility.Visible;
			this.BindingExtraPanel.Visibility = Visibility.Visible;
			this.ReportPanel.Visibility = Visibility.Visible;
			this.ReportOptionsPanel.Visibility = Visibility.Visible;
			this.ReportExtraPanel.Visibility = Visibility.Visible;
			this.ToolbarPanel.Visibility = Visibility.Visible;
			this.ChartPanel.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Each argument acts as a flag, and only the exact value 1 shows its panel; any other
		/// value leaves that panel as it was, without collapsing it. For example, (1, 0, 1) shows
		/// TertiaryPanel and SelectionPanel and does not touch DetailPanel.
		/// </summary>
		private void ShowSelectedPanels(int showTertiary, int showDetail, int showSelection)
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			bool flag = showTertiary == 1;
			if (flag)
			{
				this.TertiaryPanel.Visibility = Visibility.Visible;
			}
			bool flag2 = showDetail == 1;
			if (flag2)
			{
				this.DetailPanel.Visibility = Visibility.Visible;
			}
			bool flag3 = showSelection == 1;
			if (flag3)
			{
				this.SelectionPanel.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Shows a fixed set, including both DetailPanel and TertiaryPanel, with no mode check.
		/// </summary>
		private void ShowSidePanels()
		{
			this.MainPanel.Visibility = Visibility.Visible;
			this.SecondaryPanel2.Visibility = Visibility.Visible;
			this.DetailPanel.Visibility = Visibility.Visible;
			this.TertiaryPanel.Visibility = Visibility.Visible;
			this.SidePanel.Visibility = Visibility.Visible;
			this.InfoPanel.Visibility = Visibility.Visible;
		}
	}
}
