/*
 * Computes the position, velocity and acceleration diagrams of a linkage for one crank angle and
 * draws each on its own ZedGraph control. The linkage is a crank A–C, a link from C through pivot
 * B on to D, and a rod D–E to a slider on the horizontal through B. UpdateMechanism solves the
 * geometry, builds the position graph, then calls CalculateVelocityVectors and
 * CalculateAccelerationVectors in that order, because the acceleration step reads omega3, omega4
 * and Vslider1 written by the velocity step. All three stages overwrite the same vector fields, so
 * after an update those fields hold acceleration-diagram points. LineSegment pairs two points with
 * the distance between them, measured once when it is built.
 */
using System;
using System.Collections.Generic;
using ZedGraph;

namespace VectorDiagramsV2
{
  /// <summary>
  /// Setters only store values; nothing is recomputed until UpdateMechanism runs, and IsMechanism
  /// tells whether the last run found a real solution.
  /// </summary>
  public class WhitWorth
  {
    // Variables
    #region Variables

    //Length of Links in mm
    private double length1;
    /// <summary>
    /// length1 places pivot B at (0, length1) above crank pivot A at the origin; length2 is the
    /// crank from A to C.
    /// </summary>
    private double length2;
    /// <summary>
    /// length3 is derived: UpdateMechanism overwrites it with the distance B–C on each run, so a
    /// value set through Length3 does not survive an update.
    /// </summary>
    private double length3;
    /// <summary>
    /// length4 runs from B to D on the far side of B from C; length5 is the rod from D to the
    /// slider E.
    /// </summary>
    private double length4;
    private double length5;

    //Angular Velocity 
    private double omega2;
    /// <summary>
    /// Crank angular acceleration; its sign decides which way the resultant crank-pin arrow in the
    /// acceleration diagram is tilted.
    /// </summary>
    private double alpha;
    /// <summary>
    /// Public loop counter shared by the label loops of all three stages; after an update it holds
    /// the last stage's label count.
    /// </summary>
    public int i=0;
    public double pi = Math.PI;
    /// <summary>
    /// Length of d in the velocity diagram, |bc'| scaled by length4/length3; _lengthBD is the same
    /// ratio applied in the acceleration diagram.
    /// </summary>
    private double lengthBD;
    private double _lengthBD;
    /// <summary>
    /// omega3 and omega4 are segment lengths divided by link lengths, so they are magnitudes and
    /// carry no sign.
    /// </summary>
    private double omega3;
    private double omega4;

    //Change in sliding velocity between joints
    private double Vslider1;
    /// <summary>
    /// Vslider1 is the sliding speed of C along the link through B (|cc'|); Vslider2 is the speed
    /// of slider E (|ea|) and is exposed as VSlider.
    /// </summary>
    private double Vslider2;
       
    //Angular Acceleration
    private double alpha3;
    private double alpha4;
 
    //Change in sliding velocity between joints
    private double Aslider;

    //Angle in Radian
    private double _th3;
    /// <summary>
    /// _th3 above is always π − th3; th3 is the direction from C through B and ends in (0, π].
    /// </summary>
    private double th2;
    private double th3;
    private double th4;

    /// <summary>
    /// Horizontal distance from B to slider E, taken as the larger root of the rod's law-of-cosines
    /// quadratic.
    /// </summary>
    private double length6;

    //Velocity Variables
    public double VelED;
    public double VelC_C;
    public double VelDB;

    //Acceleration Variables
    public double AccelED;
    public double AccelC_C;
    public double AccelDB;

    //Graph Variables
    public Graph Position;
    /// <summary>
    /// Position, Velocity and Acceleration are rebuilt on every successful update; Arrow is built
    /// twice per update and ends holding the acceleration arrows.
    /// </summary>
    public Graph Velocity;
    public Graph Acceleration;
    public Graph Arrow;

