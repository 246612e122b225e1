/*
 * Builds a preset steering mechanism. The chosen variant sets link lengths, a steering angle in
 * degrees and variantType; then the inherited setup and UpdateMechanism run, in that order,
 * because the update reads those values.
 */
using MAGeometry;
using OpenTK;
using System;

namespace MAModel
{
    public class SteeringMechVariants : SteeringMechanism
    {
        SteeringVariants variant;

        public SteeringMechVariants()
        { }

        public SteeringMechVariants(SteeringVariants _variant)
        {
            variant = _variant;
            name = _variant.ToString();
            dof = 1;
            SetDefaultValues();
            PopulateLinksAndJoints(); //Links and joints for steering mechanism
            inputJoint = joint1;
            UpdateMechanism();
        }

        public void SetDefaultValues()
        {
            //dimensions
            SetValues();
        }
        
        void SetValues()
        {
            //dimensions of link lengths and angle
            switch (variant)
            {
                case SteeringVariants.AckermannSteering:
                    length1 = 50.0 / 1000;
                    length2 = 340.0 / 1000;
                    length3 = 600.0 / 1000;
                    angle = 20;
                    // With the Ackermann defaults, 2 · 0.05 · sin 20° = 0.0342, so length5 =
                    // 0.3058 · 0.19 / 0.3058 ≈ 0.19 and length4 = length6 = (0.34 - 0.19 - 0.0342)
                    // / 2 ≈ 0.0579.
                    length5 = ((length2 - (2 * length1 * Math.Sin(angle * pi / 180)))*0.19)/0.3058;
                    length4 = ((length2 - length5 - (2 * length1 * Math.Sin(angle * pi / 180))) / 2);
                    length6 = length4;
                    variantType = 1;
                    break;
                case SteeringVariants.DavisSteering:
                    length1 = 50.0 / 1000;
                    length2 = 340.0 / 1000;
                    angle = 20;
                    // Davis defaults give length3 = 0.34 - 0.0342 = 0.3058, which length6 copies.
                    length3 = length2 - (2 * length1 * Math.Sin(angle * pi/180));
                    length4 = length1;
                    length5 = .5;
                    length6 = length3;
                    variantType = 2;
                    break;
            }
            
        }        
    }
}
