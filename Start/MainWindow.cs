/*
 * Lets the user pick a mechanism and an input profile, edit the mechanism in a property grid,
 * watch it animate in a separate OpenTK window, and plot its results in a ZedGraph control. The
 * constructor registers one builder per mechanism and variant, lays out the controls and wires
 * their events. It then sets the first selections, and these fire ChooseMechanism, Simulate,
 * FillPlotChoice and ShowPlot in turn. Simulate reruns the model and measures where the parts go
 * across all frames into sceneCentre and sceneRadius, which DrawNextFrame uses to fit the camera.
 * A 40 ms timer calls DrawNextFrame, which draws one stored frame and moves CurrentFrame on
 * cyclically. Plot edits flow from graphTypeBox to FillPlotChoice, from the item, kind and
 * quantity boxes to ShowPlot, and from the plot grid to DrawCurve.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MAModel;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using VectorDiagramsV2;
using ZedGraph;

namespace MechanismKinematics
{
    /// <summary>
    /// The main window: the choice of mechanism and input profile, the mechanism's parameters, the
    /// camera and shading of the 3D view, which it animates frame by frame, and the time plots.
    /// </summary>
    public class MainWindow : Form
    {
        #region Variables
        /// <summary>
        /// Passed in by the caller and never shown as a form; its events are pumped only from the
        /// timer tick in DrawNextFrame.
        /// </summary>
        private GameWindow view;
        /// <summary>
        /// Null until the first mechanism is selected; Simulate, ShowPlot and DrawNextFrame return
        /// early while it is null.
        /// </summary>
        private MAAssembly mechanism;
        /// <summary>
        /// Runs parallel to names: entry i of mechanismBox builds with builders[i]. Factories are
        /// stored so that every selection builds a fresh mechanism.
        /// </summary>
        private List<Func<MAAssembly>> builders = new List<Func<MAAssembly>>();
        /// <summary>
        /// One property object per plot object, created on first display and reused afterwards, so
        /// colour, symbol and line edits made in plotGrid survive switching away and back.
        /// </summary>
        private Dictionary<MAGraphPlot, MAGraphPlotProperty> plotProperties = new Dictionary<MAGraphPlot, MAGraphPlotProperty>();
        /// <summary>
        /// A Windows Forms timer, so ticks run on the UI thread, the same thread that ran
        /// InitialiseView's GL calls.
        /// </summary>
        private Timer animation = new Timer();
        private ComboBox mechanismBox, trajectoryBox, viewBox, shadeBox;
        private ComboBox graphTypeBox, itemBox, kindBox, quantityBox;
        private PropertyGrid mechanismGrid = new PropertyGrid();
        private PropertyGrid plotGrid = new PropertyGrid();
        private ZedGraphControl plot = new ZedGraphControl();
        /// <summary>
        /// Display names for mechanismBox. They must be complete before the box is built, because
        /// AddChoice copies names.ToArray() at that moment.
        /// </summary>
        private List<string> names = new List<string>();
        /// <summary>
        /// Centre and half-size, in millimetres, of where the parts go during the simulation.
        /// </summary>
        private Vector3d sceneCentre;
        /// <summary>
        /// Half the diagonal of the box around all part origins, plus a 150 mm margin.
        /// </summary>
        private double sceneRadius;
        #endregion

        public MainWindow(GameWindow _view)
        {
            view = _view;
            Text = "Planar Mechanisms";
            ClientSize = new Size(1150, 700);

            // Each lambda captures its own foreach variable, since C# gives every iteration a
            // fresh one. Each entry therefore builds its own variant.
            AddMechanism("Four Bar Mechanism", () => new FourBarMechanism());
            foreach (FourBarVariants _variant in Enum.GetValues(typeof(FourBarVariants)))
            {
                AddMechanism(_variant.ToString(), () => new FourBarSpecialMechnism(_variant));
            }
            AddMechanism("Slider Crank Mechanism", () => new SliderMechanism());
            foreach (DoubleSliderVariants _variant in Enum.GetValues(typeof(DoubleSliderVariants)))
            {
                AddMechanism(_variant.ToString(), () => new DoubleSliderMechVariants(_variant));
            }
            AddMechanism("Whitworth Quick Return Mechanism", () => new WhitworthMechanism());
            foreach (SteeringVariants _variant in Enum.GetValues(typeof(SteeringVariants)))
            {
                AddMechanism(_variant.ToString(), () => new SteeringMechVariants(_variant));
            }
            foreach (CamMechanismVariant _variant in Enum.GetValues(typeof(CamMechanismVariant)))
            {
                AddMechanism(_variant.ToString(), () => new CamMechanismVariants(_variant));
            }

            // Left column: the mechanism, profile, view and shading choices, the vector-diagram
            // button and the mechanism's property grid, stacked top to bottom.
            FlowLayoutPanel _settings = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 300, FlowDirection = FlowDirection.TopDown };
            mechanismBox = AddChoice(_settings, "mechanismBox", "Mechanism", names.ToArray());
            trajectoryBox = AddChoice(_settings, "trajectoryBox", "Input profile", EnumValues(typeof(JointTrajectory)));
            viewBox = AddChoice(_settings, "viewBox", "View", EnumValues(typeof(LookAtView)));
            shadeBox = AddChoice(_settings, "shadeBox", "Shading", EnumValues(typeof(ShadeModel)));
            Button _diagrams = new Button { Text = "Vector Diagrams", Width = 280 };
            _diagrams.Click += (s, e) => new VectorDiagramsWindow().Show();
            _settings.Controls.Add(_diagrams);
            mechanismGrid.Size = new Size(280, 420);
            _settings.Controls.Add(mechanismGrid);

            FlowLayoutPanel _plotChoice = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 50 };
            graphTypeBox = AddChoice(_plotChoice, "graphTypeBox", "Plot", EnumValues(typeof(GraphType)));
            itemBox = AddChoice(_plotChoice, "itemBox", "Of", new object[0]);
            // Enum values and strings mixed. PopulatePartPlot switches on kindBox.Text, so the
            // texts "Xdir", "Ydir", "Angular", "CG Xdir" and "CG Ydir" must match its case labels.
            kindBox = AddChoice(_plotChoice, "kindBox", "Kind", new object[] { LinkGraphType.Xdir, LinkGraphType.Ydir, "Angular", "CG Xdir", "CG Ydir" });
            quantityBox = AddChoice(_plotChoice, "quantityBox", "Quantity", new object[0]);
            plotGrid.Dock = DockStyle.Right;
            plotGrid.Width = 250;
            plot.Name = "plot";
            plot.Dock = DockStyle.Fill;
            // Docking is laid out from the end of this list backwards. The settings panel takes
            // the full-height left strip, the plot choice the top of what remains, and the grid
            // the right. The graph then fills the rest, so the Fill control must come first.
            Controls.AddRange(new Control[] { plot, plotGrid, _plotChoice, _settings });

            mechanismBox.SelectedIndexChanged += (s, e) => ChooseMechanism();
            trajectoryBox.SelectedIndexChanged += (s, e) =>
            {
                // The profile is global model state, so the mechanism is resimulated for it to
                // take effect.
                MAGlobalClass.InputJointTrajectory = (JointTrajectory)trajectoryBox.SelectedItem;
                Simulate();
            };
            // Any parameter edit reruns the whole simulation, which also refits the scene and
            // redraws the plot.
            mechanismGrid.PropertyValueChanged += (s, e) => Simulate();
            graphTypeBox.SelectedIndexChanged += (s, e) => FillPlotChoice();
            itemBox.SelectedIndexChanged += (s, e) => ShowPlot();
            kindBox.SelectedIndexChanged += (s, e) => ShowPlot();
            quantityBox.SelectedIndexChanged += (s, e) => ShowPlot();
            plotGrid.PropertyValueChanged += (s, e) => DrawCurve();

            InitialiseView();
            // These selections are made before the timer starts, because DrawNextFrame casts
            // viewBox and shadeBox items without a check. kindBox is set before any link plot can
            // be shown.
            viewBox.SelectedIndex = 0;
            shadeBox.SelectedIndex = 1;
            kindBox.SelectedIndex = 0;
            // Fires the trajectory handler while mechanism is still null, so Simulate returns at
            // once.
            trajectoryBox.SelectedItem = MAGlobalClass.InputJointTrajectory;
            // Fires ChooseMechanism. graphTypeBox has no selection yet, so FillPlotChoice returns
            // and ShowPlot sees itemBox at −1.
            mechanismBox.SelectedIndex = 0;
            // Selecting the graph type last fills the item and quantity lists for the mechanism
            // just built, which draws the first plot.
            graphTypeBox.SelectedItem = GraphType.JointGraph;

            // 40 ms gives about 25 frames per second.
            animation.Interval = 40;
            animation.Tick += (s, e) => DrawNextFrame();
            // Stops the ticks so that no frame is drawn after the form has closed.
            FormClosed += (s, e) => animation.Stop();
            animation.Start();
        }

        #region Choices
        private void AddMechanism(string _name, Func<MAAssembly> _builder)
        {
            names.Add(_name);
            builders.Add(_builder);
        }

        /// <summary>
        /// Copied into object[] for ComboBox.Items.AddRange. The items keep their enum type, so
        /// SelectedItem can be cast back.
        /// </summary>
        private static object[] EnumValues(Type _type)
        {
            Array _values = Enum.GetValues(_type);
            object[] _items = new object[_values.Length];
            _values.CopyTo(_items, 0);
            return _items;
        }

        private static ComboBox AddChoice(Control _panel, string _name, string _label, object[] _items)
        {
            _panel.Controls.Add(new System.Windows.Forms.Label { Text = _label, AutoSize = true });
            // DropDownList allows only listed items, which the casts of SelectedItem elsewhere
            // rely on.
            ComboBox _box = new ComboBox { Name = _name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            _box.Items.AddRange(_items);
            _panel.Controls.Add(_box);
            return _box;
        }

        /// <summary>
        /// Builds the chosen mechanism and runs it once more, so that the input range the model
        /// computed in its first run takes effect. The old mechanism's plot choice is emptied
        /// first, so that the plot is drawn once, from the new mechanism's lists.
        /// </summary>
        private void ChooseMechanism()
        {
            mechanism = builders[mechanismBox.SelectedIndex]();
            // Made active before it is updated, the same order ModelTests uses.
            MAGlobalClass.ActiveMechanism = mechanism;
            mechanismGrid.SelectedObject = mechanism;
            // Clearing resets SelectedIndex to −1, the guard that stops ShowPlot inside Simulate.
            itemBox.Items.Clear();
            Simulate();
            FillPlotChoice();
        }

        private void Simulate()
        {
            if (mechanism == null)
            {
                return;
            }
            mechanism.UpdateMechanism();
            // Restarts the animation, since NoOfSteps may have changed and an old frame index
            // could lie past the new frame count.
            mechanism.CurrentFrame = 0;
            // Extremes as seeds, so the first position replaces both bounds.
            Vector3d _min = new Vector3d(double.MaxValue);
            Vector3d _max = new Vector3d(double.MinValue);
            foreach (MAPart _part in mechanism.PartsList)
            {
                foreach (Matrix4d _transf in _part.SimDataTransF)
                {
                    // Row3 holds the translation in OpenTK matrices. Only part origins are
                    // measured, not their geometry, which is why sceneRadius adds a margin.
                    _min = Vector3d.ComponentMin(_min, _transf.Row3.Xyz);
                    _max = Vector3d.ComponentMax(_max, _transf.Row3.Xyz);
                }
            }
            sceneCentre = (_min + _max) / 2;
            // Example: origins spanning x 0..300 and y 0..400 at z 0 give centre (150, 200, 0),
            // diagonal 500 and radius 250 + 150 = 400.
            sceneRadius = (_max - _min).Length / 2 + 150;
            // The simulation data has changed, so the current plot is refilled.
            ShowPlot();
        }
        #endregion

        #region Plots
        /// <summary>
        /// Lists the parts or joints of the mechanism, or the coupler curve, and the quantities
        /// that fit the chosen kind of plot.
        /// </summary>
        private void FillPlotChoice()
        {
            // Null only before the constructor selects a graph type. After that, mechanism is
            // already set, which the switch below needs.
            if (graphTypeBox.SelectedItem == null)
            {
                return;
            }
            GraphType _type = (GraphType)graphTypeBox.SelectedItem;
            itemBox.Items.Clear();
            quantityBox.Items.Clear();
            // Kind only matters for link plots; ShowPlot ignores it otherwise.
            kindBox.Enabled = _type == GraphType.LinkGraph;
            switch (_type)
            {
                case GraphType.LinkGraph:
                    // Listed in PartsList order, so ShowPlot can index PartsList with
                    // itemBox.SelectedIndex; joints likewise below.
                    mechanism.PartsList.ForEach(_part => itemBox.Items.Add(_part.Name));
                    // Only these three are offered, and PopulatePartPlot casts the quantity to
                    // LinkGraphType.
                    quantityBox.Items.AddRange(new object[] { LinkGraphType.LinkPos, LinkGraphType.LinkVel, LinkGraphType.LinkAccl });
                    break;
                case GraphType.JointGraph:
                    mechanism.JointsList.ForEach(_joint => itemBox.Items.Add(_joint.Name));
                    quantityBox.Items.AddRange(EnumValues(typeof(JointGraphType)));
                    break;
                // Any other graph type offers the single coupler-curve trace.
                default:
                    itemBox.Items.Add("Coupler Curve");
                    quantityBox.Items.Add("Trace");
                    break;
            }
            // The quantity is chosen first, and its ShowPlot returns because no item is selected
            // yet. Selecting the item then draws the plot once, with both set.
            quantityBox.SelectedIndex = 0;
            itemBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills the chosen plot from the simulation and shows it with its unit and its own
        /// colour, symbol and line style.
        /// </summary>
        private void ShowPlot()
        {
            // Skips calls made while the lists are being cleared or refilled.
            if (mechanism == null || itemBox.SelectedIndex < 0 || quantityBox.SelectedIndex < 0)
            {
                return;
            }
            MAGraphPlot _plot;
            string _unit;
            // For example "Link 2 LinkVel"; the link case below inserts the kind, as in "Link 2
            // Xdir LinkVel".
            string _title = itemBox.Text + " " + quantityBox.Text;
            switch ((GraphType)graphTypeBox.SelectedItem)
            {
                case GraphType.JointGraph:
                    MAJoint _joint = mechanism.JointsList[itemBox.SelectedIndex];
                    // Safe to cast because FillPlotChoice filled quantityBox with JointGraphType
                    // values for joint plots. Each case repopulates its plot, so it reflects the
                    // latest simulation.
                    switch ((JointGraphType)quantityBox.SelectedItem)
                    {
                        case JointGraphType.JointValue:
                            _joint.PopulateGraphPlotTheta();
                            _plot = _joint.GraphPlotTheta;
                            _unit = _joint.GetJVUnit();
                            break;
                        case JointGraphType.JointVel:
                            _joint.PopulateGraphPlotThetaDot();
                            _plot = _joint.GraphPlotThetaDot;
                            _unit = _joint.GetVelocityUnit();
                            break;
                        default:
                            _joint.PopulateGraphPlotThetaDDot();
                            _plot = _joint.GraphPlotThetaDDot;
                            _unit = _joint.GetAccelerationUnit();
                            break;
                    }
                    break;
                case GraphType.LinkGraph:
                    _title = itemBox.Text + " " + kindBox.Text + " " + quantityBox.Text;
                    _plot = PopulatePartPlot(mechanism.PartsList[itemBox.SelectedIndex], out _unit);
                    break;
                default:
                    mechanism.PopulateGraphPlotCouplerCurve();
                    _plot = mechanism.GraphPlotCouplerCurve;
                    // The coupler curve is always labelled in millimetres.
                    _unit = "mm";
                    break;
            }
            MAGraphPlotProperty _property;
            // The name is fixed from the title the first time this plot object is shown. Later
            // visits keep it and any user edits.
            if (!plotProperties.TryGetValue(_plot, out _property))
            {
                _property = new MAGraphPlotProperty(_plot);
                _property.Name = _title;
                plotProperties.Add(_plot, _property);
            }
            plotGrid.SelectedObject = _property;
            // The special trace is labelled as Y across and −X up; every other plot runs against
            // time.
            bool _special = (GraphType)graphTypeBox.SelectedItem == GraphType.Special;
            plot.GraphPane.XAxis.Title.Text = _special ? "Y (" + _unit + ")" : "Time (s)";
            plot.GraphPane.YAxis.Title.Text = (_special ? "-X" : quantityBox.Text) + " (" + _unit + ")";
            // DrawCurve reads the property back from plotGrid, so plotGrid must be set first.
            DrawCurve();
        }

        /// <summary>
        /// Linear (X or Y), angular or centre-of-gravity position, velocity or acceleration of a
        /// part.
        /// </summary>
        private MAGraphPlot PopulatePartPlot(MAPart _part, out string _unit)
        {
            LinkGraphType _quantity = (LinkGraphType)quantityBox.SelectedItem;
            // The two CG kinds are linear and get linear units, just like Xdir and Ydir.
            bool _angular = kindBox.Text == "Angular";
            // For example, kind "Angular" with LinkVel gives GetAVelocityUnit, and "CG Xdir" with
            // LinkAccl gives GetLAccelerationUnit.
            _unit = _quantity == LinkGraphType.LinkPos ? (_angular ? _part.GetAJVUnit() : _part.GetLJVUnit())
                : _quantity == LinkGraphType.LinkVel ? (_angular ? _part.GetAVelocityUnit() : _part.GetLVelocityUnit())
                : (_angular ? _part.GetAAccelerationUnit() : _part.GetLAccelerationUnit());
            // The key joins the kind text and the enum name, as in "CG Ydir LinkVel". The default
            // serves "CG Ydir LinkAccl" and any pair not listed.
            switch (kindBox.Text + " " + _quantity)
            {
                case "Xdir LinkPos": _part.PopulateGraphPlotLinearPositionX(); return _part.GraphPlotLinearPosition;
                case "Xdir LinkVel": _part.PopulateGraphPlotLinearVelocityX(); return _part.GraphPlotLinearVelocity;
                case "Xdir LinkAccl": _part.PopulateGraphPlotLinearAccelerationX(); return _part.GraphPlotLinearAccelearation;
                case "Ydir LinkPos": _part.PopulateGraphPlotLinearPositionY(); return _part.GraphPlotLinearPositionY;
                case "Ydir LinkVel": _part.PopulateGraphPlotLinearVelocityY(); return _part.GraphPlotLinearVelocityY;
                case "Ydir LinkAccl": _part.PopulateGraphPlotLinearAccelerationY(); return _part.GraphPlotLinearAccelearationY;
                case "Angular LinkPos": _part.PopulateGraphPlotTheta(); return _part.GraphPlotTheta;
                case "Angular LinkVel": _part.PopulateGraphPlotThetaDot(); return _part.GraphPlotThetaDot;
                case "Angular LinkAccl": _part.PopulateGraphPlotThetaDDot(); return _part.GraphPlotThetaDDot;
                case "CG Xdir LinkPos": _part.PopulateGraphPlotLinkCGPositionX(); return _part.GraphPlotLinkCGPositionX;
                case "CG Xdir LinkVel": _part.PopulateGraphPlotLinkCGPVelocityX(); return _part.GraphPlotLinkCGVelocityX;
                case "CG Xdir LinkAccl": _part.PopulateGraphPlotLinkCGAccelerationX(); return _part.GraphPlotLinkCGAccelerationX;
                case "CG Ydir LinkPos": _part.PopulateGraphPlotLinkCGPositionY(); return _part.GraphPlotLinkCGPositionY;
                case "CG Ydir LinkVel": _part.PopulateGraphPlotLinkCGPVelocityY(); return _part.GraphPlotLinkCGVelocityY;
                default: _part.PopulateGraphPlotLinkCGAccelerationY(); return _part.GraphPlotLinkCGAccelerationY;
            }
        }

        /// <summary>
        /// Draws the selected plot as one curve in its property's colour, symbol and line style.
        /// </summary>
        private void DrawCurve()
        {
            // Expects plotGrid to hold an MAGraphPlotProperty. ShowPlot sets one before calling,
            // and the grid's change event can fire only once something is selected.
            MAGraphPlotProperty _property = (MAGraphPlotProperty)plotGrid.SelectedObject;
            GraphPane _pane = plot.GraphPane;
            // Only one curve is shown at a time, so earlier curves are removed.
            _pane.CurveList.Clear();
            _pane.Title.Text = _property.Name;
            LineItem _curve = _pane.AddCurve(_property.Name, _property.GetParentGraphPlotClass().PointPairList, _property.Color, _property.Symbol);
            _curve.Line.Style = _property.LineStyle;
            // AxisChange rescales the axes to the new points, and Invalidate repaints the control.
            plot.AxisChange();
            plot.Invalidate();
        }
        #endregion

        #region 3D View
        private void InitialiseView()
        {
            GL.ClearColor(Color.White);
            GL.Enable(EnableCap.DepthTest);
            // One light, with ColorMaterial so that the current colour sets ambient and diffuse,
            // and Normalize so normals stay unit length under scaled transforms.
            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Light0);
            GL.Enable(EnableCap.ColorMaterial);
            GL.Enable(EnableCap.Normalize);
            GL.ColorMaterial(MaterialFace.FrontAndBack, ColorMaterialParameter.AmbientAndDiffuse);
            GL.LightModel(LightModelParameter.LightModelAmbient, new float[] { 0.4f, 0.4f, 0.4f, 1 });
            // A w of 0 makes Light0 directional, shining along (0.5, 1, 2), over a grey ambient of
            // 0.4.
            GL.Light(LightName.Light0, LightParameter.Position, new float[] { 0.5f, 1, 2, 0 });
            GL.MatrixMode(MatrixMode.Modelview);
        }

        /// <summary>
        /// Draws the current frame with the chosen camera and shading, fitted to the scene that
        /// Simulate measured, then steps to the next frame.
        /// </summary>
        private void DrawNextFrame()
        {
            // Events are pumped before the checks so the window stays responsive even without a
            // mechanism.
            view.ProcessEvents();
            if (mechanism == null || !view.Exists)
            {
                return;
            }
            ShadeModel _shade = (ShadeModel)shadeBox.SelectedItem;
            // Flat gives flat shading; every other choice, wireframe included, shades smoothly.
            GL.ShadeModel(_shade == ShadeModel.Flat ? ShadingModel.Flat : ShadingModel.Smooth);
            // Wireframe draws polygon outlines; the other choices fill them.
            GL.PolygonMode(MaterialFace.FrontAndBack, _shade == ShadeModel.Wireframe ? PolygonMode.Line : PolygonMode.Fill);
            // The viewport is reset from the window's current size every frame, so resizing takes
            // effect on the next tick.
            GL.Viewport(0, 0, view.Width, view.Height);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

            // _eye is a unit direction from the scene centre. Top looks along Y, so up cannot also
            // be Y and −Z is used; the default is the isometric (1, 1, 1) / √3.
            Vector3d _eye, _up = Vector3d.UnitY;
            switch ((LookAtView)viewBox.SelectedItem)
            {
                case LookAtView.Front: _eye = Vector3d.UnitZ; break;
                case LookAtView.Top: _eye = Vector3d.UnitY; _up = -Vector3d.UnitZ; break;
                case LookAtView.Right: _eye = Vector3d.UnitX; break;
                default: _eye = new Vector3d(1, 1, 1).Normalized(); break;
            }
            // Draw loads the identity into the modelview matrix, so the camera goes into the
            // projection.
            Matrix4d _camera = Matrix4d.LookAt(sceneCentre + 2 * sceneRadius * _eye, sceneCentre, _up)
                * Matrix4d.CreateOrthographic(2 * sceneRadius * view.Width / Math.Max(view.Height, 1), 2 * sceneRadius, 0, 4 * sceneRadius);
            // The eye sits 2·sceneRadius from the centre, with near 0 and far 4·sceneRadius, so a
            // sphere of sceneRadius fits in depth. Example: radius 400 in an 800×600 view gives a
            // width of 1066.7, a height of 800 and a depth of 0..1600. Math.Max keeps a
            // zero-height window from dividing by zero.
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref _camera);
            GL.MatrixMode(MatrixMode.Modelview);
            mechanism.Draw(mechanism.CurrentFrame);
            view.SwapBuffers();
            // There are NoOfSteps + 1 frames, numbered 0..NoOfSteps. With 100 steps, frame 100
            // wraps back to 0.
            mechanism.CurrentFrame = (mechanism.CurrentFrame + 1) % (mechanism.NoOfSteps + 1);
        }
        #endregion
    }
}
