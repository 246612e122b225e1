/*
 * Places a rod of length Length1 at angle Th1 with its ends on the negative x-axis and the
 * positive y-axis, then builds its position, velocity and acceleration polygons for three ZedGraph
 * controls. UpdateMechanism derives the two axis offsets, plots the skeleton, then calls
 * CalculateVelocityVectors and CalculateAccelerationVectors in that order; each stage builds
 * segment lists, labels and arrows and passes them to Graph objects. The point fields vectorA to
 * vectorD are reused by every stage, so after a full update they hold acceleration-diagram points.
 * Property setters only store values, so UpdateMechanism must run again before the plots and
 * slider results change.
 */
using System;
using System.Collections.Generic;
using ZedGraph;

namespace VectorDiagramsV2
{
    public class EllipticalTrammel
    {
        // Magnitude of links
        public double VelBC;
        public double AccelBC;

        // Elliptical Trammel Mechanism
        private double length1;
        /// <summary>
        /// Derived in UpdateMechanism as the horizontal and vertical legs of length1; there is no
        /// setter for them.
        /// </summary>
        private double length2;
        private double length3;
        private double th1;
        /// <summary>
        /// Slider results are lengths read off the velocity and acceleration polygons, so they are
        /// magnitudes with no sign.
        /// </summary>
        private double velSliderB;
        private double velSliderC;
        /// <summary>
        /// Angular velocity and acceleration of the rod, used as inputs; alpha only enters through
        /// the tangential term of the acceleration polygon.
        /// </summary>
        private double omega;
        private double accelSliderB;
        private double alpha;
        private double accelSliderC;

        public int check;
        public double k;

        public Vector vectorA;
        public Vector vectorB;
        public Vector vectorC;
        public Vector vectorN1;
        public Vector vectorN2;
        public Vector vectorD;
        public Vector vector_B;
        public Vector vector_A;
        public Vector vectorO;

        // Plottable Objects
        public Graph Position;
        public Graph Velocity;
        public Graph Acceleration;
        public Graph Arrow;

        // Arrows
        public Arrow Pos;
        public Arrow Vel;
        public Arrow Accel;

        // Line Segments and Arrows
        public List<Arrow> arrow1;
        public List<Arrow> arrow2;
        public List<LineSegment> lineSeg;
        public List<LineSegment> lineSeg1;
        public List<LineSegment> lineSeg2;

        // For loops
        public int i = 0;
        public double pi = System.Math.PI;

        /// <summary>
        /// Setters store the value only; nothing is recomputed until UpdateMechanism is called.
        /// </summary>
        public double Length1 { get { return length1; } set { length1 = value; } }
        public double Th1 { get { return th1; } set { th1 = value; } }
        public double VelSliderB { get { return velSliderB; } set { velSliderB = value; } }
        public double AccelSliderB { get { return accelSliderB; } set { accelSliderB = value; } }
        public double VelSliderC { get { return velSliderC; } set { velSliderC = value; } }
        public double AccelSliderC { get { return accelSliderC; } set { accelSliderC = value; } }
        public double Omega { get { return omega; } set { omega = value; } }
        public double Alpha { get { return alpha; } set { alpha = value; } }

        public List<LineSegment> LineSeg { get { return lineSeg; } set { lineSeg = value; } }
        public List<Arrow> Arrow1 { get { return arrow1; } set { arrow1 = value; } }

        public List<LineSegment> LineSeg1 { get { return lineSeg1; } set { lineSeg1 = value; } }
        public List<LineSegment> LineSeg2 { get { return lineSeg2; } set { lineSeg2 = value; } }
        public List<Arrow> Arrow2 { get { return arrow2; } set { arrow2 = value; } }


        // Position Analysis
        public ZedGraph.ZedGraphControl zgPosition;
        // Velocity Analysis
        public ZedGraph.ZedGraphControl zgVelocity;
        // Acceleration Analysis
        public ZedGraph.ZedGraphControl zgAccel;

        // Arrow Text Objects
        TextObj[] txtPosition = new TextObj[5];
        public TextObj[] txtVel = new TextObj[3];
        public TextObj[] txtAccel = new TextObj[4];

        /// <summary>
        /// Seeds a 140-unit rod at 30 degrees with omega 10.5 and alpha 10, then plots all three
        /// diagrams. Any exception from that first update is replaced by an ApplicationException
        /// that carries only the fixed message.
        /// </summary>
        public EllipticalTrammel(ZedGraphControl _zgPosition, ZedGraphControl _zgVelocity, ZedGraphControl _zgAccel)
        {
            length1 = 140;
            th1 = pi / 6;
            omega = 10.5;
            alpha = 10;
            zgPosition = _zgPosition;
            zgAccel = _zgAccel;
            zgVelocity = _zgVelocity;

            try
            {
                UpdateMechanism();
            }
            catch
            {
                throw new ApplicationException("Something went wrong! Its better to close and open again");
            }
        }

