using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZedGraph;

namespace VectorDiagramsV2
{
    /// <summary>
    /// Shows the position, velocity and acceleration diagrams of the chosen mechanism, takes its
    /// inputs in a property grid and plays the velocity and acceleration diagrams step by step
    /// from a timer.
    /// </summary>
    public class VectorDiagramsWindow : Form
    {
        #region Variables
        private ZedGraphControl zgPosition = new ZedGraphControl();
        private ZedGraphControl zgVelocity = new ZedGraphControl();
        private ZedGraphControl zgAccel = new ZedGraphControl();
        private ComboBox diagramBox = new ComboBox();
        private PropertyGrid grid = new PropertyGrid();
        private Timer timer = new Timer();
        private List<Func<object>> builders = new List<Func<object>>();
        private object diagram;
        private Play play;
        /// <summary>
        /// The chosen diagram's segments and arrows, read when its Play is made.
        /// </summary>
        private List<LineSegment> lineSeg, lineSeg1, lineSeg2;
        private List<Arrow> arrow1, arrow2;
        private bool accelerating;
        #endregion

        public VectorDiagramsWindow()
        {
            Text = "Vector Diagrams";
            ClientSize = new Size(1300, 600);
            builders.Add(() => new FourBar(zgPosition, zgVelocity, zgAccel));
            builders.Add(() => new SliderCrank(zgPosition, zgVelocity, zgAccel));
            builders.Add(() => new QuickReturn(zgPosition, zgVelocity, zgAccel));
            builders.Add(() => new EllipticalTrammel(zgPosition, zgVelocity, zgAccel));
            builders.Add(() => new WhitWorth(zgPosition, zgVelocity, zgAccel));
            builders.Add(() => new ScotchYoke(zgPosition, zgVelocity, zgAccel));

            FlowLayoutPanel _settings = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 290, FlowDirection = FlowDirection.TopDown };
            diagramBox.Name = "diagramBox";
            diagramBox.DropDownStyle = ComboBoxStyle.DropDownList;
            diagramBox.Width = 270;
            diagramBox.Items.AddRange(new object[] { "Four Bar", "Slider Crank", "Crank and Slotted Lever Quick Return",
                "Elliptical Trammel", "Whitworth Quick Return", "Scotch Yoke" });
            Button _play = new Button { Name = "playButton", Text = "Play / Stop", Width = 270 };
            grid.Size = new Size(270, 480);
            _settings.Controls.AddRange(new Control[] { diagramBox, _play, grid });

