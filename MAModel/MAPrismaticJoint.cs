/*
 * Prismatic joint that reports its values, velocities and accelerations in metres and scales
 * stored entries by 0.001 for SI. Its three graph plots are rebuilt by pairing each recorded
 * sample with the active mechanism's time at the same step index.
 */
using System.Collections.Generic;

namespace MAModel
{
    /// <summary>
    /// Prismatic joint class 
    /// </summary>
    public class MAPrismaticJoint : MAJoint
    {
        public MAPrismaticJoint()
        {
        }


        /// <summary>
        /// Multiplies the stored entry by 0.001, so a stored 40 yields 0.04; _frame must be a valid
        /// index into the list or the indexer throws.
        /// </summary>
        internal override double GetVelocityInSI(int _frame)
        {
            return 0.001 * JointVelocityList[_frame];
        }
        internal override double GetAccelerationInSI(int _frame)
        {
            return 0.001 * JointAccelerationList[_frame];
        }

        public override string GetJVUnit()
        {
            return "m";
        }

        public override string GetVelocityUnit()
        {
            return "m/s";
        }

        public override string GetAccelerationUnit()
        {
            return "m/s^2";
        }


        /// <summary>
        /// Clearing first keeps repeated calls from stacking points. The active mechanism's time
        /// list must hold at least as many entries as JointValueList, or indexing it throws.
        /// </summary>
        public override void PopulateGraphPlotTheta()
        {
            graphPlotTheta.PointPairList.Clear();
            int i = 0;
            List<double> _timeList = MAGlobalClass.ActiveMechanism.timeList;
            // i advances in step with the foreach, so point k is (time k, value k).
            foreach (double _jValue in JointValueList)
            {
                graphPlotTheta.PointPairList.Add(_timeList[i], _jValue);
                i++;
            }
        }
        public override void PopulateGraphPlotThetaDot()
        {
            graphPlotThetaDot.PointPairList.Clear();
            int i = 0;
            List<double> _timeList = MAGlobalClass.ActiveMechanism.timeList;
            foreach (double _jVel in JointVelocityList)
            {
                graphPlotThetaDot.PointPairList.Add(_timeList[i], _jVel);
                i++;
            }
        }


        public override void PopulateGraphPlotThetaDDot()
        {
            graphPlotThetaDDot.PointPairList.Clear();
            int i = 0;
            List<double> _timeList = MAGlobalClass.ActiveMechanism.timeList;
            foreach (double _jAccl in JointAccelerationList)
            {
                graphPlotThetaDDot.PointPairList.Add(_timeList[i], _jAccl);
                i++;
            }
        }


    }
}
