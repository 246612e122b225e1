/*
 * Solves an offset slider-crank for the slider position and the coupler angle. It then builds the
 * position diagram, the velocity polygon and the acceleration polygon as ZedGraph graphs on three
 * supplied controls. UpdateMechanism drives everything: it solves the loop and, only when a real
 * and reachable solution exists, runs the position, velocity and acceleration steps in that order.
 * The three steps share the class's Vector fields and overwrite them in turn, so after an update
 * fields such as vectorB and vectorC hold acceleration-polygon points rather than positions. The
 * acceleration step reads the omega3 that the velocity step writes, so that order must be kept.
 */
namespace VectorDiagramsV2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZedGraph;
    
    public class SliderCrank
    {
        /// <summary>
        ///This class gets the values of the 
        ///geometry, velocities and accelerations 
        ///from the GUI and calculates different 
        ///values and cordinates and draws all the graphs 
        /// </summary>
       
       private double length1, length2, length4, C1, C2, Eccentricity;//length, offset, rocker of the Mech
       /// <summary>
       /// Angles are in radians; th3 is the angle of the link from B to C, which UpdateMechanism
       /// wraps into 0 to 2π. omega3, alpha3, Vslider and Aslider are written as segment lengths,
       /// so they are magnitudes without sign.
       /// </summary>
       private double th2, th3, omega2, omega3, alpha, alpha3, Vslider, Aslider;//angular velocity, location, acceleration angle
       /// <summary>
       /// Lengths of the relative velocity and of the total relative acceleration of C with respect
       /// to B, written by the velocity and acceleration steps.
       /// </summary>
       public double AccelCB, VelCB;// Inertial parameters

       // Vectors for position
       public Vector vectorA , vector_A , vectorA_A  , vectorB , vector_B , vectorB_B , vector_AB , vectorC , vector_C , vectorE , vectorF , vectorD , vectorD_C ;
       // vectors for velocity and acceleration
       public Vector vectorAB , vectorDC , vectorBC , vectorN1 , vectorN2;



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
       public double Offset
       {
           get { return Eccentricity; }
           set { Eccentricity = value; }
       }
       public double Length4
       {
           get { return length4; }
           set { length4 = value; }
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
       public double Th3
       {
           get { return th3; }
           set { th3 = value; }
       }
       public double Omega3
       {
           get { return omega3; }
           set { omega3 = value; }
       }
       public double Alpha3
       {
           get { return alpha3; }
           set { alpha3 = value; }
       }
       public double Alpha
       {
           get { return alpha; }
           set { alpha = value; }
       }
       public double VSlider
       {
           get { return Vslider; }
           set { Vslider = value; }
       }
       public double ASlider
       {
           get { return Aslider; }
           set { Aslider = value; }
       }
       /// <summary>
       /// Expose the diagram lists built by the velocity and acceleration steps; each is null until
       /// a step that fills it has run.
       /// </summary>
       public List <LineSegment> LineSeg { get { return lineSeg; } set { lineSeg = value; } }
       public List <Arrow> Arrow1 { get { return arrow1; } set { arrow1 = value; } }
       public List <LineSegment> LineSeg1 { get { return lineSeg1; } set { lineSeg1 = value; } }
       public List <LineSegment> LineSeg2 { get { return lineSeg2; } set { lineSeg2 = value; } }
       public List <Arrow> Arrow2 { get { return arrow2; } set { arrow2 = value; } }
       public bool IsMechanism { get { return isMechanism; } set { isMechanism = value; } }

        //________________________________________________________________//
       // Objects to be drawn

     public   Graph Position, Velocity, Arrow, Acceleration;
     /// <summary>
     /// lineSeg holds the velocity polygon's ab, bc and dc; lineSeg1 holds the acceleration
     /// resultants; lineSeg2 and lineSeg3 hold acceleration component sets.
     /// </summary>
     public  List <LineSegment> lineSeg;
     public List <LineSegment> lineSeg1;
     public List <LineSegment> lineSeg2;
     public List <LineSegment> lineSeg3;
     public List <Arrow> arrow1;
     public List <Arrow> arrow2;
     public Label Pos, Vel, Accel;
     /// <summary>
     /// Each diagram step reuses this shared public field as its loop counter.
     /// </summary>
     public int i=0;

     private ZedGraphControl zgPosition;
     private ZedGraphControl zgVelocity;
     private ZedGraphControl zgAccel;

    /// <summary>
    /// Starts true and is set false when the slider position has no real solution; UpdateMechanism
    /// never sets it back to true.
    /// </summary>
    private bool isMechanism = true;

        //________________________________________________________________//
   // Local variables

        public double pi = Math.PI;

        /// <summary>
        /// Five label slots: the position and velocity diagrams fill four, the acceleration diagram
        /// fills all five.
        /// </summary>
        TextObj[] txtPosition = new TextObj[5];
        public TextObj[] txtVel = new TextObj[5];
        public TextObj[] txtAccel = new TextObj[5];

       

        //________________________________________________________________//
   
       public SliderCrank(ZedGraphControl _zgPosition, ZedGraphControl _zgVelocity, ZedGraphControl _zgAccel)
       {
           // length4 is not set here because UpdateMechanism solves it from these values.
           this.length1 = 20;
           this.length2 = 50;
           this.th2 = Math.PI / 4;
           this.omega2 = -10.5;
           this.alpha = -2;
           this.Eccentricity = 10;
           zgPosition = _zgPosition;
           zgAccel = _zgAccel;
           zgVelocity = _zgVelocity;
          
           // Any failure while building the first diagrams is replaced by a generic
           // ApplicationException, so the original exception and its message are not passed on.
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
           // With the slider at (x, Eccentricity) and the crank pin at (length1 cos th2, length1
           // sin th2), requiring the distance between them to be length2 gives x² + C1·x + C2 = 0;
           // C1 and C2 are its coefficients.
           C1 = -2 * length1 * Math.Cos(th2);
           C2 = (length1) * (length1) - (length2) * (length2) + Eccentricity * Eccentricity - 2 * length1 * Eccentricity *Math.Sin(th2);
           // A negative discriminant means the coupler cannot reach the slider path at this crank
           // angle; the flag is cleared and nothing is rebuilt, so earlier graphs and fields stay
           // as they were.
           if (C1 * C1 - 4 * C2 >= 0)
           {
               // Takes the larger root, with the slider beyond B. For the defaults (20, 50, 45°,
               // offset 10): C1 ≈ -28.28, C2 ≈ -2282.84, square root of the discriminant ≈ 99.66,
               // root ≈ 63.97.
               length4 = ((-C1)+(Math.Sqrt(C1 * C1 - 4 * C2)))*0.5;
               // Math.Asin returns -π/2 to π/2, so cos th3 ≥ 0 and C lies at or right of B,
               // matching the larger root. The defaults give asin(-4.14 / 50) ≈ -0.083, wrapped to
               // ≈ 6.200.
               th3 = Math.Asin((Eccentricity  - length1 * Math.Sin(th2)) / (length2));
               if (th3 < 0) th3 += 2 * pi;
               // The slider point must be within length1 + length2 of A; for the defaults, 4900 ≥
               // 100 + 63.97² ≈ 4192. If this fails, nothing is recomputed and isMechanism is left
               // unchanged.
               if ((length1 + length2) * (length1 + length2) >= Eccentricity* Eccentricity + length4 * length4)
               {
               

                  CalculatePositionVectors();
                  CalculateVelocityVectors(th3);
                  CalculateAccelerationVectors();
               }
              
           }
            else isMechanism = false;
            
       }

       public void CalculatePositionVectors()
       {
           vectorA = new Vector(0, 0);
           // D sits on the x axis at the slider's x, giving the ground segment A–D; C itself sits
           // at height Eccentricity.
           vectorD = new Vector(length4, 0);

           vectorB = new Vector(length1 * Math.Cos(th2), length1 * Math.Sin(th2));

           vectorBC = new Vector(length2 * Math.Cos(th3), length2 * Math.Sin(th3));
           // Because of how th3 and length4 were solved, C's x equals length4 and its y equals the
           // offset.
           vectorC = vectorB + vectorBC;

         
           List<Vector> s = new List<Vector>();
           s.Add(vectorA);
           s.Add(vectorB);
           s.Add(vectorC);
           s.Add(vectorD);
           string[] name = new string[] { "A", "B", "C" , "D"};
           
           for (i = 0; i < s.Count; i++)
           {
               // The shared static default font size is set before each label, so these labels are
               // created at size 15 while the velocity labels use 20.
               TextObj.Default.FontSize = 15;
               txtPosition[i] = new TextObj(name[i], s[i].X, s[i].Y);
           }

           List<LineSegment> ls1 = new List<LineSegment>();
           ls1.Add(new LineSegment(vectorB, vectorA));
           ls1.Add(new LineSegment(vectorC, vectorB));
           ls1.Add(new LineSegment(vectorC, vectorC));
           ls1.Add(new LineSegment(vectorD, vectorA));
           bool IsPosition = true;
           Position = new Graph(ls1,zgPosition , txtPosition , IsPosition);
           

         
       }

       /// <summary>
       /// Builds the velocity polygon with a and d at the origin: b is the crank-pin velocity, and
       /// c is found from two direction lines.
       /// </summary>
       public void CalculateVelocityVectors(double _ang3)
       {
           vectorA = new Vector(0, 0);
           // length1·omega2 along th2 + 270°. For the defaults, 20 × -10.5 = -210 along 315° gives
           // b ≈ (-148.5, 148.5).
           vectorB = new Vector(length1 * omega2 * Math.Cos(1.5 * pi + th2), length1 * omega2 * Math.Sin(1.5 * pi + th2));
           vectorAB = vectorB - vectorA;
           vectorD = new Vector(0, 0);
           // C's velocity must lie both on the horizontal through d (the slider's motion, N1) and
           // on the line through b at right angles to the coupler (N2, at _ang3 + 90°).
           // Line.Intersection of these two lines gives c.
           vectorN1 = new Vector (1 , 0);
           vectorN2 = new Vector (Math.Cos(_ang3 + 0.5 * pi) , Math.Sin(_ang3 + 0.5 * pi)) ;
           
           Line l1 = new Line (vectorB , vectorN2 );
           Line l2 = new Line (vectorD , vectorN1);
          
           vectorC = Line.Intersection(l1, l2);
           vectorBC = vectorC - vectorB;
           vectorDC = vectorC - vectorD;
     

      // Declaration

           LineSegment AB = new LineSegment(vectorB, vectorA);
           LineSegment BC = new LineSegment(vectorC, vectorB);
           LineSegment DC = new LineSegment(vectorC, vectorD);

         // Calculations for the position,velocity and acceleration of slider
           omega3 = BC.length / length2;
           // Only magnitudes are kept: omega3 is |bc| / length2 and Vslider is |dc|, so the sense
           // of rotation or travel is not recorded.
           Vslider = DC.length;
           VelCB = BC.length;

        // LineSegments for Engine and slider
           lineSeg = new List<LineSegment>();
           lineSeg.Add(AB);
           lineSeg.Add(BC);
           lineSeg.Add(DC);

           // When the coupler angle is exactly 0, no labels, graph or arrows are rebuilt and
           // Velocity and Arrow keep what they held before, while the values above are still
           // updated.
           if (_ang3 != 0)
           {
               List<Vector> s = new List<Vector>();
               s.Add(vectorA);
               s.Add(vectorB);
               s.Add(vectorC);
               s.Add(vectorD);
               // a and d both sit at the origin, hence the combined label; the separate "d" label
               // is placed there too.
               string[] name = new string[] { "a,d", "b", "c" , "d" };

               for (i = 0; i < s.Count; i++)
               {
                   TextObj.Default.FontSize = 20;
                   txtVel[i] = new TextObj(name[i], s[i].X, s[i].Y);
               }
               bool IsPosition = false;
               Velocity = new Graph(lineSeg, zgVelocity, txtVel, IsPosition);
            
               arrow1 = new List<Arrow>();
               // The last argument gives each arrow its angle: th2 for ab, the coupler angle for
               // bc and 90° for the slider velocity dc.
               arrow1.Add(new Arrow(vectorA, vectorAB, vectorB, AB.length, th2));
               arrow1.Add(new Arrow(vectorB, vectorBC, vectorC, BC.length, _ang3));
               arrow1.Add(new Arrow(vectorD, vectorDC, vectorC, DC.length, pi * 0.5));
               bool IsVelArrow = true;
               this.Arrow = new Graph(arrow1, zgVelocity, IsVelArrow);
           }
           
       }

       /// <summary>
       /// Builds the acceleration polygon from the origin a,d. b is the crank's centripetal plus
       /// tangential parts, b' adds the coupler's centripetal part, and c is where the slider
       /// direction meets the tangential direction through b'.
       /// </summary>
       public void CalculateAccelerationVectors()
       {//To calculate the accelerations of all points ,Position vectors are needed.
           vectorA = new Vector(0, 0);

           vectorD = new Vector(0, 0);
           // Centripetal part of B: omega2²·length1, pointing from B back toward A (th2 + 180°).
           // For the defaults, 110.25 × 20 = 2205.
           vector_A = new Vector(omega2 * omega2 * length1*Math.Cos(pi + th2), omega2 * omega2 * length1 * Math.Sin(pi + th2));
           vectorA_A = vector_A - vectorA;
           // Tangential part: alpha·length1 along th2 + 270°. For the defaults it is -40, so it
           // points along th2 + 90°.
           vector_AB = new Vector(alpha * length1 * Math.Cos(1.5 * pi + th2), alpha * length1 * Math.Sin(1.5 * pi + th2));
           vectorB = vector_A + vector_AB;
           // vectorA is the origin, so vectorAB equals vectorB here.
           vectorAB = vectorA_A + vector_AB;
           vectorN1 = new Vector(1, 0);
           vectorN2 = new Vector(Math.Cos(th3 + 0.5 * pi), Math.Sin(th3 + 0.5 * pi));
           // Centripetal part of C about B: omega3²·length2 toward B, using the omega3 set by the
           // velocity step; b' is b plus this part.
           vectorB_B = new Vector(omega3 * omega3 * length2 * Math.Cos(pi + th3), omega3 * omega3 * length2 * Math.Sin(pi + th3));
           vector_B = vectorB + vectorB_B;
          
           // c lies on the horizontal through the origin (the slider's acceleration) and on the
           // line through b' at right angles to BC (the coupler's tangential part).
           Line l1 = new Line(vectorD, vectorN1);
           Line l2 = new Line(vector_B , vectorN2);
           vectorC = Line.Intersection(l1, l2);
           vectorBC = vectorC - vectorB;
           vectorDC = vectorC - vectorD;
          // Declaration

           LineSegment A_A = new LineSegment(vector_A, vectorA);
           LineSegment AA = new LineSegment(vectorB, vector_A);
           LineSegment AB = new LineSegment(vectorB, vectorA);
           LineSegment CD = new LineSegment(vectorC, vectorD);
           LineSegment B_B = new LineSegment(vector_B, vectorB);
           LineSegment B_C = new LineSegment(vectorC, vector_B);
           LineSegment BC = new LineSegment(vectorC, vectorB);
           LineSegment Acc_C=new LineSegment (vectorC,vectorC) ;
           LineSegment L_C=new LineSegment (vectorB,vectorB) ;
           // Calculations for the position,velocity and acceleration of slider

           Alpha3 = B_C.length / length2;
           Aslider =CD.length ;
           //Slider acceleration

           AccelCB = BC.length;
           // LineSegments for Engine and slider

           lineSeg1 = new List<LineSegment>();
           lineSeg1.Add(AB);
           lineSeg1.Add(BC);
           lineSeg1.Add(CD);
       

           lineSeg2 = new List<LineSegment>();
           lineSeg2.Add(A_A);
           lineSeg2.Add(AA);
           lineSeg2.Add(AB);
           lineSeg2.Add(B_B);
           lineSeg2.Add(B_C);
           lineSeg2.Add(BC);
           lineSeg2.Add(Acc_C);
           lineSeg2.Add(L_C);
           lineSeg2.Add(CD);
       

           // lineSeg3 holds the component vectors and lineSeg1 the resultants; the acceleration
           // graph is built from these two.
           lineSeg3 = new List<LineSegment>();
          
           lineSeg3.Add(A_A);
           lineSeg3.Add(AA);
           lineSeg3.Add(B_B);
           lineSeg3.Add(B_C);
           lineSeg3.Add(CD);

           //Setting up of Points

           
           List<Vector> points= new List<Vector>();
           points.Add(vectorA);
           points.Add(vector_A);
           points.Add(vectorB);
           points.Add(vector_B);
           points.Add(vectorC);
           string[] pointName = new string[] { "a,d", "d'", "b", "b'","c" }; 
           for (i = 0; i < points.Count; i++)
           {
               txtAccel[i] = new TextObj(pointName[i], points[i].X, points[i].Y);
           }
           Acceleration = new Graph(lineSeg1,lineSeg3, zgAccel, txtAccel);
           double thAB = 0;
           // The direction of the total ab is the crank's tangential direction turned by
           // atan(|tangential| / |centripetal|), one way or the other depending on the sign of
           // alpha. For the defaults, atan(40 / 2205) ≈ 0.018 is subtracted. With omega2 = 0 the
           // ratio is infinite and the turn is 90°.
           if (alpha >= 0) thAB = 1.5 * pi + th2 + Math.Atan(AA.length / A_A.length);
           else thAB = 1.5 * pi + th2 - Math.Atan(AA.length / A_A.length);
           arrow2 = new List<Arrow>();
           arrow2.Add(new Arrow(vectorA, vectorA_A, vector_A, A_A.length, 1.5 * pi + th2));
           arrow2.Add(new Arrow(vector_A, vector_AB, vectorB, AA.length, th2));
           arrow2.Add(new Arrow(vectorA, vectorAB, vectorB, AB.length, thAB));
           arrow2.Add(new Arrow(vectorB, vectorB_B, vector_B, B_B.length, th3 + pi*0.5));
           arrow2.Add(new Arrow(vector_B, vectorC - vector_B, vectorC, B_C.length, th3));
           // The head's base lies across the total relative acceleration bc itself.
           arrow2.Add(new Arrow(vectorB, vectorBC, vectorC,BC.length, Math.Atan2(vectorBC.Y, vectorBC.X) - 0.5 * pi));
           arrow2.Add(new Arrow(vectorB, vectorDC,vectorB,L_C.length, pi*0.5));
           arrow2.Add(new Arrow(vectorC, vectorDC,vectorC,Acc_C.length,pi*0.5 ));
           arrow2.Add(new Arrow(vectorD, vectorDC, vectorC, CD.length, pi * 0.5));
           bool IsVelArrow = false;
           this.Arrow = new Graph(arrow2, zgAccel, IsVelArrow);

       }

    
    }
    
}
