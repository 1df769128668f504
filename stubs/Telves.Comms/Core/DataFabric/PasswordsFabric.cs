// Stand-in for the device-communication library Telves.Comms: PasswordsFabric, a data holder of the device data files.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public class PasswordsFabric
    {
        public bool IsOK_CRC { get; set; }
        public int Length { get; set; }
        public List<Telves.Comms.Core.DataFabric.Password_ID> Password { get; set; } = new List<Telves.Comms.Core.DataFabric.Password_ID>();
        public string PasswordMain { get; set; }
        /// <summary>The passwords as text lines.</summary>
        public string[] SerializeArray()
        {
            List<string> list = new List<string>();
            if (Password != null) foreach (Password_ID p in Password) list.Add(p.ID + "=" + p.Password);
            return list.ToArray();
        }
        public Password_ID Password_read { get; set; }
        public Password_ID Password_write { get; set; }
    }
}
