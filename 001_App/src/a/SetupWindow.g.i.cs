#pragma warning disable 1591

namespace a {
    
    
    /// <summary>
    /// SetupWindow
    /// </summary>
    public sealed partial class SetupWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        private dje_qX9T58LKJ7AFXE4D55PBSEBBNGBL5BZU6U9K5DV7NK75YCHSGGR9A_ejd manager;
        public Telves.Comms.Core.DataFabric.PARAM.TreeStructure treeStructure;
        private System.ComponentModel.ListSortDirection sortDirection;
        public dje_qX9T58LKJ7AFXE4D55PBSEBBNGBL5BZU6U9K5DV7NK75YCHSGGR9A_ejd.fn managerState;
        public Telves.Comms.Core.DataFabric.PARAM.TreeNodeStructure[] treeNodes;

        private byte byteValue1;

        private byte byteValue2;

        private byte byteValue3;

        private byte byteValue4;

        private byte byteValue5;

        private byte byteValue6;

        internal System.Collections.Generic.List<System.Windows.Controls.ComboBox> comboBoxes;

        internal System.Collections.Generic.List<int> indices;

        internal object tag;

        public static int[] staticValues;

        internal SetupWindow mainWindow;

        internal System.Windows.Controls.StackPanel stackPanel1;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton1;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton2;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton3;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton4;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton5;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton6;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton7;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton8;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton9;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton10;

        internal System.Windows.Controls.Grid grid1;

        internal System.Windows.Controls.Grid grid2;

        internal System.Windows.Controls.ScrollViewer scrollViewer1;

        internal System.Windows.Controls.Grid grid3;

        internal System.Windows.Controls.Expander expander1;

        internal System.Windows.Controls.Button button1;

        internal System.Windows.Controls.Button button2;

        internal System.Windows.Controls.Button button3;

        internal System.Windows.Controls.Expander expander2;

        internal System.Windows.Controls.Button button4;

        internal System.Windows.Controls.Button button5;

        internal System.Windows.Controls.TextBlock textBlock1;

        internal System.Windows.Controls.Button button6;

        internal System.Windows.Controls.Expander expander3;

        internal System.Windows.Controls.Button button7;

        internal System.Windows.Controls.Button button8;

        internal System.Windows.Controls.Expander expander4;

        internal System.Windows.Controls.Button button9;

        internal System.Windows.Controls.Expander expander5;

        internal System.Windows.Controls.Button button10;

        internal System.Windows.Controls.Grid grid4;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton11;

        internal System.Windows.Controls.StackPanel stackPanel2;

        internal System.Windows.Controls.ListView listView1;

        internal System.Windows.Controls.TextBlock textBlock2;

        internal System.Windows.Controls.StackPanel stackPanel3;

        internal System.Windows.Controls.Button button11;

        internal System.Windows.Controls.Button button12;

        internal System.Windows.Controls.Button button13;

        internal System.Windows.Controls.Button button14;

        internal System.Windows.Controls.Button button15;

        internal System.Windows.Controls.Button button16;

        internal System.Windows.Controls.Grid grid5;

        internal System.Windows.Controls.StackPanel stackPanel4;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton12;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton13;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton14;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton15;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton16;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton17;

        internal System.Windows.Controls.ScrollViewer scrollViewer2;

        internal System.Windows.Controls.ListView listView2;

        internal System.Windows.Controls.TextBlock textBlock3;

        internal System.Windows.Controls.StackPanel stackPanel5;

        internal System.Windows.Controls.Button button17;

        internal System.Windows.Controls.Button button18;

        internal System.Windows.Controls.Button button19;

        internal System.Windows.Controls.Button button20;

        internal System.Windows.Controls.Button button21;

        internal System.Windows.Controls.Button button22;

        internal System.Windows.Controls.Label label1;

        internal System.Windows.Controls.ListView listView3;

        internal System.Windows.Controls.GridViewColumn gridViewColumn1;

        internal System.Windows.Controls.Label label2;

        internal System.Windows.Controls.Grid grid6;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton18;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton19;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton20;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton21;

        internal System.Windows.Controls.Button button23;

        internal System.Windows.Controls.TextBlock textBlock4;

        internal System.Windows.Controls.Grid grid7;

        internal System.Windows.Controls.Grid grid8;

        internal System.Windows.Controls.ScrollViewer scrollViewer3;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton22;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton23;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton24;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton25;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton26;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton27;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton28;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton29;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton30;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton31;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton32;

        internal System.Windows.Controls.ListView listView4;

        internal System.Windows.Controls.GroupBox groupBox1;

        internal System.Windows.Controls.StackPanel stackPanel6;

        internal System.Windows.Controls.Label label3;

        internal System.Windows.Controls.Grid grid9;

        internal System.Windows.Controls.Label label4;

        internal System.Windows.Controls.CheckBox checkBox1;

        internal System.Windows.Controls.Grid grid10;

        internal System.Windows.Controls.DataGrid dataGrid1;

        internal System.Windows.Controls.Button button24;

        internal System.Windows.Controls.Button button25;

        internal System.Windows.Controls.TextBlock textBlock5;

        internal System.Windows.Controls.Grid grid11;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton33;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton34;

        internal System.Windows.Controls.ListView listView5;

        internal System.Windows.Controls.TextBlock textBlock6;

        internal System.Windows.Controls.Grid grid12;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton35;

        internal System.Windows.Controls.Grid grid13;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton36;

        internal System.Windows.Controls.ListView listView6;

        internal System.Windows.Controls.TextBlock textBlock7;

        internal System.Windows.Controls.StackPanel stackPanel7;

        internal System.Windows.Controls.Button button26;

        internal System.Windows.Controls.Button button27;

        internal System.Windows.Controls.Button button28;

        internal System.Windows.Controls.Button button29;

        internal System.Windows.Controls.Button button30;

        internal System.Windows.Controls.Button button31;

        internal System.Windows.Controls.Grid grid14;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton37;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton38;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton39;

        internal System.Windows.Controls.TextBlock textBlock8;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton40;

        internal System.Windows.Controls.TextBlock textBlock9;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton41;

        internal System.Windows.Controls.TextBlock textBlock10;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton42;

