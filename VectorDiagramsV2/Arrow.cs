using System;

namespace VectorDiagramsV2
{
    /// <summary>
    /// The arrowhead of one vector of a diagram: a triangle with its tip point1 at the vector's
    /// end, pointing from start to end, and its base point2–point3 along the given angle, the
    /// direction of the link that the vector is perpendicular to or along. The head is sized in
    /// proportion to the vector's length; a vector whose start is its end gets a head of no size.
    /// </summary>
    public class Arrow
    {
        public Vector point1;
        public Vector point2;
        public Vector point3;

        public Vector Point1
        {
            get { return point1; }
            set { point1 = value; }
        }

        public Vector Point2
        {
            get { return point2; }
            set { point2 = value; }
        }

        /// <summary>
        /// _vector is _end − _start, the vector the head belongs to.
        /// </summary>
        public Arrow(Vector _start, Vector _vector, Vector _end, double _length, double _angle)
            : this(_start, _end, _length, _angle)
        {
        }

        public Arrow(Vector _start, Vector _end, double _length, double _angle)
        {
            Vector _direction = _end - _start;
            double _size = 0;
            if (_direction.magnitude() > 0)
            {
                _direction = _direction.Normalize(_direction);
                _size = 0.1 * _length;
            }
            Vector _base = _end - _direction * _size;
            Vector _across = new Vector(Math.Cos(_angle), Math.Sin(_angle)) * (0.5 * _size);
            point1 = _end;
            point2 = _base + _across;
            point3 = _base - _across;
        }
    }
}
