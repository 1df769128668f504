/*
 * Loads and stores a gas composition, takes modem passwords, shows firmware details and builds a
 * model name, all through button and window events. One click handler either reads the first row
 * of the "Client_Data" table into the shared ParamTree.SystemData gas fields and refreshes the
 * display, or writes those same fields back as a new row. Both branches use the same twenty-one
 * column names, so they must stay in step for a saved record to load back. Window activation
 * passes the active window to host.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using AHoHASP;
using static AHoHASP.HASP;
using CommonCore;
using KeyManager;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App
{
    public sealed partial class ParameterWindow : Window
    {
        // komunikace
        private void SaveReadingsClick(object oSender, RoutedEventArgs oE)
        {
            // Shared by both branches: the load reads this table, and the save writes to it and
            // uses its name as the prefix of the record label.
            string szTable = "Client_Data";

            // The handler serves several buttons and picks the branch by comparing the sender; a
            // sender that matches neither button does nothing.
            if (oSender == _oBtConnect)
            {
                DisplayMode.ImportResult oResult = host.GetParam_TestConnection(szTable);
                if (oResult.Success)
                {
                    // Only the first row is read, so a successful result with no rows makes
                    // Rows[0] throw.
                    DataTable dt = oResult.Table;
                    // Field<float> throws on a null cell, so every column must hold a value; note
                    // that the "CH4" column feeds the field named C1H4.
                    ParamTree.SystemData.C1H4 = Convert.ToSingle(dt.Rows[0].Field<float>("CH4"));
                    ParamTree.SystemData.N2_H2 = Convert.ToSingle(dt.Rows[0].Field<float>("N2_H2"));
                    ParamTree.SystemData.CO2 = Convert.ToSingle(dt.Rows[0].Field<float>("CO2"));
                    ParamTree.SystemData.C2H6 = Convert.ToSingle(dt.Rows[0].Field<float>("C2H6"));
                    ParamTree.SystemData.C3H8 = Convert.ToSingle(dt.Rows[0].Field<float>("C3H8"));
                    ParamTree.SystemData.H2O = Convert.ToSingle(dt.Rows[0].Field<float>("H2O"));
                    ParamTree.SystemData.H2S = Convert.ToSingle(dt.Rows[0].Field<float>("H2S"));
                    ParamTree.SystemData.H2 = Convert.ToSingle(dt.Rows[0].Field<float>("H2"));
                    ParamTree.SystemData.CO = Convert.ToSingle(dt.Rows[0].Field<float>("CO"));
                    ParamTree.SystemData.O2 = Convert.ToSingle(dt.Rows[0].Field<float>("O2"));
                    ParamTree.SystemData.iC4H10 = Convert.ToSingle(dt.Rows[0].Field<float>("iC4H10"));
                    ParamTree.SystemData.nC4H10 = Convert.ToSingle(dt.Rows[0].Field<float>("nC4H10"));
                    ParamTree.SystemData.iC5H12 = Convert.ToSingle(dt.Rows[0].Field<float>("iC5H12"));
                    ParamTree.SystemData.nC5H12 = Convert.ToSingle(dt.Rows[0].Field<float>("nC5H12"));
                    ParamTree.SystemData.C6H14 = Convert.ToSingle(dt.Rows[0].Field<float>("C6H14"));
                    ParamTree.SystemData.C7H16 = Convert.ToSingle(dt.Rows[0].Field<float>("C7H16"));
                    ParamTree.SystemData.C8H18 = Convert.ToSingle(dt.Rows[0].Field<float>("C8H18"));
                    ParamTree.SystemData.C9H20 = Convert.ToSingle(dt.Rows[0].Field<float>("C9H20"));
                    ParamTree.SystemData.C10H22 = Convert.ToSingle(dt.Rows[0].Field<float>("C10H22"));
                    ParamTree.SystemData.He = Convert.ToSingle(dt.Rows[0].Field<float>("He"));
                    ParamTree.SystemData.Ar = Convert.ToSingle(dt.Rows[0].Field<float>("Ar"));
                    // The three refresh calls run only after every field is set, so they all see
                    // one complete composition; host.Connect_CH4 then receives the key from the
                    // same result.
                    ShowGasComposition();
                    UpdateCompositionText();
                    RefreshModel();
                    host.Connect_CH4(oResult.Key);
                }
            }

            // This is a separate if, not an else, but a sender can match at most one button, so
            // only one branch ever runs.
            if (oSender == _oBtEvid)
            {
                // The column list must match the names read in the load branch; the column type
                // comes from host.AddColumn, which takes a full type name.
                DataTable dt = new DataTable();
                host.AddColumn(dt, "CH4", "System.Single");
                host.AddColumn(dt, "N2_H2", "System.Single");
                host.AddColumn(dt, "CO2", "System.Single");
                host.AddColumn(dt, "C2H6", "System.Single");
                host.AddColumn(dt, "C3H8", "System.Single");
                host.AddColumn(dt, "H2O", "System.Single");
                host.AddColumn(dt, "H2S", "System.Single");
                host.AddColumn(dt, "H2", "System.Single");
                host.AddColumn(dt, "CO", "System.Single");
                host.AddColumn(dt, "O2", "System.Single");
                host.AddColumn(dt, "iC4H10", "System.Single");
                host.AddColumn(dt, "nC4H10", "System.Single");
                host.AddColumn(dt, "iC5H12", "System.Single");
                host.AddColumn(dt, "nC5H12", "System.Single");
                host.AddColumn(dt, "C6H14", "System.Single");
                host.AddColumn(dt, "C7H16", "System.Single");
                host.AddColumn(dt, "C8H18", "System.Single");
                host.AddColumn(dt, "C9H20", "System.Single");
                host.AddColumn(dt, "C10H22", "System.Single");
                host.AddColumn(dt, "He", "System.Single");
                host.AddColumn(dt, "Ar", "System.Single");
                DataRow dr = dt.NewRow();
                // Each value goes in as text from float.ToString(), which formats by the current
                // culture, so 0.5 may be written as "0,5" on some systems.
                dr["CH4"] = ParamTree.SystemData.C1H4.ToString();
                dr["N2_H2"] = ParamTree.SystemData.N2_H2.ToString();
                dr["CO2"] = ParamTree.SystemData.CO2.ToString();
                dr["C2H6"] = ParamTree.SystemData.C2H6.ToString();
                dr["C3H8"] = ParamTree.SystemData.C3H8.ToString();
                dr["H2O"] = ParamTree.SystemData.H2O.ToString();
                dr["H2S"] = ParamTree.SystemData.H2S.ToString();
                dr["H2"] = ParamTree.SystemData.H2.ToString();
                dr["CO"] = ParamTree.SystemData.CO.ToString();
                dr["O2"] = ParamTree.SystemData.O2.ToString();
                dr["iC4H10"] = ParamTree.SystemData.iC4H10.ToString();
                dr["nC4H10"] = ParamTree.SystemData.nC4H10.ToString();
                dr["iC5H12"] = ParamTree.SystemData.iC5H12.ToString();
                dr["nC5H12"] = ParamTree.SystemData.nC5H12.ToString();
                dr["C6H14"] = ParamTree.SystemData.C6H14.ToString();
                dr["C7H16"] = ParamTree.SystemData.C7H16.ToString();
                dr["C8H18"] = ParamTree.SystemData.C8H18.ToString();
                dr["C9H20"] = ParamTree.SystemData.C9H20.ToString();
                dr["C10H22"] = ParamTree.SystemData.C10H22.ToString();
                dr["He"] = ParamTree.SystemData.He.ToString();
                dr["Ar"] = ParamTree.SystemData.Ar.ToString();
                dt.Rows.Add(dr);
                // The record label is "Client_Data", a space, then host.FormatTime applied to the
                // current time.
                host.AddRow2DB(szTable, dt,
                    szTable + " " + host.FormatTime(DateTime.Now));
            }
        }

        // hesla
        private void ApplyModemPassword(object oSender, RoutedEventArgs oE)
        {
            // Both password boxes share this handler, and the sender decides whether the PIN or
            // the APN password of the edited modem (currentObject) is overwritten with the box's current text.
            if (oSender == _oButEnterPINGSM)
            {
                ((MODEMDATA)currentObject).PIN = _oButEnterPINGSM.Password;
            }

            if (oSender == _oButEnterPasswordAPN)
            {
                ((MODEMDATA)currentObject).Heslo = _oButEnterPasswordAPN.Password;
            }
        }
        #region TRANSFORMACE
        /// <summary>
        /// True for a version from 1.22 to 1.99 or from 2.22 to 2.99, both ends inclusive. For
        /// example, 2.50 passes, while 1.21 fails here but passes IsFirmwareVersionSupported; 3.00
        /// fails both.
        /// </summary>
        internal bool IsPreciseFirmwareVersion(TreeStructure oTree30)
        {
            double dSWVersion = oTree30.ConstParam.iVerzeSW;
            bool ret = ((dSWVersion >= 1.22 && dSWVersion <= 1.99) ||
                (dSWVersion >= 2.22 && dSWVersion <= 2.99))
                ? true
                : false;
            return ret;
        }

        /// <summary>
        /// Same ranges with lower bounds of 1.20 and 2.20, so every version that
        /// IsPreciseFirmwareVersion accepts is also accepted here, but not the reverse.
        /// </summary>
        internal bool IsFirmwareVersionSupported(TreeStructure oTree30)
        {
            double dSWVersion = oTree30.ConstParam.iVerzeSW;
            bool ret = ((dSWVersion >= 1.20 && dSWVersion <= 1.99) ||
                (dSWVersion >= 2.20 && dSWVersion <= 2.99))
                ? true
                : false;
            return ret;
        }
        #endregion

        internal void ShowFirmwareInfo(TreeStructure oTree30)
        {
            // One InfoFW record feeds three rows of fields, with suffixes A, L and M going to the
            // tbSWX, tbSW and tbSWM controls respectively.
            CommonParam.InfoFW oInfoFW = CommonParam.dejInfoFW(oTree30);

            tbSWX.Content = oInfoFW.text_A;
            tbSW.Content = oInfoFW.text_L;
            tbSWM.Content = oInfoFW.text_M;

            tbSWXV.Text = oInfoFW.crc_A;
            tbSWV.Text = oInfoFW.crc_L;
            tbSWMV.Text = oInfoFW.crc_M;
            // When HaspInfo.jeTovarniKlic is set, the HASP boxes show the fw_*_key values,
            // otherwise the fw_* values. Both branches fill all three boxes, so no text is left
            // over from an earlier call.
            if (HaspInfo.jeTovarniKlic)
            {
                tbSWX_HASP.Text = oInfoFW.fw_A_key;
                tbSW_HASP.Text = oInfoFW.fw_L_key;
                tbSWM_HASP.Text = oInfoFW.fw_M_key;
            }
            else
            {
                tbSWX_HASP.Text = oInfoFW.fw_A;
                tbSW_HASP.Text = oInfoFW.fw_L;
                tbSWM_HASP.Text = oInfoFW.fw_M;
            }
        }

        /// <summary>
        /// Gives the model name from the first raw version byte, followed by "  Verze:" and
        /// ParamTree.SystemData.VerzeTelvesu; for example, a first byte of 4 gives "LX  Verze:"
        /// and then the version.
        /// </summary>
        public string GetTelvesuVersionName()
        {
            string ret = string.Empty;

            // Only element 0 is read, and an empty VerzeTelvesuRaw throws here.
            switch (ParamTree.SystemData.VerzeTelvesuRaw[0])
            {
                // Code 9 falls through and gets the same name as code 1.
                case 9:
                case 1: ret = "L16"; break;
                case 2: ret = "XL16"; break;
                case 3: ret = "Next"; break;
                case 4: ret = "LX"; break;
                case 5: ret = "LXNext"; break;
                // Codes 6, 7, 8 and any unlisted code leave the name empty, so the result starts
                // with the two spaces before "Verze:".
                case 6: break;
                case 7: break;
                case 8: break;
                default: break;
            }
            return ret + "  Verze:" + ParamTree.SystemData.VerzeTelvesu;
        }
        private void OnWindowActivated(object oSender, EventArgs oE)
        {
            // The cast uses "as", so a sender of any other type gives null and is ignored.
            ParameterWindow oMainWindows = (oSender as ParameterWindow);

            // Because of the IsActive check, host.DetailView is only set to a window that
            // is active at the moment the event is handled.
            if (oMainWindows != null && oMainWindows.IsActive == true)
            {
                host.DetailView = oMainWindows;
            }
        }
    }
}