        internal System.Windows.Controls.TextBlock textBlock11;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton43;

        internal System.Windows.Controls.TextBlock textBlock12;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton44;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton45;

        internal System.Windows.Controls.ListView listView7;

        internal System.Windows.Controls.Grid grid15;

        internal System.Windows.Controls.TreeView treeView1;

        internal System.Windows.Controls.ContextMenu contextMenu1;

        internal System.Windows.Controls.MenuItem menuItem1;

        internal System.Windows.Controls.MenuItem menuItem2;

        internal System.Windows.Controls.MenuItem menuItem3;

        internal System.Windows.Controls.MenuItem menuItem4;

        internal System.Windows.Controls.MenuItem menuItem5;

        internal System.Windows.Controls.MenuItem menuItem6;

        internal System.Windows.Controls.Separator separator1;

        internal System.Windows.Controls.MenuItem menuItem7;

        internal System.Windows.Controls.MenuItem menuItem8;

        internal System.Windows.Controls.MenuItem menuItem9;

        internal System.Windows.Controls.MenuItem menuItem10;

        internal System.Windows.Controls.MenuItem menuItem11;

        internal System.Windows.Controls.MenuItem menuItem12;

        internal System.Windows.Controls.MenuItem menuItem13;

        internal System.Windows.Controls.MenuItem menuItem14;

        internal System.Windows.Controls.MenuItem menuItem15;

        internal System.Windows.Controls.MenuItem menuItem16;

        internal System.Windows.Controls.MenuItem menuItem17;

        internal System.Windows.Controls.MenuItem menuItem18;

        internal System.Windows.Controls.MenuItem menuItem19;

        internal System.Windows.Controls.MenuItem menuItem20;

        internal System.Windows.Controls.MenuItem menuItem21;

        internal System.Windows.Controls.MenuItem menuItem22;

        internal System.Windows.Controls.MenuItem menuItem23;

        internal System.Windows.Controls.MenuItem menuItem24;

        internal System.Windows.Controls.MenuItem menuItem25;

        internal System.Windows.Controls.MenuItem menuItem26;

        internal System.Windows.Controls.MenuItem menuItem27;

        internal System.Windows.Controls.MenuItem menuItem28;

        internal System.Windows.Controls.MenuItem menuItem29;

        internal System.Windows.Controls.MenuItem menuItem30;

        internal System.Windows.Controls.MenuItem menuItem31;

        internal System.Windows.Controls.MenuItem menuItem32;

        internal System.Windows.Controls.MenuItem menuItem33;

        internal System.Windows.Controls.MenuItem menuItem34;

        internal System.Windows.Controls.MenuItem menuItem35;

        internal System.Windows.Controls.MenuItem menuItem36;

        internal System.Windows.Controls.MenuItem menuItem37;

        internal System.Windows.Controls.MenuItem menuItem38;

        internal System.Windows.Controls.MenuItem menuItem39;

        internal System.Windows.Controls.MenuItem menuItem40;

        internal System.Windows.Controls.MenuItem menuItem41;

        internal System.Windows.Controls.MenuItem menuItem42;

        internal System.Windows.Controls.MenuItem menuItem43;

        internal System.Windows.Controls.MenuItem menuItem44;

        internal System.Windows.Controls.MenuItem menuItem45;

        internal System.Windows.Controls.MenuItem menuItem46;

        internal System.Windows.Controls.MenuItem menuItem47;

        internal System.Windows.Controls.MenuItem menuItem48;

        internal System.Windows.Controls.MenuItem menuItem49;

        internal System.Windows.Controls.MenuItem menuItem50;

        internal System.Windows.Controls.MenuItem menuItem51;

        internal System.Windows.Controls.MenuItem menuItem52;

        internal System.Windows.Controls.MenuItem menuItem53;

        internal System.Windows.Controls.MenuItem menuItem54;

        internal System.Windows.Controls.MenuItem menuItem55;

        internal System.Windows.Controls.MenuItem menuItem56;

        internal System.Windows.Controls.MenuItem menuItem57;

        internal System.Windows.Controls.MenuItem menuItem58;

        internal System.Windows.Controls.MenuItem menuItem59;

        internal System.Windows.Controls.MenuItem menuItem60;

        internal System.Windows.Controls.MenuItem menuItem61;

        internal System.Windows.Controls.MenuItem menuItem62;

        internal System.Windows.Controls.MenuItem menuItem63;

        internal System.Windows.Controls.MenuItem menuItem64;

        internal System.Windows.Controls.MenuItem menuItem65;

        internal System.Windows.Controls.MenuItem menuItem66;

        internal System.Windows.Controls.MenuItem menuItem67;

        internal System.Windows.Controls.MenuItem menuItem68;

        internal System.Windows.Controls.MenuItem menuItem69;

        internal System.Windows.Controls.MenuItem menuItem70;

        internal System.Windows.Controls.MenuItem menuItem71;

        internal System.Windows.Controls.MenuItem menuItem72;

        internal System.Windows.Controls.MenuItem menuItem73;

        internal System.Windows.Controls.MenuItem menuItem74;

        internal System.Windows.Controls.MenuItem menuItem75;

        internal System.Windows.Controls.MenuItem menuItem76;

        internal System.Windows.Controls.MenuItem menuItem77;

        internal System.Windows.Controls.MenuItem menuItem78;

        internal System.Windows.Controls.MenuItem menuItem79;

        internal System.Windows.Controls.MenuItem menuItem80;

        internal System.Windows.Controls.MenuItem menuItem81;

        internal System.Windows.Controls.MenuItem menuItem82;

        internal System.Windows.Controls.MenuItem menuItem83;

        internal System.Windows.Controls.MenuItem menuItem84;

        internal System.Windows.Controls.MenuItem menuItem85;

        internal System.Windows.Controls.MenuItem menuItem86;

        internal System.Windows.Controls.MenuItem menuItem87;

        internal System.Windows.Controls.MenuItem menuItem88;

        internal System.Windows.Controls.MenuItem menuItem89;

        internal System.Windows.Controls.MenuItem menuItem90;

        internal System.Windows.Controls.MenuItem menuItem91;

        internal System.Windows.Controls.MenuItem menuItem92;

        internal System.Windows.Controls.MenuItem menuItem93;

        internal System.Windows.Controls.MenuItem menuItem94;

