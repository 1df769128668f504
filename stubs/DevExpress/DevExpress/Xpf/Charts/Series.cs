// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.Series): a named list of points shown in the chart.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    public abstract class Series : FrameworkElement
    {
        public static readonly DependencyProperty CheckedInLegendProperty = DependencyProperty.Register("CheckedInLegend", typeof(bool), typeof(Series), new PropertyMetadata(true));

        protected Series()
        {
            Points = new ObservableCollection<SeriesPoint>();
            Points.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                    foreach (SeriesPoint bod in e.NewItems)
                        bod.Series = this;
            };
        }

        public string DisplayName { get; set; }
        public ObservableCollection<SeriesPoint> Points { get; private set; }
        public bool CheckedInLegend { get { return (bool)GetValue(CheckedInLegendProperty); } set { SetValue(CheckedInLegendProperty, value); } }
        public bool LabelsVisibility { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public string CrosshairLabelPattern { get; set; }
    }
}
