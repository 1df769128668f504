// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.Diagram): the base of the chart's diagrams.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Charts
{
    public abstract class Diagram
    {
        protected Diagram()
        {
            Series = new ObservableCollection<Series>();
        }

        public ObservableCollection<Series> Series { get; private set; }
    }
}