    //Vector Variable And Declarations
    public Vector vectorA;
    public Vector vectorB;
    public Vector vectorC;
    public Vector vectorD;
    public Vector vectorE;
    public Vector vectorAC;
    public Vector vectorN1;                 //vector_C unit vector1
    public Vector vectorN2;                 //vector_C unit vector2
    public Vector vectorN3;                 //vectorE unit vector1
    public Vector vectorN4;                 //vectorE unit vector2          
    public Vector vector_C;
    public Vector vectorB_C;
    public Vector vector_C1;
    public Vector vectorC1;
    public Vector vector_D;
    public Vector vector_B;
    public Vector vector_BC;
    public Vector vectorA_C;
    public Vector vectorCC1;
    public Vector vectorF;


    public int flag;
    public int check1;
    /// <summary>
    /// Array sizes match each stage's label count: 6 position, 5 velocity and 9 acceleration
    /// labels.
    /// </summary>
    private TextObj[] txtPosition = new TextObj[6];
    public TextObj[] txtVel = new TextObj[5];
    public TextObj[] txtAccel = new TextObj[9];

    //list for all positions
    public List<LineSegment> lineSeg;

    //List for Velocities label
    public List<LineSegment> lineSeg1;

    //list for Acceleration label
    public List<LineSegment> lineSeg2;

    /// <summary>
    /// arrow1 holds the velocity arrows, arrow2 the acceleration arrows.
    /// </summary>
    public List<Arrow> arrow1;
    public List<Arrow> arrow2;

    public ZedGraph.ZedGraphControl zgPosition;
    public ZedGraph.ZedGraphControl zgVelocity;
    public ZedGraph.ZedGraphControl zgAccel;

    /// <summary>
    /// Cleared when the rod cannot reach the slider line for the current geometry.
    /// </summary>
    bool isMechanism = true;

    #endregion

