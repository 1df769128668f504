// Stand-in for the device-communication library Telves.Comms: PARAM.MyClassComboItem.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class MyClassComboItem
        {
            public MyClassComboItem()
            {
            }

            public MyClassComboItem(string image, string displayMember, int valueMember)
            {
                Image = image;
                DisplayMember = displayMember;
                ValueMember = valueMember;
            }

            public string Image { get; set; }
            public string DisplayMember { get; set; }
            public int ValueMember { get; set; }
            // ResourcesApp's combo columns name their display and value paths by hidden strings (ResourceLookup 1752806948 and
            // 1752806960, RulesWindow.BuildRulesTable, ModbusMapDialog), whose stand-in tokens are these two names.
            public string S1752806948 => Text;
            public int S1752806960 => ValueMember;
            // S1752806948 shows Text, as the calculator's twin of the rules window does: the rules window's action items (and the
            // combos below) carry only the key of their text. ResourcesApp's call map, SMS-CTR profile and row editor combos name the
            // same two "Name"/"Value", Constants.HEJPle/VEJPle and the hidden strings ResourceStrings -103270953/-103271109 (so do
            // the calculator's call map, value picker and Modbus map), whose stand-in tokens are the names below.
            public string Name => Text;
            public int Value => ValueMember;
            public string HEJPle => Text;
            public int VEJPle => ValueMember;
            public string S_103270953 => Text;
            public int S_103271109 => ValueMember;
            /// <summary>The text the item shows (the calculator's schedule combos show it by this name): its display text, or where it has none the text of the key given first, as the callers give the action names and the Constants.TxtPole* keys there.</summary>
            public string Text => DisplayMember ?? Telves.Comms.Core.ResourceString.GetString(Image);
            // GridApplication's combos name the same two under other names: the tariff window's day, month, tariff, period and
            // month-day combos "display"/"key" (its items carry a display text), the Modbus map window's type and access columns the
            // hidden strings StringTable -434638494/-434638570, whose tokens are the two names below, and the Modbus value editor's
            // value and item combos "Nazev"/"Index" (the access and editor items carry only the key of their text, so these show Text).
            public string display => DisplayMember;
            public int key => ValueMember;
            public string S_434638494 => Text;
            public int S_434638570 => ValueMember;
            public string Nazev => Text;
            public int Index => ValueMember;
            // The calculator's SMS-CTR window (SmsCtrProfilesWindow) names its combo columns' display and value paths so.
            public string TxtFrekvence => Text;
            public int IntFrekvence => ValueMember;

            public override string ToString()
            {
                return DisplayMember;
            }
        }
    }
}