        internal System.Windows.Controls.MenuItem menuItem95;

        internal System.Windows.Controls.MenuItem menuItem96;

        internal System.Windows.Controls.MenuItem menuItem97;

        internal System.Windows.Controls.MenuItem menuItem98;

        internal System.Windows.Controls.MenuItem menuItem99;

        internal System.Windows.Controls.ListView listView8;

        internal System.Windows.Controls.GridViewColumn gridViewColumn2;

        internal System.Windows.Controls.StackPanel stackPanel8;

        internal System.Windows.Controls.RadioButton radioButton1;

        internal System.Windows.Controls.RadioButton radioButton2;

        internal System.Windows.Controls.RadioButton radioButton3;

        internal System.Windows.Controls.StackPanel stackPanel9;

        internal System.Windows.Controls.Image image1;

        internal System.Windows.Controls.TextBox textBox1;

        internal System.Windows.Controls.ScrollViewer scrollViewer4;

        internal System.Windows.Controls.StackPanel stackPanel10;

        internal System.Windows.Controls.RadioButton radioButton4;

        internal System.Windows.Controls.RadioButton radioButton5;

        internal System.Windows.Controls.Label label5;

        internal System.Windows.Controls.GroupBox groupBox2;

        internal System.Windows.Controls.StackPanel stackPanel11;

        internal System.Windows.Controls.StackPanel stackPanel12;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton46;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton47;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton48;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton49;

        internal System.Windows.Controls.Primitives.ToggleButton toggleButton50;

        internal System.Windows.Controls.StackPanel stackPanel13;

        internal System.Windows.Controls.Label label6;

        internal System.Windows.Controls.ComboBox comboBox1;

        internal System.Windows.Controls.StackPanel stackPanel14;

        internal System.Windows.Controls.Label label7;

        internal System.Windows.Controls.TextBox textBox2;

        internal System.Windows.Controls.StackPanel stackPanel15;

        internal System.Windows.Controls.TextBox textBox3;

        internal System.Windows.Controls.StackPanel stackPanel16;

        internal System.Windows.Controls.TextBox textBox4;

        internal System.Windows.Controls.StackPanel stackPanel17;

        internal System.Windows.Controls.Label label8;

        internal System.Windows.Controls.ComboBox comboBox2;

        internal System.Windows.Controls.StackPanel stackPanel18;

        internal System.Windows.Controls.Label label9;

        internal System.Windows.Controls.ComboBox comboBox3;

        internal System.Windows.Controls.StackPanel stackPanel19;

        internal System.Windows.Controls.Label label10;

        internal System.Windows.Controls.ComboBox comboBox4;

        internal System.Windows.Controls.StackPanel stackPanel20;

        internal System.Windows.Controls.Label label11;

        internal System.Windows.Controls.TextBox textBox5;

        internal System.Windows.Controls.Image image2;

        internal System.Windows.Controls.StackPanel stackPanel21;

        internal System.Windows.Controls.TextBox textBox6;

        internal System.Windows.Controls.TextBlock textBlock13;

        internal System.Windows.Controls.StackPanel stackPanel22;

        internal System.Windows.Controls.ComboBox comboBox5;

        internal System.Windows.Controls.StackPanel stackPanel23;

        internal System.Windows.Controls.TextBox textBox7;

        internal System.Windows.Controls.ComboBox comboBox6;

        internal System.Windows.Controls.Label label12;

        internal System.Windows.Controls.TextBox textBox8;

        internal System.Windows.Controls.ComboBox comboBox7;

        internal System.Windows.Controls.Label label13;

        internal System.Windows.Controls.StackPanel stackPanel24;

        internal System.Windows.Controls.TextBox textBox9;

        internal System.Windows.Controls.StackPanel stackPanel25;

        internal System.Windows.Controls.ComboBox comboBox8;

        internal System.Windows.Controls.StackPanel stackPanel26;

        internal System.Windows.Controls.TextBox textBox10;

        internal System.Windows.Controls.StackPanel stackPanel27;

        internal System.Windows.Controls.ComboBox comboBox9;

        internal System.Windows.Controls.StackPanel stackPanel28;

        internal System.Windows.Controls.ComboBox comboBox10;

        internal System.Windows.Controls.StackPanel stackPanel29;

        internal System.Windows.Controls.TextBox textBox11;

        internal System.Windows.Controls.Label label14;

        internal System.Windows.Controls.StackPanel stackPanel30;

        internal System.Windows.Controls.TextBox textBox12;

        internal System.Windows.Controls.Label label15;

        internal System.Windows.Controls.StackPanel stackPanel31;

        internal System.Windows.Controls.TextBox textBox13;

        internal System.Windows.Controls.Label label16;

        internal System.Windows.Controls.StackPanel stackPanel32;

        internal System.Windows.Controls.CheckBox checkBox2;

        internal System.Windows.Controls.Label label17;

        internal System.Windows.Controls.StackPanel stackPanel33;

        internal System.Windows.Controls.CheckBox checkBox3;

        internal System.Windows.Controls.Label label18;

        internal System.Windows.Controls.StackPanel stackPanel34;

        internal System.Windows.Controls.CheckBox checkBox4;

        internal System.Windows.Controls.StackPanel stackPanel35;

        internal System.Windows.Controls.ComboBox comboBox11;

        internal System.Windows.Controls.StackPanel stackPanel36;

        internal System.Windows.Controls.TextBox textBox14;

        internal System.Windows.Controls.StackPanel stackPanel37;

        internal System.Windows.Controls.ComboBox comboBox12;

        internal System.Windows.Controls.StackPanel stackPanel38;

        internal System.Windows.Controls.ComboBox comboBox13;

        internal System.Windows.Controls.StackPanel stackPanel39;

        internal System.Windows.Controls.Label label19;

        internal System.Windows.Controls.TextBox textBox15;

        internal System.Windows.Controls.Label label20;

        internal System.Windows.Controls.StackPanel stackPanel40;

        internal System.Windows.Controls.Label label21;

        internal System.Windows.Controls.TextBox textBox16;

        internal System.Windows.Controls.Label label22;

        internal System.Windows.Controls.StackPanel stackPanel41;

        internal System.Windows.Controls.Label label23;

        internal System.Windows.Controls.TextBox textBox17;

        internal System.Windows.Controls.StackPanel stackPanel42;