            TableLayoutPanel _graphs = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3 };
            foreach (ZedGraphControl _zg in new[] { zgPosition, zgVelocity, zgAccel })
            {
                _zg.Dock = DockStyle.Fill;
                _graphs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3f));
                _graphs.Controls.Add(_zg);
            }
            Controls.AddRange(new Control[] { _graphs, _settings });

            diagramBox.SelectedIndexChanged += (s, e) => ChooseDiagram();
            grid.PropertyValueChanged += (s, e) => UpdateDiagram();
            _play.Click += (s, e) => StartOrStop();
            timer.Interval = 20;
            timer.Tick += (s, e) => PlayStep();
            FormClosed += (s, e) => timer.Stop();
            diagramBox.SelectedIndex = 0;
        }

        #region Diagrams
        /// <summary>
        /// Each diagram class draws its three diagrams in its constructor.
        /// </summary>
        private void ChooseDiagram()
        {
            timer.Stop();
            play = null;
            try
            {
                diagram = builders[diagramBox.SelectedIndex]();
                grid.SelectedObject = diagram;
            }
            catch (ApplicationException _exception)
            {
                MessageBox.Show(_exception.Message, Text);
            }
        }

        /// <summary>
        /// Redraws the diagrams for the new inputs, and tells where the links cannot close.
        /// </summary>
        private void UpdateDiagram()
        {
            timer.Stop();
            play = null;
            PropertyInfo _isMechanism = diagram.GetType().GetProperty("IsMechanism");
            if (_isMechanism != null)
            {
                _isMechanism.SetValue(diagram, true, null);
            }
            FourBar _fourBar = diagram as FourBar;
            if (_fourBar != null)
            {
                _fourBar.UpdateMechanism(_fourBar.IsOrientation);
            }
            else
            {
                diagram.GetType().GetMethod("UpdateMechanism").Invoke(diagram, null);
            }
            grid.Refresh();
            if (_isMechanism != null && !(bool)_isMechanism.GetValue(diagram, null))
            {
                MessageBox.Show("The links cannot close at this input.", Text);
            }
        }

        /// <summary>
        /// A property or public field of the chosen diagram, which the six classes share by name.
        /// </summary>
        private object Member(string _name)
        {
            PropertyInfo _property = diagram.GetType().GetProperty(_name);
            return _property != null ? _property.GetValue(diagram, null) : diagram.GetType().GetField(_name).GetValue(diagram);
        }
        #endregion

        #region Play
        private void StartOrStop()
        {
            if (timer.Enabled || diagram == null)
            {
                timer.Stop();
                return;
            }
            if (play == null)
            {
                lineSeg = (List<LineSegment>)Member("LineSeg");
                lineSeg1 = (List<LineSegment>)Member("LineSeg1");
                lineSeg2 = (List<LineSegment>)Member("LineSeg2");
                arrow1 = (List<Arrow>)Member("Arrow1");
                arrow2 = (List<Arrow>)Member("Arrow2");
                play = new Play(lineSeg, lineSeg1, lineSeg2, zgVelocity, zgAccel, (TextObj[])Member("txtVel"), (TextObj[])Member("txtAccel"));
            }
            play.UpdateValues();
            play.labelIndex = 0;
            accelerating = false;
            foreach (ZedGraphControl _zg in new[] { zgVelocity, zgAccel })
            {
                _zg.GraphPane.CurveList.Clear();
                _zg.GraphPane.GraphObjList.Clear();
            }
            timer.Start();
        }

        /// <summary>
        /// One step of the drawing. Velocity: each segment grows, its dashed guide lines follow
        /// while flag4 is up, and its arrowhead is drawn on the segment's last step. Acceleration:
        /// LineSeg2 comes in threes, two dashed components and then their resultant (also in
        /// LineSeg1), which DrawAccel draws while flag5 is up; each finished segment gets its
        /// arrowhead in Arrow2 order, but for a dashed one of no length, which DrawAccelDash skips
        /// itself.
        /// </summary>
        public void PlayStep()
        {
            if (!accelerating)
            {
                if (play.flag4 == 1)
                {
                    play.DrawVelDash(Graph.Norm(lineSeg[play.a]));
                    return;
                }
                play.DrawVelocity(lineSeg[play.i % lineSeg.Count]);
                if (play.flag == 0 && play.X3 == 49 && play.i < arrow1.Count)
                {
                    play.DrawVelArrow(arrow1[play.i]);
                }
                accelerating = play.i == lineSeg.Count;
                return;
            }
            if (play.flag5 == 1)
            {
                play.DrawAccel(lineSeg1[play.q % lineSeg1.Count]);
                if (play.flag2 == 1 && play.c < arrow2.Count)
                {
                    play.DrawAccelArrow(arrow2[play.c]);
                }
                accelerating = play.q < lineSeg1.Count;
                return;
            }
            int _dashes = lineSeg2.Count - lineSeg1.Count;
            int _dash = play.k % _dashes;
            int _arrow = play.c;
            play.DrawAccelDash(lineSeg2[3 * (_dash / 2) + _dash % 2]);
            if (play.flag1 == 1 && play.c == _arrow && play.c < arrow2.Count)
            {
                play.DrawAccelArrow(arrow2[play.c]);
            }
        }
        #endregion
    }
}
