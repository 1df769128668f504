// Stand-in for the device-communication library Telves.Comms: the enum TYPOKNA (the kinds of time windows). Values are the names the program uses; numbers avoid those the program casts from literals, but for the service window (2) and the call window (4), which the modem adds look up by those numbers (ResourcesApp DetailPage iwt, CalculatorApp ParameterEditorWindow.DisplayOrder.cs:285-286, GridApplication ParameterWindow.ModemItems.cs:80-81) and the calculator ScheduleWindow titles by them; the names other readers find them under (ParamEditor's window page SERVIS, the calculator wizard SERVIS and VOLANI_RUCNI, ResourcesApp's wizard OknoServis and OknoVolani) are aliases of them.

namespace Telves.Comms.Core
{
    public static partial class Enums
    {
        public enum TYPOKNA
        {
            HDO = 8,
            C_C = 9,
            H_H = 11,
            O_H = 13,
            SERVIS = SERVISNI,
            TERMOSTAT = 16,
            U_U = 17,
            ALERT = 18,
            C_H = 19,
            C_U = 20,
            FM = 21,
            HOUROFDAY = 22,
            H_C = 23,
            H_U = 24,
            IO = 25,
            IdZarizeni = 26,
            MAGNETIC_RELAY = 27,
            MUZE_BYT_NA_SVETLICE = 28,
            ODPOJENI_THREE_PHASE_GRIDU = 29,
            O_C = 30,
            O_D = 31,
            O_U = 32,
            Obycejny = 33,
            OknoServis = SERVISNI,
            OknoVolani = VOLACI,
            PU = 36,
            PULSNISPINAC = 37,
            RC = 38,
            RIDICI = 39,
            SDATAZAPIS = 40,
            SDATAZISK = 41,
            SERVISNI = 2,
            SIRENA = 43,
            SPINAC = 44,
            ST = 45,
            STANDARD_RELAY = 46,
            Servisni = SERVISNI,
            TL = 47,
            UNIMET1_WITH3PQ = 48,
            U_C = 49,
            U_H = 50,
            VOLACI = 4,
            VOLANI_RUCNI = VOLACI,
            Volaci = VOLACI,
            WIB = 53,
            WINDOWCALL = VOLACI,
            WINDOWSERVICE = SERVISNI,
            noSET = 56,
        }
    }
}
