/*
 * Recomputes which add and remove commands of the parameter tree menu are enabled, based on the
 * node selected in tab_CacheLog. Svetlo first has parameterTools and the properties object
 * vlastnosti refresh their counts for the whole tree, then sets each menu item's IsEnabled from
 * the node's level and type, the system type, and PARAM's free-input and count-limit checks. When
 * no node is selected, the menu state is left unchanged. In both cases the method ends by calling
 * Actualization.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;
using System.Runtime.ExceptionServices;
using Telves.Comms.Core.DataFabric;
using SetupSoftware.Classes;
using System.IO;
using SetupSoftware.Zarizeni;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using System.Drawing.Imaging;
using System.Windows.Documents.Serialization;
using System.Windows.Xps.Packaging;
using Telves.Comms.Core;
using SetupSoftware.Classes.DataFabric.SOFTWARE;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using SetupSoftware.Forms;
using static SetupSoftware.Classes.DataFabric.SOFTWARE.SYSTEM;
using System.Web;
using FileStream = System.IO.FileStream;
using FileMode = System.IO.FileMode;
using FileAccess = System.IO.FileAccess;

namespace SetupSoftware.Views
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window
    {
            /// <summary>
            /// Sets IsEnabled on every add item from the current selection, and hides one item
            /// depending on ApplicationMode. Each item is assigned independently, so its state
            /// reflects the tree only at the moment of the call; the method must run again after
            /// the tree or selection changes.
            /// </summary>
            internal void Svetlo()
        {
            // All menu updates need SelectedNode and its Tag, so the whole block is skipped when
            // nothing is selected.
            if (tab_CacheLog.SelectedNode != null)
            {
                // vlastnosti is the object that the three Zjisti calls below fill in. Every flag
                // and count read later in this method comes from it.
                PARAM.PARAMETERSPROPERTY vlastnosti = tab_CacheLog.VlastnostiParametru;
                // owner is the same structure that the level-1 checks later read again as
                // tag.OwnerTreeNodeStructure. It is the container searched for free input
                // positions.
                PARAM.TreeNodeStructure owner = tab_CacheLog.SelectedNode.Tag.OwnerTreeNodeStructure;
                // PrepareParameters runs before the Zjisti calls. Moving any of these calls after
                // the IsEnabled assignments would make the menu use counts from before the latest
                // change to the tree.
                parameterTools.PrepareParameters(tab_CacheLog);
                vlastnosti.ZjistiObsazeniCisel(tab_CacheLog);
                vlastnosti.ZjistiNejmensiPerioduArchivy(tab_CacheLog, tab_CacheLog.KonstParametry);
                vlastnosti.ZjistiPoctyVelicin(tab_CacheLog);

                var tag = tab_CacheLog.SelectedNode.Tag;
                TYP typ = tag.Typ;
                // noEncoders is true only when none of the five flags is set. Once any of them is
                // present, every item gated by noEncoders is disabled: EXT1, NAMUR, SCR, indexer
                // and TMR.
                bool noEncoders = !vlastnosti.JeEncoderNAMUR && !vlastnosti.JeEncoderSCR && !vlastnosti.JeIndexer && !vlastnosti.JeEXT1 && !vlastnosti.JeTMR;

                // levelOk is true only for a root node here. Of the items in this first section,
                // only AddDevice uses it.
                bool levelOk = tab_CacheLog.SelectedNode.Level == 0;
                // A device can be added while the count is below the type's maximum. For example,
                // a maximum of 4 with PocetTypuZarizeni equal to 3 enables the item; a count of 4
                // disables it.
                mnu_AddDevice.IsEnabled = levelOk && PARAM.DejPocetMAXIMALNIPOCETZARIZENI(typ) > vlastnosti.PocetTypuZarizeni;
                // This is always true inside this block, because the block only runs with a node
                // selected.
                mnu_RemoveNode.IsEnabled = tab_CacheLog.SelectedNode != null;
                // Each of the three system kinds can be added once, and only when the type's
                // properties report Systemy.
                mnu_AddHwSystem.IsEnabled = !vlastnosti.JeHWSystem && PARAM.DejVlastnostiTypu(typ).Systemy;
                mnu_AddCalculationSystem.IsEnabled = !vlastnosti.JeVypocetSystem && PARAM.DejVlastnostiTypu(typ).Systemy;
                mnu_AddStatisticsSystem.IsEnabled = !vlastnosti.JeStatistikaSystem && PARAM.DejVlastnostiTypu(typ).Systemy;
                // EXT1 and the indexer require the exact type PREPOCITAVAC_E3.
                mnu_AddExt1.IsEnabled = noEncoders && typ == TYP.PREPOCITAVAC_E3;
                // The NAMUR and SCR encoders are not tied to the type. They need Umi_ELCOR3 and a
                // device that is neither limited nor compact.
                mnu_AddEncoderNamur.IsEnabled = noEncoders && tab_CacheLog.SystemData.Umi_ELCOR3 && !parameterTools.IsLimitedDevice(tab_CacheLog) && !parameterTools.IsCompactDevice(tab_CacheLog);
                mnu_AddEncoderScr.IsEnabled = noEncoders && tab_CacheLog.SystemData.Umi_ELCOR3 && !parameterTools.IsLimitedDevice(tab_CacheLog) && !parameterTools.IsCompactDevice(tab_CacheLog);
                mnu_AddIndexer.IsEnabled = noEncoders && typ == TYP.PREPOCITAVAC_E3;

                // Each of the two slots counts as occupied if it has a COM device or at least one
                // AIO board. For example, a device on COM1 plus an AIO board in slot 2 gives 2,
                // which disables both items below. A COM1 device alone gives 1, which leaves them
                // enabled.
                int obsazeneSloty = ((vlastnosti.JeZarizeniNaCOM1 || vlastnosti.PocetDesekAIO_SLOT1 > 0) ? 1 : 0)
                                  + ((vlastnosti.JeZarizeniNaCOM2 || vlastnosti.PocetDesekAIO_SLOT2 > 0) ? 1 : 0);
                // A COM device and an AIO board compete for the same two slots, so both items
                // share the same test.
                mnu_AddComDevice.IsEnabled = obsazeneSloty < 2 && typ == TYP.PREPOCITAVAC_E3;
                mnu_AddAioBoard.IsEnabled = obsazeneSloty < 2 && typ == TYP.PREPOCITAVAC_E3;

                // At most one SRM board is allowed, and only on PREPOCITAVAC_E3.
                mnu_AddSrmBoard.IsEnabled = !vlastnosti.JeDeskaSRM && typ == TYP.PREPOCITAVAC_E3 && !(typ == TYP.PREPOCITAVAC_E3_LITE);
                // The item is enabled by any one of three alternatives. The first is PREPOCITAVAC
                // without a PT_4W board and fewer than 2 IB0+IB1 sensors. The second is
                // PREPOCITAVAC_E3 with fewer than 8 such sensors. The third is any system without
                // Umi_ELCOR3. For example, PREPOCITAVAC_E3 with 5+3 sensors on a system that has
                // Umi_ELCOR3 is disabled.
                mnu_AddPt4wBoard.IsEnabled = (!vlastnosti.JeDeskaPT_4W && typ == TYP.PREPOCITAVAC && vlastnosti.PocetCidelIB0 + vlastnosti.PocetCidelIB1 < 2)
                                          || (typ == TYP.PREPOCITAVAC_E3 && vlastnosti.PocetCidelIB0 + vlastnosti.PocetCidelIB1 < 8)
                                          || !tab_CacheLog.SystemData.Umi_ELCOR3;
                mnu_AddTmr.IsEnabled = noEncoders && (typ == TYP.PREPOCITAVAC || typ == TYP.PREPOCITAVAC_E3);
                // The Alt item copies AddModule's state on the next line. This copy must come
                // before the PREPOCITAVAC_E3_LITE override below.
                mnu_AddModule.IsEnabled = CanAddModule();
                mnu_AddModuleAlt.IsEnabled = mnu_AddModule.IsEnabled;
                // A sensor can be added only on a compact device that has no IB0 sensor yet.
                mnu_AddSensor.IsEnabled = parameterTools.IsCompactDevice(tab_CacheLog) && vlastnosti.PocetCidelIB0 < 1;
                // For PREPOCITAVAC_E3_LITE the Alt item is forced off after the copy above, and
                // AddModule gets a different header. The header is not reset for other types in
                // this method.
                if (typ == TYP.PREPOCITAVAC_E3_LITE)
                {
                    mnu_AddModuleAlt.IsEnabled = false;
                    mnu_AddModule.Header = LocalizedStrings.GetModuleMenuHeader();
                }

                // From here on, levelOk means the selected node is one level below the root. typ
                // is still the selected node's own type.
                levelOk = tab_CacheLog.SelectedNode.Level == 1;
                // systemTyp is the type of the whole system, taken from SystemData. The count
                // limits below are checked against it rather than against the node's type.
                TYP systemTyp = ((PARAM.OBJEKTDATA)tab_CacheLog.SystemData).Typ;

                // Inputs can be added under any level-1 node except VYPOCTY, STATISTIKY and
                // VYSTUPNI_MODUL nodes.
                mnu_AddInput.IsEnabled = levelOk && typ != TYP.VYPOCTY && typ != TYP.STATISTIKY && !(typ == TYP.VYSTUPNI_MODUL);
                mnu_AddModuleInput.IsEnabled = levelOk && (typ == TYP.MODUL_COM1 || typ == TYP.MODUL_AIO1 || typ == TYP.MODUL_AIO2 || typ == TYP.MODUL_HW || typ == TYP.MODUL_SRM || typ == TYP.VYSTUPNI_MODUL || typ == TYP.MODUL_PT4W || typ == TYP.MODUL_EBUS);
                mnu_AddCalculation.IsEnabled = levelOk && typ == TYP.VYPOCTY;
                mnu_AddArchive.IsEnabled = levelOk && (typ == TYP.VYPOCTY || typ == TYP.MODUL_COM1 || typ == TYP.MODUL_COM2 || typ == TYP.MODUL_EXT || typ == TYP.MODUL_EBUS);
                mnu_AddStatistics.IsEnabled = levelOk && typ == TYP.STATISTIKY;
                mnu_AddCalcItem.IsEnabled = levelOk && typ == TYP.VYPOCTY;

                // JeVolnyVstup returns -1 when no position is available. An item is enabled only
                // when a position exists and the system is still below its limit for that quantity
                // type.
                mnu_AddAnalogInput.IsEnabled = levelOk && PARAM.JeVolnyVstup(owner, TYP.ANALOGOVY_VSTUP, -1, vlastnosti) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.ANALOGOVY_VSTUP, systemTyp, vlastnosti);
                mnu_AddBinaryInput.IsEnabled = levelOk && PARAM.JeVolnyVstup(owner, TYP.BINARNI_VSTUP, -1, vlastnosti) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.BINARNI_VSTUP, systemTyp, vlastnosti);
                // A counter input is counted against two limits, CITACI_VSTUP and CITAC, so
                // reaching either one disables the item.
                mnu_AddCounterInput.IsEnabled = levelOk && PARAM.JeVolnyVstup(owner, TYP.CITACI_VSTUP, -1, vlastnosti) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.CITACI_VSTUP, systemTyp, vlastnosti) && PARAM.JePocetVelicinMensiNezMax(TYP.CITAC, systemTyp, vlastnosti);
                mnu_AddDigitalInput.IsEnabled = levelOk && PARAM.JeVolnyVstup(owner, TYP.DIGITALNI_VSTUP, -1, vlastnosti) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.DIGITALNI_VSTUP, systemTyp, vlastnosti);

                // These checks ask whether a specific default position from the node type's
                // properties is free. Pressure and temperature each have two possible positions,
                // and one free position is enough.
                mnu_AddPressure.IsEnabled = levelOk && (PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).Tlak, vlastnosti) || PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).Tlak2, vlastnosti));
                mnu_AddTemperature.IsEnabled = levelOk && (PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).Teplota, vlastnosti) || PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).Teplota2, vlastnosti));
                // Barometric pressure is also unavailable on compact devices.
                mnu_AddBarometricPressure.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).BarTlak, vlastnosti) && !parameterTools.IsCompactDevice(tab_CacheLog);
                mnu_AddInternalTemperature.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).InterniTeplota, vlastnosti);
                mnu_AddBatteryVoltage.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).NapetiBaterie, vlastnosti);
                mnu_AddBatteryCapacity.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).KapacitaBaterie, vlastnosti);
                mnu_AddGsmSignal.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).GsmSilaSignalu, vlastnosti);
                mnu_AddModemBatteryVoltage.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).NapetiBaterieModemu, vlastnosti);
                mnu_AddModemBatteryCapacity.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.ANALOGOVY_VSTUP, PARAM.DejVlastnostiZarizeni(typ).KapacitaBaterieModemu, vlastnosti);
                // Power, cover and head states are binary inputs, so these checks search
                // BINARNI_VSTUP positions instead of ANALOGOVY_VSTUP.
                mnu_AddExternalPower.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.BINARNI_VSTUP, PARAM.DejVlastnostiZarizeni(typ).ExterniNapajeni, vlastnosti);
                mnu_AddModemPower.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.BINARNI_VSTUP, PARAM.DejVlastnostiZarizeni(typ).NapajeniModemu, vlastnosti);
                mnu_AddModemExternalPower.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.BINARNI_VSTUP, PARAM.DejVlastnostiZarizeni(typ).ExterniNapajeniModemu, vlastnosti);
                mnu_AddCoverOpened.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.BINARNI_VSTUP, PARAM.DejVlastnostiZarizeni(typ).OtevreniVika, vlastnosti);
                mnu_AddHeadAttached.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.BINARNI_VSTUP, PARAM.DejVlastnostiZarizeni(typ).HlavicePrilozena, vlastnosti);

                // A plain analog output additionally requires the selected node to be
                // VYSTUPNI_MODUL. Binary and pulse outputs have no node-type restriction.
                mnu_AddAnalogOutput.IsEnabled = levelOk && PARAM.JeVolnyVstup(owner, TYP.ANALOGOVY_VYSTUP, -1, vlastnosti) != -1 && typ == TYP.VYSTUPNI_MODUL && PARAM.JePocetVelicinMensiNezMax(TYP.ANALOGOVY_VYSTUP, systemTyp, vlastnosti);
                mnu_AddBinaryOutput.IsEnabled = levelOk && PARAM.JeVolnyVstup(owner, TYP.BINARNI_VYSTUP, -1, vlastnosti) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.BINARNI_VYSTUP, systemTyp, vlastnosti);
                mnu_AddPulseOutput.IsEnabled = levelOk && PARAM.JeVolnyVstup(owner, TYP.IMPULSNI_VYSTUP, -1, vlastnosti) != -1 && PARAM.JePocetVelicinMensiNezMax(TYP.IMPULSNI_VYSTUP, systemTyp, vlastnosti);
                // The module variant allows analog outputs only under the module types listed
                // here, plus a free position and room under the system limit.
                mnu_AddModuleAnalogOutput.IsEnabled = levelOk && PARAM.JeVolnyVstup(owner, TYP.ANALOGOVY_VYSTUP, -1, vlastnosti) != -1
                    && (typ == TYP.MODUL_ZAKLADNI || typ == TYP.MODUL_BATERIE || typ == TYP.MODUL_MODEM || typ == TYP.MODUL_GSM || typ == TYP.MODUL_GPRS || typ == TYP.MODUL_LTE
                        || typ == TYP.MODUL_NAPAJENI || typ == TYP.MODUL_VSTUPY || typ == TYP.MODUL_ROZSIRENI || typ == TYP.MODUL_IO || typ == TYP.MODUL_PREVODNIK
                        || typ == TYP.MODUL_AIO1 || typ == TYP.MODUL_AIO2 || typ == TYP.MODUL_HW || typ == TYP.MODUL_SRM || typ == TYP.MODUL_PT4W)
                    && PARAM.JePocetVelicinMensiNezMax(TYP.ANALOGOVY_VYSTUP, systemTyp, vlastnosti);
                // The modem power output uses a fixed default binary-output position, like the
                // default inputs above.
                mnu_AddModemPowerOutput.IsEnabled = levelOk && PARAM.JeVolnyVstupDefault(tag.OwnerTreeNodeStructure, TYP.BINARNI_VYSTUP, PARAM.DejVlastnostiZarizeni(typ).NapajeniModemuVyst, vlastnosti);

                // Constants, limits, timers and events depend only on the system-wide count limit.
                // Neither the node level nor the node type affects them.
                mnu_AddConstant.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.KONSTANTA, systemTyp, vlastnosti);
                mnu_AddLimit.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.LIMITA, systemTyp, vlastnosti);
                mnu_AddTimer.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.CASOVAC, systemTyp, vlastnosti);
                mnu_AddEvent.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.UDALOST, systemTyp, vlastnosti);

                // Most calculation items require a level-1 VYPOCTY node and room under the limit
                // for their quantity type.
                mnu_AddFlow.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.PRUTOK, systemTyp, vlastnosti);
                mnu_AddSum.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.SOUCET, systemTyp, vlastnosti);
                // A difference uses two counters, ROZDIL and ROZDIL_CITACU, and is disabled once
                // either is full.
                mnu_AddDifference.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.ROZDIL, systemTyp, vlastnosti) && PARAM.JePocetVelicinMensiNezMax(TYP.ROZDIL_CITACU, systemTyp, vlastnosti);
                // There are two routes to enabling this item. The first is a VYPOCTY node that may
                // hold a correction counter, on a system without Umi_ELCOR3 or of type
                // PREPOCITAVAC_E3_LITE. The second is a module node that may hold one: MODUL_EXT
                // always qualifies, while COM and EBUS modules qualify only while no
                // KOREKCNI_CITAC exists yet. Either route is blocked on the three datalogger
                // system types and when the system limit is reached.
                mnu_AddCorrectionCounter.IsEnabled = levelOk
                    && (((vlastnosti.MuzeBytKorekcniCitac1 || vlastnosti.MuzeBytKorekcniCitac2) && typ == TYP.VYPOCTY && (!tab_CacheLog.SystemData.Umi_ELCOR3 || systemTyp == TYP.PREPOCITAVAC_E3_LITE))
                        || ((vlastnosti.MuzeBytKorekcniCitacModulu1 || vlastnosti.MuzeBytKorekcniCitacModulu2) && (typ == TYP.MODUL_EXT || ((typ == TYP.MODUL_COM1 || typ == TYP.MODUL_COM2 || typ == TYP.MODUL_EBUS) && vlastnosti.PocetTypuVelicin[(int)TYP.KOREKCNI_CITAC] < 1))))
                    && systemTyp != TYP.DATALOGGER && systemTyp != TYP.DATALOGGER_GSM && systemTyp != TYP.DATALOGGER_LTE
                    && PARAM.JePocetVelicinMensiNezMax(TYP.KOREKCNI_CITAC, systemTyp, vlastnosti);
                mnu_AddMinimum.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.MINIMUM, systemTyp, vlastnosti);
                mnu_AddMaximum.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.MAXIMUM, systemTyp, vlastnosti);
                mnu_AddDailyMaximum.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.DENNI_MAXIMUM, systemTyp, vlastnosti);
                mnu_AddMonthlyMaximum.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.MESICNI_MAXIMUM, systemTyp, vlastnosti);
                mnu_AddAverage.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.PRUMER, systemTyp, vlastnosti) && PARAM.JePocetVelicinMensiNezMax(TYP.PRUMER_ZDROJ, systemTyp, vlastnosti);
                mnu_AddMovingAverage.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.KLOUZAVY_PRUMER, systemTyp, vlastnosti);
                // This follows the same pattern as the correction counter, for KOREKCNI_PRUTOK.
                // The only difference is that the VYPOCTY route has no Umi_ELCOR3 or LITE
                // condition.
                mnu_AddCorrectionFlow.IsEnabled = levelOk
                    && (((vlastnosti.MuzeBytKorekcniPrutok1 || vlastnosti.MuzeBytKorekcniPrutok2) && typ == TYP.VYPOCTY)
                        || ((vlastnosti.MuzeBytKorekcniPrutokModulu1 || vlastnosti.MuzeBytKorekcniPrutokModulu2) && (typ == TYP.MODUL_EXT || ((typ == TYP.MODUL_COM1 || typ == TYP.MODUL_COM2 || typ == TYP.MODUL_EBUS) && vlastnosti.PocetTypuVelicin[(int)TYP.KOREKCNI_PRUTOK] < 1))))
                    && systemTyp != TYP.DATALOGGER && systemTyp != TYP.DATALOGGER_GSM && systemTyp != TYP.DATALOGGER_LTE
                    && PARAM.JePocetVelicinMensiNezMax(TYP.KOREKCNI_PRUTOK, systemTyp, vlastnosti);
                mnu_AddConversion.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.PREPOCET, systemTyp, vlastnosti);
                // The Alt item always mirrors the main conversion item.
                mnu_AddConversionAlt.IsEnabled = mnu_AddConversion.IsEnabled;
                mnu_AddEnergy.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.ENERGIE, systemTyp, vlastnosti);
                mnu_AddProduct.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.NASOBENI, systemTyp, vlastnosti);
                mnu_AddCompressibility.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.KOMPRESIBILITA, systemTyp, vlastnosti);
                mnu_AddDensity.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.HUSTOTA, systemTyp, vlastnosti);
                mnu_AddCalorificValue.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.SPALNE_TEPLO, systemTyp, vlastnosti);
                mnu_AddCondition.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.PODMINKA, systemTyp, vlastnosti);
                mnu_AddHysteresis.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.HYSTEREZE, systemTyp, vlastnosti);
                mnu_AddComparison.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.POROVNANI, systemTyp, vlastnosti);
                mnu_AddLogicFunction.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.LOGICKA_FUNKCE, systemTyp, vlastnosti);
                mnu_AddSelection.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.VYBER, systemTyp, vlastnosti);
                mnu_AddTariff.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.TARIF, systemTyp, vlastnosti);
                mnu_AddDivision.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.DELENI, systemTyp, vlastnosti);
                mnu_AddExceedance.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.PRESAH, systemTyp, vlastnosti);

                // Archive items ignore the node level and type and depend only on count limits. A
                // data archive also needs room for an archive entry, DATOVY_ARCHIV_POLOZKA.
                mnu_AddArchiveItem.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.ARCHIV, systemTyp, vlastnosti);
                mnu_AddDataArchive.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.DATOVY_ARCHIV, systemTyp, vlastnosti) && PARAM.JePocetVelicinMensiNezMax(TYP.DATOVY_ARCHIV_POLOZKA, systemTyp, vlastnosti);
                mnu_AddDailyArchive.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.DENNI_ARCHIV, systemTyp, vlastnosti);
                mnu_AddMonthlyArchive.IsEnabled = PARAM.JePocetVelicinMensiNezMax(TYP.MESICNI_ARCHIV, systemTyp, vlastnosti);

                // A service counter is limited both by SERVISNI_CITAC and by its source type,
                // SERVISNI_CITAC_ZDROJ.
                mnu_AddServiceCounter.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.SERVISNI_CITAC, systemTyp, vlastnosti) && PARAM.JePocetVelicinMensiNezMax(TYP.SERVISNI_CITAC_ZDROJ, systemTyp, vlastnosti);
                mnu_AddStandard.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.NORMA, systemTyp, vlastnosti);
                mnu_AddPeriodFlow.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.PRUTOK_ZA_PERIODU, systemTyp, vlastnosti);
                mnu_AddCapacity.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.KAPACITA, systemTyp, vlastnosti);
                mnu_AddRemainingCapacity.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.ZBYVAJICI_KAPACITA, systemTyp, vlastnosti);
                mnu_AddIncrement.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.PRIRUSTEK, systemTyp, vlastnosti);
                mnu_AddEstimate.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.ODHAD, systemTyp, vlastnosti);
                mnu_AddGprsNorm.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.GPRS_NORMA, systemTyp, vlastnosti);
                mnu_AddMass.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.HMOTNOST, systemTyp, vlastnosti);
                mnu_AddState.IsEnabled = levelOk && typ == TYP.VYPOCTY && PARAM.JePocetVelicinMensiNezMax(TYP.STAV, systemTyp, vlastnosti);
                // Closing is the only calculation item that also requires Umi_ELCOR3.
                mnu_AddClosing.IsEnabled = levelOk && typ == TYP.VYPOCTY && tab_CacheLog.SystemData.Umi_ELCOR3 && PARAM.JePocetVelicinMensiNezMax(TYP.UZAVER, systemTyp, vlastnosti);

                // In any mode other than 0, the GPRS norm item is hidden regardless of its enabled
                // state. This method never sets the item back to Visible.
                if (parameterTools.ApplicationMode != 0)
                {
                    mnu_AddGprsNorm.Visibility = Visibility.Collapsed;
                }
            }
            // Actualization is called on every path, including when no node is selected.
            Actualization();
        }
    }
}
