using System;
using MAModel;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace MAGeometry
{
    /// <summary>
    /// A drawable solid in its own frame, in millimetres. MAPart.Populate3DModel multiplies the
    /// shape's Transf and calls Draw while it compiles the part's display list.
    /// </summary>
    public class MAShape : MA3DObject
    {
        public virtual void Draw()
        {
        }

        /// <summary>
        /// Extrudes a convex outline, given counter-clockwise in the XY plane, from _z0 to _z1.
        /// Round outlines get normals pointing away from the Z axis so that smooth shading rounds
        /// their sides.
        /// </summary>
        protected static void DrawPrism(Vector2d[] _outline, double _z0, double _z1, bool _round)
        {
            int _count = _outline.Length;
            GL.Begin(PrimitiveType.Polygon);
            GL.Normal3(0.0, 0.0, -1.0);
            for (int i = _count - 1; i >= 0; i--)
            {
                GL.Vertex3(_outline[i].X, _outline[i].Y, _z0);
            }
            GL.End();
            GL.Begin(PrimitiveType.Polygon);
            GL.Normal3(0.0, 0.0, 1.0);
            for (int i = 0; i < _count; i++)
            {
                GL.Vertex3(_outline[i].X, _outline[i].Y, _z1);
            }
            GL.End();
            GL.Begin(PrimitiveType.Quads);
            for (int i = 0; i < _count; i++)
            {
                Vector2d _a = _outline[i];
                Vector2d _b = _outline[(i + 1) % _count];
                Vector2d _side = new Vector2d(_b.Y - _a.Y, _a.X - _b.X).Normalized();
                GL.Normal3(_round ? _a.Normalized().X : _side.X, _round ? _a.Normalized().Y : _side.Y, 0.0);
                GL.Vertex3(_a.X, _a.Y, _z0);
                GL.Vertex3(_a.X, _a.Y, _z1);
                GL.Normal3(_round ? _b.Normalized().X : _side.X, _round ? _b.Normalized().Y : _side.Y, 0.0);
                GL.Vertex3(_b.X, _b.Y, _z1);
                GL.Vertex3(_b.X, _b.Y, _z0);
            }
            GL.End();
        }

        /// <summary>
        /// Outline of a rectangle from (_x0, _y0) to (_x1, _y1).
        /// </summary>
        protected static Vector2d[] Rectangle(double _x0, double _y0, double _x1, double _y1)
        {
            return new Vector2d[] { new Vector2d(_x0, _y0), new Vector2d(_x1, _y0), new Vector2d(_x1, _y1), new Vector2d(_x0, _y1) };
        }

        /// <summary>
        /// Outline of a circle about the origin, as a polygon of 32 sides.
        /// </summary>
        protected static Vector2d[] Circle(double _radius)
        {
            Vector2d[] _outline = new Vector2d[32];
            for (int i = 0; i < _outline.Length; i++)
            {
                double _angle = 2 * Math.PI * i / _outline.Length;
                _outline[i] = new Vector2d(_radius * Math.Cos(_angle), _radius * Math.Sin(_angle));
            }
            return _outline;
        }
    }
}
