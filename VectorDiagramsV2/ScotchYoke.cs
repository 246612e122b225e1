/*
 * Computes the position, velocity and acceleration diagrams of a Scotch yoke. The inputs are crank
 * length length1, crank angle th1, angular speed omega and angular acceleration alpha.
 * UpdateMechanism builds and draws the position points, then calls CalculateVelocityVectors and
 * then CalculateAccelerationVectors, each drawing on its own ZedGraphControl through Graph. The
 * stages share the fields vectorA to vectorD and the counter i, so after an update those fields
 * hold the acceleration-diagram points. Changing a property does not alter any graph until
 * UpdateMechanism runs again.
 */
using ZedGraph;
using System.Windows.Forms;
using System;
using System.Collections.Generic;

namespace VectorDiagramsV2
{
    public class ScotchYoke
    {
        /// <summary>
        /// Shared label counter, reset by each stage before it fills its text array.
        /// </summary>
        public int i = 0;

        double length1;
        double th1;
        double velSliderA;
        double velSliderB;
        double omega;
        double accelSliderA;
        double alpha;
        double accelSliderB;
        bool isMechanism = true;
        public double pi = Math.PI;
        public int check;
        public double k;
        /// <summary>
        /// Position points
        /// </summary>
        public Vector vectorA, vectorB, vectorC, vectorN1, vectorN2, vectorD;
        /// <summary>
        /// Acceleration terminals
        /// </summary>
        public Vector vector_B, vector_A;

        public Graph Position;
        public Graph Velocity;
        public Graph Acceleration;
        public Graph Arrow;

        public Arrow Pos, Vel, Accel;

        public List<Arrow> arrow1, arrow2;
        public List<LineSegment> lineSeg, lineSeg1, lineSeg2;

        /// <summary>
        /// Text objects in position diagram
        /// </summary>
        TextObj[] txtPosition = new TextObj[5];
        /// <summary>
        /// Text objects in velocity diagram
        /// </summary>
        public TextObj[] txtVel = new TextObj[3];
        /// <summary>
        /// Text objects in acceleration diagram
        /// </summary>
        public TextObj[] txtAccel = new TextObj[4];

        /// <summary>
        /// Position, velocity and acceleration diagrams each draw onto one of these controls.
        /// </summary>
        public ZedGraphControl zgPosition, zgVelocity, zgAccel;

        public double Length1

        {
            get { return length1; }

            set { length1 = value; }
        }

        public double Th1

        {
            get { return th1; }

            set { th1 = value; }
        }
        public double VelSliderA

        {
            get { return velSliderA; }

            set { velSliderA = value; }
        }
        public double AccelSliderA

        {
            get { return accelSliderA; }

            set { accelSliderA = value; }
        }
        public double VelSliderB
        {
            get { return velSliderB; }

            set { velSliderB = value; }
        }

        public double AccelSliderB

        {
            get { return accelSliderB; }

            set { accelSliderB = value; }
        }

        public double Omega

        {
            get { return omega; }

            set { omega = value; }
        }

        public double Alpha

        {
            get { return alpha; }

            set { alpha = value; }
        }

        public List<LineSegment> LineSeg
        {
            get { return lineSeg; }

            set { lineSeg = value; }
        }
        public List<Arrow> Arrow1

        {
            get { return arrow1; }

            set { arrow1 = value; }
        }
        public List<LineSegment> LineSeg1
        {
            get { return lineSeg1; }

            set { lineSeg1 = value; }
        }
        public List<LineSegment> LineSeg2
        {
            get { return lineSeg2; }

            set { lineSeg2 = value; }
        }
        public List<Arrow> Arrow2

        {
            get { return arrow2; }

            set { arrow2 = value; }
        }

        public bool IsMechanism

        {
            get { return isMechanism; }

            set { isMechanism = value; }
        }
        /// <summary>
        /// Defaults: crank length 40, angle π/3 (60°), omega -5.5, alpha 0. The diagrams are drawn
        /// straight away.
        /// </summary>
        public ScotchYoke(ZedGraphControl _zgPosition, ZedGraphControl _zgVelocity, ZedGraphControl _zgAccel)
        {
            length1 = 40;
            th1 = pi / 3;
            omega = -5.5;
            alpha = 0;
            zgPosition = _zgPosition;
            zgAccel = _zgAccel;
            zgVelocity = _zgVelocity;

            try
            {
                UpdateMechanism();
            }
            catch 
            { 
                // Any failure while drawing is replaced by this ApplicationException, which
                // carries only this message.
                throw new System.ApplicationException("Something went wrong! Its better to close and open again"); 
            }
        }