    // Properties
    #region Properties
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
    public double Omega3
    {
      get { return omega3; }
      set { omega3 = value; }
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
    public System.Collections.Generic.List<LineSegment> LineSeg
    {
      get { return lineSeg; }
      set { lineSeg = value; }
    }
    public System.Collections.Generic.List<Arrow> Arrow1
    {
      get { return arrow1; }
      set { arrow1 = value; }
    }
    public System.Collections.Generic.List<LineSegment> LineSeg1
    {
      get { return lineSeg1; }
      set { lineSeg1 = value; }
    }
    public System.Collections.Generic.List<LineSegment> LineSeg2
    {
      get { return lineSeg2; }
      set { lineSeg2 = value; }
    }
    public System.Collections.Generic.List<Arrow> Arrow2
    {
      get { return arrow2; }
      set { arrow2 = value; }
    }
    public bool IsMechanism
    {
      get { return isMechanism; }
      set { isMechanism = value; }
    }
    #endregion

    public WhitWorth(ZedGraph.ZedGraphControl _zgPosition,ZedGraph.ZedGraphControl _zgVelocity, ZedGraph.ZedGraphControl _zgAccel)
    {
      //Initializing All variables
      length1 = 100.0f;
      length2 = 40.0f;
      length4 = 140.0f;
      length5 = 200.0f;
      th2 = pi / 3.0f;
      omega2 = -10.5f;
      alpha = -2.0f;
      // The controls are stored before the update because every stage draws on them.
      zgAccel = _zgAccel;
      zgVelocity = _zgVelocity;
      zgPosition = _zgPosition;            
      try
      {
        UpdateMechanism();
      }
      catch
      {
        // Any exception from the update is replaced by one with a fixed message and no inner
        // exception, so the original cause is not carried out.
        throw new ApplicationException("Something went wrong! Its better to close and open again");
      }
    }
    /// <summary>
    /// When the rod cannot close, only isMechanism is cleared, and every graph and vector from the
    /// previous run stays in place.
    /// </summary>
    public void UpdateMechanism()
    {
      //Calculating from geometry of link variables
      length3 = Math.Sqrt(length1 * length1 + length2 * length2 - 2 * length1 * length2 * Math.Cos(2.5f * pi - th2));
      // Atan of the slope of C→B lies in (−π/2, π/2); the branches below fold it into the
      // direction C→B and set _th3 to its supplement. Defaults: atan(65.36/20) ≈ 1.273, so th3 ≈
      // 1.868 and _th3 ≈ 1.273.
      th3 = Math.Atan((length1 - length2 * Math.Sin(th2)) / (length2 * Math.Cos(th2)));
      if (th3 < 0)
      {
        th3 = -1 * th3;
        _th3 = pi - th3;
      }
      else
      {
        _th3 = th3;
        th3 = pi - th3;
      }

      //Check if JF resuts in complex solution (th4)
      double a = 4 * length4 * length4 * Math.Cos(_th3) * Math.Cos(_th3) - 4 * (length4 * length4 - length5 * length5);
      //If No complex solutions
      if (a >= 0)
      {
        isMechanism = true;
        a = Math.Sqrt(a);
        // Larger root; the defaults give (81.9 + 297.2)/2 ≈ 189.6.
        length6 = (2 * length4 * Math.Cos(_th3) + a) * 0.5;
        // Rod angle. With this root, E = D − length5·(cos th4, sin th4) lands at (−length6,
        // length1) when the denominator is positive. Defaults: atan(133.9/148.6) ≈ 0.733.
        th4 = Math.Atan(length4 * Math.Sin(_th3) / (length6 - length4 * Math.Cos(_th3)));

        //Position Vectors
        vectorA = new Vector(0, 0);
        vectorB = new Vector(0, length1);
        vectorC = new Vector(length2 * Math.Cos(th2), length2 * Math.Sin(th2));
        // D is on the line C→B, length4 beyond B.
        vectorD = new Vector(vectorC.X + (length3 + length4) * Math.Cos(th3),
                             vectorC.Y + (length3 + length4) * Math.Sin(th3));
        vectorE = new Vector(vectorD.X + (length5) * Math.Cos(pi + th4),
                             vectorD.Y + (length5) * Math.Sin(pi + th4));
        // F takes E's value, so the E–F segment has zero length and the "E,F" and "F" labels share
        // a point.
        vectorF = vectorE;

        //Position vectors for plotting in zedgraph
        List<LineSegment> lineSeg = new List<LineSegment>();
        lineSeg.Add(new LineSegment(vectorC, vectorA));
        lineSeg.Add(new LineSegment(vectorD, vectorC));
        lineSeg.Add(new LineSegment(vectorE, vectorD));
        lineSeg.Add(new LineSegment(vectorE, vectorF));
        lineSeg.Add(new LineSegment(vectorB, vectorA));
        lineSeg.Add(new LineSegment(vectorB, vectorC));
        
        //Label position
        List<Vector> label = new List<Vector>();
        label.Add(vectorA);
        label.Add(vectorB);
        label.Add(vectorC);
        label.Add(vectorD);
        label.Add(vectorE);
        label.Add(vectorF);

        // Display the text given and display accordingly
        string[] labelOfVector = { "A", "B", "C,C'", "D", "E,F", "F" };
        for (i = 0; i < label.Count; i++)
        {
          // TextObj.Default is static, so this size also applies to every TextObj created later
          // until it is reset; the velocity stage sets it to 20.
          ZedGraph.TextObj.Default.FontSize = 15;
          txtPosition[i] = new ZedGraph.TextObj(labelOfVector[i], label[i].X, label[i].Y);
        }
        bool IsPosition = true;
        Position = new Graph(lineSeg, zgPosition, txtPosition, IsPosition);
        // Order matters: the acceleration stage reads omega3, omega4 and Vslider1, which are
        // written by the velocity stage.
        CalculateVelocityVectors();
        CalculateAccelerationVectors();
      }
      //complex solution
      if (a < 0)
        isMechanism = false;
    }
    /// <summary>
    /// Builds the velocity polygon from th2–th4 and length3 set by UpdateMechanism. It overwrites
    /// vectorA…vectorE with diagram points, so it must run after the geometry is solved and before
    /// the acceleration stage.
    /// </summary>
    public void CalculateVelocityVectors()
    {
      // Fixed pivots a and b both sit at the origin. The velocity of C below is perpendicular to
      // the crank and |omega2|·length2 long; the defaults give 420, about (−363.7, 210).
      vectorA = new Vector(0,0);
      vectorB = new Vector(0,0);

      //Velocity in terms of member 2
      vectorC = new Vector(omega2 * length2 * Math.Cos(th2 - 0.5 * pi),
                            omega2*length2*Math.Sin(th2-0.5*pi));

      //Calculating vector_C by line intersection
      vectorN1 = new Vector(Math.Cos(pi + th3), Math.Sin(pi + th3));
      // N1 runs along the link from B toward C and N2 is perpendicular to it. c' is where the line
      // through b perpendicular to the link meets the line through c along the link.
      vectorN2 = new Vector(Math.Cos(th3 - 0.5 * pi), Math.Sin(th3 - 0.5 * pi));
      Line line1 = new Line(vectorB, vectorN2);
      Line line2 = new Line(vectorC, vectorN1);
      vector_C = Line.Intersection(line1, line2);

      //Calculating Velocity of BD
      LineSegment lS1 = new LineSegment(vector_C, vectorB);
      vectorB_C = vector_C - vectorB;
      // Velocity grows with distance from pivot B, so d is |bc'| scaled by length4/length3 and
      // points opposite b→c', because D lies across B from C. Defaults: |bc'| ≈ 286.2 gives about
      // 586.2.
      lengthBD =  lS1.length * length4 / length3;
      vectorD = vectorB_C.Normalize(vectorB_C) * (-lengthBD);
                
      //Velocity of E using line intersection
      vectorN3 = new Vector(Math.Cos(0.5 * pi + th4), Math.Sin(0.5 * pi + th4));
      if(omega2 >= 0)
         vectorN4 = new Vector(-1, 0);
      else
         vectorN4 = new Vector(1, 0);
      Line line3 = new Line(vectorD, vectorN3);
      Line line4 = new Line(vectorA, vectorN4);
      vectorE = Line.Intersection(line3, line4);

      //Magnitude of Velocities and omega
      LineSegment lS2 = new LineSegment(vectorD, vectorB);
      LineSegment lS3 = new LineSegment(vectorE, vectorD);
      LineSegment lS4 = new LineSegment(vector_C, vectorC);
      // Defaults: |cc'| ≈ 307.2 and omega3 ≈ 286.2/68.35 ≈ 4.19; both feed the Coriolis term in
      // the acceleration stage.
      Vslider1 = lS4.length; // Rate of change of sliding velocity
      omega3 = lS2.length / length4;
      omega4 = lS3.length / length5;
      VelDB = lS2.length;
      VelC_C = lS4.length;
      VelED = lS3.length;

      //Sliding Velocity
      LineSegment lS5 = new LineSegment(vectorC, vectorA);
      LineSegment lS6 = new LineSegment(vectorE, vectorA);
      Vslider2 = lS6.length;

      // This assigns the field, so LineSeg returns the velocity list.
      lineSeg = new List<LineSegment>();
      lineSeg.Add(new LineSegment(vectorC, vectorA));
      lineSeg.Add(new LineSegment(vector_C, vectorD));
      lineSeg.Add(new LineSegment(vectorE, vectorD));
      lineSeg.Add(new LineSegment(vector_C, vectorC));
      lineSeg.Add(new LineSegment(vectorE, vectorB));

      List<Vector> label = new List<Vector>();
      label.Add(vectorA);
      label.Add(vectorC);
      label.Add(vector_C);
      label.Add(vectorD);
      label.Add(vectorE);

      // a, b and f share the origin, so one label covers all three.
      string[] labelOfVector = { "a,b,f", "c", "c'", "d", "e" };
      for (i = 0; i < label.Count; i++)
      {
        ZedGraph.TextObj.Default.FontSize = 20;
        txtVel[i] = new ZedGraph.TextObj(labelOfVector[i],
                                    label[i].X, label[i].Y);
      }

      //Plotting the Grpah in zedgraph
      bool IsPosition = false;
      Velocity = new Graph(lineSeg, zgVelocity, txtVel, IsPosition);

      //Arrow and Vector points
      arrow1 = new System.Collections.Generic.List<Arrow>();
      // Each arrow gets its two diagram points, the segment length and an angle built from the
      // link angles or a fixed value.
      arrow1.Add(new Arrow(vectorA, vectorC, lS5.length, th2)); // AC
      arrow1.Add(new Arrow(vectorB, vector_C, lS1.length, th3)); // BC
      arrow1.Add(new Arrow(vectorE, vectorD, lS3.length, th4));
      arrow1.Add(new Arrow(vectorC, vector_C, lS4.length, th3 - 0.5 * pi)); //CC'
      arrow1.Add(new Arrow(vectorB, vectorE, lS6.length, pi * 0.5)); //BF

      bool IsVelArrow = true;
      // Arrow is replaced again by the acceleration stage, while arrow1 keeps these velocity
      // arrows.
      this.Arrow = new Graph(arrow1, zgVelocity, IsVelArrow);
    }

    /// <summary>
    /// The Coriolis term 2·omega3·Vslider1 is added to c at th3 + π/2 when th2 lies in [π/2 − h,
    /// π/2] or [π/2 + h, 3π/2], where h = atan(√(length1² − length2²)/length2), and at th3 + 3π/2
    /// otherwise. th2 is compared as given, not wrapped. Defaults: h ≈ 1.159, th2 = π/3 takes the
    /// first case, magnitude ≈ 2·4.19·307.2 ≈ 2574.
    /// </summary>
    public void CalculateAccelerationVectors()
    {
      vectorA = new Vector(0, 0);
      vectorB = new Vector(0, 0);

      //For Normal Acceleration of the point on the link for thegiven box
      vectorC1 = new Vector(omega2 * omega2 * length2 * Math.Cos(pi+th2),
                      omega2 * omega2 * length2 * Math.Sin(pi + th2));

      //Angular Acceleration of the point on the link for the given Angle
      vectorCC1 = new Vector(alpha*length2 * Math.Cos(1.5*pi+th2),
                           alpha*length2 * Math.Sin(1.5*pi+th2));
      // Crank-pin acceleration is the sum of a centripetal part toward A and a tangential part.
      // Defaults: 10.5²·40 = 4410 and −2·40 = −80.
      vectorC = vectorCC1 + vectorC1;

      //Sum of Normal and Angular Acceleration of the point
      vectorAC = vectorA + vectorC;

      //Line Segment(length1-length2)height of the triangle constructed by the diagram
      double height = Math.Atan(Math.Sqrt(length1 * length1 - length2 * length2)/length2);

      //QuadrantIndifference
      double differenceQuad = 0.5 * pi - height;
      
      //Quardant I and Quardant II
      if(differenceQuad<= th2 && th2 <= 0.5*pi)
          vector_C1 = new Vector(vectorC.X + 2 * omega3 * Vslider1 * Math.Cos(0.5 * pi + th3),
                     vectorC.Y + 2 * omega3 * Vslider1 * Math.Sin(0.5 * pi  + th3));
      //Quardant II and Quardant III
     
      else if (0.5 * pi + height <= th2 && th2 <= 1.5 * pi)
          vector_C1 = new Vector(vectorC.X + 2 * omega3 * Vslider1 * Math.Cos(0.5 * pi + th3),
                     vectorC.Y + 2 * omega3 * Vslider1 * Math.Sin(0.5 * pi + th3));
      
      else
          vector_C1 = new Vector(vectorC.X + 2 * omega3 * Vslider1 * Math.Cos(1.5 * pi + th3),
                     vectorC.Y + 2 * omega3 * Vslider1 * Math.Sin(1.5 * pi + th3));

      //For Coliioslis acceleration of the sliding member
      vectorN1 = new Vector(Math.Cos(pi + th3), Math.Sin(pi + th3));
      // Centripetal acceleration of C' about B is omega3²·length3, pointing from C toward B; the
      // defaults give about 4.19²·68.35 ≈ 1200. c' lies where the line along the link through c1'
      // meets the perpendicular through b'.
      vector_B = new Vector(omega3 * omega3 * length3 * Math.Cos(th3),
                   omega3 * omega3 * length3 * Math.Sin(th3));//Centripetal for link 3
      vectorN2 = new Vector(Math.Cos(0.5 * pi + th3), Math.Sin(0.5 * pi + th3));

      //Free body diagram acceleration vector of points c & b
      Line line1 = new Line(vector_C1, vectorN1);
      Line line2 = new Line(vector_B, vectorN2);
      vector_C = Line.Intersection(line1, line2);

      //Acceleration of BD
      LineSegment lS1 = new LineSegment(vector_C, vectorB);
      // As in the velocity stage, d is b→c' reversed and scaled by length4/length3.
      _lengthBD = lS1.length * length4 / length3;
      vectorB_C = vector_C - vectorB;
      vectorD = vectorB_C.Normalize(vectorB_C) * (-_lengthBD);
      // d' adds the rod's centripetal term omega4²·length5 in direction th4, which points from E
      // toward D.
      vector_D = new Vector(vectorD.X + omega4 * omega4 * length5 * Math.Cos(th4),
                              vectorD.Y + omega4 * omega4 * length5 * Math.Sin(th4));//Centripetal for link 4
      vectorN3 = new Vector(Math.Cos(0.5 * pi + th4), Math.Sin(0.5 * pi + th4));
      if (omega2 >= 0)
         vectorN4 = new Vector(-1, 0);
      else
          vectorN4 = new Vector(1, 0);

      // e lies where the perpendicular to the rod through d' meets the horizontal through b.
      Line line3 = new Line(vector_D, vectorN3);
      Line line4 = new Line(vectorB, vectorN4);
      vectorE = Line.Intersection(line3, line4);

      //Calculating magnitude of acceleration by component method
      LineSegment lS2 = new LineSegment(vectorE, vector_D);
      LineSegment lS3 = new LineSegment(vector_C, vector_B);
      LineSegment lS4 = new LineSegment(vectorE, vectorB);
      // alpha3 and alpha4 come from the tangential segments only, so, like omega3, they are
      // magnitudes without sign.
      alpha3 = lS3.length / length3;
      alpha4 = lS2.length / length5;
      Aslider = lS4.length;

      //Diagram Line Segment for all the position beting detected
      lineSeg1 = new List<LineSegment>();
      lineSeg1.Add(new LineSegment(vectorC, vectorA));
      lineSeg1.Add(new LineSegment(vectorD, vector_C));
      lineSeg1.Add(new LineSegment(vectorE, vectorD));
      lineSeg1.Add(new LineSegment(vector_C, vectorC));
      lineSeg1.Add(new LineSegment(vectorE, vectorB));

      //Diagram Line Segment for acceleration by resultant normal and componentacceleration
      lineSeg2 = new List<LineSegment>();
      // lineSeg2 is only stored for LineSeg2 and includes the zero-length segments E–E and B–B;
      // the graph below uses lineSeg1 and vectors_on_graph instead.
      lineSeg2.Add(new LineSegment(vectorC1, vectorA));
      lineSeg2.Add(new LineSegment(vectorC, vectorC1));
      lineSeg2.Add(new LineSegment(vectorC, vectorA));
      lineSeg2.Add(new LineSegment(vector_B, vectorB));
      lineSeg2.Add(new LineSegment(vector_C, vector_B));
      lineSeg2.Add(new LineSegment(vectorD, vector_C));
      lineSeg2.Add(new LineSegment(vector_D, vectorD));
      lineSeg2.Add(new LineSegment(vectorE, vector_D));
      lineSeg2.Add(new LineSegment(vectorE, vectorD));
      lineSeg2.Add(new LineSegment(vector_C1, vectorC));
      lineSeg2.Add(new LineSegment(vector_C, vector_C1));
      lineSeg2.Add(new LineSegment(vector_C, vectorC));
      lineSeg2.Add(new LineSegment(vectorE, vectorE));
      lineSeg2.Add(new LineSegment(vectorB, vectorB));
      lineSeg2.Add(new LineSegment(vectorE, vectorB));

      //Label Storing for storing position of all vector
      List<LineSegment> vectors_on_graph = new List<LineSegment>();
      vectors_on_graph.Add(new LineSegment(vectorC1, vectorA));
      vectors_on_graph.Add(new LineSegment(vectorC, vectorC1));
      vectors_on_graph.Add(new LineSegment(vector_B, vectorB));
      vectors_on_graph.Add(new LineSegment(vector_C, vector_B));
      vectors_on_graph.Add(new LineSegment(vector_D, vectorD));
      vectors_on_graph.Add(new LineSegment(vectorE, vector_D));
      vectors_on_graph.Add(new LineSegment(vector_C1, vectorC));
      vectors_on_graph.Add(new LineSegment(vector_C, vector_C1));
      vectors_on_graph.Add(new LineSegment(vectorE, vectorB));

      // Nine labels, in the same order as labelOfVector. No font size is set here, so the static
      // default last set to 20 in the velocity stage applies.
      List<Vector> Label = new List<Vector>();
      Label.Add(vectorA);
      Label.Add(vectorC1);
      Label.Add(vectorC);
      Label.Add(vector_B);
      Label.Add(vector_C);
      Label.Add(vectorD);
      Label.Add(vector_D);
      Label.Add(vectorE);
      Label.Add(vector_C1);

      //Display the text given
      string[] labelOfVector = {"a,b,f","c1", "c","b'", "c'", "d", "d'",
                                      "e","c1'"};
      for (i = 0; i < Label.Count; i++)
      {
          txtAccel[i] = new ZedGraph.TextObj(labelOfVector[i],
              Label[i].X, Label[i].Y);
      };

      //Plotting Multiple Layer Graph
      Acceleration = new Graph(lineSeg1, vectors_on_graph,
          zgAccel, txtAccel);

      //Individual line segment for plotting arrows
      LineSegment segmentAC = new LineSegment(vectorC, vectorA);
      LineSegment segmentDC_ = new LineSegment(vectorD, vector_C);
      LineSegment segmentED = new LineSegment(vectorE, vectorD);
      LineSegment segment_CC = new LineSegment(vector_C, vectorC);
      LineSegment segmentC_A = new LineSegment(vectorC1, vectorA);
      LineSegment segment_CC1 = new LineSegment(vectorC, vectorC1);
      LineSegment segmentC_C = new LineSegment(vector_C1, vectorC);
      LineSegment segmentB_B = new LineSegment(vector_B, vectorB);
      LineSegment segmentC_C_ = new LineSegment(vector_C, vector_C1);
      LineSegment segmentD_D = new LineSegment(vector_D, vectorD);
      LineSegment segmentBD = new LineSegment(vectorD,vectorB);

      // These are the public acceleration magnitudes for CC', DB and ED.
      AccelC_C = segment_CC.length;
      AccelDB = segmentBD.length;
      AccelED = segmentED.length;

      //Arrow position in terms of n and t component
      arrow2 = new System.Collections.Generic.List<Arrow>();
      // Angle between the crank's tangential and centripetal parts, used to tilt the resultant
      // arrow; the defaults give atan(80/4410) ≈ 0.018 rad. A zero centripetal length makes the
      // ratio infinite and Atan return π/2, or NaN when both parts are zero.
      double angleBetweenCC1WithC1A = Math.Atan(segment_CC1.length / segmentC_A.length);

      //Vector C1 wrt A
      arrow2.Add(new Arrow(vectorA, vectorC1, segmentC_A.length,0.5 * pi + th2));
      //Vector Acceleration of C wrt C1
      arrow2.Add(new Arrow(vectorC1, vectorC, segment_CC1.length, th2));
       //If Angular Acceleration is non-negative
      if (alpha >= 0)                 
      //Vector acceleration A wrt C
          arrow2.Add(new Arrow(vectorA, vectorC, segmentAC.length,
                1.5 * pi + th2 + angleBetweenCC1WithC1A));

      else
          arrow2.Add(new Arrow(vectorA, vectorC, segmentAC.length,
                1.5 * pi + th2 - angleBetweenCC1WithC1A));

      //B' Wrt B
      arrow2.Add(new Arrow(vectorB, vector_B, segmentB_B.length,
          1.5 * pi + th3));
      //C' Wrt B'
      arrow2.Add(new Arrow(vector_B, vector_C, lS3.length, th3));
      //C' Wrt B
      arrow2.Add(new Arrow(vectorB, vector_C, lS1.length, 
              1.5 * pi + th3 + Math.Atan(lS3.length / segmentB_B.length)));

      //D' Wrt D
      arrow2.Add(new Arrow(vectorD, vector_D, segmentD_D.length,
          0.5 * pi + th4));
      //E Wrt D'
      arrow2.Add(new Arrow(vector_D, vectorE, lS2.length, th4));
      //E Wrt D
      arrow2.Add(new Arrow(vectorD, vectorE, segmentED.length,
          pi * 0.5 - th4 + Math.Atan(segmentD_D.length / lS2.length)));

      //C Wrt C_1
      arrow2.Add(new Arrow(vectorC, vector_C1, segmentC_C.length, th3));
      //C_1 Wrt C'
      arrow2.Add(new Arrow(vector_C1, vector_C, segmentC_C_.length,
          1.5 * pi + th3));
      //C'
      arrow2.Add(new Arrow(vectorC, vector_C, segment_CC.length,
          th3 + Math.Atan(segmentC_C_.length / segmentC_C.length)));

      //E' Wrt E_1
      arrow2.Add(new Arrow(vectorE, vectorE, lS4.length, pi * 0.5));
      //B' Wrt B_1
      arrow2.Add(new Arrow(vectorB, vectorB, lS4.length, pi * 0.5));
      //E' Wrt B'
      arrow2.Add(new Arrow(vectorB, vectorE, lS4.length, pi * 0.5));
      //D Wrt B'
      arrow2.Add(new Arrow(vectorB,vectorD,segmentBD.length,
          1.5 * pi + th3 + Math.Atan(lS3.length / segmentB_B.length)));

      // This replaces the velocity arrow graph stored in Arrow.
      bool IsVelArrow = false;
      this.Arrow = new Graph(arrow2, zgAccel, IsVelArrow);

    }

  }
  //LineSegment class for storing Points
  public class LineSegment
  {
    /// <summary>
    /// Endpoints are kept as given; point2 − point1 gives the length.
    /// </summary>
    public Vector point1;
    public Vector point2;

    /// <summary>
    /// Computed once in the constructor. Changing Point1 or Point2 afterwards does not update it,
    /// and Length can be set on its own.
    /// </summary>
    public double length;
    #region properties
    public Vector Point1
    {
      set
      {
        point1 = value;
      }
      get
      {
        return point1;
      }
    }
    public Vector Point2
    {
      set
      {
        point2 = value;
      }
      get
      {
        return point2;
      }
    }
    public double Length
    {
      set
      {
        length = value;
      }
      get
      {
        return length;
      }
    }
    #endregion
    public LineSegment(Vector _point1, Vector _point2)
    {
      point1 = _point1;
      point2 = _point2;
      Vector vector1 = point2 - point1;
      length = vector1.magnitude();
    }
  }

}
