/*
 * Opens parameter windows and decides which optional panels of a ParameterWindow are shown.
 * Visibility is built in layers: ResetDetailVisibility collapses every optional panel,
 * UpdateVisibilityFromItems shows panels for matching register entries, and
 * UpdateVisibilityForSelection then overrides that result using the type code of ParamTree, the
 * licence flag and the window's own system data, so its rules win. The IsTypeCode and
 * IsConstTypeCode helpers cast the system data to PARAM.OBJEKTDATA and compare its Typ with a
 * fixed code. CloseTab removes tabs by name, keeps OpenedTabCount in step and drops the views tied
 * to certain monitoring tabs, which it matches through GetTabTitle.
 */
using static AHoHASP.HASP;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;

namespace App
{
    /// <summary>
    /// Logika interakce pro MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        #region Vytvoøení okenních záložek

        /// <summary>
        /// Metoda vytvoøí obrazovku podle zadaného názvu
        /// </summary>
        /// <param name="componentType">Název komponenty, co se má vytvoøit</param>
        /// <param name="showHorizontal">Jestli se má okno umístit do levé (true) nebo pravé (false) poloviny obrazovky</param>
        internal void OpenChildWindow(string componentType, bool showHorizontal)
        {
            // Both sizes come from the primary screen, so each window covers half of the primary
            // display.
            double displayWidth = SystemParameters.PrimaryScreenWidth;
            double displayHeight = SystemParameters.PrimaryScreenHeight;

            var monitoringWindow = new ParameterWindow(this, componentType);

            // true places the window at the left edge and false at the horizontal middle, and both
            // get the same size. For example, on a 1920×1080 screen each window is 960 wide and
            // 1040 high, with Left set to 0 or 960.
            if (showHorizontal)
            {
                monitoringWindow.Width = displayWidth / 2;
                // Subtracting 40 leaves a 40-unit strip at the bottom of the screen that the
                // window does not cover.
                monitoringWindow.Height = displayHeight - 40;
                monitoringWindow.Left = 0;
                monitoringWindow.Top = 00;
                // The title keeps the text the constructor set, and the text of EnumareError.CHYBA
                // and then componentType are appended with no separator.
                monitoringWindow.Title += EnumareError.CHYBA.ToString() + componentType;
            }
            else
            {
                monitoringWindow.Width = displayWidth / 2;
                monitoringWindow.Height = displayHeight - 40;
                monitoringWindow.Left = displayWidth / 2;
                monitoringWindow.Top = 00;
                monitoringWindow.Title += EnumareError.CHYBA.ToString() + componentType;
            }

            // Show is modeless, so it returns at once and several parameter windows can stay open
            // side by side.
            monitoringWindow.Show();
        }

