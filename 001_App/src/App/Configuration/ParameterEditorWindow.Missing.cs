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
