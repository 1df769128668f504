// Stand-in for the device-communication library Telves.Comms: PARAM.VLASTNOSTITYPU, the properties of one object type (PARAM.DejVlastnostiTypu, OBJEKTDATA.Attrib).

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public class VLASTNOSTITYPU
        {
            public Telves.Comms.Core.Enums.TYP Typ { get; set; }
            public bool JePodsystem { get; set; }
            public bool KomunikujiciZarizeni { get; set; }
            /// <summary>Whether the type's objects have a binary instant value: those of a binary quantity class (VELICINABINDATA: the binary inputs and outputs 31 and 51, BINARDATA, the time window 48, OKNODATA) and the setpoint (70, SETPOINTDATA), whose alarm and call ticks CommonCore reads (dejBoolAlarm, dejBoolVolat) in the alarm and call lists, which take, besides the diagnostics and the communicating devices, only such objects (umiArchivovat); they make the binary archive list.</summary>
            public bool MajiBinarniOkamzitouHodnotu => JeTrida(typeof(VELICINABINDATA)) || JeTrida(typeof(SETPOINTDATA));
            /// <summary>Whether the type's objects have an instant value: the quantities (VelicinaProDatovyArchiv), the setpoint (70) too, as the setpoint panels look up its output equations only when it has one (CalculatorApp ParameterEditorWindow.CounterLoaders.cs:90, ResourcesApp's twin, GridApplication ParameterWindow.ModemDataLoader.cs:225) and GridApplication's data-logger item list offers it among the instant values (ValueEditorWindow.xaml.cs:610-612).</summary>
            public bool MajiOkamzitouHodnotu => JeTrida(typeof(VELICINADATA));
            /// <summary>Whether the type's objects go into the data, daily, monthly, billing and extreme archives: they are quantities (VELICINADATA, which hold those archive bits) by a class of the type's own (TridaTypu: the channels, the setpoint, the equation, the time window, the diagnostics...); a type with none (the computations object VYPOCTY, which the stand-in makes a ZARIZENIDATA, a system's type, the types CommonCore and the Modbus map editors cast to a counter class such as Temperature_Ambient) has none, so that each object CommonCore lists (naplnDS) is the quantity it casts it to.</summary>
            public bool VelicinaProDatovyArchiv => JeTrida(typeof(VELICINADATA));
            public bool VelicinaProDenniArchiv => VelicinaProDatovyArchiv;
            public bool VelicinaProExtremniArchiv => VelicinaProDatovyArchiv;
            public bool VelicinaProFakturacniArchiv => VelicinaProDatovyArchiv;
            public bool VelicinaProMesicniArchiv => VelicinaProDatovyArchiv;
            public bool VelicinyBezHodnoty { get; set; }
            public VLASTNOSTITYPU TxtPoleTyp => this;
            public int PoradiVZobrazeni { get; set; }
            public bool HardwarePristroje { get; set; }
            /// <summary>Whether the type's objects have an instant or archive value: they are quantities (VELICINADATA, which hold the value and the archive bits), as the stand-in makes the type's objects (CreateClassData); an object made with no type (NONE) has none. The map editors' OK takes only such tree objects and then reads them as VELICINADATA.</summary>
            public bool MajiArchivniNeboOkamzitouHodnotu => Typ != Telves.Comms.Core.Enums.TYP.NONE && (Trida == null || JeTrida(typeof(VELICINADATA)));
            private Type trida;
            private bool tridaZjistena;
            // the type's own class (TridaTypu), null where CreateClassData makes a plain quantity
            private Type Trida
            {
                get { if (!tridaZjistena) { trida = TridaTypu(Typ); tridaZjistena = true; } return trida; }
            }
            // the type's own class is the given class or derives from it
            private bool JeTrida(Type zakladni) => Trida != null && zakladni.IsAssignableFrom(Trida);
            public bool MetrologickyPristroj { get; set; }
            public bool SkutecnaZarizeni { get; set; }
            public bool Systemy { get; set; }
            public bool JePristroj { get; set; }
        }
    }
}
