/*
 * Fills the parameter editor's ListViews from ParamTree and fills the Fabric summary fields from
 * it. Each FillType5x/70 method clears a list and adds one row per tree object of a single TYP
 * through AddListItem. The 5x variants then call UpdateMetrologyMarks on the rebuilt list.
 * CollectRelatedObjects picks objects related to a chosen TYP. LoadCoefficientsAndSummary sets
 * Fabric fields in a fixed order, because later searches compare against objects stored by earlier
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
namespace App.ParamEditor
{
    public sealed partial class ParameterWindow : Window
    {
        private void FillType52Items(ListView k)
        {
            // Clearing first means repeated calls rebuild the list and do not add duplicate rows.
            k.Items.Clear();

            OBJEKTCISLODATA kj = null;
            TreeStructure esy = ParamTree;


            // Each match is typed as VELICINADATA by the foreach and passed on as OBJEKTCISLODATA,
            // the parameter type used for AddListItem.
            foreach (VELICINADATA jk in esy.ListOfVeliciny(lh => lh.Typ.In(TYP.PRAMINDICATIONDATA)))
            {
                kj = jk;
                AddListItem(k, kj);
            }

            // Marks are refreshed only after every row exists, so they cover the whole rebuilt
            // list.
            UpdateMetrologyMarks(k);
        }

        private void FillType51Items(ListView k)
        {
            k.Items.Clear();
            OBJEKTCISLODATA kj = null;
            TreeStructure esy = ParamTree;

            foreach (VELICINADATA jk in esy.ListOfVeliciny(lh => lh.Typ.In(TYP.RTCDATA)))
            {
                kj = jk;
                AddListItem(k, kj);
            }

            UpdateMetrologyMarks(k);
        }

        private void FillType50Items(ListView k)
        {
            k.Items.Clear();
            OBJEKTCISLODATA kj = null;
            TreeStructure esy = ParamTree;


            foreach (VELICINADATA jk in esy.ListOfVeliciny(lh => lh.Typ.In(TYP.MEZCITACDATA)))
            {
                kj = jk;
                AddListItem(k, kj);
            }

            UpdateMetrologyMarks(k);
        }

        /// <summary>
        /// Returns an empty list for any k other than MEZCITACDATA or PRAMINDICATIONDATA, since no
        /// branch below matches other values.
        /// </summary>
        private List<OBJEKTCISLODATA> CollectRelatedObjects(TYP k)
        {
            OBJEKTCISLODATA jh = null;
            List<OBJEKTCISLODATA> add = new List<OBJEKTCISLODATA>();
            // The null predicate is cast to the Func overload to pick that ListOfVeliciny
            // signature.
            foreach (OBJEKTCISLODATA sd in ParamTree.ListOfVeliciny((Func<OBJEKTCISLODATA, bool>)null))
            {
                jh = sd;
                // Null entries are skipped in both branches.
                if (jh != null && k == TYP.MEZCITACDATA)
                {
                    if (jh.Typ.In(TYP.ANALOGDATA, TYP.CASOVACDATA,
                      TYP.SBERNICEDATA, TYP.MEZCITACDATA, TYP.KOEFPREPDATA, TYP.TCPSERVERDATA, TYP.KONCID, TYP.NEXTINTLEV, TYP.TEPLOMERIADATA, TYP.ZADANITEPLDATA,
                      TYP.CITACDATA, TYP.MAXILEV, TYP.DATETIMEDATA, TYP.RESETNARHOTOVOSTIDATA, TYP.SLAVEFLOWDATA, TYP.PRAMINDICATIONDATA, TYP.CITACPREPDATA,
                      TYP.CITACPREPNAHRDATA, TYP.STAVRECOVERYDATA, TYP.NARDATA, TYP.RECOVERYPODPRAMAXDATA, TYP.OPERACEDATA, TYP.SDREJZNAMDATA, TYP.SDREJERRORDATA,
                      TYP.SDREJNORMATIVEDATA, TYP.SDREJEVENTDATA, TYP.TELEQUERYDATA, TYP.NORMATIVETIMEDATA))
                    {
                        add.Add(jh);
                    }
                }

                // For PRAMINDICATIONDATA only counter types are taken: CITACDATA and CITACPREPDATA
                // entries are added as listed.
                if (jh != null && k == TYP.PRAMINDICATIONDATA && jh.Typ.In(TYP.CITACDATA, TYP.CITACPREPDATA, TYP.CITACPREPNAHRDATA))
                {
                    if (jh.Typ.In(TYP.CITACDATA, TYP.CITACPREPDATA)) add.Add(jh);
                    if (jh.Typ == TYP.CITACPREPNAHRDATA)
                    {
                        // A CITACPREPNAHRDATA entry is looked up again by type and its Cislo, and
                        // that result is added, or nothing if the lookup returns null.
                        CITACPREPNAHRDATA jhgg = (CITACPREPNAHRDATA) ParamTree.FindObjectTypCislo(TYP.CITACPREPNAHRDATA, jh.Cislo);
                        if (jhgg != null) add.Add(jhgg);
                    }
                }
            }

            return add;
        }

        private void FillType70Items(ListView k)
        {
            k.Items.Clear();
            OBJEKTCISLODATA kj = null;
            TreeStructure esy = ParamTree;
            // Unlike the 5x fill methods, this one does not call UpdateMetrologyMarks afterwards.
            foreach (VELICINADATA jk in esy.ListOfVeliciny(lh => lh.Typ.In(TYP.LEVNAHRADADATA)))
            {
                kj = jk;
                AddListItem(k, kj);
            }
        }

        /// <summary>
        /// Every search keeps only its first match; when nothing matches, the Fabric field is left
        /// as it was.
        /// </summary>
        private void LoadCoefficientsAndSummary()
        {
            // Both coefficient objects must be set before the predicates below that compare
            // against them.
            Fabric.CoefficientPrepFirst = (KOEFPREPDATA) ParamTree.FindObjectTypCislo(TYP.KOEFPREPDATA, 0);
            Fabric.CoefficientPrepSecond = (KOEFPREPDATA) ParamTree.FindObjectTypCislo(TYP.KOEFPREPDATA, 1);

            List<OBJEKTCISLODATA> citacPrepFirst = ParamTree.ListOfVeliciny(MatchesPrepoctuCounter);
            if (citacPrepFirst.Count > 0)
            {
                Fabric.CitacPrepFirst = (CITACPREPDATA) citacPrepFirst[0];
            }

            List<OBJEKTCISLODATA> citacPrepSecond = ParamTree.ListOfVeliciny(lh =>
                lh.Typ == TYP.CITACPREPDATA
                && ((CITACPREPDATA) lh).AdresaDatPrepoctu.TypCisloObjekt == Fabric.CoefficientPrepSecond);
            if (citacPrepSecond.Count > 0)
            {
                Fabric.CitacPrepSecond = (CITACPREPDATA) citacPrepSecond[0];
            }

            List<OBJEKTCISLODATA> analogFirst = ParamTree.ListOfVeliciny(MatchesPressureCounter);
            if (analogFirst.Count > 0)
            {
                Fabric.AnalogFirst = (ANALOGDATA) analogFirst[0];
            }

            List<OBJEKTCISLODATA> analogSecond = ParamTree.ListOfVeliciny(MatchesSecondaryPressureCounter);
            if (analogSecond.Count > 0)
            {
                Fabric.AnalogSecond = (ANALOGDATA) analogSecond[0];
            }

            List<OBJEKTCISLODATA> analogThird = ParamTree.ListOfVeliciny(lh =>
                lh.Typ == TYP.ANALOGDATA
                && (ANALOGDATA) lh == Fabric.CoefficientPrepFirst?.AdresaDatTeploty.TypCisloObjekt);
            if (analogThird.Count > 0)
            {
                Fabric.AnalogThird = (ANALOGDATA) analogThird[0];
            }

            List<OBJEKTCISLODATA> analogFourth = ParamTree.ListOfVeliciny(MatchesTemperatureCounter);
            if (analogFourth.Count > 0)
            {
                Fabric.AnalogFourth = (ANALOGDATA) analogFourth[0];
            }

            List<OBJEKTCISLODATA> citacFirst = ParamTree.ListOfVeliciny(lh =>
                lh.Typ == TYP.CITACDATA
                && (CITACDATA) lh == Fabric.CitacPrepFirst?.AdresaDatCitace.TypCisloObjekt);
            if (citacFirst.Count > 0)
            {
                Fabric.CitacFirst = (CITACDATA) citacFirst[0];
            }

            List<OBJEKTCISLODATA> citacSecond = ParamTree.ListOfVeliciny(MatchesMeterCounter);
            if (citacSecond.Count > 0)
            {
                Fabric.CitacSecond = (CITACDATA) citacSecond[0];
            }
        }
    }
}
