/*
 * Solves a four-bar linkage for a given input angle and builds its position, velocity and
 * acceleration polygons for three ZedGraph controls. UpdateMechanism solves a half-angle quadratic
 * for the output angle th4 and derives the coupler angle th3 on one of two assembly branches. It
 * then checks Grashof's condition and calls CalculatePositionVectors and CalculateVelocityVectors,
 * and the velocity step always ends by calling CalculateAccelerationVectors. The acceleration step
 * uses omega3 and omega4 from the velocity step, so it must run after it. Point fields are reused
 * by every stage, and property setters only store values until UpdateMechanism runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;
using System.Windows.Forms;

namespace VectorDiagramsV2
{
    public class FourBar
    {
        /// <summary>
        /// Branch used by the last quadratic solve (1 or 2). Orientation below only carries the
        /// constructor's initial choice.
        /// </summary>
        private int isOrientation;

        // Four-Bar Mechanism's Length
        protected double length1;
        /// <summary>
        /// As the position vectors use them: length1 is the input link A–B, length2 the coupler
        /// B–C, length3 the output link D–C and length4 the fixed ground A–D.
        /// </summary>
        protected double length2;
        protected double length3;
        protected double length4;

        // Intermediate Variables
        protected double K;
        /// <summary>
        /// Coefficients of A·t² + B·t + C = 0, where t = tan(th4/2), together with its discriminant
        /// and both roots.
        /// </summary>
        protected double A;
        protected double B;
        protected double C;
        protected double discriminant;
        protected double Root1;
        protected double Root2;
        private int Orientation;
        protected double _th2;
        protected double th2;

        // Initial Angles
        protected double th4_;
        /// <summary>
        /// th4_ and th3_ hold the Root1 branch, and _th4 and _th3 hold the Root2 branch.
        /// UpdateMechanism copies one of these pairs into th4 and th3.
        /// </summary>
        protected double th3_;
        protected double omega2;
        protected double omega3;
        protected double omega4;
        protected double alpha;
        protected double alpha3;
        protected double alpha4;
        protected double omega3_;
        protected double omega4_;
        protected double _alpha3;
        protected double _alpha4;
        protected double theta3;
        protected double theta4;

        // Magnitude of links
        public double VelBC;
        /// <summary>
        /// Magnitudes read off the polygons: VelBC = |c−b| and VelCD = |c−d| for velocity, and
        /// AccelBC and AccelCD are the same lengths for acceleration.
        /// </summary>
        public double VelCD;
        public double AccelBC;
        public double AccelCD;

        // Velocity Vectors
        // For position plot
        private Vector vectorA;

        // Velocity Analysis
        // Input velocity graph points
        private Vector vector_A;

        // Acceleration Graph 1st ones
        // Input Acceleration graph points
        private Vector vectorA_A;
        private Vector vectorB;
        private Vector vector_B;
        private Vector vectorB_B;

        // Velocity Vectors
        private Vector vector_AB;
        private Vector vectorC;
        private Vector vector_C;

        // Velocity Vectors
        // For position plot
        private Vector vectorD;
        private Vector vectorD_C;

        // Magnitude Vectors
        private Vector vectorAB;
        private Vector vectorDC;
        private Vector vectorBC;

        // For perpendicularity
        private Vector vectorN1;
        private Vector vectorN2;

        // Plottable Object
        private Graph Position;
        private Graph Velocity;
        private Graph Arrow;
        private Graph Acceleration;

        // Line Segment Lists
        private List<LineSegment> lineSeg;
        private List<LineSegment> lineSeg1;
        private List<LineSegment> lineSeg2;
        private List<Arrow> arrow1;
        private List<Arrow> arrow2;

        // Position Analysis
        public ZedGraphControl zgVelocity;
        public ZedGraphControl zgPosition;
        public ZedGraphControl zgAccel;

        // Loops
        private int i = 0;
        /// <summary>
        /// Set true when the discriminant is positive, meaning two assembly branches exist. Nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool configuration = false;

        // Angles
        protected double _th3 = 0;
        protected double th3 = 0;
        protected double _th4 = 0;
        protected double th4 = 0;
        public double pi = System.Math.PI;

        /// <summary>
        /// Setters only store values. Th3 and Th4 are overwritten by each solve, and the plots
        /// follow only after UpdateMechanism runs.
        /// </summary>
        public double Length1 { get { return length1; } set { length1 = value; } }
        /// <summary>
        /// Becomes false when the quadratic has no real root, meaning the links cannot close at
        /// this input angle. In that case no plot is rebuilt, so the previous diagrams stay.
        /// </summary>
        private bool isMechanism = true;
        public int IsOrientation { get { return isOrientation; } set { isOrientation = value; } }
        public double Length2 { get { return length2; } set { length2 = value; } }
        public double Length3 { get { return length3; } set { length3 = value; } }
        public double Length4 { get { return length4; } set { length4 = value; } }
        public double Th2 { get { return th2; } set { th2 = value; } }
        public double Omega2 { get { return omega2; } set { omega2 = value; } }
        public double Th3 { get { return th3; } set { th3 = value; } }
        public double Th4 { get { return th4; } set { th4 = value; } }
        public double Omega3 { get { return omega3; } set { omega3 = value; } }
        public double Omega4 { get { return omega4; } set { omega4 = value; } }
        public double Alpha { get { return alpha; } set { alpha = value; } }
        public double Alpha3 { get { return alpha3; } set { alpha3 = value; } }
        public double Alpha4 { get { return alpha4; } set { alpha4 = value; } }

        // Arrow Text Objects
        TextObj[] txtPosition = new TextObj[5];
        public TextObj[] txtVel = new TextObj[3];
        public TextObj[] txtAccel = new TextObj[6];

        public List<LineSegment> LineSeg { get { return lineSeg; } set { lineSeg = value; } }
        public List<LineSegment> LineSeg1 { get { return lineSeg1; } set { lineSeg1 = value; } }
        public List<LineSegment> LineSeg2 { get { return lineSeg2; } set { lineSeg2 = value; } }
        public List<Arrow> Arrow1 { get { return arrow1; } set { arrow1 = value; } }
        public List<Arrow> Arrow2 { get { return arrow2; } set { arrow2 = value; } }
        bool grashof;
        public bool IsMechanism { get { return isMechanism; } set { isMechanism = value; } }
        public bool Grashof { get { return grashof; } set { grashof = value; } }

        // List of Vectors and their components
        List<Vector> listPos;
        List<Vector> listVel;
        List<Vector> listAccel;

        /// <summary>
        /// Seeds links 50, 66, 56 and 100 with th2 = 60°, omega2 = −10.5 and alpha = −26, then
        /// solves on branch 2 and plots. Any exception is replaced by an ApplicationException that
        /// carries only the fixed message.
        /// </summary>
        public FourBar(ZedGraphControl _zgPosition, ZedGraphControl _zgVelocity, ZedGraphControl _zgAccel)
        {
            length1 = 50;
            length2 = 66;
            length3 = 56;
            length4 = 100;
            th2 = pi / 3;
            omega2 = -10.5;
            alpha = -26;
            Orientation = 2;
            zgVelocity = _zgVelocity;
            zgAccel = _zgAccel;
            zgPosition = _zgPosition;

            try
            {
                UpdateMechanism(Orientation);
            }
            catch
            {
                throw new ApplicationException("Something went wrong! Its better to close and open again");
            }
        }

        public void UpdateMechanism(int _IsOrientation)
        {
            // CALCULATION OF K1 to K5
            K = (length1 * length1 - length2 * length2 + length3 * length3 + length4 * length4) * 0.5;
            // With the defaults (50, 66, 56, 100, th2 = 60°): K = (2500 − 4356 + 3136 + 10000)/2 =
            // 5640 and A = 5640 − 50·44·0.5 − 5600 = −1060. B = −5600·0.866 ≈ −4849.7 and C = 5640
            // − 3900 + 5600 = 7340. The discriminant is then about 54.64 million, so both branches
            // exist.
            A = K - length1 * (length4 - length3) * Math.Cos(th2) - length3 * length4;
            B = -2 * length1 * length3 * Math.Sin(th2);
            C = K - length1 * (length4 + length3) * Math.Cos(th2) + length3 * length4;
            discriminant = B * B - 4 * A * C;

            // A parallelogram (opposite links equal) is handled on its own: the coupler stays at
            // angle 0 and the output follows the input.
            if (length1 == length3 && length2 == length4)
            {
                // This branch skips the quadratic, so configuration and isOrientation keep their
                // previous values.
                isMechanism = true;
                th3 = 0;
                th4 = th2;
                CheckGrashof();
                CalculatePositionVectors();
                CalculateVelocityVectors();
            }
            else
            {
                // CALCULATION OF ANGLE TH4
                if (discriminant >= 0)
                {
                    isMechanism = true;
                    if (discriminant >= 0)
                    {
                        // Root1 takes the + square root. With the defaults, (4849.7 +
                        // 7392.0)·0.5/(−1060) ≈ −5.774.
                        Root1 = (-B + Math.Sqrt(B * B - 4 * A * C)) * 0.5 / A;

                        if (A != 0)
                        {
                            // First Root
                            if (Root1 >= 0)
                            {
                                // Since t = tan(th4/2), th4 = 2·atan(t), and a non-negative root
                                // gives th4 in [0, π).
                                th4_ = 2 * Math.Atan(Root1); // Valid Numbers
                                // Math.Atan2 gives th3 in (−π, π], from the signs of both loop
                                // components. The following line moves negative values into [π,
                                // 2π).
                                th3_ = Math.Atan2(length3 * Math.Sin(th4_) - length1 * Math.Sin(th2), length4 + length3 * Math.Cos(th4_) - length1 * Math.Cos(th2));
                                if (th3_ < 0) th3_ = 2 * pi + th3_;
                            }
                            else // Root1 < 0
                            {
                                // A negative root would give a negative angle, so 2π is added to
                                // keep th4 in (π, 2π). With the defaults, atan(−5.774) ≈ −1.399,
                                // so th4_ ≈ 6.283 − 2.799 ≈ 3.484 rad, about 199.6°.
                                th4_ = 2 * pi + 2 * Math.Atan(Root1);
                                // The Atan2 arguments are the coupler vector C − B, with C = (d +
                                // c·cos th4, c·sin th4) and B = a·(cos th2, sin th2).
                                th3_ = Math.Atan2(length3 * Math.Sin(th4_) - length1 * Math.Sin(th2), length4 + length3 * Math.Cos(th4_) - length1 * Math.Cos(th2));
                                if (th3_ < 0) th3_ = 2 * pi + th3_;
                            }
                        }
                        else
                        {
                            // When A is 0 the quadratic becomes linear: one root goes to infinity,
                            // which is th4 = π, and is taken as the first.
                            th4_ = pi;
                            th3_ = Math.Atan2(length3 * Math.Sin(th4_) - length1 * Math.Sin(th2), length4 + length3 * Math.Cos(th4_) - length1 * Math.Cos(th2));
                            if (th3_ < 0) th3_ = 2 * pi + th3_;
                        }
                    }

                    // If discriminant is greater than zero only then when there are 2 configurations 
                    if (discriminant > 0)
                    {
                        configuration = true;
                        // Root2 takes the − square root. With the defaults, (4849.7 −
                        // 7392.0)·0.5/(−1060) ≈ 1.199, so _th4 = 2·atan(1.199) ≈ 1.752 rad, about
                        // 100.4°. The coupler vector is then about (64.9, 11.8), giving _th3 ≈
                        // 10.3° at length 66 as required.
                        Root2 = (-B - Math.Sqrt(B * B - 4 * A * C)) * 0.5 / A;

                        if (A != 0)
                        {
                            if (Root2 >= 0)
                            {
                                _th4 = 2 * Math.Atan(Root2); // Valid Numbers
                                _th3 = Math.Atan2(length3 * Math.Sin(_th4) - length1 * Math.Sin(th2), length4 + length3 * Math.Cos(_th4) - length1 * Math.Cos(th2));
                                if (_th3 < 0) _th3 = 2 * pi + _th3;
                            }
                            else // Root2 < 0
                            {
                                _th4 = 2 * pi + 2 * Math.Atan(Root2);
                                _th3 = Math.Atan2(length3 * Math.Sin(_th4) - length1 * Math.Sin(th2), length4 + length3 * Math.Cos(_th4) - length1 * Math.Cos(th2));
                                if (_th3 < 0) _th3 = 2 * pi + _th3;
                            }
                        }
                        else
                        {
                            // With A == 0 the second root is the linear equation's own, t = −C/B.
                            _th4 = 2 * Math.Atan(-C / B);
                            _th3 = Math.Atan2(length3 * Math.Sin(_th4) - length1 * Math.Sin(th2), length4 + length3 * Math.Cos(_th4) - length1 * Math.Cos(th2));

                            if (_th3 < 0) _th3 = 2 * pi + _th3;
                        }
                    }

                    // Which Orientation
                    if (_IsOrientation == 1)
                    {
                        // Branch 1 copies the Root1 pair. Both branches call the steps in the same
                        // order: Grashof check, position, then velocity, which itself runs
                        // acceleration.
                        th3 = th3_;
                        th4 = th4_;
                        CheckGrashof();
                        CalculatePositionVectors();
                        CalculateVelocityVectors();
                        isOrientation = 1;
                    }
                    // _th3 and _th4 are recomputed only when the discriminant is positive, so with
                    // a zero discriminant they keep the previous call's values. An argument other
                    // than 1 or 2 computes nothing further and leaves isOrientation unchanged.
                    if (_IsOrientation == 2)
                    {
                        th3 = _th3;
                        th4 = _th4;
                        CheckGrashof();
                        CalculatePositionVectors();
                        CalculateVelocityVectors();
                        isOrientation = 2;
                    }
                }
                else isMechanism = false;
            }
        }

        public void CalculatePositionVectors()
        {
            // A, B, C and D are initial points to draw position vectors
            vectorA = new Vector(0, 0);
            // A sits at the origin and D at (length4, 0). B is length1 along th2, and C is B plus
            // length2 along th3.
            vectorD = new Vector(length4, 0);
            vectorB = new Vector(length1 * Math.Cos(th2), length1 * Math.Sin(th2));
            vectorBC = new Vector(length2 * Math.Cos(th3), length2 * Math.Sin(th3));
            vectorAB = vectorB - vectorA;
            vectorC = vectorAB + vectorBC;
            List<LineSegment> Pos = new List<LineSegment>();
            Pos.Add(new LineSegment(vectorB, vectorA));
            Pos.Add(new LineSegment(vectorC, vectorB));
            Pos.Add(new LineSegment(vectorC, vectorD));
            Pos.Add(new LineSegment(vectorD, vectorA));
            listPos = new List<Vector>();
            listPos.Add(vectorA);
            listPos.Add(vectorB);
            listPos.Add(vectorC);
            listPos.Add(vectorD);

            string[] Name = { "A", "B", "C", "D" };

            for (i = 0; i < listPos.Count; i++)
            {
                // TextObj.Default is ZedGraph's shared default, so this size carries over to
                // TextObj objects created later.
                TextObj.Default.FontSize = 15;
                txtPosition[i] = new TextObj(Name[i], listPos[i].X, listPos[i].Y);
            }

            bool IsPosition = true;

            Position = new Graph(Pos, zgPosition, txtPosition, IsPosition);
        }

        public void CalculateVelocityVectors()
        {
            // VELOCITY CALCULATION
            vectorA = new Vector(0, 0);
            // a and d share the origin because both pivots are fixed. Velocity of B is
            // length1·omega2 along th2 − 90°. With the defaults, −525·(cos −30°, sin −30°) ≈
            // (−454.7, 262.5), which is 525 along th2 + 90°.
            vectorB = new Vector(length1 * omega2 * Math.Cos(1.5 * pi + th2), length1 * omega2 * Math.Sin(1.5 * pi + th2));
            vectorAB = vectorB - vectorA;

            // VELOCITY D IS ALWAYS (0,0)
            vectorD = new Vector(0, 0);
            // N1 points along th4 − 90°, perpendicular to the output link, and N2 along th3 + 90°,
            // perpendicular to the coupler. c is placed where the line built from b with N2 meets
            // the line built from d with N1.
            vectorN1 = new Vector(Math.Cos(th4 - (0.5 * pi)), Math.Sin(th4 - (0.5 * pi))); // Point N1
            vectorN2 = new Vector(Math.Cos(th3 + ((0.5 * pi))), Math.Sin(th3 + ((0.5 * pi)))); // Point N2

            Line Line1 = new Line(vectorB, vectorN2);
            Line Line2 = new Line(vectorD, vectorN1);

            // Velocity C Vector
            vectorC = Line.Intersection(Line1, Line2);
            vectorBC = vectorC - vectorB;
            vectorDC = vectorC - vectorD;

            LineSegment lineSeg1 = new LineSegment(vectorB, vectorA);
            LineSegment lineSeg2 = new LineSegment(vectorC, vectorB);
            LineSegment lineSeg3 = new LineSegment(vectorC, vectorD);

            // Magnitude of Velocities of BC and CD
            VelBC = lineSeg2.length;
            VelCD = lineSeg3.length;
            // The angular speeds are |c−b|/length2 and |c−d|/length3, so they are unsigned. omega3
            // at or below 1e-10 is forced to 0; omega4 is not clamped.
            omega3 = lineSeg2.length / length2;
            if (omega3 <= Math.Pow(10, -10)) omega3 = 0;
            omega4 = lineSeg3.length / length3;

            lineSeg = new List<LineSegment>();
            lineSeg.Add(lineSeg1);
            lineSeg.Add(lineSeg2);
            lineSeg.Add(lineSeg3);

            listVel = new List<Vector>();
            listVel.Add(vectorA);
            listVel.Add(vectorB);
            listVel.Add(vectorC);

            string[] Name = { "a,d", "b", "c" };

            for (i = 0; i < listVel.Count; i++)
            {
                // Size 20 stays as the shared default, and CalculateAccelerationVectors sets no
                // size, so its labels use 20 as well.
                TextObj.Default.FontSize = 20;
                txtVel[i] = new TextObj(Name[i], listVel[i].X, listVel[i].Y);
            }

            bool IsPosition = false;

            Velocity = new Graph(lineSeg, zgVelocity, txtVel, IsPosition);

            List<Arrow> arrow1 = new List<Arrow>();

            arrow1.Add(new Arrow(vectorA, vectorAB, vectorB, lineSeg1.length, th2));
            arrow1.Add(new Arrow(vectorB, vectorBC, vectorC, lineSeg2.length, th3));
            arrow1.Add(new Arrow(vectorD, vectorDC, vectorC, lineSeg3.length, th4));

            bool IsVelArrow = true;

            Arrow = new Graph(arrow1, zgVelocity, IsVelArrow);
            // The local list is stored into arrow1. Arrow itself is replaced again by the
            // acceleration stage that is called next.
            this.arrow1 = arrow1;

            CalculateAccelerationVectors();
        }

        public void CalculateAccelerationVectors()
        {
            // ACCELERATION CALCULATION
            vectorA = new Vector(0, 0);
            vectorD = new Vector(0, 0);
            // Centripetal part of B is omega2²·length1 along th2 + π. With the defaults this is
            // 110.25·50 = 5512.5 at 240°, about (−2756, −4774).
            vector_A = new Vector(
            omega2 * omega2 * length1 * Math.Cos(pi + th2),
            omega2 * omega2 * length1 * Math.Sin(pi + th2));
            vectorA_A = vector_A - vectorA;
            // Tangential part of B is alpha·length1 along th2 − 90°. With the defaults this is
            // −1300·(0.866, −0.5) ≈ (−1126, 650), so b = a' plus this ≈ (−3882, −4124).
            vector_AB = new Vector(
            alpha * length1 * Math.Cos(1.5 * pi + th2),
            alpha * length1 * Math.Sin(1.5 * pi + th2));
            vectorB = vector_A + vector_AB;
            vectorAB = vectorA_A + vector_AB;
            // Centripetal part of the output link is omega4²·length3 along th4 + π, measured from
            // d at the origin. omega4 must already hold the value from this update's velocity
            // step.
            vector_C = new Vector(
            omega4 * omega4 * length3 * Math.Cos(pi + th4),
            omega4 * omega4 * length3 * Math.Sin(pi + th4));
            vectorD_C = vector_C - vectorD;
            // N1 (th4 − 90°) and N2 (th3 − 90°) give the tangential directions of the output link
            // and the coupler.
            vectorN1 = new Vector(Math.Cos(1.5 * pi + th4), Math.Sin(1.5 * pi + th4));
            vectorN2 = new Vector(Math.Cos(th3 + (1.5 * pi)), Math.Sin(th3 + (1.5 * pi)));
            // Centripetal part of the coupler is omega3²·length2 along th3 + π; adding it to b
            // gives b'.
            vectorB_B = new Vector(
            omega3 * omega3 * length2 * Math.Cos(pi + th3),
            omega3 * omega3 * length2 * Math.Sin(pi + th3));
            vector_B = vectorB + vectorB_B;

            // vector_C is the normal vector from vectorD to vector_C
            // vector_B is the normal vector from vector_B to vectorB
            Line Line1 = new Line(vector_C, vectorN1);
            Line Line2 = new Line(vector_B, vectorN2);

            // Acceleration C Vector
            vectorC = Line.Intersection(Line1, Line2);
            vectorBC = vectorC - vectorB;
            vectorDC = vectorC - vectorD;

            // BB'
            LineSegment lineSeg1 = new LineSegment(vector_A, vectorA);
            LineSegment lineSeg1a = new LineSegment(vectorB, vector_A);
            LineSegment lineSeg2 = new LineSegment(vectorB, vectorA);

            // DC'
            LineSegment lineSeg3 = new LineSegment(vector_C, vectorD);
            Vector vector_CC = vectorC - vector_C;
            LineSegment lineSeg3a = new LineSegment(vectorC, vector_C);
            LineSegment lineSeg4 = new LineSegment(vectorC, vectorD);

            // BCC'
            LineSegment lineSeg5 = new LineSegment(vector_B, vectorB);
            LineSegment lineSeg5a = new LineSegment(vectorC, vector_B);
            LineSegment lineSeg5b = new LineSegment(vectorC, vectorB);

            // Magnitude of Angular Accelerations of BC and CD
            alpha3 = lineSeg5a.length / length2;
            alpha4 = lineSeg3a.length / length3;
            if (alpha3 <= Math.Pow(10, -10)) alpha3 = 0;

            // Magnitude of accelerations of BC and CD
            AccelBC = lineSeg5b.length;
            AccelCD = lineSeg4.length;

            // LineSegment1 is for the main four-bar links
            this.lineSeg1 = new List<LineSegment>();
            this.lineSeg1.Add(lineSeg2);
            this.lineSeg1.Add(lineSeg5b);
            this.lineSeg1.Add(lineSeg4);

            // lineSeg 2 is the entire collection
            this.lineSeg2 = new List<LineSegment>();
            this.lineSeg2.Add(lineSeg1);
            this.lineSeg2.Add(lineSeg1a);
            this.lineSeg2.Add(lineSeg2);
            this.lineSeg2.Add(lineSeg5);
            this.lineSeg2.Add(lineSeg5a);
            this.lineSeg2.Add(lineSeg5b);
            this.lineSeg2.Add(lineSeg3);
            this.lineSeg2.Add(lineSeg3a);
            this.lineSeg2.Add(lineSeg4);

            // Holds the six centripetal and tangential component segments, which are drawn beside
            // the three resultants in lineSeg1.
            List<LineSegment> second = new List<LineSegment>();

            second.Add(lineSeg1);
            second.Add(lineSeg1a);
            second.Add(lineSeg5);
            second.Add(lineSeg5a);
            second.Add(lineSeg3a);
            second.Add(lineSeg3);

            listAccel = new List<Vector>();
            listAccel.Add(vectorA);
            listAccel.Add(vector_A);
            listAccel.Add(vectorB);
            listAccel.Add(vector_B);
            listAccel.Add(vectorC);
            listAccel.Add(vector_C);

            string[] Name = { "a,d", "a'", "b", "b'", "c", "c'" };

            for (i = 0; i < listAccel.Count; i++)
            {
                txtAccel[i] = new TextObj(Name[i], listAccel[i].X, listAccel[i].Y);
            }

            Acceleration = new Graph(this.lineSeg1, second, zgAccel, txtAccel);

            // Magnitude of angles:
            double thAB = 0;
            List<Arrow> arrow2 = new List<Arrow>();

            arrow2.Add(new Arrow(vectorA, vectorA_A, vector_A, lineSeg1.length, (1.5 * pi + th2)));
            arrow2.Add(new Arrow(vector_A, vector_AB, vectorB, lineSeg1a.length, (th2)));
            // The resultant a→b arrow angle is π minus atan(|tangential|/|centripetal|),
            // subtracted once when alpha ≥ 0 and twice otherwise. With the defaults,
            // atan(1300/5512.5) ≈ 0.2316 and alpha = −26, so thAB ≈ 3.1416 − 0.4632 ≈ 2.678 rad.
            if (alpha >= 0) thAB = pi - Math.Atan(lineSeg1a.length / lineSeg1.length);
            else thAB = pi - 2 * Math.Atan(lineSeg1a.length / lineSeg1.length);
            arrow2.Add(new Arrow(vectorA, vectorAB, vectorB, lineSeg2.length, thAB));
            arrow2.Add(new Arrow(vectorB, vectorB_B, vector_B, lineSeg5.length, (th3 + (pi * 0.5))));
            arrow2.Add(new Arrow(vector_B, vectorC - vector_B, vectorC, lineSeg5a.length, th3));
            // The b→c resultant angle is th3 + atan(centripetal/tangential), using |b'−b| over
            // |c−b'|. The d→c arrow below instead uses 1.5π + th4 − atan(|c−c'|/|c'−d|).
            arrow2.Add(new Arrow(vectorB, vectorBC, vectorC, lineSeg5b.length, th3 + Math.Atan(lineSeg5.length / lineSeg5a.length)));
            arrow2.Add(new Arrow(vectorD, vectorD_C, vector_C, lineSeg3.length, th4 - 0.5 * pi));
            arrow2.Add(new Arrow(vector_C, vector_CC, vectorC, lineSeg3a.length, th4));
            arrow2.Add(new Arrow(vectorD, vectorDC, vectorC, lineSeg4.length, (1.5 * pi + th4 - Math.Atan(lineSeg3a.length / lineSeg3.length))));
            bool IsVelArrow = false;

            // Arrow is reassigned here, which replaces the velocity arrow graph; arrow1 and arrow2
            // keep both arrow lists.
            Arrow = new Graph(arrow2, zgAccel, IsVelArrow);
            this.arrow2 = arrow2;
        }

        // Check if System satisfies Grashof’s Law
        public void CheckGrashof()
        {
            // Grashof's condition holds when the shortest plus the longest link is no greater than
            // the sum of the other two, and equality counts as true. The defaults sort to 50, 56,
            // 66, 100, and 150 > 122, so grashof is false.
            double[] lengths = { length1, length2, length3, length4 };
            Array.Sort(lengths);
            if (lengths[0] + lengths[3] <= lengths[1] + lengths[2]) grashof = true;
            else grashof = false;
        }
    }
}
