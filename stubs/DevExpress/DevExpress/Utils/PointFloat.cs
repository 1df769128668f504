// Stand-in for the DevExpress Utils library (DevExpress.Utils.PointFloat): a location in a report.
namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }
    }
}
