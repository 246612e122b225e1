using System;
using OpenTK;

namespace MAGeometry
{
    /// <summary>
    /// The coupler plate: a triangle with side l3 along +Y from the origin and its third corner
    /// l5 from the origin and l6 from (0, l3), the point a four-bar traces.
    /// </summary>
    public class MACouplerShape : MAShape
    {
        private double length3;
        private double length5;
        private double length6;
        private double thickness;

        public MACouplerShape(double _length3, double _length5, double _length6, double _thickness)
        {
            length3 = _length3;
            length5 = _length5;
            length6 = _length6;
            thickness = _thickness;
        }

        public override void Draw()
        {
            double _theta = Math.Acos((length3 * length3 + length5 * length5 - length6 * length6) / (2 * length3 * length5));
            Vector2d[] _outline = { Vector2d.Zero, new Vector2d(0, length3), new Vector2d(-length5 * Math.Sin(_theta), length5 * Math.Cos(_theta)) };
            DrawPrism(_outline, -thickness / 2, thickness / 2, false);
        }
    }
}