        internal System.Windows.Controls.Button button32;

        internal System.Windows.Controls.Button button33;

        internal System.Windows.Controls.TextBlock textBlock14;

        internal System.Windows.Controls.StackPanel stackPanel43;

        internal System.Windows.Controls.Label label24;

        internal System.Windows.Controls.TextBox textBox18;

        internal System.Windows.Controls.StackPanel stackPanel44;

        internal System.Windows.Controls.Label label25;

        internal System.Windows.Controls.TextBox textBox19;

        internal System.Windows.Controls.StackPanel stackPanel45;

        internal System.Windows.Controls.Label label26;

        internal System.Windows.Controls.TextBox textBox20;

        internal System.Windows.Controls.StackPanel stackPanel46;

        internal System.Windows.Controls.Label label27;

        internal System.Windows.Controls.TextBox textBox21;

        internal System.Windows.Controls.StackPanel stackPanel47;

        internal System.Windows.Controls.Label label28;

        internal System.Windows.Controls.TextBox textBox22;

        internal System.Windows.Controls.StackPanel stackPanel48;

        internal System.Windows.Controls.Label label29;

        internal System.Windows.Controls.TextBox textBox23;

        internal System.Windows.Controls.StackPanel stackPanel49;

        internal System.Windows.Controls.Label label30;

        internal System.Windows.Controls.TextBox textBox24;

        internal System.Windows.Controls.StackPanel stackPanel50;

        internal System.Windows.Controls.Label label31;

        internal System.Windows.Controls.TextBox textBox25;

        internal System.Windows.Controls.StackPanel stackPanel51;

        internal System.Windows.Controls.Label label32;

        internal System.Windows.Controls.TextBox textBox26;

        internal System.Windows.Controls.StackPanel stackPanel52;

        internal System.Windows.Controls.Label label33;

        internal System.Windows.Controls.TextBox textBox27;

        internal System.Windows.Controls.StackPanel stackPanel53;

        internal System.Windows.Controls.Label label34;

        internal System.Windows.Controls.TextBox textBox28;

        internal System.Windows.Controls.StackPanel stackPanel54;

        internal System.Windows.Controls.Label label35;

        internal System.Windows.Controls.TextBox textBox29;

        internal System.Windows.Controls.StackPanel stackPanel55;

        internal System.Windows.Controls.Label label36;

        internal System.Windows.Controls.TextBox textBox30;

        internal System.Windows.Controls.StackPanel stackPanel56;

        internal System.Windows.Controls.Label label37;

        internal System.Windows.Controls.TextBox textBox31;

        internal System.Windows.Controls.StackPanel stackPanel57;

        internal System.Windows.Controls.Label label38;

        internal System.Windows.Controls.TextBox textBox32;

        internal System.Windows.Controls.StackPanel stackPanel58;

        internal System.Windows.Controls.Label label39;

        internal System.Windows.Controls.TextBox textBox33;

        internal System.Windows.Controls.StackPanel stackPanel59;

        internal System.Windows.Controls.Label label40;

        internal System.Windows.Controls.TextBox textBox34;

        internal System.Windows.Controls.StackPanel stackPanel60;

        internal System.Windows.Controls.Label label41;

        internal System.Windows.Controls.TextBox textBox35;

        internal System.Windows.Controls.StackPanel stackPanel61;

        internal System.Windows.Controls.Label label42;

        internal System.Windows.Controls.TextBox textBox36;

        internal System.Windows.Controls.StackPanel stackPanel62;

        internal System.Windows.Controls.Label label43;

        internal System.Windows.Controls.TextBox textBox37;

        internal System.Windows.Controls.StackPanel stackPanel63;

        internal System.Windows.Controls.Label label44;

        internal System.Windows.Controls.TextBox textBox38;

        internal System.Windows.Controls.StackPanel stackPanel64;

        internal System.Windows.Controls.ComboBox comboBox14;

        internal System.Windows.Controls.StackPanel stackPanel65;

        internal System.Windows.Controls.TextBox textBox39;

        internal System.Windows.Controls.TextBox textBox40;

        internal System.Windows.Controls.StackPanel stackPanel66;

        internal System.Windows.Controls.TextBox textBox41;

        internal System.Windows.Controls.TextBox textBox42;

        internal System.Windows.Controls.StackPanel stackPanel67;

        internal System.Windows.Controls.TextBox textBox43;

        internal System.Windows.Controls.StackPanel stackPanel68;

        internal System.Windows.Controls.TextBox textBox44;

        internal System.Windows.Controls.StackPanel stackPanel69;

        internal System.Windows.Controls.CheckBox checkBox5;

        internal System.Windows.Controls.StackPanel stackPanel70;

        internal System.Windows.Controls.CheckBox checkBox6;

        internal System.Windows.Controls.StackPanel stackPanel71;

        internal System.Windows.Controls.ComboBox comboBox15;

        internal System.Windows.Controls.StackPanel stackPanel72;

        internal System.Windows.Controls.TextBox textBox45;

        internal System.Windows.Controls.StackPanel stackPanel73;

        internal System.Windows.Controls.ComboBox comboBox16;

        internal System.Windows.Controls.StackPanel stackPanel74;

        internal System.Windows.Controls.CheckBox checkBox7;

        internal System.Windows.Controls.StackPanel stackPanel75;

        internal System.Windows.Controls.TextBlock textBlock15;

        internal System.Windows.Controls.TextBlock textBlock16;

        internal System.Windows.Controls.StackPanel stackPanel76;

        internal System.Windows.Controls.TextBox textBox46;

        internal System.Windows.Controls.Label label45;

        internal System.Windows.Controls.StackPanel stackPanel77;

        internal System.Windows.Controls.TextBox textBox47;

        internal System.Windows.Controls.Label label46;

        internal System.Windows.Controls.StackPanel stackPanel78;

        internal System.Windows.Controls.StackPanel stackPanel79;

        internal System.Windows.Controls.Label label47;

        internal System.Windows.Controls.TextBox textBox48;

        internal System.Windows.Controls.Button button34;

        internal System.Windows.Controls.StackPanel stackPanel80;

        internal System.Windows.Controls.Label label48;

        internal System.Windows.Controls.ComboBox comboBox17;

        internal System.Windows.Controls.StackPanel stackPanel81;

        internal System.Windows.Controls.StackPanel stackPanel82;

