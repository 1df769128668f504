/*
 * Turns an object type number into an icon code, and an icon code into its name string.
 * DejTypIcony uses the type as an index into the TypIcony table and falls back to
 * OBRAZEK_UNIVERSAL when the lookup throws. DejStringIkony then switches over the CISLA.OBRAZEK
 * constants and returns a fixed name, or the sNenalezeno resource string for any code it does not
 * list. Every code stored in TypIcony as initialized, and the fallback code, has its own case, so
 * chaining the two for any type byte never reaches the default. The table is the only shared state
 * and is read on every lookup.
 */
using System;

namespace CommonCore
{
    /// <summary>
    /// Holds only static members; the lookups keep no per-instance state.
    /// </summary>
    public class Ikony
    {
        #region vlastnosti

        /// <summary>
        /// Maps one icon code to its name through a switch with one case per listed CISLA.OBRAZEK
        /// constant. C# rejects duplicate case labels, and each label must convert to the Byte
        /// parameter, so every constant used here has a distinct value from 0 to 255 and each code
        /// yields exactly one name. Example: DejStringIkony(CISLA.OBRAZEK_TLAK) returns "Tlak".
        /// </summary>
        static public String DejStringIkony(Byte ikona)
        {
            switch (ikona)
            {
                // The returned strings are fixed literals rather than text built from the constant
                // names, so anything matching on them must use the exact spelling and case, such
                // as "dresserMC2" or "uELCOR" with their lower-case first letters.
                case CISLA.OBRAZEK_SIPKA: return "Sipka";
                case CISLA.OBRAZEK_VYKR: return "Vykr";
                case CISLA.OBRAZEK_PRIDAT_OBJEKT_PARAMETRIZACE: return "PridatObjektParametrizace";
                case CISLA.OBRAZEK_ELCOR2: return "Elcor2";
                case CISLA.OBRAZEK_CPU: return "CPU";
                case CISLA.OBRAZEK_TLAK: return "Tlak";
                case CISLA.OBRAZEK_TEPL: return "Tepl";
                case CISLA.OBRAZEK_DATCOM: return "DATCOM";
                case CISLA.OBRAZEK_ELCOR: return "Elcor";
                case CISLA.OBRAZEK_ANALOG: return "Analog";
                case CISLA.OBRAZEK_BIN_STAV: return "BinStav";
                case CISLA.OBRAZEK_IMP_VF: return "ImpVF";
                case CISLA.OBRAZEK_IMP_VF_P: return "ImpVFPr";
                case CISLA.OBRAZEK_PRUTOK: return "Prutok";
                case CISLA.OBRAZEK_PRUTOK_P: return "PrutokPr";
                case CISLA.OBRAZEK_KOEF_P: return "KoefPr";
                case CISLA.OBRAZEK_IMP_NF: return "ImpNF";
                case CISLA.OBRAZEK_IMP_NF_P: return "ImpNFPr";
                case CISLA.OBRAZEK_PIC: return "PIC";
                case CISLA.OBRAZEK_STATISTIKA: return "Statistika";
                case CISLA.OBRAZEK_DATCOM_2: return "Datcom2";
                case CISLA.OBRAZEK_DATCOM_RTU: return "DatcomRTU";
                // The trailing underscore is part of the returned name; dropping it changes the
                // string every caller receives for this code.
                case CISLA.OBRAZEK_CUT: return "Cut_";
                case CISLA.OBRAZEK_PRIDAT_VELICINU: return "PridatVelicinu";
                case CISLA.OBRAZEK_PRIDAT_OBJEKT: return "PridatObject";
                case CISLA.OBRAZEK_PRIDAT_POC_VELICINU: return "PridatPocitanouVelicinu";
                case CISLA.OBRAZEK_BINAR_VYPOCET: return "BinarVypocet";
                // The name here does not follow the constant name: OBRAZEK_DALKOVY_OVLADAC yields
                // "Setpoint". In the same way OBRAZEK_KONTROLA_ALARMU yields "Alarm", so renaming
                // a constant never changes the output, and changing a literal does.
                case CISLA.OBRAZEK_DALKOVY_OVLADAC: return "Setpoint";
                case CISLA.OBRAZEK_ROVNICE: return "Rovnice";
                case CISLA.OBRAZEK_CHYBA: return "Chyba";
                case CISLA.OBRAZEK_KONTROLA_ALARMU: return "Alarm";
                case CISLA.OBRAZEK_KONTROLA_VSTUPU: return "KontrolaVstupu";
                case CISLA.OBRAZEK_KOD_VSTUPU: return "KodVstupu";
                case CISLA.OBRAZEK_CTECKA: return "Ctecka";
                case CISLA.OBRAZEK_TIMERY: return "Timer";
                case CISLA.OBRAZEK_UELCOR: return "uELCOR";
                case CISLA.OBRAZEK_PRIDAT_VYSTUPNI_VELICINU: return "PridatVystupniVelicinu";
                case CISLA.OBRAZEK_PRIDAT_INTERNI_VELICINU: return "PridatInterniVelicinu";
                case CISLA.OBRAZEK_DIAGNOSTIKA: return "Diagnostika";
                case CISLA.OBRAZEK_PRIDAT_ANALOGOVOU_STATISTIKU: return "AnalogStat";
                case CISLA.OBRAZEK_PRIDAT_CITAC_STATISTIKU: return "CitacStat";
                case CISLA.OBRAZEK_PRIDAT_STATISTIKU: return "PridatStatistickouVelicinu";
                case CISLA.OBRAZEK_VYPOCTY: return "Vypocty";
                case CISLA.OBRAZEK_MODBUS_MAPA: return "ModbusMapa";
                case CISLA.OBRAZEK_BATERIE_NAP: return "BaterieNapeti";
                case CISLA.OBRAZEK_BATERIE_KAP: return "BaterieKapacita";
                case CISLA.OBRAZEK_DIGIT_VYSTUP: return "DigitVystup";
                case CISLA.OBRAZEK_GAS_CADA: return "GAS_CADA";
                case CISLA.OBRAZEK_PROCOR: return "PROCOR";
                case CISLA.OBRAZEK_RYCHLY_ARCHIV: return "RychlyArchiv";
                case CISLA.OBRAZEK_VOLANI: return "Volani";
                case CISLA.OBRAZEK_ANALOG_STAT: return "AnalogTimeStat";
                case CISLA.OBRAZEK_DATCOM_AMR: return "DatcomAMR";
                case CISLA.OBRAZEK_DATCOM_K4: return "DatcomK4";
                case CISLA.OBRAZEK_OKNO: return "Okno";
                case CISLA.OBRAZEK_PRISTROJ_MODBUS: return "PristrojModbus";
                case CISLA.OBRAZEK_SPINAC: return "Spinac";
                case CISLA.OBRAZEK_MELCOR2: return "MElcor2";
                case CISLA.OBRAZEK_EC600: return "EC600";
                case CISLA.OBRAZEK_EC605: return "EC605";
                case CISLA.OBRAZEK_TEST_STATUSU: return "TestStatusu";
                case CISLA.OBRAZEK_DRESSERMC2: return "dresserMC2";
                case CISLA.OBRAZEK_PTZ_BOX_FCD: return "PTZ_BOX_FCD";
                case CISLA.OBRAZEK_GSM_SIGNAL: return "GSMSignal";
                case CISLA.OBRAZEK_QUICK_BTN_MAPA: return "QuickButtonMapa";
                case CISLA.OBRAZEK_FTP_KLIENT: return "FTPklient";
                case CISLA.OBRAZEK_NANO_ELCOR_PELMELIO: return "nanoElcorPELMELIO";
                case CISLA.OBRAZEK_NANO_ELCOR_ELSTER: return "nanoElcorELSTER";
                case CISLA.OBRAZEK_HTTP_KLIENT: return "HTTPklient";
                case CISLA.OBRAZEK_SMSCTR: return "SMSCTR";
                case CISLA.OBRAZEK_SYNCHR_CASU: return "SynchrCasu";
                case CISLA.OBRAZEK_DAESUNG: return "Daesung";
                case CISLA.OBRAZEK_ELCOR3: return "Elcor3";
                case CISLA.OBRAZEK_ELCOR3PLUS: return "Elcor3Plus";
                // OBRAZEK_UNIVERSAL is also what DejTypIcony returns on failure, so a failed type
                // lookup still resolves here to "systemUniversal" rather than falling through to
                // the default.
                case CISLA.OBRAZEK_UNIVERSAL: return "systemUniversal";
                // Any code that is not listed returns the sNenalezeno resource string instead of
                // throwing. A new OBRAZEK constant therefore needs its own case here, or it
                // silently gets this fallback.
                default: return CommonCore.Properties.Resources.sNenalezeno;
            }
        }

