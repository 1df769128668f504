// Stand-in for the device-communication library Telves.Comms: ContentDT, a data holder of the device data files.

namespace Telves.Comms.Core.DataFabric
{
    public class ContentDT
    {
        public Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT typeNameDT { get; set; }
        public Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST constParam { get; set; }
        public Telves.Comms.Core.DataFabric.PARAM.ActualStructure CreateActualStructureFromContentDT(bool p1) { return default; }
        public System.IO.MemoryStream Get(Telves.Comms.Core.Drivers.PelmelioII.PacketGroup p1) { return default; }
        public bool IsArchiv(Telves.Comms.Core.Enums.ARCHIVETYPE p1) { return default; }
        public bool IsGroup(Telves.Comms.Core.Drivers.ElgasII.PacketGroup p1) { return default; }
        public Telves.Comms.Core.Enums.TYPEERRORCOMMUNICATION MD5Check() { return default; }
        public void MD5_DtFile() { }
        public void Parse(Telves.Comms.Core.Drivers.ElgasII.PacketGroup p1) { }
        public void Save() { }
        public void SaveToFile(object p1, string p2) { }
        public string destinationDT { get; set; }
        public string fullNameDT { get; set; }
        public string iniFile { get; set; }
        public Telves.Comms.Core.DataFabric.CryptKeysFabric keys { get; set; }
        public string nameDT { get; set; }
        public Telves.Comms.Core.DataFabric.PasswordsFabric passwords { get; set; }
        public Telves.Comms.Core.DataFabric.SCADA scada { get; set; }
        public System.IO.MemoryStream streamDtFile { get; set; }
        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure treeStructure { get; set; }
        public void zapisBlok(Telves.Comms.Core.Drivers.ElgasII.PacketGroup p1, object p2, int p3) { }
        public void zmazBlok(Telves.Comms.Core.Drivers.ElgasII.PacketGroup p1) { }
        public Password_ID password { get; set; }
    }
}
