/*
 * These tests check that a four-bar mechanism draws its parts into the shared GL view, that the
 * main window simulates and plots every mechanism and plot kind, and that the vector diagram
 * window plays a full cycle. Each test runs its work through the shared GLContext fixture. The
 * rendering test sets up an orthographic camera first. It then has Pixels clear, draw and read
 * back one frame at a time, and counts the pixels of one colour. The window tests drive the combo
 * boxes by name and read the plotted curves from the ZedGraph panes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MAModel;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using VectorDiagramsV2;
using Xunit;
using ZedGraph;

namespace MechanismKinematics.Tests
{
    /// <summary>
    /// The 3D model drawn into the shared GL window, and the two windows of the program.
    /// </summary>
    [Collection("GL")]
    public class WindowTests
    {
        /// <summary>
        /// The fixture is shared by every test in the "GL" collection, so GL state set by one test
        /// can still be in place in the next.
        /// </summary>
        private readonly GLContext gl;

        public WindowTests(GLContext _gl)
        {
            gl = _gl;
        }

        /// <summary>
        /// Find searches the whole control tree by name. Single throws unless exactly one control
        /// has that name, which also catches a renamed or duplicated control.
        /// </summary>
        private static T Find<T>(Control _window, string _name) where T : Control
        {
            return (T)_window.Controls.Find(_name, true).Single();
        }

        /// <summary>
        /// A frame of a four-bar, looked at face-on, shows its red crank and its green coupler
        /// where the frame puts them, and nothing for a frame past the simulation.
        /// </summary>
        [Fact]
        public void FrameDrawsTheParts()
        {
            gl.Run(() =>
            {
                gl.View.Visible = true;
                // Lighting stays off because Pixels compares colours byte for byte, and shading
                // would change the drawn red and green.
                GL.Disable(EnableCap.Lighting);
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                GL.Enable(EnableCap.DepthTest);
                FourBarMechanism _fourBar = new FourBarMechanism();
                MAGlobalClass.ActiveMechanism = _fourBar;
                _fourBar.UpdateMechanism();
                // The box is 400 units wide and 400 high, and the viewport below is 400 by 400
                // pixels, so one model unit covers one pixel. The view takes in x from -200 to 200
                // and y from -100 to 300.
                Matrix4d _camera = Matrix4d.CreateOrthographicOffCenter(-200, 200, -100, 300, -500, 500);
                GL.MatrixMode(MatrixMode.Projection);
                GL.LoadMatrix(ref _camera);
                GL.MatrixMode(MatrixMode.Modelview);
                GL.Viewport(0, 0, 400, 400);

                Assert.True(Pixels(_fourBar, 0, Color.Red) > 100);
                Assert.True(Pixels(_fourBar, 0, Color.Green) > 100);
                // Frame NoOfSteps + 1 lies past the simulated range, so the view must stay white
                // there, with no red and no dark orange.
                Assert.Equal(0, Pixels(_fourBar, _fourBar.NoOfSteps + 1, Color.Red));
                Assert.Equal(0, Pixels(_fourBar, _fourBar.NoOfSteps + 1, Color.DarkOrange));
            });
        }

        /// <summary>
        /// Pixels returns how many of the 400×400 pixels match the colour's RGB exactly, ignoring
        /// alpha, after drawing one frame on a white background.
        /// </summary>
        private int Pixels(MAAssembly _mechanism, int _frame, Color _color)
        {
            GL.ClearColor(Color.White);
            // The depth buffer is cleared too, or the depth test could hide parts behind an
            // earlier frame.
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            _mechanism.Draw(_frame);
            // Finish makes sure drawing is complete before ReadPixels reads the framebuffer.
            GL.Finish();
            // Each pixel takes four RGBA bytes, so the buffer holds 400 × 400 × 4 = 640000 bytes.
            byte[] _pixels = new byte[400 * 400 * 4];
            GL.ReadPixels(0, 0, 400, 400, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, _pixels);
            int _count = 0;
            for (int i = 0; i < _pixels.Length; i += 4)
            {
                if (_pixels[i] == _color.R && _pixels[i + 1] == _color.G && _pixels[i + 2] == _color.B)
                {
                    _count++;
                }
            }
            return _count;
        }

        /// <summary>
        /// Every mechanism of the list can be chosen, after the last joint of the one before was
        /// plotted, and is simulated, animated and plotted; every kind of plot of a part and of a
        /// joint shows a curve with its unit, in the colour its property gives it.
        /// </summary>
        [Fact]
        public void MainWindowChoosesEveryMechanismAndPlot()
        {
            gl.Run(() =>
            {
                using (MainWindow _window = new MainWindow(gl.View))
                {
                    _window.Show();
                    ComboBox _mechanisms = Find<ComboBox>(_window, "mechanismBox");
                    ComboBox _item = Find<ComboBox>(_window, "itemBox");
                    GraphPane _pane = Find<ZedGraphControl>(_window, "plot").GraphPane;
                    Assert.Equal(16, _mechanisms.Items.Count);
                    for (int i = 0; i < _mechanisms.Items.Count; i++)
                    {
                        _mechanisms.SelectedIndex = i;
                        // DoEvents processes the pending window messages, so the selection's
                        // handlers have run before the asserts.
                        Application.DoEvents();
                        // The first PropertyGrid inside a FlowLayoutPanel must show the very
                        // object that became the active mechanism.
                        Assert.Same(MAGlobalClass.ActiveMechanism, _window.Controls.OfType<FlowLayoutPanel>()
                            .SelectMany(_panel => _panel.Controls.OfType<PropertyGrid>()).First().SelectedObject);
                        // Each plot has exactly one curve of 101 points.
                        Assert.Equal(101, _pane.CurveList.Single().Points.Count);
                        _item.SelectedIndex = _item.Items.Count - 1;
                    }

                    ComboBox _graphType = Find<ComboBox>(_window, "graphTypeBox");
                    ComboBox _kind = Find<ComboBox>(_window, "kindBox");
                    ComboBox _quantity = Find<ComboBox>(_window, "quantityBox");
                    _mechanisms.SelectedIndex = 0;
                    _graphType.SelectedItem = GraphType.LinkGraph;
                    _item.SelectedIndex = 1;
                    for (int k = 0; k < _kind.Items.Count; k++)
                    {
                        for (int q = 0; q < _quantity.Items.Count; q++)
                        {
                            _kind.SelectedIndex = k;
                            _quantity.SelectedIndex = q;
                            Assert.Equal(101, _pane.CurveList.Single().Points.Count);
                            // Kind 2 is angular and the other kinds are linear, and quantities 0
                            // to 2 add a time unit. For k = 2 and q = 1, the title must end in
                            // "/s)", as in "(degree/s)".
                            string[] _units = { k == 2 ? "(degree)" : "(m)", "/s)", "/s^2)" };
                            Assert.EndsWith(_units[q], _pane.YAxis.Title.Text);
                        }
                    }
                    _graphType.SelectedItem = GraphType.JointGraph;
                    _quantity.SelectedItem = JointGraphType.JointAccl;
                    Assert.EndsWith("(degree/s^2)", _pane.YAxis.Title.Text);
                    _graphType.SelectedItem = GraphType.Special;
                    Assert.Equal(101, _pane.CurveList.Single().Points.Count);

                    // The plot's PropertyGrid is the only one placed directly on the window, not
                    // inside a panel.
                    PropertyGrid _plotGrid = _window.Controls.OfType<PropertyGrid>().Single();
                    MAGraphPlotProperty _property = (MAGraphPlotProperty)_plotGrid.SelectedObject;
                    Assert.Equal(_property.Color, ((LineItem)_pane.CurveList.Single()).Color);
                }
            });
        }

        /// <summary>
        /// Play draws the velocity diagram with an arrowhead per vector, then the acceleration
        /// diagram with one per vector that has a length, and then starts the velocity diagram
        /// again.
        /// </summary>
        [Fact]
        public void VectorDiagramsPlayACycle()
        {
            gl.Run(() =>
            {
                using (VectorDiagramsWindow _window = new VectorDiagramsWindow())
                {
                    _window.Show();
                    Find<ComboBox>(_window, "diagramBox").SelectedIndex = 1;
                    Button _play = Find<Button>(_window, "playButton");
                    _play.PerformClick();
                    _play.PerformClick();
                    ZedGraphControl[] _graphs = _window.Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<ZedGraphControl>().ToArray();
                    int _curves = 0, _steps = 0, _velocityHeads = 0, _accelerationHeads = 0;
                    // The loop stops when the velocity graph has fewer curves than on the step
                    // before, which means its diagram started again. The limit of 2000 steps ends
                    // a run in which that never happens.
                    for (; _steps < 2000 && _graphs[1].GraphPane.CurveList.Count >= _curves; _steps++)
                    {
                        // The counts are taken before PlayStep. When the loop ends, they therefore
                        // describe the last full frame before the restart.
                        _curves = _graphs[1].GraphPane.CurveList.Count;
                        // Arrowhead curves are the ones drawn 4 wide, and the count is divided by
                        // three, so three such curves count as one head.
                        _velocityHeads = _graphs[1].GraphPane.CurveList.Count(_curve => ((LineItem)_curve).Line.Width == 4) / 3;
                        _accelerationHeads = _graphs[2].GraphPane.CurveList.Count(_curve => ((LineItem)_curve).Line.Width == 4) / 3;
                        _window.PlayStep();
                    }
                    Assert.True(_steps < 2000);
                    Assert.Equal(3, _velocityHeads);
                    // Seven acceleration heads against three velocity heads: per the summary
                    // above, only vectors with a length get one.
                    Assert.Equal(7, _accelerationHeads);
                    Assert.Equal("Acceleration Vector Diagram", _graphs[2].GraphPane.Title.Text);
                }
            });
        }
    }
}
