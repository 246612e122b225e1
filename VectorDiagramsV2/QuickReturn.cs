/*
 * Models a linkage in which crank BC turns about B, its end C slides along lever AD pivoted at A,
 * and link DE drives a slider E along the horizontal line y = length5. The model also draws
 * position, velocity and acceleration diagrams of that linkage on three ZedGraph controls. The
 * constructor sets default lengths, crank angle th2, crank speed omega2 and crank angular
 * acceleration alpha, then calls UpdateMechanism. UpdateMechanism solves the joint positions and
 * draws the position graph; only when the geometry closes does it run CalculateVelocityVectors and
 * then CalculateAccelerationVectors. That order is required because the acceleration pass reads
 * th3, th4, length6, omega3, omega4, Vslider1 and the velocity-diagram point vectorE left by the
 * earlier steps. The vectorX fields are reused for positions, then velocity points, then
 * acceleration points, so after an update they hold acceleration-diagram values.
 */
using System;
using System.Collections.Generic;
using ZedGraph;
using System.Windows.Forms;

namespace VectorDiagramsV2
{
    public class QuickReturn
    {
        private double length1;       //AB distance
        private double length2;       //BC distance
        private double length3;       //AD distance
        private double length4;       //DE distance
        /// <summary>
        /// Fixed height of the slider path for E; F is the point on the x-axis directly below E,
        /// and both share the x coordinate length7.
        /// </summary>
        private double length5;       //  Ey coordinate
        private double th2;           //AB angle
        private double omega2;        //w2
        private double alpha;         // alpha2
        /// <summary>
        /// Length a-d in the velocity diagram, found by scaling a-c' by length3/length6; _lengthAD
        /// is the same quantity for the acceleration diagram.
        /// </summary>
        private double lengthAD;      //AD length
        private double _lengthAD;      //AD length
        /// <summary>
        /// Signed angular velocity of lever AD, derived from the unsigned omega_3 and used for the
        /// Coriolis and centripetal terms in the acceleration pass.
        /// </summary>
        private double omega3;        // w3

        private double omega4;        //w4
        /// <summary>
        /// Sliding speed of C along the lever (the c-c' length); Vslider2 holds the speed of slider
        /// E (the e-f length).
        /// </summary>
        private double Vslider1;
        private double Vslider2;
        private double alpha3;
        private double alpha4;
        private double Aslider;
        private double th3, th4;       // angles
        /// <summary>
        /// Distance from A to C, which changes with th2 because C slides along the lever.
        /// </summary>
        private double length6;         //AC line length
        private double length7;         //EF line length
        /// <summary>
        /// Unsigned lever speed |ad| / length3; the Omega_3 property exposes this value, not the
        /// signed omega3.
        /// </summary>
        private double omega_3;
        /// <summary>
        /// Public counter shared by all three label loops, so after an update it is left at the
        /// count of the last label list written.
        /// </summary>
        public int i = 0;

        public Graph Position;  //Graph object for Position
        public Graph Velocity;  //Graph object for Velocity

        public Graph Acceleration; //Graph object for Acceleration

        public Graph Arrow;     //Graph object for Arrows
        /* All vectors for Position */

        public Vector vectorA;
        public Vector vectorB;
        public Vector vectorC;
        public Vector vectorD;
        public Vector vectorE;
        public Vector vectorF;

        /* All vectors for Velocity */

        public Vector vectorN1, vectorN2, vectorN3, vectorN4;
        public Vector vector_C, vectorBC, vector_C1, vectorC1, vector_D, vector_B, vector_BC, vectorA_C;
        /// <summary>
        /// UpdateMechanism only ever sets this to false; a true value comes from the field
        /// initializer or the IsMechanism setter.
        /// </summary>
        private bool isMechanism = true;
        public double pi = Math.PI;

        public ZedGraphControl zgPosition;      // graph control to draw position diagram
        public ZedGraphControl zgVelocity;      // graph control to draw velocity diagram
        public ZedGraphControl zgAccel;      // graph control to draw accel diagram

