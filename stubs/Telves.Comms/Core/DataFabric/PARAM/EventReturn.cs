// Stand-in for the device-communication library Telves.Comms: the enum EventReturn (answers of the program to library events). Values are the names the program uses; numbers avoid those the program casts from literals.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public enum EventReturn
        {
            Yes = 2,
            OK = 3,
            YES = Yes,
            Ok = OK,
            AprovalContinue = 4,
            JE_OK = 5,
            No = 6,
            ANO = 7,
            Ano = ANO,
            CONFIRMED = 8,
            Histogram = 9,
            MessageBox = 10,
            yes = Yes,
            Continue = 11,
            Default = 12,
            ERR_OK1 = 13,
            EventReturn_Yes = 14,
            False = 15,
            NULL = 0,
            Return = 16,
            ok = OK,
            true_ = 17,
            Action_1 = 18,
            Aktualizace = 19,
            CancelRequestReturn = 20,
            ECRET_MODE_OK = 21,
            FalseAll = 22,
            Ignore = 23,
            NoToAll = 24,
            OKAY = 25,
            Positive = 26,
            Reset = 27,
            Success = 28,
            True = true_,
            TrueAll = 29,
            YesToAll = 30,
            ZOBRAZ_OBRAZOVKU_CTECKA = 31,
            eAnoton = 32,
            prvApply = 33,
            secondaApply = 34,
            secondaApplyNo = 35,
        }
    }
}
