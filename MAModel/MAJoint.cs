using System;
using System.Collections.Generic;

namespace MAModel
{
    /// <summary>
    /// Joint base class
    /// </summary>
    public class MAJoint : MAObject
    {
        /// <summary>
        /// Component A which is connected by the joint
        /// </summary>
        protected MAComponent componentA;

        /// <summary>
        /// Component B which is connected by the joint
        /// </summary>
        protected MAComponent componentB;

        /// <summary>
        /// Frame attached to component A 
        /// </summary>
        protected MACoordSys coordSysA;

        /// <summary>
        /// Frame attached to component B 
        /// </summary>
        protected MACoordSys coordSysB;

        /// <summary>
        /// Current joint value. Its unit depends on the joint subtype, as returned by GetJVUnit.
        /// </summary>
        private double jointValue;

        private double jointValueMin;

        private double jointValueMax;

        /// <summary>
        /// Position index of the joint. It is set from outside; nothing in this class reads it.
        /// </summary>
        private int index;

        /// <summary>
        /// List of all the joint values at all simulation steps
        /// </summary>
        private List<double> jointValueList;

        /// <summary>
        /// List of all the joint velocities at all simulation steps
        /// </summary>
        private List<double> jointVelocityList;

        /// <summary>
        /// List of all the joint accelerations at all simulation steps
        /// </summary>
        private List<double> jointAccelerationList;

        /// <summary>
        /// Component A which is connected by the joint
        /// </summary>
        public MAComponent ComponentA
        {
            get { return componentA; }
            set { componentA = value; }
        }

        /// <summary>
        /// Component B which is connected by the joint
        /// </summary>
        public MAComponent ComponentB
        {
            get { return componentB; }
            set { componentB = value; }
        }

        /// <summary>
        /// Frame attached to component A 
        /// </summary>
        public MACoordSys CoordSysA
        {
            get { return coordSysA; }
            set { coordSysA = value; }
        }

        /// <summary>
        ///Frame attached to component B
        /// </summary>
        public MACoordSys CoordSysB
        {
            get { return coordSysB; }
            set { coordSysB = value; }
        }

        /// <summary>
        /// Index the joint
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

      
        /// <summary>
        /// val/degree
        /// </summary>
        public double JointValue
        {
            get { return jointValue; }
            set { jointValue = value; }
        }


        /// <summary>
        /// m/degree
        /// </summary>
        public double JointValueMax
        {
            get { return jointValueMax; }
            set { jointValueMax = value; }
        }

        /// <summary>
        /// val/degree
        /// </summary>
        public double JointValueMin
        {
            get { return jointValueMin; }
            set { jointValueMin = value; }
        }

        /// <summary>
        /// List of all the joint values at all simulation steps
        /// </summary>
        public List<double> JointValueList
        {
            get { return jointValueList; }
            set { jointValueList = value; }
        }

        protected MAGraphPlot graphPlotTheta = new MAGraphPlot();
        protected MAGraphPlot graphPlotThetaDot = new MAGraphPlot();
        protected MAGraphPlot graphPlotThetaDDot = new MAGraphPlot();

        /// <summary>
        /// The three per-step lists start empty so subclasses and mechanisms can add to them
        /// straight away. Value, velocity and acceleration lists are expected to grow together, one
        /// entry per simulation step.
        /// </summary>
        public MAJoint()
        {
            jointValueList = new List<Double>();
            jointVelocityList = new List<Double>();
            jointAccelerationList = new List<Double>();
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


        /// <summary>
        /// List of all the joint velocities at all simulation steps
        /// </summary>
        public List<double> JointVelocityList
        {
            get { return jointVelocityList; }
            set { jointVelocityList = value; }
        }


        /// <summary>
        /// List of all the joint accelerations at all simulation steps
        /// </summary>
        public List<double> JointAccelerationList
        {
            get { return jointAccelerationList; }
            set { jointAccelerationList = value; }
        }

        /// <summary>
        /// The base joint has no unit, so it returns an empty string. Prismatic and revolute joints
        /// override these three unit methods.
        /// </summary>
        public virtual String GetJVUnit()
        {
            return String.Empty;
        }
        public virtual String GetVelocityUnit()
        {
            return String.Empty;
        }
        public virtual String GetAccelerationUnit()
        {
            return String.Empty;
        }


        /// <summary>
        /// The base joint reports zero. Subclasses scale the stored value at the given step index,
        /// so _frame must be within the velocity list.
        /// </summary>
        internal virtual double GetVelocityInSI(int _frame)
        {
            return 0;
        }
        internal virtual double GetAccelerationInSI(int _frame)
        {
            return 0;
        }

        /// <summary>
        /// The base joint does nothing here. Subclasses refill the matching plot from the stored
        /// lists against the active mechanism's timeList.
        /// </summary>
        public virtual void PopulateGraphPlotTheta()
        {
        }

        public virtual void PopulateGraphPlotThetaDot()
        {
        }

        public virtual void PopulateGraphPlotThetaDDot()
        {
        }
    }
}
