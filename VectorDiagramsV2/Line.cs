namespace VectorDiagramsV2
{
    /// <summary>
    /// An infinite line through a point along a direction. The diagrams find each unknown
    /// velocity or acceleration point where two such lines meet.
    /// </summary>
    public class Line
    {
        public Vector point;
        public Vector direction;

        public Line(Vector _point, Vector _direction)
        {
            point = _point;
            direction = _direction;
        }

        /// <summary>
        /// Solves point1 + t·direction1 = point2 + s·direction2 for t. Parallel lines have no
        /// meeting point and give infinite or NaN parts.
        /// </summary>
        public static Vector Intersection(Line _line1, Line _line2)
        {
            Vector _between = _line2.point - _line1.point;
            double _cross = _line1.direction.X * _line2.direction.Y - _line1.direction.Y * _line2.direction.X;
            double _t = (_between.X * _line2.direction.Y - _between.Y * _line2.direction.X) / _cross;
            return _line1.point + _line1.direction * _t;
        }
    }
}
