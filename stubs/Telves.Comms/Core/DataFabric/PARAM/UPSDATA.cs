// Stand-in for the device-communication library Telves.Comms: PARAM.UPSDATA, an object of the device tree.

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class UPSDATA : OBJEKTCISLODATA
        {
            /// <summary>Adds a new object of the type with the number under this object's node (or, where another object of the type holds that number, the first free one, JeVolnyVstup(typ, -1), as the editors add each setpoint and equation with 0); a quantity (VELICINADATA) takes it as its input (Vstup) too, as the editors add a channel on the input picked (CalculatorApp ParameterEditorWindow.7.xaml.cs:32) and find a modem's quantities by it (ParameterEditorWindow.17.cs:415-425).</summary>
            public OBJEKTDATA Add(Telves.Comms.Core.Enums.TYP typ, byte cislo)
            {
                OBJEKTDATA o = CreateClassData(typ, OwnerTreeStructure, this);
                if (o is OBJEKTCISLODATA c) c.Cislo = OwnerTreeStructure?.FindObjectTypCislo(o.Typ, cislo) == null ? cislo : (byte)PARAM.JeVolnyVstup(OwnerTreeNodeStructure, o.Typ, -1);
                if (o is VELICINADATA v) v.Vstup = cislo;
                OwnerTreeNodeStructure?.Nodes.Add(o);
                return o;
            }
        }
    }
}