        internal System.Windows.Controls.Label label49;

        internal System.Windows.Controls.TextBox textBox49;

        internal System.Windows.Controls.Label label50;

        internal System.Windows.Controls.Button button35;

        internal System.Windows.Controls.StackPanel stackPanel83;

        internal System.Windows.Controls.Label label51;

        internal System.Windows.Controls.ComboBox comboBox18;

        internal System.Windows.Controls.StackPanel stackPanel84;

        internal System.Windows.Controls.CheckBox checkBox8;

        internal System.Windows.Controls.StackPanel stackPanel85;

        internal System.Windows.Controls.ComboBox comboBox19;

        internal System.Windows.Controls.TextBox textBox50;

        internal System.Windows.Controls.Label label52;

        internal System.Windows.Controls.ComboBox comboBox20;

        internal System.Windows.Controls.TextBox textBox51;

        internal System.Windows.Controls.Label label53;

        internal System.Windows.Controls.ComboBox comboBox21;

        internal System.Windows.Controls.TextBox textBox52;

        internal System.Windows.Controls.StackPanel stackPanel86;

        internal System.Windows.Controls.ComboBox comboBox22;

        internal System.Windows.Controls.StackPanel stackPanel87;

        internal System.Windows.Controls.Label label54;

        internal System.Windows.Controls.StackPanel stackPanel88;

        internal System.Windows.Controls.Label label55;

        internal System.Windows.Controls.TextBox textBox53;

        internal System.Windows.Controls.Label label56;

        internal System.Windows.Controls.TextBox textBox54;

        internal System.Windows.Controls.Label label57;

        internal System.Windows.Controls.TextBox textBox55;

        internal System.Windows.Controls.StackPanel stackPanel89;

        internal System.Windows.Controls.ComboBox comboBox23;

        internal System.Windows.Controls.StackPanel stackPanel90;

        internal System.Windows.Controls.TextBox textBox56;

        internal System.Windows.Controls.StackPanel stackPanel91;

        internal System.Windows.Controls.TextBox textBox57;

        internal System.Windows.Controls.StackPanel stackPanel92;

        internal System.Windows.Controls.TextBox textBox58;

        internal System.Windows.Controls.Label label58;

        internal System.Windows.Controls.StackPanel stackPanel93;

        internal System.Windows.Controls.CheckBox checkBox9;

        internal System.Windows.Controls.StackPanel stackPanel94;

        internal System.Windows.Controls.Label label59;

        internal System.Windows.Controls.TextBox textBox59;

        internal System.Windows.Controls.StackPanel stackPanel95;

        internal System.Windows.Controls.CheckBox checkBox10;

        internal System.Windows.Controls.StackPanel stackPanel96;

        internal System.Windows.Controls.TextBox textBox60;

        internal System.Windows.Controls.StackPanel stackPanel97;

        internal System.Windows.Controls.ComboBox comboBox24;

        internal System.Windows.Controls.StackPanel stackPanel98;

        internal System.Windows.Controls.Button button36;

        internal System.Windows.Controls.TextBox textBox61;

        internal System.Windows.Controls.TextBox textBox62;

        internal System.Windows.Controls.Image image3;

        internal System.Windows.Controls.Image image4;

        internal System.Windows.Controls.StackPanel stackPanel99;

        internal System.Windows.Controls.Label label60;

        internal System.Windows.Controls.TextBox textBox63;

        internal System.Windows.Controls.Label label61;

        internal System.Windows.Controls.TextBox textBox64;

        internal System.Windows.Controls.TextBox textBox65;

        internal System.Windows.Controls.Label label62;

        internal System.Windows.Controls.TextBox textBox66;

        internal System.Windows.Controls.TextBox textBox67;

        internal System.Windows.Controls.StackPanel stackPanel100;

        internal System.Windows.Controls.Label label63;

        internal System.Windows.Controls.TextBox textBox68;

        internal System.Windows.Controls.TextBox textBox69;

        internal System.Windows.Controls.StackPanel stackPanel101;

        internal System.Windows.Controls.ComboBox comboBox25;

        internal System.Windows.Controls.ComboBox comboBox26;

        internal System.Windows.Controls.CheckBox checkBox11;

        internal System.Windows.Controls.ComboBox comboBox27;

        internal System.Windows.Controls.StackPanel stackPanel102;

        internal System.Windows.Controls.TextBox textBox70;

        internal System.Windows.Controls.StackPanel stackPanel103;

        internal System.Windows.Controls.TextBox textBox71;

        internal System.Windows.Controls.TextBlock textBlock17;

        internal System.Windows.Controls.TextBlock textBlock18;

        internal System.Windows.Controls.StackPanel stackPanel104;

        internal System.Windows.Controls.StackPanel stackPanel105;

        internal System.Windows.Controls.ComboBox comboBox28;

        internal System.Windows.Controls.StackPanel stackPanel106;

        internal System.Windows.Controls.ComboBox comboBox29;

        internal System.Windows.Controls.StackPanel stackPanel107;

        internal System.Windows.Controls.ComboBox comboBox30;

        internal System.Windows.Controls.StackPanel stackPanel108;

        internal System.Windows.Controls.ComboBox comboBox31;

        internal System.Windows.Controls.StackPanel stackPanel109;

        internal System.Windows.Controls.ComboBox comboBox32;

        internal System.Windows.Controls.StackPanel stackPanel110;

        internal System.Windows.Controls.ComboBox comboBox33;

        internal System.Windows.Controls.ComboBox comboBox34;

        internal System.Windows.Controls.ComboBox comboBox35;

        internal System.Windows.Controls.ComboBox comboBox36;

        internal System.Windows.Controls.ComboBox comboBox37;

        internal System.Windows.Controls.ComboBox comboBox38;

        internal System.Windows.Controls.ComboBox comboBox39;

        internal System.Windows.Controls.ComboBox comboBox40;

        internal System.Windows.Controls.ComboBox comboBox41;

        internal System.Windows.Controls.CheckBox checkBox12;

        internal System.Windows.Controls.CheckBox checkBox13;

        internal System.Windows.Controls.ComboBox comboBox42;

        internal System.Windows.Controls.TextBox textBox72;

        internal System.Windows.Controls.StackPanel stackPanel111;

        internal System.Windows.Controls.ComboBox comboBox43;

