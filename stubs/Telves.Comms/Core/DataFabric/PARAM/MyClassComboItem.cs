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
            // 1752806960, RulesWindow.BuildRulesTable, ModbusMapDialog), whose stand-in tokens are these two names: the
            // item's shown text (Text, as the Modbus map's access items give only their TxtPoleModbusRW key) and its value.
            public string S1752806948 => Text;
            public int S1752806960 => ValueMember;
            // ResourcesApp's map row editor (RowEditorDialog, the Modbus map's Insert) and CalculatorApp's Modbus map window name
            // them by the hidden strings ResourceStrings -103270953 and -103271109, whose stand-in tokens are these two names.
            public string S_103270953 => Text;
            public int S_103271109 => ValueMember;
            /// <summary>The text the item shows (the calculator's schedule combos show it by this name): its display text, or where it has none the text of the key given first, as the callers give the action names and the Constants.TxtPole* keys there.</summary>
            public string Text => DisplayMember ?? Telves.Comms.Core.ResourceString.GetString(Image);

            public override string ToString()
            {
                return DisplayMember;
            }
        }
    }
}
