using System;
using System.Collections.Generic;
using System.Drawing;
using MAGeometry;

namespace MAModel
{
    /// <summary>
    /// State shared by the model and the windows: the mechanism being shown, the input motion
    /// profile, the pin colour and the coupler trace points of the last simulation.
    /// </summary>
    public static class MAGlobalClass
    {
        private static Random random = new Random();

        /// <summary>
        /// The mechanism whose timeList the plots read.
        /// </summary>
        public static MAAssembly ActiveMechanism;

        /// <summary>
        /// Profile that ComputeSimData applies to the input joint.
        /// </summary>
        public static JointTrajectory InputJointTrajectory = JointTrajectory.Cycloidal;

        /// <summary>
        /// Colour of every pin shape, compiled into each part's display list.
        /// </summary>
        public static Color PinColor = Color.DimGray;

        /// <summary>
        /// Coupler points in millimetres, one per frame; each mechanism's PopulatePartsSimData
        /// replaces both lists.
        /// </summary>
        public static List<MAPoints> TracePointList = new List<MAPoints>();
        public static List<MAPoints> TracePointList1 = new List<MAPoints>();

        public static Color GetRandomColor()
        {
            return Color.FromArgb(random.Next(256), random.Next(256), random.Next(256));
        }
    }
}