        internal System.Windows.Controls.StackPanel stackPanel112;

        internal System.Windows.Controls.ComboBox comboBox44;

        internal System.Windows.Controls.StackPanel stackPanel113;

        internal System.Windows.Controls.ComboBox comboBox45;

        internal System.Windows.Controls.StackPanel stackPanel114;

        internal System.Windows.Controls.ComboBox comboBox46;

        internal System.Windows.Controls.StackPanel stackPanel115;

        internal System.Windows.Controls.ComboBox comboBox47;

        internal System.Windows.Controls.StackPanel stackPanel116;

        internal System.Windows.Controls.CheckBox checkBox14;

        internal System.Windows.Controls.StackPanel stackPanel117;

        internal System.Windows.Controls.CheckBox checkBox15;

        internal System.Windows.Controls.StackPanel stackPanel118;

        internal System.Windows.Controls.CheckBox checkBox16;

        internal System.Windows.Controls.StackPanel stackPanel119;

        internal System.Windows.Controls.CheckBox checkBox17;

        internal System.Windows.Controls.TextBlock textBlock19;

        internal System.Windows.Controls.TextBlock textBlock20;

        internal System.Windows.Controls.StackPanel stackPanel120;

        internal System.Windows.Controls.TextBlock textBlock21;

        internal System.Windows.Controls.TextBlock textBlock22;

        internal System.Windows.Controls.TextBlock textBlock23;

        internal System.Windows.Controls.TextBlock textBlock24;

        internal System.Windows.Controls.TextBlock textBlock25;

        internal System.Windows.Controls.TextBlock textBlock26;

        internal System.Windows.Controls.TextBlock textBlock27;

        internal System.Windows.Controls.TextBlock textBlock28;

        internal System.Windows.Controls.TextBlock textBlock29;

        internal System.Windows.Controls.TextBlock textBlock30;

        internal System.Windows.Controls.TextBlock textBlock31;

        internal System.Windows.Controls.StackPanel stackPanel121;

        internal System.Windows.Controls.CheckBox checkBox18;

        internal System.Windows.Controls.StackPanel stackPanel122;

        internal System.Windows.Controls.CheckBox checkBox19;

        internal System.Windows.Controls.StackPanel stackPanel123;

        internal System.Windows.Controls.ComboBox comboBox48;

        internal System.Windows.Controls.StackPanel stackPanel124;

        internal System.Windows.Controls.ComboBox comboBox49;

        internal System.Windows.Controls.StackPanel stackPanel125;

        internal System.Windows.Controls.ComboBox comboBox50;

        internal System.Windows.Controls.StackPanel stackPanel126;

        internal System.Windows.Controls.TextBox textBox73;

        internal System.Windows.Controls.StackPanel stackPanel127;

        internal System.Windows.Controls.TextBox textBox74;

        internal System.Windows.Controls.StackPanel stackPanel128;

        internal System.Windows.Controls.Label label64;

        internal System.Windows.Controls.ComboBox comboBox51;

        internal System.Windows.Controls.StackPanel stackPanel129;

        internal System.Windows.Controls.TextBox textBox75;

        internal System.Windows.Controls.StackPanel stackPanel130;

        internal System.Windows.Controls.TextBox textBox76;

        internal System.Windows.Controls.StackPanel stackPanel131;

        internal System.Windows.Controls.Label label65;

        internal System.Windows.Controls.StackPanel stackPanel132;

        internal System.Windows.Controls.StackPanel stackPanel133;

        internal System.Windows.Controls.ComboBox comboBox52;

        internal System.Windows.Controls.StackPanel stackPanel134;

        internal System.Windows.Controls.ComboBox comboBox53;

        internal System.Windows.Controls.StackPanel stackPanel135;

        internal System.Windows.Controls.CheckBox checkBox20;

        internal System.Windows.Controls.StackPanel stackPanel136;

        internal System.Windows.Controls.ComboBox comboBox54;

        internal System.Windows.Controls.StackPanel stackPanel137;

        internal System.Windows.Controls.CheckBox checkBox21;

        internal System.Windows.Controls.WrapPanel wrapPanel1;

        internal System.Windows.Controls.Label label66;

        internal System.Windows.Controls.Button button37;

        internal System.Windows.Controls.StackPanel stackPanel138;

        internal System.Windows.Controls.StackPanel stackPanel139;

        internal System.Windows.Controls.ComboBox comboBox55;

        internal System.Windows.Controls.StackPanel stackPanel140;

        internal System.Windows.Controls.CheckBox checkBox22;

        internal System.Windows.Controls.StackPanel stackPanel141;

        internal System.Windows.Controls.TextBox textBox77;

        internal System.Windows.Controls.StackPanel stackPanel142;

        internal System.Windows.Controls.CheckBox checkBox23;

        internal System.Windows.Controls.StackPanel stackPanel143;

        internal System.Windows.Controls.TextBox textBox78;

        internal System.Windows.Controls.StackPanel stackPanel144;

        internal System.Windows.Controls.TextBox textBox79;

        internal System.Windows.Controls.StackPanel stackPanel145;

        internal System.Windows.Controls.TextBox textBox80;

        internal System.Windows.Controls.StackPanel stackPanel146;

        internal System.Windows.Controls.Label label67;

        internal System.Windows.Controls.CheckBox checkBox24;

        internal System.Windows.Controls.StackPanel stackPanel147;

        internal System.Windows.Controls.Label label68;

        internal System.Windows.Controls.TextBox textBox81;

        internal System.Windows.Controls.StackPanel stackPanel148;

        internal System.Windows.Controls.TextBox textBox82;

        internal System.Windows.Controls.StackPanel stackPanel149;

        internal System.Windows.Controls.TextBox textBox83;

        internal System.Windows.Controls.StackPanel stackPanel150;

        internal System.Windows.Controls.TextBox textBox84;

        internal System.Windows.Controls.WrapPanel wrapPanel2;

        internal System.Windows.Controls.StackPanel stackPanel151;

        internal System.Windows.Controls.Button button38;

        internal System.Windows.Controls.StackPanel stackPanel152;

        internal System.Windows.Controls.Button button39;

        internal System.Windows.Controls.StackPanel stackPanel153;

        internal System.Windows.Controls.StackPanel stackPanel154;

        internal System.Windows.Controls.StackPanel stackPanel155;

