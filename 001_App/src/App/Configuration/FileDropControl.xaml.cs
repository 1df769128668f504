/*
 * A WPF control that takes files dragged onto a panel, keeps their paths in a public array and
 * lists them in a label. Dragging over the panel turns it light green with a drop prompt, and
 * leaving or dropping restores the off-white background and the first prompt.
 */
using CommonCore.Properties;

namespace App.Configuration
{
	public sealed partial class FileDropControl : global::System.Windows.Controls.UserControl
	{
		public FileDropControl()
		{
			this.InitializeComponent();
		}

		private void DropPanel_DragEnter(object sender, global::System.Windows.DragEventArgs e)
		{
			this.DropPanel.Background = global::System.Windows.Media.Brushes.LightGreen;
			this.PromptLabel.Content = global::CommonCore.Properties.Resources.sDropFile;
		}

		private void DropPanel_DragLeave(object sender, global::System.Windows.DragEventArgs e)
		{
			this.DropPanel.Background = global::System.Windows.Media.Brushes.AntiqueWhite;
			this.PromptLabel.Content = global::CommonCore.Properties.Resources.sDragSoubor;
		}

		private void DropPanel_Drop(object sender, global::System.Windows.DragEventArgs e)
		{
			// Only file-drop data is handled, so other data leaves the stored paths and list
			// unchanged.
			bool flag = e.Data.GetDataPresent(global::System.Windows.DataFormats.FileDrop);
			if (flag)
			{
				// Clearing first makes each drop replace the earlier list rather than add to it.
				this.FileListLabel.Content = string.Empty;
				this.DroppedFilePaths = (string[])e.Data.GetData(global::System.Windows.DataFormats.FileDrop);
				for (int i = 0; i < this.DroppedFilePaths.Length; i++)
				{
					global::System.Windows.Controls.Label label = this.FileListLabel;
					// Each path is followed by the looked-up text, so two paths give path1, text,
					// path2, text.
					label.Content = label.Content?.ToString() + this.DroppedFilePaths[i] + TextLookup.jj(-103268015);
				}
				this.DropPanel.Background = global::System.Windows.Media.Brushes.AntiqueWhite;
				this.PromptLabel.Content = global::CommonCore.Properties.Resources.sDragSoubor;
			}
		}

		private void ActionButton_Click(object sender, global::System.Windows.RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Null until the first file drop, and each drop replaces the whole array.
		/// </summary>
		public string[] DroppedFilePaths;
	}
}
