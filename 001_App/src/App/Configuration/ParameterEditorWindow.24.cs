namespace App.Configuration
{
    public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        private sealed class AddressMatchFilter
        {
            /// <summary>
            /// The target for address matching. It must be set before MatchesAnalogAddress runs.
            /// </summary>
            public Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA AnalogData;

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
        internal async System.Threading.Tasks.Task<bool> flb()
        {
            bool proceed = IsEditing && hostWindow.ShowConfirmDialog(string.Concat(Title, ResourceStrings.jj(-103267667), CommonCore.Properties.Resources.sUlozit, ResourceStrings.jj(-103255771))) == (Telves.Comms.Core.DataFabric.PARAM.EventReturn)1;
            if (!proceed)
            {
                hostWindow.MainDetail.IsDirty = false;
                return false;
            }
            await ReadDataAsync(ActionButton969);
            hostWindow.MainDetail.IsDirty = false;
            return true;
        }

        [System.Serializable]
        private sealed class FilterCache
        {
            /// <summary>
            /// There is one shared instance. The static delegate fields are null until something
            /// assigns them, so callers must not assume any of them is set.
            /// </summary>
            public static readonly ParameterEditorWindow.FilterCache Default = new ParameterEditorWindow.FilterCache();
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

            internal bool IsTypeFiftyThree(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                // These type checks cast the item to OBJEKTDATA and read Typ, so a null item
                // throws NullReferenceException. IsNotNull can screen items first.
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)53 });
            }

            internal bool IsTypeThirtyTwoOrFiftyThree(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)32, (Telves.Comms.Core.Enums.TYP)53 });
            }

            internal bool IsTypeThirtyOne(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)31 });
            }

            internal bool IsTypeFiftyOne(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)51 });
            }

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

            internal bool IsTypeThirtySevenOrEight(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                // Matches types 37 and 38.
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)37, (Telves.Comms.Core.Enums.TYP)38 });
            }

            internal bool IsTypeFiftyOneNumeric(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)51 });
            }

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

            internal bool IsTypeFortyEight(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)48 });
            }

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

            internal bool IsTypeFortySeven(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return item.Typ == (Telves.Comms.Core.Enums.TYP)47;
            }

            internal bool IsTypeEightyNine(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)89 });
            }

            /// <summary>
            /// double.Parse uses the current culture. Under a culture with a comma decimal
            /// separator, a match of "3.5" reads the dot as a group separator and gives 35. Text
            /// that is not a number in that culture throws FormatException.
            /// </summary>
            internal double ParseMatchValue(System.Text.RegularExpressions.Match match)
            {
                return double.Parse(match.Value);
            }

            internal bool IsTypeOneFiftyOneOrNinety(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                // Matches types 151 and 90.
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)151, (Telves.Comms.Core.Enums.TYP)90 });
            }

            internal bool IsTypeNinetyFive(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)95 });
            }

            internal bool IsTypeOneTwentySix(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return Telves.Comms.Core.Enums.In(item.Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)126 });
            }

            internal bool IsTypeFiftyThreeExact(Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA item)
            {
                return item.Typ == (Telves.Comms.Core.Enums.TYP)53;
            }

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

            internal bool IsQuantityObjectAlt2(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return (object)item is Telves.Comms.Core.DataFabric.PARAM.VELICINADATA;
            }

            internal bool IsTypeOneFiftyThree(Telves.Comms.Core.DataFabric.PARAM.OBJEKTCISLODATA item)
            {
                return Telves.Comms.Core.Enums.In(((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)item).Typ, new Telves.Comms.Core.Enums.TYP[] { (Telves.Comms.Core.Enums.TYP)153 });
            }
        }

        private sealed class ReadNodeStateMachine : System.Runtime.CompilerServices.IAsyncStateMachine
        {
            public int State;
            public System.Runtime.CompilerServices.AsyncTaskMethodBuilder Builder;
            public uint Index;
            public byte Flags;
            public ParameterEditorWindow Owner;
            private object[] commandArgs;
            private Telves.Comms.Core.Drivers.structReadData resultData;
            private Telves.Comms.Core.Drivers.structReadData tempResultData;
            private System.Runtime.CompilerServices.TaskAwaiter<Telves.Comms.Core.Drivers.structReadData> readAwaiter;

            void System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext()
            {
                int state = State;
                try
                {
                    System.Runtime.CompilerServices.TaskAwaiter<Telves.Comms.Core.Drivers.structReadData> awaiter;
                    if (state != 0)
                    {
                        commandArgs = new object[3];
                        // The argument order is the selected node's Tag, then Index, then Flags.
                        // The tag is taken when the read starts. A null SelectedNode throws here,
                        // and the exception surfaces through the returned task.
                        commandArgs[0] = Owner.Tree.SelectedNode.Tag;
                        // Index and Flags are boxed because the command takes an object array.
                        commandArgs[1] = (object)Index;
                        commandArgs[2] = (object)Flags;
                        awaiter = Owner.hostWindow.ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)45, (Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND)0, commandArgs).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            State = state = 0;
                            readAwaiter = awaiter;
                            ReadNodeStateMachine machine = this;
                            Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
                            return;
                        }
                    }
                    else
                    {
                        awaiter = readAwaiter;
                        readAwaiter = default(System.Runtime.CompilerServices.TaskAwaiter<Telves.Comms.Core.Drivers.structReadData>);
                        State = state = -1;
                    }
                    tempResultData = awaiter.GetResult();
                    resultData = tempResultData;
                    tempResultData = default(Telves.Comms.Core.Drivers.structReadData);
                    // The refresh uses SelectedObject as read after the device answers. If the
                    // selection changed during the await, this is not necessarily the object whose
                    // tag was sent.
                    Owner.RefreshForObject(Owner.SelectedObject);
                }
                catch (System.Exception exception)
                {
                    State = -2;
                    // The argument array and the read result are dropped on both exits, so a
                    // finished machine holds no references to the node or the data.
                    commandArgs = null;
                    resultData = default(Telves.Comms.Core.Drivers.structReadData);
                    Builder.SetException(exception);
                    return;
                }
                State = -2;
                commandArgs = null;
                resultData = default(Telves.Comms.Core.Drivers.structReadData);
                Builder.SetResult();
            }

            [System.Diagnostics.DebuggerHidden]
            void System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(System.Runtime.CompilerServices.IAsyncStateMachine stateMachine)
            {
            }
        }

    }
}