        public void UpdateMechanism()
        {
           
          // With the defaults: A = (0,0), B = (20, 34.64), C = (20, 0) directly below B, and D =
          // (60, 0), one crank length to the right of C.
          vectorA = new Vector(0,0);
          vectorB = new Vector(length1 * Math.Cos(th1), length1 * Math.Sin(th1));
          vectorC = new Vector((length1 * Math.Cos(th1)), 0);
          vectorD = new Vector((length1 + length1*Math.Cos(th1)), 0);
          List<Vector> PosVectors = new List<Vector>();

          PosVectors.Add(vectorA);
          PosVectors.Add(vectorB);
          PosVectors.Add(vectorD);

          // B and C share one label at B's point; C itself gets no separate label.
          string[] pos = { "A", "B,C", "D" };
          i = 0;

          foreach (Vector pv in PosVectors)
          {
              // This sets the global TextObj default, so it also affects every later TextObj,
              // including the acceleration labels, which set no size of their own.
              TextObj.Default.FontSize = 15f;
              txtPosition[i] = new TextObj(pos[i], pv.X, pv.Y);
              i++;
          }

          List<LineSegment> _lineSegments = new List<LineSegment>();

          // Segments are crank B→A, vertical C→B and horizontal D→C, drawn Blue, Red and Green in
          // that order.
          _lineSegments.Add(new LineSegment(vectorB, vectorA));
          _lineSegments.Add(new LineSegment(vectorC, vectorB));
          _lineSegments.Add(new LineSegment(vectorD, vectorC));

          if (th1 != 0 || th1 != 180 || th1 != 360)
          {
              bool IsPosition = true;
              Position = new Graph(_lineSegments, zgPosition, txtPosition, IsPosition);
              // The velocity and acceleration stages overwrite vectorA to vectorD, so the position
              // points survive only in the drawn graph and the labels.
              CalculateVelocityVectors();
              CalculateAccelerationVectors();
          }
          else isMechanism = false;

        }
       
