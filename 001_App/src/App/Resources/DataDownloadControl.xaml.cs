/*
 * Creates the data download user control and loads its layout from the paired markup.
 */
using System.Windows.Controls;

namespace App.Resources
{
    public sealed partial class DataDownloadControl : UserControl
    {
        public DataDownloadControl()
        {
            InitializeComponent();
        }
    }
}
