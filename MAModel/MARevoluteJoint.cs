/*
 * Revolute joint that reports angles in degrees. Its graph plots pair each recorded sample with
 * the active mechanism's time at the same index. Every joint except one named exactly "Joint 1"
 * has its stored values converted from radians to degrees; "Joint 1" values are treated as degrees
 * already. GetVelocityInSI and GetAccelerationInSI are not overridden, so the base versions
 * returning 0 apply.
 */
using System.Collections.Generic;

namespace MAModel
{
    /// <summary>
    /// Revolute joint class 
    /// </summary>
    public class MARevoluteJoint : MAJoint
    {
        public MARevoluteJoint()
        {
        }

        public override string GetJVUnit()
        {
            return "degree";
        }

        public override string GetVelocityUnit()
        {
            return "degree/s";
        }

        public override string GetAccelerationUnit()
        {
            return "degree/s^2";
        }

       
        public override void PopulateGraphPlotTheta()
        {
            // Clearing first keeps repeated calls from stacking points; _timeList needs at least
            // as many entries as the value list.
            graphPlotTheta.PointPairList.Clear();
            int i = 0;
            List<double> _timeList = MAGlobalClass.ActiveMechanism.timeList;
            foreach (double _jValue in JointValueList)
            {
                // This is an ordinal, case-sensitive name test: "Joint 1" is plotted unchanged,
                // and any other name, including null, takes the conversion branch.
                if (string.Equals(name, "Joint 1"))
                {
                    graphPlotTheta.PointPairList.Add(_timeList[i], _jValue);
                }
                else
                {
                    // Radians to degrees: a stored 1.190 plots as about 68.2.
                    graphPlotTheta.PointPairList.Add(_timeList[i], _jValue*180/System.Math.PI);
                }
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
                if (string.Equals(name, "Joint 1"))
                {
                    graphPlotThetaDot.PointPairList.Add(_timeList[i], _jVel);
                }
                else
                {
                    // The same per-joint rule applies to velocities, so rad/s becomes degree/s for
                    // every joint but "Joint 1".
                    graphPlotThetaDot.PointPairList.Add(_timeList[i], _jVel* 180 / System.Math.PI);
                }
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
                if (string.Equals(name, "Joint 1"))
                {
                    graphPlotThetaDDot.PointPairList.Add(_timeList[i], _jAccl);
                }
                else
                {
                    graphPlotThetaDDot.PointPairList.Add(_timeList[i], _jAccl* 180 / System.Math.PI);
                }
                i++;
            }
        }
    }
}