        /// <summary>
        /// Finds the icon code for an object type by using the type number directly as an index
        /// into TypIcony. The table covers types 0 to 159, but a Byte can reach 255, so types 160
        /// to 255 index past the end. Example: DejTypIcony(26) returns OBRAZEK_TLAK, and
        /// DejTypIcony(200) returns OBRAZEK_UNIVERSAL.
        /// </summary>
        static public Byte DejTypIcony(Byte Typ)
        {
            // Out-of-range types are handled by this try/catch rather than by a bounds check: the
            // IndexOutOfRangeException thrown by the array access is caught below.
            try
            {
                // Typ is a Byte, so a negative index is impossible and only the upper end of the
                // table can fail.
                return TypIcony[Typ];
            }
            catch (Exception)
            {
                // Every exception from the lookup ends here, not only an out-of-range one. The
                // caller always gets a valid icon code it can pass to DejStringIkony and never
                // sees the error.
                return CISLA.OBRAZEK_UNIVERSAL;
            }
        }

        /// <summary>
        /// Indexed by object type number: position n holds the icon code for type n, with 160
        /// entries from 0 to 159. Many types share one icon; for example, OBRAZEK_CPU appears at 2,
        /// 4, 6 and later positions, and OBRAZEK_SIPKA fills 20 to 25. Inserting or removing an
        /// entry shifts every later type onto the wrong icon, so new types are appended at the end,
        /// with the trailing position comments kept in step. The field is public, static and not
        /// readonly, so any code can replace entries or the whole array, and that changes
        /// DejTypIcony for all callers.
        /// </summary>
        static public Byte[] TypIcony = {
                CISLA.OBRAZEK_SIPKA,                //0
                CISLA.OBRAZEK_DATCOM_RTU,           //1
                CISLA.OBRAZEK_CPU,                  //2
                CISLA.OBRAZEK_ELCOR2,               //3
                CISLA.OBRAZEK_CPU,                  //4

                CISLA.OBRAZEK_DATCOM_2,             //5
                CISLA.OBRAZEK_CPU,                  //6
                CISLA.OBRAZEK_DATCOM,               //7
                CISLA.OBRAZEK_ELCOR,                //8
                CISLA.OBRAZEK_ELCOR2,               //9

                CISLA.OBRAZEK_DATCOM_2,             //10
                CISLA.OBRAZEK_DATCOM_RTU,           //11
                CISLA.OBRAZEK_DATCOM_RTU,           //12
                CISLA.OBRAZEK_CPU,                  //13
                CISLA.OBRAZEK_DATCOM_RTU,           //14

                CISLA.OBRAZEK_DATCOM_AMR,           //15
                CISLA.OBRAZEK_CPU,                  //16
                CISLA.OBRAZEK_DATCOM_AMR,           //17
                CISLA.OBRAZEK_UELCOR,               //18
                CISLA.OBRAZEK_PRIDAT_OBJEKT_PARAMETRIZACE,//19

                CISLA.OBRAZEK_SIPKA,                //20
                CISLA.OBRAZEK_SIPKA,                //21
                CISLA.OBRAZEK_SIPKA,                //22
                CISLA.OBRAZEK_SIPKA,                //23
                CISLA.OBRAZEK_SIPKA,                //24

                CISLA.OBRAZEK_SIPKA,                //25
                CISLA.OBRAZEK_TLAK,                 //26
                CISLA.OBRAZEK_DATCOM_RTU,           //27
                CISLA.OBRAZEK_STATISTIKA,           //28
                CISLA.OBRAZEK_VYPOCTY,              //29

                CISLA.OBRAZEK_ANALOG,               //30
                CISLA.OBRAZEK_BIN_STAV,             //31
                CISLA.OBRAZEK_IMP_VF,               //32
                CISLA.OBRAZEK_IMP_VF_P,             //33
                CISLA.OBRAZEK_PRUTOK,               //34

                CISLA.OBRAZEK_PRUTOK_P,             //35
                CISLA.OBRAZEK_KOEF_P,               //36
                CISLA.OBRAZEK_TLAK,                 //37
                CISLA.OBRAZEK_TEPL,                 //38
                CISLA.OBRAZEK_DATCOM_RTU,           //39

                CISLA.OBRAZEK_DATCOM_RTU,           //40
                CISLA.OBRAZEK_DATCOM_RTU,           //41
                CISLA.OBRAZEK_DATCOM_RTU,           //42
                CISLA.OBRAZEK_CTECKA,               //43
                CISLA.OBRAZEK_DATCOM,               //44

                CISLA.OBRAZEK_IMP_NF,               //45
                CISLA.OBRAZEK_IMP_NF_P,             //46
                CISLA.OBRAZEK_KOEF_P,               //47
                CISLA.OBRAZEK_OKNO,                 //48
                CISLA.OBRAZEK_IMP_VF,               //49

                CISLA.OBRAZEK_ANALOG,               //50
                CISLA.OBRAZEK_BIN_STAV,             //51
                CISLA.OBRAZEK_IMP_VF,               //52
                CISLA.OBRAZEK_IMP_VF,               //53
                CISLA.OBRAZEK_IMP_NF,               //54

                CISLA.OBRAZEK_BIN_STAV,             //55
                CISLA.OBRAZEK_ANALOG,               //56
                CISLA.OBRAZEK_IMP_VF,               //57
                CISLA.OBRAZEK_ANALOG,               //58
                CISLA.OBRAZEK_TEST_STATUSU,         //59

                CISLA.OBRAZEK_ROVNICE,              //60
                CISLA.OBRAZEK_CHYBA,                //61
                CISLA.OBRAZEK_KONTROLA_ALARMU,      //62
                CISLA.OBRAZEK_KONTROLA_VSTUPU,      //63
                CISLA.OBRAZEK_KOD_VSTUPU,           //64

                CISLA.OBRAZEK_TIMERY,               //65
                CISLA.OBRAZEK_VOLANI,               //66
                CISLA.OBRAZEK_OKNO,                 //67
                CISLA.OBRAZEK_IMP_VF,               //68
                CISLA.OBRAZEK_IMP_VF_P,             //69

                CISLA.OBRAZEK_DALKOVY_OVLADAC,      //70
                CISLA.OBRAZEK_RYCHLY_ARCHIV,        //71
                CISLA.OBRAZEK_IMP_VF,               //72
                CISLA.OBRAZEK_IMP_VF_P,             //73
                CISLA.OBRAZEK_KOEF_P,               //74

                CISLA.OBRAZEK_KOEF_P,               //75
                CISLA.OBRAZEK_KOEF_P,               //76
                CISLA.OBRAZEK_IMP_VF_P,             //77
                CISLA.OBRAZEK_IMP_NF_P,             //78
                CISLA.OBRAZEK_IMP_VF,               //79

                CISLA.OBRAZEK_PRIDAT_ANALOGOVOU_STATISTIKU, //80
                CISLA.OBRAZEK_PRIDAT_CITAC_STATISTIKU,      //81
                CISLA.OBRAZEK_PRIDAT_CITAC_STATISTIKU,      //82
                CISLA.OBRAZEK_PRIDAT_ANALOGOVOU_STATISTIKU, //83
                CISLA.OBRAZEK_ANALOG_STAT,          //84

                CISLA.OBRAZEK_ANALOG_STAT,          //85
                CISLA.OBRAZEK_PRIDAT_CITAC_STATISTIKU,      //86
                CISLA.OBRAZEK_PRUTOK,               //87
                CISLA.OBRAZEK_FTP_KLIENT,           //88
                CISLA.OBRAZEK_VOLANI,               //89

                CISLA.OBRAZEK_MODBUS_MAPA,          //90
                CISLA.OBRAZEK_PRISTROJ_MODBUS,      //91
                CISLA.OBRAZEK_DRESSERMC2,           //92
                CISLA.OBRAZEK_PIC,                  //93
                CISLA.OBRAZEK_DRESSERMC2,           //94

                CISLA.OBRAZEK_QUICK_BTN_MAPA,       //95
                CISLA.OBRAZEK_PIC,                  //96
                CISLA.OBRAZEK_PIC,                  //97
                CISLA.OBRAZEK_PIC,                  //98
                CISLA.OBRAZEK_PIC,                  //99

                CISLA.OBRAZEK_DATCOM_K4,            //100
                CISLA.OBRAZEK_CPU,                  //101
                CISLA.OBRAZEK_DATCOM_K4,            //102
                CISLA.OBRAZEK_ELCOR2,               //103
                CISLA.OBRAZEK_CPU,                  //104

                CISLA.OBRAZEK_ELCOR2,               //105
                CISLA.OBRAZEK_SIPKA,                //106
                CISLA.OBRAZEK_PIC,                  //107
                CISLA.OBRAZEK_DATCOM_AMR,           //108
                CISLA.OBRAZEK_CPU,                  //109

                CISLA.OBRAZEK_DATCOM_AMR,           //110
                CISLA.OBRAZEK_SIPKA,                //111
                CISLA.OBRAZEK_DATCOM_AMR,           //112
                CISLA.OBRAZEK_CPU,                  //113
                CISLA.OBRAZEK_DATCOM_AMR,           //114

                CISLA.OBRAZEK_SIPKA,                //115
                CISLA.OBRAZEK_DRESSERMC2,           //116
                CISLA.OBRAZEK_DATCOM_AMR,           //117
                CISLA.OBRAZEK_CPU,                  //118
                CISLA.OBRAZEK_SIPKA,                //119

                CISLA.OBRAZEK_DATCOM_AMR,           //120
                CISLA.OBRAZEK_CPU,                  //121
                CISLA.OBRAZEK_SIPKA,                //122
                CISLA.OBRAZEK_PIC,                  //123
                CISLA.OBRAZEK_HTTP_KLIENT,          //124

                CISLA.OBRAZEK_SMSCTR,               //125
                CISLA.OBRAZEK_SMSCTR,               //126
                CISLA.OBRAZEK_SYNCHR_CASU,          //127
                CISLA.OBRAZEK_ELCOR3,               //128
                CISLA.OBRAZEK_CPU,                  //129

                CISLA.OBRAZEK_SIPKA,                //130
                CISLA.OBRAZEK_ELCOR3PLUS,           //131
                CISLA.OBRAZEK_CPU,                  //132
                CISLA.OBRAZEK_SIPKA,                //133
                CISLA.OBRAZEK_ELCOR3,               //134

                CISLA.OBRAZEK_CPU,                  //135
                CISLA.OBRAZEK_SIPKA,                //136
                CISLA.OBRAZEK_ELCOR3,               //137
                CISLA.OBRAZEK_CPU,                  //138
                CISLA.OBRAZEK_SIPKA,                //139

                CISLA.OBRAZEK_CPU,                  //140
                CISLA.OBRAZEK_GSM_SIGNAL,           //141
                CISLA.OBRAZEK_DATCOM_AMR,           //142
                CISLA.OBRAZEK_CPU,                  //143
                CISLA.OBRAZEK_SIPKA,                //144

                CISLA.OBRAZEK_PIC,                  //145
                CISLA.OBRAZEK_DAESUNG,              //146
                CISLA.OBRAZEK_PIC,                  //147
                CISLA.OBRAZEK_PIC,                  //148
                CISLA.OBRAZEK_PIC,                  //149

                CISLA.OBRAZEK_TEPL,                 //150
                CISLA.OBRAZEK_MODBUS_MAPA,          //151
                CISLA.OBRAZEK_PIC,                  //152
                CISLA.OBRAZEK_VOLANI,               //153
                CISLA.OBRAZEK_TLAK,                 //154

                CISLA.OBRAZEK_CPU,                  //155
                CISLA.OBRAZEK_VOLANI,               //156
                CISLA.OBRAZEK_SIPKA,                //157
                CISLA.OBRAZEK_SIPKA,                //158
                CISLA.OBRAZEK_SIPKA                 //159
        };
        #endregion vlastnosti
    }
}
