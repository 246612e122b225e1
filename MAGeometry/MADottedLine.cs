using OpenTK.Graphics.OpenGL;

namespace MAGeometry
{
    /// <summary>
    /// A dashed guide line from the origin to (0, length): 10 mm dashes 10 mm apart.
    /// </summary>
    public class MADottedLine : MAShape
    {
        private double length;

        public MADottedLine(double _length)
        {
            length = _length;
        }

        public override void Draw()
        {
            GL.Begin(PrimitiveType.Lines);
            for (double _y = 0; _y < length; _y += 20)
            {
                GL.Vertex3(0.0, _y, 0.0);
                GL.Vertex3(0.0, System.Math.Min(_y + 10, length), 0.0);
            }
            GL.End();
        }
    }
}