        public void UpdateMechanism()
        {
            // With the defaults, 140·cos 30° ≈ 121.24 and 140·sin 30° = 70. B then sits at
            // (−121.24, 0) and C at (0, 70), which are exactly 140 apart.
            length2 = length1 * Math.Cos(th1);
            length3 = length1 * Math.Sin(th1);

            // Position Analysis
            vectorO = new Vector(0, 0);
            vectorB = new Vector(-length2, 0);
            vectorC = new Vector(0, length3);
            LineSegment lineSeg1 = new LineSegment(vectorB, vectorO);
            LineSegment lineSeg2 = new LineSegment(vectorC, vectorB);
            LineSegment lineSeg3 = new LineSegment(vectorC, vectorO);
            // D coincides with C in this layout, which is why the labels below pair "A,B" and
            // "C,D".
            vectorD = vectorC;

            List<LineSegment> Skeleton = new List<LineSegment>();
            Skeleton.Add(lineSeg1);
            Skeleton.Add(lineSeg2);
            Skeleton.Add(lineSeg3);

            List<Vector> listPos = new List<Vector>();
            listPos.Add(vectorB);
            listPos.Add(vectorC);
            listPos.Add(vectorO);

            string[] Name = { "A,B", "C,D", "O" };

            for (i = 0; i < listPos.Count; i++)
            {
                // TextObj.Default is ZedGraph's shared default, so this size also applies to every
                // TextObj created later, not only to these labels.
                TextObj.Default.FontSize = 15;
                txtPosition[i] = new TextObj(Name[i], listPos[i].X, listPos[i].Y);
            }

            bool IsPosition = true;

            // Passing the skeleton into the graph
            Position = new Graph(Skeleton, zgPosition, txtPosition, IsPosition);


            // Calculating Velocity vectors
            CalculateVelocityVectors();

            // Calculating Acceleration Vectors
            CalculateAccelerationVectors();
        }

        public void CalculateVelocityVectors()
        {
            vectorA = new Vector(0, 0);
            vectorD = new Vector(0, 0);
            // Velocity of B has magnitude omega·length1 and points along th1 + 90°, perpendicular
            // to the rod. With the defaults this is 1470 at 120°, about (−735, 1273).
            vectorB = new Vector(omega * length1 * Math.Cos(th1 + 0.5 * pi),
                                omega * length1 * Math.Sin(th1 + 0.5 * pi));
            vectorN1 = new Vector(1, 0); // Point N1
            vectorN2 = new Vector(0, 1); // Point N2

            // N1 and N2 are the unit x and y vectors. Line.Intersection, called next, places c
            // where the line built from a with N1 meets the line built from b with N2.
            Line Line1 = new Line(vectorA, vectorN1);
            Line Line2 = new Line(vectorB, vectorN2);

            // Velocity C Vector
            vectorC = Line.Intersection(Line1, Line2);

            LineSegment lineSeg1 = new LineSegment(vectorB, vectorA);
            LineSegment lineSeg2 = new LineSegment(vectorC, vectorB);
            LineSegment lineSeg3 = new LineSegment(vectorC, vectorA);

            // Slider B's value is |c−b| and slider C's is |c−a|.
            velSliderB = lineSeg2.length;
            velSliderC = lineSeg3.length;

            lineSeg = new List<LineSegment>();
            lineSeg.Add(lineSeg1);
            lineSeg.Add(lineSeg2);
            lineSeg.Add(lineSeg3);

            List<Vector> listVel = new List<Vector>();
            listVel.Add(vectorA);
            listVel.Add(vectorB);
            listVel.Add(vectorC);

            string[] Name = { "a,d", "b", "c" };

            for (i = 0; i < listVel.Count; i++)
            {
                TextObj.Default.FontSize = 20;
                txtVel[i] = new TextObj(Name[i], listVel[i].X, listVel[i].Y);
            }

            bool IsPosition = false;

            Velocity = new Graph(lineSeg, zgVelocity, txtVel, IsPosition);

            arrow1 = new List<Arrow>();

            // The arrow angles are fixed: th1 for a→b, 0 for b→c and π/2 for d→c.
            arrow1.Add(new Arrow(vectorA, vectorB, lineSeg1.length, th1));
            arrow1.Add(new Arrow(vectorB, vectorC, lineSeg2.length, 0));
            arrow1.Add(new Arrow(vectorD, vectorC, lineSeg3.length, 0.5 * pi));

            bool IsVelArrow = true;

            Arrow = new Graph(arrow1, zgVelocity, IsVelArrow);



        }