        internal System.Windows.Controls.TextBox textBox85;

        internal System.Windows.Controls.StackPanel stackPanel156;

        internal System.Windows.Controls.TextBox textBox86;

        internal System.Windows.Controls.StackPanel stackPanel157;

        internal System.Windows.Controls.TextBox textBox87;

        internal System.Windows.Controls.StackPanel stackPanel158;

        internal System.Windows.Controls.ComboBox comboBox56;

        internal System.Windows.Controls.Label label69;

        internal System.Windows.Controls.TextBox textBox88;

        internal System.Windows.Controls.StackPanel stackPanel159;

        internal System.Windows.Controls.CheckBox checkBox25;

        internal System.Windows.Controls.TextBox textBox89;

        internal System.Windows.Controls.Label label70;

        internal System.Windows.Controls.TextBox textBox90;

        internal System.Windows.Controls.StackPanel stackPanel160;

        internal System.Windows.Controls.TextBox textBox91;

        internal System.Windows.Controls.TextBox textBox92;

        internal System.Windows.Controls.StackPanel stackPanel161;

        internal System.Windows.Controls.StackPanel stackPanel162;

        internal System.Windows.Controls.ComboBox comboBox57;

        internal System.Windows.Controls.StackPanel stackPanel163;

        internal System.Windows.Controls.ComboBox comboBox58;

        internal System.Windows.Controls.StackPanel stackPanel164;

        internal System.Windows.Controls.ComboBox comboBox59;

        internal System.Windows.Controls.StackPanel stackPanel165;

        internal System.Windows.Controls.TextBox textBox93;

        internal System.Windows.Controls.StackPanel stackPanel166;

        internal System.Windows.Controls.CheckBox checkBox26;

        internal System.Windows.Controls.StackPanel stackPanel167;

        internal System.Windows.Controls.TextBox textBox94;

        internal System.Windows.Controls.WrapPanel wrapPanel3;

        internal System.Windows.Controls.TextBlock textBlock32;

        internal System.Windows.Controls.StackPanel stackPanel168;

        internal System.Windows.Controls.ComboBox comboBox60;

        internal System.Windows.Controls.StackPanel stackPanel169;

        internal System.Windows.Controls.ComboBox comboBox61;

        internal System.Windows.Controls.StackPanel stackPanel170;

        internal System.Windows.Controls.ComboBox comboBox62;

        internal System.Windows.Controls.StackPanel stackPanel171;

        internal System.Windows.Controls.RadioButton radioButton6;

        internal System.Windows.Controls.RadioButton radioButton7;

        internal System.Windows.Controls.RadioButton radioButton8;

        internal System.Windows.Controls.StackPanel stackPanel172;

        internal System.Windows.Controls.ComboBox comboBox63;

        internal System.Windows.Controls.StackPanel stackPanel173;

        internal System.Windows.Controls.ComboBox comboBox64;

        internal System.Windows.Controls.ComboBox comboBox65;

        internal System.Windows.Controls.TextBlock textBlock33;

        internal System.Windows.Controls.StackPanel stackPanel174;

        internal System.Windows.Controls.TextBlock textBlock34;

        internal System.Windows.Controls.StackPanel stackPanel175;

        internal System.Windows.Controls.Label label71;

        internal System.Windows.Controls.ComboBox comboBox66;

        internal System.Windows.Controls.StackPanel stackPanel176;

        internal System.Windows.Controls.Label label72;

        internal System.Windows.Controls.ComboBox comboBox67;

        internal System.Windows.Controls.StackPanel stackPanel177;

        internal System.Windows.Controls.CheckBox checkBox27;

        internal System.Windows.Controls.StackPanel stackPanel178;

        internal System.Windows.Controls.RadioButton radioButton9;

        internal System.Windows.Controls.RadioButton radioButton10;

        internal System.Windows.Controls.RadioButton radioButton11;

        internal System.Windows.Controls.ListView listView9;

        internal System.Windows.Controls.ListView listView10;

        internal System.Windows.Controls.StackPanel stackPanel179;

        internal System.Windows.Controls.TextBox textBox95;

        internal System.Windows.Controls.StackPanel stackPanel180;

        internal System.Windows.Controls.TextBox textBox96;

        internal System.Windows.Controls.StackPanel stackPanel181;

        internal System.Windows.Controls.TextBox textBox97;

        internal System.Windows.Controls.StackPanel stackPanel182;

        internal System.Windows.Controls.TextBox textBox98;

        internal System.Windows.Controls.StackPanel stackPanel183;

        internal System.Windows.Controls.TextBox textBox99;

        internal System.Windows.Controls.StackPanel stackPanel184;

        internal System.Windows.Controls.ComboBox comboBox68;

        internal System.Windows.Controls.StackPanel stackPanel185;

        internal System.Windows.Controls.CheckBox checkBox28;

        internal System.Windows.Controls.StackPanel stackPanel186;

        internal System.Windows.Controls.Label label73;

        internal System.Windows.Controls.StackPanel stackPanel187;

        internal System.Windows.Controls.Label label74;

        internal System.Windows.Controls.TextBox textBox100;

        internal System.Windows.Controls.Label label75;

        internal System.Windows.Controls.TextBox textBox101;

        internal System.Windows.Controls.Label label76;

        internal System.Windows.Controls.TextBox textBox102;

        internal System.Windows.Controls.StackPanel stackPanel188;

        internal System.Windows.Controls.TextBox textBox103;

        internal System.Windows.Controls.StackPanel stackPanel189;

        internal System.Windows.Controls.CheckBox checkBox29;

        internal System.Windows.Controls.StackPanel stackPanel190;

        internal System.Windows.Controls.ComboBox comboBox69;

        internal System.Windows.Controls.ComboBox comboBox70;

        internal System.Windows.Controls.ComboBox comboBox71;

        internal System.Windows.Controls.StackPanel stackPanel191;

        internal System.Windows.Controls.StackPanel stackPanel192;

        internal System.Windows.Controls.CheckBox checkBox30;

        internal System.Windows.Controls.StackPanel stackPanel193;

        internal System.Windows.Controls.CheckBox checkBox31;

        internal System.Windows.Controls.StackPanel stackPanel194;

        internal System.Windows.Controls.CheckBox checkBox32;

        internal System.Windows.Controls.StackPanel stackPanel195;

