// Stand-in for the device-communication library Telves.Comms: PasswordsFabric, a data holder of the device data files.

using System.Collections.Generic;

namespace Telves.Comms.Core.DataFabric
{
    public class PasswordsFabric
    {
        /// <summary>The device's 50 password slots, slot i with ID 801 + i (the level), each empty, for the callers to fill by slot.</summary>
        public PasswordsFabric()
        {
            for (int i = 0; i < 50; i++) Password.Add(new Password_ID(string.Empty, 801 + i));
            Length = Password.Count;
        }

        /// <summary>The passwords in slot order (slot i has ID i + 1).</summary>
        public PasswordsFabric(string[] passwords)
        {
            if (passwords != null) for (int i = 0; i < passwords.Length; i++) Password.Add(new Password_ID(passwords[i], i + 1));
            Length = Password.Count;
        }

        /// <summary>The password of a slot.</summary>
        public string this[int index]
        {
            get { return Password[index].Password; }
            set { Password[index].Password = value; }
        }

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
        /// <summary>The passwords in slot order.</summary>
        public string[] Heslo
        {
            get
            {
                string[] hesla = new string[Password.Count];
                for (int i = 0; i < hesla.Length; i++) hesla[i] = Password[i].Password;
                return hesla;
            }
        }
        public bool isOK_CRC { get { return IsOK_CRC; } set { IsOK_CRC = value; } }
        public string HesloCteni { get { return Password_read == null ? null : Password_read.Password; } }
        public string HesloZapis { get { return Password_write == null ? null : Password_write.Password; } }
    }
}
