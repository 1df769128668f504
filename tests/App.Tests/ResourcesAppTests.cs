using System.Data;
using Xunit;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

public class ResourcesAppTests
{
    // Job: the archive window's CSV report (battery consumption) finds the archive table's column
    // of the device's battery-capacity input by the input's name.
    [Fact]
    public void ArchiveImporter_FindsTheBatteryInputColumn()
    {
        TreeStructure tree = new TreeStructure();
        HWMELCOR2DATA device = new HWMELCOR2DATA { Typ = TYP.HWMELCOR2 };
        ((OBJEKTDATA)device).AttribZarizeni.KapacitaBaterie = 2;
        tree.ZarizeniHW = device;
        TreeNodeStructure deviceNode = tree.Nodes.Add(device);
        deviceNode.Nodes.Add(new ANALOGDATA { Vstup = 1, Nazev = "Tlak" });
        deviceNode.Nodes.Add(new ANALOGDATA { Vstup = 2, Nazev = "Baterie" });
        DataTable table = new DataTable();
        table.Columns.Add("Cas");
        table.Columns.Add("Tlak [bar]");
        table.Columns.Add("Baterie [%]");

        // The report's window is never touched by the column search, and a window type cannot
        // load without WPF, so the importer is made without its constructor.
        App.Resources.ArchiveImporter importer = (App.Resources.ArchiveImporter)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(App.Resources.ArchiveImporter));

        Assert.Equal(2, importer.GetColumnCount(new ArchiveStructure { treeStructure = tree }, table));
    }

    // Job: a connection row whose line kind is the setup window's TCP item is built as TCP both
    // by the main window's driver builder (ConstContent) and by the station server's, which
    // compares the same column with the hidden value.
    [Fact]
    public void TcpMarker_IsTheValueTheStationServerComparesWith()
    {
        Assert.Equal(ResourceLookup.jl(1752796938), App.Resources.ConstContent.SLTKPLOCHA());
    }

    // Job 15: the call map editor's rows (MARModemMapaVOLANISW: columns of no set type, a loaded
    // row's byte and enums, a new row's contact 0) and the SMS-CTR profile rows (ProfileEditorWindow:
    // uint columns), read as their OK reads them.
    [Fact]
    public void CallMapAndProfileRows_UnderTheEditorsColumns_AreReadOnSave()
    {
        DataTable calls = new DataTable();
        foreach (string name in new[] { "TypPrvku", "Bit_Kanal", "Bit_Modem", "KomunikacniKontakt" })
            calls.Columns.Add(name, typeof(object));
        Compass._Mapy.TemplateHlavniMapy call = new Compass._Mapy.TemplateHlavniMapy(calls.Rows.Add((byte)32, (KOMUNIKACNIKANAL)2, (KANALMODEM)1, 0));
        Assert.Equal(32u, call.IdGroup);
        Assert.Equal(2, call.Channel);
        Assert.Equal(1, call.Modem);
        Assert.Equal("0", call.Contact);

        DataTable profiles = new DataTable();
        foreach (string name in new[] { Telves.Comms.Core.Constants.COLRODE, Telves.Comms.Core.Constants.COLTYPE, Telves.Comms.Core.Constants.COLOBJID, Telves.Comms.Core.Constants.COLFRQ, Telves.Comms.Core.Constants.COLATT })
            profiles.Columns.Add(name, typeof(uint));
        Compass._Mapy.TemplateSMS_CTR profile = new Compass._Mapy.TemplateSMS_CTR(profiles.Rows.Add(5u, 7u, 300u));
        Assert.Equal(5, profile.Profile);
        Assert.Equal(7, profile.Type_SMS_CTR);
        Assert.Equal(300, profile.Object);
        Assert.Equal(0, profile.Attribute);
    }
}
