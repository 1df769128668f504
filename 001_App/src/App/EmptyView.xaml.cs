/*
 * Code-behind for a user control whose XAML has no content.
 */
using System.Windows.Controls;

namespace App
{
	public sealed partial class EmptyView
	{
		public EmptyView()
		{
			this.InitializeComponent();
		}
	}
}
