/*
 * Lets the user choose what a data-logger item refers to. The constructor reads the starting group
 * and the object's TYP to set one list mode, builds a column of kind radio buttons from a resource
 * string, and then fills everything once with RefreshLists. RefreshLists is the hub: kind radios,
 * address radios and valueCombo selections all route into it. It recomputes the constant flags,
 * refills valueCombo unless valueCombo itself fired, calls ApplyValueKind to show or hide fields,
 * and rebuilds itemCombo. Shared state is currentGroup, the three mode flags and the checked
 * radio. BuildKindRadios must run before RefreshLists, because GetSelectedIndex and
 * GetSelectedKind fall back to 0 and None while kindRadios is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonCore;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ValueEditorWindow
    {
        /// <summary>
        /// MapToKind stores one of these in each kind radio's Tag, and ApplyValueKind switches on
        /// it. None (-1) is returned when no kind radio is checked or when a radio position has no
        /// mapping for the current group.
        /// </summary>
        public enum ValueKind
        {
            None = -1, VELICINA = 0, CAS_VELICINY = 1, PARAMETRY_VELICINY = 2,
            SYSTEMOVA_VELICINA = 3, SYSTEMOVY_PARAMETR = 4, KONST_H = 5, ID_MENU = 6, ObjectCounter = 7, CAS_ZAZNAMU_ARCHIVU = 8, POSLEDNI_UDALOST = 9,
            BINARNI_VELICINY = 10, SYSTEMOVE_VELICNY_2 = 11
        }

        /// <summary>
        /// The map section the editor is opened for: the caller passes its tab index, and the
        /// switches over it list the members in this order.
        /// </summary>
        public enum ValueGroup
        {
            VELICINA = 0, CAS_VELICINY = 1, CAS_ZAZNAMU_ARCHIVU = 2, SYSTEMOVA_VELICINA = 3,
            BINARNI_VELICINY = 4, POSLEDNI_UDALOST = 5, OBJEKT_CTR = 6
        }

        /// <summary>
        /// Built at runtime by BuildKindRadios, one radio per caption line. The array index is the
        /// position that GetSelectedIndex returns and that MapToKind and the RefreshLists switches
        /// interpret, so its order must follow the caption order.
        /// </summary>
        private RadioButton[] kindRadios;

        /// <summary>
        /// Holds the three address radios from the markup so that OnAddressRadioChecked can detach
        /// and reattach its Checked handler on all of them as a group.
        /// </summary>
        readonly RadioButton[] addressRadios = new RadioButton[3];

        public EditorViewModel ViewModel = new EditorViewModel();

        /// <summary>
        /// Owner window given to the constructor; it is used for ConfigureWindow at startup and for
        /// the IsServiceMode check that decides whether countLabel shows the item count.
        /// </summary>
        MainWindow mainWindow;

        /// <summary>
        /// Selects the captions, the position-to-kind mapping and the list filters. initialGroup
        /// keeps the caller's group unchanged, so ApplyValueKind can still test it after TYP 95
        /// forces currentGroup to VELICINA.
        /// </summary>
        internal ValueGroup currentGroup;
        internal ValueGroup initialGroup;
        /// <summary>
        /// Both flags are reset to false at the top of every RefreshLists and then set from the
        /// checked kind position, so a value from an earlier kind never survives a kind change.
        /// </summary>
        internal bool isConstantSelection;
        internal bool isAltSelection;
        /// <summary>
        /// The constructor's TYP switch sets at most one of these three flags. They decide which
        /// entries of each constants table reach valueCombo; for any other TYP all three stay
        /// false, and kind positions 2 to 4 under VELICINA then produce an empty value list.
        /// </summary>
        internal bool isParamMode;
        internal bool isExtended;
        internal bool isFullList;
        /// <summary>
        /// Taken from the object data. When it is null, SelectDefaultRadio disables the System
        /// radio and checks Address instead.
        /// </summary>
        internal Telves.Comms.Core.DataFabric.PARAM.TreeStructure ownerTree;

        /// <summary>
        /// The order of steps matters: controls must exist before they are stored or changed, the
        /// mode flags must be set before the kind radios are built, and the kind radios must exist
        /// before RefreshLists reads them.
        /// </summary>
        public ValueEditorWindow(MainWindow parent, int group, Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA objectData)
        {
            // Both groups start from the caller's int; only currentGroup may later be replaced,
            // and only by TYP 95.
            initialGroup = (ValueGroup)group;
            currentGroup = (ValueGroup)group;

            InitializeComponent();

            mainWindow = parent;
            mainWindow.ConfigureWindow(this);

            // The named controls are only assigned by InitializeComponent, so this array can only
            // be filled after that call.
            addressRadios[0] = systemRadio;
            addressRadios[1] = addressRadio;
            addressRadios[2] = numberRadio;

            // TYP 0, 90 and 151 select the full lists, TYP 95 selects param mode and forces
            // currentGroup to VELICINA, and TYP 126 selects the extended lists. Any other TYP
            // leaves all three flags false.
            switch (objectData.Typ)
            {
                case (TYP)0:
                case (TYP)90:
                case (TYP)151:
                    isFullList = true;
                    break;
                case (TYP)95:
                    isParamMode = true;
                    currentGroup = ValueGroup.VELICINA;
                    break;
                case (TYP)126:
                    isExtended = true;
                    break;
            }
            ownerTree = objectData.OwnerTreeStructure;
            if (ownerTree != null)
            {
                // Called only when the object has an owner tree, before the address and kind
                // radios get their starting state.
                ZapniVelicinuAdresuUI();
            }

            // The Checked event raised here is ignored by OnAddressRadioChecked because the radio
            // has no focus while the window is being built.
            SelectDefaultRadio();
            // Checking the first kind radio inside BuildKindRadios raises OnKindRadioChecked,
            // which also ignores unfocused radios, so nothing is filled until the next line runs.
            BuildKindRadios();

            // Passing a kind radio rather than valueCombo as sender makes RefreshLists fill
            // valueCombo as well as itemCombo on this first pass.
            RefreshLists(kindRadios[0]);
        }

        /// <summary>
        /// Used at startup and whenever the user picks the VELICINA kind again. With an owner tree,
        /// System is checked; without one, System is disabled and Address is checked.
        /// </summary>
        internal void SelectDefaultRadio()
        {
            if (ownerTree != null)
            {
                systemRadio.IsChecked = true;
            }
            else
            {
                systemRadio.IsEnabled = false;
                addressRadio.IsChecked = true;
            }
        }

        void BuildKindRadios()
        {
            string[] captions = null;

            // In param mode one caption set is used whatever the group. Otherwise the group picks
            // the resource key: CAS_ZAZNAMU_ARCHIVU shares a set with OBJEKT_CTR, CAS_VELICINY
            // shares one with SYSTEMOVA_VELICINA, and BINARNI_VELICINY shares one with every group
            // not listed.
            if (!isParamMode)
                switch (currentGroup)
                {
                    case ValueGroup.VELICINA:
                        if (!isExtended)
                            captions = Telves.Comms.Core.ResourceString.GetString("RadvelTabMODBUSCTENI").Split('\n');
                        else
                            captions = Telves.Comms.Core.ResourceString.GetString("RadvelTabMODBUSCTENI2").Split('\n');
                        break;
                    case ValueGroup.CAS_ZAZNAMU_ARCHIVU:
                    case ValueGroup.OBJEKT_CTR:
                        captions = Telves.Comms.Core.ResourceString.GetString("RadvelTabMODBUSCTENI6").Split('\n');
                        break;
                    case ValueGroup.POSLEDNI_UDALOST:
                        captions = Telves.Comms.Core.ResourceString.GetString("RadvelTabMODBUSCTENI5").Split('\n');
                        break;
                    case ValueGroup.CAS_VELICINY:
                    case ValueGroup.SYSTEMOVA_VELICINA:
                        captions = Telves.Comms.Core.ResourceString.GetString("RadvelTabMODBUSCTENI3").Split('\n');
                        break;
                    case ValueGroup.BINARNI_VELICINY:
                    default:
                        captions = Telves.Comms.Core.ResourceString.GetString("RadvelTabMODBUSCTENI4").Split('\n');
                        break;
                }
            else
                captions = Telves.Comms.Core.ResourceString.GetString("RadvelTabMODBUSCTENI7").Split('\n');

            // The resource text is split on '\n' alone, so CRLF line endings leave a '\r' at the
            // end of each piece, which is removed here; for example "Value\r" becomes "Value"
            // before it is used as a radio caption.
            for (int i = 0; i < captions.Length; i++)
            {
                if (captions[i].Contains('\r'))
                {
                    captions[i] = captions[i].Remove(captions[i].Length - 1, 1);
                }
            }
            // The number of caption lines decides how many kind radios exist. It must cover the
            // positions that MapToKind and RefreshLists test, or those positions can never be
            // checked.
            kindRadios = new RadioButton[captions.Length];
            for (int i = 0;
                 i < captions.Length;
                 i++)
            {
                RadioButton radio = new RadioButton();
                // Names are numbered from 1, so the radio at position 0 is named RadRadvel1.
                radio.Name = "RadRadvel" + (i + 1).ToString();
                radio.Checked += OnKindRadioChecked;
                radio.Content = captions[i];
                // A shared GroupName makes the kind radios mutually exclusive, independent of the
                // address radios in idPanel.
                radio.GroupName = "RadvelTyp";
                // Tag holds the ValueKind for this position under the current group.
                // GetSelectedKind casts it back, so Tag must always hold a ValueKind.
                radio.Tag = MapToKind(i);
                radioPanel.Children.Add(radio);

                kindRadios[i] = radio;
            }
            // Exactly one kind radio is always checked after this point, so GetSelectedKind
            // returns None only while kindRadios is being built.
            kindRadios[0].IsChecked = true;
        }

        /// <summary>
        /// Maps a checked radio to 0 and an unchecked one to 1. An indeterminate (null) state also
        /// gives 0, because state starts at 0 and neither branch runs.
        /// </summary>
        int GetRadioState(RadioButton radio)
        {
            int state = 0;

            if (radio.IsChecked == true)
            {
                state = 0;
            }
            else if (radio.IsChecked == false)
            {
                state = 1;
            }

            return state;
        }

        public void OnSave(object sender, System.Windows.Input.ExecutedRoutedEventArgs
            e)
        {

        }

        /// <summary>
        /// Bound in the window markup to ApplicationCommands.Close.
        /// </summary>
        public void OnCloseExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs
            e)
        {
            Close();
        }

        /// <summary>
        /// Rebuilds the dialog from the checked radios and the valueCombo selection. sender sets
        /// the scope: when it is valueCombo, only the visible fields and itemCombo are rebuilt, so
        /// the user's pick stays in place. Any other sender also refills valueCombo with the
        /// entries allowed for the checked kind and the active mode.
        /// </summary>
        void RefreshLists(object sender)
        {
            // This value is read again after any refill of valueCombo below, so ApplyValueKind
            // and the itemCombo filter use the entry that is showing. SelectedValue is the item's
            // Index; with no selection it is null, and Convert.ToInt32 turns that into 0.
            int selectedValue = Convert.ToInt32(valueCombo.SelectedValue);
            isConstantSelection = false;
            isAltSelection = false;

            // Each group has its own caption order, so the constant position differs: it is the
            // position that MapToKind maps to KONST_H, for example 5 under VELICINA and 2 under
            // CAS_ZAZNAMU_ARCHIVU. isAltSelection marks the position mapped to POSLEDNI_UDALOST,
            // which is 4 under CAS_VELICINY and SYSTEMOVA_VELICINA.
            if (!isParamMode)
            {
                switch (currentGroup)
                {
                    case ValueGroup.VELICINA:
                        isConstantSelection = GetSelectedIndex() == 5;
                        break;
                    case ValueGroup.CAS_VELICINY:
                        isConstantSelection = GetSelectedIndex() == 3;
                        isAltSelection = GetSelectedIndex() == 4;
                        break;
                    case ValueGroup.CAS_ZAZNAMU_ARCHIVU:
                        isConstantSelection = GetSelectedIndex() == 2;
                        break;
                    case ValueGroup.SYSTEMOVA_VELICINA:
                        isConstantSelection = GetSelectedIndex() == 3;
                        isAltSelection = GetSelectedIndex() == 4;
                        break;
                    case ValueGroup.BINARNI_VELICINY:
                        isConstantSelection = GetSelectedIndex() == 3;
                        break;
                    case ValueGroup.POSLEDNI_UDALOST:
                        isConstantSelection = GetSelectedIndex() == 2;
                        break;
                    case ValueGroup.OBJEKT_CTR:
                        isConstantSelection = GetSelectedIndex() == 2;
                        break;
                }
            }
            else
            {
                // In param mode, positions 5 and 6 map to ID_MENU and ObjectCounter, and both
                // count as constant.
                isConstantSelection = (GetSelectedIndex() == 5 || GetSelectedIndex() == 6);
            }


            // Skipped when the call comes from valueCombo, so picking a value does not replace and
            // reset the list the user just picked from.
            if (sender != valueCombo)
            {
                // Each item keeps its index in the source table as Index, not its position in the
                // filtered list. For example, in param mode position 0 lists only table entries 0
                // and 6, and picking the second item makes SelectedValue 6.
                List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem> values = new List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem>();

                // Only the VELICINA and POSLEDNI_UDALOST groups add entries here; for every other
                // group valueCombo gets an empty list.
                switch (currentGroup)
                {
                    case ValueGroup.VELICINA:
                        {
                            switch (GetSelectedIndex())
                            {
                                // Position 0 takes every entry of the table, or only entries 0 and
                                // 6 in param mode.
                                case 0:
                                    {
                                        for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusIdVeliciny.Length; i++)
                                        {
                                            if (isParamMode)
                                            {
                                                if (i == 0 || i == 6)
                                                {
                                                    values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdVeliciny[i], null, i));
                                                }
                                            }
                                            else
                                            {
                                                values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdVeliciny[i], null, i));
                                            }
                                        }
                                    }
                                    break;
                                // Position 1 lists its table only in param mode; in the other
                                // modes valueCombo is left empty.
                                case 1:
                                    {
                                        if (isParamMode)
                                        {
                                            for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusCasVeliciny.Length; i++)
                                            {
                                                values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusCasVeliciny[i], null, i));
                                            }
                                        }
                                    }
                                    break;
                                // The three mode tests are independent, and each adds its own
                                // subset. Because the constructor sets at most one flag, no entry
                                // is added twice, and with no flag set the list is empty.
                                case 2:
                                    {
                                        for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny.Length; i++)
                                        {
                                            if (isExtended)
                                            {
                                                if (i == 0)
                                                {
                                                    values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny[i], null, i));
                                                }
                                            }
                                            if (isParamMode)
                                            {
                                                if (i == 0 || i == 21)
                                                {
                                                    values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny[i], null, i));
                                                }
                                            }
                                            if (isFullList)
                                            {
                                                values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamVeliciny[i], null, i));
                                            }
                                        }
                                    }
                                    break;
                                // Extended mode keeps entries 0, 6, 8 and 9. Param mode keeps
                                // those plus 21 and 22. The full list takes every entry except 21
                                // and 22.
                                case 3:
                                    {
                                        for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny.Length; i++)
                                        {
                                            if (isExtended)
                                            {
                                                if (i == 0 ||
                                                    i == 6 ||
                                                    i == 8 ||
                                                    i == 9)
                                                {
                                                    values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny[i], null, i));
                                                }
                                            }
                                            if (isParamMode)
                                            {
                                                if (i == 0 ||
                                                    i == 6 ||
                                                    i == 8 ||
                                                    i == 9 ||
                                                    i == 21 ||
                                                    i == 22)
                                                {
                                                    values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny[i], null, i));
                                                }
                                            }
                                            if (isFullList)
                                            {
                                                if (
                                                    !(i == 21 || i == 22))
                                                {
                                                    values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny[i], null, i));
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // Param mode keeps the extended subset plus entries 3, 60, 61, 76
                                // and 79, and the full list takes the whole table. Items always
                                // come out in ascending table order, whatever order the indices
                                // are written in.
                                case 4:
                                    {
                                        for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem.Length; i++)
                                        {
                                            if (isExtended)
                                            {
                                                if (
                                                    i == 0 ||
                                                    i == 2 ||
                                                    i == 5 ||
                                                    i == 43 ||
                                                    i == 7 ||
                                                    i == 8 ||
                                                    i == 9 ||
                                                    i == 10 ||
                                                    i == 11 ||
                                                    i == 12 ||
                                                    i == 13 ||
                                                    i == 14 ||
                                                    i == 15 ||
                                                    i == 16 ||
                                                    i == 17 ||
                                                    i == 18 ||
                                                    i == 19 ||
                                                    i == 20 ||
                                                    i == 21 ||
                                                    i == 22 ||
                                                    i == 23 ||
                                                    i == 24 ||
                                                    i == 25 ||
                                                    i == 26 ||
                                                    i == 27 ||
                                                    i == 28 ||
                                                    i == 29 ||
                                                    i == 30 ||
                                                    i == 31 ||
                                                    i == 32 ||
                                                    i == 33)
                                                {
                                                    values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem[i], null, i));
                                                }
                                            }
                                            if (isParamMode)
                                            {
                                                if (
                                                    i == 0 ||
                                                    i == 2 ||
                                                    i == 5 ||
                                                    i == 43 ||
                                                    i == 7 ||
                                                    i == 8 ||
                                                    i == 9 ||
                                                    i == 10 ||
                                                    i == 11 ||
                                                    i == 12 ||
                                                    i == 13 ||
                                                    i == 14 ||
                                                    i == 15 ||
                                                    i == 16 ||
                                                    i == 17 ||
                                                    i == 18 ||
                                                    i == 19 ||
                                                    i == 20 ||
                                                    i == 21 ||
                                                    i == 22 ||
                                                    i == 23 ||
                                                    i == 24 ||
                                                    i == 25 ||
                                                    i == 26 ||
                                                    i == 27 ||
                                                    i == 28 ||
                                                    i == 29 ||
                                                    i == 30 ||
                                                    i == 31 ||
                                                    i == 32 ||
                                                    i == 33 ||
                                                    i == 3 ||
                                                    i == 60 ||
                                                    i == 61 ||
                                                    i == 76 ||
                                                    i == 79)
                                                {
                                                    values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem[i], null, i));
                                                }
                                            }
                                            if (isFullList)
                                            {
                                                values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusIdParamSystem[i], null, i));
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    case ValueGroup.POSLEDNI_UDALOST:
                        // Only position 1, which MapToKind maps to SYSTEMOVE_VELICNY_2, fills the
                        // list. It uses entries 1, 2, 4 and 5 of the table that position 3 uses
                        // under VELICINA.
                        if (GetSelectedIndex() == 1)
                        {
                            for (int i = 0; i < Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny.Length; i++)
                            {
                                if (i == 1 ||
                                    i == 2 ||
                                    i == 4 ||
                                    i == 5)
                                {
                                    values.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusSysVeliciny[i], null, i));
                                }
                            }
                        }
                        break;
                }
                // Items display Nazev and select by Index, so SelectedValue becomes the table
                // index stored in each item.
                valueCombo.DisplayMemberPath = "Nazev";
                valueCombo.SelectedValuePath = "Index";
                // The handler is detached while the source is swapped and index 0 is set, so these
                // two changes do not call RefreshLists again from inside itself; it is reattached
                // right afterward.
                valueCombo.SelectionChanged -= OnValueComboSelectionChanged;
                valueCombo.ItemsSource = values;
                valueCombo.SelectedIndex = 0;
                valueCombo.SelectionChanged += OnValueComboSelectionChanged;
                selectedValue = Convert.ToInt32(valueCombo.SelectedValue);
            }

            // Called after any refill, with the value of the entry now showing.
            ApplyValueKind(selectedValue);

            // itemCombo is rebuilt on every call. Each entry of the TYP table is tested against
            // the current group, the checked kind position and selectedValue, and each kept item
            // stores the TYP number as its Index.
            List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem> items = new List<Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem>();
            for (int index = 0; index < Telves.Comms.Core.Constants.TxtPoleModbusVeliciny.Length; index++)
            {
                // The text table and the TYP table are read with the same index, so they are
                // parallel, and the TYP table must be at least as long as the text table that
                // bounds the loop.
                TYP type = Telves.Comms.Core.Constants.IdPoleModbusVeliciny[index];
                bool add = false;

                switch (currentGroup)
                {
                    case ValueGroup.VELICINA:
                        // Only TYPs for which MajiOkamzitouHodnotu holds, or TYP 141, are
                        // considered, and never TYP 59. selectedValue then narrows them: for
                        // example, 2 keeps TYP 32, 53 and 30, and 10 to 19 keep only TYP 141.
                        // Values above 21 keep nothing.
                        if (GetSelectedIndex() == 2)
                        {
                            if ((Telves.Comms.Core.Constants.DejVlastnostiTypu(type).MajiOkamzitouHodnotu || type == (TYP)141) && type != (TYP)59)
                            {
                                add = (selectedValue == 3 && type == (TYP)70) ||
                                      (selectedValue <= 1 && (type == (TYP)32 || type == (TYP)53 || type == (TYP)34)) ||
                                      (selectedValue >= 4 && selectedValue <= 6 && (type == (TYP)32 || type == (TYP)53)) ||
                                      (selectedValue == 2 && (type == (TYP)32 || type == (TYP)53 || type == (TYP)30)) ||
                                      (selectedValue >= 7 && selectedValue <= 9 && type == (TYP)36) ||
                                      (selectedValue >= 10 && selectedValue <= 19 && type == (TYP)141) ||
                                      (selectedValue == 20 && type == (TYP)48) ||
                                      (selectedValue == 21 && type == (TYP)67);
                            }
                        }
                        else if (GetSelectedIndex() == 0)
                        {
                            // selectedValue picks the property a TYP needs: 0 needs
                            // MajiOkamzitouHodnotu, 1 or 2 VelicinaProExtremniArchiv, 3
                            // VelicinaProDatovyArchiv, 4 VelicinaProDenniArchiv and 5
                            // VelicinaProMesicniArchiv. Value 6 keeps a fixed TYP list, but only
                            // in param mode. TYP 59 is always skipped.
                            if (type != (TYP)59)
                            {
                                var properties = Telves.Comms.Core.Constants.DejVlastnostiTypu(type);
                                add = (properties.MajiOkamzitouHodnotu && selectedValue == 0) ||
                                      (properties.VelicinaProExtremniArchiv && (selectedValue == 1 || selectedValue == 2)) ||
                                      (properties.VelicinaProDatovyArchiv && selectedValue == 3) ||
                                      (properties.VelicinaProDenniArchiv && selectedValue == 4) ||
                                      (properties.VelicinaProMesicniArchiv && selectedValue == 5) ||
                                      (selectedValue == 6 && isParamMode &&
                                       (type == (TYP)32 ||
                                        type == (TYP)45 ||
                                        type == (TYP)33 ||
                                        type == (TYP)46 ||
                                        type == (TYP)69 ||
                                        type == (TYP)67 ||
                                        type == (TYP)83 ||
                                        type == (TYP)255));
                            }
                        }
                        else if (GetSelectedIndex() == 1)
                        {
                            // Position 1 keeps a fixed set of four TYPs whatever value is
                            // selected.
                            add = type == (TYP)80 ||
                                  type == (TYP)83 ||
                                  type == (TYP)81 ||
                                  type == (TYP)82;
                        }
                        else
                        {
                            // Every other position keeps the TYPs for which MajiOkamzitouHodnotu
                            // holds, still excluding 59.
                            add = Telves.Comms.Core.Constants.DejVlastnostiTypu(type).MajiOkamzitouHodnotu && type != (TYP)59;
                        }
                        break;
                    // Position 0 keeps VelicinaProDatovyArchiv TYPs. Every other position,
                    // including the constant one, keeps only TYP 80 and 83.
                    case ValueGroup.CAS_VELICINY:
                        if (GetSelectedIndex() == 0)
                        {
                            add = Telves.Comms.Core.Constants.DejVlastnostiTypu(type).VelicinaProDatovyArchiv;
                        }
                        else
                        {
                            add = type == (TYP)80 || type == (TYP)83;
                        }
                        break;
                    // Both groups use the same binary filter regardless of the checked position or
                    // the selected value.
                    case ValueGroup.CAS_ZAZNAMU_ARCHIVU:
                    case ValueGroup.POSLEDNI_UDALOST:
                        add = Telves.Comms.Core.Constants.DejVlastnostiTypu(type).MajiBinarniOkamzitouHodnotu;
                        break;
                    // Position 0 keeps VelicinaProDenniArchiv TYPs; any other position keeps a
                    // fixed set of five TYPs.
                    case ValueGroup.SYSTEMOVA_VELICINA:
                        if (GetSelectedIndex() == 0)
                        {
                            add = Telves.Comms.Core.Constants.DejVlastnostiTypu(type).VelicinaProDenniArchiv;
                        }
                        else
                        {
                            add = type == (TYP)80 ||
                                  type == (TYP)83 ||
                                  type == (TYP)81 ||
                                  type == (TYP)86 ||
                                  type == (TYP)82;
                        }
                        break;
                    // Position 0 keeps VelicinaProMesicniArchiv TYPs; any other position keeps TYP
                    // 81, 86 and 82.
                    case ValueGroup.BINARNI_VELICINY:
                        if (GetSelectedIndex() == 0)
                        {
                            add = Telves.Comms.Core.Constants.DejVlastnostiTypu(type).VelicinaProMesicniArchiv;
                        }
                        else
                        {
                            add = type == (TYP)81 ||
                                  type == (TYP)86 ||
                                  type == (TYP)82;
                        }
                        break;
                    // A fixed TYP set independent of the checked position. Unlike the VELICINA
                    // branches, this set includes TYP 59.
                    case ValueGroup.OBJEKT_CTR:
                        add = type == (TYP)32 ||
                              type == (TYP)32 ||
                              type == (TYP)33 ||
                              type == (TYP)77 ||
                              type == (TYP)59;
                        break;
                }

                if (add)
                {
                    // The item's Index is the TYP number, so itemCombo's SelectedValue is a TYP
                    // value, unlike valueCombo, whose SelectedValue is a table index.
                    items.Add(new Telves.Comms.Core.DataFabric.PARAM.MyClassComboItem(Telves.Comms.Core.Constants.TxtPoleModbusVeliciny[index], null, (int)type));
                }
            }
            itemCombo.DisplayMemberPath = "Nazev";
            itemCombo.SelectedValuePath = "Index";
            itemCombo.ItemsSource = items;
            itemCombo.SelectedIndex = 0;

            // In service mode, countLabel shows the sTyp text followed by the item count; with 12
            // matching TYPs, "12" is appended.
            if (mainWindow.Device == DisplayMode.Cancel.Service)
            {
                countLabel.Content = CommonCore.Properties.Resources.sTyp + "" + itemCombo.Items.Count.ToString() + "";
            }
        }

        /// <summary>
        /// Returns the position of the first checked kind radio. It returns 0 when none is checked
        /// or kindRadios is not built yet, so those cases read the same as the first position.
        /// </summary>
        int GetSelectedIndex()
        {
            if (kindRadios != null)
            {
                for (int i = 0; i < kindRadios.Length; i++)
                {
                    if (kindRadios[i].IsChecked == true)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads the ValueKind stored in the checked radio's Tag. Unlike GetSelectedIndex, it
        /// returns None when nothing is checked.
        /// </summary>
        internal ValueKind GetSelectedKind()
        {
            if (kindRadios != null)
            {
                for (int i = 0; i < kindRadios.Length; i++)
                {
                    if (kindRadios[i].IsChecked == true)
                    {
                        return (ValueKind)kindRadios[i].Tag;
                    }
                }
            }
            return ValueKind.None;
        }

        /// <summary>
        /// Turns a radio position into a ValueKind for currentGroup. Positions past a group's list,
        /// and groups not handled here, give None. The mapping must agree with that group's caption
        /// order in BuildKindRadios.
        /// </summary>
        internal ValueKind MapToKind(int position)
        {
            switch (currentGroup)
            {
                case ValueGroup.VELICINA:
                    switch (position)
                    {
                        case 0:
                            return ValueKind.VELICINA;
                        case 1:
                            return ValueKind.CAS_VELICINY;
                        case 2:
                            return ValueKind.PARAMETRY_VELICINY;
                        case 3:
                            return ValueKind.SYSTEMOVA_VELICINA;
                        case 4:
                            return ValueKind.SYSTEMOVY_PARAMETR;
                        case 5:
                            // The same position means ID_MENU in param mode and KONST_H otherwise;
                            // RefreshLists treats both as the constant position.
                            return isParamMode ? ValueKind.ID_MENU : ValueKind.KONST_H;
                        case 6:
                            return ValueKind.ObjectCounter;
                    }
                    break;
                // These two groups share one mapping, just as they share one caption set. Position
                // 3 here gives KONST_H, while under VELICINA it gives SYSTEMOVA_VELICINA.
                case ValueGroup.CAS_VELICINY:
                case ValueGroup.SYSTEMOVA_VELICINA:
                    switch (position)
                    {
                        case 0:
                            return ValueKind.VELICINA;
                        case 1:
                            return ValueKind.CAS_VELICINY;
                        case 2:
                            return ValueKind.CAS_ZAZNAMU_ARCHIVU;
                        case 3:
                            return ValueKind.KONST_H;
                        case 4:
                            return ValueKind.POSLEDNI_UDALOST;
                    }
                    break;
                case ValueGroup.CAS_ZAZNAMU_ARCHIVU:
                    switch (position)
                    {
                        case 0:
                            return ValueKind.VELICINA;
                        case 1:
                            return ValueKind.CAS_ZAZNAMU_ARCHIVU;
                        case 2:
                            return ValueKind.KONST_H;
                    }
                    break;
                case ValueGroup.BINARNI_VELICINY:
                    switch (position)
                    {
                        case 0:
                            return ValueKind.VELICINA;
                        case 1:
                            return ValueKind.CAS_VELICINY;
                        case 2:
                            return ValueKind.CAS_ZAZNAMU_ARCHIVU;
                        case 3:
                            return ValueKind.KONST_H;
                    }
                    break;
                // This is the only group whose first position maps to BINARNI_VELICINY rather than
                // VELICINA.
                case ValueGroup.POSLEDNI_UDALOST:
                    switch (position)
                    {
                        case 0:
                            return ValueKind.BINARNI_VELICINY;
                        case 1:
                            return ValueKind.SYSTEMOVE_VELICNY_2;
                        case 2:
                            return ValueKind.KONST_H;
                    }
                    break;
                case ValueGroup.OBJEKT_CTR:
                    switch (position)
                    {
                        case 0:
                            return ValueKind.VELICINA;
                        case 1:
                            return ValueKind.CAS_ZAZNAMU_ARCHIVU;
                        case 2:
                            return ValueKind.KONST_H;
                    }
                    break;
            }
            return ValueKind.None;
        }

        /// <summary>
        /// Makes the address radio row and detailGrid visible, then shows fields for whichever
        /// address radio is checked: System adds the subtype combo, Address a text field, Number
        /// the item combo plus a text field. showValue also adds valueCombo for Address and Number.
        /// It only makes controls visible, so callers run HideAllFields first.
        /// </summary>
        internal void ShowSystemOptions(bool showSystem, bool showValue)
        {
            idPanel.Visibility = System.Windows.Visibility.Visible;
            addressRadio.Visibility = System.Windows.Visibility.Visible;
            numberRadio.Visibility = System.Windows.Visibility.Visible;

            detailGrid.Visibility = System.Windows.Visibility.Visible;

            // The System radio is made visible only when showSystem is true. Otherwise it stays
            // hidden as HideAllFields left it, while the Address and Number checks below run in
            // every case.
            if (showSystem)
            {
                systemRadio.Visibility = System.Windows.Visibility.Visible;
                if (systemRadio.IsChecked == true)
                {
                    ShowSubtypeCombo();
                }
            }
            {
                if (addressRadio.IsChecked == true)
                {
                    // The text box is set to the given string on every call, so its content is
                    // replaced whenever the lists are refreshed.
                    ShowTextField(CommonCore.Properties.Resources.sAdresaViz, "RadvelCislo");
                    if (showValue)
                    {
                        ShowValueCombo();
                    }
                }

                if (numberRadio.IsChecked == true)
                {
                    ShowItemCombo();
                    ShowTextField(CommonCore.Properties.Resources.sCislo, "RadvelCislo");
                    if (showValue)
                    {
                        ShowValueCombo();
                    }
                }
            }
        }

        /// <summary>
        /// Uses Hidden rather than Collapsed, so the grid rows keep their space and a window sized
        /// to its content does not change size as fields come and go. radioPanel and the OK button
        /// are never hidden.
        /// </summary>
        internal void HideAllFields()
        {
            captionLabel.Visibility = System.Windows.Visibility.Hidden;
            valueBox.Visibility = System.Windows.Visibility.Hidden;
            countLabel.Visibility = System.Windows.Visibility.Hidden;
            itemCombo.Visibility = System.Windows.Visibility.Hidden;
            subtypeCombo.Visibility = System.Windows.Visibility.Hidden;
            subtypeLabel.Visibility = System.Windows.Visibility.Hidden;
            idPanel.Visibility = System.Windows.Visibility.Hidden;
            nameBox.Visibility = System.Windows.Visibility.Hidden;
            nameLabel.Visibility = System.Windows.Visibility.Hidden;
            typeLabel.Visibility = System.Windows.Visibility.Hidden;
            valueCombo.Visibility = System.Windows.Visibility.Hidden;
            systemRadio.Visibility = System.Windows.Visibility.Hidden;
            addressRadio.Visibility = Visibility.Hidden;
            numberRadio.Visibility = System.Windows.Visibility.Hidden;
            detailGrid.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Shows the caption and the text box together and overwrites both with the given values.
        /// </summary>
        internal void ShowTextField(string caption, string text)
        {
            captionLabel.Visibility = System.Windows.Visibility.Visible;
            captionLabel.Content = caption;
            valueBox.Visibility = System.Windows.Visibility.Visible;
            valueBox.Text = text;
        }

        /// <summary>
        /// countLabel goes with itemCombo; in service mode RefreshLists writes the item count into
        /// it.
        /// </summary>
        internal void ShowItemCombo()
        {
            countLabel.Visibility = System.Windows.Visibility.Visible;
            itemCombo.Visibility = System.Windows.Visibility.Visible;
        }

        internal void ShowSubtypeCombo()
        {
            subtypeLabel.Visibility = System.Windows.Visibility.Visible;
            subtypeCombo.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// The name box is cleared each time it is shown, so a refresh discards any name already
        /// typed.
        /// </summary>
        internal void ShowNameField()
        {
            nameLabel.Visibility = System.Windows.Visibility.Visible;
            nameLabel.Content = CommonCore.Properties.Resources.sNazev + "Objektu:";
            nameBox.Visibility = System.Windows.Visibility.Visible;
            nameBox.Text = string.Empty;
        }

        internal void ShowValueCombo()
        {
            typeLabel.Visibility = System.Windows.Visibility.Visible;
            valueCombo.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Starts with every field hidden and shows only those for the checked kind. selectedValue
        /// matters only for CAS_VELICINY in param mode. CAS_ZAZNAMU_ARCHIVU, POSLEDNI_UDALOST and
        /// None leave every field in detailGrid hidden.
        /// </summary>
        internal void ApplyValueKind(int selectedValue)
        {
            HideAllFields();

            switch (GetSelectedKind())
            {
                case ValueKind.VELICINA:
                    // Tests initialGroup rather than currentGroup, so param mode shows valueCombo
                    // here only if the caller's own group was VELICINA.
                    if (initialGroup == ValueGroup.VELICINA && (isFullList || isParamMode))
                    {
                        ShowSystemOptions(true, true);
                    }
                    else
                    {
                        ShowSystemOptions(true, false);
                    }
                    break;
                case ValueKind.BINARNI_VELICINY:
                    ShowSystemOptions(true, false);
                    break;
                case ValueKind.CAS_VELICINY:
                    if (isParamMode)
                    {
                        // A selected table index of 1 shows valueCombo alone. Any other index
                        // shows the address options together with valueCombo.
                        if (selectedValue == 1)
                        {
                            HideAllFields(); //vse OFF;
                            detailGrid.Visibility = System.Windows.Visibility.Visible;
                            ShowValueCombo();
                        }
                        else
                        {
                            ShowSystemOptions(true, true);
                        }
                    }
                    else
                    {
                        ShowSystemOptions(false, false);
                    }
                    break;
                case ValueKind.PARAMETRY_VELICINY:
                    ShowSystemOptions(false, true);
                    break;
                // These three kinds show only valueCombo, with no address row.
                case ValueKind.SYSTEMOVA_VELICINA:
                    detailGrid.Visibility = System.Windows.Visibility.Visible;
                    ShowValueCombo();
                    break;
                case ValueKind.SYSTEMOVY_PARAMETR:
                    detailGrid.Visibility = System.Windows.Visibility.Visible;
                    ShowValueCombo();
                    break;
                case ValueKind.SYSTEMOVE_VELICNY_2:
                    detailGrid.Visibility = System.Windows.Visibility.Visible;
                    ShowValueCombo();
                    break;
                // KONST_H and ID_MENU both show a single number field.
                case ValueKind.KONST_H:
                    detailGrid.Visibility = System.Windows.Visibility.Visible;
                    ShowTextField(CommonCore.Properties.Resources.sCislo, "RadvelCislo");
                    break;
                case ValueKind.ID_MENU:
                    detailGrid.Visibility = System.Windows.Visibility.Visible;
                    ShowTextField(CommonCore.Properties.Resources.sCislo, "RadvelCislo");
                    break;
                // Shows an object field plus the name field, and each call clears the name field.
                case ValueKind.ObjectCounter:
                    detailGrid.Visibility = System.Windows.Visibility.Visible;
                    ShowTextField(CommonCore.Properties.Resources.sObjekt, "RadvelAdrObjektu");
                    ShowNameField();
                    break;
                case ValueKind.CAS_ZAZNAMU_ARCHIVU:
                    break;
                case ValueKind.POSLEDNI_UDALOST:
                    break;
            }
        }

        /// <summary>
        /// Acts only for a focused radio, which means a choice made by the user; Checked events
        /// raised from code, such as in BuildKindRadios, are ignored. Picking VELICINA restores the
        /// default address radio, and any other kind forces Address. These programmatic checks do
        /// not trigger a refresh of their own because those radios are unfocused.
        /// </summary>
        void OnKindRadioChecked(object sender, RoutedEventArgs e)
        {
            if (((RadioButton)sender).IsFocused)
            {
                if (GetSelectedKind() == ValueKind.VELICINA)
                {
                    SelectDefaultRadio();
                }
                else
                {
                    addressRadio.IsChecked = true;
                }
                RefreshLists(sender);
            }
        }

        /// <summary>
        /// Also acts only for a focused radio. The handler is detached from all three radios while
        /// RefreshLists runs, so a Checked event raised during the refresh cannot start a second
        /// one. The sender is an address radio, so valueCombo is refilled and reset to its first
        /// item.
        /// </summary>
        void OnAddressRadioChecked(object sender, RoutedEventArgs e)
        {
            if (((RadioButton)sender).IsFocused)
            {
                for (int i = 0; i < addressRadios.Length; i++)
                {
                    addressRadios[i].Checked -= OnAddressRadioChecked;
                }

                RefreshLists(sender);

                for (int i = 0; i < addressRadios.Length; i++)
                {
                    addressRadios[i].Checked += OnAddressRadioChecked;
                }
            }
        }

        /// <summary>
        /// SelectionChanged fires after the new item is selected, so RefreshLists reads the new
        /// value. Because valueCombo is the sender, the value list is kept and only the fields and
        /// itemCombo are rebuilt.
        /// </summary>
        void OnValueComboSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs
            e)
        {
            RefreshLists(sender);
        }

        /// <summary>
        /// Any key other than Escape opens the drop-down of the combo that has focus. Escape falls
        /// through, and e.Handled is never set, so the combo still receives every key.
        /// </summary>
        void OnComboPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs
            e)
        {
            if (e.Key != System.Windows.Input.Key.Escape)
            {
                ((ComboBox)sender).IsDropDownOpen = true;
                return;
            }
        }

        /// <summary>
        /// Checks the live keyboard state for Return rather than e.Key, then calls OnOkClick as if
        /// okButton had been clicked, passing null event args.
        /// </summary>
        void OnWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Return))
                OnOkClick(okButton, null);
        }

        /// <summary>
        /// System mode picks an object of the owner tree: subtypeCombo lists its numbered objects,
        /// each with the object as Tag (the calculator's twin fills its tree-mode list at this call).
        /// </summary>
        void ZapniVelicinuAdresuUI()
        {
            subtypeCombo.Items.Clear();
            foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item in ownerTree.ListOfVeliciny(o => o is Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA))
            {
                subtypeCombo.Items.Add(new ComboBoxItem { Content = item.Oznaceni, Tag = item });
            }
            subtypeCombo.SelectedIndex = subtypeCombo.Items.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// Stores the choice in ViewModel for the map windows (ModbusRowMapper reads it), as the
        /// calculator's twin does: the data kind from the checked kind radio, the group the window
        /// was opened for, the value, the type and number from the tree object or the typed fields.
        /// A number field that does not parse leaves the dialog open.
        /// </summary>
        void OnOkClick(object sender, RoutedEventArgs e)
        {
            ViewModel.DataType = EditorViewModel.ToDataType(GetSelectedKind());
            ViewModel.Length = (int)ViewModel.DataType & 0x1F | (int)currentGroup << 5;
            ViewModel.ParamIndex = Convert.ToInt32(valueCombo.SelectedValue);
            ViewModel.SliderChanNum = Convert.ToInt32(itemCombo.SelectedValue);
            ViewModel.Name = nameBox.Text;
            ViewModel.Label = nameBox.Text;
            if (subtypeCombo.Visibility == Visibility.Visible && subtypeCombo.SelectedItem != null)
            {
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item = (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA)((ComboBoxItem)subtypeCombo.SelectedItem).Tag;
                ViewModel.SliderChanNum = (int)item.Typ;
                ViewModel.ObjectNumber = item.Cislo;
            }
            if (valueBox.Visibility == Visibility.Visible)
            {
                uint number;
                if (!uint.TryParse(valueBox.Text, out number))
                {
                    valueBox.Background = System.Windows.Media.Brushes.IndianRed;
                    return;
                }
                ViewModel.ObjectNumber = (int)number;
                ViewModel.ConstValue = number;
            }
            DialogResult = true;
        }

        /// <summary>
        /// The value chosen in the editor, in the form ModbusRowMapper.BuildFromBf reads.
        /// </summary>
        public sealed class EditorViewModel : IModbusData
        {
            public int Length { get; set; }
            public int ParamIndex { get; set; }
            public int SliderChanNum { get; set; }
            public int ObjectNumber { get; set; }
            public string Name { get; set; }
            public string Label { get; set; }
            public object ConstValue { get; set; }
            public TypDat DataType { get; set; }

            public TypDat GetModbusType()
            {
                return DataType;
            }

            /// <summary>
            /// The map data kind of a value kind, as ModbusRowMapper.ResolveLabel names each
            /// kind's caption list.
            /// </summary>
            internal static TypDat ToDataType(ValueKind kind)
            {
                switch (kind)
                {
                    case ValueKind.CAS_VELICINY:
                    case ValueKind.CAS_ZAZNAMU_ARCHIVU:
                        return TypDat.ChanMod;
                    case ValueKind.PARAMETRY_VELICINY:
                        return TypDat.ParamVeliciny;
                    case ValueKind.SYSTEMOVA_VELICINA:
                    case ValueKind.SYSTEMOVE_VELICNY_2:
                        return TypDat.SysVelicina;
                    case ValueKind.SYSTEMOVY_PARAMETR:
                        return TypDat.SysParametr;
                    case ValueKind.KONST_H:
                        return TypDat.Konstanta;
                    case ValueKind.ID_MENU:
                        return TypDat.Tag;
                    case ValueKind.ObjectCounter:
                        return TypDat.VelicinaZGroupNet;
                    case ValueKind.BINARNI_VELICINY:
                        return TypDat.VelicinaKodu;
                    case ValueKind.POSLEDNI_UDALOST:
                        return TypDat.Err;
                    default:
                        return TypDat.Konfigurovatelny;
                }
            }
        }
    }
}
