/*
 * Dispatches one user action of a WPF window to the device commands and views it needs; the action
 * is chosen either by a function value or by the button that raised the event. Each branch awaits
 * jva with a COMMAND and reads fields of the returned structReadData. It then builds a window from
 * them and either shows it on its own or hands it to jsk. Branches share state through fields: jjh
 * holds the last parameter tree, jkp and jko come from the register map, and view fields such as
 * jkc, jjw, jki and jkg are checked by other branches before they open competing views. Key
 * handling is detached for the whole call, any exception is routed to jwj, and the finally block
 * restores the window.
 */
using AHoHASP;
using e;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telves.Comms.Core;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;
using static Telves.Comms.Core.Drivers.ElgasII.ReadData;
namespace a
{
    public sealed partial class dje_qX9T58LKJ7AFXE4D55PBSEBBNGBL5BZU6U9K5DV7NK75YCHSGGR9A_ejd : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Runs the branch or branches that match function or sender. The checks are separate if
        /// statements, not else-if, so one call enters every block whose condition holds, in source
        /// order. When openInWindow is true or jjv is set, a created view is shown and activated as
        /// its own window; otherwise it goes to jsk with the matching fn value. Several branches
        /// read ((Button)sender).Name, so those branches require sender to be a Button.
        /// </summary>
        private async Task ExecuteFunctionAsync(object sender, fn function, bool openInWindow)
        {
            try
            {
                // The jto key handler is removed before any await and added back in the finally
                // block. Key presses are therefore not handled while the device is busy, and the
                // handler is attached again on every exit path. Removing a handler that is not
                // attached does nothing.
                this.KeyDown -= this.jto;
                // Cleared here and set only in the catch block, so after the call jlo is true
                // exactly when this call ended in an exception.
                this.jlo = false;

                if (function == fn.Actual || sender == this.jqc)
                {
                    // jlf is set to the ai value of the branch taken. Content, Tools, Service and
                    // several of the button branches leave the previous value in place.
                    this.jlf = ai.Actual;
                    // Each view-opening branch passes the result of jsi for its fn value to jsh
                    // before it creates the view.
                    this.jsh(this.jsi(fn.Actual));
                    // Reading actual data yields both a raw stream and a parameter tree in
                    // dataObject. The stream goes to jyo with the button name, the tree is kept in
                    // jjh, and both feed CreateActualStructureFromDT.
                    structReadData structReadData = await this.jva(COMMAND.ReadActualData, SUB_COMMAND.None, null);
                    this.jyo(((Button)sender).Name, structReadData.memoryStream);
                    this.jjh = (PARAM.TreeStructure)structReadData.dataObject;
                    this.jji = PARAM.CreateActualStructureFromDT(structReadData.memoryStream, this.jjh, false);
                    // jtu receives only the ActualInformation part of jji, while jtt receives the
                    // whole tree, so both work from the same read before the view is built.
                    this.jtu(this.jji.ActualInformation);
                    this.jtt(this.jjh);
                    this.jjx = new dje_qAZFKFP4UQPHVU6UHNWPJJZHBT3W6UH7DHP6CT777NNB232QZEC9Q_ejd(this, this.jji);
                    if (openInWindow || this.jjv)
                    {
                        this.jjx.Show();
                        this.jjx.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Actual, this.jjx);
                    }
                }

                if (function == fn.Overview || sender == this.jqd)
                {
                    this.jlf = ai.Overview;
                    this.jsh(this.jsi(fn.Overview));
                    this.jjy = new dje_qHETZNAM43QNA2JJDJRLLCPUX7EWT5C4G77BKFA2GPDLFV92Q463A_ejd(this, true);
                    if (openInWindow || this.jjv)
                    {
                        this.jjy.Show();
                        this.jjy.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Overview, this.jjy);
                    }
                }

