/*
 * Members of the main window that its callers use and that no piece of the first commit holds,
 * written from those callers.
 */
using System.Windows;
using System.Windows.Controls;

namespace App
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Selects the open tab whose Name is tabName (the name AddTab gave it and CloseTab matches
        /// on); nothing changes when no tab has that name.
        /// </summary>
        internal void SelectTab(string tabName)
        {
            for (int i = 0; i < MainTabControl.Items.Count; i++)
            {
                if (tabName == ((TabItem)MainTabControl.Items[i]).Name)
                {
                    MainTabControl.SelectedIndex = i;
                    return;
                }
            }
        }
    }
}
