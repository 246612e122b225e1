namespace MAGeometry
{
    /// <summary>
    /// A disc or shaft about the Z axis, from z = 0 up to height.
    /// </summary>
    public class MACylinder : MAShape
    {
        private double radius;
        private double height;

        public MACylinder(double _radius, double _height)
        {
            radius = _radius;
            height = _height;
        }

        public override void Draw()
        {
            DrawPrism(Circle(radius), 0, height, true);
        }
    }
}
