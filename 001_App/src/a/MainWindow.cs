/*
 * Builds the main window's startup state in the constructor. It first hooks a process-wide crash
 * handler. It then creates per-user folders under the Personal folder and increments a start
 * counter in programSettingTable, saving that table as XML. Next it applies the UI language chosen
 * by the stored setting and loads the XAML components. It configures branding through jxb, picked
 * by the process's friendly name, and checks the key serial number for one OEM version. Finally it
 * saves four more tables and sets toolbar visibility, tooltips and the title. Most fields are
 * shared state read and written by other members of this partial class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace a
{
    public sealed partial class MainWindow : Window, IComponentConnector, IStyleConnector
    {
        #region Variable

        /// <summary>
        /// Pristup do pameti s datami o zarizeni
        /// </summary>
        public Telves.Comms.Core.DataFabric.DATETIMEFabric dateTimeFabric;

        /// <summary>
        /// Veskere argumenty o stavu aktivniho procesu
        /// </summary>
        private Telves.Comms.Core.DataFabric.PARAM.MyProgressChangedEventArgs progressArgs;

        /// <summary>
        /// Tady je typ komunikacnich kanalu. Muze byt Serial/Bluetooth/USB/DLMS pres Serial/DLMS pres GPRS/M-bus 
        /// </summary>
        public e.i[] communicationChannels;

        /// <summary>
        /// Obsahuje vsechny panely s vyrobci. Takze Tabulce Electricity Vendor
        /// </summary>
        private List<System.Windows.Controls.TabItem> vendorTabs;

        /// <summary>
        /// Jazyk v reportu. Pri copy do schranky a pri naslednem vlozeni v jinem room probihne prepis textu
        /// </summary>
        public string reportLanguage;

        /// <summary>
        /// Celkovy strom zarizeni
        /// </summary>
        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure deviceTree;

        /// <summary>
        /// CultureInfo prohledavace
        /// </summary>
        public CultureInfo currentCulture;

        /// <summary>
        /// Handed to jwg near the end of the constructor, and jwg's result goes straight to jwh.
        /// </summary>
        internal MemoryStream exchangeStream;

        /// <summary>
        /// TypElektroměru v pripade wizardu elektromeru
        /// </summary>
        internal string meterType;

        /// <summary>
        /// OEM_Version vyrabeneho elektromeru
        /// </summary>
        internal Telves.Comms.Core.Enums.OEM_Version oemVersion;

        /// <summary>
        /// Nazev aplikace
        /// </summary>
        internal string applicationName;

        internal e.z ipv4Driver;

        /// <summary>
        /// Atribut pro ukazatel na vybrany radek, pokud se jedna o wizard
        /// </summary>
        internal object selectedWizardRow;

        /// <summary>
        /// Atribut, pokud se jedna o aktualizaci FW. V pripade hodnoty true se bude verze v poli zmenovat v aktualizacnim souboru
        /// </summary>
        internal bool isFirmwareUpdate;

        /// <summary>
        /// Promena obsluhujici zmenu jazyka v GUI a v reportu
        /// </summary>
        public bn languageSwitcher;

        public string extraText1;

        public string extraText2;

        public string extraText3;

        public string extraText4;

        public string extraText5;

        public string extraText6;

        /// <summary>
        /// Set in the constructor from the same prefix and logFolder as installer32BitPath; the two
        /// paths differ only in their final suffix.
        /// </summary>
        public string installer16BitPath;

        public string installer32BitPath;

        public string extraText7;

        private bool stateFlag = false;

        /// <summary>
        /// Created once with the window and never replaced, because the field is readonly.
        /// </summary>
        private readonly Telves.Comms.Win.Channels.CommunicationChannelFactory channelFactory = new Telves.Comms.Win.Channels.CommunicationChannelFactory();

        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure treeStructure = null;

        /// <summary>
        /// Atributy ohledne OBISCodu
        /// </summary>
        public Telves.Comms.Core.DataFabric.PARAM.ActualStructure actualStructure = null;

        /// <summary>
        /// Atribut pro hlavni Device driver Serial comunikacniho kanalu
        /// </summary>
        internal Telves.Comms.Core.Drivers.IDeviceDriver serialDeviceDriver = null;

        private int stepIndex = 0;

        /// <summary>
        /// Each table starts empty. The constructor expects programSettingTable to be filled by jsm
        /// before it reads Rows[0]. It passes four of the others to jvk and writes them to XML, and
        /// it replaces instrumentationTable with the result of jsz.
        /// </summary>
        public DataTable deviceSettingTable = new DataTable();
        public DataTable addressTable = new DataTable();
        public DataTable protocolTable = new DataTable();
        public DataTable programSettingTable = new DataTable();
        public DataTable auxiliaryTable = new DataTable();
        public DataTable tableDetailTable = new DataTable();
        public DataTable instrumentationTable = new DataTable();

        public bool flag1 = false;
        public bool flag2 = false;

        /// <summary>
        /// All child window references start as null; the constructor creates none of them.
        /// </summary>
        public App.Resources.DetailPage childWindow01 = null;
        public dje_qAZFKFP4UQPHVU6UHNWPJJZHBT3W6UH7DHP6CT777NNB232QZEC9Q_ejd childWindow02 = null;
        public dje_qHETZNAM43QNA2JJDJRLLCPUX7EWT5C4G77BKFA2GPDLFV92Q463A_ejd childWindow03 = null;
        public dje_qMLDW9GCXFM7GNWFKVN9TA6AJQU5MFSRQ8DSCBUHW2E4LX8HBNDXQ_ejd childWindow04 = null;
        public dje_qKPL2LS9B2UCLKEY23BQAHXYLHH2GHPPMT49XD87WXK6NHJRHBD2Q_ejd childWindow05 = null;
        public dje_qZ229TATVWZ5ZKSVPUEMF4U9972_ejd childWindow06 = null;
        public dje_qP3SC36YME46844GWLMYXFAMV43FGGRZB63MFC3VUVUKPWX54AVXQ_ejd childWindow07 = null;
        public dje_qTXB8JD3PKBDLDRW89ZL55E3DEPJWLPQPJXMMJ5RQ2AVR4SBWRA5Q_ejd childWindow08 = null;
        public dje_qK7BAJTBNT6N5THERMXHZYXLKJS_ejd childWindow09 = null;
        public dje_q6B8J6CQ4RWXVFBQ384LDCWXS5WH5DQHXUAGGWF57HG3DUQYV3BXQ_ejd childWindow10 = null;
        public dje_qUDG295XFK5PSZT9WJ34EC2RC6X_ejd childWindow11 = null;
        public dje_qTU5LYJNL26F8LU3ZRJXKHSLW7QREZQ4X6FLNMEGR9LMZKGYMQEJA_ejd childWindow12 = null;
        public dje_qXWU5VW8FESSXTWC68GTLC7MK83_ejd childWindow13 = null;
        public dje_qKXJGB2MZPRTPHZ9VUBJ235URUFFBRLBA478Y4PA94LLMH6R8UDSQ_ejd childWindow14 = null;
        public dje_qXAVF96V5D3JS4QTFX8397KMFFT5TPD4QKB6R8XFLGURG8QECFNNA_ejd childWindow15 = null;
        public dje_qR6MZ52DVMC9BCZCDLFKM79KQXH3WV5RHEBFH8L2MTNZR6CFL766Q_ejd childWindow16 = null;
        public dje_qRVQFZWVVDQ2EZ7DXWNTXZHHQDF3DRK8LHWTYNDBW4BPFKUX8SL8A_ejd childWindow17 = null;
        public dje_qMR8SPVCB2X6ZP9MGDXA5AWNXE4HAXNX2FHSUGHNN5NGAWVYHLQ9Q_ejd childWindow18 = null;

        public byte[] receivedData = null;
        public fz transferState = default(fz);
        private Telves.Comms.Core.DataFabric.INFORMACEDOWNLOADU downloadInfo = null;

        /// <summary>
        /// Assigned first in the constructor, from jtv called with an empty string.
        /// </summary>
        public string initialText = string.Empty;
        /// <summary>
        /// After the constructor runs, documentsFolder is the application folder under the Personal
        /// folder. The log, setting and database folders are that path plus fixed suffixes, and
        /// each of them has been created.
        /// </summary>
        public string documentsFolder = string.Empty;
        public string logFolder = string.Empty;
        public string settingFolder = string.Empty;
        public string databaseFolder = string.Empty;

        public dje_qUAS3U8W9XNHDBJTAUQ22C93XSDHQC8SBEZ3XMSMAC3T45U7UQ2BQ_ejd helperWindow = null;

        public string titleSuffix1 = string.Empty;
        public string titleSuffix2 = string.Empty;

        public bool flag3 = false;
        public bool flag4 = true;

        /// <summary>
        /// Created with the window but not started or configured in the constructor.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();

        public System.Windows.Controls.Button activeButton = null;
        public e.ai activeOperation = (e.ai)(-1);

        private int counter = 0;
        /// <summary>
        /// Holds the start count after the constructor runs: the stored value plus one. A stored 4
        /// becomes 5, and 5 is written back to every row.
        /// </summary>
        public int startCount = 0;

        public fn currentMode = (fn)10;
        public fp modeState = default(fp);

        public bool flag5 = false;
        public bool flag6 = false;
        public bool flag7 = false;
        public bool isInitialized = false;
        public bool flag8 = false;

        /// <summary>
        /// Nazev vyskakovaciho okna
        /// </summary>
        internal string popupTitle = string.Empty;
        internal string windowCaption = string.Empty;

        internal System.Windows.Controls.Image image = new System.Windows.Controls.Image();
        internal System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();

        /// <summary>
        /// The same am.la argument is passed as jxb's tenth argument in the e.hd[0], e.hd[3] and
        /// e.hd[4] branches.
        /// </summary>
        internal string helpPage = am.la(-1429798395);
        internal string text1 = string.Empty;
        internal bool flag9 = false;
        internal string text2 = string.Empty;
        internal bool flag10 = false;
        internal ushort? optionalValue = default(ushort?);
        internal string text3 = string.Empty;
        internal bool flag11 = true;
        internal bool flag12 = false;
        internal byte[] buffer = null;
        internal int number = 0;
        internal string text4 = string.Empty;
        internal string text5 = string.Empty;

        public fq optionState = default(fq);
        public e.r record = default(e.r);

        /// <summary>
        /// Detail vybraného elektroměru
        /// </summary>
        public Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure selectedMeterNode = null;

        /// <summary>
        /// Pokud jsou nevyhovující data pri SetupSoftware verze 1.8.0.1
        /// </summary>
        public Telves.Comms.Core.Devices.ElgasIIDevice invalidDataDevice = null;
        #endregion

        #region Public Vzlastnost

        /// <summary>
        /// isRestricted is only used negated, as the argument to jvr.
        /// </summary>
        public MainWindow(bool isRestricted)
        {
            // Registered before anything else so that an exception thrown later in construction,
            // or at any time afterwards, is passed to jwk before the process ends.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler((sender, args) =>
            {
                Exception exception = (Exception)args.ExceptionObject;

                jwk(exception);

                // Environment.Exit terminates the process at once with exit code -1, so nothing
                // after the handler runs.
                Environment.Exit(-1);
            });

            this.WindowState = System.Windows.WindowState.Maximized;
            // Set before InitializeComponent so the setting is already in place when the XAML
            // controls are created.
            DevExpress.Xpf.Core.ApplicationThemeHelper.UseLegacyDefaultTheme = true;

            initialText = jtv(string.Empty);
            documentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // Directory.CreateDirectory also creates missing parent folders and does nothing if
            // the folder already exists, so repeated starts are harmless.
            System.IO.Directory.CreateDirectory(documentsFolder + am.la(-1429787642) + jrl() + am.la(-1429787618));
            documentsFolder = documentsFolder + am.la(-1429787642) + jrl() + am.la(-1429787642);

            // The three folder fields start as empty strings, so each concatenation yields
            // documentsFolder followed by its own suffix.
            logFolder = logFolder + documentsFolder + am.la(-1429787606);
            settingFolder = settingFolder + documentsFolder + am.la(-1429787610);
            databaseFolder = databaseFolder + documentsFolder + am.la(-1429787599);

            System.IO.Directory.CreateDirectory(logFolder);
            System.IO.Directory.CreateDirectory(settingFolder);
            System.IO.Directory.CreateDirectory(databaseFolder);

            installer16BitPath = am.la(-1429787560) + logFolder + am.la(-1429787544);
            installer32BitPath = am.la(-1429787560) + logFolder + am.la(-1429787535);

            // programSettingTable is created empty, so it must hold at least one row by the time
            // Rows[0] is read below, or an IndexOutOfRangeException is thrown; jsm is the only
            // call made before that read.
            jsm();

            vendorTabs = new System.Collections.Generic.List<System.Windows.Controls.TabItem>();

            // Field<int> throws if the cell holds DBNull, so the column needs a value in the first
            // row.
            startCount = System.Data.DataRowExtensions.Field<int>(programSettingTable.Rows[0], am.la(-1429787515));
            startCount++;
            // Writes the new count to every row so that all rows agree, even though only the first
            // row is read.
            foreach (DataRow row in programSettingTable.Rows)
            {
                System.Data.DataRowExtensions.SetField<int>(row, am.la(-1429787515), startCount);
            }

            //  Ty datove tabulky fisicky zapise do souboru na disku
            programSettingTable.TableName = am.la(-1429790578);
            // WriteXml throws when TableName is empty, hence the assignment just before.
            // WriteSchema stores the column types with the data so the file can be read back
            // typed.
            programSettingTable.WriteXml(databaseFolder + am.la(-1429790573), System.Data.XmlWriteMode.WriteSchema);

            // Set only after the incremented start count has been saved.
            isInitialized = true;

            int language = System.Data.DataRowExtensions.Field<int>(programSettingTable.Rows[0], am.la(-1429787488));

            // On the first start (startCount equals 1) with applicationName matching e.hd[1],
            // language is forced to 2 and saved, overriding the stored value.
            if (applicationName == e.hd[1] && startCount == 1)
            {
                language = 2;

                foreach (DataRow row in programSettingTable.Rows)
                {
                    System.Data.DataRowExtensions.SetField<int?>(row, am.la(-1429787488), language);
                }

                //  Ty datove tabulky fisicky zapise do souboru na disku
                programSettingTable.TableName = am.la(-1429790578);
                programSettingTable.WriteXml(databaseFolder + am.la(-1429790573), System.Data.XmlWriteMode.WriteSchema);
            }

            // Maps the stored language number to a jwy call. Most cases pass the second argument
            // -1429794679, while cases 1 and 16 and the default pass -1429794010. Cases 11 and 12
            // call nothing, leaving the culture as it was. The first argument in case 2 is the
            // same string that the CurrentCulture.Name check compares against further down.
            switch (language)
            {
                case 0:
                    jwy(am.la(-1429787451), am.la(-1429794679));
                    break;

                case 1:
                    jwy(am.la(-1429787439), am.la(-1429794010));
                    break;

                case 2:
                    jwy(am.la(-1429787411), am.la(-1429794679));
                    break;

                case 3:
                    jwy(am.la(-1429787418), am.la(-1429794679));
                    break;

                case 4:
                    jwy(am.la(-1429787393), am.la(-1429794679));
                    break;

                case 5:
                    jwy(am.la(-1429777656), am.la(-1429794679));
                    break;

                case 6:
                    jwy(am.la(-1429777660), am.la(-1429794679));
                    break;

                case 7:
                    jwy(am.la(-1429777635), am.la(-1429794679));
                    break;

                case 8:
                    jwy(am.la(-1429777623), am.la(-1429794679));
                    break;

                case 9:
                    jwy(am.la(-1429777630), am.la(-1429794679));
                    break;

                case 10:
                    jwy(am.la(-1429777605), am.la(-1429794679));
                    break;

                case 11:
                case 12:
                    break;

                case 13:
                    jwy(am.la(-1429777612), am.la(-1429794679));
                    break;

                case 14:
                    jwy(am.la(-1429777598), am.la(-1429794679));
                    break;

                case 15:
                    jwy(am.la(-1429777584), am.la(-1429794679));
                    break;

                case 16:
                    jwy(am.la(-1429777556), am.la(-1429794010));
                    break;

                case 17:
                    // Case 17 depends on oemVersion: OEM_Version 16 gets the same call as case 1,
                    // and any other version gets its own call.
                    if (oemVersion == (Telves.Comms.Core.Enums.OEM_Version)16)
                    {
                        jwy(am.la(-1429787439), am.la(-1429794010));
                    }
                    else
                    {
                        jwy(am.la(-1429777544), am.la(-1429794679));
                    }
                    break;

                case 18:
                    jwy(am.la(-1429777548), am.la(-1429794679));
                    break;

                case 19:
                    jwy(am.la(-1429777536), am.la(-1429794679));
                    break;

                // Same call as case 1, so any value without a case, such as 20 or a negative
                // number, behaves like 1.
                default:
                    {
                        jwy(am.la(-1429787439), am.la(-1429794010));
                    }
                    break;

            }

            // Captured after the language switch, so it holds whatever culture the thread has once
            // jwy has run.
            currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Setting Language from the IETF tag makes WPF bindings and converters in this window
            // format values for the current culture instead of the default en-US.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            InitializeComponent();

            // jsm runs a second time here, now after InitializeComponent has created the named
            // controls.
            jsm();

            // Tady se nacte vlevo strom se setmi Vendors
            jvr(!isRestricted);

            //informace o tom z jake applikace byl dany evend spusten
            applicationName = System.AppDomain.CurrentDomain.FriendlyName;

            // These are separate if statements rather than else-if, so every matching branch runs.
            // jxb's fourth argument is 0.1 or 0.3 and its seventh is the OEM version: default, 4,
            // 16, 7 or 6. The e.hd[3] and e.hd[4] branches repeat the e.hd[0] arguments except for
            // the OEM version and the eighth argument.
            if (applicationName == e.hd[0])
            {
                jxb(am.la(-1429777508), am.la(-1429777508), am.la(-1429777493), 0.1, am.la(-1429777462), am.la(-1429777451), default(Telves.Comms.Core.Enums.OEM_Version), am.la(-1429785843), am.la(-1429777411), am.la(-1429798395), am.la(-1429777920));
            }

            if (applicationName == e.hd[1])
            {
                jxb(am.la(-1429777897), am.la(-1429777897), am.la(-1429777858), 0.3, am.la(-1429777856), am.la(-1429777856), (Telves.Comms.Core.Enums.OEM_Version)4, am.la(-1429785783), am.la(-1429777835), am.la(-1429777797), am.la(-1429777784));
            }

            if (applicationName == e.hd[2])
            {
                jxb(am.la(-1429777765), am.la(-1429777765), am.la(-1429777760), 0.3, am.la(-1429777740), am.la(-1429777740), (Telves.Comms.Core.Enums.OEM_Version)16, am.la(-1429785711), am.la(-1429777765), am.la(-1429777701), am.la(-1429777765));
            }

            if (applicationName == e.hd[3])
            {
                jxb(am.la(-1429777508), am.la(-1429777508), am.la(-1429777493), 0.1, am.la(-1429777462), am.la(-1429777451), (Telves.Comms.Core.Enums.OEM_Version)7, am.la(-1429777685), am.la(-1429777411), am.la(-1429798395), am.la(-1429777920));
            }

            if (applicationName == e.hd[4])
            {
                jxb(am.la(-1429777508), am.la(-1429777508), am.la(-1429777493), 0.1, am.la(-1429777462), am.la(-1429777451), (Telves.Comms.Core.Enums.OEM_Version)6, am.la(-1429777685), am.la(-1429777411), am.la(-1429798395), am.la(-1429777920));
            }

            // Applies only when oemVersion is 7 and HaspInfo.VariantaSW is below 4. Then the key's
            // serial number must appear in e.hq, otherwise jum is called with bfz() and the
            // application is told to shut down.
            if (oemVersion == (Telves.Comms.Core.Enums.OEM_Version)7 && (int)AHoHASP.HASP.HaspInfo.VariantaSW < 4)
            {
                bool keyFound = false;
                // Linear scan that stops at the first match; an empty e.hq leaves keyFound false.
                for (int i = 0; i < e.hq.Length; i++)
                {
                    if (AHoHASP.HASP.HaspInfo.PoradoveCisloKlice == e.hq[i])
                    {
                        keyFound = true;
                        break;
                    }
                }

                if (!keyFound)
                {
                    jum(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.bfz());
                    System.Windows.Application.Current.Shutdown();
                }
            }

            // Each of these four tables goes through jvk before being written to its own XML file
            // in databaseFolder, with schema included.
            jvk(deviceSettingTable);
            jvk(addressTable);
            jvk(protocolTable);
            jvk(tableDetailTable);

            protocolTable.WriteXml(databaseFolder + am.la(-1429789392), XmlWriteMode.WriteSchema);
            deviceSettingTable.WriteXml(databaseFolder + am.la(-1429788941), XmlWriteMode.WriteSchema);
            addressTable.WriteXml(databaseFolder + am.la(-1429777673), XmlWriteMode.WriteSchema);
            tableDetailTable.WriteXml(databaseFolder + am.la(-1429788758), XmlWriteMode.WriteSchema);

            // The tooltip text ends with the log folder path, after jro() and a fixed separator.
            this.joz.ToolTip = jvo(jro() + am.la(-1429792899) + logFolder);

            //sprava popisku v ovladacich tlacitkach
            jyi();

            //chova se pokud se nastavi v Programsetup jazyk RU, tak se mi nezobrazovali v prostredi tlacitka z ovladaciho panelu spravne. 
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == am.la(-1429787411))
            {
                // Collapsing jpo frees room, and jpp and jpq are given fixed narrower sizes so the
                // remaining buttons fit.
                this.jpo.Visibility = System.Windows.Visibility.Collapsed;
                this.jpp.MaxWidth = 150;
                this.jpq.Width = 149;
                // Thickness is a struct, so the margin is copied, changed and assigned back;
                // jpp.Margin.Left cannot be set directly.
                Thickness margin = jpp.Margin;
                margin.Left = 10;
                jpp.Margin = margin;
            }

            // Registers jrj as this window's user-request callback, with a default EventReturn.
            Telves.Comms.Core.DataFabric.PARAM.RegisterUserReq(this, new Telves.Comms.Core.DataFabric.PARAM.UserRequest(jrj), default(Telves.Comms.Core.DataFabric.PARAM.EventReturn));

            jvu(this, default(e.ag), System.Windows.Visibility.Visible);

            // The path passed to SetSafer lies inside logFolder, which was created earlier in the
            // constructor.
            KeyManager.ClassKeyManager.SetSafer(logFolder + am.la(-1429788343));

            //Tady zkontroluju zda jsem si nahoru neobesel nejake instrumentace a pokud jsem to udelal stane se aktivnim modul tlacitko vypnout
            instrumentationTable = jsz();
            // Runs after instrumentationTable has been replaced by the result of jsz.
            jvb();

            jwh(jwg(exchangeStream));

            // The flag column is written only when the key is not flagged jeTovarniKlic and the
            // first row holds 0. Once it is set to 1 and saved, later starts skip this write.
            if (!AHoHASP.HASP.HaspInfo.jeTovarniKlic && System.Data.DataRowExtensions.Field<int>(programSettingTable.Rows[0], am.la(-1429787742)) == 0)
            {
                foreach (DataRow row in programSettingTable.Rows)
                {
                    System.Data.DataRowExtensions.SetField<int?>(row, am.la(-1429787742), 1);
                }

                //  Ty datove tabulky fisicky zapise do souboru na disku
                programSettingTable.TableName = am.la(-1429790578);
                programSettingTable.WriteXml(databaseFolder + am.la(-1429790573), System.Data.XmlWriteMode.WriteSchema);
            }

            this.jni.ToolTip = jvo(dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.aqc());

            // These three controls start collapsed. jow and jov still receive tooltips below,
            // which take effect if they are shown later.
            this.jnt.Visibility = System.Windows.Visibility.Collapsed;
            this.jow.Visibility = System.Windows.Visibility.Collapsed;
            this.jov.Visibility = System.Windows.Visibility.Collapsed;

            // The title is windowCaption, a fixed separator and the jro() text.
            this.jne.Title = windowCaption + am.la(-1429794762) + jro();

            // Both suffixes start as empty strings, so this part of the title is added only when
            // each has been given a non-empty value.
            if (titleSuffix1 != string.Empty && titleSuffix2 != string.Empty)
            {
                this.jne.Title += am.la(-1429794762) + titleSuffix1 + am.la(-1429793803) + titleSuffix2 + am.la(-1429778154);
            }

            // The tooltip alternates fixed am.la pieces with values taken from the same helper
            // class whose methods supply the key check and the other tooltip.
            this.jnk.ToolTip = jvo(am.la(-1429778129) + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.atj() + am.la(-1429778115) + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_q3WG6PQXXQXHK6K88UPXNT237P3_ejd + am.la(-1429778100) + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qSNMH3CDURMA2TG69GTQJJB9XM3_ejd + am.la(-1429778085) + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qDTZEFB2NBLS7ZXUQ9CGRXHPXWHL9X6URSLE77YBBSUZZ9BFGWC4Q_ejd + am.la(-1429778070) + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qQ6EYLUP3X44WG6XNRBS9M5E6QA_ejd + am.la(-1429778055) + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qR9RJT45PWB8YFBGZYS7A7ZXN3X_ejd + am.la(-1429778040) + dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qQD8Z9ERUVSPPD8RWPNW2VZLD8A_ejd + am.la(-1429792962));
            this.jow.ToolTip = jvo(am.la(-1429778041));
            this.jov.ToolTip = jvo(am.la(-1429778001));

            // jpx starts collapsed and is shown only when HaspInfo.VariantaSW is 3 or higher; for
            // example, a value of 2 keeps it hidden.
            this.jpx.Visibility = System.Windows.Visibility.Collapsed;

            //Pokud se jedna o free version tak se nemuze zobrazovat tlacitko pro upgrade
            if ((int)AHoHASP.HASP.HaspInfo.VariantaSW >= 3) { this.jpx.Visibility = System.Windows.Visibility.Visible; }

            // languageSwitcher is still null during every earlier step of the constructor and is
            // created only here, as the last step.
            languageSwitcher = new bn();
        }
        #endregion
    }
}
