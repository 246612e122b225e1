/*
 * A mutable two-dimensional vector used for the diagram points and directions. Each operator
 * returns a new instance and leaves its operands unchanged.
 */
namespace VectorDiagramsV2
{
   using System;
    public class Vector
    {
        public double x;
        public double y;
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
        public Vector()
        {
            x = 0;
            y = 0;
        }
        public Vector(double _x, double _y)
        {
            x = _x;
            y = _y;
        }

        /// <summary>
        /// A null operand throws NullReferenceException, as in the other operators.
        /// </summary>
        public static Vector operator -(Vector _vectorA, Vector _vectorB)
        {
            Vector result = new Vector();
            result.X = _vectorA.X - _vectorB.X;
            result.Y = _vectorA.Y - _vectorB.Y;

            return result;
        }

        public static Vector operator +(Vector _vectorA, Vector _vectorB)
        {
            Vector result = new Vector();
            result.X = _vectorA.X + _vectorB.X;
            result.Y = _vectorA.Y + _vectorB.Y;

            return result;
        }

        public static Vector operator *(Vector _vectorA, double _scalar)
        {
            Vector result = new Vector();
            result.X = _vectorA.X *_scalar;
            result.Y = _vectorA.Y * _scalar;
            return result;
        }

        /// <summary>
        /// Dividing by 0 follows IEEE rules, giving infinities or NaN rather than an exception.
        /// </summary>
        public static Vector operator /(Vector _vectorA, double _scalar)
        {
            Vector result = new Vector();
            result.X = _vectorA.X / _scalar;
            result.Y = _vectorA.Y / _scalar;
            return result;
        }

        /// <summary>
        /// Scales the argument, not this instance, to unit length; a zero-length argument gives an
        /// infinite scale and NaN components.
        /// </summary>
        public Vector Normalize(Vector _direction)
        {
            double scale = _direction.magnitude();
            double invScale = 1.0 / scale;
            return _direction * invScale;
        }

        /// <summary>
        /// Euclidean length; for (3, 4) it is 5.
        /// </summary>
        public double magnitude()
        {
            return Math.Sqrt(x * x + y * y);
        }
    } 
}