        public void CalculateAccelerationVectors()
        {
            vectorA = new Vector(0, 0);
            vectorD = new Vector(0, 0);
            // Centripetal part of B's acceleration: omega²·length1 pointing along th1 + π. With
            // the defaults this is 110.25·140 = 15435 at 210°, about (−13367, −7718).
            vector_B = new Vector(omega * omega * length1 * Math.Cos(pi + th1),
                                omega * omega * length1 * Math.Sin(pi + th1));
            // Adding the tangential part alpha·length1 along th1 + 90° gives b. With the defaults
            // this adds 1400 at 120°, about (−700, 1212), so b ≈ (−14067, −6505).
            vectorB = new Vector(vector_B.X + (alpha * length1 * Math.Cos(th1 + 0.5 * pi)),
                                 vector_B.Y + (alpha * length1 * Math.Sin(th1 + 0.5 * pi)));
            vectorN1 = new Vector(1, 0); // Point N1
            vectorN2 = new Vector(0, 1); // Point N2

            Line Line1 = new Line(vectorA, vectorN1);
            Line Line2 = new Line(vectorB, vectorN2);

            // Acceleration C Vector
            vectorC = Line.Intersection(Line1, Line2);

            LineSegment lineSeg1 = new LineSegment(vector_B, vectorA); // B'A
            LineSegment lineSeg2 = new LineSegment(vectorB, vector_B); // BB'
            LineSegment lineSeg3 = new LineSegment(vectorB, vectorA); // B'BA
            LineSegment lineSeg3a = new LineSegment(vectorB, vectorB);
            LineSegment lineSeg3b = new LineSegment(vectorC, vectorC);
            LineSegment lineSeg4 = new LineSegment(vectorC, vectorB); // CB
            LineSegment lineSeg5 = new LineSegment(vectorC, vectorA); // CA

            // As in the velocity stage, the slider values are |c−b| for B and |c−a| for C.
            accelSliderB = lineSeg4.length;
            accelSliderC = lineSeg5.length;

            // lineSeg1 keeps the three resultant sides a–b, b–c and a–c. lineSeg2 also holds the
            // centripetal part a–b', the tangential part b'–b and the zero-length segments at b
            // and c.
            this.lineSeg1 = new List<LineSegment>();
            this.lineSeg1.Add(lineSeg3);
            this.lineSeg1.Add(lineSeg4);
            this.lineSeg1.Add(lineSeg5);

            this.lineSeg2 = new List<LineSegment>();
            this.lineSeg2.Add(lineSeg1);
            this.lineSeg2.Add(lineSeg2);
            this.lineSeg2.Add(lineSeg3);
            this.lineSeg2.Add(lineSeg3a);
            this.lineSeg2.Add(lineSeg3b);
            this.lineSeg2.Add(lineSeg4);
            this.lineSeg2.Add(lineSeg3a);
            this.lineSeg2.Add(lineSeg3b);
            this.lineSeg2.Add(lineSeg5);

            // Component segments that are passed to Graph next to the resultant list.
            List<LineSegment> second = new List<LineSegment>();

            second.Add(lineSeg1);
            second.Add(lineSeg2);
            second.Add(lineSeg4);
            second.Add(lineSeg4);

            List<Vector> listAccel = new List<Vector>();
            listAccel.Add(vectorA);
            listAccel.Add(vector_B);
            listAccel.Add(vectorB);
            listAccel.Add(vectorC);

            string[] Name = { "a,d", "b'", "b", "c" };

            // No font size is set here, so these labels use the last value given to
            // TextObj.Default.FontSize. In UpdateMechanism's order, that is the 20 set by the
            // velocity stage.
            for (i = 0; i < listAccel.Count; i++)
            {
                txtAccel[i] = new TextObj(Name[i], listAccel[i].X, listAccel[i].Y);
            }

            Acceleration = new Graph(this.lineSeg1, second, zgAccel, txtAccel);

            List<Arrow> arrow2 = new List<Arrow>();

            arrow2.Add(new Arrow(vectorA, vector_B, lineSeg1.length, (0.5 * pi) + th1));
            arrow2.Add(new Arrow(vector_B, vectorB, lineSeg2.length, th1));
            // The direction of the resultant arrow takes atan(tangential/centripetal), with the
            // sign of alpha, from the centripetal angle.
            arrow2.Add(new Arrow(vectorA, vectorB, lineSeg3.length, (0.5 * pi) + th1 - Math.Atan2(alpha * length1, lineSeg1.length)));

            arrow2.Add(new Arrow(vectorA, vectorA, lineSeg3.length, (1.5 * pi)));
            arrow2.Add(new Arrow(vectorA, vectorA, lineSeg3.length, (1.5 * pi)));
            arrow2.Add(new Arrow(vectorB, vectorC, lineSeg4.length, (0)));

            arrow2.Add(new Arrow(vectorA, vectorA, lineSeg5.length, 0.5 * pi + th1));
            arrow2.Add(new Arrow(vectorA, vectorA, lineSeg5.length, 0.5 * pi + th1));
            arrow2.Add(new Arrow(vectorA, vectorC, lineSeg5.length, 0.5 * pi));


            bool IsVelArrow = false;

            // Arrow is reassigned here, which replaces the velocity arrow graph built earlier in
            // the same update. The arrow1 and arrow2 fields keep both arrow lists.
            Arrow = new Graph(arrow2, zgAccel, IsVelArrow);
            this.arrow2 = arrow2;
        }
    }
}
