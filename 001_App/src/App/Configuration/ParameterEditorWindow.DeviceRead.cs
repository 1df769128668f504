/*
 * Turns the parameter editor's button presses into device commands. ReadDataAsync is the entry
 * point: it matches the sender by reference, may move Tree.SelectedNode or ask the user through
 * dialogs, then awaits hostWindow.ExecuteCommandAsync with arguments taken from the selection, the
 * tree or the dialog results, and logs a completion message. Failures in those steps are caught
 * once at the end and turned into the TYPEERRORCOMMUNICATION code it returns. ConfirmAndSaveAsync
 * and the ActionButton911 branch call ReadDataAsync again with other buttons, so one press can run
 * several commands in sequence. ReadSelectedAsync sends the address command for the selected node.
 * The nested classes hold predicates over tree objects: a setpoint address matcher and a set of
 * checks on Typ codes and runtime types.
 */
namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Wraps one analog object so that MatchesAnalogAddress can be passed where a predicate
        /// over tree items is expected, picking the type-70 items whose data address refers to that
        /// analog.
        /// </summary>
        private sealed class AddressMatchFilter
        {
            /// <summary>
            /// The target for address matching. It must be set before MatchesAnalogAddress runs.
            /// </summary>
            public Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA AnalogData;

            /// <summary>
            /// For example, an item of type 71 returns false without its address being read; a
            /// type-70 SETPOINTDATA returns true only when its AdresaDatVeliciny.TypCisloObjekt
            /// compares equal to AnalogData.
            /// </summary>
            internal bool MatchesAnalogAddress(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                // Only type-70 items can match. Every other type is rejected before the cast
                // below.
                if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ != (Telves.Comms.Core.Enums.TYP)70)
                {
                    return false;
                }
                // A type-70 item that is not a SETPOINTDATA throws InvalidCastException here.
                Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA address = ((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)(object)item).AdresaDatVeliciny.TypCisloObjekt;
                // Both sides are cast to EntityFabric before ==. The comparison is therefore
                // whatever equality EntityFabric defines for those static types, not any operator
                // on the derived types.
                return (Telves.Comms.Core.DataFabric.EntityFabric)address == (Telves.Comms.Core.DataFabric.EntityFabric)AnalogData;
            }
        }

        /// <summary>
        /// Asks whether to save (only while IsEditing) and, on yes, runs the read/write of the
        /// ActionButton969 command. Both normal exits leave MainDetail.IsDirty false; a failed
        /// read faults the task and leaves it as it was.
        /// </summary>
        internal async System.Threading.Tasks.Task<bool> ConfirmAndSaveAsync()
        {
            // Because && short-circuits, no dialog appears when IsEditing is false, and proceed is
            // then false. While editing, only an EventReturn of 1 counts as yes; any other answer
            // declines.
            bool proceed = IsEditing && hostWindow.ShowConfirmDialog(string.Concat(Title, ResourceStrings.jj(-103267667), CommonCore.Properties.Resources.sUlozit, ResourceStrings.jj(-103255771))) == (Telves.Comms.Core.DataFabric.PARAM.EventReturn)1;
            if (!proceed)
            {
                // The host's flag is cleared on this path too, so declining, or not editing at
                // all, drops the pending-change marker without writing anything to the device.
                hostWindow.MainDetail.IsDirty = false;
                return false;
            }
            // The write is awaited so that the flag below is cleared only after it finishes. Its
            // returned structReadData is not read here, so true reports the user's yes rather than
            // a NoError result.
            await ReadDataAsync(ActionButton969);
            hostWindow.MainDetail.IsDirty = false;
            return true;
        }

        /// <summary>
        /// Its instance methods are small tests on a tree object's Typ code, on null or on its
        /// runtime type, plus one byte selector and one number parser. They match the delegate
        /// types of the static fields.
        /// </summary>
        [System.Serializable]
        private sealed class FilterCache
        {
            /// <summary>
            /// There is one shared instance. The static delegate fields are null until something
            /// assigns them, so callers must not assume any of them is set.
            /// </summary>
            public static readonly ParameterEditorWindow.FilterCache Default = new ParameterEditorWindow.FilterCache();
            /// <summary>
            /// Each field's delegate type fits one of the instance methods below in parameter and
            /// result type. For example, Func&lt;OBJEKTCISLODATA, byte&gt; fits GetQuantityInput,
            /// and Func&lt;Match, double&gt; fits ParseMatchValue.
            /// </summary>
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate01;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate01;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate02;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate03;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate04;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate05;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate06;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate07;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate08;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate09;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate02;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate10;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate11;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate03;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate12;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate13;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate14;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate15;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate16;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate17;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate18;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, byte> NumericByteSelector;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate04;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate05;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate19;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate20;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate21;
            public static System.Func<System.Text.RegularExpressions.Match, double> MatchValueParser;
            public static System.Func<System.Text.RegularExpressions.Match, double> MatchValueParser2;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate06;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate07;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate08;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA, bool> ObjectPredicate09;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate22;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate23;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.ADRESATYPCISLO, bool> AddressTypePredicate;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate24;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure, bool> TreeNodePredicate;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate25;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, byte> NumericByteSelector2;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate26;
            public static System.Comparison<Telves.Comms.Core.DataFabric.PARAM.VELICINADATA> QuantityComparison;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate27;
            public static System.Comparison<Telves.Comms.Core.DataFabric.PARAM.VELICINADATA> QuantityComparison2;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate28;
            public static System.Func<Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA, bool> NumericPredicate29;

            /// <summary>
            /// Passes a one-element array, so 53 is the only Typ code that In is asked about.
            /// </summary>
            internal bool IsTypeFiftyThree(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                // These type checks cast the item to OBJEKTDATA and read Typ, so a null item
                // throws NullReferenceException. IsNotNull can screen items first.
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)53 });
            }

            /// <summary>
            /// Accepts code 32 or code 53. The 53 case is the same one IsTypeFiftyThree accepts.
            /// </summary>
            internal bool IsTypeThirtyTwoOrFiftyThree(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)32, (Telves.Comms.Core.Enums.TYP)53 });
            }

            /// <summary>
            /// Accepts Typ code 31 only, after the same cast to OBJEKTDATA, so a null item throws.
            /// </summary>
            internal bool IsTypeThirtyOne(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)31 });
            }

            /// <summary>
            /// Has the same body as IsTypeFiftyOneNumeric: both cast to OBJEKTDATA and test for
            /// code 51.
            /// </summary>
            internal bool IsTypeFiftyOne(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)51 });
            }

            /// <summary>
            /// Accepts Typ code 50 only. A null item throws on the cast member access.
            /// </summary>
            internal bool IsTypeFifty(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)50 });
            }

            internal bool IsNotNull(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                // Casting to object makes this a plain reference check, even if the item type
                // overloads ==.
                return (object)item != null;
            }

            /// <summary>
            /// Takes OBJEKTDATA directly, so no cast is needed before Typ is read, unlike the
            /// OBJEKTCISLODATA checks. A null item still throws NullReferenceException.
            /// </summary>
            internal bool IsTypeThirtySevenOrEight(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                // Matches types 37 and 38.
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)37, (Telves.Comms.Core.Enums.TYP)38 });
            }

            /// <summary>
            /// Has the same test as IsTypeFiftyOne, code 51 after a cast to OBJEKTDATA.
            /// </summary>
            internal bool IsTypeFiftyOneNumeric(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)51 });
            }

            /// <summary>
            /// Accepts Typ code 60 only. The item must be non-null.
            /// </summary>
            internal bool IsTypeSixty(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)60 });
            }

            internal bool IsQuantityObject(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                // An is test is false for null, so unlike the Typ checks this never throws on a
                // null item.
                return (object)item is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
            }

            /// <summary>
            /// Accepts Typ code 48 only, through the same cast-and-In pattern as the other
            /// OBJEKTCISLODATA checks.
            /// </summary>
            internal bool IsTypeFortyEight(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)48 });
            }

            /// <summary>
            /// Compares with == directly instead of calling Enums.In. The cast to OBJEKTDATA still
            /// needs a non-null item.
            /// </summary>
            internal bool IsTypeOneFortyOne(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                // Matches type 141 only.
                return ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ == (Telves.Comms.Core.Enums.TYP)141;
            }

            internal bool IsTypeSeventySevenOrEightyEight(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                // Matches types 77 and 78.
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)77, (Telves.Comms.Core.Enums.TYP)78 });
            }

            /// <summary>
            /// Uses a direct == on item.Typ, so a null item throws NullReferenceException.
            /// </summary>
            internal bool IsTypeFortySeven(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return item.Typ == (Telves.Comms.Core.Enums.TYP)47;
            }

            /// <summary>
            /// Accepts Typ code 89 only, after the cast to OBJEKTDATA.
            /// </summary>
            internal bool IsTypeEightyNine(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)89 });
            }

            /// <summary>
            /// double.Parse uses the invariant culture, so a match of "3.5" gives 3.5 whatever the
            /// current culture is. Text that is not a number in that culture throws
            /// FormatException.
            /// </summary>
            internal double ParseMatchValue(System.Text.RegularExpressions.Match match)
            {
                // match.Value is the whole matched text, not a capture group, so the pattern that
                // produced the match must span only the number, for example "12.75" and not "12.75
                // m3".
                return double.Parse(match.Value, System.Globalization.CultureInfo.InvariantCulture);
            }

            internal bool IsTypeOneFiftyOneOrNinety(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                // Matches types 151 and 90.
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)151, (Telves.Comms.Core.Enums.TYP)90 });
            }

            /// <summary>
            /// Accepts Typ code 95 only, read directly from the OBJEKTDATA parameter.
            /// </summary>
            internal bool IsTypeNinetyFive(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)95 });
            }

            /// <summary>
            /// Accepts Typ code 126 only. A null item throws.
            /// </summary>
            internal bool IsTypeOneTwentySix(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)126 });
            }

            /// <summary>
            /// Has the same code as IsTypeFiftyThree, but it takes OBJEKTDATA and uses == instead
            /// of Enums.In.
            /// </summary>
            internal bool IsTypeFiftyThreeExact(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return item.Typ == (Telves.Comms.Core.Enums.TYP)53;
            }

            /// <summary>
            /// Same test as IsQuantityObject. It returns false for null or for any object that is
            /// not a VELICINADATA.
            /// </summary>
            internal bool IsQuantityObjectAlt(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return (object)item is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
            }

            internal bool IsDeviceNode(Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure node)
            {
                // A null Tag gives false, but a null node throws NullReferenceException.
                return (object)node.Tag is Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA;
            }

            internal byte GetQuantityInput(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                // The cast throws InvalidCastException for anything that is not a VELICINADATA.
                // Filter with IsQuantityObject before selecting Vstup.
                return ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)(object)item).Vstup;
            }

            /// <summary>
            /// A third copy of the VELICINADATA runtime-type test, with the same false-on-null
            /// result.
            /// </summary>
            internal bool IsQuantityObjectAlt2(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return (object)item is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
            }

            /// <summary>
            /// Accepts Typ code 153 only, after the cast to OBJEKTDATA.
            /// </summary>
            internal bool IsTypeOneFiftyThree(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)153 });
            }
        }

        /// <summary>
        /// Sends the selected node with an index and a flag byte (command 45), then shows the
        /// selected object again: the write of a sensor address under a serial number that the
        /// address buttons and the Items/SavedItems requests use. The async form of the
        /// ReadNodeStateMachine that stood here.
        /// </summary>
        private async System.Threading.Tasks.Task ReadSelectedAsync(uint Index, byte Flags)
        {
            // The argument order is the selected node's Tag, then Index, then Flags.
            object[] commandArgs = new object[3];
            // Tag is read without a null check, so Tree.SelectedNode must be set before this runs.
            // The ActionButton893 branch assigns it before calling here.
            commandArgs[0] = Tree.SelectedNode.Tag;
            // Index is boxed as uint and Flags as byte, so the command receives them inside the
            // object array with those exact runtime types.
            commandArgs[1] = (object)Index;
            commandArgs[2] = (object)Flags;
            // If ExecuteCommandAsync throws, RefreshForObject is skipped and the exception passes
            // to the caller. Every call shown here comes from inside the try of ReadDataAsync.
            await hostWindow.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)45, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)0, commandArgs);
            // The refresh uses SelectedObject as read after the device answers.
            RefreshForObject(SelectedObject);
        }

        /// <summary>
        /// The editor's command buttons and the two address requests (Items, SavedItems) sent to
        /// the device. The sender is matched by reference, each branch on its own, as in the
        /// button dispatcher of the GridApplication editor (the branches follow it; the buttons
        /// are its buttons in the same order of the view). Exceptions go to HandleNackError; the
        /// result is NoError, or the failure's code (a device NACK's own, else an unknown
        /// communication error), which the callers test before their next step.
        /// </summary>
        internal async System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ReadDataAsync(object sender)
        {
            // default gives a zeroed struct. dataObject is then set explicitly so that a run with
            // no failing step reports NoError.
            Telves.Comms.Core.Drivers.structReadData result = default(Telves.Comms.Core.Drivers.structReadData);
            result.dataObject = Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.NoError;
            // Every branch is a separate if, so a sender that matches none of them returns NoError
            // without any contact with the device.
            try
            {
                // Parameters of the selected device: a quantity moves the selection to its
                // device, which is read before the module dialog shows it.
                if (sender == ActionButton891)
                {
                    // For a quantity, the code goes up from its node to the parent node, takes
                    // that node's Tag, and selects the Tag's own node. For any other object, the
                    // current selection is kept.
                    if (SelectedObject is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)
                        Tree.SelectedNode = SelectedObject.OwnerTreeNodeStructure.Parent.Tag.OwnerTreeNodeStructure;
                    // The read is awaited, so the module dialog opens only after READ_OBJEKT has
                    // finished for the selected Tag. The false goes to the command as its second
                    // argument.
                    await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.READ_OBJEKT, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { Tree.SelectedNode.Tag, false });
                    // ShowDialog blocks until the window closes, so the task for this button does
                    // not complete before then.
                    new ModuleInfoWindow2(Tree, hostWindow).ShowDialog();
                }
                // Write the parameters to the device.
                if (sender == ActionButton969)
                {
                    // The whole Tree is passed, not only the selected node. The log message and
                    // the cleared flag follow only if the write does not throw.
                    await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.WRITE_OBJEKT, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { Tree });
                    hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    // This is the window's own flag. ConfirmAndSaveAsync clears
                    // hostWindow.MainDetail.IsDirty separately after calling this branch.
                    IsDirty = false;
                }
                // A new sensor address: the serial number of the selected object's device, then
                // the address.
                if (sender == ActionButton893)
                {
                    // SelectedObject is captured before the selection moves to its parent's node.
                    // The parent must be a TLAKELGASDATA, or the cast two lines below throws
                    // InvalidCastException.
                    Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA target = SelectedObject;
                    Tree.SelectedNode = target.Parent.OwnerTreeNodeStructure;
                    // The serial dialog is prefilled with the device's current VyrobniCislo, so
                    // confirming without editing sends that same number.
                    ValueEntryWindow serialDialog = new ValueEntryWindow(hostWindow, ViewModes.WindowMode.SN, null, 0);
                    serialDialog.valueBox.Text = ((Telves.Comms.Core.DataFabric.PARAM.TLAKELGASDATA)target.Parent).VyrobniCislo.ToString();
                    // GetValueOrDefault treats a null dialog result like false. Cancelling either
                    // dialog therefore ends the branch with nothing sent and no message.
                    if (serialDialog.ShowDialog().GetValueOrDefault())
                    {
                        ValueEntryWindow addressDialog = new ValueEntryWindow(hostWindow, ViewModes.WindowMode.Adres, null, 0);
                        if (addressDialog.ShowDialog().GetValueOrDefault())
                        {
                            // The serial number becomes Index. The address dialog also reports its
                            // value in a field named serialNumber, and that value is cast to byte
                            // to become Flags.
                            await ReadSelectedAsync(serialDialog.result.serialNumber, (byte)addressDialog.result.serialNumber);
                            hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }
                }
                // Items and SavedItems hold the address (byte) at 0 and the serial number at 1.
                if (sender == Items || sender == SavedItems)
                {
                    // Here the sender itself is the object[]. Element 1 goes through
                    // Convert.ToUInt32, but element 0 is unboxed straight to byte, so it must
                    // already hold a boxed byte or InvalidCastException is thrown.
                    await ReadSelectedAsync(System.Convert.ToUInt32(((object[])sender)[1]), (byte)((object[])sender)[0]);
                }
                // All four buttons share the confirmation and the encoder lookup below. 913 and
                // 905 send KALIBRACE_NASTAVENI_ENKODERU, and 914 and 907 send
                // ENKODER_CISLA_KAL_PRUTOKU.
                if (sender == ActionButton913 || sender == ActionButton914 || sender == ActionButton905 || sender == ActionButton907)
                {
                    // The two encoder buttons pick the AR_TM_75 counter on input 0 or 1; the
                    // other two use the current selection.
                    if (sender == ActionButton913 || sender == ActionButton914)
                    {
                        // The selection is cleared first, so that if no counter matches, the null
                        // test below takes the not-found path instead of using a stale node.
                        Tree.SelectedNode = null;
                        // The predicate keeps only CITACDATA objects, so the cast on the next line
                        // succeeds for every item the loop receives.
                        foreach (Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item in Tree.ListOfVeliciny(k => k is Telves.Comms.Core.DataFabric.PARAM.CITACDATA))
                        {
                            Telves.Comms.Core.DataFabric.PARAM.CITACDATA counter = (Telves.Comms.Core.DataFabric.PARAM.CITACDATA)item;
                            if (Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).Parent.Typ, new[] { Telves.Comms.Core.Enums.TYP.ENCODERData_4Water, Telves.Comms.Core.Enums.TYP.ENCODERData_Pelmelio, Telves.Comms.Core.Enums.TYP.ENCODERData_Dialog }) && counter.TypEncoderu == Telves.Comms.Core.Enums.TYPENKODERU.AR_TM_75)
                            {
                                // The loop never breaks, so when several counters match, the last
                                // one in ListOfVeliciny order stays selected.
                                if ((sender == ActionButton913 && ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)counter).Vstup == 0) || (sender == ActionButton914 && ((Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)counter).Vstup == 1))
                                    Tree.SelectedNode = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)counter).OwnerTreeNodeStructure;
                            }
                        }
                    }
                    // For 905 and 907, this tests whatever selection the user left, because only
                    // 913 and 914 reset it above.
                    if (Tree.SelectedNode != null)
                    {
                        // Only EventReturn.OK continues. Any other answer ends the branch with no
                        // command and no message.
                        if (hostWindow.ShowConfirmDialog(CommonCore.Properties.Resources.sUpozorneniEnkoder + "\r\n" + CommonCore.Properties.Resources.sPokracovat) == Telves.Comms.Core.DataFabric.PARAM.EventReturn.OK)
                        {
                            // The command gets the first direct child of the root with an encoder type.
                            object[] encoderArgs = new object[1];
                            // Only direct children of Tree.Nodes[0] are scanned, so Tree.Nodes
                            // must hold at least one root, and deeper encoder nodes are not
                            // considered.
                            for (int i = 0; i < Tree.Nodes[0].Nodes.Count; i++)
                            {
                                if (Telves.Comms.Core.Enums.In(Tree.Nodes[0].Nodes[i].Tag.Typ, new[] { Telves.Comms.Core.Enums.TYP.ENCODERData_4Water, Telves.Comms.Core.Enums.TYP.ENCODERData_Pelmelio, Telves.Comms.Core.Enums.TYP.ENCODERData_Dialog }))
                                {
                                    encoderArgs[0] = Tree.Nodes[0].Nodes[i].Tag;
                                    break;
                                }
                            }
                            if (sender == ActionButton913 || sender == ActionButton905)
                                await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.KALIBRACE_NASTAVENI_ENKODERU, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, encoderArgs);
                            if (sender == ActionButton914 || sender == ActionButton907)
                                await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ENKODER_CISLA_KAL_PRUTOKU, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, encoderArgs);
                            hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                        }
                    }
                    else
                    {
                        // Reached when the selection is null at this point, for example when 913
                        // is pressed and no AR_TM_75 counter under an encoder parent has Vstup 0.
                        hostWindow.ShowErrorMessage(CommonCore.Properties.Resources.sNenalezeno + " " + CommonCore.Properties.Resources.sEnkoder);
                    }
                }
                // Add/refresh: the device's setup is read again and the editor reopened on it.
                if (sender == ActionButton106)
                {
                    // ActionButton911 reuses this branch by passing ActionButton106, so its
                    // read-back runs the same reload.
                    await ReloadSetupAsync();
                }
                if (sender == ActionButton909 || sender == ActionButton901)
                {
                    // No Filter is set on the dialog, so files of any extension can be picked.
                    Microsoft.Win32.OpenFileDialog firmwareDialog = new Microsoft.Win32.OpenFileDialog();
                    if (firmwareDialog.ShowDialog().GetValueOrDefault())
                    {
                        // The plain upload gets the selected node, the V62 protocol upload the
                        // whole tree.
                        object[] firmwareArgs = new object[] { System.IO.Path.GetFullPath(firmwareDialog.FileName), sender == ActionButton909 ? (object)Tree.SelectedNode.Tag : Tree };
                        // The same sender test picks both the subcommand and the argument, so
                        // NAHRANI_FW always goes with a node Tag and NAHRANI_FW_V62_PROTOKOL with
                        // the Tree. For 909, Tree.SelectedNode must be set.
                        await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.NAHRANI_FIRMWARE, sender == ActionButton909 ? Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NAHRANI_FW : Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NAHRANI_FW_V62_PROTOKOL, firmwareArgs);
                        hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sFWNahran);
                    }
                }
                // The Elcor3 firmware: parameters written, firmware sent, parameters read back.
                if (sender == ActionButton911)
                {
                    // The write and the read-back are nested calls of this method, so a failure in
                    // either is caught inside that call. The next step still runs, and the
                    // returned codes are not checked here.
                    await ReadDataAsync(ActionButton969);
                    // This call is made directly, so if it throws, the outer catch handles it, and
                    // the read-back and the message are skipped.
                    await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELCOR3_NAHRANI_FW, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, null);
                    await ReadDataAsync(ActionButton106);
                    hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
                if (sender == ActionButton926 || sender == ActionButton927)
                {
                    Microsoft.Win32.OpenFileDialog tableDialog = new Microsoft.Win32.OpenFileDialog();
                    if (tableDialog.ShowDialog().GetValueOrDefault())
                    {
                        string tablePath = System.IO.Path.GetFullPath(tableDialog.FileName);
                        // ActionButton927 selects table index 1, and ActionButton926 selects 0.
                        byte tableIndex = sender == ActionButton927 ? (byte)1 : (byte)0;
                        // Table errors are shown here and do not reach HandleNackError.
                        try
                        {
                            // Tree.SelectedNode must be set. A null selection throws inside this
                            // inner try and is shown as a table error.
                            if (Tree.SelectedNode.Tag.Typ == Telves.Comms.Core.Enums.TYP.ConfigData_Elcor3)
                            {
                                // The table object is stored in Tree.FlashForWrite before the
                                // command, which itself receives only the node Tag and the index.
                                Tree.FlashForWrite = new Telves.Comms.Core.DataFabric.PARAM.PARAMTEPLOTA_4W(tablePath, tableIndex, 4700d);
                                await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.OSTATNI, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NAHRANI_KORIGOVANE_TABULKY_PRUTOKU, new object[] { Tree.SelectedNode.Tag, tableIndex });
                                hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                            }
                            else
                            {
                                // A table is accepted only when TabulkaPlatna equals 165.
                                Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU table = Tree.ConstParam.UmiBytPlynomer
                                    ? new Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU_2(tablePath, (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)Tree.SelectedNode.Tag, tableIndex)
                                    : (Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU)new Telves.Comms.Core.DataFabric.PARAM.FLASHKOREKCEPLYNOMERU_1(tablePath, (Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)Tree.SelectedNode.Tag, tableIndex);
                                // FlashForWrite is assigned before the validity check, so a table
                                // rejected below still remains stored in Tree. UmiBytPlynomer
                                // chooses the _2 class over _1, and both get the path, the Tag as
                                // ZARIZENIDATA, and the index.
                                Tree.FlashForWrite = table;
                                // When the table is rejected, nothing is sent to the device, and
                                // only the error message appears.
                                if (table.TabulkaPlatna == 165)
                                {
                                    // Button 926 sends FLASH_PROVEDENI_TABULKY_PRUTOKU_CEEL and
                                    // 927 sends the _CELE subcommand. The selected Tag is the only
                                    // argument.
                                    await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.OSTATNI, sender == ActionButton926 ? Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.FLASH_PROVEDENI_TABULKY_PRUTOKU_CEEL : Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.FLASH_PROVEDENI_TABULKY_PRUTOKU_CELE, new object[] { Tree.SelectedNode.Tag });
                                    hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                                }
                                else
                                {
                                    hostWindow.ShowErrorMessage(CommonCore.Properties.Resources.sSpatnaKorTab);
                                }
                            }
                        }
                        catch (System.Exception failure)
                        {
                            // The text shows sChybaKorTab and the exception message on separate
                            // lines. Because this catch handles the failure, result.dataObject
                            // keeps NoError.
                            hostWindow.ShowErrorMessage(CommonCore.Properties.Resources.sChybaKorTab + "\r\n" + failure.Message);
                        }
                    }
                }
                if (sender == ActionButton774)
                {
                    TimeSelectionWindow dateDialog = new TimeSelectionWindow(hostWindow, false, string.Empty);
                    if (dateDialog.ShowDialog().GetValueOrDefault())
                    {
                        // The chosen time is wrapped in DATETIMEFabric as the only argument.
                        // Cancelling the dialog sends nothing.
                        await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELCOR3_KONVERTUJ_PLATNOST_NA_DATUM, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { new Telves.Comms.Core.DataFabric.DATETIMEFabric(dateDialog.Result.SelectedTime) });
                        hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
                // The module number is the index chosen in the number window; it is sent only when
                // the window is confirmed.
                if (sender == ActionButton920 || sender == ActionButton922)
                {
                    NumberSelectWindow moduleDialog = new NumberSelectWindow(hostWindow);
                    if (moduleDialog.ShowDialog().GetValueOrDefault())
                    {
                        // SelectedIndex is zero-based, so the first entry sends 0, and with no
                        // entry selected -1 is sent. 920 uses ELCOR3_ZAPIS, and 922 uses
                        // ELCOR3_ZAPIS_DATUM_A_CAS.
                        await hostWindow.ExecuteCommandAsync(sender == ActionButton920 ? Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELCOR3_ZAPIS : Telves.Comms.Core.Drivers.ElgasII.COMMAND.ELCOR3_ZAPIS_DATUM_A_CAS, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { moduleDialog.ValueComboBox.SelectedIndex });
                        hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                    }
                }
                if (sender == ActionButton924)
                {
                    // Needs Tree.SelectedNode to be set, since its Tag is read here without a
                    // check.
                    await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.OSTATNI, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.ELCOR3_ZAPIS_Z_XML, new object[] { Tree.SelectedNode.Tag });
                    hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
                // The flow boost mode travels as one byte, 1 for on and 0 for off.
                if (sender == ActionButton936 || sender == ActionButton937)
                {
                    // Unlike most branches, no completion message is logged after this command.
                    await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.ZVYSENI_PRUTOKU_NASTAVENI_MOD, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.READ_DATA, new object[] { (byte)(sender == ActionButton936 ? 1 : 0) });
                }
                if (sender == ActionButton977)
                {
                    // Sent with SUB_COMMAND.NONE and no arguments, so no selection is needed.
                    await hostWindow.ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.start_impulsu_tlaku, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NONE, null);
                    hostWindow.ShowLogMessage(CommonCore.Properties.Resources.sPrikazProveden);
                }
            }
            catch (System.Exception ex)
            {
                // as yields null for any other exception type, so only a NackException supplies
                // its own Code.
                Telves.Comms.Core.Communication.NackException nack = ex as Telves.Comms.Core.Communication.NackException;
                result.dataObject = nack != null ? nack.Code : Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION.UNKNOWN_COMMUNICATION_ERROR;
                // The code is stored before HandleNackError runs. The exception and true are
                // passed to it.
                hostWindow.HandleNackError(ex, true);
            }
            // Because the catch is local, the task ends normally after a device error. Callers
            // read dataObject to tell success from failure, for example NoError against a NACK's
            // code.
            return result;
        }
    }
}
