// Stand-in for the device-communication library Telves.Comms: the plain device held in memory that answers the commands the drivers send.
// The command and sub-command decide what a command does (the tables below, read off the four programs' own calls: the write and the read
// one window makes of one kind of data). A write stores what it is given as the data of its kind (a password write each level it carries, into the set held); a read answers with what the device holds
// of its kind (a copy: what a caller changes in it reaches the device only by a write), in the type its callers cast to, or with a NACK when it holds nothing of it; an identification read answers with the device's
// own identity (its serial number and constants, its clock, its tree or, before one is written, its blank tree: its system object with its hardware object under it). Any other command is refused with a NACK; a read is never answered with its
// own arguments.

using System;
using System.Collections.Generic;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace Telves.Comms.Core.Communication
{
    public class MemoryDevice
    {
        public enum Kind { Identity, Tree, Clock, Passwords, Keys, Production }

        // The serial number the stand-in device reports.
        public const uint SerialNumber = 1;

        // Writes: the command (with the sub-command where only one of its sub-commands writes) and the kind it stores.
        private static readonly Dictionary<string, Kind> writes = new Dictionary<string, Kind>
        {
            { Key(COMMAND.WRITE_OBJEKT), Kind.Tree }, { Key(COMMAND.Write_DataTableActual), Kind.Tree }, { Key(COMMAND.MODIFY_TREE), Kind.Tree },
            { Key(COMMAND.write_CC), Kind.Tree }, { Key((COMMAND)8), Kind.Tree },
            { Key(COMMAND.eSetDatetimeCommand), Kind.Clock }, { Key(COMMAND.ELGASII_COMMAND_TIMESTAMP_SET), Kind.Clock }, { Key(COMMAND.EL_SET_TIMESTAMP6C), Kind.Clock },
            { Key(COMMAND.Write_DevicesTime), Kind.Clock },
            { Key(COMMAND.STANDARD_DATETIME), Kind.Clock },
            { Key((COMMAND)14), Kind.Passwords }, { Key(COMMAND.WRITE_PASSWORDS), Kind.Passwords }, { Key(COMMAND.SD_CARD_WRITE_PASSWORDS), Kind.Passwords },
            { Key(COMMAND.WR_ALL_USER_PASSWDS), Kind.Passwords }, { Key(COMMAND.ELGAS_C_MAGIC), Kind.Passwords },
            { Key((COMMAND)43), Kind.Keys }, { Key(COMMAND.WRITE_CRYPTKEYS), Kind.Keys }, { Key(COMMAND.WRITE_KEYS), Kind.Keys }, { Key(COMMAND.WR_KEYS), Kind.Keys },
            { Key(COMMAND.SD_CARD_WRITE_CRYPT_KEYS), Kind.Keys },
            { Key((COMMAND)57), Kind.Production }, { Key(COMMAND.id_Write_Production_info), Kind.Production }, { Key(COMMAND.Write_VyrobniInformace), Kind.Production },
            { Key(COMMAND._WRITE_VIN), Kind.Production }, { Key(COMMAND._WRITE_COLLECTOR), Kind.Production },
        };

        // Reads: the command (with the sub-command where it matters) and the kind it answers with.
        private static readonly Dictionary<string, Kind> reads = new Dictionary<string, Kind>
        {
            // The identification and device-information reads of the connect paths: the timestamp read (command 9), the constants reads.
            { Key(COMMAND.IDENTIFICATION), Kind.Identity }, { Key(COMMAND.READ_IDENTIFICATION), Kind.Identity }, { Key(COMMAND.IDENTIFIKUJ_cti), Kind.Identity },
            { Key(COMMAND.ELGAS_IDEN_DT), Kind.Identity }, { Key(COMMAND.TESTCONNECTION), Kind.Identity }, { Key(COMMAND.PRODUCTINFO), Kind.Identity },
            { Key((COMMAND)9), Kind.Identity }, { Key(COMMAND.x09), Kind.Identity }, { Key(COMMAND.x02), Kind.Identity }, { Key((COMMAND)3), Kind.Identity },
            { Key(COMMAND.ReadTimestamp6C), Kind.Identity }, { Key(COMMAND.id_Read_Timestamp), Kind.Identity }, { Key(COMMAND.EL_READ_TIMESTAMP6C), Kind.Identity },
            { Key(COMMAND.ELGASII_COMMAND_TIMESTAMP_GET), Kind.Identity }, { Key(COMMAND.eReadTimestampCommand), Kind.Identity },
            { Key(COMMAND.READ_CONST), Kind.Identity }, { Key(COMMAND.READ_CONST_PARA), Kind.Identity }, { Key(COMMAND.READ_CONST_PARAMS), Kind.Identity },
            { Key(COMMAND.ReadConstants), Kind.Identity }, { Key(COMMAND.READ_SYSTEM_DATA), Kind.Identity }, { Key(COMMAND.READ_SYSTEMDATAKONST), Kind.Identity },
            { Key(COMMAND.id_Read_Hardware_Config), Kind.Identity }, { Key(COMMAND.READ_ID_RECORD), Kind.Identity }, { Key(COMMAND.RD_PARAM_1), Kind.Identity },
            { Key(COMMAND.BLUETOOTH_READ_GPRS_MODUL, SUB_COMMAND.GPRS_MODUL_COOM_SET), Kind.Identity },
            { Key(COMMAND.RD, SUB_COMMAND.Params), Kind.Identity }, { Key(COMMAND.Max, SUB_COMMAND.Do_not_use_3), Kind.Identity },
            { Key(COMMAND.READ_DATA, SUB_COMMAND.READ_DATA__FCD), Kind.Identity }, { Key(COMMAND.ReadDT_Status), Kind.Identity },
            { "EquipmentProgramInfo/", Kind.Identity }, { "EquipmentWrapperProgramWrapperInfo/", Kind.Identity }, { "EquipmentProgramVersionProgramEquipmentInfo/", Kind.Identity },
            // The parameter tree (commands 2 and 5 of the main windows and their wizards, and the parameter editors' reads).
            { Key((COMMAND)2), Kind.Tree }, { Key((COMMAND)5), Kind.Tree }, { Key(COMMAND.READ, SUB_COMMAND.zero), Kind.Tree },
            { Key(COMMAND.id_Drv_Elgas2_REQUEST_CONSTPAR), Kind.Tree }, { Key(COMMAND.RD_DATABLOK), Kind.Tree }, { Key(COMMAND.ReadParam), Kind.Tree }, { Key(COMMAND.id_User_Read_Whole_Data), Kind.Tree },
            { Key(COMMAND.ReadTreeStruktura), Kind.Tree }, { Key(COMMAND.READ_OBJEKT), Kind.Tree }, { Key(COMMAND.Read_DataTableActual), Kind.Tree },
            { Key(COMMAND.ELSETUP), Kind.Tree },
            { Key((COMMAND)42), Kind.Passwords }, { Key(COMMAND.id_Read_Passwords), Kind.Passwords },
            { Key((COMMAND)56), Kind.Production }, { Key((COMMAND)59), Kind.Production }, { Key(COMMAND.id_Read_Production_info), Kind.Production },
            { Key(COMMAND.id_Read_PCB_Production_info), Kind.Production },
        };

        // A device has its password levels from the start: the 50 empty slots (801-850) that the password windows read and fill.
        private readonly Dictionary<Kind, object> held = new Dictionary<Kind, object> { { Kind.Passwords, new PasswordsFabric() } };

        // How far the device's clock is set from the computer's (it runs on from the time written to it).
        private TimeSpan clockOffset;

        // Raw bytes the device was loaded with (a file channel loads the file it is given).
        public byte[] Content { get; set; }

        public structReadData Answer(object command, object subCommand, object parameters)
        {
            structReadData result = new structReadData();
            Kind kind;
            lock (held)
            {
                if (Find(writes, command, subCommand, out kind))
                {
                    object value = Written(kind, parameters);
                    if (value == null)
                        result.error = new NackException(Enums.TYPEERRORCOMMUNICATION.NACK, string.Format("Command {0}/{1} carries no {2} data", command, subCommand, kind));
                    else if (kind == Kind.Clock)
                        clockOffset = ((DATETIMEFabric)value).GetDateTime() - DateTime.Now;
                    else if (kind == Kind.Passwords)
                        StorePasswords((PasswordsFabric)value);
                    else if (kind == Kind.Production)
                        // The device keeps a copy, as it does of a tree: what the writer changes after its write reaches it only by another write.
                        held[kind] = Kopie(value);
                    else
                        held[kind] = value;
                }
                else if (!Find(reads, command, subCommand, out kind))
                    result.error = new NackException(Enums.TYPEERRORCOMMUNICATION.NACK, string.Format("Command {0}/{1} is not known to the device", command, subCommand));
                else if (kind == Kind.Identity)
                {
                    result.constParam = Constants();
                    result.dataObject = command is string ? new Driver.EquipmentInfo { SerialNumber = SerialNumber.ToString(), ProgramNumber = string.Empty } : Timestamp();
                    // The device's tree comes with its identity; a device that holds none gives its blank tree (Blank).
                    object tree;
                    TreeStructure identity = held.TryGetValue(Kind.Tree, out tree) ? new TreeStructure(tree) : Blank(result.constParam);
                    result.souborDT = new ContentDT { treeStructure = identity, constParam = result.constParam };
                }
                else if (!held.ContainsKey(kind))
                    result.error = new NackException(Enums.TYPEERRORCOMMUNICATION.NACK, string.Format("The device holds no {0} data", kind));
                else if (kind == Kind.Tree)
                {
                    // The device keeps its own copy: the caller gets a tree of its own.
                    result.constParam = Constants();
                    result.souborDT = new ContentDT { treeStructure = new TreeStructure(held[kind]), constParam = result.constParam };
                    result.dataObject = result.souborDT.treeStructure;
                }
                else
                    // A copy, as a tree read answers one.
                    result.dataObject = Kopie(held[kind]);
            }
            return result;
        }

        // The data of its kind that a write carries: the object of that type among its arguments (a password or key list as the fabric it fills).
        private static object Written(Kind kind, object parameters)
        {
            foreach (object item in parameters as object[] ?? new[] { parameters })
            {
                if (kind == Kind.Tree && item is TreeStructure)
                    return new TreeStructure(item);
                if (kind == Kind.Clock && item is DATETIMEFabric)
                    return item;
                if (kind == Kind.Clock && item is DateTime)
                    return new DATETIMEFabric((DateTime)item);
                if (kind == Kind.Passwords && item is PasswordsFabric)
                    return item;
                if (kind == Kind.Passwords && item is string[])
                    return new PasswordsFabric((string[])item);
                if (kind == Kind.Keys && item is CryptKeysFabric)
                    return item;
                if (kind == Kind.Keys && item is byte[][])
                    return new CryptKeysFabric((byte[][])item);
                if (kind == Kind.Keys && item is byte[] && ((byte[])item).Length > 0 && ((byte[])item).Length % 17 == 0)
                    return KeyRecords((byte[])item);
                if (kind == Kind.Production && item is VyrobniInformaceFabric)
                    return item;
                if (kind == Kind.Production && item is VyrobniInformaceFabric[] && ((VyrobniInformaceFabric[])item).Length > 0)
                    return ((VyrobniInformaceFabric[])item)[0];
            }
            return null;
        }

        // A copy of the data: the object in the stand-in's plain format, read back into a new one of its type.
        private static object Kopie(object data)
        {
            object kopie = Activator.CreateInstance(data.GetType());
            PlainSerializer.Deserialize(kopie, PlainSerializer.Serialize(data));
            return kopie;
        }

        // A password write stores each level it carries (a Password_ID) in place of the one of its ID in the set the device holds, or adds it; the other levels stay.
        private void StorePasswords(PasswordsFabric written)
        {
            object value;
            PasswordsFabric passwords = held.TryGetValue(Kind.Passwords, out value) ? (PasswordsFabric)value : new PasswordsFabric(null);
            foreach (Password_ID password in written.Password)
            {
                int i = passwords.Password.FindIndex(p => p.ID == password.ID);
                if (i < 0)
                    passwords.Password.Add(new Password_ID(password.Password, password.ID));
                else
                    passwords.Password[i] = new Password_ID(password.Password, password.ID);
            }
            passwords.Length = passwords.Password.Count;
            held[Kind.Passwords] = passwords;
        }

        // A key list sent as 17-byte records (the slot number, then the 16 key bytes), as ResourcesApp's key upload sends it.
        private static CryptKeysFabric KeyRecords(byte[] records)
        {
            CryptKeysFabric keys = new CryptKeysFabric();
            for (int i = 0; i < records.Length; i += 17)
                keys[records[i]] = Convert.ToHexString(records, i + 1, 16);
            return keys;
        }

        // The device's own constants: its serial number, and the group passwords it supports.
        private SYSTEMDATAKONST Constants()
        {
            return new SYSTEMDATAKONST { VyrobniCisloPristroje = SerialNumber, VyrobniCisloPristrojeText = SerialNumber.ToString(), Umi_HeslaSkupin = true, Umi_ELCOR3 = true };
        }

        // The tree of a device that holds none written, in its plainest form: its system object (of the device's type, no station name) as the
        // top node, with the device's hardware object (ZarizeniHW) under it, as the programs' editors find them (Nodes[0], its devices below).
        private static TreeStructure Blank(SYSTEMDATAKONST konstanty)
        {
            TreeStructure tree = new TreeStructure { ConstParam = konstanty };
            tree.CreateSystemData(konstanty.Typ, 0);
            // An ELCOR3 device (as its constants say): the kind every program's editor takes without the factory key.
            tree.SystemData.Umi_ELCOR3 = true;
            tree.Add(Enums.TYP.HWMELCOR2, 0, tree.Nodes[0]);
            return tree;
        }

        // The answer to the timestamp read: the device's clock and its identity; no loader runs.
        private ReadData.ElgasIIReadTimestamp6CResponse Timestamp()
        {
            DateTime now = DateTime.Now + clockOffset;
            return new ReadData.ElgasIIReadTimestamp6CResponse
            {
                Time = new DATETIMEFabric(now),
                InformaceZabezpeceniPristroj = new INFORMACE_ZABEZPECENY_PRISTROJ { VyrobniCisloPristroje = SerialNumber, TimeStamp = now },
                jeLoader = false
            };
        }

        private static bool Find(Dictionary<string, Kind> table, object command, object subCommand, out Kind kind)
        {
            return table.TryGetValue(Key(command, subCommand), out kind) || table.TryGetValue(Key(command, null), out kind);
        }

        private static string Key(object command, object subCommand = null)
        {
            return (command is Enum ? Convert.ToInt32(command).ToString() : command) + "/" + (subCommand is Enum ? Convert.ToInt32(subCommand).ToString() : subCommand);
        }
    }
}
