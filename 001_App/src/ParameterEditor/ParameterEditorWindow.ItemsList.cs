/*
 * Adds one row to the window's items list view for the data object passed in. Which row appears
 * depends on which button is passed. RebuildItemsList first stores the object in
 * ItemsListView.Tag, and every later check and cast reads it from there. It then tests the passed
 * button against each button field in turn, together with the object's type and its property
 * flags. Each matching block fills a ListEntry from the object: a BitControl value masked or
 * derived from the object's own bits, an image, a mark, the name, the database ID and the object
 * itself. The block then appends that entry to ItemsListView.Items.
 */
using System.Windows;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace ParameterEditor
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// k is compared by reference against the window's button fields. q is the data object
        /// shown. Provided the buttons are distinct instances, at most one block matches, so a call
        /// adds at most one entry. Existing items are never removed here, so each call appends to
        /// whatever the list already holds.
        /// </summary>
        internal void RebuildItemsList(object k, object q)
        {
            // This must come first, because every following condition, cast and entry field reads
            // the object back through ItemsListView.Tag rather than through q.
            ItemsListView.Tag = q;

            ListEntry i;

            // Stays null for types whose properties report VelicinyBezHodnoty as true. Every entry
            // built below copies this value, nullable or not.
            int? IDDatabazi = null;

            if (((OBJEKTDATA)(OBJEKTCISLODATA)(ItemsListView.Tag)).Typ.DejVlastnostiTypu().VelicinyBezHodnoty == false)
            {
                // The type flag decides whether the object is read as VELICINADATA. If the flag is
                // false but the runtime object is not that class, the cast throws
                // InvalidCastException.
                IDDatabazi = (int)((VELICINADATA)(ItemsListView.Tag)).IDVDatabazi;
            }

            // Computed once and passed to PrecteniBinarnihoAnalogu by every block that uses it, so
            // the mask it helps produce depends on the type's binary-instant-value flag.
            bool Binarni = ((OBJEKTDATA)(ItemsListView.Tag)).Typ.DejVlastnostiTypu().MajiBinarniOkamzitouHodnotu;

            // The type must support this archive. AnalogOutput and AnalogOutputVirtual get an
            // extra test: 96 is 64 plus 32, so BitControl must have both of those bits clear. For
            // example, BitControl 0x21 fails (32 is set), and 0x01 passes. Every other type skips
            // the extra test.
            if (k == DataArchiveButton && ((OBJEKTDATA)(ItemsListView.Tag)).Typ.DejVlastnostiTypu().VelicinaProDatovyArchiv && ((((OBJEKTDATA)(ItemsListView.Tag)).Typ != Enums.TYP.AnalogOutput) || ((((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogOutput) && ((((VELICINADATA)ItemsListView.Tag).BitControl & 96) == 0))) &&
                ((((OBJEKTDATA)(ItemsListView.Tag)).Typ != Enums.TYP.AnalogOutputVirtual) || ((((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogOutputVirtual) && ((((VELICINADATA)ItemsListView.Tag).BitControl & 96) == 0))))
            {
                i = new ListEntry();
                // The object's BitControl is ANDed with a mask from PrecteniBinarnihoAnalogu. That
                // mask depends on the binary flag and on the code GetButtonCode returns for the
                // pressed button. The entry therefore carries only the bits that mask keeps.
                i.BitControl = ((VELICINADATA)ItemsListView.Tag).BitControl & PrecteniBinarnihoAnalogu(Strings.Get(228642280), Binarni, GetButtonCode(k));
                // The image key joins a prefix derived from the type name with a fixed string, and
                // ZjisteniImage resolves the key to the image data. Every block in this method
                // builds its image the same way.
                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                // The mark is requested in the PLNE_ZOBRAZOVANI mode with both flags false,
                // identically in every block.
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                // Tag keeps a reference to the source object, so whoever later handles this row
                // can reach the original data.
                ItemsListView.Items.Add(i);
            }

            // Gated only by the type's extreme-archive flag. Unlike the data, daily and monthly
            // archive blocks, there is no extra BitControl test for analog outputs.
            if (k == ExtremeArchiveButton && ((OBJEKTDATA)(ItemsListView.Tag)).Typ.DejVlastnostiTypu().VelicinaProExtremniArchiv)
            {
                i = new ListEntry();
                i.BitControl = ((VELICINADATA)ItemsListView.Tag).BitControl & PrecteniBinarnihoAnalogu(Strings.Get(228642280), Binarni, GetButtonCode(k));
                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                ItemsListView.Items.Add(i);
            }

            // Gated only by the type's billing-archive flag. The entry is built exactly as in the
            // other archive blocks.
            if (k == BillingArchiveButton && ((OBJEKTDATA)(ItemsListView.Tag)).Typ.DejVlastnostiTypu().VelicinaProFakturacniArchiv)
            {
                i = new ListEntry();
                i.BitControl = ((VELICINADATA)ItemsListView.Tag).BitControl & PrecteniBinarnihoAnalogu(Strings.Get(228642280), Binarni, GetButtonCode(k));
                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                ItemsListView.Items.Add(i);
            }

            // UserLevel qualifies even when its type does not report a binary instant value. Any
            // other type needs that flag set.
            if (k == InstantBinaryButton && ((((OBJEKTDATA)ItemsListView.Tag).Typ.DejVlastnostiTypu().MajiBinarniOkamzitouHodnotu == true) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.UserLevel)))
            {
                i = new ListEntry();
                i.BitControl = ((VELICINADATA)ItemsListView.Tag).BitControl & PrecteniBinarnihoAnalogu(Strings.Get(228642280), Binarni, GetButtonCode(k));
                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                ItemsListView.Items.Add(i);
            }

            // Analog outputs, virtual or not, need bit 64 set here, which is the opposite of the
            // data-archive test. The three StatistikaCitac types are also excluded when the low
            // three bits of TypStatistiky equal 4. For example, TypStatistiky 12 gives 12 & 7 = 4
            // and is skipped, while 13 gives 5 and passes. That cast to CITACSTATDATA is reached
            // only for those three types.
            if (k == DailyArchiveButton && ((OBJEKTDATA)(ItemsListView.Tag)).Typ.DejVlastnostiTypu().VelicinaProDenniArchiv && ((((OBJEKTDATA)(ItemsListView.Tag)).Typ != Enums.TYP.AnalogOutput) || ((((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogOutput) && ((((VELICINADATA)ItemsListView.Tag).BitControl & 64) != 0))) &&
                ((((OBJEKTDATA)(ItemsListView.Tag)).Typ != Enums.TYP.AnalogOutputVirtual) || ((((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogOutputVirtual) && ((((VELICINADATA)ItemsListView.Tag).BitControl & 64) != 0))) &&
                ((((OBJEKTDATA)(ItemsListView.Tag)).Typ != Enums.TYP.StatistikaCitac && ((OBJEKTDATA)(ItemsListView.Tag)).Typ != Enums.TYP.StatistikaCitacVystup && ((OBJEKTDATA)(ItemsListView.Tag)).Typ != Enums.TYP.StatistikaCitacProgram) || ((((CITACSTATDATA)ItemsListView.Tag).TypStatistiky & 7) != 4)))
            {
                i = new ListEntry();
                i.BitControl = ((VELICINADATA)ItemsListView.Tag).BitControl & PrecteniBinarnihoAnalogu(Strings.Get(228642280), Binarni, GetButtonCode(k));
                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                ItemsListView.Items.Add(i);
            }

            // Same shape as the daily rule, but analog outputs need bit 32 set instead of 64.
            // There is no statistics-type exclusion here.
            if (k == MonthlyArchiveButton && ((OBJEKTDATA)(ItemsListView.Tag)).Typ.DejVlastnostiTypu().VelicinaProMesicniArchiv && ((((OBJEKTDATA)(ItemsListView.Tag)).Typ != Enums.TYP.AnalogOutput) || ((((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogOutput) && ((((VELICINADATA)ItemsListView.Tag).BitControl & 32) != 0))) &&
                ((((OBJEKTDATA)(ItemsListView.Tag)).Typ != Enums.TYP.AnalogOutputVirtual) || ((((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogOutputVirtual) && ((((VELICINADATA)ItemsListView.Tag).BitControl & 32) != 0))))
            {
                i = new ListEntry();
                i.BitControl = ((VELICINADATA)ItemsListView.Tag).BitControl & PrecteniBinarnihoAnalogu(Strings.Get(228642280), Binarni, GetButtonCode(k));
                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                ItemsListView.Items.Add(i);
            }

            if (k == InstantValueButton && (((OBJEKTDATA)ItemsListView.Tag).Typ.DejVlastnostiTypu().MajiOkamzitouHodnotu))
            {
                i = new ListEntry();
                // Only bit 128 of BitControl is kept, so this entry's BitControl is either 0 or
                // 128. PrecteniBinarnihoAnalogu is not used for this button.
                i.BitControl = ((VELICINADATA)ItemsListView.Tag).BitControl & 128;
                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                // The entry is fully built before this test, but it is only added when
                // BuildBindingState reports binding enabled. Otherwise nothing is appended for
                // this button.
                if (BuildBindingState(ItemsListView.Tag).IsBindingEnabled)
                {
                    ItemsListView.Items.Add(i);
                }

            }

            // Binary-valued types, Monitor, and communicating-device types qualify, except
            // TCP_Connections. BitControl keeps only bit 2 of AkcePriZmene, read through the class
            // that matches the type.
            if (k == DeviceStateButton && ((((OBJEKTDATA)ItemsListView.Tag).Typ.DejVlastnostiTypu().MajiBinarniOkamzitouHodnotu == true) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.Monitor) || (((OBJEKTDATA)ItemsListView.Tag).Typ.DejVlastnostiTypu().KomunikujiciZarizeni)) && (((OBJEKTDATA)ItemsListView.Tag).Typ != Enums.TYP.TCP_Connections))
            {
                i = new ListEntry();

                // The type selects the cast. EDIS is read as SETPOINTDATA, the listed binary and
                // device types as VELICINABINDATA, and Monitor as DIAGNOSTIKADATA. A qualifying
                // type outside all three checks leaves BitControl as ListEntry initializes it.
                if (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.EDIS)
                {
                    i.BitControl = ((SETPOINTDATA)ItemsListView.Tag).AkcePriZmene & 2;
                }

                if ((((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniProgram) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniVystup) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniVstup) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.TCP_Connections) ||
                    (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.Device) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniVirtualni) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniSystem))
                {
                    i.BitControl = ((VELICINABINDATA)ItemsListView.Tag).AkcePriZmene & 2;
                }

                if (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.Monitor)
                {
                    i.BitControl = ((DIAGNOSTIKADATA)ItemsListView.Tag).AkcePriZmene & 2;
                }
                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                ItemsListView.Items.Add(i);
            }

            // Mirrors the device-state block, but excludes Device instead of TCP_Connections, and
            // keeps bit 4 of AkcePriZmene instead of bit 2.
            if (k == DeviceInputButton && ((((OBJEKTDATA)ItemsListView.Tag).Typ.DejVlastnostiTypu().MajiBinarniOkamzitouHodnotu == true) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.Monitor) || (((OBJEKTDATA)ItemsListView.Tag).Typ.DejVlastnostiTypu().KomunikujiciZarizeni)) && (((OBJEKTDATA)ItemsListView.Tag).Typ != Enums.TYP.Device))
            {
                i = new ListEntry();

                if (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.EDIS)
                {
                    i.BitControl = ((SETPOINTDATA)ItemsListView.Tag).AkcePriZmene & 4;
                }

                if ((((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniProgram) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniVystup) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniVstup) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.TCP_Connections) ||
                    (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.Device) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniVirtualni) || (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.BinarniSystem))
                {
                    i.BitControl = ((VELICINABINDATA)ItemsListView.Tag).AkcePriZmene & 4;
                }

                if (((OBJEKTDATA)ItemsListView.Tag).Typ == Enums.TYP.Monitor)
                {
                    i.BitControl = ((DIAGNOSTIKADATA)ItemsListView.Tag).AkcePriZmene & 4;
                }
                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                ItemsListView.Items.Add(i);
            }

            // Only AnalogInput, ImpulsovyVystup and BinarniVstup qualify. Bit 32 is read from
            // TypKanalu for AnalogInput, and from BitControl for the other two.
            if (k == AnalogButton && ((((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogInput) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.ImpulsovyVystup) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.BinarniVstup)))
            {
                i = new ListEntry();

                if (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogInput)
                {
                    i.BitControl = ((ANALOGDATA)ItemsListView.Tag).TypKanalu & 32;
                }

                if (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.ImpulsovyVystup)
                {
                    i.BitControl = ((VELICINADATA)(IMPVYSTUPDATA)ItemsListView.Tag).BitControl & 32;
                }

                if (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.BinarniVstup)
                {
                    i.BitControl = ((VELICINADATA)(BINARDATA)ItemsListView.Tag).BitControl & 32;
                }

                // The read bit is inverted into a 0 or 1 flag. For example, a raw value of 32
                // becomes 0, and a raw value of 0 becomes 1.
                if (i.BitControl == 0)
                {
                    i.BitControl = 1;
                }
                else
                {
                    i.BitControl = 0;
                }

                i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                i.IDDatabazi = IDDatabazi;
                i.Tag = ItemsListView.Tag;
                ItemsListView.Items.Add(i);
            }

            // Qualifies a fixed list of program, counter, meter, monitor-level and analog-output
            // types. Every other type adds nothing for this button.
            if (k == OtherValuesButton && ((((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogProgram) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.PocitadlaInput) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.ImpulsovyVstup) ||
                (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.LevelMonitorVelicin) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.LevelMonitorStatistik) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.LevelMonitorDiagnostik) ||
                (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.Teplomer) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.Prutokomer) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.Plynomer) ||
                (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.Vodomer) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.Kalorimetr) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.Tlakomer) ||
                (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogOutput) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.AnalogOutputVirtual) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.Hladinomer) ||
                (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.Vlhkomer) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.Elektromer) || (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.ElektromerScalar) ||
                (((OBJEKTDATA)(ItemsListView.Tag)).Typ == Enums.TYP.ElektromerLogical)))
            {
                // Objects whose parent tree node holds a SystemovaSkupina get no entry. This check
                // walks OwnerTreeNodeStructure.Parent, so the object must sit under a parent node.
                if (((OBJEKTDATA)ItemsListView.Tag).OwnerTreeNodeStructure.Parent.Tag.Typ != Enums.TYP.SystemovaSkupina)
                {
                    i = new ListEntry();
                    // BitControl here is a plain 1 or 0 taken from ObjectTypeChecks.IsValueShown,
                    // not a mask of the object's stored bits.
                    if (ObjectTypeChecks.IsValueShown(ItemsListView.Tag))
                    {
                        i.BitControl = 1;
                    }
                    else
                    {
                        i.BitControl = 0;
                    }
                    i.ImageData = ZjisteniImage(GetImagePrefix(GetTypeName(((OBJEKTDATA)ItemsListView.Tag).Typ)) + Strings.Get(228634653));
                    i.Mark = ((OBJEKTCISLODATA)ItemsListView.Tag).DejOznaceni(MODDEJCELOUZNACKUPROMENNYCH.PLNE_ZOBRAZOVANI, false, false);
                    i.Name = ((OBJEKTCISLODATA)ItemsListView.Tag).Nazev;
                    i.IDDatabazi = IDDatabazi;
                    i.Tag = ItemsListView.Tag;
                    ItemsListView.Items.Add(i);
                }
            }
        }
    }
}
