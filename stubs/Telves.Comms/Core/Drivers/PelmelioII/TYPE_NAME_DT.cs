// Stand-in for the device-communication library Telves.Comms: the enum TYPE_NAME_DT (the names of the data-file sections of the PelmelioII protocol). Values are the names the program uses; numbers avoid those the program casts from literals.

namespace Telves.Comms.Core.Drivers
{
    public partial class PelmelioII
    {
        public enum TYPE_NAME_DT
        {
            jPowerLab = 4,
            idStaniceVyrobnit = 5,
            ZAHLAVI_AGS = 6,
            idStaniceText = 7,
            vyrobniCisloText = 8,
        }
    }
}
