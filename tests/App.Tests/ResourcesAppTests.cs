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
}
