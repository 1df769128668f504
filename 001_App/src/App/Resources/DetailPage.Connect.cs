using a;
namespace App.Resources {
    public sealed partial class DetailPage : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            default:
                iln = true;
                break;
            case 1:
                hee = (DetailPage)target;
                hee.KeyDown += new System.Windows.Input.KeyEventHandler(ipu);
                break;
            case 2:
                ((System.Windows.Input.CommandBinding)target).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(isu);
                break;
            case 3:
                ((System.Windows.Input.CommandBinding)target).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(isv);
                break;
            case 4:
                hef = (System.Windows.Controls.StackPanel)target;
                break;
            case 5:
                heg = (System.Windows.Controls.Primitives.ToggleButton)target;
                heg.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 6:
                heh = (System.Windows.Controls.Primitives.ToggleButton)target;
                heh.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 7:
                hei = (System.Windows.Controls.Primitives.ToggleButton)target;
                hei.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 8:
                hej = (System.Windows.Controls.Primitives.ToggleButton)target;
                hej.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 9:
                hek = (System.Windows.Controls.Primitives.ToggleButton)target;
                hek.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 10:
                hel = (System.Windows.Controls.Primitives.ToggleButton)target;
                hel.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 11:
                hem = (System.Windows.Controls.Primitives.ToggleButton)target;
                hem.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 12:
                hen = (System.Windows.Controls.Primitives.ToggleButton)target;
                hen.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 13:
                heo = (System.Windows.Controls.Primitives.ToggleButton)target;
                heo.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 14:
                hep = (System.Windows.Controls.Primitives.ToggleButton)target;
                hep.Click += new System.Windows.RoutedEventHandler(ilr);
                break;
            case 15:
                heq = (System.Windows.Controls.Grid)target;
                break;
            case 16:
                her = (System.Windows.Controls.Grid)target;
                break;
            case 17:
                hes = (System.Windows.Controls.ScrollViewer)target;
                break;
            case 18:
                het = (System.Windows.Controls.Grid)target;
                break;
            case 19:
                heu = (System.Windows.Controls.Expander)target;
                heu.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ipt);
                heu.Expanded += new System.Windows.RoutedEventHandler(iug);
                break;
            case 20:
                hev = (System.Windows.Controls.Button)target;
                hev.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 21:
                hew = (System.Windows.Controls.Button)target;
                hew.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 22:
                hex = (System.Windows.Controls.Button)target;
                hex.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 23:
                hey = (System.Windows.Controls.Expander)target;
                hey.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ipt);
                hey.Expanded += new System.Windows.RoutedEventHandler(iug);
                break;
            case 24:
                hez = (System.Windows.Controls.Button)target;
                hez.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 25:
                hfa = (System.Windows.Controls.Button)target;
                hfa.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 26:
                hfb = (System.Windows.Controls.TextBlock)target;
                break;
            case 27:
                hfc = (System.Windows.Controls.Button)target;
                hfc.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 28:
                hfd = (System.Windows.Controls.Expander)target;
                hfd.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ipt);
                hfd.Expanded += new System.Windows.RoutedEventHandler(iug);
                break;
            case 29:
                hfe = (System.Windows.Controls.Button)target;
                hfe.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 30:
                hff = (System.Windows.Controls.Button)target;
                hff.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 31:
                hfg = (System.Windows.Controls.Expander)target;
                hfg.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ipt);
                hfg.Expanded += new System.Windows.RoutedEventHandler(iug);
                break;
            case 32:
                hfh = (System.Windows.Controls.Button)target;
                hfh.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 33:
                hfi = (System.Windows.Controls.Expander)target;
                hfi.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ipt);
                hfi.Expanded += new System.Windows.RoutedEventHandler(iug);
                break;
            case 34:
                hfj = (System.Windows.Controls.Button)target;
                hfj.Click += new System.Windows.RoutedEventHandler(ilw);
                break;
            case 35:
                hfk = (System.Windows.Controls.Grid)target;
                break;
            case 36:
                hfl = (System.Windows.Controls.Primitives.ToggleButton)target;
                break;
            case 37:
                hfm = (System.Windows.Controls.StackPanel)target;
                break;
            case 38:
                hfn = (System.Windows.Controls.ListView)target;
                hfn.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(ipl);
                hfn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                break;
            case 39:
                hfo = (System.Windows.Controls.TextBlock)target;
                break;
            case 40:
                hfp = (System.Windows.Controls.StackPanel)target;
                break;
            case 41:
                hfq = (System.Windows.Controls.Button)target;
                hfq.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 42:
                hfr = (System.Windows.Controls.Button)target;
                hfr.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 43:
                hfs = (System.Windows.Controls.Button)target;
                hfs.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 44:
                hft = (System.Windows.Controls.Button)target;
                hft.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 45:
                hfu = (System.Windows.Controls.Button)target;
                hfu.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 46:
                hfv = (System.Windows.Controls.Button)target;
                hfv.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 47:
                hfw = (System.Windows.Controls.Grid)target;
                break;
            case 48:
                hfx = (System.Windows.Controls.StackPanel)target;
                break;
            case 49:
                hfy = (System.Windows.Controls.Primitives.ToggleButton)target;
                hfy.Click += new System.Windows.RoutedEventHandler(imb);
                break;
            case 50:
                hfz = (System.Windows.Controls.Primitives.ToggleButton)target;
                hfz.Click += new System.Windows.RoutedEventHandler(imb);
                break;
            case 51:
                hga = (System.Windows.Controls.Primitives.ToggleButton)target;
                hga.Click += new System.Windows.RoutedEventHandler(imb);
                break;
            case 52:
                hgb = (System.Windows.Controls.Primitives.ToggleButton)target;
                hgb.Click += new System.Windows.RoutedEventHandler(imb);
                break;
            case 53:
                hgc = (System.Windows.Controls.Primitives.ToggleButton)target;
                hgc.Click += new System.Windows.RoutedEventHandler(imb);
                break;
            case 54:
                hgd = (System.Windows.Controls.Primitives.ToggleButton)target;
                hgd.Click += new System.Windows.RoutedEventHandler(imb);
                break;
            case 55:
                hge = (System.Windows.Controls.ScrollViewer)target;
                break;
            case 56:
                hgf = (System.Windows.Controls.ListView)target;
                hgf.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(ipm);
                hgf.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                break;
            case 57:
                hgg = (System.Windows.Controls.TextBlock)target;
                break;
            case 58:
                hgh = (System.Windows.Controls.StackPanel)target;
                break;
            case 59:
                hgi = (System.Windows.Controls.Button)target;
                hgi.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 60:
                hgj = (System.Windows.Controls.Button)target;
                hgj.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 61:
                hgk = (System.Windows.Controls.Button)target;
                hgk.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 62:
                hgl = (System.Windows.Controls.Button)target;
                hgl.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 63:
                hgm = (System.Windows.Controls.Button)target;
                hgm.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 64:
                hgn = (System.Windows.Controls.Button)target;
                hgn.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 65:
                hgo = (System.Windows.Controls.Label)target;
                break;
            case 66:
                hgp = (System.Windows.Controls.ListView)target;
                hgp.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(ipj);
                hgp.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                break;
            case 67:
                hgq = (System.Windows.Controls.GridViewColumn)target;
                break;
            case 68:
                hgr = (System.Windows.Controls.Label)target;
                break;
            case 69:
                hgs = (System.Windows.Controls.Grid)target;
                break;
            case 70:
                hgt = (System.Windows.Controls.Primitives.ToggleButton)target;
                hgt.Click += new System.Windows.RoutedEventHandler(ima);
                break;
            case 71:
                hgu = (System.Windows.Controls.Primitives.ToggleButton)target;
                hgu.Click += new System.Windows.RoutedEventHandler(ima);
                break;
            case 72:
                hgv = (System.Windows.Controls.Primitives.ToggleButton)target;
                hgv.Click += new System.Windows.RoutedEventHandler(ima);
                break;
            case 73:
                hgw = (System.Windows.Controls.Primitives.ToggleButton)target;
                hgw.Click += new System.Windows.RoutedEventHandler(ima);
                break;
            case 74:
                hgx = (System.Windows.Controls.Button)target;
                hgx.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 75:
                hgy = (System.Windows.Controls.TextBlock)target;
                break;
            case 76:
                hgz = (System.Windows.Controls.Grid)target;
                break;
            case 77:
                hha = (System.Windows.Controls.Grid)target;
                break;
            case 78:
                hhb = (System.Windows.Controls.ScrollViewer)target;
                break;
            case 79:
                hhc = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhc.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 80:
                hhd = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhd.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 81:
                hhe = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhe.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 82:
                hhf = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhf.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 83:
                hhg = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhg.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 84:
                hhh = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhh.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 85:
                hhi = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhi.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 86:
                hhj = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhj.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 87:
                hhk = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhk.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 88:
                hhl = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhl.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 89:
                hhm = (System.Windows.Controls.Primitives.ToggleButton)target;
                hhm.Click += new System.Windows.RoutedEventHandler(imc);
                break;
            case 90:
                hhn = (System.Windows.Controls.ListView)target;
                hhn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                break;
            case 92:
                hho = (System.Windows.Controls.GroupBox)target;
                break;
            case 93:
                hhp = (System.Windows.Controls.StackPanel)target;
                break;
            case 94:
                hhq = (System.Windows.Controls.Label)target;
                break;
            case 95:
                hhr = (System.Windows.Controls.Grid)target;
                break;
            case 96:
                hhs = (System.Windows.Controls.Label)target;
                break;
            case 97:
                hht = (System.Windows.Controls.CheckBox)target;
                hht.Checked += new System.Windows.RoutedEventHandler(ioz);
                hht.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 98:
                hhu = (System.Windows.Controls.Grid)target;
                break;
            case 99:
                hhv = (System.Windows.Controls.DataGrid)target;
                break;
            case 100:
                hhw = (System.Windows.Controls.Button)target;
                hhw.Click += new System.Windows.RoutedEventHandler(iwh);
                break;
            case 101:
                hhx = (System.Windows.Controls.Button)target;
                hhx.Click += new System.Windows.RoutedEventHandler(iwh);
                break;
            case 102:
                hhy = (System.Windows.Controls.TextBlock)target;
                break;
            case 103:
                hhz = (System.Windows.Controls.Grid)target;
                break;
            case 104:
                hia = (System.Windows.Controls.Primitives.ToggleButton)target;
                hia.Click += new System.Windows.RoutedEventHandler(imd);
                break;
            case 105:
                hib = (System.Windows.Controls.Primitives.ToggleButton)target;
                hib.Click += new System.Windows.RoutedEventHandler(imd);
                break;
            case 106:
                hic = (System.Windows.Controls.ListView)target;
                hic.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(ipm);
                hic.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                break;
            case 107:
                hid = (System.Windows.Controls.TextBlock)target;
                break;
            case 108:
                hie = (System.Windows.Controls.Grid)target;
                break;
            case 109:
                hif = (System.Windows.Controls.Primitives.ToggleButton)target;
                break;
            case 110:
                hig = (System.Windows.Controls.Grid)target;
                break;
            case 111:
                hih = (System.Windows.Controls.Primitives.ToggleButton)target;
                break;
            case 112:
                hii = (System.Windows.Controls.ListView)target;
                hii.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler((object sender, System.Windows.Controls.SelectionChangedEventArgs args) => {
                    bool hasSelection = ((System.Windows.Controls.ListView)sender).SelectedItem != null;
                    if (hasSelection) {
                        hct.jea = ((System.Windows.Controls.ListView)sender).SelectedIndex;
                        iqj();
                        hnp.Visibility = System.Windows.Visibility.Visible;
                        hnp.IsEnabled = true;
                        hnt.Visibility = System.Windows.Visibility.Collapsed;
                        hik.Visibility = System.Windows.Visibility.Visible;
                        ira();
                        inu((Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)((az)((System.Windows.Controls.ListView)sender).SelectedItem).Tag);
                        iwn();
                    }
                    iqh(hii);
                } );
                hii.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                break;
            case 113:
                hij = (System.Windows.Controls.TextBlock)target;
                break;
            case 114:
                hik = (System.Windows.Controls.StackPanel)target;
                break;
            case 115:
                hil = (System.Windows.Controls.Button)target;
                hil.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 116:
                him = (System.Windows.Controls.Button)target;
                him.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 117:
                hin = (System.Windows.Controls.Button)target;
                hin.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 118:
                hio = (System.Windows.Controls.Button)target;
                hio.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 119:
                hip = (System.Windows.Controls.Button)target;
                hip.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 120:
                hiq = (System.Windows.Controls.Button)target;
                hiq.Click += new System.Windows.RoutedEventHandler(ilt);
                break;
            case 121:
                hir = (System.Windows.Controls.Grid)target;
                break;
            case 122:
                his = (System.Windows.Controls.Primitives.ToggleButton)target;
                his.Click += new System.Windows.RoutedEventHandler(ime);
                break;
            case 123:
                hit = (System.Windows.Controls.Primitives.ToggleButton)target;
                hit.Click += new System.Windows.RoutedEventHandler(ime);
                break;
            case 124:
                hiu = (System.Windows.Controls.Primitives.ToggleButton)target;
                hiu.Click += new System.Windows.RoutedEventHandler(ime);
                break;
            case 125:
                hiv = (System.Windows.Controls.TextBlock)target;
                break;
            case 126:
                hiw = (System.Windows.Controls.Primitives.ToggleButton)target;
                hiw.Click += new System.Windows.RoutedEventHandler(ime);
                break;
            case 127:
                hix = (System.Windows.Controls.TextBlock)target;
                break;
            case 128:
                hiy = (System.Windows.Controls.Primitives.ToggleButton)target;
                hiy.Click += new System.Windows.RoutedEventHandler(ime);
                break;
            case 129:
                hiz = (System.Windows.Controls.TextBlock)target;
                break;
            case 130:
                hja = (System.Windows.Controls.Primitives.ToggleButton)target;
                hja.Click += new System.Windows.RoutedEventHandler(ime);
                break;
            case 131:
                hjb = (System.Windows.Controls.TextBlock)target;
                break;
            case 132:
                hjc = (System.Windows.Controls.Primitives.ToggleButton)target;
                hjc.Click += new System.Windows.RoutedEventHandler(ime);
                break;
            case 133:
                hjd = (System.Windows.Controls.TextBlock)target;
                break;
            case 134:
                hje = (System.Windows.Controls.Primitives.ToggleButton)target;
                hje.Click += new System.Windows.RoutedEventHandler(ime);
                break;
            case 135:
                hjf = (System.Windows.Controls.Primitives.ToggleButton)target;
                hjf.Click += new System.Windows.RoutedEventHandler(ime);
                break;
            case 136:
                hjg = (System.Windows.Controls.ListView)target;
                hjg.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(ipo);
                hjg.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                break;
            case 137:
                hjh = (System.Windows.Controls.Grid)target;
                break;
            case 138:
                hji = (System.Windows.Controls.TreeView)target;
                hji.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(isl);
                hji.MouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(irx);
                hji.MouseDown += new System.Windows.Input.MouseButtonEventHandler((object sender, System.Windows.Input.MouseButtonEventArgs args) => {
                    bool isDeveloperKey = AHoHASP.HASP.HaspInfo.Je_VYVOJ_CELY;
                    if (isDeveloperKey) {
                        bool isMiddleButton = args.ChangedButton == System.Windows.Input.MouseButton.Middle;
                        if (isMiddleButton) {
                            bool hasSelectedNode = !(hcc.SelectedNode is null);
                            if (hasSelectedNode) {
                                hcb.juk(am.la(-1429770639) + ((Telves.Comms.Core.DataFabric.EntityFabric)hcc.SelectedNode.Tag).XMLExport());
                            }
                        }
                    }
                } );
                hji.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(ivo);
                break;
            case 139:
                hjj = (System.Windows.Controls.ContextMenu)target;
                break;
            case 140:
                hjk = (System.Windows.Controls.MenuItem)target;
                hjk.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 141:
                hjl = (System.Windows.Controls.MenuItem)target;
                hjl.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 142:
                hjm = (System.Windows.Controls.MenuItem)target;
                hjm.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 143:
                hjn = (System.Windows.Controls.MenuItem)target;
                hjn.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 144:
                hjo = (System.Windows.Controls.MenuItem)target;
                hjo.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 145:
                hjp = (System.Windows.Controls.MenuItem)target;
                hjp.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 146:
                hjq = (System.Windows.Controls.Separator)target;
                break;
            case 147:
                hjr = (System.Windows.Controls.MenuItem)target;
                hjr.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 148:
                hjs = (System.Windows.Controls.MenuItem)target;
                hjs.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 149:
                hjt = (System.Windows.Controls.MenuItem)target;
                hjt.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 150:
                hju = (System.Windows.Controls.MenuItem)target;
                hju.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 151:
                hjv = (System.Windows.Controls.MenuItem)target;
                hjv.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 152:
                hjw = (System.Windows.Controls.MenuItem)target;
                hjw.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 153:
                hjx = (System.Windows.Controls.MenuItem)target;
                hjx.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 154:
                hjy = (System.Windows.Controls.MenuItem)target;
                hjy.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 155:
                hjz = (System.Windows.Controls.MenuItem)target;
                hjz.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 156:
                hka = (System.Windows.Controls.MenuItem)target;
                hka.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 157:
                hkb = (System.Windows.Controls.MenuItem)target;
                hkb.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 158:
                hkc = (System.Windows.Controls.MenuItem)target;
                hkc.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 159:
                hkd = (System.Windows.Controls.MenuItem)target;
                hkd.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 160:
                hke = (System.Windows.Controls.MenuItem)target;
                hke.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 161:
                hkf = (System.Windows.Controls.MenuItem)target;
                hkf.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 162:
                hkg = (System.Windows.Controls.MenuItem)target;
                hkg.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 163:
                hkh = (System.Windows.Controls.MenuItem)target;
                hkh.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 164:
                hki = (System.Windows.Controls.MenuItem)target;
                hki.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 165:
                hkj = (System.Windows.Controls.MenuItem)target;
                hkj.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 166:
                hkk = (System.Windows.Controls.MenuItem)target;
                hkk.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 167:
                hkl = (System.Windows.Controls.MenuItem)target;
                hkl.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 168:
                hkm = (System.Windows.Controls.MenuItem)target;
                hkm.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 169:
                hkn = (System.Windows.Controls.MenuItem)target;
                hkn.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 170:
                hko = (System.Windows.Controls.MenuItem)target;
                hko.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 171:
                hkp = (System.Windows.Controls.MenuItem)target;
                hkp.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 172:
                hkq = (System.Windows.Controls.MenuItem)target;
                hkq.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 173:
                hkr = (System.Windows.Controls.MenuItem)target;
                hkr.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 174:
                hks = (System.Windows.Controls.MenuItem)target;
                hks.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 175:
                hkt = (System.Windows.Controls.MenuItem)target;
                hkt.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 176:
                hku = (System.Windows.Controls.MenuItem)target;
                hku.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 177:
                hkv = (System.Windows.Controls.MenuItem)target;
                hkv.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 178:
                hkw = (System.Windows.Controls.MenuItem)target;
                hkw.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 179:
                hkx = (System.Windows.Controls.MenuItem)target;
                hkx.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 180:
                hky = (System.Windows.Controls.MenuItem)target;
                hky.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 181:
                hkz = (System.Windows.Controls.MenuItem)target;
                hkz.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 182:
                hla = (System.Windows.Controls.MenuItem)target;
                hla.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 183:
                hlb = (System.Windows.Controls.MenuItem)target;
                hlb.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 184:
                hlc = (System.Windows.Controls.MenuItem)target;
                hlc.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 185:
                hld = (System.Windows.Controls.MenuItem)target;
                hld.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 186:
                hle = (System.Windows.Controls.MenuItem)target;
                hle.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 187:
                hlf = (System.Windows.Controls.MenuItem)target;
                hlf.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 188:
                hlg = (System.Windows.Controls.MenuItem)target;
                hlg.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 189:
                hlh = (System.Windows.Controls.MenuItem)target;
                hlh.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 190:
                hli = (System.Windows.Controls.MenuItem)target;
                hli.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 191:
                hlj = (System.Windows.Controls.MenuItem)target;
                hlj.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 192:
                hlk = (System.Windows.Controls.MenuItem)target;
                hlk.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 193:
                hll = (System.Windows.Controls.MenuItem)target;
                hll.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 194:
                hlm = (System.Windows.Controls.MenuItem)target;
                hlm.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 195:
                hln = (System.Windows.Controls.MenuItem)target;
                hln.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 196:
                hlo = (System.Windows.Controls.MenuItem)target;
                hlo.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 197:
                hlp = (System.Windows.Controls.MenuItem)target;
                hlp.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 198:
                hlq = (System.Windows.Controls.MenuItem)target;
                hlq.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 199:
                hlr = (System.Windows.Controls.MenuItem)target;
                hlr.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 200:
                hls = (System.Windows.Controls.MenuItem)target;
                hls.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 201:
                hlt = (System.Windows.Controls.MenuItem)target;
                hlt.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 202:
                hlu = (System.Windows.Controls.MenuItem)target;
                hlu.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 203:
                hlv = (System.Windows.Controls.MenuItem)target;
                hlv.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 204:
                hlw = (System.Windows.Controls.MenuItem)target;
                hlw.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 205:
                hlx = (System.Windows.Controls.MenuItem)target;
                hlx.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 206:
                hly = (System.Windows.Controls.MenuItem)target;
                hly.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 207:
                hlz = (System.Windows.Controls.MenuItem)target;
                hlz.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 208:
                hma = (System.Windows.Controls.MenuItem)target;
                hma.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 209:
                hmb = (System.Windows.Controls.MenuItem)target;
                hmb.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 210:
                hmc = (System.Windows.Controls.MenuItem)target;
                hmc.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 211:
                hmd = (System.Windows.Controls.MenuItem)target;
                hmd.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 212:
                hme = (System.Windows.Controls.MenuItem)target;
                hme.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 213:
                hmf = (System.Windows.Controls.MenuItem)target;
                hmf.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 214:
                hmg = (System.Windows.Controls.MenuItem)target;
                hmg.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 215:
                hmh = (System.Windows.Controls.MenuItem)target;
                hmh.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 216:
                hmi = (System.Windows.Controls.MenuItem)target;
                hmi.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 217:
                hmj = (System.Windows.Controls.MenuItem)target;
                hmj.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 218:
                hmk = (System.Windows.Controls.MenuItem)target;
                hmk.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 219:
                hml = (System.Windows.Controls.MenuItem)target;
                hml.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 220:
                hmm = (System.Windows.Controls.MenuItem)target;
                hmm.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 221:
                hmn = (System.Windows.Controls.MenuItem)target;
                hmn.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 222:
                hmo = (System.Windows.Controls.MenuItem)target;
                hmo.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 223:
                hmp = (System.Windows.Controls.MenuItem)target;
                hmp.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 224:
                hmq = (System.Windows.Controls.MenuItem)target;
                hmq.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 225:
                hmr = (System.Windows.Controls.MenuItem)target;
                hmr.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 226:
                hms = (System.Windows.Controls.MenuItem)target;
                hms.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 227:
                hmt = (System.Windows.Controls.MenuItem)target;
                hmt.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 228:
                hmu = (System.Windows.Controls.MenuItem)target;
                hmu.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 229:
                hmv = (System.Windows.Controls.MenuItem)target;
                hmv.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 230:
                hmw = (System.Windows.Controls.MenuItem)target;
                hmw.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 231:
                hmx = (System.Windows.Controls.MenuItem)target;
                hmx.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 232:
                hmy = (System.Windows.Controls.MenuItem)target;
                hmy.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 233:
                hmz = (System.Windows.Controls.MenuItem)target;
                hmz.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 234:
                hna = (System.Windows.Controls.MenuItem)target;
                hna.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 235:
                hnb = (System.Windows.Controls.MenuItem)target;
                hnb.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 236:
                hnc = (System.Windows.Controls.MenuItem)target;
                hnc.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 237:
                hnd = (System.Windows.Controls.MenuItem)target;
                hnd.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 238:
                hne = (System.Windows.Controls.MenuItem)target;
                hne.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 239:
                hnf = (System.Windows.Controls.MenuItem)target;
                hnf.Click += new System.Windows.RoutedEventHandler(isa);
                break;
            case 240:
                hng = (System.Windows.Controls.ListView)target;
                hng.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(ism);
                hng.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                hng.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(ivo);
                break;
            case 241:
                hnh = (System.Windows.Controls.GridViewColumn)target;
                break;
            case 242:
                hni = (System.Windows.Controls.StackPanel)target;
                break;
            case 243:
                hnj = (System.Windows.Controls.RadioButton)target;
                hnj.Checked += new System.Windows.RoutedEventHandler(itr);
                break;
            case 244:
                hnk = (System.Windows.Controls.RadioButton)target;
                hnk.Checked += new System.Windows.RoutedEventHandler(itr);
                break;
            case 245:
                hnl = (System.Windows.Controls.RadioButton)target;
                hnl.Checked += new System.Windows.RoutedEventHandler(itr);
                break;
            case 246:
                hnm = (System.Windows.Controls.StackPanel)target;
                break;
            case 247:
                hnn = (System.Windows.Controls.Image)target;
                break;
            case 248:
                hno = (System.Windows.Controls.TextBox)target;
                hno.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iuh);
                hno.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(ivn);
                break;
            case 249:
                hnp = (System.Windows.Controls.ScrollViewer)target;
                break;
            case 250:
                hnq = (System.Windows.Controls.StackPanel)target;
                break;
            case 251:
                hnr = (System.Windows.Controls.RadioButton)target;
                hnr.Checked += new System.Windows.RoutedEventHandler(ips);
                break;
            case 252:
                hns = (System.Windows.Controls.RadioButton)target;
                hns.Checked += new System.Windows.RoutedEventHandler(ips);
                break;
            case 253:
                hnt = (System.Windows.Controls.Label)target;
                break;
            case 254:
                hnu = (System.Windows.Controls.GroupBox)target;
                break;
            case 255:
                hnv = (System.Windows.Controls.StackPanel)target;
                break;
            case 256:
                hnw = (System.Windows.Controls.StackPanel)target;
                break;
            case 257:
                hnx = (System.Windows.Controls.Primitives.ToggleButton)target;
                hnx.Click += new System.Windows.RoutedEventHandler(iud);
                break;
            case 258:
                hny = (System.Windows.Controls.Primitives.ToggleButton)target;
                hny.Click += new System.Windows.RoutedEventHandler(iud);
                break;
            case 259:
                hnz = (System.Windows.Controls.Primitives.ToggleButton)target;
                hnz.Click += new System.Windows.RoutedEventHandler(iud);
                break;
            case 260:
                hoa = (System.Windows.Controls.Primitives.ToggleButton)target;
                hoa.Click += new System.Windows.RoutedEventHandler(iud);
                break;
            case 261:
                hob = (System.Windows.Controls.Primitives.ToggleButton)target;
                hob.Click += new System.Windows.RoutedEventHandler(iud);
                break;
            case 262:
                hoc = (System.Windows.Controls.StackPanel)target;
                break;
            case 263:
                hod = (System.Windows.Controls.Label)target;
                break;
            case 264:
                hoe = (System.Windows.Controls.ComboBox)target;
                hoe.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hoe.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ioy);
                hoe.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 265:
                hof = (System.Windows.Controls.StackPanel)target;
                break;
            case 266:
                hog = (System.Windows.Controls.Label)target;
                break;
            case 267:
                hoh = (System.Windows.Controls.TextBox)target;
                hoh.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 268:
                hoi = (System.Windows.Controls.StackPanel)target;
                break;
            case 269:
                hoj = (System.Windows.Controls.TextBox)target;
                hoj.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 270:
                hok = (System.Windows.Controls.StackPanel)target;
                break;
            case 271:
                hol = (System.Windows.Controls.TextBox)target;
                hol.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 272:
                hom = (System.Windows.Controls.StackPanel)target;
                break;
            case 273:
                hon = (System.Windows.Controls.Label)target;
                break;
            case 274:
                hoo = (System.Windows.Controls.ComboBox)target;
                hoo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hoo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 275:
                hop = (System.Windows.Controls.StackPanel)target;
                break;
            case 276:
                hoq = (System.Windows.Controls.Label)target;
                break;
            case 277:
                hor = (System.Windows.Controls.ComboBox)target;
                hor.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hor.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 278:
                hos = (System.Windows.Controls.StackPanel)target;
                break;
            case 279:
                hot = (System.Windows.Controls.Label)target;
                break;
            case 280:
                hou = (System.Windows.Controls.ComboBox)target;
                hou.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hou.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ioy);
                hou.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 281:
                hov = (System.Windows.Controls.StackPanel)target;
                break;
            case 282:
                how = (System.Windows.Controls.Label)target;
                break;
            case 283:
                hox = (System.Windows.Controls.TextBox)target;
                hox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 284:
                hoy = (System.Windows.Controls.Image)target;
                break;
            case 285:
                hoz = (System.Windows.Controls.StackPanel)target;
                break;
            case 286:
                hpa = (System.Windows.Controls.TextBox)target;
                hpa.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 287:
                hpb = (System.Windows.Controls.TextBlock)target;
                break;
            case 288:
                hpc = (System.Windows.Controls.StackPanel)target;
                break;
            case 289:
                hpd = (System.Windows.Controls.ComboBox)target;
                hpd.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hpd.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 290:
                hpe = (System.Windows.Controls.StackPanel)target;
                break;
            case 291:
                hpf = (System.Windows.Controls.TextBox)target;
                hpf.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 292:
                hpg = (System.Windows.Controls.ComboBox)target;
                hpg.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hpg.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 293:
                hph = (System.Windows.Controls.Label)target;
                break;
            case 294:
                hpi = (System.Windows.Controls.TextBox)target;
                hpi.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 295:
                hpj = (System.Windows.Controls.ComboBox)target;
                hpj.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hpj.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 296:
                hpk = (System.Windows.Controls.Label)target;
                break;
            case 297:
                hpl = (System.Windows.Controls.StackPanel)target;
                break;
            case 298:
                hpm = (System.Windows.Controls.TextBox)target;
                hpm.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 299:
                hpn = (System.Windows.Controls.StackPanel)target;
                break;
            case 300:
                hpo = (System.Windows.Controls.ComboBox)target;
                hpo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hpo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 301:
                hpp = (System.Windows.Controls.StackPanel)target;
                break;
            case 302:
                hpq = (System.Windows.Controls.TextBox)target;
                hpq.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 303:
                hpr = (System.Windows.Controls.StackPanel)target;
                break;
            case 304:
                hps = (System.Windows.Controls.ComboBox)target;
                hps.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hps.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 305:
                hpt = (System.Windows.Controls.StackPanel)target;
                break;
            case 306:
                hpu = (System.Windows.Controls.ComboBox)target;
                hpu.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hpu.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 307:
                hpv = (System.Windows.Controls.StackPanel)target;
                break;
            case 308:
                hpw = (System.Windows.Controls.TextBox)target;
                hpw.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 309:
                hpx = (System.Windows.Controls.Label)target;
                break;
            case 310:
                hpy = (System.Windows.Controls.StackPanel)target;
                break;
            case 311:
                hpz = (System.Windows.Controls.TextBox)target;
                hpz.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 312:
                hqa = (System.Windows.Controls.Label)target;
                break;
            case 313:
                hqb = (System.Windows.Controls.StackPanel)target;
                break;
            case 314:
                hqc = (System.Windows.Controls.TextBox)target;
                hqc.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 315:
                hqd = (System.Windows.Controls.Label)target;
                break;
            case 316:
                hqe = (System.Windows.Controls.StackPanel)target;
                break;
            case 317:
                hqf = (System.Windows.Controls.CheckBox)target;
                hqf.Checked += new System.Windows.RoutedEventHandler(ioz);
                hqf.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 318:
                hqg = (System.Windows.Controls.Label)target;
                break;
            case 319:
                hqh = (System.Windows.Controls.StackPanel)target;
                break;
            case 320:
                hqi = (System.Windows.Controls.CheckBox)target;
                hqi.Checked += new System.Windows.RoutedEventHandler(ioz);
                hqi.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 321:
                hqj = (System.Windows.Controls.Label)target;
                break;
            case 322:
                hqk = (System.Windows.Controls.StackPanel)target;
                break;
            case 323:
                hql = (System.Windows.Controls.CheckBox)target;
                hql.Checked += new System.Windows.RoutedEventHandler(ioz);
                hql.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 324:
                hqm = (System.Windows.Controls.StackPanel)target;
                break;
            case 325:
                hqn = (System.Windows.Controls.ComboBox)target;
                hqn.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hqn.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 326:
                hqo = (System.Windows.Controls.StackPanel)target;
                break;
            case 327:
                hqp = (System.Windows.Controls.TextBox)target;
                break;
            case 328:
                hqq = (System.Windows.Controls.StackPanel)target;
                break;
            case 329:
                hqr = (System.Windows.Controls.ComboBox)target;
                hqr.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hqr.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 330:
                hqs = (System.Windows.Controls.StackPanel)target;
                break;
            case 331:
                hqt = (System.Windows.Controls.ComboBox)target;
                hqt.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hqt.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 332:
                hqu = (System.Windows.Controls.StackPanel)target;
                break;
            case 333:
                hqv = (System.Windows.Controls.Label)target;
                break;
            case 334:
                hqw = (System.Windows.Controls.TextBox)target;
                hqw.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 335:
                hqx = (System.Windows.Controls.Label)target;
                break;
            case 336:
                hqy = (System.Windows.Controls.StackPanel)target;
                break;
            case 337:
                hqz = (System.Windows.Controls.Label)target;
                break;
            case 338:
                hra = (System.Windows.Controls.TextBox)target;
                hra.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 339:
                hrb = (System.Windows.Controls.Label)target;
                break;
            case 340:
                hrc = (System.Windows.Controls.StackPanel)target;
                break;
            case 341:
                hrd = (System.Windows.Controls.Label)target;
                break;
            case 342:
                hre = (System.Windows.Controls.TextBox)target;
                hre.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 343:
                hrf = (System.Windows.Controls.StackPanel)target;
                break;
            case 344:
                hrg = (System.Windows.Controls.Button)target;
                hrg.Click += new System.Windows.RoutedEventHandler(itx);
                break;
            case 345:
                hrh = (System.Windows.Controls.Button)target;
                hrh.Click += new System.Windows.RoutedEventHandler(itx);
                break;
            case 346:
                hri = (System.Windows.Controls.TextBlock)target;
                break;
            case 347:
                hrj = (System.Windows.Controls.StackPanel)target;
                break;
            case 348:
                hrk = (System.Windows.Controls.Label)target;
                break;
            case 349:
                hrl = (System.Windows.Controls.TextBox)target;
                hrl.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 350:
                hrm = (System.Windows.Controls.StackPanel)target;
                break;
            case 351:
                hrn = (System.Windows.Controls.Label)target;
                break;
            case 352:
                hro = (System.Windows.Controls.TextBox)target;
                hro.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 353:
                hrp = (System.Windows.Controls.StackPanel)target;
                break;
            case 354:
                hrq = (System.Windows.Controls.Label)target;
                break;
            case 355:
                hrr = (System.Windows.Controls.TextBox)target;
                hrr.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 356:
                hrs = (System.Windows.Controls.StackPanel)target;
                break;
            case 357:
                hrt = (System.Windows.Controls.Label)target;
                break;
            case 358:
                hru = (System.Windows.Controls.TextBox)target;
                hru.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 359:
                hrv = (System.Windows.Controls.StackPanel)target;
                break;
            case 360:
                hrw = (System.Windows.Controls.Label)target;
                break;
            case 361:
                hrx = (System.Windows.Controls.TextBox)target;
                hrx.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 362:
                hry = (System.Windows.Controls.StackPanel)target;
                break;
            case 363:
                hrz = (System.Windows.Controls.Label)target;
                break;
            case 364:
                hsa = (System.Windows.Controls.TextBox)target;
                hsa.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 365:
                hsb = (System.Windows.Controls.StackPanel)target;
                break;
            case 366:
                hsc = (System.Windows.Controls.Label)target;
                break;
            case 367:
                hsd = (System.Windows.Controls.TextBox)target;
                hsd.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 368:
                hse = (System.Windows.Controls.StackPanel)target;
                break;
            case 369:
                hsf = (System.Windows.Controls.Label)target;
                break;
            case 370:
                hsg = (System.Windows.Controls.TextBox)target;
                hsg.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 371:
                hsh = (System.Windows.Controls.StackPanel)target;
                break;
            case 372:
                hsi = (System.Windows.Controls.Label)target;
                break;
            case 373:
                hsj = (System.Windows.Controls.TextBox)target;
                hsj.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 374:
                hsk = (System.Windows.Controls.StackPanel)target;
                break;
            case 375:
                hsl = (System.Windows.Controls.Label)target;
                break;
            case 376:
                hsm = (System.Windows.Controls.TextBox)target;
                hsm.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 377:
                hsn = (System.Windows.Controls.StackPanel)target;
                break;
            case 378:
                hso = (System.Windows.Controls.Label)target;
                break;
            case 379:
                hsp = (System.Windows.Controls.TextBox)target;
                hsp.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 380:
                hsq = (System.Windows.Controls.StackPanel)target;
                break;
            case 381:
                hsr = (System.Windows.Controls.Label)target;
                break;
            case 382:
                hss = (System.Windows.Controls.TextBox)target;
                hss.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 383:
                hst = (System.Windows.Controls.StackPanel)target;
                break;
            case 384:
                hsu = (System.Windows.Controls.Label)target;
                break;
            case 385:
                hsv = (System.Windows.Controls.TextBox)target;
                hsv.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 386:
                hsw = (System.Windows.Controls.StackPanel)target;
                break;
            case 387:
                hsx = (System.Windows.Controls.Label)target;
                break;
            case 388:
                hsy = (System.Windows.Controls.TextBox)target;
                hsy.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 389:
                hsz = (System.Windows.Controls.StackPanel)target;
                break;
            case 390:
                hta = (System.Windows.Controls.Label)target;
                break;
            case 391:
                htb = (System.Windows.Controls.TextBox)target;
                htb.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 392:
                htc = (System.Windows.Controls.StackPanel)target;
                break;
            case 393:
                htd = (System.Windows.Controls.Label)target;
                break;
            case 394:
                hte = (System.Windows.Controls.TextBox)target;
                hte.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 395:
                htf = (System.Windows.Controls.StackPanel)target;
                break;
            case 396:
                htg = (System.Windows.Controls.Label)target;
                break;
            case 397:
                hth = (System.Windows.Controls.TextBox)target;
                hth.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 398:
                hti = (System.Windows.Controls.StackPanel)target;
                break;
            case 399:
                htj = (System.Windows.Controls.Label)target;
                break;
            case 400:
                htk = (System.Windows.Controls.TextBox)target;
                htk.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 401:
                htl = (System.Windows.Controls.StackPanel)target;
                break;
            case 402:
                htm = (System.Windows.Controls.Label)target;
                break;
            case 403:
                htn = (System.Windows.Controls.TextBox)target;
                htn.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 404:
                hto = (System.Windows.Controls.StackPanel)target;
                break;
            case 405:
                htp = (System.Windows.Controls.Label)target;
                break;
            case 406:
                htq = (System.Windows.Controls.TextBox)target;
                htq.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 407:
                htr = (System.Windows.Controls.StackPanel)target;
                break;
            case 408:
                hts = (System.Windows.Controls.Label)target;
                break;
            case 409:
                htt = (System.Windows.Controls.TextBox)target;
                htt.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 410:
                htu = (System.Windows.Controls.StackPanel)target;
                break;
            case 411:
                htv = (System.Windows.Controls.ComboBox)target;
                htv.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                htv.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 412:
                htw = (System.Windows.Controls.StackPanel)target;
                break;
            case 413:
                htx = (System.Windows.Controls.TextBox)target;
                htx.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 414:
                hty = (System.Windows.Controls.TextBox)target;
                hty.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 415:
                htz = (System.Windows.Controls.StackPanel)target;
                break;
            case 416:
                hua = (System.Windows.Controls.TextBox)target;
                break;
            case 417:
                hub = (System.Windows.Controls.TextBox)target;
                break;
            case 418:
                huc = (System.Windows.Controls.StackPanel)target;
                break;
            case 419:
                hud = (System.Windows.Controls.TextBox)target;
                break;
            case 420:
                hue = (System.Windows.Controls.StackPanel)target;
                break;
            case 421:
                huf = (System.Windows.Controls.TextBox)target;
                break;
            case 422:
                hug = (System.Windows.Controls.StackPanel)target;
                break;
            case 423:
                huh = (System.Windows.Controls.CheckBox)target;
                huh.Checked += new System.Windows.RoutedEventHandler(ioz);
                huh.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 424:
                hui = (System.Windows.Controls.StackPanel)target;
                break;
            case 425:
                huj = (System.Windows.Controls.CheckBox)target;
                huj.Checked += new System.Windows.RoutedEventHandler(ioz);
                huj.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 426:
                huk = (System.Windows.Controls.StackPanel)target;
                break;
            case 427:
                hul = (System.Windows.Controls.ComboBox)target;
                hul.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hul.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 428:
                hum = (System.Windows.Controls.StackPanel)target;
                break;
            case 429:
                hun = (System.Windows.Controls.TextBox)target;
                break;
            case 430:
                huo = (System.Windows.Controls.StackPanel)target;
                break;
            case 431:
                hup = (System.Windows.Controls.ComboBox)target;
                hup.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hup.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 432:
                huq = (System.Windows.Controls.StackPanel)target;
                break;
            case 433:
                hur = (System.Windows.Controls.CheckBox)target;
                hur.Checked += new System.Windows.RoutedEventHandler(ioz);
                hur.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 434:
                hus = (System.Windows.Controls.StackPanel)target;
                break;
            case 435:
                hut = (System.Windows.Controls.TextBlock)target;
                break;
            case 436:
                huu = (System.Windows.Controls.TextBlock)target;
                break;
            case 437:
                huv = (System.Windows.Controls.StackPanel)target;
                break;
            case 438:
                huw = (System.Windows.Controls.TextBox)target;
                huw.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 439:
                hux = (System.Windows.Controls.Label)target;
                break;
            case 440:
                huy = (System.Windows.Controls.StackPanel)target;
                break;
            case 441:
                huz = (System.Windows.Controls.TextBox)target;
                huz.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 442:
                hva = (System.Windows.Controls.Label)target;
                break;
            case 443:
                hvb = (System.Windows.Controls.StackPanel)target;
                break;
            case 444:
                hvc = (System.Windows.Controls.StackPanel)target;
                break;
            case 445:
                hvd = (System.Windows.Controls.Label)target;
                break;
            case 446:
                hve = (System.Windows.Controls.TextBox)target;
                hve.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 447:
                hvf = (System.Windows.Controls.Button)target;
                hvf.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs args) => {
                    dje_qR956NAUANSQ5MPA5J2K9B65LJUTSSJVQ994A3G2K3G5EDT8WXMAQ_ejd densityDialog = new dje_qR956NAUANSQ5MPA5J2K9B65LJUTSSJVQ994A3G2K3G5EDT8WXMAQ_ejd(hve.Text, this, hcb);
                    if (densityDialog.ShowDialog() == true) {
                        hve.Text = densityDialog.ggm.ghi;
                        hcc.SystemData.Hutnota = System.Convert.ToSingle((float)hcb.jvn(hve, (e.al)2).kex);
                    }
                } );
                break;
            case 448:
                hvg = (System.Windows.Controls.StackPanel)target;
                break;
            case 449:
                hvh = (System.Windows.Controls.Label)target;
                break;
            case 450:
                hvi = (System.Windows.Controls.ComboBox)target;
                hvi.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hvi.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 451:
                hvj = (System.Windows.Controls.StackPanel)target;
                break;
            case 452:
                hvk = (System.Windows.Controls.StackPanel)target;
                break;
            case 453:
                hvl = (System.Windows.Controls.Label)target;
                break;
            case 454:
                hvm = (System.Windows.Controls.TextBox)target;
                hvm.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 455:
                hvn = (System.Windows.Controls.Label)target;
                break;
            case 456:
                hvo = (System.Windows.Controls.Button)target;
                hvo.Click += new System.Windows.RoutedEventHandler(itf);
                break;
            case 457:
                hvp = (System.Windows.Controls.StackPanel)target;
                break;
            case 458:
                hvq = (System.Windows.Controls.Label)target;
                break;
            case 459:
                hvr = (System.Windows.Controls.ComboBox)target;
                hvr.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hvr.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                hvr.DropDownOpened += new System.EventHandler(ixn);
                break;
            case 460:
                hvs = (System.Windows.Controls.StackPanel)target;
                break;
            case 461:
                hvt = (System.Windows.Controls.CheckBox)target;
                hvt.Checked += new System.Windows.RoutedEventHandler(ioz);
                hvt.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 462:
                hvu = (System.Windows.Controls.StackPanel)target;
                break;
            case 463:
                hvv = (System.Windows.Controls.ComboBox)target;
                hvv.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hvv.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 464:
                hvw = (System.Windows.Controls.TextBox)target;
                hvw.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 465:
                hvx = (System.Windows.Controls.Label)target;
                break;
            case 466:
                hvy = (System.Windows.Controls.ComboBox)target;
                hvy.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hvy.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 467:
                hvz = (System.Windows.Controls.TextBox)target;
                hvz.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 468:
                hwa = (System.Windows.Controls.Label)target;
                break;
            case 469:
                hwb = (System.Windows.Controls.ComboBox)target;
                hwb.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hwb.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 470:
                hwc = (System.Windows.Controls.TextBox)target;
                hwc.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 471:
                hwd = (System.Windows.Controls.StackPanel)target;
                break;
            case 472:
                hwe = (System.Windows.Controls.ComboBox)target;
                hwe.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hwe.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 473:
                hwf = (System.Windows.Controls.StackPanel)target;
                break;
            case 474:
                hwg = (System.Windows.Controls.Label)target;
                break;
            case 475:
                hwh = (System.Windows.Controls.StackPanel)target;
                break;
            case 476:
                hwi = (System.Windows.Controls.Label)target;
                break;
            case 477:
                hwj = (System.Windows.Controls.TextBox)target;
                break;
            case 478:
                hwk = (System.Windows.Controls.Label)target;
                break;
            case 479:
                hwl = (System.Windows.Controls.TextBox)target;
                break;
            case 480:
                hwm = (System.Windows.Controls.Label)target;
                break;
            case 481:
                hwn = (System.Windows.Controls.TextBox)target;
                break;
            case 482:
                hwo = (System.Windows.Controls.StackPanel)target;
                break;
            case 483:
                hwp = (System.Windows.Controls.ComboBox)target;
                hwp.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hwp.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 484:
                hwq = (System.Windows.Controls.StackPanel)target;
                break;
            case 485:
                hwr = (System.Windows.Controls.TextBox)target;
                hwr.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 486:
                hws = (System.Windows.Controls.StackPanel)target;
                break;
            case 487:
                hwt = (System.Windows.Controls.TextBox)target;
                hwt.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 488:
                hwu = (System.Windows.Controls.StackPanel)target;
                break;
            case 489:
                hwv = (System.Windows.Controls.TextBox)target;
                hwv.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 490:
                hww = (System.Windows.Controls.Label)target;
                break;
            case 491:
                hwx = (System.Windows.Controls.StackPanel)target;
                break;
            case 492:
                hwy = (System.Windows.Controls.CheckBox)target;
                hwy.Checked += new System.Windows.RoutedEventHandler(ioz);
                hwy.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 493:
                hwz = (System.Windows.Controls.StackPanel)target;
                break;
            case 494:
                hxa = (System.Windows.Controls.Label)target;
                break;
            case 495:
                hxb = (System.Windows.Controls.TextBox)target;
                hxb.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 496:
                hxc = (System.Windows.Controls.StackPanel)target;
                break;
            case 497:
                hxd = (System.Windows.Controls.CheckBox)target;
                hxd.Checked += new System.Windows.RoutedEventHandler(ioz);
                hxd.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 498:
                hxe = (System.Windows.Controls.StackPanel)target;
                break;
            case 499:
                hxf = (System.Windows.Controls.TextBox)target;
                hxf.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 500:
                hxg = (System.Windows.Controls.StackPanel)target;
                break;
            case 501:
                hxh = (System.Windows.Controls.ComboBox)target;
                hxh.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hxh.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 502:
                hxi = (System.Windows.Controls.StackPanel)target;
                break;
            case 503:
                hxj = (System.Windows.Controls.Button)target;
                break;
            case 504:
                hxk = (System.Windows.Controls.TextBox)target;
                hxk.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 505:
                hxl = (System.Windows.Controls.TextBox)target;
                break;
            case 506:
                hxm = (System.Windows.Controls.Image)target;
                hxm.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(ixc);
                break;
            case 507:
                hxn = (System.Windows.Controls.Image)target;
                break;
            case 508:
                hxo = (System.Windows.Controls.StackPanel)target;
                break;
            case 509:
                hxp = (System.Windows.Controls.Label)target;
                break;
            case 510:
                hxq = (System.Windows.Controls.TextBox)target;
                break;
            case 511:
                hxr = (System.Windows.Controls.Label)target;
                break;
            case 512:
                hxs = (System.Windows.Controls.TextBox)target;
                break;
            case 513:
                hxt = (System.Windows.Controls.TextBox)target;
                break;
            case 514:
                hxu = (System.Windows.Controls.Label)target;
                break;
            case 515:
                hxv = (System.Windows.Controls.TextBox)target;
                break;
            case 516:
                hxw = (System.Windows.Controls.TextBox)target;
                break;
            case 517:
                hxx = (System.Windows.Controls.StackPanel)target;
                break;
            case 518:
                hxy = (System.Windows.Controls.Label)target;
                break;
            case 519:
                hxz = (System.Windows.Controls.TextBox)target;
                break;
            case 520:
                hya = (System.Windows.Controls.TextBox)target;
                break;
            case 521:
                hyb = (System.Windows.Controls.StackPanel)target;
                break;
            case 522:
                hyc = (System.Windows.Controls.ComboBox)target;
                hyc.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hyc.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 523:
                hyd = (System.Windows.Controls.ComboBox)target;
                hyd.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hyd.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 524:
                hye = (System.Windows.Controls.CheckBox)target;
                hye.Checked += new System.Windows.RoutedEventHandler(ioz);
                hye.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 525:
                hyf = (System.Windows.Controls.ComboBox)target;
                hyf.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hyf.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 526:
                hyg = (System.Windows.Controls.StackPanel)target;
                break;
            case 527:
                hyh = (System.Windows.Controls.TextBox)target;
                hyh.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 528:
                hyi = (System.Windows.Controls.StackPanel)target;
                break;
            case 529:
                hyj = (System.Windows.Controls.TextBox)target;
                hyj.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 530:
                hyk = (System.Windows.Controls.TextBlock)target;
                break;
            case 531:
                hyl = (System.Windows.Controls.TextBlock)target;
                break;
            case 532:
                hym = (System.Windows.Controls.StackPanel)target;
                break;
            case 533:
                hyn = (System.Windows.Controls.StackPanel)target;
                break;
            case 534:
                hyo = (System.Windows.Controls.ComboBox)target;
                hyo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hyo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 535:
                hyp = (System.Windows.Controls.StackPanel)target;
                break;
            case 536:
                hyq = (System.Windows.Controls.ComboBox)target;
                hyq.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hyq.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 537:
                hyr = (System.Windows.Controls.StackPanel)target;
                break;
            case 538:
                hys = (System.Windows.Controls.ComboBox)target;
                hys.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hys.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 539:
                hyt = (System.Windows.Controls.StackPanel)target;
                break;
            case 540:
                hyu = (System.Windows.Controls.ComboBox)target;
                hyu.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hyu.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 541:
                hyv = (System.Windows.Controls.StackPanel)target;
                break;
            case 542:
                hyw = (System.Windows.Controls.ComboBox)target;
                hyw.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hyw.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 543:
                hyx = (System.Windows.Controls.StackPanel)target;
                break;
            case 544:
                hyy = (System.Windows.Controls.ComboBox)target;
                hyy.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hyy.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 545:
                hyz = (System.Windows.Controls.ComboBox)target;
                hyz.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hyz.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 546:
                hza = (System.Windows.Controls.ComboBox)target;
                hza.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hza.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 547:
                hzb = (System.Windows.Controls.ComboBox)target;
                hzb.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzb.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 548:
                hzc = (System.Windows.Controls.ComboBox)target;
                hzc.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzc.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 549:
                hzd = (System.Windows.Controls.ComboBox)target;
                hzd.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzd.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 550:
                hze = (System.Windows.Controls.ComboBox)target;
                hze.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hze.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 551:
                hzf = (System.Windows.Controls.ComboBox)target;
                hzf.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzf.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 552:
                hzg = (System.Windows.Controls.ComboBox)target;
                hzg.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzg.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 553:
                hzh = (System.Windows.Controls.CheckBox)target;
                hzh.Checked += new System.Windows.RoutedEventHandler(ioz);
                hzh.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 554:
                hzi = (System.Windows.Controls.CheckBox)target;
                hzi.Checked += new System.Windows.RoutedEventHandler(ioz);
                hzi.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 555:
                hzj = (System.Windows.Controls.ComboBox)target;
                hzj.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzj.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 556:
                hzk = (System.Windows.Controls.TextBox)target;
                hzk.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 557:
                hzl = (System.Windows.Controls.StackPanel)target;
                break;
            case 558:
                hzm = (System.Windows.Controls.ComboBox)target;
                hzm.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzm.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 559:
                hzn = (System.Windows.Controls.StackPanel)target;
                break;
            case 560:
                hzo = (System.Windows.Controls.ComboBox)target;
                hzo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 561:
                hzp = (System.Windows.Controls.StackPanel)target;
                break;
            case 562:
                hzq = (System.Windows.Controls.ComboBox)target;
                hzq.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzq.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 563:
                hzr = (System.Windows.Controls.StackPanel)target;
                break;
            case 564:
                hzs = (System.Windows.Controls.ComboBox)target;
                hzs.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzs.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 565:
                hzt = (System.Windows.Controls.StackPanel)target;
                break;
            case 566:
                hzu = (System.Windows.Controls.ComboBox)target;
                hzu.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                hzu.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 567:
                hzv = (System.Windows.Controls.StackPanel)target;
                break;
            case 568:
                hzw = (System.Windows.Controls.CheckBox)target;
                hzw.Checked += new System.Windows.RoutedEventHandler(ioz);
                hzw.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 569:
                hzx = (System.Windows.Controls.StackPanel)target;
                break;
            case 570:
                hzy = (System.Windows.Controls.CheckBox)target;
                hzy.Checked += new System.Windows.RoutedEventHandler(ioz);
                hzy.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 571:
                hzz = (System.Windows.Controls.StackPanel)target;
                break;
            case 572:
                iaa = (System.Windows.Controls.CheckBox)target;
                iaa.Checked += new System.Windows.RoutedEventHandler(ioz);
                iaa.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 573:
                iab = (System.Windows.Controls.StackPanel)target;
                break;
            case 574:
                iac = (System.Windows.Controls.CheckBox)target;
                iac.Checked += new System.Windows.RoutedEventHandler(ioz);
                iac.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 575:
                iad = (System.Windows.Controls.TextBlock)target;
                break;
            case 576:
                iae = (System.Windows.Controls.TextBlock)target;
                break;
            case 577:
                iaf = (System.Windows.Controls.StackPanel)target;
                break;
            case 578:
                iag = (System.Windows.Controls.TextBlock)target;
                break;
            case 579:
                iah = (System.Windows.Controls.TextBlock)target;
                break;
            case 580:
                iai = (System.Windows.Controls.TextBlock)target;
                break;
            case 581:
                iaj = (System.Windows.Controls.TextBlock)target;
                break;
            case 582:
                iak = (System.Windows.Controls.TextBlock)target;
                break;
            case 583:
                ial = (System.Windows.Controls.TextBlock)target;
                break;
            case 584:
                iam = (System.Windows.Controls.TextBlock)target;
                break;
            case 585:
                ian = (System.Windows.Controls.TextBlock)target;
                break;
            case 586:
                iao = (System.Windows.Controls.TextBlock)target;
                break;
            case 587:
                iap = (System.Windows.Controls.TextBlock)target;
                break;
            case 588:
                iaq = (System.Windows.Controls.TextBlock)target;
                break;
            case 589:
                iar = (System.Windows.Controls.StackPanel)target;
                break;
            case 590:
                ias = (System.Windows.Controls.CheckBox)target;
                ias.Checked += new System.Windows.RoutedEventHandler(ioz);
                ias.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 591:
                iat = (System.Windows.Controls.StackPanel)target;
                break;
            case 592:
                iau = (System.Windows.Controls.CheckBox)target;
                iau.Checked += new System.Windows.RoutedEventHandler(ioz);
                iau.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 593:
                iav = (System.Windows.Controls.StackPanel)target;
                break;
            case 594:
                iaw = (System.Windows.Controls.ComboBox)target;
                iaw.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iaw.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 595:
                iax = (System.Windows.Controls.StackPanel)target;
                break;
            case 596:
                iay = (System.Windows.Controls.ComboBox)target;
                iay.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iay.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 597:
                iaz = (System.Windows.Controls.StackPanel)target;
                break;
            case 598:
                iba = (System.Windows.Controls.ComboBox)target;
                iba.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iba.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 599:
                ibb = (System.Windows.Controls.StackPanel)target;
                break;
            case 600:
                ibc = (System.Windows.Controls.TextBox)target;
                ibc.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 601:
                ibd = (System.Windows.Controls.StackPanel)target;
                break;
            case 602:
                ibe = (System.Windows.Controls.TextBox)target;
                ibe.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 603:
                ibf = (System.Windows.Controls.StackPanel)target;
                break;
            case 604:
                ibg = (System.Windows.Controls.Label)target;
                break;
            case 605:
                ibh = (System.Windows.Controls.ComboBox)target;
                ibh.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ibh.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 606:
                ibi = (System.Windows.Controls.StackPanel)target;
                break;
            case 607:
                ibj = (System.Windows.Controls.TextBox)target;
                ibj.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 608:
                ibk = (System.Windows.Controls.StackPanel)target;
                break;
            case 609:
                ibl = (System.Windows.Controls.TextBox)target;
                ibl.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 610:
                ibm = (System.Windows.Controls.StackPanel)target;
                break;
            case 611:
                ibn = (System.Windows.Controls.Label)target;
                break;
            case 612:
                ibo = (System.Windows.Controls.StackPanel)target;
                break;
            case 613:
                ibp = (System.Windows.Controls.StackPanel)target;
                break;
            case 614:
                ibq = (System.Windows.Controls.ComboBox)target;
                ibq.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ibq.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ioy);
                ibq.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 615:
                ibr = (System.Windows.Controls.StackPanel)target;
                break;
            case 616:
                ibs = (System.Windows.Controls.ComboBox)target;
                ibs.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ibs.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 617:
                ibt = (System.Windows.Controls.StackPanel)target;
                break;
            case 618:
                ibu = (System.Windows.Controls.CheckBox)target;
                ibu.Checked += new System.Windows.RoutedEventHandler(ioz);
                ibu.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 619:
                ibv = (System.Windows.Controls.StackPanel)target;
                break;
            case 620:
                ibw = (System.Windows.Controls.ComboBox)target;
                ibw.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ibw.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                ibw.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ioy);
                break;
            case 621:
                ibx = (System.Windows.Controls.StackPanel)target;
                break;
            case 622:
                iby = (System.Windows.Controls.CheckBox)target;
                iby.Checked += new System.Windows.RoutedEventHandler(ioz);
                iby.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 623:
                ibz = (System.Windows.Controls.WrapPanel)target;
                break;
            case 624:
                ica = (System.Windows.Controls.Label)target;
                break;
            case 625:
                icb = (System.Windows.Controls.Button)target;
                icb.Click += new System.Windows.RoutedEventHandler(ith);
                break;
            case 626:
                icc = (System.Windows.Controls.StackPanel)target;
                break;
            case 627:
                icd = (System.Windows.Controls.StackPanel)target;
                break;
            case 628:
                ice = (System.Windows.Controls.ComboBox)target;
                ice.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ice.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 629:
                icf = (System.Windows.Controls.StackPanel)target;
                break;
            case 630:
                icg = (System.Windows.Controls.CheckBox)target;
                icg.Checked += new System.Windows.RoutedEventHandler(ioz);
                icg.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 631:
                ich = (System.Windows.Controls.StackPanel)target;
                break;
            case 632:
                ici = (System.Windows.Controls.TextBox)target;
                ici.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 633:
                icj = (System.Windows.Controls.StackPanel)target;
                break;
            case 634:
                ick = (System.Windows.Controls.CheckBox)target;
                ick.Checked += new System.Windows.RoutedEventHandler(ioz);
                ick.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 635:
                icl = (System.Windows.Controls.StackPanel)target;
                break;
            case 636:
                icm = (System.Windows.Controls.TextBox)target;
                icm.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 637:
                icn = (System.Windows.Controls.StackPanel)target;
                break;
            case 638:
                ico = (System.Windows.Controls.TextBox)target;
                ico.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 639:
                icp = (System.Windows.Controls.StackPanel)target;
                break;
            case 640:
                icq = (System.Windows.Controls.TextBox)target;
                icq.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 641:
                icr = (System.Windows.Controls.StackPanel)target;
                break;
            case 642:
                ics = (System.Windows.Controls.Label)target;
                break;
            case 643:
                ict = (System.Windows.Controls.CheckBox)target;
                ict.Checked += new System.Windows.RoutedEventHandler(ioz);
                ict.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 644:
                icu = (System.Windows.Controls.StackPanel)target;
                break;
            case 645:
                icv = (System.Windows.Controls.Label)target;
                break;
            case 646:
                icw = (System.Windows.Controls.TextBox)target;
                icw.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 647:
                icx = (System.Windows.Controls.StackPanel)target;
                break;
            case 648:
                icy = (System.Windows.Controls.TextBox)target;
                icy.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 649:
                icz = (System.Windows.Controls.StackPanel)target;
                break;
            case 650:
                ida = (System.Windows.Controls.TextBox)target;
                ida.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 651:
                idb = (System.Windows.Controls.StackPanel)target;
                break;
            case 652:
                idc = (System.Windows.Controls.TextBox)target;
                idc.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 653:
                idd = (System.Windows.Controls.WrapPanel)target;
                break;
            case 654:
                ide = (System.Windows.Controls.StackPanel)target;
                break;
            case 655:
                idf = (System.Windows.Controls.Button)target;
                idf.Click += new System.Windows.RoutedEventHandler(ipg);
                break;
            case 656:
                idg = (System.Windows.Controls.StackPanel)target;
                break;
            case 657:
                idh = (System.Windows.Controls.Button)target;
                idh.Click += new System.Windows.RoutedEventHandler(ipg);
                break;
            case 658:
                idi = (System.Windows.Controls.StackPanel)target;
                break;
            case 659:
                idj = (System.Windows.Controls.StackPanel)target;
                break;
            case 660:
                idk = (System.Windows.Controls.StackPanel)target;
                break;
            case 661:
                idl = (System.Windows.Controls.TextBox)target;
                idl.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 662:
                idm = (System.Windows.Controls.StackPanel)target;
                break;
            case 663:
                idn = (System.Windows.Controls.TextBox)target;
                idn.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 664:
                ido = (System.Windows.Controls.StackPanel)target;
                break;
            case 665:
                idp = (System.Windows.Controls.TextBox)target;
                idp.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 666:
                idq = (System.Windows.Controls.StackPanel)target;
                break;
            case 667:
                idr = (System.Windows.Controls.ComboBox)target;
                idr.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                idr.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 668:
                ids = (System.Windows.Controls.Label)target;
                break;
            case 669:
                idt = (System.Windows.Controls.TextBox)target;
                idt.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 670:
                idu = (System.Windows.Controls.StackPanel)target;
                break;
            case 671:
                idv = (System.Windows.Controls.CheckBox)target;
                idv.Checked += new System.Windows.RoutedEventHandler(ioz);
                idv.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 672:
                idw = (System.Windows.Controls.TextBox)target;
                idw.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 673:
                idx = (System.Windows.Controls.Label)target;
                break;
            case 674:
                idy = (System.Windows.Controls.TextBox)target;
                idy.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 675:
                idz = (System.Windows.Controls.StackPanel)target;
                break;
            case 676:
                iea = (System.Windows.Controls.TextBox)target;
                iea.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 677:
                ieb = (System.Windows.Controls.TextBox)target;
                ieb.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 678:
                iec = (System.Windows.Controls.StackPanel)target;
                break;
            case 679:
                ied = (System.Windows.Controls.StackPanel)target;
                break;
            case 680:
                iee = (System.Windows.Controls.ComboBox)target;
                iee.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iee.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 681:
                ief = (System.Windows.Controls.StackPanel)target;
                break;
            case 682:
                ieg = (System.Windows.Controls.ComboBox)target;
                ieg.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ieg.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 683:
                ieh = (System.Windows.Controls.StackPanel)target;
                break;
            case 684:
                iei = (System.Windows.Controls.ComboBox)target;
                iei.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iei.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 685:
                iej = (System.Windows.Controls.StackPanel)target;
                break;
            case 686:
                iek = (System.Windows.Controls.TextBox)target;
                iek.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 687:
                iel = (System.Windows.Controls.StackPanel)target;
                break;
            case 688:
                iem = (System.Windows.Controls.CheckBox)target;
                iem.Checked += new System.Windows.RoutedEventHandler(ioz);
                iem.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 689:
                ien = (System.Windows.Controls.StackPanel)target;
                break;
            case 690:
                ieo = (System.Windows.Controls.TextBox)target;
                ieo.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 691:
                iep = (System.Windows.Controls.WrapPanel)target;
                break;
            case 692:
                ieq = (System.Windows.Controls.TextBlock)target;
                break;
            case 693:
                ier = (System.Windows.Controls.StackPanel)target;
                break;
            case 694:
                ies = (System.Windows.Controls.ComboBox)target;
                ies.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ies.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 695:
                iet = (System.Windows.Controls.StackPanel)target;
                break;
            case 696:
                ieu = (System.Windows.Controls.ComboBox)target;
                ieu.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ieu.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 697:
                iev = (System.Windows.Controls.StackPanel)target;
                break;
            case 698:
                iew = (System.Windows.Controls.ComboBox)target;
                iew.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iew.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 699:
                iex = (System.Windows.Controls.StackPanel)target;
                break;
            case 700:
                iey = (System.Windows.Controls.RadioButton)target;
                iey.Checked += new System.Windows.RoutedEventHandler(iwg);
                break;
            case 701:
                iez = (System.Windows.Controls.RadioButton)target;
                iez.Checked += new System.Windows.RoutedEventHandler(iwg);
                break;
            case 702:
                ifa = (System.Windows.Controls.RadioButton)target;
                ifa.Checked += new System.Windows.RoutedEventHandler(iwg);
                break;
            case 703:
                ifb = (System.Windows.Controls.StackPanel)target;
                break;
            case 704:
                ifc = (System.Windows.Controls.ComboBox)target;
                ifc.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ifc.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 705:
                ifd = (System.Windows.Controls.StackPanel)target;
                break;
            case 706:
                ife = (System.Windows.Controls.ComboBox)target;
                ife.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(itu);
                ife.DropDownClosed += new System.EventHandler(itv);
                ife.DropDownOpened += new System.EventHandler(itw);
                ife.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 707:
                iff = (System.Windows.Controls.ComboBox)target;
                iff.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(itu);
                iff.DropDownClosed += new System.EventHandler(itv);
                iff.DropDownOpened += new System.EventHandler(itw);
                iff.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 708:
                ifg = (System.Windows.Controls.TextBlock)target;
                break;
            case 709:
                ifh = (System.Windows.Controls.StackPanel)target;
                break;
            case 710:
                ifi = (System.Windows.Controls.TextBlock)target;
                break;
            case 711:
                ifj = (System.Windows.Controls.StackPanel)target;
                break;
            case 712:
                ifk = (System.Windows.Controls.Label)target;
                break;
            case 713:
                ifl = (System.Windows.Controls.ComboBox)target;
                ifl.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(itu);
                ifl.DropDownClosed += new System.EventHandler(itv);
                ifl.DropDownOpened += new System.EventHandler(itw);
                ifl.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 714:
                ifm = (System.Windows.Controls.StackPanel)target;
                break;
            case 715:
                ifn = (System.Windows.Controls.Label)target;
                break;
            case 716:
                ifo = (System.Windows.Controls.ComboBox)target;
                ifo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(itu);
                ifo.DropDownClosed += new System.EventHandler(itv);
                ifo.DropDownOpened += new System.EventHandler(itw);
                ifo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 717:
                ifp = (System.Windows.Controls.StackPanel)target;
                break;
            case 718:
                ifq = (System.Windows.Controls.CheckBox)target;
                ifq.Checked += new System.Windows.RoutedEventHandler(ioz);
                ifq.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 719:
                ifr = (System.Windows.Controls.StackPanel)target;
                break;
            case 720:
                ifs = (System.Windows.Controls.RadioButton)target;
                ifs.Checked += new System.Windows.RoutedEventHandler(iut);
                break;
            case 721:
                ift = (System.Windows.Controls.RadioButton)target;
                ift.Checked += new System.Windows.RoutedEventHandler(iut);
                break;
            case 722:
                ifu = (System.Windows.Controls.RadioButton)target;
                ifu.Checked += new System.Windows.RoutedEventHandler(iut);
                break;
            case 723:
                ifv = (System.Windows.Controls.ListView)target;
                ifv.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                break;
            case 724:
                ifw = (System.Windows.Controls.ListView)target;
                ifw.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(ipp));
                break;
            case 725:
                ifx = (System.Windows.Controls.StackPanel)target;
                break;
            case 726:
                ify = (System.Windows.Controls.TextBox)target;
                ify.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 727:
                ifz = (System.Windows.Controls.StackPanel)target;
                break;
            case 728:
                iga = (System.Windows.Controls.TextBox)target;
                iga.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 729:
                igb = (System.Windows.Controls.StackPanel)target;
                break;
            case 730:
                igc = (System.Windows.Controls.TextBox)target;
                igc.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 731:
                igd = (System.Windows.Controls.StackPanel)target;
                break;
            case 732:
                ige = (System.Windows.Controls.TextBox)target;
                ige.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 733:
                igf = (System.Windows.Controls.StackPanel)target;
                break;
            case 734:
                igg = (System.Windows.Controls.TextBox)target;
                igg.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 735:
                igh = (System.Windows.Controls.StackPanel)target;
                break;
            case 736:
                igi = (System.Windows.Controls.ComboBox)target;
                igi.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                igi.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 737:
                igj = (System.Windows.Controls.StackPanel)target;
                break;
            case 738:
                igk = (System.Windows.Controls.CheckBox)target;
                igk.Checked += new System.Windows.RoutedEventHandler(ioz);
                igk.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 739:
                igl = (System.Windows.Controls.StackPanel)target;
                break;
            case 740:
                igm = (System.Windows.Controls.Label)target;
                break;
            case 741:
                ign = (System.Windows.Controls.StackPanel)target;
                break;
            case 742:
                igo = (System.Windows.Controls.Label)target;
                break;
            case 743:
                igp = (System.Windows.Controls.TextBox)target;
                igp.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 744:
                igq = (System.Windows.Controls.Label)target;
                break;
            case 745:
                igr = (System.Windows.Controls.TextBox)target;
                igr.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 746:
                igs = (System.Windows.Controls.Label)target;
                break;
            case 747:
                igt = (System.Windows.Controls.TextBox)target;
                igt.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 748:
                igu = (System.Windows.Controls.StackPanel)target;
                break;
            case 749:
                igv = (System.Windows.Controls.TextBox)target;
                igv.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 750:
                igw = (System.Windows.Controls.StackPanel)target;
                break;
            case 751:
                igx = (System.Windows.Controls.CheckBox)target;
                igx.Checked += new System.Windows.RoutedEventHandler(ioz);
                igx.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 752:
                igy = (System.Windows.Controls.StackPanel)target;
                break;
            case 753:
                igz = (System.Windows.Controls.ComboBox)target;
                igz.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                igz.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 754:
                iha = (System.Windows.Controls.ComboBox)target;
                iha.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iha.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 755:
                ihb = (System.Windows.Controls.ComboBox)target;
                ihb.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ihb.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 756:
                ihc = (System.Windows.Controls.StackPanel)target;
                break;
            case 757:
                ihd = (System.Windows.Controls.StackPanel)target;
                break;
            case 758:
                ihe = (System.Windows.Controls.CheckBox)target;
                ihe.Checked += new System.Windows.RoutedEventHandler(ioz);
                ihe.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 759:
                ihf = (System.Windows.Controls.StackPanel)target;
                break;
            case 760:
                ihg = (System.Windows.Controls.CheckBox)target;
                ihg.Checked += new System.Windows.RoutedEventHandler(ioz);
                ihg.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 761:
                ihh = (System.Windows.Controls.StackPanel)target;
                break;
            case 762:
                ihi = (System.Windows.Controls.CheckBox)target;
                ihi.Checked += new System.Windows.RoutedEventHandler(ioz);
                ihi.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 763:
                ihj = (System.Windows.Controls.StackPanel)target;
                break;
            case 764:
                ihk = (System.Windows.Controls.CheckBox)target;
                ihk.Checked += new System.Windows.RoutedEventHandler(ioz);
                ihk.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 765:
                ihl = (System.Windows.Controls.StackPanel)target;
                break;
            case 766:
                ihm = (System.Windows.Controls.CheckBox)target;
                ihm.Checked += new System.Windows.RoutedEventHandler(ioz);
                ihm.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 767:
                ihn = (System.Windows.Controls.StackPanel)target;
                break;
            case 768:
                iho = (System.Windows.Controls.CheckBox)target;
                iho.Checked += new System.Windows.RoutedEventHandler(ioz);
                iho.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 769:
                ihp = (System.Windows.Controls.StackPanel)target;
                break;
            case 770:
                ihq = (System.Windows.Controls.CheckBox)target;
                ihq.Checked += new System.Windows.RoutedEventHandler(ioz);
                ihq.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 771:
                ihr = (System.Windows.Controls.StackPanel)target;
                break;
            case 772:
                ihs = (System.Windows.Controls.CheckBox)target;
                ihs.Checked += new System.Windows.RoutedEventHandler(ioz);
                ihs.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 773:
                iht = (System.Windows.Controls.StackPanel)target;
                break;
            case 774:
                ihu = (System.Windows.Controls.CheckBox)target;
                ihu.Checked += new System.Windows.RoutedEventHandler(ioz);
                ihu.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 775:
                ihv = (System.Windows.Controls.Button)target;
                ihv.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 776:
                ihw = (System.Windows.Controls.StackPanel)target;
                break;
            case 777:
                ihx = (System.Windows.Controls.ComboBox)target;
                ihx.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ihx.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 778:
                ihy = (System.Windows.Controls.StackPanel)target;
                break;
            case 779:
                ihz = (System.Windows.Controls.TextBox)target;
                ihz.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 780:
                iia = (System.Windows.Controls.StackPanel)target;
                break;
            case 781:
                iib = (System.Windows.Controls.TextBox)target;
                iib.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 782:
                iic = (System.Windows.Controls.StackPanel)target;
                break;
            case 783:
                iid = (System.Windows.Controls.TextBox)target;
                iid.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 784:
                iie = (System.Windows.Controls.StackPanel)target;
                break;
            case 785:
                iif = (System.Windows.Controls.TextBox)target;
                iif.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 786:
                iig = (System.Windows.Controls.TextBox)target;
                iig.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 787:
                iih = (System.Windows.Controls.Button)target;
                iih.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 788:
                iii = (System.Windows.Controls.ComboBox)target;
                iii.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iii.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 789:
                iij = (System.Windows.Controls.ComboBox)target;
                iij.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iij.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 790:
                iik = (System.Windows.Controls.Button)target;
                iik.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 791:
                iil = (System.Windows.Controls.Button)target;
                iil.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 792:
                iim = (System.Windows.Controls.StackPanel)target;
                break;
            case 793:
                iin = (System.Windows.Controls.StackPanel)target;
                break;
            case 794:
                iio = (System.Windows.Controls.TextBlock)target;
                break;
            case 795:
                iip = (System.Windows.Controls.RadioButton)target;
                iip.Checked += new System.Windows.RoutedEventHandler(ivv);
                break;
            case 796:
                iiq = (System.Windows.Controls.RadioButton)target;
                iiq.Checked += new System.Windows.RoutedEventHandler(ivv);
                break;
            case 797:
                iir = (System.Windows.Controls.StackPanel)target;
                break;
            case 798:
                iis = (System.Windows.Controls.RadioButton)target;
                iis.Checked += new System.Windows.RoutedEventHandler(ivv);
                break;
            case 799:
                iit = (System.Windows.Controls.RadioButton)target;
                iit.Checked += new System.Windows.RoutedEventHandler(ivv);
                break;
            case 800:
                iiu = (System.Windows.Controls.RadioButton)target;
                iiu.Checked += new System.Windows.RoutedEventHandler(ivv);
                break;
            case 801:
                iiv = (System.Windows.Controls.StackPanel)target;
                break;
            case 802:
                iiw = (System.Windows.Controls.ComboBox)target;
                iiw.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iiw.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 803:
                iix = (System.Windows.Controls.ComboBox)target;
                iix.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iix.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 804:
                iiy = (System.Windows.Controls.ComboBox)target;
                iiy.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iiy.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 805:
                iiz = (System.Windows.Controls.ComboBox)target;
                iiz.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                iiz.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 806:
                ija = (System.Windows.Controls.Label)target;
                break;
            case 807:
                ijb = (System.Windows.Controls.TextBox)target;
                ijb.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 808:
                ijc = (System.Windows.Controls.StackPanel)target;
                break;
            case 809:
                ijd = (System.Windows.Controls.TextBox)target;
                ijd.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 810:
                ije = (System.Windows.Controls.TextBox)target;
                ije.TextChanged += new System.Windows.Controls.TextChangedEventHandler(iph);
                break;
            case 811:
                ijf = (System.Windows.Controls.ComboBox)target;
                ijf.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ijf.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(ioy);
                ijf.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 812:
                ijg = (System.Windows.Controls.ComboBox)target;
                ijg.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(iov);
                ijg.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(iue);
                break;
            case 813:
                ijh = (System.Windows.Controls.WrapPanel)target;
                break;
            case 814:
                iji = (System.Windows.Controls.StackPanel)target;
                break;
            case 815:
                ijj = (System.Windows.Controls.Button)target;
                ijj.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 816:
                ijk = (System.Windows.Controls.StackPanel)target;
                break;
            case 817:
                ijl = (System.Windows.Controls.Button)target;
                ijl.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 818:
                ijm = (System.Windows.Controls.StackPanel)target;
                break;
            case 819:
                ijn = (System.Windows.Controls.Button)target;
                ijn.Click += new System.Windows.RoutedEventHandler(ipf);
                break;
            case 820:
                ijo = (System.Windows.Controls.StackPanel)target;
                break;
            case 821:
                ijp = (System.Windows.Controls.Button)target;
                break;
            case 822:
                ijq = (System.Windows.Controls.StackPanel)target;
                break;
            case 823:
                ijr = (System.Windows.Controls.Button)target;
                ijr.Click += new System.Windows.RoutedEventHandler(ita);
                break;
            case 824:
                ijs = (System.Windows.Controls.StackPanel)target;
                break;
            case 825:
                ijt = (System.Windows.Controls.Button)target;
                ijt.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 826:
                iju = (System.Windows.Controls.StackPanel)target;
                break;
            case 827:
                ijv = (System.Windows.Controls.Button)target;
                ijv.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs args) => {
                    iso((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)hcu);
                } );
                break;
            case 828:
                ijw = (System.Windows.Controls.StackPanel)target;
                break;
            case 829:
                ijx = (System.Windows.Controls.Button)target;
                ijx.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 830:
                ijy = (System.Windows.Controls.StackPanel)target;
                break;
            case 831:
                ijz = (System.Windows.Controls.Button)target;
                ijz.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 832:
                ika = (System.Windows.Controls.StackPanel)target;
                break;
            case 833:
                ikb = (System.Windows.Controls.Button)target;
                ikb.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 834:
                ikc = (System.Windows.Controls.StackPanel)target;
                break;
            case 835:
                ikd = (System.Windows.Controls.Button)target;
                ikd.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 836:
                ike = (System.Windows.Controls.StackPanel)target;
                break;
            case 837:
                ikf = (System.Windows.Controls.Button)target;
                ikf.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 838:
                ikg = (System.Windows.Controls.Button)target;
                ikg.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 839:
                ikh = (System.Windows.Controls.StackPanel)target;
                break;
            case 840:
                iki = (System.Windows.Controls.Button)target;
                iki.Click += new System.Windows.RoutedEventHandler(ivm);
                break;
            case 841:
                ikj = (System.Windows.Controls.StackPanel)target;
                break;
            case 842:
                ikk = (System.Windows.Controls.Button)target;
                ikk.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs args) => {
                    AnalogDataDialog analogDialog = new AnalogDataDialog(hcb, (Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu);
                    if (analogDialog.ShowDialog() == true) {
                        bool reloadExpandedGroup = hcb.jma == (e.z)1 && hfd.IsExpanded;
                        if (reloadExpandedGroup) {
                            ilw(hct.jdn, args);
                        } else {
                            Telves.Comms.Core.DataFabric.PARAM.PrepisDoOdvozeneVeliciny(hcc, ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu).OwnerTreeNodeStructure, false);
                            bool isSpecialType = ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu).Typ == (Telves.Comms.Core.Enums.TYP)30 || ((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)(Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu).Typ == (Telves.Comms.Core.Enums.TYP)56;
                            if (isSpecialType) {
                                iqw();
                            } else {
                                iqz();
                            }
                            inq((Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)hcu);
                        }
                    }
                } );
                break;
            case 843:
                ikl = (System.Windows.Controls.StackPanel)target;
                break;
            case 844:
                ikm = (System.Windows.Controls.Button)target;
                ikm.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 845:
                ikn = (System.Windows.Controls.StackPanel)target;
                break;
            case 846:
                iko = (System.Windows.Controls.Button)target;
                iko.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 847:
                ikp = (System.Windows.Controls.StackPanel)target;
                break;
            case 848:
                ikq = (System.Windows.Controls.Button)target;
                ikq.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 849:
                ikr = (System.Windows.Controls.StackPanel)target;
                break;
            case 850:
                iks = (System.Windows.Controls.Button)target;
                iks.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 851:
                ikt = (System.Windows.Controls.Button)target;
                ikt.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 852:
                iku = (System.Windows.Controls.StackPanel)target;
                break;
            case 853:
                ikv = (System.Windows.Controls.StackPanel)target;
                break;
            case 854:
                ikw = (System.Windows.Controls.CheckBox)target;
                ikw.Checked += new System.Windows.RoutedEventHandler(ioz);
                ikw.Unchecked += new System.Windows.RoutedEventHandler(ioz);
                break;
            case 855:
                ikx = (System.Windows.Controls.Label)target;
                break;
            case 856:
                iky = (System.Windows.Controls.StackPanel)target;
                break;
            case 857:
                ikz = (System.Windows.Controls.Button)target;
                ikz.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 858:
                ila = (System.Windows.Controls.Button)target;
                ila.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 859:
                ilb = (System.Windows.Controls.StackPanel)target;
                break;
            case 860:
                ilc = (System.Windows.Controls.Button)target;
                ilc.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs args) => {
                    CounterUnitDialog counterDialog = new CounterUnitDialog(this);
                    if (counterDialog.ShowDialog() == true) {
                        ine((Telves.Comms.Core.DataFabric.PARAM.CITACDATA)hcu);
                    }
                } );
                break;
            case 861:
                ild = (System.Windows.Controls.ContentControl)target;
                break;
            case 862:
                ile = (System.Windows.Controls.ScrollViewer)target;
                break;
            case 863:
                ilf = (System.Windows.Controls.Button)target;
                ilf.Click += new System.Windows.RoutedEventHandler(ipe);
                break;
            case 864:
                ilg = (System.Windows.Controls.Button)target;
                ilg.Click += new System.Windows.RoutedEventHandler(ipc);
                break;
            case 865:
                ilh = (System.Windows.Controls.Button)target;
                ilh.Click += new System.Windows.RoutedEventHandler(ipe);
                break;
            case 866:
                ili = (System.Windows.Controls.Button)target;
                ili.Click += new System.Windows.RoutedEventHandler(ipd);
                break;
            case 867:
                ilj = (System.Windows.Controls.Button)target;
                ilj.Click += new System.Windows.RoutedEventHandler(itd);
                break;
            case 868:
                ilk = (System.Windows.Controls.Button)target;
                ilk.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs args) => {
                    System.Data.DataTable sourceTable = null;
                    hcb.jws(sourceTable, false, false, true, string.Empty, hcc);
                } );
                break;
            case 869:
                ill = (System.Windows.Controls.Button)target;
                ill.Click += new System.Windows.RoutedEventHandler((object sender, System.Windows.RoutedEventArgs args) => {
                    ixt();
                    iyb();
                    iyd();
                } );
                break;
            case 870:
                ilm = (System.Windows.Controls.ListView)target;
                break;
            }
        }
    }
}
