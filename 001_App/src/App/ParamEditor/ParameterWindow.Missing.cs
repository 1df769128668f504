using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.ParamEditor
{
    /// <summary>
    /// Members of the editor that its view (ParameterWindow.xaml, from the Connect) and its pieces
    /// use and that no piece holds, written as the calculator's twin of this window has them.
    /// </summary>
    public sealed partial class ParameterWindow
    {
        /// <summary>
        /// Asks whether the changes are to be saved (only while IsDirty) and, on yes, runs the
        /// command of ReadAllButton, as the calculator's twin (flb) runs its button of the same
        /// Connect case. Either way IsDirty is cleared. The shell runs it before it closes, before
        /// the next window and before the key is checked again.
        /// </summary>
        internal async System.Threading.Tasks.Task<bool> GetIzvozFileAsync()
        {
            bool save = IsDirty && hostWindow.AskUserConfirmation(Title + ": " + CommonCore.Properties.Resources.sUlozit) == EventReturn.Yes;
            if (save)
            {
                await ReadDataAsync(ReadAllButton);
            }
            IsDirty = false;
            return save;
        }

        // The entries of ParamTree.ListChyb / ListWarning that the next click on the error or
        // warning border selects (HandleBorderClick advances them).
        private int currentErrorIndex;
        private int currentWarningIndex;

        // The push setup (0 to 3) the DLMS server page shows, picked by channel0Radio..channel3Radio.
        private int selectedChannel;

        // Set by every focused edit; the shell clears it once the configuration is written or saved.
        public bool IsDirty;

        // The extended main display (display value 128) that MODULY_DIALOGOVE_OKNO reads off the tree.
        public bool IsExtended;

        // Where the tree came from (file or device), set by the constructors.
        internal AppConstants.SourceKind2 sourceKind;

        // Lock and service switch states BindData reads before it enables the pages.
        internal bool isLocked;
        private bool isServiceSwitch;

        // Set when the module detail page changes a value, so the page knows to write it back.
        private bool isDataChanged;

        // The equation the formula editor works on.
        private ROVNICEDATA currentEquation;

        // The modem's special init string split by ParseInitString into the part before the
        // editable command, the command and the part after it.
        internal LabelSet specialInitState = default;

        // The period combos' selections when their drop-downs opened.
        private System.Collections.Generic.List<int> selectedIndices;

        // The column the item list was last sorted by, and in which direction.
        private GridViewColumnHeader lastSortedHeader;
        private System.ComponentModel.ListSortDirection sortDirection;

        // The unit tag the unit combo held before its selection changed.
        private byte previousUnitTag;

        // The mode radio last checked on the settings page.
        private object activeModeSender;

        // The conversion objects of the two channels (coefficients, converted and plain counters,
        // analog inputs), looked up in the tree by LoadCoefficientsAndSummary.
        internal ChannelTable Fabric = default;

        private void HighlightErrorBorder(object sender, MouseEventArgs e)
        {
            if (ParamTree != null)
            {
                Border border = (Border)sender;
                border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFB3E7FF"));
                border.BorderThickness = new Thickness(2);
                // The tooltip names the entry the next click selects, numbered from 1.
                if (sender == errorBorder && ParamTree.ListChyb.Chyby.Count > currentErrorIndex)
                {
                    errorBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sDalsiErr + " " + (currentErrorIndex + 1) + ": " + ParamTree.ListChyb.Chyby[currentErrorIndex].Message);
                }
                if (sender == warningBorder && ParamTree.ListWarning.Chyby.Count > currentWarningIndex)
                {
                    warningBorder.ToolTip = hostWindow.BuildErrorPanel(CommonCore.Properties.Resources.sDalsiWar + " " + (currentWarningIndex + 1) + ": " + ParamTree.ListWarning.Chyby[currentWarningIndex].Message);
                }
            }
        }

        private void ClearBorderHighlight(object sender, MouseEventArgs e)
        {
            Border border = (Border)sender;
            border.BorderBrush = Brushes.Transparent;
            border.BorderThickness = new Thickness(0);
        }

        // The default buttons beside the name, designation and both log texts empty their box and
        // store the empty text.
        private void ClearFieldClick(object sender, RoutedEventArgs e)
        {
            TextBox box = null;
            if (sender == NameDefaultButton) box = NameTextBox;
            if (sender == DesignationDefaultButton) box = DesignationTextBox;
            if (sender == TextProLog0DefaultButton) box = TextProLog0TextBox;
            if (sender == TextProLog1DefaultButton) box = TextProLog1TextBox;
            if (box != null)
            {
                box.Text = string.Empty;
                ApplyTextBoxChange(box, true);
            }
        }

        private void OnReadChannelChanged(object sender, RoutedEventArgs e)
        {
            if (SelectedObject is DLMSSERVERDATA)
            {
                if (channel0Radio.IsChecked == true) selectedChannel = 0;
                if (channel1Radio.IsChecked == true) selectedChannel = 1;
                if (channel2Radio.IsChecked == true) selectedChannel = 2;
                if (channel3Radio.IsChecked == true) selectedChannel = 3;
                LoadDlmsServerSettings((DLMSSERVERDATA)SelectedObject);
            }
        }

        // Shows obj in the detail group: its name and designation in the header and in their
        // boxes (the calculator's twin is ShowObject). cka resets the detail view first, as the
        // quantity list handler does before it fills the same boxes.
        internal void LoadObject(OBJEKTCISLODATA obj)
        {
            SelectedObject = obj;
            cka();
            OutputGroup.Header = CommonCore.CommonParam.dejNazevOznaceni(obj);
            NameTextBox.Text = obj.Nazev;
            DesignationTextBox.Text = obj.Oznaceni;
        }

        internal void RefreshObjectView()
        {
            RefreshValidation();
        }
        // Resets the detail view before a caller fills it for another object (the calculator's
        // twin calls ResetDetailView at the same places): every detail panel is collapsed, so the
        // caller shows only the panels its object needs.
        private void cka()
        {
            HideAllPanels();
        }

        // The binding list PARAM.NaplnNastavComboVazby fills; the source combos copy its items.
        private readonly ListStructure paramList = new ListStructure();

        // The name MODULY_DIALOGOVE_OKNO's string constructor loads the tree from.
        private string searchText;

        // The separator between an IP address and its port in the GSM page's address boxes.
        private static class ebSip
        {
            internal const string Separator = ":";
        }

        // The tree filters and sort keys the pieces hand to ListOfVeliciny and OrderBy, each one
        // what its name says (GridApplication's editor keeps its own set the same way).
        private sealed class PredicateCache
        {
            public static readonly PredicateCache Instance = new PredicateCache();

            internal bool IsNotNullCislo(OBJEKTCISLODATA item)
            {
                return (object)item != null;
            }

            internal bool IsTypeSet89(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)89 });
            }

            internal bool IsTypeSet32Or53(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)32, (Telves.Comms.Core.Enums.TYP)53 });
            }

            internal bool IsTypeSet30(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)30 });
            }

            internal bool IsTypeSet48(OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)48 });
            }

            internal bool HasType141(OBJEKTCISLODATA item)
            {
                return item.Typ == (Telves.Comms.Core.Enums.TYP)141;
            }

            internal byte GetNumber(OBJEKTCISLODATA item)
            {
                return item.Cislo;
            }
        }
    }
}