        /// <summary>
        /// Metoda skryje obrázky v hlavním oknì
        /// </summary>
        internal void HideLegacyImages()
        {
            // Collapsed rather than Hidden, so the images also give up their layout space.
            EncryptionImage.Visibility = Visibility.Collapsed;
            CenterImage.Visibility = Visibility.Collapsed;
            RightImage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Metoda nastaví viditelnost prvkù okna podle naètených položek
        /// </summary>
        internal void UpdateVisibilityFromItems(ParameterWindow window, ModuleEntry[] array)
        {
            // If either argument is null, the whole method is skipped, including the reset, so the
            // panels keep their previous visibility.
            if (window != null && array != null)
            {
                // inicializovat okno
                ResetDetailVisibility(window);
                if(array != null)
                    {
                    // Each entry is tested on its own, and a match only ever turns a panel on, so
                    // the order of entries and any duplicates do not change the result.
                    for (int i = 0; i < array.Length; i++)
                    {
                        ushort id = array[i].Id;
                        // Id 34816 shows CanvLocalization only at Address 164 and
                        // CanvCommunicationRepeaterIoT only at Address 166. The same Id at any
                        // other address shows nothing.
                        if (id == 34816 && array[i].Address == 164)
                        {
                            window.CanvLocalization.Visibility = Visibility.Visible;
                        }
                        if (id == 34816 && array[i].Address == 166)
                        {
                            window.CanvCommunicationRepeaterIoT.Visibility = Visibility.Visible;
                        }
                        // Any of these ten Id values shows ToggleDefault whatever its Address is.
                        if (id == 36864 ||
                            id == 36865 ||
                            id == 36866 ||
                            id == 36867 ||
                            id == 33793 ||
                            id == 36869 ||
                            id == 36870 ||
                            id == 36871 ||
                            id == 36872 ||
                            id == 36868)
                        {
                            window.ToggleDefault.Visibility = Visibility.Visible;
                        }
                    }
                }
                // This call runs last so that the type and licence rules can override the entries.
                // For example, a type-137 tree collapses CanvLocalization even after an entry at
                // Address 164 has shown it.
                UpdateVisibilityForSelection(window);
            }
        }

        /// <summary>
        /// Metoda skryje volitelné prvky okna
        /// </summary>
        public void ResetDetailVisibility(ParameterWindow window)
        {
            // The communication log panel and its header are collapsed here too, and only the
            // ELCOR_U3 branch of UpdateVisibilityForSelection turns them back on.
            window.ToggleDefault.Visibility = Visibility.Collapsed;
            window.CanvLocalization.Visibility = Visibility.Collapsed;
            window.CanvCommunicationRepeaterIoT.Visibility = Visibility.Collapsed;
            window.CanvCommunicationLog.Visibility = Visibility.Collapsed;
            window.HeaderCommunicationLog.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Applies its blocks in order, so later blocks override earlier ones. The type checks read
        /// the main window's ParamTree, but the last block reads the SystemData of the window's own
        /// ParamTree.
        /// </summary>
        public void UpdateVisibilityForSelection(ParameterWindow window)
        {
            // The log panel starts collapsed, so it ends up visible only if the last block shows
            // it.
            window.CanvCommunicationLog.Visibility = Visibility.Collapsed;
            window.HeaderCommunicationLog.Visibility = Visibility.Collapsed;

            if (IsTypeCode134(ParamTree) || IsTypeCode137(ParamTree))
            {
                window.ToggleDefault.Visibility = Visibility.Visible;
            }

            if (IsTypeCode128(ParamTree) || IsTypeCode134(ParamTree))
            {
                window.CanvLocalization.Visibility = Visibility.Visible;
            }
            // For type 134, the repeater panel ends up visible only when the licence flag is set,
            // whatever the entries chose.
            if (IsTypeCode134(ParamTree))
            {
                window.CanvCommunicationRepeaterIoT.Visibility = Visibility.Collapsed;
                if (HaspInfo.Je_VYVOJ_CELY)
                {
                    window.CanvCommunicationRepeaterIoT.Visibility = Visibility.Visible;
                }
            }
            // Type 137 always loses both canvases here, but the licence block below can still show
            // ToggleDefault.
            if (IsTypeCode137(ParamTree))
            {
                window.CanvLocalization.Visibility = Visibility.Collapsed;
                window.CanvCommunicationRepeaterIoT.Visibility = Visibility.Collapsed;
            }
            // With the licence flag set, ToggleDefault is shown for every type, and type 131 also
            // gets both canvases. The Umi_ELCOR3 check below can still collapse them.
            if (HaspInfo.Je_VYVOJ_CELY)
            {
                window.ToggleDefault.Visibility = Visibility.Visible;
                if (IsTypeCode131(ParamTree))
                {
                    window.CanvLocalization.Visibility = Visibility.Visible;
                    window.CanvCommunicationRepeaterIoT.Visibility = Visibility.Visible;
                }
            }
            // This block wins over everything above: when Umi_ELCOR3 is false, both canvases are
            // collapsed even if the licence flag showed them. If SystemData is not a
            // PARAM.OBJEKTDATA, the cast throws InvalidCastException.
            if (!((PARAM.OBJEKTDATA)window.ParamTree.SystemData).Umi_ELCOR3)
            {
                window.CanvLocalization.Visibility = Visibility.Collapsed;
                window.CanvCommunicationRepeaterIoT.Visibility = Visibility.Collapsed;
                // Only ELCOR_U3 without Umi_ELCOR3 shows the log panel, and it hides ToggleDefault
                // and CanvControllerURD in its place.
                if (((PARAM.OBJEKTDATA)window.ParamTree.SystemData).Typ == Enums.TYP.ELCOR_U3)
                {
                    window.ToggleDefault.Visibility = Visibility.Collapsed;
                    window.CanvControllerURD.Visibility = Visibility.Collapsed;
                    window.CanvCommunicationLog.Visibility = Visibility.Visible;
                    window.HeaderCommunicationLog.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ komponenty má kód 131
        /// </summary>
        public bool IsTypeCode131(PARAM.TreeStructure tree)
        {
            // Compares Typ with the number cast to Enums.TYP. Every IsTypeCode and IsConstTypeCode
            // helper follows the same pattern.
            return ((PARAM.OBJEKTDATA)tree.SystemData).Typ == (Enums.TYP)131;
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ komponenty má kód 128
        /// </summary>
        public bool IsTypeCode128(PARAM.TreeStructure tree)
        {
            return ((PARAM.OBJEKTDATA)tree.SystemData).Typ == (Enums.TYP)128;
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ komponenty má kód 134
        /// </summary>
        public bool IsTypeCode134(PARAM.TreeStructure tree)
        {
            return ((PARAM.OBJEKTDATA)tree.SystemData).Typ == (Enums.TYP)134;
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ komponenty má kód 137
        /// </summary>
        public bool IsTypeCode137(PARAM.TreeStructure tree)
        {
            return ((PARAM.OBJEKTDATA)tree.SystemData).Typ == (Enums.TYP)137;
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ komponenty má kód 158
        /// </summary>
        public bool IsTypeCode158(PARAM.TreeStructure tree)
        {
            return ((PARAM.OBJEKTDATA)tree.SystemData).Typ == (Enums.TYP)158;
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ systémových dat má kód 133
        /// </summary>
        public bool IsConstTypeCode133(PARAM.SYSTEMDATAKONST systemData)
        {
            // Takes the system data directly rather than a tree, and the downcast throws for any
            // object that is not a PARAM.OBJEKTDATA.
            return ((PARAM.OBJEKTDATA)systemData).Typ == (Enums.TYP)133;
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ systémových dat má kód 130
        /// </summary>
        public bool IsConstTypeCode130(PARAM.SYSTEMDATAKONST systemData)
        {
            return ((PARAM.OBJEKTDATA)systemData).Typ == (Enums.TYP)130;
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ systémových dat má kód 136
        /// </summary>
        public bool IsConstTypeCode136(PARAM.SYSTEMDATAKONST systemData)
        {
            return ((PARAM.OBJEKTDATA)systemData).Typ == (Enums.TYP)136;
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ systémových dat má kód 139
        /// </summary>
        public bool IsConstTypeCode139(PARAM.SYSTEMDATAKONST systemData)
        {
            return ((PARAM.OBJEKTDATA)systemData).Typ == (Enums.TYP)139;
        }

        /// <summary>
        /// Metoda se zeptá, jestli typ systémových dat má kód 160
        /// </summary>
        public bool IsConstTypeCode160(PARAM.SYSTEMDATAKONST systemData)
        {
            return ((PARAM.OBJEKTDATA)systemData).Typ == (Enums.TYP)160;
        }

        #endregion

        /// <summary>
        /// Metoda zavøe záložku se zadaným názvem a uvolní s ní spojená okna
        /// </summary>
        public void CloseTab(string tabName)
        {
            // Matches on the TabItem's Name, so an item that is not a TabItem makes the cast
            // throw.
            for (int i = 0; i < MainTabControl.Items.Count; i++)
            {
                if (tabName == ((TabItem)MainTabControl.Items[i]).Name)
                {
                    MainTabControl.Items.Remove(MainTabControl.Items[i]);
                    // The empty-state image comes back only when the counter reaches exactly 0.
                    OpenedTabCount--;
                    if (OpenedTabCount == 0)
                    {
                        EmptyStateImage.Visibility = Visibility.Visible;
                    }
                    // A tab's views are cleared only if its name equals the GetTabTitle text
                    // exactly.
                    if (GetTabTitle(DisplayMode.ConfigMode.wMONITORING_ZTRATA_KOMUNIKACE) == tabName)
                    {
                        PreviewPanel = null;
                    }
                    // Closing the wMONITORING_DC_POPLACH tab clears three views. PreviewPanel is
                    // shared with the wMONITORING_ZTRATA_KOMUNIKACE tab and DetailView with the
                    // wMONITORING_AC_POPLACH tab.
                    if (GetTabTitle(DisplayMode.ConfigMode.wMONITORING_DC_POPLACH) == tabName)
                    {
                        SecondarySlot = null;
                        PreviewPanel = null;
                        DetailView = null;
                    }
                    if (GetTabTitle(DisplayMode.ConfigMode.wMONITORING_AC_POPLACH) == tabName)
                    {
                        DetailView = null;
                    }
                }
            }
            // The last remaining tab is selected afterwards, and when no tabs are left the
            // selection is not touched.
            if (MainTabControl.Items.Count != 0)
            {
                MainTabControl.SelectedIndex = MainTabControl.Items.Count - 1;
            }
        }

        /// <summary>
        /// Metoda vrátí název záložky pro zadaný režim
        /// </summary>
        public string GetTabTitle(DisplayMode.ConfigMode mode)
        {
            // Maps each mode to its ATRIBUTY text, and any mode not listed returns string.Empty.
            switch (mode)
            {
                case DisplayMode.ConfigMode.wMONITORING_PRICITAT: return ATRIBUTY.PRICITAVANI;
                case DisplayMode.ConfigMode.wMONITORING_DC_ODECIST: return ATRIBUTY.ODECITANI;
                case DisplayMode.ConfigMode.wMONITORING_WAIT: return ATRIBUTY.CEKANI_NA_ZAPINANI;
                case DisplayMode.ConfigMode.wMONITORING_AKTIVITA: return ATRIBUTY.AKTIVITA;
                case DisplayMode.ConfigMode.OPET_PRICITAVANI: return ATRIBUTY.OPETOVNY_ZVYSOK;
                case DisplayMode.ConfigMode.wMONITORING_ZTRATA_KOMUNIKACE: return ATRIBUTY.ZTRATA_KOMUNIKACE;
                case DisplayMode.ConfigMode.wMONITORING_RAM_MEM: return ATRIBUTY.CHYBA_VE_VNITRNI_PAMETI;
                case DisplayMode.ConfigMode.wMONITORING_RELE_OFF: return ATRIBUTY.RELE_OFF;
                case DisplayMode.ConfigMode.wMONITORING_RELE_ON: return ATRIBUTY.RELE_ON;
                case DisplayMode.ConfigMode.wMONITORING_DC_POPLACH: return ATRIBUTY.POPLACH_DC;
                case DisplayMode.ConfigMode.wMONITORING_KONTROLA_HM: return ATRIBUTY.KONTROLA_HM;
                case DisplayMode.ConfigMode.wMONITORING_AC_POPLACH: return ATRIBUTY.POPLACH_AC;
                case DisplayMode.ConfigMode.wMONITORING_TEPLEJ_VYPNI: return ATRIBUTY.VYPNUTI_VLIVEM_TEPLOTY;
                case DisplayMode.ConfigMode.wMONITORING_POP_NA_ODPOR: return ATRIBUTY.POPLACH_ODPORU;
                case DisplayMode.ConfigMode.wMONITORING_AC_ODECIST: return ATRIBUTY.AC_ODECTENO;
                case DisplayMode.ConfigMode.wMONITORING_OPSALA: return ATRIBUTY.NOVE_NAMERENE_HODNOTY;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Metoda vrátí index vybrané záložky (0, pokud žádná vybraná není)
        /// </summary>
        internal int GetSelectedTabIndex(TabControl TabControlMonitoring)
        {
            // SelectedIndex is -1 when nothing is selected and is mapped to 0, so 0 is returned
            // even when the control has no items.
            int num = TabControlMonitoring.SelectedIndex;
            if (TabControlMonitoring.SelectedIndex == -1)
            {
                num = 0;
            }
            return num;
        }
    }
}
