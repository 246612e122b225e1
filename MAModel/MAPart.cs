/*
 * MAPart keeps a part's drawable shapes and pin shapes, compiles them once into an OpenGL display
 * list, and replays that list for any simulation frame under that frame's transform matrix. It
 * also holds the part's per-frame kinematic results (linear, angular and centre-of-gravity series)
 * and turns each into a time-based point list for plotting. Populate3DModel has to run before
 * Draw, because Draw only calls the display list id that Populate3DModel stores. Each
 * PopulateGraphPlot method pairs entry i of a result list with entry i of the active mechanism's
 * timeList, so the two lists are expected to run in parallel. Angular series are scaled by 180/π
 * before plotting, except for a part whose name is exactly "Ground".
 */
using MAGeometry;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MAModel
{
    /// <summary>
    /// A mechanism part that is also a component: it owns geometry for rendering and the result
    /// series for plotting.
    /// </summary>
    public class MAPart : MAComponent
    {
        #region Fields
        /// <summary>
        /// Shapes compiled into the display list in this order, each drawn under its own Transf and
        /// in the part's color.
        /// </summary>
        protected List<MAShape> shapesList;
        /// <summary>
        /// Pins are compiled after all shapes and drawn in the global pin color, not in the part
        /// color.
        /// </summary>
        protected List<MAPinShape> pinsList;
        /// <summary>
        /// Angular results, one value per time step; the plotting code scales them by 180/π, which
        /// treats them as radians.
        /// </summary>
        private List<double> linkAngPositionList;
        private List<double> linkAngVelocityList;
        private List<double> linkAngAccelerationList;

        /// <summary>
        /// Linear results, one vector per time step; only the X and Y components are plotted.
        /// </summary>
        private List<MAVector> linkLinearPosList;
        private List<MAVector> linkLinearVelocityList;
        private List<MAVector> linkLinearAcclList;

        /// <summary>
        /// Centre-of-gravity results, one vector per time step, plotted separately as X and Y
        /// series.
        /// </summary>
        private List<MAVector> linkCGPositionList;
        private List<MAVector> linkCGVelocityList;
        private List<MAVector> linkCGAcclList;

        /// <summary>
        /// This plot holds the X series even though its name has no X suffix; each plot is cleared
        /// and refilled by its PopulateGraphPlot method.
        /// </summary>
        protected MAGraphPlot graphPlotLinearPosition = new MAGraphPlot();
        protected MAGraphPlot graphPlotLinearVelocity = new MAGraphPlot();
        protected MAGraphPlot graphPlotLinearAcceleration = new MAGraphPlot();
        protected MAGraphPlot graphPlotLinearPositionY = new MAGraphPlot();
        protected MAGraphPlot graphPlotLinearVelocityY = new MAGraphPlot();
        protected MAGraphPlot graphPlotLinearAccelerationY = new MAGraphPlot();

        protected MAGraphPlot graphPlotLinkCGPositionX = new MAGraphPlot();
        protected MAGraphPlot graphPlotLinkCGVelocityX = new MAGraphPlot();
        protected MAGraphPlot graphPlotLinkCGAccelerationX = new MAGraphPlot();

        protected MAGraphPlot graphPlotLinkCGPositionY = new MAGraphPlot();
        protected MAGraphPlot graphPlotLinkCGVelocityY = new MAGraphPlot();
        protected MAGraphPlot graphPlotLinkCGAccelerationY = new MAGraphPlot();

        /// <summary>
        /// Angle, angular velocity and angular acceleration plots, filled from the three angular
        /// lists.
        /// </summary>
        protected MAGraphPlot graphPlotTheta = new MAGraphPlot();
        protected MAGraphPlot graphPlotThetaDot = new MAGraphPlot();
        protected MAGraphPlot graphPlotThetaDDot = new MAGraphPlot();

        protected Vector3d massCenterf;
        protected MAMassProperty massProperty;
        /// <summary>
        /// One matrix per animation frame; Draw uses the frame number directly as an index into
        /// this list.
        /// </summary>
        protected List<Matrix4d> simDataTransF;
        /// <summary>
        /// Part color, recorded into the display list at compile time, so a later change has no
        /// effect until Populate3DModel runs again.
        /// </summary>
        protected Color color;
        #endregion
        #region Properties
        public MAGraphPlot GraphPlotLinkCGPositionX
        {
            get { return graphPlotLinkCGPositionX; }
            set { graphPlotLinkCGPositionX = value; }
        }
        public MAGraphPlot GraphPlotLinkCGVelocityX
        {
            get { return graphPlotLinkCGVelocityX; }
            set { graphPlotLinkCGVelocityX = value; }
        }
        public MAGraphPlot GraphPlotLinkCGAccelerationX
        {
            get { return graphPlotLinkCGAccelerationX; }
            set { graphPlotLinkCGAccelerationX = value; }
        }

        public MAGraphPlot GraphPlotLinkCGPositionY
        {
            get { return graphPlotLinkCGPositionY; }
            set { graphPlotLinkCGPositionY = value; }
        }
        public MAGraphPlot GraphPlotLinkCGVelocityY
        {
            get { return graphPlotLinkCGVelocityY; }
            set { graphPlotLinkCGVelocityY = value; }
        }
        public MAGraphPlot GraphPlotLinkCGAccelerationY
        {
            get { return graphPlotLinkCGAccelerationY; }
            set { graphPlotLinkCGAccelerationY = value; }
        }
 
        public List<MAShape> ShapesList
        {
            get { return shapesList; }
            set { shapesList = value; }
        }

        public List<MAPinShape> PinsList
        {
            get { return pinsList; }
            set { pinsList = value; }
        }

        public List<MAVector> LinkCGPositionList
        {
            get { return linkCGPositionList; }
            set { linkCGPositionList = value; }
        }

        public List<MAVector> LinkCGVelocityList
        {
            get { return linkCGVelocityList; }
            set { linkCGVelocityList = value; }
        }

        public List<MAVector> LinkCGAcclList
        {
            get { return linkCGAcclList; }
            set { linkCGAcclList = value; }
        }

        public List<double> LinkAngPositonList
        {
            get { return linkAngPositionList; }
            set { linkAngPositionList = value; }
        }

        public List<double> LinkAngVelocityList
        {
            get { return linkAngVelocityList; }
            set { linkAngVelocityList = value; }
        }

        public List<double> LinkAngAccelerationList
        {
            get { return linkAngAccelerationList; }
            set { linkAngAccelerationList = value; }
        }

        public List<MAVector> LinkLinearPosList
        {
            get { return linkLinearPosList; }
            set { linkLinearPosList = value; }
        }
         
         public List<MAVector> LinkLinearVelocityList
        {
            get { return linkLinearVelocityList; }
            set { linkLinearVelocityList = value; }
        }
         
         public List<MAVector> LinkLinearAcclList
        {
            get { return linkLinearAcclList; }
            set { linkLinearAcclList = value; }
        }
        
        public MAGraphPlot GraphPlotLinearPosition
        {
            get { return graphPlotLinearPosition; }
            set { graphPlotLinearPosition = value; }
        }

        public MAGraphPlot GraphPlotLinearVelocity
        {
            get { return graphPlotLinearVelocity; }
            set { graphPlotLinearVelocity = value; }
        }

        public MAGraphPlot GraphPlotLinearAccelearation
        {
            get { return graphPlotLinearAcceleration; }
            set { graphPlotLinearAcceleration = value; }
        }

        public MAGraphPlot GraphPlotLinearPositionY
        {
            get { return graphPlotLinearPositionY; }
            set { graphPlotLinearPositionY = value; }
        }

        public MAGraphPlot GraphPlotLinearVelocityY
        {
            get { return graphPlotLinearVelocityY; }
            set { graphPlotLinearVelocityY = value; }
        }

        public MAGraphPlot GraphPlotLinearAccelearationY
        {
            get { return graphPlotLinearAccelerationY; }
            set { graphPlotLinearAccelerationY = value; }
        }

        public MAGraphPlot GraphPlotTheta
        {
            get { return graphPlotTheta; }
            set { graphPlotTheta = value; }
        }

        public MAGraphPlot GraphPlotThetaDot
        {
            get { return graphPlotThetaDot; }
            set { graphPlotThetaDot = value; }
        }

        public MAGraphPlot GraphPlotThetaDDot
        {
            get { return graphPlotThetaDDot; }
            set { graphPlotThetaDDot = value; }
        }
        
        public Vector3d MassCenterf
        {
            get { return massCenterf; }
            set { massCenterf = value; }
        }
        public MAMassProperty MassProperty
        {
            get { return massProperty; }
            set { massProperty = value; }
        }
        public List<Matrix4d> SimDataTransF
        {
            get { return simDataTransF; }
            set { simDataTransF = value; }
        }
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        #endregion

        /// <summary>
        /// Every list starts empty rather than null, so Draw and the plot methods do nothing until
        /// results are added; the setters can still replace a list with another one.
        /// </summary>
        public MAPart()
        {
            shapesList = new List<MAShape>();
            pinsList = new List<MAPinShape>();
            simDataTransF = new List<Matrix4d>();
            linkLinearAcclList = new List<MAVector>();
            linkLinearPosList = new List<MAVector>();
            linkLinearVelocityList = new List<MAVector>();

            linkAngPositionList = new List<double>();
            linkAngVelocityList = new List<double>();
            linkAngAccelerationList = new List<double>();

            linkCGPositionList = new List<MAVector>();
            linkCGVelocityList = new List<MAVector>();
            linkCGAcclList = new List<MAVector>();
        }

        /// <summary>
        /// Compiles the part's geometry into a fresh display list; call it again after changing
        /// shapes, pins or color, because Draw replays only what was compiled here.
        /// </summary>
        public override void Populate3DModel()
        {
            // A new list ID is generated on every call, and the previous list is deleted first.
            if (callListID != 0)
            {
                GL.DeleteLists(callListID, 1);
            }
            callListID = GL.GenLists(1);
            // Runs immediately because it comes before NewList, so it resets the current matrix
            // and is not stored in the list.
            GL.LoadIdentity();

            // In Compile mode the commands are only recorded, not executed, so nothing appears on
            // screen during this call.
            GL.NewList(callListID, ListMode.Compile);
            GL.Color3(color);
            foreach (MAShape shape in shapesList)
            {
                // Push and pop keep one shape's Transf from carrying over to the next; without
                // them a shape translated by 2 would move every later shape by 2 as well.
                GL.PushMatrix();
                {
                    Matrix4d tempMat = shape.Transf;
                    GL.MultMatrix(ref tempMat);
                    shape.Draw();
                }
                GL.PopMatrix();
            }

            //Draw Pin Shapes
            GL.Color3(MAGlobalClass.PinColor);
            // The pin color change is recorded in the list after the shapes, so pins never take
            // the part color.
            foreach (MAPinShape pinShape in pinsList)
            {
                GL.PushMatrix();
                {
                    Matrix4d transMat = pinShape.Transf;
                    GL.MultMatrix(ref transMat);
                    pinShape.Draw();
                }
                GL.PopMatrix();
            }
            // Closes the recording; every GL call between NewList and here is replayed by each
            // CallList in Draw.
            GL.EndList(); 
        }

        //A prototype for drawing irrespective of partype
        public void Draw(int _frame)
        {
            // A frame outside the range of simDataTransF draws nothing and raises no error; with
            // 10 frames, values -1 and 10 are both skipped.
            if (_frame >= 0 && _frame < simDataTransF.Count)
            {
                GL.PushMatrix();
                {
                    // The frame matrix is multiplied in first, so each shape's own Transf recorded
                    // in the list is applied inside this frame transform.
                    Matrix4d tempMat = simDataTransF[_frame];
                    GL.MultMatrix(ref tempMat);
                    GL.CallList(callListID);
                }
                GL.PopMatrix();
            }
        }

        internal void DrawCoordSys(int _frame)
        {
        }

        #region Linear and Angular Plots
        /// <summary>
        /// Unit label strings for the plots; the angular ones say degrees, which matches the 180/π
        /// scaling in the theta plot methods.
        /// </summary>
        public string GetLJVUnit()
        {
            return "m";
        }
        public string GetLVelocityUnit()
        {
            return "m/s";
        }
        public string GetLAccelerationUnit()
        {
            return "m/s^2";
        }
        public string GetAJVUnit()
        {
            return "degree";
        }
        public string GetAVelocityUnit()
        {
            return "degree/s";
        }
        public string GetAAccelerationUnit()
        {
            return "degree/s^2";
        }

        /// <summary>
        /// Clears the plot before rebuilding it, so repeated calls do not duplicate points;
        /// timeList must have at least as many entries as the position list or indexing throws.
        /// </summary>
        public void PopulateGraphPlotLinearPositionX()
        {
            graphPlotLinearPosition.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector LPosition in LinkLinearPosList)
            {
                // Counter i walks the time list in step with the foreach; for positions at times
                // [0, 0.1, 0.2] the points are (0, x0), (0.1, x1), (0.2, x2).
                graphPlotLinearPosition.PointPairList.Add(timeList[i], LPosition.X);
                i++;
            }
        }

        /// <summary>
        /// Same pairing with the active mechanism's time list as the X method, but it plots the Y
        /// component into its own plot.
        /// </summary>
        public void PopulateGraphPlotLinearPositionY()
        {
            graphPlotLinearPositionY.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector LPosition in LinkLinearPosList)
            {
                graphPlotLinearPositionY.PointPairList.Add(timeList[i], LPosition.Y);
                i++;
            }
        }

        /// <summary>
        /// Velocity X series, built from the linear velocity list in the same way as the position
        /// plots.
        /// </summary>
        public void PopulateGraphPlotLinearVelocityX()
        {
            graphPlotLinearVelocity.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector LVelocity in LinkLinearVelocityList)
            {
                graphPlotLinearVelocity.PointPairList.Add(timeList[i], LVelocity.X);
                i++;
            }
        }

        /// <summary>
        /// Velocity Y series; it shares its source list with the X method, so both plots have the
        /// same number of points.
        /// </summary>
        public void PopulateGraphPlotLinearVelocityY()
        {
            graphPlotLinearVelocityY.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector LVelocity in LinkLinearVelocityList)
            {
                graphPlotLinearVelocityY.PointPairList.Add(timeList[i], LVelocity.Y);
                i++;
            }
        }

        /// <summary>
        /// Acceleration X series, read from the backing field; the LinkLinearAcclList property
        /// returns the same list.
        /// </summary>
        public void PopulateGraphPlotLinearAccelerationX()
        {
            graphPlotLinearAcceleration.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector LAcceleration in linkLinearAcclList)
            {
                graphPlotLinearAcceleration.PointPairList.Add(timeList[i], LAcceleration.X);
                i++;
            }
        }

        /// <summary>
        /// Acceleration Y series, built the same way from the same acceleration list.
        /// </summary>
        public void PopulateGraphPlotLinearAccelerationY()
        {
            graphPlotLinearAccelerationY.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector LAcceleration in linkLinearAcclList)
            {
                graphPlotLinearAccelerationY.PointPairList.Add(timeList[i], LAcceleration.Y);
                i++;
            }
        }

        /// <summary>
        /// Builds the angle plot, scaling each value by 180/π unless the part is named "Ground";
        /// 1.5708 becomes about 90.
        /// </summary>
        public void PopulateGraphPlotTheta()
        {
            graphPlotTheta.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (double angularValue in linkAngPositionList)
            {
                // The comparison is exact and case-sensitive, so only the name "Ground" keeps the
                // raw values; "ground" would still be scaled.
                if (String.Equals(name, "Ground"))
                {
                    graphPlotTheta.PointPairList.Add(timeList[i], angularValue);
                }
                else
                {
                    graphPlotTheta.PointPairList.Add(timeList[i], angularValue * 180 / Math.PI);
                }
                i++;
            }
        }

        /// <summary>
        /// Angular velocity plot, with the same "Ground" exception and the same 180/π scaling as
        /// the angle plot.
        /// </summary>
        public void PopulateGraphPlotThetaDot()
        {
            graphPlotThetaDot.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (double angularValue in linkAngVelocityList)
            {
                if (String.Equals(name, "Ground"))
                {
                    graphPlotThetaDot.PointPairList.Add(timeList[i], angularValue);
                }
                else
                {
                    graphPlotThetaDot.PointPairList.Add(timeList[i], angularValue * 180 / Math.PI);
                }
                i++;
            }
        }

        /// <summary>
        /// Angular acceleration plot, following the same rule: the raw value for "Ground" and the
        /// value times 180/π for any other name.
        /// </summary>
        public void PopulateGraphPlotThetaDDot()
        {
            graphPlotThetaDDot.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (double angularValue in linkAngAccelerationList)
            {
                if (String.Equals(name, "Ground"))
                {
                    graphPlotThetaDDot.PointPairList.Add(timeList[i], angularValue);
                }
                else
                {
                    graphPlotThetaDDot.PointPairList.Add(timeList[i], angularValue * 180 / Math.PI);
                }
                i++;
            }
        }

        /// <summary>
        /// X component of the centre-of-gravity position against time; the time list must be at
        /// least as long as the CG list.
        /// </summary>
        public void PopulateGraphPlotLinkCGPositionX()
        {
            graphPlotLinkCGPositionX.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector partPosition in LinkCGPositionList)
            {
                graphPlotLinkCGPositionX.PointPairList.Add(timeList[i], partPosition.X);
                i++;
            }
        }

        /// <summary>
        /// X component of the centre-of-gravity velocity; the loop variable is named partPosition
        /// but holds velocity vectors.
        /// </summary>
        public void PopulateGraphPlotLinkCGPVelocityX()
        {
            graphPlotLinkCGVelocityX.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector partPosition in LinkCGVelocityList)
            {
                graphPlotLinkCGVelocityX.PointPairList.Add(timeList[i], partPosition.X);
                i++;
            }
        }

        /// <summary>
        /// X component of the centre-of-gravity acceleration, taken from LinkCGAcclList.
        /// </summary>
        public void PopulateGraphPlotLinkCGAccelerationX()
        {
            graphPlotLinkCGAccelerationX.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector partPosition in LinkCGAcclList)
            {
                graphPlotLinkCGAccelerationX.PointPairList.Add(timeList[i], partPosition.X);
                i++;
            }
        }

        /// <summary>
        /// Y component of the centre-of-gravity position, from the same list as the X position
        /// plot.
        /// </summary>
        public void PopulateGraphPlotLinkCGPositionY()
        {
            graphPlotLinkCGPositionY.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector partPosition in LinkCGPositionList)
            {
                graphPlotLinkCGPositionY.PointPairList.Add(timeList[i], partPosition.Y);
                i++;
            }
        }

        /// <summary>
        /// Y component of the centre-of-gravity velocity, cleared first like every other plot.
        /// </summary>
        public void PopulateGraphPlotLinkCGPVelocityY()
        {
            graphPlotLinkCGVelocityY.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector partPosition in LinkCGVelocityList)
            {
                graphPlotLinkCGVelocityY.PointPairList.Add(timeList[i], partPosition.Y);
                i++;
            }
        }

        /// <summary>
        /// Y component of the centre-of-gravity acceleration; an empty CG list leaves this plot
        /// empty after the Clear.
        /// </summary>
        public void PopulateGraphPlotLinkCGAccelerationY()
        {
            graphPlotLinkCGAccelerationY.PointPairList.Clear();
            int i = 0;
            List<double> timeList = MAGlobalClass.ActiveMechanism.timeList;

            foreach (MAVector partPosition in LinkCGAcclList)
            {
                graphPlotLinkCGAccelerationY.PointPairList.Add(timeList[i], partPosition.Y);
                i++;
            }
        }
        #endregion
    }
}
