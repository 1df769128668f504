/*
 * Fills list views with quantities from the parameter tree, and builds or loads sets of related
 * objects from the same tree. Each fill method picks its quantities with a different type test
 * from a shared predicate cache. It clears the target list, adds every match through
 * AddQuantityItem and, for three of the four lists, then refreshes flags over the whole list.
 * CollectSwitchObjects walks every object in the tree and keeps those whose type fits one of two
 * fixed modes. LoadSlots reads two coefficient objects by number, then stores the first match of
 * each of eight predicate methods in properties of Model.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

namespace App
{
    public sealed partial class ParameterWindow : Window, IComponentConnector, IStyleConnector
    {
        private void FillListByPrimaryFilter(ListView listView)
        {
            // Clearing first makes a refill replace the list rather than append to it, and the
            // other fill methods start the same way.
            listView.Items.Clear();
            // The foreach casts each returned object to VELICINADATA, so the filter must pass only
            // objects of that type or the loop throws InvalidCastException.
            foreach (VELICINADATA quantity in ParamTree.ListOfVeliciny((OBJEKTCISLODATA o) => PredicateCache.Shared.IsPrimaryType(o)))
            {
                AddQuantityItem(listView, quantity);
            }
            // Runs after all items are added, so it works over the complete list.
            RefreshMetrologicalFlags(listView);
        }

        private void FillListBySecondaryFilter(ListView listView)
        {
            listView.Items.Clear();
            foreach (VELICINADATA quantity in ParamTree.ListOfVeliciny((OBJEKTCISLODATA o) => PredicateCache.Shared.IsTypeIn51(o)))
            {
                AddQuantityItem(listView, quantity);
            }
            RefreshMetrologicalFlags(listView);
        }

        private void FillListByTertiaryFilter(ListView listView)
        {
            listView.Items.Clear();
            foreach (VELICINADATA quantity in ParamTree.ListOfVeliciny((OBJEKTCISLODATA o) => PredicateCache.Shared.IsTypeIn50(o)))
            {
                AddQuantityItem(listView, quantity);
            }
            RefreshMetrologicalFlags(listView);
        }

        /// <summary>
        /// Returns matches in tree order and is never null; a selectedType other than (TYP)50 or
        /// (TYP)52 yields an empty list.
        /// </summary>
        private List<OBJEKTCISLODATA> CollectSwitchObjects(TYP selectedType)
        {
            List<OBJEKTCISLODATA> result = new List<OBJEKTCISLODATA>();
            // Null entries are skipped by the item != null part of both mode checks below.
            foreach (OBJEKTCISLODATA item in this.ParamTree.ListOfVeliciny(null))
            {
                // Both mode checks depend only on selectedType, so in one call at most one of the
                // two blocks runs, and it runs for every item.
                bool isFirstMode = item != null && selectedType.Equals((TYP)50);
                if (isFirstMode)
                {
                    // In this mode each item is added at most once, because a single membership
                    // test guards the add.
                    bool matches = Enums.In<TYP>(item.Typ, new TYP[]
                    {
                    (TYP)30,
                    (TYP)56,
                    (TYP)58,
                    (TYP)50,
                    (TYP)36,
                    (TYP)47,
                    (TYP)74,
                    (TYP)75,
                    (TYP)76,
                    (TYP)32,
                    (TYP)53,
                    (TYP)49,
                    (TYP)45,
                    (TYP)54,
                    (TYP)57,
                    (TYP)52,
                    (TYP)33,
                    (TYP)46,
                    (TYP)72,
                    (TYP)73,
                    (TYP)68,
                    (TYP)79,
                    (TYP)69,
                    (TYP)34,
                    (TYP)87,
                    (TYP)35,
                    (TYP)77,
                    (TYP)78
                    });
                    if (matches)
                    {
                        result.Add(item);
                    }
                }
                bool isSecondMode = item != null && selectedType.Equals((TYP)52);
                if (isSecondMode)
                {
                    bool matches = Enums.In<TYP>(item.Typ, new TYP[]
                    {
                    (TYP)53,
                    (TYP)33,
                    (TYP)46
                    });
                    if (matches)
                    {
                        // Types (TYP)53 and (TYP)33 are added as they are, while a (TYP)46 item is
                        // never added itself.
                        bool addsItself = Enums.In<TYP>(item.Typ, new TYP[]
                        {
                        (TYP)53,
                        (TYP)33
                        });
                        if (addsItself)
                        {
                            result.Add(item);
                        }
                        bool addsCounter = item.Typ.Equals((TYP)46);
                        if (addsCounter)
                        {
                            // A (TYP)46 item triggers a second lookup by type and the item's
                            // Cislo; for example, a (TYP)46 item with Cislo 2 adds whatever
                            // FindObjectTypCislo((TYP)46, 2) returns, cast to CITACPREPNAHRDATA,
                            // only when that result is not null.
                            CITACPREPNAHRDATA counter = (CITACPREPNAHRDATA)this.ParamTree.FindObjectTypCislo((TYP)46, item.Cislo);
                            bool hasCounter = counter != null;
                            if (hasCounter)
                            {
                                result.Add(counter);
                            }
                        }
                    }
                }
            }
            return result;
        }

        private void FillListByQuaternaryFilter(ListView listView)
        {
            listView.Items.Clear();
            // Unlike the three fills above, no flag refresh follows this loop.
            foreach (VELICINADATA quantity in ParamTree.ListOfVeliciny((OBJEKTCISLODATA o) => PredicateCache.Shared.IsTypeIn70(o)))
            {
                AddQuantityItem(listView, quantity);
            }
        }

        private void LoadSlots()
        {
            // Both coefficient slots are assigned without a check, so they take whatever the
            // lookups for numbers 0 and 1 return, while the slots below are written only when a
            // match exists.
            Model.KoefPrepFirst = (KOEFPREPDATA)ParamTree.FindObjectTypCislo((TYP)36, 0);
            Model.KoefPrepSecond = (KOEFPREPDATA)ParamTree.FindObjectTypCislo((TYP)36, 1);

            // Each block from here keeps only the first match; when the list is empty, the Model
            // property is not touched and keeps its earlier value.
            List<OBJEKTCISLODATA> list = ParamTree.ListOfVeliciny((OBJEKTCISLODATA v) => IsConversionAddressMatch(v));
            bool hasCitacPrepFirst = list.Count > 0;
            if (hasCitacPrepFirst)
            {
                // The direct cast requires the predicate to match only CITACPREPDATA objects, and
                // the same holds for the ANALOGDATA and CITACDATA casts below.
                Model.CitacPrepFirst = (CITACPREPDATA)list[0];
            }
            List<OBJEKTCISLODATA> list2 = ParamTree.ListOfVeliciny((OBJEKTCISLODATA v) => IsAltConversionAddressMatch(v));
            bool hasCitacPrepSecond = list2.Count > 0;
            if (hasCitacPrepSecond)
            {
                Model.CitacPrepSecond = (CITACPREPDATA)list2[0];
            }
            List<OBJEKTCISLODATA> list3 = ParamTree.ListOfVeliciny((OBJEKTCISLODATA v) => IsPressureMatch(v));
            bool hasAnalogFirst = list3.Count > 0;
            if (hasAnalogFirst)
            {
                Model.AnalogFirst = (ANALOGDATA)list3[0];
            }
            List<OBJEKTCISLODATA> list4 = ParamTree.ListOfVeliciny((OBJEKTCISLODATA v) => IsAltPressureMatch(v));
            bool hasAnalogSecond = list4.Count > 0;
            if (hasAnalogSecond)
            {
                Model.AnalogSecond = (ANALOGDATA)list4[0];
            }
            List<OBJEKTCISLODATA> list5 = ParamTree.ListOfVeliciny((OBJEKTCISLODATA v) => IsTemperatureMatch(v));
            bool hasAnalogThird = list5.Count > 0;
            if (hasAnalogThird)
            {
                Model.AnalogThird = (ANALOGDATA)list5[0];
            }

            List<OBJEKTCISLODATA> list6 = ParamTree.ListOfVeliciny((OBJEKTCISLODATA v) => IsAltTemperatureMatch(v));
            bool hasAnalogFourth = list6.Count > 0;
            if (hasAnalogFourth)
            {
                Model.AnalogFourth = (ANALOGDATA)list6[0];
            }
            List<OBJEKTCISLODATA> list7 = ParamTree.ListOfVeliciny((OBJEKTCISLODATA v) => IsReaderMatch(v));
            bool hasCitacFirst = list7.Count > 0;
            if (hasCitacFirst)
            {
                Model.CitacFirst = (CITACDATA)list7[0];
            }

            // The order of these blocks does not matter, since each reads the tree on its own and
            // writes a separate property.
            List<OBJEKTCISLODATA> list8 = ParamTree.ListOfVeliciny((OBJEKTCISLODATA v) => IsAltReaderMatch(v));
            bool hasCitacSecond = list8.Count > 0;
            if (hasCitacSecond)
            {
                Model.CitacSecond = (CITACDATA)list8[0];
            }
        }
    }
}
