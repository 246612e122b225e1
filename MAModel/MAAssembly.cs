/*
 * Holds an assembly's parts and joints and computes per-frame kinematic data for them.
 * ComputeSimData clears old results and builds a time list of NoOfSteps + 1 instants across
 * TimeSpan. It then fills the input joint's value, velocity and acceleration lists from the
 * profile chosen in MAGlobalClass.InputJointTrajectory, and calls two virtual hooks that derived
 * mechanisms override to fill the other joints and the parts. Draw passes one frame index to every
 * part. Most per-frame lists are appended to rather than replaced, so the steps must run in this
 * order and start from cleared lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using OpenTK;
using OpenTK.Graphics.OpenGL;

using ZedGraph;
using MAGeometry;

namespace MAModel
{
    public class MAAssembly : MAComponent
    {
        #region Variables
        /// <summary>
        /// Parts and joints in the order derived classes add them. Populate3DModel and Draw need
        /// partsList to be non-null; ClearSimData skips a null list.
        /// </summary>
        protected List<MAPart> partsList;
        protected List<MAJoint> jointsList;
        protected int dof;

        //Animation needs a frame counter to know which frame is being displayed currently
        protected int currentFrame;
        // To check whether Assembly's simulation data exists or not.
        protected bool simDataExists;
        // The number of intervals in one loop of the motion of the mechanism.
        protected int noOfSteps;
        // Time Duration in Seconds
        protected double timeSpan;
        /// <summary>
        /// Instants in seconds from 0 to timeSpan inclusive, rebuilt by PopulateTimeList. The
        /// cycloidal, cubic, cosine and quintic profiles add one input sample per entry.
        /// </summary>
        public List<double> timeList;

        /// <summary>
        /// Input Link is either a joint (Rotary as well as Prismatic) in a mechanical system
        /// or it could be a special movement like for example a mouse movement, or 
        /// a pressure transducer drive
        /// </summary>
        protected MAJoint inputJoint;
        /// <summary>
        /// Per-sample scratch values for the trajectory methods; each is overwritten before it is
        /// read.
        /// </summary>
        private double _value;
        private double _velocityValue;
        private double _accValue;
        /// <summary>
        /// Multiplies the input joint's maximum only when that maximum is exactly 360, and only in
        /// the cycloidal and linear profiles; a value of 2 turns 0..360 into 0..720 degrees.
        /// </summary>
        protected int inputRotations = 1;
        protected MAGraphPlot graphPlotCouplerCurve = new MAGraphPlot();
        protected MACouplerCurve couplercurve;
        public int missingRangeLimit = 0;
        #endregion
        #region Properties
        public MAGraphPlot GraphPlotCouplerCurve
        {
            get
            {
                return graphPlotCouplerCurve;
            }
            set
            {
                graphPlotCouplerCurve = value;
            }
        }
        /// <summary>
        /// Rebuilds the plot from MAGlobalClass.TracePointList, so it shows whatever the last
        /// PopulatePartsSimData run recorded; call it after ComputeSimData. An empty trace list
        /// gives an empty plot.
        /// </summary>
        public void PopulateGraphPlotCouplerCurve()
        {
            graphPlotCouplerCurve.PointPairList.Clear();

            foreach (MAPoints eachpoint in MAGlobalClass.TracePointList)
            {
                // ZedGraph's Add takes x and then y, so the trace point's Y becomes the plot's x
                // and its negated X becomes the plot's y. For SliderMechanism this turns the
                // drawing coordinates back into the mechanism's own x and y, scaled by 1000.
                graphPlotCouplerCurve.PointPairList.Add(eachpoint.Y, -eachpoint.X);//1st to be plotted on Y axis , then X
            }            
        }
        public MACouplerCurve Couplercurve
        {
            get
            {
                return couplercurve;
            }
            set
            {
                couplercurve = value;
            }
        }
        public List<MAPart> PartsList
        {
            get
            {
                return partsList;
            }
            set
            {
                partsList = value;
            }
        }
        public List<MAJoint> JointsList
        {
            get
            {
                return jointsList;
            }
            set
            {
                jointsList = value;
            }
        }
        public int DOF
        {
            get
            {
                return dof;
            }
            set
            {
                dof = value;
            }
        }
        public int CurrentFrame
        {
            get
            {
                return currentFrame;
            }
            set
            {
                currentFrame = value;
            }
        }
        public bool SimDataExists
        {
            get
            {
                return simDataExists;
            }
            set
            {
                simDataExists = value;
            }
        }
        public int NoOfSteps
        {
            get
            {
                return noOfSteps;
            }
            set
            {
                noOfSteps = value;
            }
        }
        public double TimeSpan
        {
            get
            {
                return timeSpan;
            }
            set
            {
                timeSpan = value;
            }
        }
        public MAJoint InputJoint
        {
            get
            {
                return inputJoint;
            }
            set
            {
                inputJoint = value;
            }
        }   
        #endregion

        #region Constructor
        /// <summary>
        /// Defaults give 100 intervals over 20 seconds: 101 samples, 0.2 s apart.
        /// </summary>
        public MAAssembly()
        {
            noOfSteps = 100;
            timeSpan = 20;            
        }
        #endregion    

        #region Methods
        public virtual void UpdateMechanism()
        {}
        public virtual void PopulateLinksShape()
        { }
        /// <summary>
        /// Builds each part's 3D model in list order.
        /// </summary>
        public override void Populate3DModel()
        {
            ///calling the populate 3dmodel of each of the parts!!            
            foreach (MAPart eachPart in partsList)
            {
                eachPart.Populate3DModel();                
            }            
        }
        public virtual void DetermineInputJointRange()
        {}

        #region KinematicSimulation
        /// <summary>
        /// Order matters. The input joint's lists must exist before PopulateOtherJointsTrajectory
        /// reads them by index, and the joint lists must exist before PopulatePartsSimData reads
        /// them. Clearing first stops the appended lists from growing by a full run on each call.
        /// </summary>
        public void ComputeSimData()
        {
            ClearSimData();
            
            PopulateTimeList();
            PopulateInputJointTrajectory(inputJoint);
            PopulateOtherJointsTrajectory();
            PopulatePartsSimData();            
            // Set only after all lists are filled. ClearSimData does nothing while this is false,
            // so the first run starts from whatever the part and joint lists already hold.
            simDataExists = true;
        }
        private void PopulateTimeList()
        {
            timeList = new List<double>();
            // Example: timeSpan 20 and noOfSteps 100 give an interval of 0.2 and entries 0, 0.2,
            // ..., 20. The loop is inclusive, so it adds noOfSteps + 1 entries. A noOfSteps of 0
            // makes the interval infinite, and the single entry 0 * infinity is NaN.
            double _interval = timeSpan/noOfSteps;            
            for (int i = 0; i <= noOfSteps; i++)
            {
                timeList.Add(i * _interval);
            }
        }
        private void PopulateInputJointTrajectory(MAJoint inputJoint)
        {
            // Dispatches on the global setting, not on the joint. The cycloidal branch uses the
            // parameter, while the others read the inputJoint field; the two are the same object
            // when called from ComputeSimData. An unmatched value fills nothing.
            switch (MAGlobalClass.InputJointTrajectory)
            {
                case JointTrajectory.Cycloidal:
                    PopulateCycloidal(inputJoint);
                    break;
                case JointTrajectory.Cubic:
                    PopulateCubic();
                    break;
                case JointTrajectory.Cosine:
                    PopulateCosine();
                    break;
                case JointTrajectory.Quintic:
                    PopulateQuintic();
                    break;
                case JointTrajectory.Linear:
                    PopulateLinear();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Cycloidal profile whose period 2π/w equals timeSpan. The value rises from min to max
        /// with zero velocity at both ends. Example with min 0, max 360 and T 20: at t = 10 the
        /// value is 180 and the velocity is at its peak, 2 * 360 / 20 = 36 degrees per second.
        /// </summary>
        private void PopulateCycloidal(MAJoint inputJoint)
        { 
            // Only the value list is replaced. Velocity and acceleration are appended, so they
            // must already have been cleared, as ComputeSimData arranges.
            inputJoint.JointValueList = new List<double>();
            double _valuemin = inputJoint.JointValueMin;
            double _valuemax;
            // A maximum of exactly 360 is read as a full turn and scaled by inputRotations. Any
            // other maximum, such as a narrowed range, is used as it stands.
            if (inputJoint.JointValueMax == 360)
            {
                _valuemax = inputRotations * inputJoint.JointValueMax;
            }
            else
            {
                _valuemax = inputJoint.JointValueMax;
            }
            double _rangevalue = _valuemax - _valuemin;
            double _w = 2 * Math.PI / timeSpan;
            foreach (double _timestep in timeList)//so for all Y frames (i.e between all times)
            {
                //equation to calculate angular position as a function of slider disp.
                _value = _valuemin + _rangevalue / timeSpan * (_timestep - Math.Sin(_w * _timestep) / _w);//input angle change wrt time
                inputJoint.JointValueList.Add(_value);//now to that add each item in JOINT VALUE LIST
                _velocityValue = _rangevalue / timeSpan * (1 - Math.Cos(_w * _timestep));
                inputJoint.JointVelocityList.Add(_velocityValue);
                // Time derivative of the velocity line above: range/T * w * sin(w t), which is
                // zero at both ends.
                _accValue = _rangevalue / timeSpan * (_w * Math.Sin(_w * _timestep));
                inputJoint.JointAccelerationList.Add(_accValue);
            }
        }
        /// <summary>
        /// Spreads the range over noOfSteps equal steps by index rather than by timeList, with
        /// constant velocity and zero acceleration. Example with min 0, max 360, 100 steps and T
        /// 20: each step is 3.6 degrees and the velocity is 3.6 * 100 / 20 = 18 degrees per second.
        /// </summary>
        private void PopulateLinear()
        {
            inputJoint.JointValueList = new List<double>();
            double _valuemin = inputJoint.JointValueMin;
            double _valuemax; //valuemax is the max value of angle in degrees     
            if (inputJoint.JointValueMax == 360)
            {
                _valuemax = inputRotations * inputJoint.JointValueMax;
            }
            else
            {
                _valuemax = inputJoint.JointValueMax;
            }
            double _rangevalue = _valuemax - _valuemin;
            double _interval = _rangevalue / noOfSteps;
            for (int i = 0; i <= noOfSteps; i++)
            {
                double _stepValue = _valuemin + i * _interval;
                inputJoint.JointValueList.Add(_stepValue);
                _velocityValue = _interval * noOfSteps / timeSpan;
                inputJoint.JointVelocityList.Add(_velocityValue);
                _accValue = 0;
                inputJoint.JointAccelerationList.Add(_accValue);
            }

        }
        /// <summary>
        /// Normalised time tn runs from 0 to 1, and -2tn³ + 3tn² goes from 0 to 1 with zero slope
        /// at both ends. Example: at tn = 0.5 with range 360 and T 20, the value is 180 and the
        /// velocity is 18 * 1.5 = 27. The inputRotations scaling is not applied here, nor in the
        /// cosine and quintic profiles.
        /// </summary>
        private void PopulateCubic()
        {
            inputJoint.JointValueList = new List<double>();
            double _valuemin = inputJoint.JointValueMin;
            double _valuemax = inputJoint.JointValueMax;
            double _rangevalue = _valuemax - _valuemin;
            double _disp;
            //loop to compute all positions of the mechanism (mainly all positions of coordsys of each part)
            foreach (double _timestep in timeList)
            {
                double _tn = _timestep / timeSpan;
                _disp = _valuemin + (_rangevalue * ((-2) * Math.Pow(_tn, 3) + 3 * Math.Pow(_tn, 2)));
                inputJoint.JointValueList.Add(_disp);
                _velocityValue = _rangevalue / timeSpan * (6 * -1 * Math.Pow(_tn, 2) + 6 * _tn);
                inputJoint.JointVelocityList.Add(_velocityValue);
                _accValue = (_rangevalue / Math.Pow(timeSpan,2) * (-12 * _tn + 6));
                inputJoint.JointAccelerationList.Add(_accValue);
            }             
        }
        /// <summary>
        /// Half-cosine profile. With omega = π/timeSpan the cosine argument runs from 0 to π, and
        /// at t = timeSpan the term 1 - cos π = 2 yields the maximum. Velocity is zero at both
        /// ends.
        /// </summary>
        private void PopulateCosine()
        {
            inputJoint.JointValueList = new List<double>();
            double _valuemin = inputJoint.JointValueMin;
            double _valuemax = inputJoint.JointValueMax;
            double _rangevalue = _valuemax - _valuemin;
            double _disp;
            double _omega = Math.PI / timeSpan;
            foreach (double _timestep in timeList)
            {
                _disp = _valuemin + _rangevalue * 0.5 * (1 - Math.Cos(_omega * _timestep));
                inputJoint.JointValueList.Add(_disp);
                _velocityValue = _rangevalue * 0.5 * (_omega * Math.Sin(_omega * _timestep));
                inputJoint.JointVelocityList.Add(_velocityValue);
                // Time derivative of the velocity above. It is largest in size at the ends, where
                // it equals +range·ω²/2 and -range·ω²/2.
                _accValue = _rangevalue * 0.5 * ( _omega * _omega * Math.Cos(_omega * _timestep));
                inputJoint.JointAccelerationList.Add(_accValue);
            }                        
        }
        /// <summary>
        /// 6tn⁵ - 15tn⁴ + 10tn³ goes from 0 to 1 with zero velocity and zero acceleration at both
        /// ends. Its first and second derivatives give the velocity and acceleration terms, scaled
        /// by 1/timeSpan and 1/timeSpan².
        /// </summary>
        private void PopulateQuintic()
        {
            inputJoint.JointValueList = new List<double>();
            double _valuemin = inputJoint.JointValueMin;
            double _valuemax = inputJoint.JointValueMax;
            double _rangevalue = _valuemax - _valuemin;
            double _disp;
            foreach (double _timestep in timeList)
            {
                double _tn = _timestep / timeSpan;
                _disp = _valuemin + (_rangevalue * ((6) * Math.Pow(_tn, 5) - 15 * Math.Pow(_tn, 4) + 10 * Math.Pow(_tn, 3)));
                inputJoint.JointValueList.Add(_disp);
                _velocityValue = _rangevalue / timeSpan * (30 * Math.Pow(_tn, 4) - 60 * Math.Pow(_tn, 3) + 30 * Math.Pow(_tn, 2));
                inputJoint.JointVelocityList.Add(_velocityValue);
                _accValue = (_rangevalue / Math.Pow(timeSpan, 2) * (120 * Math.Pow(_tn, 3) - 180 * Math.Pow(_tn, 2) + 60*_tn));
                inputJoint.JointAccelerationList.Add(_accValue);
            }                    
        }       
        /// <summary>
        /// Hooks that run after the input joint is filled. The base versions do nothing, so a plain
        /// assembly gets only the input trajectory.
        /// </summary>
        protected virtual void PopulateOtherJointsTrajectory()
        {
        }
        protected virtual void PopulatePartsSimData()
        {
        }
        #endregion
        #region Drawing Method
        /// <summary>
        /// Resets the current OpenGL matrix to identity, then hands _frame unchanged to each part.
        /// The frame data that ComputeSimData builds has noOfSteps + 1 entries per list.
        /// </summary>
        public void Draw(int _frame)
        {
            GL.LoadIdentity();

            #region Calling the DRAW method of each part in the assembly
            foreach (MAPart part in partsList)
            {
                part.Draw(_frame);
            }            
            #endregion 
        }
        /// <summary>
        /// Empties the per-frame lists on parts and joints, but only once a run has set
        /// simDataExists. Null checks cover only SimDataTransF on parts and JointValueList on
        /// joints; the other lists are cleared directly. A joint whose JointValueList is null keeps
        /// its velocity and acceleration lists.
        /// </summary>
        public void ClearSimData()
        {
            if (simDataExists)
            {
                if (partsList != null)
                {
                    foreach (MAPart part in partsList)
                    {
                        if (part.SimDataTransF != null)
                        {
                            part.SimDataTransF.Clear();
                        }                        
                        part.LinkAngAccelerationList.Clear();
                        part.LinkAngPositonList.Clear();
                        part.LinkAngVelocityList.Clear();
                        part.LinkLinearAcclList.Clear();
                        part.LinkLinearPosList.Clear();
                        part.LinkLinearVelocityList.Clear();
                        part.LinkCGPositionList.Clear();
                        part.LinkCGVelocityList.Clear();
                        part.LinkCGAcclList.Clear();
                    }
                }
                if (jointsList != null)
                {
                    foreach (MAJoint joint in jointsList)
                    {
                        if (joint.JointValueList != null)
                        {
                            joint.JointValueList.Clear();
                            joint.JointVelocityList.Clear();
                            joint.JointAccelerationList.Clear();
                        }
                    }
                }
            }
        }
        #endregion
        #endregion   
    }
}
