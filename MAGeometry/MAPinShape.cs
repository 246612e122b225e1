namespace MAGeometry
{
    /// <summary>
    /// A pin across the plane: a cylinder along Z about the origin, standing out height on each
    /// side of the link it joins.
    /// </summary>
    public class MAPinShape : MAShape
    {
        private double radius;
        private double height;

        public MAPinShape(double _radius, double _height)
        {
            radius = _radius;
            height = _height;
        }

        public override void Draw()
        {
            DrawPrism(Circle(radius), -height, height, true);
        }
    }
}
