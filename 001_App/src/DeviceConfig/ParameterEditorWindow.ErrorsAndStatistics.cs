using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow : Window, IComponentConnector, IStyleConnector
    {
        internal string ShowErrors()
        {
            string text = "";
            string text2 = string.Empty;
            foreach (string text3 in this.DeviceTree.VlastnostiParametru.ListStringChyb)
            {
                text = text3;
                text2 = text2 + text + Localizer.Get(857957951);
            }
            bool flag = text2 != string.Empty;
            if (flag)
            {
                string text4 = UiLabels.ErrorListHeader() + Localizer.Get(857960165);
                text4 = text4 + Localizer.Get(857958436) + text2;
                text4 = text4 + Localizer.Get(857957951) + UiLabels.CorrectionHint + Localizer.Get(857958436) + UiLabels.ErrorListFooter();
                this.DetailText.Text = text4;
                this.DetailText.Visibility = System.Windows.Visibility.Visible;
                this.DetailGroup.Visibility = System.Windows.Visibility.Collapsed;
                this.DetailLabel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.DetailText.Visibility = System.Windows.Visibility.Collapsed;
            }
            return text2;
        }

        private void OnStatisticsRadioChecked(object k, RoutedEventArgs q)
        {
            bool value = ((RadioButton)k).IsFocused;
            if (value)
            {
                TYP typ = ((OBJEKTDATA)this.CurrentData).Typ;
                TYP typ2 = typ;
                switch (typ2)
                {
                    case TYP.StatistikaAnalog:
                    case TYP.StatistikaVypocet:
                    {
                        bool flag = object.Equals(k, this.FirstModeRadio) || object.Equals(k, this.SecondModeRadio);
                        if (flag)
                        {
                            ANALOGTIMESTATDATA analogtimestatdata = (ANALOGTIMESTATDATA)this.CurrentData;
                            analogtimestatdata.TypStatistiky &= 248;
                            bool? isChecked = this.FirstModeRadio.IsChecked;
                            bool value2 = isChecked.Value;
                            if (value2)
                            {
                                ANALOGTIMESTATDATA analogtimestatdata2 = (ANALOGTIMESTATDATA)this.CurrentData;
                                analogtimestatdata2.TypStatistiky |= 1;
                            }
                            isChecked = this.SecondModeRadio.IsChecked;
                            bool value3 = isChecked.Value;
                            if (value3)
                            {
                                ANALOGTIMESTATDATA analogtimestatdata3 = (ANALOGTIMESTATDATA)this.CurrentData;
                                analogtimestatdata3.TypStatistiky |= 2;
                            }
                        }
                        break;
                    }
                    case TYP.VystupStav:
                    case TYP.VystupPomoc:
                    {
                        bool flag = (object.Equals(k, this.FirstModeRadio) || object.Equals(k, this.SecondModeRadio));
                        if (flag)
                        {
                            CITACSTATDATA citacstatdata = (CITACSTATDATA)this.CurrentData;
                            citacstatdata.TypStatistiky &= 248;
                            bool? isChecked = this.FirstModeRadio.IsChecked;
                            bool value4 = isChecked.Value;
                            if (value4)
                            {
                                CITACSTATDATA citacstatdata2 = (CITACSTATDATA)this.CurrentData;
                                citacstatdata2.TypStatistiky |= 3;
                            }
                            isChecked = this.SecondModeRadio.IsChecked;
                            bool value5 = isChecked.Value;
                            if (value5)
                            {
                                CITACSTATDATA citacstatdata3 = (CITACSTATDATA)this.CurrentData;
                                citacstatdata3.TypStatistiky |= 4;
                                VELICINADATA velicinadata = (VELICINADATA)(CITACSTATDATA)this.CurrentData;
                                velicinadata.BitControl &= 253;
                            }
                        }
                        flag = (object.Equals(k, this.CounterOptionOne) || object.Equals(k, this.CounterOptionTwo) || object.Equals(k, this.CounterOptionThree));
                        if (flag)
                        {
                            CITACSTATDATA citacstatdata3 = (CITACSTATDATA)this.CurrentData;
                            citacstatdata3.TypStatistiky &= 231;
                            bool? isChecked = this.CounterOptionOne.IsChecked;
                            bool value6 = isChecked.Value;
                            if (value6)
                            {
                                CITACSTATDATA citacstatdata4 = (CITACSTATDATA)this.CurrentData;
                                citacstatdata4.TypStatistiky |= 16;
                            }
                            isChecked = this.CounterOptionTwo.IsChecked;
                            bool value7 = isChecked.Value;
                            if (value7)
                            {
                                CITACSTATDATA citacstatdata5 = (CITACSTATDATA)this.CurrentData;
                                citacstatdata5.TypStatistiky |= 8;
                            }
                            isChecked = this.CounterOptionThree.IsChecked;
                            bool value8 = isChecked.Value;
                            if (value8)
                            {
                                CITACSTATDATA citacstatdata6 = (CITACSTATDATA)this.CurrentData;
                                citacstatdata6.TypStatistiky |= 0;
                            }
                        }
                        break;
                    }
                }
            }
        }

        internal bool ContainsInputSeven()
        {
            for (int i = 0; i < this.DeviceTree.Nodes[0].Nodes.Count; i++)
            {
                for (int j = 0; j < this.DeviceTree.Nodes[0].Nodes[i].Nodes.Count; j++)
                {
                    bool flag = ((OBJEKTDATA)this.DeviceTree.Nodes[0].Nodes[i].Tag).Typ == TYP.Velicina;
                    if (flag)
                    {
                        for (int k = 0; k < this.DeviceTree.Nodes[0].Nodes[i].Nodes.Count; k++)
                        {
                            bool flag2 = ((VELICINADATA)this.DeviceTree.Nodes[0].Nodes[i].Nodes[k].Tag).Vstup == 7;
                            if (flag2)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            bool flag = this.isBusy;
            if (!flag)
            {
                this.isBusy = true;
                Uri resourceLocator = new Uri(Localizer.Get(857945572), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }
    }
}
