/*
 * PopulateItems takes the toggle control that was switched and the selected item, and adds detail
 * rows for that item to DetailList. Each branch checks `toggle` against one toggle control by
 * reference, then checks the item's type code and the properties returned by DejVlastnostiTypu. If
 * both checks pass, the branch builds a NodeTag holding the item's image, mark, name, database id
 * and the item itself, plus a BitControl value masked or derived for that category. The item is
 * read back through DetailList.Tag throughout, so the Tag has to be set first, and the item must
 * allow each cast a passing branch makes.
 */
using System;
using System.Text;
using System.Data;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using System.Data.SQLite;
namespace DeviceConfig
{
public sealed partial class ParameterEditorWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
        /// <summary>
        /// `item` is cast to OBJEKTDATA and, depending on the branch taken, to VELICINADATA or a
        /// more specific data class, so an item of another class throws InvalidCastException at the
        /// first cast that runs.
        /// </summary>
        internal void PopulateItems(Object toggle,Object item) {
// Every later read takes the item from here, so the list's Tag also keeps pointing at the item
// after the call returns.
DetailList.Tag = item ;
// Only the data-archive branch fills this first instance; every other branch creates its own
// NodeTag so that no two added rows share an object.
NodeTag data = new NodeTag();
// Stays null for types whose properties report VelicinyBezHodnoty, and that null is then copied
// into IDVDatabazi of every row added.
Int32? databaseId = null ;
bool isBinary = DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).MajiBinarniOkamzitouHodnotu ? true : false ;
// The cast to VELICINADATA happens only for types that are not VelicinyBezHodnoty.
if (!(DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ)).VelicinyBezHodnoty) {  databaseId = (int)((VELICINADATA)DetailList.Tag).IDVDatabazi ; } ;
// For type codes 72 and 73, the row is added only when bits 32 and 64 of BitControl are both
// clear. For example, BitControl 0x20 gives 0x20 & 96 = 32, which is not 0, so no row is added.
if (toggle==DataArchiveToggle && DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).VelicinaProDatovyArchiv && ((int)((OBJEKTDATA)DetailList.Tag).Typ != 72 || ((int)((OBJEKTDATA)DetailList.Tag).Typ == 72 && (((VELICINADATA)DetailList.Tag).BitControl & 96) == 0)) && ((int)((OBJEKTDATA)DetailList.Tag).Typ != 73 || ((int)((OBJEKTDATA)DetailList.Tag).Typ == 73 && (((VELICINADATA)DetailList.Tag).BitControl & 96) == 0))) {data.BitControl = ((VELICINADATA)DetailList.Tag).BitControl & GetControlMask(Localizer.GetString(857962400), isBinary, GetButtonIndex(toggle)) ;

// The image name is built from the type code plus a localized suffix. The mark is computed against
// DeviceTree.Nodes[0], so the tree must have at least one root node.
data.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data.Name = DejNazev(DetailList.Tag) ;data.IDVDatabazi = databaseId ;data.Tag = DetailList.Tag ;DetailList.Items.Add(data);
}
if (toggle==DetailToggle6 && DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).VelicinaProExtremniArchiv) { data = new NodeTag();
// Keeps only the BitControl bits that GetControlMask selects for this toggle's button index and
// the binary flag computed above.
data.BitControl = ((VELICINADATA)DetailList.Tag).BitControl & GetControlMask(Localizer.GetString(857962400), isBinary, GetButtonIndex(toggle)) ;

data.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data.Name = DejNazev(DetailList.Tag) ;data.IDVDatabazi = databaseId ;data.Tag = DetailList.Tag ;DetailList.Items.Add(data);
}
if (toggle==BillingArchiveToggle && DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).VelicinaProFakturacniArchiv) { data = new NodeTag();
data.BitControl = ((VELICINADATA)DetailList.Tag).BitControl & GetControlMask(Localizer.GetString(857962400), isBinary, GetButtonIndex(toggle)) ;

data.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data.Name = DejNazev(DetailList.Tag) ;data.IDVDatabazi = databaseId ;data.Tag = DetailList.Tag ;DetailList.Items.Add(data);
}
// Type code 64 qualifies here even when its properties do not report a binary instantaneous value.
if (toggle==BinaryInstantToggle && (DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).MajiBinarniOkamzitouHodnotu || (int)((OBJEKTDATA)DetailList.Tag).Typ==64)) { data = new NodeTag();
data.BitControl = ((VELICINADATA)DetailList.Tag).BitControl & GetControlMask(Localizer.GetString(857962400), isBinary, GetButtonIndex(toggle)) ;

data.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data.Name = DejNazev(DetailList.Tag) ;data.IDVDatabazi = databaseId ;data.Tag = DetailList.Tag ;DetailList.Items.Add(data);
}
// Types 72 and 73 need bit 64 set here, the opposite of the data-archive test. Types 81, 86 and 82
// are cast to CITACSTATDATA and are excluded when the low three bits of TypStatistiky equal 4; for
// example, 12 & 7 = 4 excludes the row. For any other type, the || short-circuits and no
// CITACSTATDATA cast is made.
if (toggle==DailyArchiveToggle && (DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).VelicinaProDenniArchiv) && ((int)((OBJEKTDATA)DetailList.Tag).Typ != 72 || ((int)((OBJEKTDATA)DetailList.Tag).Typ == 72 && (((VELICINADATA)DetailList.Tag).BitControl & 64) != 0)) && ((int)((OBJEKTDATA)DetailList.Tag).Typ != 73 || ((int)((OBJEKTDATA)DetailList.Tag).Typ == 73 && (((VELICINADATA)DetailList.Tag).BitControl & 64) != 0)) && ((int)((OBJEKTDATA)DetailList.Tag).Typ != 81 && (int)((OBJEKTDATA)DetailList.Tag).Typ != 86 && (int)((OBJEKTDATA)DetailList.Tag).Typ != 82 || (((CITACSTATDATA)DetailList.Tag).TypStatistiky & 7) != 4)) { data = new NodeTag();
data.BitControl = ((VELICINADATA)DetailList.Tag).BitControl & GetControlMask(Localizer.GetString(857962400), isBinary, GetButtonIndex(toggle)) ;

data.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data.Name = DejNazev(DetailList.Tag) ;data.IDVDatabazi = databaseId ;data.Tag = DetailList.Tag ;DetailList.Items.Add(data);
}
// Types 72 and 73 qualify only when bit 32 of BitControl is set. For example, BitControl 96
// passes, while BitControl 64 does not.
if (toggle==DetailToggle3 && DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).VelicinaProMesicniArchiv && ((int)((OBJEKTDATA)DetailList.Tag).Typ != 72 || ((int)((OBJEKTDATA)DetailList.Tag).Typ == 72 && (((VELICINADATA)DetailList.Tag).BitControl & 32) != 0)) && ((int)((OBJEKTDATA)DetailList.Tag).Typ != 73 || ((int)((OBJEKTDATA)DetailList.Tag).Typ == 73 && (((VELICINADATA)DetailList.Tag).BitControl & 32) != 0))) { data = new NodeTag();
data.BitControl = ((VELICINADATA)DetailList.Tag).BitControl & GetControlMask(Localizer.GetString(857962400), isBinary, GetButtonIndex(toggle)) ;

data.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data.Name = DejNazev(DetailList.Tag) ;data.IDVDatabazi = databaseId ;data.Tag = DetailList.Tag ;DetailList.Items.Add(data);
}
if (toggle==DetailToggle7 && DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).MajiOkamzitouHodnotu) { NodeTag data2 = new NodeTag();
// Only bit 128 is kept, so the value is either 0 or 128.
data2.BitControl = ((VELICINADATA)DetailList.Tag).BitControl&128 ;

// This row is filled in full, but it is added only when GetWriteO reports oWrite for the item.
data2.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data2.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data2.Name = DejNazev(DetailList.Tag) ;data2.IDVDatabazi = databaseId ;data2.Tag = DetailList.Tag ;if (GetWriteO(DetailList.Tag).oWrite) { DetailList.Items.Add(data2); }
}
// Type code 59 and types whose properties report KomunikujiciZarizeni also qualify here, while
// type 62 is always left out of this branch.
if (toggle==ActionFlagToggle && (DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).MajiBinarniOkamzitouHodnotu || (int)((OBJEKTDATA)DetailList.Tag).Typ==59 || DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).KomunikujiciZarizeni) && (int)((OBJEKTDATA)DetailList.Tag).Typ!=62) {data = new NodeTag();
// BitControl is read from AkcePriZmene through a class chosen by type code, keeping bit 2. A
// qualifying type not listed in these three lines keeps the NodeTag's initial BitControl.
if ((int)((OBJEKTDATA)DetailList.Tag).Typ==70) {data.BitControl = ((SETPOINTDATA)DetailList.Tag).AkcePriZmene&2 ;};
if ((int)((OBJEKTDATA)DetailList.Tag).Typ==31 || (int)((OBJEKTDATA)DetailList.Tag).Typ==55 || (int)((OBJEKTDATA)DetailList.Tag).Typ==51 || (int)((OBJEKTDATA)DetailList.Tag).Typ==62 || (int)((OBJEKTDATA)DetailList.Tag).Typ==66 || (int)((OBJEKTDATA)DetailList.Tag).Typ==61 || (int)((OBJEKTDATA)DetailList.Tag).Typ==48 ){data.BitControl = ((VELICINABINDATA)DetailList.Tag).AkcePriZmene&2;};
if ((int)((OBJEKTDATA)DetailList.Tag).Typ==59){data.BitControl = ((DIAGNOSTIKADATA)DetailList.Tag).AkcePriZmene&2;};
data.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data.Name = DejNazev(DetailList.Tag) ;data.IDVDatabazi = databaseId ;data.Tag = DetailList.Tag ;DetailList.Items.Add(data);
}
// Uses the same type test as the action-flag branch, except that type 66 is left out instead of
// type 62.
if (toggle==ControlDeviceToggle && (DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).MajiBinarniOkamzitouHodnotu || (int)((OBJEKTDATA)DetailList.Tag).Typ==59 || DejVlastnostiTypu(((OBJEKTDATA)DetailList.Tag).Typ).KomunikujiciZarizeni) && (int)((OBJEKTDATA)DetailList.Tag).Typ!=66) {data = new NodeTag();
// Same lookup as the action-flag branch, but keeps bit 4 of AkcePriZmene.
if ((int)((OBJEKTDATA)DetailList.Tag).Typ==70) {data.BitControl = ((SETPOINTDATA)DetailList.Tag).AkcePriZmene&4;};
if ((int)((OBJEKTDATA)DetailList.Tag).Typ==31 || (int)((OBJEKTDATA)DetailList.Tag).Typ==55 || (int)((OBJEKTDATA)DetailList.Tag).Typ==51 || (int)((OBJEKTDATA)DetailList.Tag).Typ==62 || (int)((OBJEKTDATA)DetailList.Tag).Typ==66 || (int)((OBJEKTDATA)DetailList.Tag).Typ==61 || (int)((OBJEKTDATA)DetailList.Tag).Typ==48 ){data.BitControl = ((VELICINABINDATA)DetailList.Tag).AkcePriZmene&4;};
if ((int)((OBJEKTDATA)DetailList.Tag).Typ==59){data.BitControl = ((DIAGNOSTIKADATA)DetailList.Tag).AkcePriZmene&4;};
data.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data.Name = DejNazev(DetailList.Tag) ;data.IDVDatabazi = databaseId ;data.Tag = DetailList.Tag ;DetailList.Items.Add(data);
}
// Only type codes 50, 52 and 51 qualify, and each one reads bit 32 from a different class and
// field.
if (toggle==AnalogValueToggle && ( (int)((OBJEKTDATA)DetailList.Tag).Typ==50 || (int)((OBJEKTDATA)DetailList.Tag).Typ==52 || (int)((OBJEKTDATA)DetailList.Tag).Typ==51)) { NodeTag data3 = new NodeTag();
// For type 50, the bit comes from TypKanalu rather than from BitControl.
if ((int)((OBJEKTDATA)DetailList.Tag).Typ==50) {data3.BitControl = ((ANALOGDATA)DetailList.Tag).TypKanalu&32;};
if ((int)((OBJEKTDATA)DetailList.Tag).Typ==52) {data3.BitControl = ((IMPVYSTUPDATA)DetailList.Tag).BitControl&32;};
if ((int)((OBJEKTDATA)DetailList.Tag).Typ==51) {data3.BitControl = ((BINARDATA)DetailList.Tag).BitControl&32;};
// The bit is inverted into a 0/1 value: 0 becomes 1 and 32 becomes 0. So the row shows 1 exactly
// when bit 32 is clear.
data3.BitControl = (data3.BitControl==0 ? 1: 0);data3.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data3.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data3.Name = DejNazev(DetailList.Tag) ;data3.IDVDatabazi = databaseId ;data3.Tag = DetailList.Tag ;DetailList.Items.Add(data3);
}
// Beyond the listed type codes, a row is added only when the Tag of the item's parent tree node is
// an OBJEKTDATA whose type code is not 98. This requires OwnerTreeNodeStructure and its Parent to
// be present.
if (toggle==DetailToggle11 && ((int)((OBJEKTDATA)DetailList.Tag).Typ==30 || (int)((OBJEKTDATA)DetailList.Tag).Typ==36 || (int)((OBJEKTDATA)DetailList.Tag).Typ==47 || (int)((OBJEKTDATA)DetailList.Tag).Typ==74 || (int)((OBJEKTDATA)DetailList.Tag).Typ==75 || (int)((OBJEKTDATA)DetailList.Tag).Typ==32 || (int)((OBJEKTDATA)DetailList.Tag).Typ==53 || (int)((OBJEKTDATA)DetailList.Tag).Typ==49 || (int)((OBJEKTDATA)DetailList.Tag).Typ==45 || (int)((OBJEKTDATA)DetailList.Tag).Typ==54 || (int)((OBJEKTDATA)DetailList.Tag).Typ==33 || (int)((OBJEKTDATA)DetailList.Tag).Typ==46 || (int)((OBJEKTDATA)DetailList.Tag).Typ==72 || (int)((OBJEKTDATA)DetailList.Tag).Typ==73 || (int)((OBJEKTDATA)DetailList.Tag).Typ==68 || (int)((OBJEKTDATA)DetailList.Tag).Typ==79 || (int)((OBJEKTDATA)DetailList.Tag).Typ==69 || (int)((OBJEKTDATA)DetailList.Tag).Typ==77 || (int)((OBJEKTDATA)DetailList.Tag).Typ==78)) {if ((int)(((OBJEKTDATA)((OBJEKTDATA)DetailList.Tag).OwnerTreeNodeStructure.Parent.Tag).Typ)!=98) { data = new NodeTag();
// The value comes from the item's marked state in TagFlags, not from its BitControl, as 1 or 0.
data.BitControl = TagFlags.IsMarked(DetailList.Tag) ? 1 : 0  ;

data.ImageData = DejObrazekZTypu(GetImageName(GetTypeCode(((OBJEKTDATA)DetailList.Tag).Typ)) + Localizer.GetString(857947915));data.Mark = DejCelouZnackuPromennych(DetailList.Tag,MODDEJCELOUZNACKUPROMENNYCH.DEJRYCLEJSISPISKPRO_ABCTEXT,DeviceTree.Nodes[0],false) ;data.Name = DejNazev(DetailList.Tag) ;data.IDVDatabazi = databaseId ;data.Tag = DetailList.Tag ;DetailList.Items.Add(data);
}
}
}
}
}
