namespace MAGeometry
{
    /// <summary>
    /// A bar 10 mm wide and 5 mm thick from the origin to (0, length), where the far pin sits.
    /// </summary>
    public class MALinkShape : MAShape
    {
        private double length;

        public MALinkShape(double _length)
        {
            length = _length;
        }

        public override void Draw()
        {
            DrawPrism(Rectangle(-5, 0, 5, length), -2.5, 2.5, false);
        }
    }
}