                if (function == fn.GprsRegistration || sender == this.jqt)
                {
                    this.jlf = ai.GprsRegistration;
                    this.jsh(this.jsi(fn.GprsRegistration));
                    // jse is awaited with null before the packet group read. The Registers and
                    // Elcor3 branches instead pass the dataKonst from their own read.
                    await this.jse(true, null);
                    structReadData structReadData = await this.jva(COMMAND.ReadPacketGroup, SUB_COMMAND.GprsRegistration, null);
                    ContentDT content = new ContentDT(structReadData.memoryStream, false);
                    // Get returns the GprsRegistration bytes from the content. An empty array
                    // means there is nothing to show, and the else branch reports bgp() through
                    // juk instead of opening a view.
                    byte[] array = content.Get(PacketGroup.GprsRegistration);
                    REGISTRACEGPRSDATA registration = new REGISTRACEGPRSDATA(array, 0u);
                    if (array.Length != 0)
                    {
                        this.jjz = new dje_qMLDW9GCXFM7GNWFKVN9TA6AJQU5MFSRQ8DSCBUHW2E4LX8HBNDXQ_ejd(this, registration);
                        if (openInWindow || this.jjv)
                        {
                            this.jjz.Show();
                            this.jjz.Activate();
                        }
                        else
                        {
                            this.jsk(fn.GprsRegistration, this.jjz);
                            // After jsk, the last item in jrf is selected. With three items this
                            // sets SelectedIndex to 2; with none it sets -1, which in WPF clears
                            // the selection.
                            this.jrf.SelectedIndex = this.jrf.Items.Count - 1;
                        }
                    }
                    else
                    {
                        this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bgp());
                    }
                }

                if (function == fn.Content || sender == this.jqr)
                {
                    this.jsh(this.jsi(fn.Content));
                    structReadData structReadData = await this.jva(COMMAND.ReadContent, SUB_COMMAND.None, null);
                    this.jyo(((Button)sender).Name, structReadData.memoryStream);
                    // The content view is built from a ContentDT over the same stream that was
                    // given to jyo, with true as the second argument; the GPRS branch passes
                    // false.
                    this.jka = new dje_qKPL2LS9B2UCLKEY23BQAHXYLHH2GHPPMT49XD87WXK6NHJRHBD2Q_ejd(this, new ContentDT(structReadData.memoryStream, true), false);
                    if (openInWindow || this.jjv)
                    {
                        this.jka.Show();
                        this.jka.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Content, this.jka);
                    }
                }

                if (function == fn.Memory || sender == this.jqs)
                {
                    this.jlf = ai.Memory;
                    this.jsh(this.jsi(fn.Memory));
                    structReadData structReadData = await this.jva(COMMAND.ReadParameters, SUB_COMMAND.None, null);
                    this.jyo(((Button)sender).Name, structReadData.memoryStream);
                    // Like Registers, Memory reads parameters and keeps the tree in jjh, but its
                    // view is built from the raw stream.
                    this.jjh = (PARAM.TreeStructure)structReadData.dataObject;
                    this.jkb = new dje_qZ229TATVWZ5ZKSVPUEMF4U9972_ejd(this, structReadData.memoryStream, false);
                    if (openInWindow || this.jjv)
                    {
                        this.jkb.Show();
                        this.jkb.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Memory, this.jkb);
                    }
                }

                if (function == fn.Settings || sender == this.jpg)
                {
                    this.jlf = ai.Settings;
                    this.jsh(this.jsi(fn.Settings));
                    // jkg is set by the Parameters branch. While jkg is non-null, the Settings
                    // view opens only after jun returns Yes to a question built from bxo(), a
                    // static text, am.la(-1429794762) and bkg(); any other answer opens nothing.
                    // Both paths pass fn.Parameters, not fn.Settings, to jsi before creating jkc.
                    if (this.jkg != null)
                    {
                        if (this.jun(string.Concat(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bxo(), dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qJFU45BF92QCBF6SZXYABT5BTBAZXFBVJU3V7REEW4P9GC7453TUQ_ejd, am.la(-1429794762), dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bkg())) == PARAM.EventReturn.Yes)
                        {
                            this.jsh(this.jsi(fn.Parameters));
                            this.jkc = new dje_qP3SC36YME46844GWLMYXFAMV43FGGRZB63MFC3VUVUKPWX54AVXQ_ejd(this);
                            if (openInWindow || this.jjv)
                            {
                                this.jkc.Show();
                                this.jkc.Activate();
                            }
                            else
                            {
                                this.jsk(fn.Settings, this.jkc);
                            }
                        }
                    }
                    else
                    {
                        this.jsh(this.jsi(fn.Parameters));
                        this.jkc = new dje_qP3SC36YME46844GWLMYXFAMV43FGGRZB63MFC3VUVUKPWX54AVXQ_ejd(this);
                        if (openInWindow || this.jjv)
                        {
                            this.jkc.Show();
                            this.jkc.Activate();
                        }
                        else
                        {
                            this.jsk(fn.Settings, this.jkc);
                        }
                    }
                }

                if (function == fn.CubeNet || sender == this.jra)
                {
                    this.jlf = ai.CubeNet;
                    this.jsh(this.jsi(fn.CubeNet));
                    structReadData structReadData = await this.jva(COMMAND.ReadSystemConstants, SUB_COMMAND.None, null);
                    this.jyo(((Button)sender).Name, structReadData.memoryStream);
                    // The CubeNet view needs both Umi_HeslaSkupin in the constants and jyj
                    // accepting the oem value. It then reads memory with a three-byte argument and
                    // gives the raw returned bytes to the view; otherwise juk shows bgm().
                    if (structReadData.dataKonst.Umi_HeslaSkupin && this.jyj(structReadData.dataKonst.oem))
                    {
                        object[] args = new object[1] { new byte[3] { 33, 3, 50 } };
                        structReadData structReadData2 = await this.jva(COMMAND.ReadMemory, SUB_COMMAND.None, args);
                        this.jkd = new dje_qTXB8JD3PKBDLDRW89ZL55E3DEPJWLPQPJXMMJ5RQ2AVR4SBWRA5Q_ejd(this, (byte[])structReadData2.dataObject);
                        if (openInWindow || this.jjv)
                        {
                            this.jkd.Show();
                            this.jkd.Activate();
                        }
                        else
                        {
                            this.jsk(fn.CubeNet, this.jkd);
                        }
                    }
                    else
                    {
                        this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bgm());
                    }
                }

                if (function == fn.Tools || sender == this.jqz)
                {
                    this.jsh(this.jsi(fn.Tools));
                    // Tools and Calibration create their views without any device read.
                    this.jke = new dje_qK7BAJTBNT6N5THERMXHZYXLKJS_ejd(this);
                    if (openInWindow || this.jjv)
                    {
                        this.jke.Show();
                        this.jke.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Tools, this.jke);
                    }
                }

                if (function == fn.Calibration || sender == this.jrb)
                {
                    this.jlf = ai.Calibration;
                    this.jsh(this.jsi(fn.Calibration));
                    this.jkf = new dje_q6B8J6CQ4RWXVFBQ384LDCWXS5WH5DQHXUAGGWF57HG3DUQYV3BXQ_ejd(this);
                    if (openInWindow || this.jjv)
                    {
                        this.jkf.Show();
                        this.jkf.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Calibration, this.jkf);
                    }
                }

                if (function == fn.Parameters || sender == this.jpn)
                {
                    this.jlf = ai.Parameters;
                    this.jsh(this.jsi(fn.Parameters));
                    // A Parameters view opens without asking only when jkc, jjw and jki are all
                    // null. Otherwise jun is asked first, and any answer other than Yes leaves jkg
                    // unchanged.
                    if (this.jkc != null || this.jjw != null || this.jki != null)
                    {
                        // openViews lists the open views. It holds jkc's text followed by one of
                        // two separators, chosen by whether jjw is open, then jjw's text with a
                        // trailing part only when jki is null. With jkc and jjw open and jki null,
                        // it holds jkc's text, am.la(-1429793638), jjw's text and
                        // am.la(-1429794298).
                        string openViews = string.Empty;
                        if (this.jkc != null)
                        {
                            openViews += dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qL6QAVPS7JXRNPF5QQK6A8C278R8F8CE63GRXX4HZDS7V59NAHBBA_ejd;
                            if (this.jjw == null)
                            {
                                openViews += am.la(-1429794762);
                            }
                            else
                            {
                                openViews += am.la(-1429793638);
                            }
                        }
                        if (this.jjw != null)
                        {
                            openViews += dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qC2JHXF2UH3JABT5PNWASLTYQ7S_ejd;
                            if (this.jki == null)
                            {
                                openViews += am.la(-1429794298);
                            }
                        }
                        if (this.jun(string.Concat(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bxo(), openViews, dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bkg())) == PARAM.EventReturn.Yes)
                        {
                            this.jkg = new dje_qUDG295XFK5PSZT9WJ34EC2RC6X_ejd(this);
                            if (openInWindow || this.jjv)
                            {
                                this.jkg.Show();
                                this.jkg.Activate();
                            }
                            else
                            {
                                // When asking was needed, Settings, Registers and Timestamp go
                                // through jsh before jsk. When no view was open, only Settings does.
                                this.jsh(this.jsi(fn.Settings));
                                this.jsh(this.jsi(fn.Registers));
                                this.jsh(this.jsi(fn.Timestamp));
                                this.jsk(fn.Parameters, this.jkg);
                            }
                        }
                    }
                    else
                    {
                        this.jkg = new dje_qUDG295XFK5PSZT9WJ34EC2RC6X_ejd(this);
                        if (openInWindow || this.jjv)
                        {
                            this.jkg.Show();
                            this.jkg.Activate();
                        }
                        else
                        {
                            this.jsh(this.jsi(fn.Settings));
                            this.jsk(fn.Parameters, this.jkg);
                        }
                    }
                }

                if (function == fn.Registers || sender == this.jpl)
                {
                    this.jlf = ai.Registers;
                    this.jsh(this.jsi(fn.Registers));
                    // Registers reads parameters, replaces jjh and awaits jse with the read's
                    // dataKonst. It then builds a DetailPage from the stream and passes it with
                    // jko to jrs before the page is shown.
                    structReadData structReadData = await this.jva(COMMAND.ReadParameters, SUB_COMMAND.None, null);
                    this.jyo(((Button)sender).Name, structReadData.memoryStream);
                    this.jjh = (PARAM.TreeStructure)structReadData.dataObject;
                    await this.jse(true, structReadData.dataKonst);
                    this.jjw = new App.Resources.DetailPage(this, structReadData.memoryStream);
                    // Within this method, jko is filled by the jps branch from the register map.
                    this.jrs(this.jjw, this.jko);
                    if (openInWindow || this.jjv)
                    {
                        this.jjw.Show();
                        this.jjw.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Registers, this.jjw);
                    }
                    // jtt runs again after the view is placed, using the tree read in this branch.
                    // jmr then receives jmz with the "Register" text, followed by the same tree.
                    this.jtt(this.jjh);
                    this.jmr.sk(this.jmz, "Register");
                    this.jmr.sn(this.jmz, this.jjh);
                    // hde is cleared only after the view has been placed and the tree has been
                    // passed on.
                    this.jjw.hde = false;
                }

                if (function == fn.Registers || sender == this.jpm)
                {
                    this.jlf = ai.Registers;
                    // With jmf set, the page is built from jmg without a file dialog; in that mode
                    // jmg is also passed to the Archive and Events views. Otherwise the user picks
                    // a file, starting in jku.
                    if (this.jmf)
                    {
                        this.jjw = new App.Resources.DetailPage(this, this.jmg);
                        // The page goes to jsk only when jlc is true and hdf is false on the new
                        // page. This block has no separate-window path.
                        if (this.jlc && !this.jjw.hdf)
                        {
                            this.jsk(fn.Registers, this.jjw);
                        }
                    }
                    else
                    {
                        OpenFileDialog openFileDialog = new OpenFileDialog();
                        openFileDialog.InitialDirectory = this.jku;
                        openFileDialog.Filter = am.la(-1429786945);
                        // ShowDialog returns a nullable bool, so comparing with true treats both
                        // false and null as no choice, and jjw stays as it was.
                        if (openFileDialog.ShowDialog() == true)
                        {
                            this.jsh(this.jsi(fn.Registers));
                            this.jjw = new App.Resources.DetailPage(this, openFileDialog.FileName);
                            if (this.jlc && !this.jjw.hdf)
                            {
                                this.jsk(fn.Registers, this.jjw);
                            }
                        }
                        openFileDialog = null;
                    }
                    // jjw can still be null here when the dialog was cancelled and no page existed
                    // before.
                    if (this.jjw != null)
                    {
                        this.jjw.hde = false;
                    }
                }

                if (function == fn.Elcor3 || sender == this.jpr)
                {
                    this.jlf = ai.Elcor3;
                    this.jsh(this.jsi(fn.Elcor3));
                    structReadData structReadData = await this.jva(COMMAND.ReadActualData, SUB_COMMAND.None, null);
                    this.jyo(((Button)sender).Name, structReadData.memoryStream);
                    this.jjh = (PARAM.TreeStructure)structReadData.dataObject;
                    // Umi_ELCOR3 in the tree's SystemData decides the path. Without it, an
                    // exception carrying the ELCOR2_VARIANTA resource text is thrown, and the
                    // catch block passes it to jwj.
                    if (this.jjh.SystemData.Umi_ELCOR3)
                    {
                        await this.jse(true, structReadData.dataKonst);
                        // A view is created only while jkh is null. The new view is kept in a
                        // local variable and is not assigned to jkh here.
                        if (this.jkh == null)
                        {
                            dje_qTU5LYJNL26F8LU3ZRJXKHSLW7QREZQ4X6FLNMEGR9LMZKGYMQEJA_ejd elcorView = new dje_qTU5LYJNL26F8LU3ZRJXKHSLW7QREZQ4X6FLNMEGR9LMZKGYMQEJA_ejd(this, this.jjh, this.jko);
                            if (openInWindow || this.jjv)
                            {
                                elcorView.Show();
                                elcorView.Activate();
                            }
                            else
                            {
                                this.jsk(fn.Elcor3, elcorView);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception(PARAM.resourceManager.GetString("ELCOR2_VARIANTA"));
                    }
                }

                if (sender == this.jps)
                {
                    this.jsh(this.jsi(fn.Elcor3));
                    // jko starts as an empty 25-element array and is replaced by jsf's result once
                    // the register map is read. If a read in between throws, jko keeps the empty
                    // array.
                    this.jko = new i[25];
                    structReadData structReadData = await this.jva(COMMAND.ReadRegisterMap, SUB_COMMAND.None, null);
                    this.jkp = (byte[])structReadData.dataObject;
                    ((ElgasIIDriver)(object)this.jjl).requestFactory.elgasIIDevice.ConstParam = null;
                    structReadData structReadData2 = await this.jva(COMMAND.ReadSystemConstants, SUB_COMMAND.None, null);
                    PARAM.SYSTEMDATAKONST dataKonst = structReadData2.dataKonst;
                    if (this.jmr.sl(this.jnc, "Register"))
                    {
                        this.jmr.sq(this.jnc, dataKonst, this.jkp);
                    }
                    else
                    {
                        this.jmr.sq(this.jnc, dataKonst, this.jkp);
                    }
                    this.jko = this.jsf(this.jkp);
                    // Every element whose ig is not null adds one line: its trimmed text, then
                    // CRLF. With ig values " A ", null and "B", the text is "A\r\nB\r\n". The
                    // message joins bma(), am.la(-1429794762), a static text, am.la(-1429787385)
                    // and this list.
                    string text = string.Empty;
                    for (int index = 0; index < this.jko.Length; index++)
                    {
                        if (this.jko[index].ig != null)
                        {
                            text = text + this.jko[index].ig.Trim() + "\r\n";
                        }
                    }
                    this.juk(string.Concat(new string[]
                    {
                        dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bma(),
                        am.la(-1429794762),
                        dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_q7B6GGB62MKA7HRHPZJMBHKXPX2_ejd,
                        am.la(-1429787385),
                        text
                    }));
                }

                if (sender == this.jpt)
                {
                    this.jsh(this.jsi(fn.Timestamp));
                    structReadData structReadData = await this.jva(COMMAND.ReadTimestamp, SUB_COMMAND.None, null);
                    // For ReadTimestamp, dataObject must be a ElgasIIReadTimestamp6CResponse.
                    this.jki = new dje_qXWU5VW8FESSXTWC68GTLC7MK83_ejd(((ElgasIIReadTimestamp6CResponse)structReadData.dataObject).Time, this);
                    // jki holds this view, and the Parameters branch asks before opening while it
                    // is non-null.
                    if (openInWindow || this.jjv)
                    {
                        this.jki.Show();
                        this.jki.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Timestamp, this.jki);
                    }
                }

                if (sender == this.jqj)
                {
                    this.jlf = ai.Archive;
                    this.jsh(this.jsi(fn.Archive));
                    // Archive and Events pass jmg to the constructor when jmf is set and use the
                    // one-argument constructor otherwise.
                    if (this.jmf)
                    {
                        this.jkj = new dje_qKXJGB2MZPRTPHZ9VUBJ235URUFFBRLBA478Y4PA94LLMH6R8UDSQ_ejd(this, this.jmg);
                    }
                    else
                    {
                        this.jkj = new dje_qKXJGB2MZPRTPHZ9VUBJ235URUFFBRLBA478Y4PA94LLMH6R8UDSQ_ejd(this);
                    }
                    if (openInWindow || this.jjv)
                    {
                        this.jkj.Show();
                        this.jkj.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Archive, this.jkj);
                    }
                }

                if (sender == this.jqk)
                {
                    this.jlf = ai.Events;
                    this.jsh(this.jsi(fn.Events));
                    if (this.jmf)
                    {
                        this.jkk = new dje_qXAVF96V5D3JS4QTFX8397KMFFT5TPD4QKB6R8XFLGURG8QECFNNA_ejd(this, this.jmg);
                    }
                    else
                    {
                        this.jkk = new dje_qXAVF96V5D3JS4QTFX8397KMFFT5TPD4QKB6R8XFLGURG8QECFNNA_ejd(this);
                    }
                    if (openInWindow || this.jjv)
                    {
                        this.jkk.Show();
                        this.jkk.Activate();
                    }
                    else
                    {
                        this.jsk(fn.Events, this.jkk);
                    }
                }

                if (sender == this.jqm)
                {
                    PARAM.MODBUSMAPADATA modbusMap = new PARAM.MODBUSMAPADATA();
                    // modbusMap is a new MODBUSMAPADATA passed by reference. The dialog is shown
                    // modally only when dyw(false) returns true, and dyg is disabled before that.
                    dje_qDMC6N7LYVRW83KZXQKEJCB4QVA849AJUKFMPLJJKNH6EGJGX2VBA_ejd mapDialog = new dje_qDMC6N7LYVRW83KZXQKEJCB4QVA849AJUKFMPLJJKNH6EGJGX2VBA_ejd(this, ref modbusMap);
                    if (mapDialog.dyw(false))
                    {
                        mapDialog.dyg.IsEnabled = false;
                        mapDialog.ShowDialog();
                    }
                }

                if (function == fn.Service || sender == this.jqu)
                {
                    this.jsh(this.jsi(fn.Service));
                    this.jkl = new dje_qR6MZ52DVMC9BCZCDLFKM79KQXH3WV5RHEBFH8L2MTNZR6CFL766Q_ejd(this);
                    // Service always goes to jsk; openInWindow and jjv are not consulted here.
                    this.jsk(fn.Service, this.jkl);
                }

                if (sender == this.jpw)
                {
                    // The && chain stops early, so jun is asked only when jkr exists and its
                    // AdresaDownloadu is above zero. If jkr is null, the address is 0, or the
                    // answer is not Yes, the factory-key path runs instead.
                    if (this.jkr != null && this.jkr.AdresaDownloadu > 0u && this.jun(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bkh()) == PARAM.EventReturn.Yes)
                    {
                        await this.jva(COMMAND.Download, SUB_COMMAND.None, new object[1] { this.jkr });
                        this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.ate());
                    }
                    else
                    {
                        string factoryKey = string.Empty;
                        // With jeTovarniKlic set, the key comes from the dialog's cdk. If creating
                        // or showing that dialog throws, the catch falls back to picking a file.
                        // Otherwise a file is picked directly and its full path is used.
                        if (HASP.HaspInfo.jeTovarniKlic)
                        {
                            try
                            {
                                dje_q2U72ZVX2LRS6X7V8P7MRFE2MY3HVHW2H62FUGRVDVWGRDCFVR7UQ_ejd keyDialog = new dje_q2U72ZVX2LRS6X7V8P7MRFE2MY3HVHW2H62FUGRVDVWGRDCFVR7UQ_ejd(this);
                                if (keyDialog.ShowDialog() == true)
                                {
                                    factoryKey = keyDialog.cdk;
                                }
                            }
                            catch
                            {
                                OpenFileDialog openFileDialog = new OpenFileDialog();
                                openFileDialog.InitialDirectory = this.jku;
                                openFileDialog.Filter = am.la(-1429784792);
                                if (openFileDialog.ShowDialog() == true)
                                {
                                    factoryKey = Path.GetFullPath(openFileDialog.FileName);
                                }
                            }
                        }
                        else
                        {
                            OpenFileDialog openFileDialog = new OpenFileDialog();
                            openFileDialog.InitialDirectory = this.jku;
                            openFileDialog.Filter = am.la(-1429784792);
                            if (openFileDialog.ShowDialog() == true)
                            {
                                factoryKey = Path.GetFullPath(openFileDialog.FileName);
                            }
                        }
                        // Nothing is written when no key or file was chosen. After a write, jkr is
                        // cleared, so the next run of this branch skips the download test.
                        if (factoryKey != string.Empty)
                        {
                            await this.jva(COMMAND.WriteFactoryKey, SUB_COMMAND.None, new object[1] { factoryKey });
                            this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.ate());
                            this.jkr = null;
                        }
                    }
                }

                if (sender == this.jpu)
                {
                    // Each service-command button sends its command with no arguments and shows
                    // bma() through juk once jva completes. If jva throws, no message is shown.
                    await this.jva(COMMAND.ServiceCommand15, SUB_COMMAND.None, null);
                    this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bma());
                }

                if (sender == this.jpv)
                {
                    await this.jva(COMMAND.ServiceCommand18, SUB_COMMAND.None, null);
                    this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bma());
                }

                if (sender == this.jqe || sender == this.joh)
                {
                    // For jqe the argument array holds one null element. For joh it holds a
                    // Cas_Od_Do chosen in the range dialog, and cancelling that dialog clears
                    // proceed so no command is sent.
                    object[] args = new object[1];
                    bool proceed = true;
                    if (sender == this.joh)
                    {
                        dje_qYECZNQE32HXBB9TRN38RRXHVP3FLCKYPJJ9EL56669XYZZWYMNUA_ejd rangeDialog = new dje_qYECZNQE32HXBB9TRN38RRXHVP3FLCKYPJJ9EL56669XYZZWYMNUA_ejd(this);
                        if (rangeDialog.ShowDialog() == true)
                        {
                            Cas_Od_Do range = default(Cas_Od_Do);
                            // When kmm is set, the range spans from Constants.MIN_TIME_VALUE to
                            // DateTime.MaxValue; otherwise both bounds are copied from the
                            // dialog's kml.
                            if (rangeDialog.klt.kmm)
                            {
                                range.casOd = Constants.MIN_TIME_VALUE;
                                range.casDo = DateTime.MaxValue;
                            }
                            else
                            {
                                range.casOd = rangeDialog.klt.kml.casOd;
                                range.casDo = rangeDialog.klt.kml.casDo;
                            }
                            args = new object[1];
                            args[0] = range;
                        }
                        else
                        {
                            proceed = false;
                        }
                    }
                    if (proceed)
                    {
                        await this.jva(COMMAND.ReadProductionLog, SUB_COMMAND.None, args);
                        // After the read, the driver's device holds a file name in nameDTfile. A
                        // non-empty name is moved within jku to a name with "_vyrobni_akce_" and
                        // jwm's stamp inserted before the extension, so "log.dt" becomes jku +
                        // "log_vyrobni_akce_" + jwm(now) + ".dt". jku is joined by plain
                        // concatenation, so it must end with a path separator.
                        if (((ElgasIIDriver)(object)this.jjl).requestFactory.elgasIIDevice.nameDTfile != string.Empty)
                        {
                            string text = ((ElgasIIDriver)(object)this.jjl).requestFactory.elgasIIDevice.nameDTfile;
                            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(text);
                            string extension = Path.GetExtension(text);
                            string text2 = string.Concat(new string[] { this.jku, fileNameWithoutExtension, "_vyrobni_akce_", this.jwm(DateTime.Now), extension });
                            // File.Move throws if the target already exists. That exception goes
                            // to the catch block, and jvz is skipped.
                            File.Move(this.jku + text, text2);
                            this.jvz(text2, string.Empty);
                        }
                    }
                }

                if (sender == this.jql)
                {
                    // Only files directly in jkv whose names contain am.la(-1429786973) are kept,
                    // sorted by LastWriteTime with the newest first. files[0] is therefore the
                    // most recent match when jxw accepts the array.
                    FileInfo[] files = new DirectoryInfo(this.jkv).EnumerateFiles()
                        .Where((FileInfo k) => k.Name.Contains(am.la(-1429786973)))
                        .OrderByDescending((FileInfo k) => k.LastWriteTime)
                        .ToArray();
                    if (this.jxw(files))
                    {
                        this.jyk(files[0].FullName);
                    }
                }

                if (sender == this.jrc)
                {
                    // An open DetailPage is awaited through iur before jvr(true) runs.
                    if (this.jjw != null)
                    {
                        await this.jjw.iur();
                    }
                    // haspInfo is read before jvr(true), and jvs runs only when its VariantaSW
                    // equals HASP.HaspInfo.VariantaSW afterwards.
                    var haspInfo = HASP.HaspInfo;
                    this.jvr(true);
                    if (HASP.HaspInfo.VariantaSW == haspInfo.VariantaSW)
                    {
                        this.jvs();
                    }
                }

                if (sender == this.jrd)
                {
                    this.jkm = new dje_qRVQFZWVVDQ2EZ7DXWNTXZHHQDF3DRK8LHWTYNDBW4BPFKUX8SL8A_ejd(this);
                    // jkm keeps the dialog after ShowDialog returns.
                    this.jkm.ShowDialog();
                }

                if (sender == this.jnx || sender == this.jpx)
                {
                    structReadData structReadData = await this.jva(COMMAND.ReadAssemblyInfo, SUB_COMMAND.None, null);
                    // When OutOfFactoryAssembly is 0, a ReadFactoryInfo result replaces the
                    // assembly info before the dialog is built, and only that path passes a stream
                    // to jyo. The dialog gets true, false here, while the jnw branch opens the
                    // same type with false, false.
                    if (((VyrobniInformaceFabric)structReadData.dataObject).OutOfFactoryAssembly == 0)
                    {
                        structReadData = await this.jva(COMMAND.ReadFactoryInfo, SUB_COMMAND.None, null);
                        this.jyo(((Button)sender).Name, structReadData.memoryStream);
                    }
                    dje_qJFL6P4HAZBX3WD6GEDEQ982H3SFJ8XSHH74UF26E7J6E9H3QBXYA_ejd infoDialog = new dje_qJFL6P4HAZBX3WD6GEDEQ982H3SFJ8XSHH74UF26E7J6E9H3QBXYA_ejd(this, (VyrobniInformaceFabric)structReadData.dataObject, true, false, structReadData.dataKonst);
                    infoDialog.ShowDialog();
                }

                if (sender == this.jnw)
                {
                    structReadData structReadData = await this.jva(COMMAND.ReadFactoryInfo, SUB_COMMAND.None, null);
                    this.jyo(((Button)sender).Name, structReadData.memoryStream);
                    dje_qJFL6P4HAZBX3WD6GEDEQ982H3SFJ8XSHH74UF26E7J6E9H3QBXYA_ejd infoDialog = new dje_qJFL6P4HAZBX3WD6GEDEQ982H3SFJ8XSHH74UF26E7J6E9H3QBXYA_ejd(this, (VyrobniInformaceFabric)structReadData.dataObject, false, false, structReadData.dataKonst);
                    infoDialog.ShowDialog();
                }

                if (sender == this.job)
                {
                    dje_qA3TPXZFUXDAM9A2WKHVZ6M3BBR527LVJV3ND7H7EZKTWSDXA3EAA_ejd boardDialog = new dje_qA3TPXZFUXDAM9A2WKHVZ6M3BBR527LVJV3ND7H7EZKTWSDXA3EAA_ejd(this, y.DeskaOtisteno, null, 0);
                    if (boardDialog.ShowDialog() == true)
                    {
                        // factoryInfo is an object array backed by VyrobniInformaceFabric[].
                        // Storing dataObject into factoryInfo[0] therefore requires its runtime
                        // type to be VyrobniInformaceFabric; otherwise an
                        // ArrayTypeMismatchException is thrown.
                        object[] factoryInfo = new VyrobniInformaceFabric[1] { new VyrobniInformaceFabric() };
                        ((VyrobniInformaceFabric)factoryInfo[0]).VyrobniCisloDesky = boardDialog.dcy.ddn;
                        structReadData structReadData = await this.jva(COMMAND.ReadFactoryInfo, SUB_COMMAND.None, factoryInfo);
                        // The read result replaces the element, so the board serial from the
                        // dialog is set again on it before SignPcb. The bytes returned by SignPcb
                        // are applied with SignPCB on the same object, which is then passed to
                        // PrintLabel.
                        factoryInfo[0] = structReadData.dataObject;
                        ((VyrobniInformaceFabric)factoryInfo[0]).VyrobniCisloDesky = boardDialog.dcy.ddn;
                        structReadData structReadData2 = await this.jva(COMMAND.SignPcb, SUB_COMMAND.None, factoryInfo);
                        ((VyrobniInformaceFabric)factoryInfo[0]).SignPCB((byte[])structReadData2.dataObject);
                        await this.jva(COMMAND.PrintLabel, SUB_COMMAND.None, factoryInfo);
                        this.juk("Štítek byl vytisknut.");
                    }
                }

                if (sender == this.joq)
                {
                    // jjh is replaced with the newly read tree before the window is created, and
                    // the window takes only this as its argument.
                    structReadData structReadData = await this.jva(COMMAND.ReadParameters, SUB_COMMAND.None, null);
                    this.jjh = (PARAM.TreeStructure)structReadData.dataObject;
                    dje_q968JCF4WWJ47YKLR4S9M7ULWVAWHQRKEBU3BFCVGDKXVXE63RJ6Q_ejd parametersWindow = new dje_q968JCF4WWJ47YKLR4S9M7ULWVAWHQRKEBU3BFCVGDKXVXE63RJ6Q_ejd(this);
                    parametersWindow.Show();
                }

                if (sender == this.jny)
                {
                    dje_q63VMG9HDT6AXFM42Z7V2Q5QHZ3J534U8XNLQAR7PEULAS54VLU7TDH4JVEYFLE977JPAVRCXEJ94C_ejd window = new dje_q63VMG9HDT6AXFM42Z7V2Q5QHZ3J534U8XNLQAR7PEULAS54VLU7TDH4JVEYFLE977JPAVRCXEJ94C_ejd(this);
                    window.Show();
                }

                if (sender == this.joc)
                {
                    // A one-element array holding a six-byte request is passed to ReadChip. Only
                    // the first 28 bytes of the reply go to jxh, and Take returns fewer bytes
                    // without error if the reply is shorter.
                    object[] chipRequest = new byte[1][] { new byte[6] { 0, 1, 224, 15, 48, 0 } };
                    structReadData structReadData = await this.jva(COMMAND.ReadChip, SUB_COMMAND.None, chipRequest);
                    this.jyo(((Button)sender).Name, structReadData.memoryStream);
                    if (this.jxh(((byte[])structReadData.dataObject).Take(28).ToArray()))
                    {
                        this.jum("Emeter je připojen");
                    }
                    else
                    {
                        this.juk("žádný ohlas");
                    }
                }

                if (sender == this.jod)
                {
                    dje_qLHBWNA96XJ6A7ETZKLYYVF2NA9BMDWJEDJF9CW7GXVY38VWWVRWQ_ejd dialog = new dje_qLHBWNA96XJ6A7ETZKLYYVF2NA9BMDWJEDJF9CW7GXVY38VWWVRWQ_ejd(this);
                    dialog.ShowDialog();
                }

                if (sender == this.joe)
                {
                    // joe and jof open the same dialog type and differ only in the bool argument,
                    // false or true.
                    dje_qBTNVBEV64CAMBZEBP8BVBBG8PZRW48FXZ2S75FAB7PPJ58F7GJWQ_ejd dialog = new dje_qBTNVBEV64CAMBZEBP8BVBBG8PZRW48FXZ2S75FAB7PPJ58F7GJWQ_ejd(this, false);
                    dialog.ShowDialog();
                }

                if (sender == this.jof)
                {
                    dje_qBTNVBEV64CAMBZEBP8BVBBG8PZRW48FXZ2S75FAB7PPJ58F7GJWQ_ejd dialog = new dje_qBTNVBEV64CAMBZEBP8BVBBG8PZRW48FXZ2S75FAB7PPJ58F7GJWQ_ejd(this, true);
                    dialog.ShowDialog();
                }

                if (sender == this.joa)
                {
                    await this.jva(COMMAND.ServiceCommand57, SUB_COMMAND.None, null);
                    this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bma());
                }

                if (sender == this.jok)
                {
                    await this.jva(COMMAND.ServiceCommand58, SUB_COMMAND.None, null);
                    this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bma());
                }

                if (sender == this.jol)
                {
                    await this.jva(COMMAND.ServiceCommand63, SUB_COMMAND.None, null);
                    this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bma());
                }

                if (sender == this.joj)
                {
                    await this.jva(COMMAND.ServiceCommand62, SUB_COMMAND.None, null);
                    this.juk(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bma());
                }

                if (sender == this.jom || sender == this.jon)
                {
                    object[] args = new object[1];
                    // SetMode gets one byte as its argument: 1 for jom and 0 for jon.
                    args[0] = (sender == this.jom) ? (byte)1 : (byte)0;
                    await this.jva(COMMAND.SetMode, SUB_COMMAND.None, args);
                }
            }
            catch (Exception ex)
            {
                // An exception from any branch, including one from jva, sets jlo, goes to jwj and
                // clears jmd. The method does not rethrow.
                this.jlo = true;
                this.jwj(ex);
                this.jmd = null;
            }
            finally
            {
                // Runs on success and on failure. jtt is called with jjh only when jkp is also
                // non-null; within this method jkp is assigned only by the jps branch. Then jnq
                // and jnr are collapsed, the key handler is reattached, and jtx runs last.
                if (this.jjh != null && this.jkp != null)
                {
                    this.jtt(this.jjh);
                }
                this.jnq.Visibility = Visibility.Collapsed;
                this.jnr.Visibility = Visibility.Collapsed;
                this.KeyDown += this.jto;
                this.jtx();
            }
        }
    }
}
