namespace MAGeometry
{
    /// <summary>
    /// A block x wide and y long, centred on the origin in the plane, from z = 0 up to z.
    /// </summary>
    public class MACube : MAShape
    {
        private double x;
        private double y;
        private double z;

        public MACube(double _x, double _y, double _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public override void Draw()
        {
            DrawPrism(Rectangle(-x / 2, -y / 2, x / 2, y / 2), 0, z, false);
        }
    }
}
