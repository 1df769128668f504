using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App.Configuration
{
    /// <summary>
    /// Members the other pieces call that no piece, twin or other version holds; each is written
    /// from its callers and the neighbouring code.
    /// </summary>
    public sealed partial class ParameterEditorWindow
    {
        /// <summary>
        /// Starts an object view from nothing, as ShowNodeDetails starts a node view: every panel
        /// collapsed and the scroll area shown, before the caller fills name, designation and
        /// header.
        /// </summary>
        internal void ResetObjectView()
        {
            CollapseAllPanels();
            ScrollArea.Visibility = Visibility.Visible;
            ScrollArea.IsEnabled = true;
        }

        /// <summary>
        /// Shows the selected object's node in the editor, as the error and warning badges do
        /// after picking an object.
        /// </summary>
        internal void RefreshObjectEditor()
        {
            if (SelectedObject == null)
                return;
            Tree.SelectedNode = SelectedObject.OwnerTreeNodeStructure;
            ShowNodeDetails();
        }

        /// <summary>
        /// The embedded icon name of a menu entry's type, named as GetTypeIcon names a type's icon.
        /// </summary>
        private string GetTypeName(AvailableTyp avTyp)
        {
            return CommonCore.Ikony.DejStringIkony(CommonCore.Ikony.DejTypIcony((System.Byte)avTyp.Typ)) + ".png";
        }

        /// <summary>
        /// The basic access level shows a counter without its digit, flow and conversion settings.
        /// </summary>
        private bool IsBasicView()
        {
            return hostWindow.CurrentAccess == ViewModes.AccessLevel.Basic;
        }

        /// <summary>
        /// The label of the input list of a quantity: the input, followed (E3 constants) by the
        /// port the caller adds.
        /// </summary>
        private string GetDeviceHeader()
        {
            return CommonCore.Properties.Resources.sVstup;
        }

        /// <summary>
        /// Stores a diagnostic bit the user (un)checked in the list it belongs to (errors or
        /// warnings) for the status the radios select, then redraws both lists.
        /// </summary>
        private void SetStatusBit(CheckBox box, int bitIndex)
        {
            DIAGNOSTIKADATA diagnostics = (DIAGNOSTIKADATA)Tree.FindObjectTypCislo(TYP.ROOT_DIAGNOSTIKA, 0);
            if (diagnostics == null)
                return;
            DIAGNOSTIC_STATUS status = 0;
            if (ModeRadio720.IsChecked == true)
                status = DIAGNOSTIC_STATUS.POHOTOVOST;
            if (ModeRadio721.IsChecked == true)
                status = DIAGNOSTIC_STATUS.UZAVERKA;
            if (ModeRadio722.IsChecked == true)
                status = DIAGNOSTIC_STATUS.ARCHIV;
            bool isError = ItemList723.Items.Contains(box.Tag);
            var bits = isError ? diagnostics.Errors[status] : diagnostics.Warnings[status];
            bits[bitIndex].Stav = box.IsChecked == true;
            RefreshDiagnostics(true);
        }

        /// <summary>
        /// No file holds a rule that hides the input choice of a quantity, so it is shown and the
        /// device-type rules that follow decide.
        /// </summary>
        private bool IsInputSelectionHidden()
        {
            return false;
        }

        /// <summary>
        /// No file holds a hint text per type, so the info tooltip shows the description alone.
        /// </summary>
        private string GetTypeHint(TYP type)
        {
            return string.Empty;
        }

        /// <summary>
        /// The list of the second source toggle. No file names the objects it lists, so it is
        /// emptied and the tab shows its empty-list text.
        /// </summary>
        private void LoadAltSourceList(bool k, ListView q)
        {
            q.Items.Clear();
            UpdateListMarks(q);
        }

        /// <summary>
        /// No file holds the rule that offers averaging without zeros instead of an equation, so
        /// the equation panel stays.
        /// </summary>
        private bool IsAveragingSupported()
        {
            return false;
        }

        /// <summary>
        /// No file holds device settings shown after the device panels, so the panels stay as the
        /// type switch set them.
        /// </summary>
        private void ApplyDeviceSettings(OBJEKTDATA device)
        {
        }

        /// <summary>
        /// No file holds a rule that locks the single-button control, so it can be changed.
        /// </summary>
        private bool CanUseSingleButtonControl()
        {
            return true;
        }

        /// <summary>
        /// Pages 3 and 4 of the quick-button map: no file holds when they are hidden, so they are
        /// shown.
        /// </summary>
        internal bool ShowProfiles3And4 = true;

        /// <summary>
        /// Set nowhere in the tree: reading a base quantity's module stays with the metrological
        /// key.
        /// </summary>
        internal bool dqx;
    }

    /// <summary>
    /// The MCC code table ShowRestrictionSummary looks the four restriction codes up in (code,
    /// text). No table of codes exists in the tree, so every code falls through to the summary's
    /// own wording with the raw numbers.
    /// </summary>
    internal static class CodeTable
    {
        internal static readonly object[,] Entries = new object[0, 2];
    }
}
