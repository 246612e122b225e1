/*
 * Animates velocity and acceleration vector diagrams on two ZedGraph panes. Each call to a Draw
 * method grows one line segment from its Point2 toward its Point1 by one fiftieth of the gap.
 * Every call adds one more curve from Point2 to the current tip. When the tip reaches Point1, the
 * method sets its completion flag, resets its step counter and moves to its next segment. The four
 * animators (solid and dashed, for velocity and acceleration) keep separate counters but share the
 * tip fields, the Gradient mode, the Sort bounds and the label index, so their calls must run one
 * after another. UpdateValues rewinds the counters to their starting values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ZedGraph;


namespace VectorDiagramsV2
{
    /// <summary>
    /// Holds the lists, panes and labels handed to the constructor plus all animation progress.
    /// Between calls only the public counters and flags carry state; the tip is recomputed from the
    /// segment every time.
    /// </summary>
    public class Play
    {
        ZedGraphControl zgVelocity, zgAccel;

        /// <summary>
        /// Scratch lists rebuilt with new instances on every call, so each curve already added to a
        /// pane keeps its own list.
        /// </summary>
        PointPairList pointPairList1;
        PointPairList pointPairList2;
        PointPairList pointPairList3;
        PointPairList pointPairList;


        PointPair pointPair1;
        PointPair pointPair2;
        PointPair pointPair3;


        /// <summary>
        /// LineSeg drives the velocity animation, LineSeg1 the solid acceleration segments, and
        /// LineSeg2 together with LineSeg1 sets the number of dashed acceleration segments and
        /// their plot bounds.
        /// </summary>
        List<LineSegment> LineSeg;
        List<LineSegment> LineSeg1;
        List<LineSegment> LineSeg2;
        /// <summary>
        /// flag is set to 1 by the DrawVelocity call that completes a segment. flag1 and flag2 are
        /// set by DrawAccelDash and DrawAccel on completion, and each clears the other's flag.
        /// flag3 becomes 2 when DrawVelDash completes a segment.
        /// </summary>
        public int flag = 0;
        public int flag1 = 0;
        public int flag2 = 0;
        public int flag3 = 0;
        /// <summary>
        /// flag4 is raised by DrawVelocity when i becomes 1 or 3 and lowered by DrawVelDash when a
        /// becomes 3 or 5. flag5 is raised by DrawAccelDash after every second dashed segment and
        /// lowered by DrawAccel on completion.
        /// </summary>
        public int flag4 = 0;
        public int flag5 = 0;
        /// <summary>
        /// Segment index and step pairs: i/j for DrawVelocity, k/l for DrawAccelDash, q/p for
        /// DrawAccel and a/b for DrawVelDash. Each step counter counts calls within the current
        /// segment and goes back to 0 on completion.
        /// </summary>
        public int i = 0;
        public int j = 0;
        public int k = 0;
        public int l = 0;
        public int p = 0;
        public int q = 0;
        /// <summary>
        /// a starts at 1, so DrawVelDash never uses the Empty colour at index 0 of its table; c
        /// picks the DrawAccelArrow colour.
        /// </summary>
        public int a = 1;
        public int b = 0;
        public int c = 0;
        /// <summary>
        /// Next entry of txtAccel to show. DrawAccelDash and DrawAccel share it, so labels appear
        /// in the order either method reaches step 47.
        /// </summary>
        public int labelIndex = 0;
        /// <summary>
        /// Shared by all four Draw methods. It becomes "Vertical" when a segment has equal X ends
        /// and goes back to "NotVertical" only when a segment completes, so a vertical segment must
        /// finish before another method animates a different one.
        /// </summary>
        string Gradient = "NotVertical";
        /// <summary>
        /// x2 and y2 hold the tip being drawn and are reset from Point2 at the start of every Draw
        /// call. x3 records the step number drawn by DrawVelocity.
        /// </summary>
        double x2, y2, x3;
        public int z;
        public FourBar fourBar;
        public SliderCrank sliderCrank;
        public QuickReturn crankSlotted;
        /// <summary>
        /// Holds plot bounds built by DrawVelocity or DrawAccelDash. DrawAccel only reads it and
        /// gets whichever was built last.
        /// </summary>
        public Sort sort1;
        public EllipticalTrammel ellipticalTrammel;
        public WhitWorth whitWorth;


        /// <summary>
        /// txtVel is indexed by i in DrawVelArrow, and txtAccel by labelIndex in the acceleration
        /// methods.
        /// </summary>
        public TextObj[] txtVel;
        public TextObj[] txtAccel;

        public int Flag
        {
            get
            {
                return flag;
            }
            set
            {
                flag = value;
            }
        }

        public int Flag1
        {
            get
            {
                return flag1;
            }
            set
            {
                flag1 = value;
            }
        }

        public int Flag2
        {
            get
            {
                return flag2;
            }
            set
            {
                flag2 = value;
            }
        }

        /// <summary>
        /// The completing call of DrawVelocity does not set x3, so after a segment finishes this
        /// keeps the last drawn step, such as 50.
        /// </summary>
        public double X3
        {
            get
            {
                return x3;
            }
            set
            {
                x3 = value;
            }
        }

        /// <summary>
        /// Stores the references themselves, not copies, so later changes the caller makes to these
        /// lists or arrays are seen by every Draw call.
        /// </summary>
        public Play(List<LineSegment> _LineSeg, List<LineSegment> _LineSeg1, List<LineSegment> _LineSeg2, ZedGraphControl _zgVelocity , ZedGraphControl _zgAccel, TextObj[] _txtVel, TextObj[] _txtAccel)
        {
            LineSeg = _LineSeg;
            LineSeg1 = _LineSeg1;
            LineSeg2 = _LineSeg2;
            
            zgAccel = _zgAccel;
            zgVelocity = _zgVelocity;
            txtAccel = _txtAccel; 
            txtVel = _txtVel;
        }

        /// <summary>
        /// Draws the arrow as a closed triangle of three thick curves (point1→point2,
        /// point2→point3, point3→point1). It adds label txtVel[i] on the velocity pane. It reads
        /// the shared segment index i without changing it, so the colour and label follow wherever
        /// DrawVelocity has left i.
        /// </summary>
        public void DrawVelArrow(Arrow arrow)
        {
            GraphPane pane = zgVelocity.GraphPane;

            pointPair1 = new PointPair(arrow.point1.X, arrow.point1.Y);
            pointPair2 = new PointPair(arrow.point2.X, arrow.point2.Y);
            pointPair3 = new PointPair(arrow.point3.X, arrow.point3.Y);
            
            pointPairList1 = new PointPairList();
            pointPairList2 = new PointPairList();
            pointPairList3 = new PointPairList();
            pointPairList1.Add(pointPair1);
            pointPairList1.Add(pointPair2);
            pointPairList2.Add(pointPair2);
            pointPairList2.Add(pointPair3);
            pointPairList3.Add(pointPair3);
            pointPairList3.Add(pointPair1);

            // Indexed by i, so i must be below 13 and below txtVel.Length when this method runs.
            Color[] color = new Color[13] { Color.Blue ,Color.Red , Color.Green , Color.DarkCyan, Color.DarkGoldenrod, Color.Empty,
            Color.Red, Color.Empty, Color.Empty, Color.Empty, Color.Empty, Color.Empty, Color.Empty};


            pane.GraphObjList.Add(txtVel[i]);
            LineItem newList1 = pane.AddCurve(null, pointPairList1, color[i], SymbolType.Circle);
            LineItem newList2 = pane.AddCurve(null, pointPairList2, color[i], SymbolType.Circle);
            LineItem newList3 = pane.AddCurve(null, pointPairList3, color[i], SymbolType.Circle);
            

            newList1.Line.Width = 4;
            newList2.Line.Width = 4;
            newList3.Line.Width = 4;
            zgVelocity.AxisChange();
            zgVelocity.Invalidate();
            zgVelocity.Refresh();
        }

        /// <summary>
        /// Draws the same three-sided arrow on the acceleration pane, coloured by c. c then
        /// advances, so successive arrows walk through the colour table.
        /// </summary>
        public void DrawAccelArrow(Arrow arrow)
        {
            GraphPane pane = zgAccel.GraphPane;
            LineSegment lineSeg = new LineSegment(arrow.Point1, arrow.Point2);

            pointPair1 = new PointPair(arrow.point1.X, arrow.point1.Y);
            pointPair2 = new PointPair(arrow.point2.X, arrow.point2.Y);
            pointPair3 = new PointPair(arrow.point3.X, arrow.point3.Y);

            pointPairList1 = new PointPairList();
            pointPairList2 = new PointPairList();
            pointPairList3 = new PointPairList();
            pointPairList1.Add(pointPair1);
            pointPairList1.Add(pointPair2);
            pointPairList2.Add(pointPair2);
            pointPairList2.Add(pointPair3);
            pointPairList3.Add(pointPair3);
            pointPairList3.Add(pointPair1);

            // Each colour appears three times in a row, so arrows 0–2 are blue, 3–5 red and so on.
            // c must stay below 16.
            Color[] color = new Color[16] { Color.Blue, Color.Blue, Color.Blue, Color.Red,Color.Red,Color.Red, Color.Green,
            Color.Green, Color.Green, Color.DarkCyan, Color.DarkCyan, Color.DarkCyan, Color.DarkGoldenrod,
            Color.DarkGoldenrod, Color.DarkGoldenrod, Color.Red };
            
            LineItem newList1 = pane.AddCurve(null, pointPairList1, color[c], SymbolType.Circle);
            LineItem newList2 = pane.AddCurve(null, pointPairList2, color[c], SymbolType.Circle);
            LineItem newList3 = pane.AddCurve(null, pointPairList3, color[c], SymbolType.Circle);

            newList1.Line.Width = 4;
            newList2.Line.Width = 4;
            newList3.Line.Width = 4;
            zgAccel.AxisChange();
            zgAccel.Invalidate();
            zgAccel.Refresh();
            c++;
        }


        /// <summary>
        /// Advances the current velocity segment LineSeg[i] by one step per call and redraws the
        /// pane bounds. Meant to be called repeatedly: the call after the tip reaches Point1 sets
        /// flag, and i moves to the next segment.
        /// </summary>
        public void DrawVelocity(LineSegment _LineSeg)
        {
            GraphPane pane = zgVelocity.GraphPane;

            pane.XAxis.IsVisible = false;
            pane.YAxis.IsVisible = false;
                       
            // After the last segment has completed, clears every curve and label and starts again
            // at segment 0. This is the only place the velocity pane is emptied.
            if (i >  LineSeg.Count - 1)
            {
                pane.CurveList.Clear();
                pane.GraphObjList.Clear();
                i = 0;
            }
            
            pane.Title.Text = "Velocity Vector Diagram";
            pane.Title.FontSpec.Size = 25f;

            Color[] color = new Color[13] { Color.Blue, Color.Red, Color.Green, Color.DarkCyan, Color.DarkGoldenrod, Color.Pink,
            Color.Empty, Color.Empty, Color.Empty, Color.Empty, Color.Empty, Color.Empty, Color.Empty };
 
            flag = 0;

            x2 = _LineSeg.Point2.X;
            y2 = _LineSeg.Point2.Y;
            

            // Infinite or NaN when both X values are equal. The vertical branch below avoids using
            // it in that case.
            double slope = (_LineSeg.point1.Y - _LineSeg.Point2.Y) / (_LineSeg.point1.X - _LineSeg.Point2.X);
           
            // Vertical segment: the tip moves along Y only. Setting Gradient stops the slope-based
            // block below from running for this segment.
            if (x2 == _LineSeg.Point1.X && y2 != _LineSeg.Point1.Y)
            {
                Gradient = "Vertical";
                if (y2 <= _LineSeg.Point1.Y)
                {
                    // Example: Point2 (2,0) to Point1 (2,10) gives change 0.2. Step j draws up to
                    // y = 0.2·j, step 50 reaches 10, and step 51 would pass it, so that call snaps
                    // to Point1 and completes.
                    double change = (_LineSeg.point1.Y - y2) / 50;
                    if (y2 + change * j <= _LineSeg.Point1.Y)
                    {
                        y2 = y2 + change * j;
                        x2 = _LineSeg.Point1.X;
                        x3 = j;
                        j = j + 1;
                    }

                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag = 1;
                        j = 0;
                    }
                }
                // Reached only when the segment runs downward, since the upward branch leaves y2
                // at or below Point1.Y. The strict test makes step 50, which lands exactly on
                // Point1, the completing call.
                if (y2 > _LineSeg.Point1.Y)
                {
                    double change = (y2 - _LineSeg.point1.Y) / 50;
                    if (y2 - change * j > _LineSeg.Point1.Y)
                    {
                        y2 = y2 - change * j;
                        x2 = _LineSeg.Point1.X;
                        x3 = j;
                        j = j + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag = 1;
                        j = 0;
                    }
                }
            }

            // Slope-based stepping along X for any segment whose ends differ in X, or whose ends
            // coincide.
            if (Gradient == "NotVertical")
            {
                if (x2 <= _LineSeg.Point1.X)
                {
                    double change = (_LineSeg.point1.X - x2) / 50;
                    // Zero-length segment: marked complete on this call instead of stepping.
                    if (x2 == _LineSeg.Point1.X && y2 == _LineSeg.Point1.Y)
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag = 1;
                        j = 0;
                    }
                    // Example: Point2 (0,0) to Point1 (10,5) gives change 0.2 and slope 0.5. Step
                    // 3 puts the tip at (0.6, 0.3), and step 51 exceeds 10, so that call snaps to
                    // (10,5) and sets flag.
                    if (x2 + change * j <= _LineSeg.Point1.X)
                    {
                        x2 = x2 + change * j;
                        y2 = (slope * (x2 - _LineSeg.Point2.X)) + _LineSeg.Point2.Y;
                        x3 = j;
                        j = j + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag = 1;
                        j = 0;
                    }
                }
                // Leftward segment. Like the downward vertical case, the strict test makes step 50
                // the completing call.
                if (x2 > _LineSeg.Point1.X)
                {
                    double change = (x2 - _LineSeg.point1.X) / 50;
                    if (x2 - change * j > _LineSeg.Point1.X)
                    {
                        x2 = x2 - change * j;
                        y2 = (slope * (x2 - _LineSeg.Point2.X)) + _LineSeg.Point2.Y;
                        x3 = j;
                        j = j + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag = 1;
                        j = 0;
                    }
                }
            }
            // Bounds come from all of LineSeg, so the axes stay fixed while the segments grow.
            sort1 = new Sort(LineSeg);                      
            pointPair1 = new PointPair(_LineSeg.Point2.X , _LineSeg.Point2.Y);
            pointPair2 = new PointPair(x2, y2);
            pointPairList = new PointPairList();
            pointPairList.Add(pointPair1);
            pointPairList.Add(pointPair2);
            
            // Adds a new curve each call without removing the previous, shorter one. Each step
            // overdraws the last in colour color[i], so i must stay below 13.
            LineItem newList = pane.AddCurve(null, pointPairList, color[i], SymbolType.Circle);
            newList.Line.Width = 3;
            pane.XAxis.Scale.Min = sort1.NumXmin;
            pane.XAxis.Scale.Max = sort1.NumXmax;
            pane.XAxis.IsVisible = false;
            pane.YAxis.Scale.Min = sort1.NumYmin;
            pane.YAxis.Scale.Max = sort1.NumYmax;
            pane.YAxis.IsVisible = false;
            zgVelocity.AxisChange();
            zgVelocity.Invalidate();
            zgVelocity.Refresh();

            zgVelocity.ZoomOut(pane);

            // On completion the next call starts LineSeg[i+1]. flag4 is raised when the first or
            // third segment (index 0 or 2) has just finished.
            if (flag == 1)
            {
                Gradient = "NotVertical";
                i = i + 1;
                if (i == 1 || i == 3) { flag4 = 1; }
            }

            // Clears flag4 once the last segment is done, even if the completion above had just
            // raised it.
            if(i > LineSeg.Count - 1)
            {
                flag4 = 0;
            }
        }

        /// <summary>
        /// Animates the dashed acceleration segments one step per call, using k as the segment
        /// counter and l as the step counter. The caller passes the segment to draw. The number of
        /// dashed segments is LineSeg2.Count minus LineSeg1.Count.
        /// </summary>
        public void DrawAccelDash(LineSegment _LineSeg)
        {
            GraphPane pane = zgAccel.GraphPane;

            pane.XAxis.IsVisible = false;
            pane.YAxis.IsVisible = false;

            // Example: with 8 segments in LineSeg2 and 4 in LineSeg1, k runs 0–3. The call after
            // the fourth completes empties the acceleration pane and rewinds the label and
            // arrow-colour counters too.
            if (k > (LineSeg2.Count - LineSeg1.Count) - 1)
            {
                k = 0;
                l = 0;
                
     

                c = 0;
                labelIndex = 0;
                pane.CurveList.Clear();
                pane.GraphObjList.Clear();
            }
            pane.Title.Text = "Acceleration Vector Diagram";
            pane.Title.FontSpec.Size = 25f;
            
            // Colours come in pairs, so dashed segments 0 and 1 share blue, 2 and 3 share red, and
            // so on. k must stay below 13.
            Color[] color = new Color[13] { Color.Blue, Color.Blue, Color.Red, Color.Red, Color.Green , Color.Green, Color.DarkCyan ,
            Color.DarkCyan , Color.DarkGoldenrod , Color.DarkGoldenrod ,Color.Empty, Color.Empty, Color.Empty};

            flag1 = 0;

            x2 = _LineSeg.Point2.X;
            y2 = _LineSeg.Point2.Y;

           

            double slope = (_LineSeg.point1.Y - _LineSeg.Point2.Y) / (_LineSeg.point1.X - _LineSeg.Point2.X);

            if (x2 == _LineSeg.Point1.X && y2 != _LineSeg.Point1.Y)
            {
                Gradient = "Vertical";
                if (y2 <= _LineSeg.Point1.Y)
                {
                    double change = (_LineSeg.point1.Y - y2) / 50;
                    if (y2 + change * l <= _LineSeg.Point1.Y)
                    {
                        y2 = y2 + change * l;
                        x2 = _LineSeg.Point1.X;
                        l = l + 1;
                    }

                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag1 = 1;
                        flag2 = 0;
                        l = 0;
                    }
                }
                if (y2 > _LineSeg.Point1.Y)
                {
                    double change = (y2 - _LineSeg.point1.Y) / 50;
                    if (y2 - change * l > _LineSeg.Point1.Y)
                    {
                        y2 = y2 - change * l;
                        x2 = _LineSeg.Point1.X;
                        l = l + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;

                        flag1 = 1;
                        flag2 = 0;
                        l = 0;
                    }
                }
            }

            if (Gradient == "NotVertical")
            {
                if (x2 <= _LineSeg.Point1.X)
                {
                    double change = (_LineSeg.point1.X - x2) / 50;
                    // Zero-length segment: marked complete at once. It also moves the
                    // DrawAccelArrow colour index c forward by one.
                    if (x2 == _LineSeg.Point1.X && y2 == _LineSeg.Point1.Y)
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        c++;
                        flag1 = 1;
                        flag2 = 0;
                        l++;
                    }
                    if (x2 + change * l <= _LineSeg.Point1.X)
                    {
                        x2 = x2 + change * l;
                        y2 = (slope * (x2 - _LineSeg.Point2.X)) + _LineSeg.Point2.Y;
                        l = l + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag1 = 1;
                        flag2 = 0;
                        l = 0;
                        
                    }
                }
                if (x2 > _LineSeg.Point1.X)
                {
                    double change = (x2 - _LineSeg.point1.X) / 50;
                    // Inclusive here, unlike in DrawVelocity, so a leftward segment draws its
                    // endpoint at step 50 and completes at step 51, the same as a rightward one.
                    if(x2 - change * l >= _LineSeg.Point1.X)
                    {
                        x2 = x2 - change * l;
                        y2 = (slope * (x2 - _LineSeg.Point2.X)) + _LineSeg.Point2.Y;
                        l = l + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag1 = 1;
                        flag2 = 0;
                        l = 0;
                    }
                }
            }                        
            // Bounds cover both lists. DrawAccel reuses this sort1 instead of building its own.
            sort1 = new Sort(LineSeg2, LineSeg1);            
            pointPair1 = new PointPair(_LineSeg.Point2.X, _LineSeg.Point2.Y);
            pointPair2 = new PointPair(x2, y2);

            pointPairList = new PointPairList();
            pointPairList.Add(pointPair1);
            pointPairList.Add(pointPair2);
            
            // Adds the next acceleration label on the call where l has just become 47 (the call
            // drawing step 46), at most once per segment and only while labels remain.
            if (labelIndex <= txtAccel.Length - 1)
            {
                if (l == (45 + 2))
                {
                    pane.GraphObjList.Add(txtAccel[labelIndex]);
                    labelIndex++;
                }
            }

            LineItem newList = pane.AddCurve(null, pointPairList, color[k], SymbolType.Circle);
            newList.Line.Width = 2;
            newList.Line.Style = System.Drawing.Drawing2D.DashStyle.Dash;
            
            pane.XAxis.Scale.Min = sort1.NumXmin;
            pane.XAxis.Scale.Max = sort1.NumXmax;            
            pane.YAxis.Scale.Min = sort1.NumYmin;
            pane.YAxis.Scale.Max = sort1.NumYmax;
            zgAccel.AxisChange();
            zgAccel.Invalidate();
            zgAccel.Refresh();
            
            // flag5 is raised when k becomes 2, 4, 6, 8 or 10, that is, after each pair of
            // same-coloured dashed segments. DrawAccel clears it again.
            if (flag1 == 1)
            {
                Gradient = "NotVertical";
                k = k + 1;
                if (k == 2 || k == 4 || k == 6 || k == 8 || k == 10) { flag5 = 1; }
                
            }
        }


        /// <summary>
        /// Animates the solid acceleration segments LineSeg1[q] with step counter p. It sets no
        /// bounds of its own and reads sort1, so DrawVelocity or DrawAccelDash must have run first
        /// or sort1 is null.
        /// </summary>
        public void DrawAccel(LineSegment _LineSeg)
        {
            GraphPane pane = zgAccel.GraphPane;
            // Rewinds q and p after the last solid segment but leaves the pane's curves in place.
            // Only DrawAccelDash clears the acceleration pane.
            if (q > LineSeg1.Count - 1)
            {
                q = 0;
                p = 0;
            }
            pane.Title.Text = "Acceleration Vector Diagram";
            pane.Title.FontSpec.Size = 25f;

            // Only six colours, so color[q] needs LineSeg1 to hold at most six segments.
            Color[] color = new Color[6] { Color.Blue, Color.Red, Color.Green, Color.DarkCyan, Color.DarkGoldenrod, Color.Pink };

            flag2 = 0;

            x2 = _LineSeg.Point2.X;
            y2 = _LineSeg.Point2.Y;

            double slope = (_LineSeg.point1.Y - _LineSeg.Point2.Y) / (_LineSeg.point1.X - _LineSeg.Point2.X);

            if (x2 == _LineSeg.Point1.X && y2 != _LineSeg.Point1.Y)
            {
                Gradient = "Vertical";
                if (y2 <= _LineSeg.Point1.Y)
                {
                    double change = (_LineSeg.point1.Y - y2) / 50;
                    if (y2 + change * p <= _LineSeg.Point1.Y)
                    {
                        y2 = y2 + change * p;
                        x2 = _LineSeg.Point1.X;
                        p = p + 1;
                    }

                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        // Completing a solid segment raises flag2 and clears flag5 and flag1, the
                        // flags DrawAccelDash raised.
                        flag2 = 1;
                        flag5 = 0;
                        flag1 = 0;
                        p = 0;
                    }
                }
                if (y2 > _LineSeg.Point1.Y)
                {
                    double change = (y2 - _LineSeg.point1.Y) / 50;
                    if (y2 - change * p > _LineSeg.Point1.Y)
                    {
                        y2 = y2 - change * p;
                        x2 = _LineSeg.Point1.X;
                        p = p + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag2 = 1;
                        flag5 = 0;
                        flag1 = 0;
                        p = 0;
                    }
                }
            }

            if (Gradient == "NotVertical")
            {
                if (x2 <= _LineSeg.Point1.X)
                {
                    double change = (_LineSeg.point1.X - x2) / 50;
                    if (x2 == _LineSeg.Point1.X && y2 == _LineSeg.Point1.Y)
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag2 = 1;
                        flag5 = 0;
                        flag1 = 0;
                        p = 0;
                    }
                    if (x2 + change * p <= _LineSeg.Point1.X)
                    {
                        x2 = x2 + change * p;
                        y2 = (slope * (x2 - _LineSeg.Point2.X)) + _LineSeg.Point2.Y;
                        p = p + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag2 = 1;
                        flag5 = 0;
                        flag1 = 0;
                        p = 0;
                    }
                }
                if (x2 > _LineSeg.Point1.X)
                {
                    double change = (x2 - _LineSeg.point1.X) / 50;
                    // Inclusive test: a leftward segment completes at step 51, as in
                    // DrawAccelDash.
                    if (x2 - change * p >= _LineSeg.Point1.X)
                    {
                        x2 = x2 - change * p;
                        y2 = (slope * (x2 - _LineSeg.Point2.X)) + _LineSeg.Point2.Y;
                        p = p + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag2 = 1;
                        flag5 = 0;
                        flag1 = 0;
                        p = 0;
                    }
                }
            }

            // Shares labelIndex with DrawAccelDash, so this takes the next unused entry of
            // txtAccel when p has just become 47.
            if (labelIndex <= txtAccel.Length - 1)
            {
                if (p == (45 + 2))
                {
                    pane.GraphObjList.Add(txtAccel[labelIndex]);
                    labelIndex++;
                }
            }

            pointPair1 = new PointPair(_LineSeg.Point2.X, _LineSeg.Point2.Y);
            pointPair2 = new PointPair(x2, y2);

            pointPairList = new PointPairList();
            pointPairList.Add(pointPair1);
            pointPairList.Add(pointPair2);

            LineItem newList = pane.AddCurve(null, pointPairList, color[q], SymbolType.Circle);
            newList.Line.Width = 2;

            pane.XAxis.Scale.Min = sort1.NumXmin;
            pane.XAxis.Scale.Max = sort1.NumXmax;
            pane.XAxis.IsVisible = false;
            pane.YAxis.Scale.Min = sort1.NumYmin;
            pane.YAxis.Scale.Max = sort1.NumYmax;
            pane.YAxis.IsVisible = false;
            zgAccel.AxisChange();
            zgAccel.Invalidate();
            zgAccel.Refresh();

            if (flag2 == 1)
            {
                Gradient = "NotVertical";
                q = q + 1;
            }
        }

        /// <summary>
        /// Animates dashed velocity segments with step counter b and colour index a. It neither
        /// clears the pane nor changes its bounds, so it draws inside the axes DrawVelocity last
        /// set.
        /// </summary>
        public void DrawVelDash(LineSegment _LineSeg)
        {
            GraphPane pane = zgVelocity.GraphPane;

            Color[] color = new Color[13] { Color.Empty,Color.Red , Color.Green , Color.DarkCyan, Color.DarkGoldenrod, Color.Red,
            Color.Empty, Color.Empty, Color.Empty, Color.Empty, Color.Empty, Color.Empty, Color.Empty };

            flag3 = 0;

            x2 = _LineSeg.Point2.X;
            y2 = _LineSeg.Point2.Y;

            double slope = (_LineSeg.point1.Y - _LineSeg.Point2.Y) / (_LineSeg.point1.X - _LineSeg.Point2.X);

            if (x2 == _LineSeg.Point1.X && y2 != _LineSeg.Point1.Y)
            {
                Gradient = "Vertical";
                if (y2 <= _LineSeg.Point1.Y)
                {
                    double change = (_LineSeg.point1.Y - y2) / 50;
                    if (y2 + change * b <= _LineSeg.Point1.Y)
                    {
                        y2 = y2 + change * b;
                        x2 = _LineSeg.Point1.X;
                        b = b + 1;
                    }

                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag3 = 2;
                        b = 0;
                    }
                }
                if (y2 > _LineSeg.Point1.Y)
                {
                    double change = (y2 - _LineSeg.point1.Y) / 50;
                    if (y2 - change * b > _LineSeg.Point1.Y)
                    {
                        y2 = y2 - change * b;
                        x2 = _LineSeg.Point1.X;
                        b = b + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag3 = 2;
                        b = 0;
                    }
                }
            }

            if (Gradient == "NotVertical")
            {
                if (x2 <= _LineSeg.Point1.X)
                {
                    double change = (_LineSeg.point1.X - x2) / 50;
                    // Can only be reached with equal X ends when Y is also equal (a zero-length
                    // segment), because equal X with different Y set Gradient to "Vertical" above.
                    if (x2 == _LineSeg.Point1.X)
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag3 = 2;
                        b = 0;
                    }
                    if (x2 + change * b <= _LineSeg.Point1.X)
                    {
                        x2 = x2 + change * b;
                        y2 = (slope * (x2 - _LineSeg.Point2.X)) + _LineSeg.Point2.Y;
                        b = b + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag3 = 2;
                        b = 0;
                    }
                }
                if (x2 > _LineSeg.Point1.X)
                {
                    double change = (x2 - _LineSeg.point1.X) / 50;
                    if (x2 - change * b > _LineSeg.Point1.X)
                    {
                        x2 = x2 - change * b;
                        y2 = (slope * (x2 - _LineSeg.Point2.X)) + _LineSeg.Point2.Y;
                        b = b + 1;
                    }
                    else
                    {
                        x2 = _LineSeg.Point1.X;
                        y2 = _LineSeg.Point1.Y;
                        flag3 = 2;
                        b = 0;
                    }
                }
            }
            
            pointPair1 = new PointPair(_LineSeg.Point2.X, _LineSeg.Point2.Y);
            pointPair2 = new PointPair(x2, y2);

            pointPairList = new PointPairList();
            pointPairList.Add(pointPair1);
            pointPairList.Add(pointPair2);

            
             
            // color[a] starts at index 1 and must stay below 13.
            LineItem newList = pane.AddCurve(null, pointPairList, color[a], SymbolType.Circle);
            newList.Line.Width = 2;
            newList.Line.Style = System.Drawing.Drawing2D.DashStyle.Dash;
            zgVelocity.AxisChange();
            zgVelocity.Invalidate();
            zgVelocity.Refresh();

            // Completion moves a on. Reaching 3 or 5 clears flag4. With exactly 3 or 5 velocity
            // segments, a goes back to 1, giving 2 or 4 dashed segments per cycle. With any other
            // count, a keeps growing.
            if (flag3 == 2)
            {
                Gradient = "NotVertical";
                a = a + 1;
                
                if (a == 3 || a == 5) { flag4 = 0; }
                if (a == 3 && LineSeg.Count == 3) { a = 1; }
                if (a == 5 && LineSeg.Count == 5) { a = 1; }
            }
        }

        /// <summary>
        /// Rewinds every flag and counter and resets the Gradient mode to "NotVertical". It leaves
        /// labelIndex, sort1 and both panes' curves and labels unchanged.
        /// </summary>
        public void UpdateValues()
        {
            flag = 0;
            flag1 = 0;
            flag2 = 0;
            flag3 = 0;
            flag4 = 0;
            flag5 = 0;
            i = 0;
            j = 0;
            k = 0;
            l = 0;
            p = 0;
            q = 0;
            a = 1;
            b = 0;
            c = 0;
            x3 = 0;
            Gradient = "NotVertical";
        }
    }
}