        public void CalculateVelocityVectors()
        {
            vectorA = new Vector(0, 0);
            vectorD = new Vector(0,0);
            // Velocity of B has magnitude length1·omega at angle th1 + 1.5π. With the defaults,
            // -220 × (0.866, -0.5) = (-190.5, 110).
            vectorB = new Vector(length1 * omega * Math.Cos(1.5 * pi + th1), length1 * omega * Math.Sin(1.5 * pi + th1));
            vectorN1 = new Vector(1,0);
            vectorN2 = new Vector(0,1);

            Line Vel1 = new Line(vectorA, vectorN1);
            Line Vel2 = new Line(vectorB, vectorN2);

            // vectorC is where the line from a built with (1,0) meets the line from b built with
            // (0,1).
            vectorC = Line.Intersection(Vel1,Vel2);

            LineSegment V1 = new LineSegment(vectorB, vectorA);
            LineSegment V2 = new LineSegment(vectorC, vectorB);
            LineSegment V3 = new LineSegment(vectorC, vectorA);
            // The two slider results are the lengths of c→b and c→a.
            velSliderA = V2.length;
            velSliderB = V3.length;

            lineSeg = new List<LineSegment>();
            lineSeg.Add(V1);
            lineSeg.Add(V2);
            lineSeg.Add(V3);

            List<Vector> VelVectors = new List<Vector>();

            VelVectors.Add(vectorA);
            VelVectors.Add(vectorB);
            VelVectors.Add(vectorC);

            string[] vel = { "a,d", "b", "c" };
            i = 0;

            foreach (Vector vv in VelVectors)
            {
                TextObj.Default.FontSize = 20f;
                txtVel[i] = new TextObj(vel[i], vv.X, vv.Y);
                i++;
            }

            bool IsPosition = false;
            // This Graph clears zgVelocity. The arrow Graph below draws on top of it without
            // clearing, so this order must be kept.
            Velocity = new Graph(lineSeg, zgVelocity, txtVel, IsPosition);

            arrow1 = new List<Arrow>();
            // Arrow angles: th1 for a→b, π for c→b and π/2 for d→c. The lengths come from the
            // matching segments.
            arrow1.Add(new Arrow(vectorA, vectorB, V1.length, th1));
            arrow1.Add(new Arrow(vectorC, vectorB, V2.length, pi));
            arrow1.Add(new Arrow(vectorD, vectorC, V3.length, 0.5 * pi));

            bool IsVelArrow = true;
            Arrow = new Graph(arrow1, zgVelocity, IsVelArrow);
            
        }
        public void CalculateAccelerationVectors()
        {
            vectorA = new Vector(0, 0);
            vectorD = new Vector(0, 0);
            // Centripetal part of B's acceleration: omega²·length1 at angle th1 + π, pointing from
            // B back toward A. With the defaults, 1210 × (-0.5, -0.866) = (-605, -1047.9).
            vector_B = new Vector(omega*omega*length1*Math.Cos(pi+th1), omega*omega*length1*Math.Sin(pi+th1));
            // Adds the tangential part length1·alpha at angle th1 + 1.5π. With alpha 0, b equals
            // b'.
            vectorB = new Vector(vector_B.X + length1 * alpha * Math.Cos(1.5 * pi + th1),
               vector_B.Y + length1 * alpha * Math.Sin(1.5 * pi + th1));
            vectorN1 = new Vector(1,0);
            vectorN2 = new Vector(0,1);

            Line Acce1 = new Line(vectorB, vectorN2);
            Line Acce2 = new Line(vectorA, vectorN1);
            vectorC = Line.Intersection(Acce2, Acce1);

            // A1 is b'→b (tangential), A2 is b'→a (centripetal) and A3 is b→a (total).
            LineSegment A1 = new LineSegment(vectorB, vector_B);
            LineSegment A2 = new LineSegment(vector_B, vectorA);
            LineSegment A3 = new LineSegment(vectorB, vectorA);

            // A5 and A7 have both ends at the same point, so they have zero length at a and at b.
            LineSegment A5 = new LineSegment(vectorA, vectorA);
            LineSegment A7 = new LineSegment(vectorB, vectorB);

            LineSegment A9 = new LineSegment(vectorC, vectorB);
            LineSegment A11 = new LineSegment(vectorC, vectorA);

            accelSliderA = A9.length;
            accelSliderB = A11.length;

            lineSeg1 = new List<LineSegment>();
            lineSeg1.Add(A3);
            lineSeg1.Add(A9);
            lineSeg1.Add(A11);

            // Holds the nine segments in the same order as arrow2, so index n of one matches index
            // n of the other.
            lineSeg2 = new List<LineSegment>();
            lineSeg2.Add(A2);
            lineSeg2.Add(A1);
            lineSeg2.Add(A3);
            lineSeg2.Add(A5);
            lineSeg2.Add(A7);
            lineSeg2.Add(A9);
            lineSeg2.Add(A5);
            lineSeg2.Add(A7);
            lineSeg2.Add(A11);
            
            // Only these four segments are drawn dashed; lineSeg1 supplies the solid ones.
            List<LineSegment> lineSeg3 = new List<LineSegment>();

            lineSeg3.Add(A2);
            lineSeg3.Add(A1);
            lineSeg3.Add(A5);
            lineSeg3.Add(A7);
            
            
            
            List<Vector> AccVectors = new List<Vector>();
            AccVectors.Add(vectorA);
            AccVectors.Add(vector_B);
            AccVectors.Add(vectorB);
            AccVectors.Add(vectorC);

            string[] acc = { "a,d", "b'", "b", "c" };

            // No font size is set in this loop, so these labels take the default of 20 left by
            // CalculateVelocityVectors.
            for (i = 0; i < AccVectors.Count; i++)
            {
                txtAccel[i] = new TextObj(acc[i], AccVectors[i].X, AccVectors[i].Y);
            }

            Acceleration = new Graph(lineSeg1,lineSeg3, zgAccel, txtAccel);

            arrow2 = new List<Arrow>();

            arrow2.Add(new Arrow(vectorA, vector_B, A2.length, 1.5 * pi + th1));
            arrow2.Add(new Arrow(vector_B, vectorB, A1.length, 0.5 * pi + th1));
            // k is the angle between ab' and the total ab; with no acceleration at all it is 0.
            double k = (Math.Atan2(A1.length, A2.length));
            // The sign of alpha chooses whether the total arrow is turned by +k or -k from th1 +
            // π/2. With the defaults (alpha 0, so k = 0) the angle is 5π/6.
            if (alpha >= 0) arrow2.Add(new Arrow(vectorA, vectorB, A3.length, 0.5 * pi + th1 + k));
            else arrow2.Add(new Arrow(vectorA, vectorB, A3.length, 0.5 * pi + th1 - k));
            arrow2.Add(new Arrow(vectorA, vectorA, A5.length, 0.0));
            arrow2.Add(new Arrow(vectorB, vectorB, A7.length, th1));
            arrow2.Add(new Arrow(vectorB, vectorC, A9.length, 0.0));
            arrow2.Add(new Arrow(vectorA, vectorA, A5.length, 0));
            arrow2.Add(new Arrow(vectorB, vectorB, A7.length, th1));
            arrow2.Add(new Arrow(vectorA, vectorC, A11.length, 0.5 * pi));

            bool IsVelArrow = false;

            // Replaces the velocity arrow Graph stored in Arrow and draws the nine acceleration
            // arrows on top of zgAccel without clearing it.
            Arrow = new Graph(arrow2, zgAccel, IsVelArrow);
            
        }
    }
}
