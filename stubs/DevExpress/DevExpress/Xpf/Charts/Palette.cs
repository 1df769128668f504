// Stand-in for the DevExpress Xpf.Charts library (DevExpress.Xpf.Charts.Palette): the colours a chart gives its series in turn.
using System.Collections.Generic;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    public class Palette
    {
        private readonly List<Color> barvy = new List<Color> { Colors.SteelBlue, Colors.OrangeRed, Colors.SeaGreen, Colors.MediumPurple, Colors.Goldenrod };

        /// <summary>The colour of the series at this position; the colours repeat when there are more series than colours.</summary>
        public Color this[int index]
        {
            get { return barvy[((index % barvy.Count) + barvy.Count) % barvy.Count]; }
        }
    }
}
