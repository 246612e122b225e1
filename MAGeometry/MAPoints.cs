namespace MAGeometry
{
    /// <summary>
    /// A point in space, in millimetres when it is a trace point.
    /// </summary>
    public class MAPoints
    {
        private double x;
        private double y;
        private double z;

        public MAPoints(double _x, double _y, double _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public double X
        {
            get { return x; }
            set { x = value; }
        }

        public double Y
        {
            get { return y; }
            set { y = value; }
        }

        public double Z
        {
            get { return z; }
            set { z = value; }
        }
    }
}
