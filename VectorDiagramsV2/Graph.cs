//This class is for drawing various plots and vector diagrams
using ZedGraph;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace VectorDiagramsV2
{
    /// <summary>
    /// Each constructor draws one kind of diagram onto the ZedGraphControl it receives. It stores
    /// that control in zg, which every Draw method reads, so zg must be set before any of them
    /// runs.
    /// </summary>
    public class Graph
    {

        /// <summary>
        /// Each constructor declares its own local p, which hides this field, so the constructors
        /// never change it.
        /// </summary>
        public int p = 0;
        /// <summary>
        /// Used as the loop index for the dashed lines in the velocity constructor, so its value
        /// after construction is wherever that loop stopped.
        /// </summary>
        public int a = 1;
        /// <summary>
        /// Indexes the colour of each dashed velocity line and is never reset, so in one velocity
        /// Graph it goes 1, 2 and picks Red, then Green.
        /// </summary>
        public int b = 1;
        public ZedGraphControl zg;

        public ZedGraphControl ZG
        {
            get { return zg; }

            set { zg = value; }
        }

        /// <summary>
        /// These lists are rebuilt for every segment or arrow, so each curve gets its own fresh
        /// list.
        /// </summary>
        public PointPairList _PointPairList1, _PointPairList2, _PointPairList3, _PointPairList;
        public PointPair _PointPair1, _PointPair2, _PointPair3;
        /// <summary>
        /// Axis1 is set only by the position/velocity constructor and Axis2 only by the
        /// acceleration constructor; DrawVelDash reads Axis1.
        /// </summary>
        public Sort Axis1, Axis2;

        public string title;
        /// <summary>
        /// Vector Diagrams
        /// </summary>
        public Graph(List<LineSegment> _lineSeg1, ZedGraphControl _zg,
            TextObj[] label, bool IsPosition)
        {
            // p indexes both the colour and the label for each segment, in list order. So label
            // needs at least as many entries as there are segments, and more than six segments
            // would run past the colour table.
            int p = 0;
            GraphPane graphPane = _zg.GraphPane;
            // Clearing curves and text first makes a redraw replace the previous diagram instead
            // of piling onto it.
            graphPane.CurveList.Clear();
            graphPane.GraphObjList.Clear();

            Axis1 = new Sort(_lineSeg1);

            foreach (LineSegment lineseg in _lineSeg1)
            {
                _PointPair1 = new PointPair(lineseg.Point1.X, lineseg.Point1.Y);
                _PointPair2 = new PointPair(lineseg.Point2.X, lineseg.Point2.Y);

                zg = _zg;

                _PointPairList = new PointPairList();
                _PointPairList.Add(_PointPair1);
                _PointPairList.Add(_PointPair2);

                Color[] color = new Color[6];
                color[0] = Color.Blue;
                color[1] = Color.Red;
                color[2] = Color.Green;
                color[3] = Color.DarkCyan;
                color[4] = Color.DarkGoldenrod;
                color[5] = Color.Red;

                if (IsPosition)
                {
                    title = "Position";
                    Draw(null, _PointPairList, color[p], SymbolType.Circle, label[p], Axis1,title);
                }
                else {
                    title = "Velocity Vector Diagram";
                    Draw(null, _PointPairList, color[p], SymbolType.Circle, label[p], Axis1, title);
                    // With three segments: at p = 0, dashed lines are drawn for segments 1 and 2.
                    // At p = 2 the test 4 < 3 fails, so the dashed lines appear only once.
                    if (p == 0 || (p == 2 && (p + 2) < _lineSeg1.Count))
                    {
                        // In velocity mode this reads _lineSeg1[1] and _lineSeg1[2], so the list
                        // must hold at least three segments.
                        for (a = p+1; a <= p + 2; a++)
                        {
                            DrawVelDash(_lineSeg1[a], color[b]);
                            b++;
                        }
                    }
                    
                }
                p++;
            }
        }
        /// <summary>
        /// Acceleration Diagram
        /// </summary>
        public Graph(List<LineSegment> _lineSeg1,
           List<LineSegment> _lineSeg2, ZedGraphControl _zg, TextObj[] label)
        {
            int p = 0;
            GraphPane graphPane = _zg.GraphPane;
            graphPane.CurveList.Clear();
            graphPane.GraphObjList.Clear();

            // The axis range comes from a Sort built over both lists, so the solid and the dashed
            // segments share one scale.
            Axis2 = new Sort(_lineSeg2, _lineSeg1);
            title = "Acceleration Vector Diagram";

            foreach (LineSegment lineseg in _lineSeg1)
            {
                _PointPair1 = new PointPair(lineseg.Point1.X, lineseg.Point1.Y);
                _PointPair2 = new PointPair(lineseg.Point2.X, lineseg.Point2.Y);

                zg = _zg;

                _PointPairList = new PointPairList();
                _PointPairList.Add(_PointPair1);
                _PointPairList.Add(_PointPair2);

                Color[] color = new Color[6];
                color[0] = Color.Blue;
                color[1] = Color.Red;
                color[2] = Color.Green;
                color[3] = Color.DarkCyan;
                color[4] = Color.DarkGoldenrod;
                color[5] = Color.Red;

                // Solid segments take colour and label by position: Blue, Red, Green for the first
                // three.
                Draw(null, _PointPairList, 
                    color[p], SymbolType.Circle, label[p], Axis2,title);

                p++;
            }

            int k = 0;
            foreach (LineSegment lineseg in _lineSeg2)
            {
                _PointPair1 = new PointPair(lineseg.Point1.X, lineseg.Point1.Y);
                _PointPair2 = new PointPair(lineseg.Point2.X, lineseg.Point2.Y);

                zg = _zg;

                _PointPairList = new PointPairList();
                _PointPairList.Add(_PointPair1);
                _PointPairList.Add(_PointPair2);

                // Each colour appears twice, so four dashed segments come out Blue, Blue, Red,
                // Red. Entries 12 to 16 are never assigned.
                Color[] color = new Color[17];
                color[0] = Color.Blue;
                color[1] = Color.Blue;
                color[2] = Color.Red;
                color[3] = Color.Red;
                color[4] = Color.Green;
                color[5] = Color.Green;
                color[6] = Color.DarkCyan;
                color[7] = Color.DarkCyan;
                color[8] = Color.DarkGoldenrod;
                color[9] = Color.DarkGoldenrod;
                color[10] = Color.Red;
                color[11] = Color.Red;

                // label[k] is added to the pane again here, after the solid pass has already added
                // label[0] onward. label must have at least as many entries as _lineSeg2 has
                // segments.
                Drawdash(null, _PointPairList,
                    color[k], SymbolType.Circle, label[k], Axis2);

                k++;
            }
            
        }

        /// <summary>
        /// Vecctor arrow diagram
        /// </summary>
        public Graph(List<Arrow> _arrow, ZedGraphControl _zg, bool IsVelArrow)
        {
            int i = 0;
            // Each arrow is drawn as a closed triangle: curves run point1→point2, point2→point3
            // and point3→point1.
            foreach (Arrow ar in _arrow)
            {
                    _PointPair1 = new PointPair(ar.point1.X, ar.point1.Y);
                    _PointPair2 = new PointPair(ar.point2.X, ar.point2.Y);
                    _PointPair3 = new PointPair(ar.point3.X, ar.point3.Y);

                    zg = _zg;

                    _PointPairList1 = new PointPairList();
                    _PointPairList2 = new PointPairList();
                    _PointPairList3 = new PointPairList();
                    _PointPairList1.Add(_PointPair1);
                    _PointPairList1.Add(_PointPair2);

                    _PointPairList2.Add(_PointPair2);
                    _PointPairList2.Add(_PointPair3);

                    _PointPairList3.Add(_PointPair3);
                    _PointPairList3.Add(_PointPair1);

                    // Each colour fills three slots. Velocity arrows step i by 3 (0, 3, 6 → Blue,
                    // Red, Green), matching the solid velocity lines. Other arrows step by 1, so
                    // nine arrows come out three Blue, three Red, then three Green.
                    Color[] color = new Color[18];
                    color[0] = Color.Blue;
                    color[1] = Color.Blue;
                    color[2] = Color.Blue;
                    color[3] = Color.Red;
                    color[4] = Color.Red;
                    color[5] = Color.Red;
                    color[6] = Color.Green;
                    color[7] = Color.Green;
                    color[8] = Color.Green;
                    color[9] = Color.DarkCyan;
                    color[10] = Color.DarkCyan;
                    color[11] = Color.DarkCyan;
                    color[12] = Color.DarkGoldenrod;
                    color[13] = Color.DarkGoldenrod;
                    color[14] = Color.DarkGoldenrod;
                    color[15] = Color.Red;
                    color[16] = Color.Red;
                    
                    DrawArrow(null, _PointPairList1, _PointPairList2, _PointPairList3, color[i], SymbolType.Circle);
                    if (IsVelArrow)
                        i += 3;
                    else i++;
                
                
            }
        }

        /// <summary>
        /// Adds the label and a thick solid two-point curve. It also rewrites the title and the
        /// axis range on every call; a constructor passes the same title and Sort each time, so
        /// repeated calls leave the same settings.
        /// </summary>
        public void Draw(string text, PointPairList list, Color color, SymbolType symbol, TextObj _txt, Sort Axis,string title)
        {
            GraphPane graphPane = zg.GraphPane;
            graphPane.GraphObjList.Add(_txt);

            graphPane.Title.Text = title;
            graphPane.Title.FontSpec.Size = 25f;

            LineItem myCurve = graphPane.AddCurve(text, list, color, symbol);
            myCurve.Line.Width = 4.0F;

            graphPane.XAxis.MajorGrid.IsVisible = true;
            graphPane.YAxis.MajorGrid.IsVisible = true;
            // The range comes from the Sort's bounds, and both axes are then hidden, so only the
            // curves and labels carry information.
            graphPane.XAxis.Scale.Min = Axis.NumXmin;
            graphPane.XAxis.Scale.Max = Axis.NumXmax;
            graphPane.XAxis.IsVisible = false;
            graphPane.YAxis.Scale.Min = Axis.NumYmin;
            graphPane.YAxis.Scale.Max = Axis.NumYmax;
            graphPane.YAxis.IsVisible = false;

            // AxisChange recomputes the pane layout, and Invalidate plus Refresh repaint the
            // control at once rather than on the next paint cycle.
            zg.AxisChange();
            zg.Invalidate();
            zg.Refresh();
            // Hovering over a point then shows its coordinates with two decimals.
            zg.IsShowPointValues = true;
            zg.PointValueFormat = "0.00";
        }
        /// <summary>
        /// Same as Draw but with a thinner dashed line. It leaves the title and the point-value
        /// settings as they are.
        /// </summary>
        public void Drawdash(string text, PointPairList list, Color color, SymbolType symbol, TextObj _txt, Sort Axis)
        {
            GraphPane graphPane = zg.GraphPane;

            graphPane.GraphObjList.Add(_txt);

            LineItem myCurve = graphPane.AddCurve(text, list, color, symbol);
            myCurve.Line.Width = 2.0F;
            myCurve.Line.Style = System.Drawing.Drawing2D.DashStyle.Dash;

            graphPane.XAxis.MajorGrid.IsVisible = true;
            graphPane.YAxis.MajorGrid.IsVisible = true;
            graphPane.XAxis.Scale.Min = Axis.NumXmin;
            graphPane.XAxis.Scale.Max = Axis.NumXmax;
            graphPane.XAxis.IsVisible = false;
            graphPane.YAxis.Scale.Min = Axis.NumYmin;
            graphPane.YAxis.Scale.Max = Axis.NumYmax;
            graphPane.YAxis.IsVisible = false;

            zg.AxisChange();
            zg.Invalidate();
            zg.Refresh();
        }

        /// <summary>
        /// Sets no axis range or visibility, so the triangle uses whatever range earlier Draw,
        /// Drawdash or DrawVelDash calls left on the same pane.
        /// </summary>
        public void DrawArrow(string text, PointPairList list1, PointPairList list2,
            PointPairList list3, Color color, SymbolType symbol)
        {
            GraphPane graphPane = zg.GraphPane;

            LineItem myCurve1 = graphPane.AddCurve(text, list1, color, symbol);
            LineItem myCurve2 = graphPane.AddCurve(text, list2, color, symbol);
            LineItem myCurve3 = graphPane.AddCurve(text, list3, color, symbol);
            myCurve1.Line.Width = 4.0F;
            myCurve2.Line.Width = 4.0F;
            myCurve3.Line.Width = 4.0F;

            graphPane.XAxis.MajorGrid.IsVisible = true;
            graphPane.YAxis.MajorGrid.IsVisible = true;
            zg.AxisChange();
            zg.Invalidate();
            zg.Refresh();
        }

        /// <summary>
        /// Draws a segment stretched by Norm as a thin dashed guide line. It uses Axis1, so it only
        /// works on a Graph built by the position/velocity constructor.
        /// </summary>
        public void DrawVelDash(LineSegment lineseg, Color color)
        {
            GraphPane graphPane = zg.GraphPane;

            lineseg = Norm(lineseg);
            PointPairList _pList = new PointPairList();

            PointPair p1 = new PointPair(lineseg.point1.X, lineseg.point1.Y);
            PointPair p2 = new PointPair(lineseg.point2.X, lineseg.point2.Y);

            _pList.Add(p1);
            _pList.Add(p2);

            LineItem myCurve = graphPane.AddCurve(null, _pList,color, SymbolType.Circle);
            myCurve.Line.Width = 2.0F;
            myCurve.Line.Style = System.Drawing.Drawing2D.DashStyle.Dash;

            graphPane.XAxis.MajorGrid.IsVisible = true;
            graphPane.YAxis.MajorGrid.IsVisible = true;
            graphPane.XAxis.Scale.Min = Axis1.NumXmin;
            graphPane.XAxis.Scale.Max = Axis1.NumXmax;
            graphPane.XAxis.IsVisible = false;
            graphPane.YAxis.Scale.Min = Axis1.NumYmin;
            graphPane.YAxis.Scale.Max = Axis1.NumYmax;
            graphPane.YAxis.IsVisible = false;

            zg.AxisChange();
            zg.Invalidate();
            zg.Refresh();
            zg.IsShowPointValues = true;
            zg.PointValueFormat = "0.00";
        }

        /// <summary>
        /// Returns a segment along the same direction as LS, running from one LS.length behind
        /// point1 to 1.5 LS.length beyond it. For point1 (0,0), point2 (3,4) and LS.length 5: V =
        /// (0.6,0.8), V3 = (4.5,6), V2 = (-3,-4).
        /// </summary>
        public static LineSegment Norm(LineSegment LS)
        {
            Vector V1 = new Vector(LS.point1.X, LS.point1.Y);
            Vector V2 = new Vector(LS.point2.X, LS.point2.Y);

            Vector V = V2 - V1;
        
            V = V.Normalize(V);
            Vector V3 = V1 + V * 1.5 * LS.length;
            // V2 is reused here as the new start point, so the original second endpoint is no
            // longer needed after V is computed.
            V2 = V1 - V * LS.length;
            
            LS = new LineSegment(V2, V3);
            return LS;
        }
    }
}