        internal System.Windows.Controls.CheckBox checkBox33;

        internal System.Windows.Controls.StackPanel stackPanel196;

        internal System.Windows.Controls.CheckBox checkBox34;

        internal System.Windows.Controls.StackPanel stackPanel197;

        internal System.Windows.Controls.CheckBox checkBox35;

        internal System.Windows.Controls.StackPanel stackPanel198;

        internal System.Windows.Controls.CheckBox checkBox36;

        internal System.Windows.Controls.StackPanel stackPanel199;

        internal System.Windows.Controls.CheckBox checkBox37;

        internal System.Windows.Controls.StackPanel stackPanel200;

        internal System.Windows.Controls.CheckBox checkBox38;

        internal System.Windows.Controls.Button button40;

        internal System.Windows.Controls.StackPanel stackPanel201;

        internal System.Windows.Controls.ComboBox comboBox72;

        internal System.Windows.Controls.StackPanel stackPanel202;

        internal System.Windows.Controls.TextBox textBox104;

        internal System.Windows.Controls.StackPanel stackPanel203;

        internal System.Windows.Controls.TextBox textBox105;

        internal System.Windows.Controls.StackPanel stackPanel204;

        internal System.Windows.Controls.TextBox textBox106;

        internal System.Windows.Controls.StackPanel stackPanel205;

        internal System.Windows.Controls.TextBox textBox107;

        internal System.Windows.Controls.TextBox textBox108;

        internal System.Windows.Controls.Button button41;

        internal System.Windows.Controls.ComboBox comboBox73;

        internal System.Windows.Controls.ComboBox comboBox74;

        internal System.Windows.Controls.Button button42;

        internal System.Windows.Controls.Button button43;

        internal System.Windows.Controls.StackPanel stackPanel206;

        internal System.Windows.Controls.StackPanel stackPanel207;

        internal System.Windows.Controls.TextBlock textBlock35;

        internal System.Windows.Controls.RadioButton radioButton12;

        internal System.Windows.Controls.RadioButton radioButton13;

        internal System.Windows.Controls.StackPanel stackPanel208;

        internal System.Windows.Controls.RadioButton radioButton14;

        internal System.Windows.Controls.RadioButton radioButton15;

        internal System.Windows.Controls.RadioButton radioButton16;

        internal System.Windows.Controls.StackPanel stackPanel209;

        internal System.Windows.Controls.ComboBox comboBox75;

        internal System.Windows.Controls.ComboBox comboBox76;

        internal System.Windows.Controls.ComboBox comboBox77;

        internal System.Windows.Controls.ComboBox comboBox78;

        internal System.Windows.Controls.Label label77;

        internal System.Windows.Controls.TextBox textBox109;

        internal System.Windows.Controls.StackPanel stackPanel210;

        internal System.Windows.Controls.TextBox textBox110;

        internal System.Windows.Controls.TextBox textBox111;

        internal System.Windows.Controls.ComboBox comboBox79;

        internal System.Windows.Controls.ComboBox comboBox80;

        internal System.Windows.Controls.WrapPanel wrapPanel4;

        internal System.Windows.Controls.StackPanel stackPanel211;

        internal System.Windows.Controls.Button button44;

        internal System.Windows.Controls.StackPanel stackPanel212;

        internal System.Windows.Controls.Button button45;

        internal System.Windows.Controls.StackPanel stackPanel213;

        internal System.Windows.Controls.Button button46;

        internal System.Windows.Controls.StackPanel stackPanel214;

        internal System.Windows.Controls.Button button47;

        internal System.Windows.Controls.StackPanel stackPanel215;

        internal System.Windows.Controls.Button button48;

        internal System.Windows.Controls.StackPanel stackPanel216;

        internal System.Windows.Controls.Button button49;

        internal System.Windows.Controls.StackPanel stackPanel217;

        internal System.Windows.Controls.Button button50;

        internal System.Windows.Controls.StackPanel stackPanel218;

        internal System.Windows.Controls.Button button51;

        internal System.Windows.Controls.StackPanel stackPanel219;

        internal System.Windows.Controls.Button button52;

        internal System.Windows.Controls.StackPanel stackPanel220;

        internal System.Windows.Controls.Button button53;

        internal System.Windows.Controls.StackPanel stackPanel221;

        internal System.Windows.Controls.Button button54;

        internal System.Windows.Controls.StackPanel stackPanel222;

        internal System.Windows.Controls.Button button55;

        internal System.Windows.Controls.Button button56;

        internal System.Windows.Controls.StackPanel stackPanel223;

        internal System.Windows.Controls.Button button57;

        internal System.Windows.Controls.StackPanel stackPanel224;

        internal System.Windows.Controls.Button button58;

        internal System.Windows.Controls.StackPanel stackPanel225;

        internal System.Windows.Controls.Button button59;

        internal System.Windows.Controls.StackPanel stackPanel226;

        internal System.Windows.Controls.Button button60;

        internal System.Windows.Controls.StackPanel stackPanel227;

        internal System.Windows.Controls.Button button61;

        internal System.Windows.Controls.StackPanel stackPanel228;

        internal System.Windows.Controls.Button button62;

        internal System.Windows.Controls.Button button63;

        internal System.Windows.Controls.StackPanel stackPanel229;

        internal System.Windows.Controls.StackPanel stackPanel230;

        internal System.Windows.Controls.CheckBox checkBox39;

        internal System.Windows.Controls.Label label78;

        internal System.Windows.Controls.StackPanel stackPanel231;

        internal System.Windows.Controls.Button button64;

        internal System.Windows.Controls.Button button65;

        internal System.Windows.Controls.StackPanel stackPanel232;

        internal System.Windows.Controls.Button button66;

        internal System.Windows.Controls.ContentControl contentControl1;

        internal System.Windows.Controls.ScrollViewer scrollViewer5;

        internal System.Windows.Controls.Button button67;

        internal System.Windows.Controls.Button button68;

        internal System.Windows.Controls.Button button69;

        internal System.Windows.Controls.Button button70;

        internal System.Windows.Controls.Button button71;

        internal System.Windows.Controls.Button button72;

        internal System.Windows.Controls.Button button73;

        internal System.Windows.Controls.ListView listView11;

        private bool contentLoaded;
    }
}

#pragma warning restore 1591
