using Telves.Comms.Core.DataFabric;
using Xunit;
using static Telves.Comms.Core.Enums;

public class ParamEditorAppTests
{
    // Job: the modules read from the device (the shell's ParameterTable): each sorted into its
    // category by id, their names joined for the done message, and the editor's question whether
    // a module is fitted.
    [Fact]
    public void ModuleList_SortsModulesJoinsNamesAndFindsModuleIds()
    {
        PARAM.MODULYINFO info = new PARAM.MODULYINFO();
        foreach ((string name, ushort id) in new (string, ushort)[] { (" A ", 0x9001), (null, 0xF004), ("B", 0x1234) })
        {
            PARAM.T_moduleInfo module = new PARAM.T_moduleInfo();
            module.modul.moduleName = name;
            module.modul.moduleID = id;
            info.Moduly.Add(module);
        }

        ModuleList modules = new ModuleList(info);

        Assert.Equal(new[] { TYP.PZ, TYP.UZ, TYP.NEZADANO }, System.Array.ConvertAll(modules.Entries, e => e.Kind));
        string separator = TextLookup.jj(-103268015);
        Assert.Equal("A" + separator + "B" + separator, modules.JoinNames());
        Assert.True(modules.ContainsModuleId((ModuleList.ModuleId)0xF004));
        Assert.False(modules.ContainsModuleId((ModuleList.ModuleId)0x8C04));
    }
}
