// Stand-in for the device-communication library Telves.Comms: the enum EventReturn (answers of the program to library events). Values are the names the program uses; the one yes-answer, which the programs' confirmation callers read as (EventReturn)1 and under the names their versions give it (Yes, OK, OKAY, True, CONFIRMED, Positive, the Czech ANO/Ano, eAnoton, EventReturn_Yes, and prvApply, which CalculatorApp's confirmation dialog gives for a plain yes), is 1.

using System;

namespace Telves.Comms.Core.DataFabric
{
    public static partial class PARAM
    {
        public enum EventReturn
        {
            Yes = 1,
            OK = 1,
            YES = Yes,
            Ok = OK,
            AprovalContinue = 4,
            JE_OK = 5,
            No = 6,
            ANO = Yes,
            Ano = ANO,
            CONFIRMED = Yes,
            Histogram = 9,
            MessageBox = 10,
            yes = Yes,
            Continue = 11,
            Default = 12,
            ERR_OK1 = 13,
            EventReturn_Yes = Yes,
            False = 15,
            NULL = 0,
            Return = 16,
            ok = OK,
            true_ = 1,
            Action_1 = Yes,
            Aktualizace = 19,
            CancelRequestReturn = 20,
            ECRET_MODE_OK = 21,
            FalseAll = 22,
            Ignore = 23,
            NoToAll = 24,
            OKAY = 1,
            Positive = Yes,
            Reset = 27,
            Success = 28,
            True = true_,
            TrueAll = 29,
            YesToAll = 30,
            ZOBRAZ_OBRAZOVKU_CTECKA = 31,
            eAnoton = Yes,
            prvApply = Yes,
            secondaApply = 34,
            secondaApplyNo = 35,
        }
    }
}
