/*
 * A WPF dialog where the user picks how an archive range is chosen (all, a period between two
 * dates, or fixed) and the caller reads the choice from Selection. Radio buttons set
 * Selection.Mode, and only Period shows the date grid. The Enter key, the confirm command and the
 * OK button all go through Confirm. Confirm rereads both date boxes, stores the range and closes
 * with a true result.
 */
using App.Configuration;
using CommonCore.Properties;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Media.TextFormatting;
using static Telves.Comms.Core.Drivers.ElgasII;
using Telves.Comms.Core.DataFabric;

namespace App.Configuration
{
	/// <summary>
	/// TimeRangeDialog.xaml 的交互逻辑
	/// </summary>
	public sealed partial class TimeRangeDialog : Window
	{
		/// <summary>
		/// 日志时间段特征数据
		/// </summary>
		private Cas_Od_Do timeRange;
		/// <summary>
		/// The parent window configures this dialog and formats dates for it.
		/// </summary>
		private MainWindow owner;
		/// <summary>
		/// The caller reads this after the dialog closes; Range is assigned only by a successful
		/// Confirm.
		/// </summary>
		public RangeSelection Selection = new RangeSelection();

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="par"></param>
		/// <param name="search"></param>
		public TimeRangeDialog(MainWindow par, Boolean search)
		{
			// Must run first, because the lines below use controls created from the XAML.
			this.InitializeComponent();
            this.owner = par;
			this.owner.ConfigureDialogWindow(this);

			// The start date is seeded from whatever the min box holds, while the end date uses a
			// constant maximum.
			this.timeRange.casOd = new DATETIMEFabric(this.MinInput.ParseDateFromText());
			this.timeRange.casDo = new DATETIMEFabric(Telves.Comms.Core.Constants.MAX_TIME_VALUE);
			// The max box starts showing DateTime.MaxValue in the parent's short date format.
			this.MaxInput.DateTextBox.Text = this.owner.FormatDateShort(DateTime.MaxValue);

			this.MinLabel.Content = CommonCore.Properties.Resources.sMin + " " + CommonCore.Properties.Resources.sDatumCas + " " + CommonCore.Properties.Resources.sCasOd.ToLower() + ":";
			this.MaxLabel.Content = CommonCore.Properties.Resources.sMax + " " + CommonCore.Properties.Resources.sDatumCas + " " + CommonCore.Properties.Resources.sCasDo.ToLower() + ":";

			this.AllRadio.IsChecked = true;

			if (search)
			{
				// In search mode the Fixed choice cannot be picked.
				this.FixedRadio.IsEnabled = false;
			}

		}

		private void OnWindowKeyDown(Object k, KeyEventArgs q)
		{
			// This tests the keyboard state rather than the key in q, so any key pressed while
			// Return is held down also confirms.
			if (Keyboard.IsKeyDown(Key.Return))
			{
				this.Confirm();
			}
		}

		/// <summary>
		/// 绑定后 执行
		/// </summary>
		/// <param name="k"></param>
		/// <param name="q"></param>
        public void OnConfirmCommand(Object k, ExecutedRoutedEventArgs q)
		{
			this.Confirm();
		}

		private void OnCloseCommand(Object k, ExecutedRoutedEventArgs q)
		{
			this.Close();
		}

        private void OnRangeRadioChecked(Object k, RoutedEventArgs q)
		{
			// The grid is hidden first so that only the Period branch leaves it visible; a sender
			// matching no radio hides it and keeps the current Mode.
			this.PeriodGrid.Visibility = Visibility.Collapsed;

			if (k == this.AllRadio)
			{
				this.Selection.Mode = ViewModes.ArchiveRange.All;
			}

			if (k == this.PeriodRadio)
			{
				this.PeriodGrid.Visibility = Visibility.Visible;
				this.Selection.Mode = ViewModes.ArchiveRange.Period;
			}

			if (k == this.FixedRadio)
			{
				this.Selection.Mode = ViewModes.ArchiveRange.Fixed;
			}

		}

		/// <summary>
		/// // OK 按扭 事件 处理程序
		/// </summary>
		/// <param name="k"></param>
		/// <param name="q"></param>
        private void OnConfirmClick(Object k, RoutedEventArgs q)
		{
			this.Confirm();
		}

        internal void Confirm()
		{
            // The dates are reread here so that edits typed after construction are used, and this
            // happens in every mode.
            this.timeRange.casOd = new DATETIMEFabric(this.MinInput.ParseDateFromText());
			this.timeRange.casDo = new DATETIMEFabric(this.MaxInput.ParseDateFromText());
			// For Period, a box that ParseDateFromText painted red holds no date of the format, so
			// the dialog stays open until it is corrected.
			if (this.Selection.Mode == ViewModes.ArchiveRange.Period && (this.MinInput.DateTextBox.Background == System.Windows.Media.Brushes.IndianRed || this.MaxInput.DateTextBox.Background == System.Windows.Media.Brushes.IndianRed))
			{
				return;
			}

			// If Confirm returns early, or the dialog is closed, Range keeps its previous value.
			Selection.Range = this.timeRange;
			this.DialogResult = new bool?(true);
			this.Close();
		}

		/// <summary>
		/// log 数据查看 查
		/// </summary>
		public sealed class RangeSelection
		{
			/// <summary>
			/// result 查
			/// </summary>
	        public Cas_Od_Do Range;

			/// <summary>
			/// 查询条件
			/// </summary>
	        public ViewModes.ArchiveRange Mode;
		}
	}
}