        /// <summary>
        /// Array sizes match the label counts written by the loops: five position labels, five
        /// velocity labels and nine acceleration labels.
        /// </summary>
        private TextObj[] txtPosition = new TextObj[5];         // store all text name objects
        public TextObj[] txtVel = new TextObj[5];
        public TextObj[] txtAccel = new TextObj[9];

        /* General variables for velocities and acceleration */

        public double VelC_C;
        public double VelED;
        public double VelDA;

        public double AccelC_C;
        public double AccelED;
        public double AccelDA;

        /* General variables for flags and check */
        public int flag;
        public int check1;

        /* Linesegments for static elements */

        public List<LineSegment> lineSeg;
        public List<LineSegment> lineSeg1;
        public List<LineSegment> lineSeg2;
        public List<LineSegment> lineSeg3;

        public List<Arrow> arrow1;
        public List<Arrow> arrow2;
        public double Length1
        {
            get { return length1; }
            set { length1 = value; }
        }
        public double Length2
        {
            get { return length2; }
            set { length2 = value; }
        }
        public double Length3
        {
            get { return length3; }
            set { length3 = value; }
        }
        public double Length4
        {
            get { return length4; }
            set { length4 = value; }
        }
        public double Length5
        {
            get { return length5; }
            set { length5 = value; }
        }
        public double Th2
        {
            get { return th2; }
            set { th2 = value; }
        }
        public double Omega2
        {
            get { return omega2; }
            set { omega2 = value; }
        }
        public double Alpha
        {
            get { return alpha; }
            set { alpha = value; }
        }
        public double Th3
        {
            get { return th3; }
            set { th3 = value; }
        }
        public double Th4
        {
            get { return th4; }
            set { th4 = value; }
        }
        public double Omega_3
        {
            get { return omega_3; }
            set { omega_3 = value; }
        }
        public double Omega4
        {
            get { return omega4; }
            set { omega4 = value; }
        }
        public double Alpha3
        {
            get { return alpha3; }
            set { alpha3 = value; }
        }
        public double Alpha4
        {
            get { return alpha4; }
            set { alpha4 = value; }
        }
        /// <summary>
        /// Returns the slider speed of E from the velocity diagram, not the sliding speed of C
        /// along the lever.
        /// </summary>
        public double VSlider
        {
            get { return Vslider2; }
            set { Vslider2 = value; }
        }
        public double ASlider
        {
            get { return Aslider; }
            set { Aslider = value; }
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
        /// Defaults give a crank 25 long on a pivot 40 above A, a lever 100 long, DE 50 long and a
        /// slider height of 50, with th2 at 30 degrees.
        /// </summary>
        public QuickReturn(ZedGraphControl _zgPosition, ZedGraphControl _zgVelocity, ZedGraphControl _zgAccel)
        {
            length1 = 40;
            length2 = 25;
            length3 = 100;
            length4 = 50;
            length5 = 50;

            th2 = pi / 6;

            omega2 = -10.5;
            alpha = -2.0;

            zgAccel = _zgAccel;
            zgVelocity = _zgVelocity;
            zgPosition = _zgPosition;

            try
            {
                UpdateMechanism();
            }
            catch
            {
                // Any exception from the first solve is replaced by this message, and the original
                // exception is not kept.
                throw new ApplicationException("Something went wrong! Its better to close and open again");
            }

        }

        public void UpdateMechanism()
        {

            // Solves the lever angle from C = B + length2·(cos th2, sin th2) with B at (0,
            // length1); for the defaults C ≈ (21.65, 52.5), so th3 = atan(2.425) ≈ 1.18 rad.
            th3 = Math.Atan((length1 + length2 * Math.Sin(th2)) / (length2 * Math.Cos(th2)));

            // Math.Atan returns values in (-pi/2, pi/2), so a negative result is moved into (0,
            // pi), keeping the lever above the x-axis.
            if (th3 < 0)
                th3 = pi + th3;
            // For the defaults, length6 = sqrt(52.5² + 21.65²) = sqrt(3225) ≈ 56.79.
            length6 = Math.Sqrt((length1 + length2 * Math.Sin(th2)) * (length1 + length2 * Math.Sin(th2)) + length2 * length2 * Math.Cos(th2) * Math.Cos(th2));

            // Law of cosines on triangle ABC, where the angle at B is pi/2 + th2; this gives the
            // same distance as length6.
            double mini = Math.Sqrt(length1 * length1 + length2 * length2 - 2 * length1 * length2 * Math.Cos(pi * 0.5 + th2));

                // Requires the asin argument to lie in [-1, 1] so that DE can reach the slider
                // height, and requires the lever to be no shorter than AC so that C stays on it;
                // otherwise no diagrams are rebuilt.
                if ((length5 - length3 * Math.Sin(th3)) / length4 <= 1 && (length5 - length3 * Math.Sin(th3)) / length4 >= -1 && length3 >= mini)
                {
                    // Defaults: (50 - 100·0.9245) / 50 ≈ -0.849, so Math.Asin gives ≈ -1.015,
                    // which the next step shifts by 2pi to ≈ 5.268.
                    th4 = Math.Asin((length5 - length3 * Math.Sin(th3)) / length4);

                    if (th4 < 0)
                        th4 = (2 * pi) + th4;

                    // Defaults: 38.1 + 50·cos(5.268) ≈ 38.1 + 26.4 ≈ 64.5, which is the x
                    // coordinate of both E and F.
                    length7 = length3 * Math.Cos(th3) + length4 * Math.Cos(th4);

                    vectorA = new Vector(0, 0);
                    vectorB = new Vector(0, length1);
                    // C is placed on the lever direction at distance length6, which gives the same
                    // point as B plus the crank vector.
                    vectorC = new Vector(length6 * Math.Cos(th3), length6 * Math.Sin(th3));
                    vectorD = new Vector(length3 * Math.Cos(th3), length3 * Math.Sin(th3));
                    vectorF = new Vector(length7, 0);
                    vectorE = new Vector(length7, length5);

                    List<LineSegment> linelist = new List<LineSegment>();

                    linelist.Add(new LineSegment(vectorC, vectorB));
                    linelist.Add(new LineSegment(vectorD, vectorA));
                    linelist.Add(new LineSegment(vectorE, vectorD));
                    linelist.Add(new LineSegment(vectorA, vectorA));
                    linelist.Add(new LineSegment(vectorB, vectorA));

                    List<Vector> VecTxt = new List<Vector>();

                    VecTxt.Add(vectorA);
                    VecTxt.Add(vectorB);
                    VecTxt.Add(vectorC);
                    VecTxt.Add(vectorD);
                    VecTxt.Add(vectorE);

                    // C and the coincident lever point C' share a label, and so do E and F.
                    string[] name = new string[] { "A", "B", "C,C'", "D", "E,F" };

                    for (i = 0; i < VecTxt.Count; i++)
                    {
                        // TextObj.Default is ZedGraph's shared default, so this font size also
                        // applies to every TextObj created afterwards.
                        TextObj.Default.FontSize = 15;
                        txtPosition[i] = new TextObj(name[i], VecTxt[i].X, VecTxt[i].Y);
                    }
                    bool IsPosition = true;
                    Position = new Graph(linelist, zgPosition, txtPosition, IsPosition);

                    // Runs velocity first because the acceleration pass needs the lever speed, the
                    // sliding speed and the DE speed it stores.
                    CalculateVelocityVectors();
                    CalculateAccelerationVectors();
                }
                else
                    isMechanism = false;

        }

        public void CalculateVelocityVectors()
        {

            // The fixed points A, B and F have zero velocity, so they all sit at the pole (0, 0)
            // of the velocity diagram.
            vectorA = new Vector(0, 0);
            vectorB = new Vector(0, 0);
            vectorF = new Vector(0, 0);

            // Crank velocity omega2·length2, perpendicular to BC; defaults give -262.5·(0.5,
            // -0.866) ≈ (-131.25, 227.3).
            vectorC = new Vector(omega2 * length2 * Math.Cos((1.5 * pi) + th2), omega2 * length2 * Math.Sin((1.5 * pi) + th2));

            // N1 runs along the lever (the sliding direction); N2 is perpendicular to it (the
            // direction of the lever point's velocity).
            vectorN1 = new Vector(Math.Cos(th3), Math.Sin(th3));
            vectorN2 = new Vector(Math.Cos((1.5 * pi) + th3), Math.Sin((1.5 * pi) + th3));

            Line a = new Line(vectorA, vectorN2);
            Line b = new Line(vectorC, vectorN1);

            // c' is the lever point's velocity: it lies on the line through the pole perpendicular
            // to AD and on the line through c along the slot.
            vector_C = Line.Intersection(a, b);

            LineSegment ac_ = new LineSegment(vector_C, vectorA);


            vectorA_C = ((vector_C - vectorA));

            // Velocity grows linearly along a rotating link, so d is a-c' scaled by
            // length3/length6.
            lengthAD = ac_.length * length3 / length6;      

            // Places d along the a-c' direction at distance lengthAD from the pole.
            vectorD = (vectorA_C).Normalize(vectorA_C) * lengthAD;

            vectorN3 = new Vector(Math.Cos((pi * 0.5) + th4), Math.Sin((pi * 0.5) + th4));
            vectorN4 = new Vector(1, 0);

            Line ed = new Line(vectorD, vectorN3);
            Line ef = new Line(vectorF, vectorN4);

            // e lies on the line through d perpendicular to DE and on the horizontal line through
            // f, because slider E moves horizontally.
            vectorE = Line.Intersection(ed, ef);

            LineSegment da_ = new LineSegment(vectorD, vectorA);
            LineSegment ed_ = new LineSegment(vectorE, vectorD);
            LineSegment acc = new LineSegment(vector_C, vectorC);
            Vslider1 = acc.length;
            // Magnitudes only: the lever speed is |ad| / length3 and the DE speed is |ed| /
            // length4.
            omega_3 = da_.length / length3;

            VelC_C = acc.length;
            VelDA = da_.length;
            VelED = ed_.length;
            omega4 = ed_.length / length4;

            omega3 = omega_3;

            //Max. allowable value of the angle th2 of link 2
            double phi = Math.Atan(Math.Sqrt(length1 * length1 - length2 * length2) / length2);
            // With the defaults, phi = atan(sqrt(975)/25) ≈ 0.896, so th2_max ≈ 1.35 and the first
            // window is pi/2 < th2 ≤ pi + 0.675.
            double th2_max = (pi - 2 * phi);

            //Sign for omega3
            if (pi * 0.5 < th2 && th2 <= pi + (th2_max * 0.5))
                omega3 = -omega_3;
            // The second window applies to 4.71 < th2 < 5.61 with the defaults; these windows do
            // not overlap, so this also gives -omega_3. Values of th2 outside [0, 2pi) match
            // neither window, which leaves omega3 positive.
            if (1.5 * pi < th2 && th2 < (2 * pi) - (th2_max * 0.5))
                omega3 = -omega3;

            LineSegment AC = new LineSegment(vectorC, vectorA);           //Line segment AC

            LineSegment EF = new LineSegment(vectorE, vectorF);           //Line segment EF

            // The e-f length is the slider speed of E.
            Vslider2 = EF.length;

            // Velocity-diagram polygon: crank velocity a-c, lever point a-d, link d-e, slip c'-c
            // and slider f-e.
            lineSeg = new List<LineSegment>();

            lineSeg.Add(new LineSegment(vectorC, vectorA));
            lineSeg.Add(new LineSegment(vectorD, vectorA));
            lineSeg.Add(new LineSegment(vectorE, vectorD));
            lineSeg.Add(new LineSegment(vector_C, vectorC));
            lineSeg.Add(new LineSegment(vectorE, vectorF));

            List<Vector> vectortext = new List<Vector>();

            vectortext.Add(vectorA);
            vectortext.Add(vectorC);
            vectortext.Add(vector_C);
            vectortext.Add(vectorD);
            vectortext.Add(vectorE);

            string[] drwName = new string[] { "a,b,f", "c", "c'", "d", "e" };

            for (i = 0; i < vectortext.Count; i++)
            {
                TextObj.Default.FontSize = 20;
                txtVel[i] = new TextObj(drwName[i], vectortext[i].X, vectortext[i].Y);
            }

            bool IsPosition = false;

            Velocity = new Graph(lineSeg, zgVelocity, txtVel, IsPosition);

            /*Below area shows all the vectors of link segments with perpendicular one as arrows*/
            arrow1 = new List<Arrow>();
            // Each arrow takes its start and end points, the drawn length, and an angle tied to
            // the link direction: th2 for the crank, th3 for the lever, th4 for DE, a right angle
            // to th3 for the slip, and pi/2 for the slider.
            arrow1.Add(new Arrow(vectorA, vectorC, AC.length, th2));
            arrow1.Add(new Arrow(vectorA, vectorD, da_.length, th3));
            arrow1.Add(new Arrow(vectorD, vectorE, ed_.length, th4));
            arrow1.Add(new Arrow(vectorC, vector_C, acc.length, (1.5 * pi) + th3));
            arrow1.Add(new Arrow(vectorF, vectorE, EF.length, pi * 0.5));

            bool IsVelArrow = true;

            this.Arrow = new Graph(arrow1, zgVelocity, IsVelArrow);
        }

        public void CalculateAccelerationVectors()
        {
            // Fixed points again sit at the pole (0, 0), this time of the acceleration diagram.
            vectorA = new Vector(0, 0);
            vectorB = new Vector(0, 0);
            vectorF = new Vector(0, 0);

            // Centripetal acceleration of C about B, omega2²·length2 pointing from C toward B; the
            // defaults give 110.25·25 = 2756.25.
            vector_B = new Vector(omega2 * omega2 * length2 * Math.Cos(pi + th2), omega2 * omega2 * length2 * Math.Sin(pi + th2));
            // Tangential acceleration alpha·length2, perpendicular to BC; the defaults give a
            // magnitude of 50.
            vector_BC = new Vector(alpha * length2 * Math.Cos((1.5 * pi) + th2), alpha * length2 * Math.Sin((1.5 * pi) + th2));

            vectorC = vector_BC + vector_B;
            // vectorB is (0, 0) here, so this equals vectorC.
            vectorBC = vectorB + vectorC;
            // Adds the Coriolis term 2·omega3·Vslider1, perpendicular to the lever, which is why
            // omega3 must carry its sign.
            vectorC1 = new Vector(vectorC.X + 2 * omega3 * Vslider1 * Math.Cos(1.5 * pi + th3), vectorC.Y+2 * omega3 * Vslider1 * Math.Sin(1.5 * pi + th3));

            vectorN1 = new Vector(Math.Cos(th3), Math.Sin(th3));
            // Centripetal acceleration of the lever point C' toward A, omega3²·length6.
            vector_C1 = new Vector(omega3 * omega3 * length6 * Math.Cos(pi + th3), omega3 * omega3 * length6 * Math.Sin(pi + th3));
            vectorN2 = new Vector(Math.Cos((1.5 * pi) + th3), Math.Sin((1.5 * pi) + th3));

            Line a = new Line(vectorC1, vectorN1);
            Line b = new Line(vector_C1, vectorN2);
            // c' is where the sliding component (through c1, along the lever) meets the tangential
            // component of C' (through c1', perpendicular to the lever).
            vector_C = Line.Intersection(b, a);

            LineSegment ac_ = new LineSegment(vector_C, vectorA);
            // Acceleration also scales linearly along the lever, so d uses the same
            // length3/length6 ratio as the velocity pass.
            _lengthAD = ac_.length * length3 / length6;

            vectorA_C = (vector_C - vectorA);

            vectorD = (vectorA_C.Normalize(vectorA_C) * _lengthAD);

            // Adds the centripetal term of E relative to D, omega4²·length4, pointing from E
            // toward D.
            vector_D = new Vector(vectorD.X+omega4 * omega4 * length4 * Math.Cos(pi + th4), vectorD.Y + omega4 * omega4 * length4 * Math.Sin(pi + th4));

            vectorN3 = new Vector(Math.Cos((pi * 0.5) + th4), Math.Sin((pi * 0.5) + th4));
            vectorN4 = new Vector(1, 0);

            Line ed = new Line(vector_D, vectorN3);
            // vectorE still holds the velocity-diagram point e from CalculateVelocityVectors, so
            // this horizontal line depends on that pass having run first.
            Line ef = new Line(vectorE, vectorN4);

            vectorE = Line.Intersection(ed, ef);

            LineSegment da_ = new LineSegment(vectorD, vectorA);
            LineSegment ed_ = new LineSegment(vectorE, vectorD);
            LineSegment acc = new LineSegment(vector_C, vectorC);
            LineSegment edd = new LineSegment(vectorE, vector_D);
            LineSegment acc1 = new LineSegment(vector_C, vector_C1);
            LineSegment effflief = new LineSegment(vectorE, vectorF);
            LineSegment eeee = new LineSegment(vectorE, vectorE);
            LineSegment ffff = new LineSegment(vectorF, vectorF);

            AccelC_C = acc.length;
            AccelDA = da_.length;
            AccelED = ed_.length;

            // Angular accelerations are the tangential components divided by their radii: |c1'c'|
            // / length6 for the lever and |d'e| / length4 for DE.
            alpha3 = acc1.length / length6;
            alpha4 = edd.length / length4;
            Aslider = effflief.length;

            // lineSeg1 holds the resultant accelerations; lineSeg2 also includes every component
            // segment but is not passed to the graph here.
            lineSeg1 = new List<LineSegment>();

            lineSeg1.Add(new LineSegment(vectorC, vectorB));
            lineSeg1.Add(new LineSegment(vectorD, vectorA));
            lineSeg1.Add(new LineSegment(vectorE, vectorD));
            lineSeg1.Add(new LineSegment(vector_C, vectorC));
            lineSeg1.Add(new LineSegment(vectorE, vectorF));

            lineSeg2 = new List<LineSegment>();

            lineSeg2.Add(new LineSegment(vector_B, vectorB));
            lineSeg2.Add(new LineSegment(vectorC, vector_B));
            lineSeg2.Add(new LineSegment(vectorC, vectorB));

            lineSeg2.Add(new LineSegment(vector_C1, vectorA));
            lineSeg2.Add(new LineSegment(vector_C, vector_C1));
            lineSeg2.Add(new LineSegment(vectorD, vectorA));

            lineSeg2.Add(new LineSegment(vector_D, vectorD));
            lineSeg2.Add(new LineSegment(vectorE, vector_D));
            lineSeg2.Add(new LineSegment(vectorE, vectorD));

            lineSeg2.Add(new LineSegment(vectorC1, vectorC));
            lineSeg2.Add(new LineSegment(vector_C, vectorC1));
            lineSeg2.Add(new LineSegment(vector_C, vectorC));
            lineSeg2.Add(new LineSegment(vectorE, vectorE));
            lineSeg2.Add(new LineSegment(vectorF, vectorF));
            lineSeg2.Add(new LineSegment(vectorE, vectorF));

            /*Below is the Graph for the acceleration diagram */

            List<LineSegment> accelSegments = new List<LineSegment>();

            // Component pairs drawn for each resultant: crank centripetal and tangential, lever
            // centripetal and tangential, DE centripetal and tangential, Coriolis and sliding,
            // then the slider.
            accelSegments.Add(new LineSegment(vector_B, vectorB));
            accelSegments.Add(new LineSegment(vectorC, vector_B));

            accelSegments.Add(new LineSegment(vector_C1, vectorA));
            accelSegments.Add(new LineSegment(vector_C, vector_C1));

            accelSegments.Add(new LineSegment(vector_D, vectorD));
            accelSegments.Add(new LineSegment(vectorE, vector_D));

            accelSegments.Add(new LineSegment(vectorC1, vectorC));
            accelSegments.Add(new LineSegment(vector_C, vectorC1));

            accelSegments.Add(new LineSegment(vectorE, vectorF));

            List<Vector> vectortext1 = new List<Vector>();

            vectortext1.Add(vectorA);
            vectortext1.Add(vector_B);
            vectortext1.Add(vectorC);
            vectortext1.Add(vector_C1);
            vectortext1.Add(vector_C);
            vectortext1.Add(vectorD);
            vectortext1.Add(vector_D);
            vectortext1.Add(vectorE);
            vectortext1.Add(vectorC1);

            // No font size is set here, so these labels inherit the default left by the velocity
            // pass (20).
            string[] _drwName = new string[] { "a,b,f", "b'", "c", "c1'", "c'", "d", "d'", "e", "c1" };

            for (i = 0; i < vectortext1.Count; i++)
            {
                txtAccel[i] = new TextObj(_drwName[i], vectortext1[i].X, vectortext1[i].Y);
            }

            Acceleration = new Graph(lineSeg1, accelSegments, zgAccel, txtAccel);

            LineSegment ac = new LineSegment(vectorC, vectorB);
            LineSegment SliderE = new LineSegment(vectorE, vectorF);
            LineSegment bbb = new LineSegment(vector_B, vectorB);
            LineSegment cb = new LineSegment(vectorC, vector_B);
            LineSegment cc1 = new LineSegment(vectorC1, vectorC);
            LineSegment c1c = new LineSegment(vector_C, vectorC1);
            LineSegment c1a = new LineSegment(vector_C1, vectorA);
            LineSegment dda = new LineSegment(vector_D, vectorD);

            List<Arrow> accelArrows = new List<Arrow>();

            accelArrows.Add(new Arrow(vectorB, vector_B, bbb.length, (1.5 * pi) + th2));
            accelArrows.Add(new Arrow(vector_B, vectorC, cb.length, th2));
            // The angle of the resultant adds atan(tangential/centripetal) to the centripetal
            // direction; with the defaults, atan(50/2756.25) ≈ 0.018 rad.
            accelArrows.Add(new Arrow(vectorB, vectorC, ac.length, (pi + th2 + (pi * 0.5) + Math.Atan(cb.length / bbb.length))));
            accelArrows.Add(new Arrow(vectorA, vector_C1, c1a.length, (1.5 * pi) + th3));
            accelArrows.Add(new Arrow(vector_C1, vector_C, acc1.length, th3));
            // This uses the same construction for the lever as the crank arrow above, based on the
            // ratio of the lever's tangential term to its centripetal term.
            accelArrows.Add(new Arrow(vectorA, vectorD, da_.length, (pi + th3 + (1.5 * pi) - Math.Atan(acc1.length / c1a.length))));
            accelArrows.Add(new Arrow(vectorD, vector_D, dda.length, (0.5 * pi) + th4));
            accelArrows.Add(new Arrow(vector_D, vectorE, edd.length, th4));
            accelArrows.Add(new Arrow(vectorD, vectorE, ed_.length, th4 - Math.Atan(dda.length / edd.length)));
            accelArrows.Add(new Arrow(vectorC, vectorC1, cc1.length, th3));
            accelArrows.Add(new Arrow(vectorC1, vector_C, c1c.length, (1.5 * pi) + th3));
            // The angle of the c-c' resultant is offset from th3 by the ratio of its sliding
            // component to its Coriolis component.
            accelArrows.Add(new Arrow(vectorC, vector_C, acc.length, (th3 + Math.Atan(c1c.length / cc1.length))));
            accelArrows.Add(new Arrow(vectorE, vectorE, SliderE.length, pi * 0.5));
            accelArrows.Add(new Arrow(vectorF, vectorF, SliderE.length, pi * 0.5));
            accelArrows.Add(new Arrow(vectorF, vectorE, SliderE.length, pi * 0.5));

            bool IsVelArrow = false;

            this.Arrow = new Graph(accelArrows, zgAccel, IsVelArrow);
            // Keeps the acceleration arrows reachable through Arrow2; Arrow1 still holds the
            // velocity arrows.
            arrow2 = accelArrows;
        }
    }
}
