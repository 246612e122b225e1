/*
 * Models a Whitworth quick-return mechanism as six parts joined by seven joints. A crank turning
 * about a pivot at (0, length1) drives a slider along link 4, which is pinned at the origin; link
 * 4's tip drags link 5 onto a slider running at height offset. The constructor sets default
 * lengths and builds parts and joints, then runs UpdateMechanism, which rebuilds shapes, fixes the
 * crank's 0–360 degree range and calls the inherited ComputeSimData. The trajectory override
 * solves each step in closed form from the crank samples, and the sim-data override turns the
 * results into per-part scene transforms.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using MAGeometry;
using OpenTK;

namespace MAModel
{
    /// <summary>
    /// Whitworth Mechanism class
    /// </summary>
    public class WhitworthMechanism : MAAssembly
    {
        private const double pi = Math.PI;

        /// <summary>
        /// Distance of crank pivot from the origin
        /// </summary>
        protected double length1;

        /// <summary>
        /// Length of slued
        /// </summary>
        protected double length2;

        /// <summary>
        /// Ternary link length 1
        /// </summary>
        protected double length4;

        /// <summary>
        /// Length of ternary link 2
        /// </summary>
        protected double length5;

        /// <summary>
        /// Height of the offset slider's line of travel; the Asin constraint in
        /// PopulateOtherJointsTrajectory keeps link 5's far end at this y.
        /// </summary>
        protected double offset;

        /// <summary>
        /// Computed once in the constructor. UpdateMechanism does not recompute it, so later length
        /// changes leave it as it was.
        /// </summary>
        protected double timeRatio;

        private MAPart link1;           //Ground
        private MAPart link2;           //Slued
        private MAPart link3;           // Slider-Link4
        private MAPart link4;           //Link 4
        private MAPart link5;             //Link 5
        private MAPart link6;            //Offset slider
        

        /// <summary>
        /// joint1 is the crank input in degrees. PopulateOtherJointsTrajectory fills the rest: the
        /// revolute joints in radians, and the prismatic joint3 and joint7 in the same length units
        /// as the link lengths.
        /// </summary>
        private MAJoint joint1;
        private MAJoint joint2;
        private MAJoint joint3;
        private MAJoint joint4;
        private MAJoint joint5;
        private MAJoint joint6;
        private MAJoint joint7;

        /// <summary>
        /// Distance of crank pivot from the origin
        /// </summary>
        public double Length1
        {
            get { return length1; }
            set { length1 = value; }
        }
        /// <summary>
        /// Length of slued
        /// </summary>
        public double Length2
        {
            get { return length2; }
            set { length2 = value; }
        }

        /// <summary>
        /// Ternary link length 1
        /// </summary>
        public double Length4
        {
            get { return length4; }
            set { length4 = value; }
        }

        /// <summary>
        /// Length of ternary link 2
        /// </summary>
        public double Length5
        {
            get { return length5; }
            set { length5 = value; }
        }

        public double Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// Type of Number of rotations 
        /// </summary>
        public Int32 Rotations
        {
            // Reads and writes the inherited inputRotations field.
            get { return inputRotations; }
            set { inputRotations = value; }
        }

        /// <summary>
        ///Ratio of time spent along crank rotation during forward & return stroke 
        /// </summary>
        public double TimeRatio
        {
            get { return timeRatio; }
            set { timeRatio = value; }
        }

        public WhitworthMechanism()
        {
            name = "Whitworth Quick Return Mechanism";
            //Degree of Freedom
            dof = 1;

            //Link lengths
            length1 = 0.1; 
            // Shapes scale these by 1000, so length4 draws as 260. length2 must stay below
            // length1, both for the Asin below and to keep the crank pin above the origin.
            length2 = 0.04;  
            length4 = 0.26; 
            length5 = 0.1;
            // Defaults to 0.2, twice length1.
            offset = 2 * length1;
           
            // Must run before inputJoint is set and before UpdateMechanism, since it creates
            // joint1 and the parts those steps use.
            PopulateLinksAndJoints();
            //Time ration defines to backward(return) & forward(working) strokes
            double _value = 2 * Math.Asin(length2 / length1);
            // With the defaults, _value = 2·asin(0.4) ≈ 0.823 rad, so timeRatio ≈ (3.142 +
            // 0.823)/(3.142 − 0.823) ≈ 1.71; a length2 above length1 makes Asin return NaN.
            timeRatio = (pi + _value) / (pi - _value);
            

            //Input joint is always first joint here 
            inputJoint = joint1;

            // Builds shapes and simulation data once the joints and input joint exist.
            UpdateMechanism();

        }

        /// <summary>
        /// Replaces partsList and jointsList with fresh lists, so earlier parts and joints are
        /// dropped. Joints 3 and 7 are prismatic and the other five are revolute.
        /// </summary>
        private void PopulateLinksAndJoints()
        {
            //Initialize Links
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();
            link1 = new MAPart();
            link1.Name = "Ground";
            link2 = new MAPart(); link2.Name = "Link 2";
            link3 = new MAPart(); link3.Name = "Slider-Link4";
            link4 = new MAPart(); link4.Name = "Link 4";
            link5 = new MAPart(); link5.Name = "Link 5";
            link6 = new MAPart(); link6.Name = "OffsetSlider";
            partsList.Add(link1); partsList.Add(link2); partsList.Add(link3);
            partsList.Add(link4); partsList.Add(link5); partsList.Add(link6);

            //Initialize Joints
            joint1 = new MARevoluteJoint(); joint1.ComponentA = link1; joint1.ComponentB = link2;
            // The name "Joint 1" makes MARevoluteJoint plot this joint's values unconverted, as
            // degrees.
            joint1.Name = "Joint 1";

            joint2 = new MARevoluteJoint(); joint2.ComponentA = link2; joint2.ComponentB = link3; 
            joint2.Name = "Joint 2";

            joint3 = new MAPrismaticJoint(); joint3.ComponentA = link3; joint3.ComponentB = link4; 
            joint3.Name = "Joint 3";

            // Joint 4 pins link 4 to the ground at the origin, which is where PopulatePartsSimData
            // places link 4.
            joint4 = new MARevoluteJoint(); joint4.ComponentA = link4; joint4.ComponentB = link1;
            joint4.Name = "Joint 4";

            joint5 = new MARevoluteJoint(); joint5.ComponentA = link4; joint5.ComponentB = link5;
            joint5.Name = "Joint 5";

            joint6 = new MARevoluteJoint(); joint6.ComponentA = link5; joint6.ComponentB = link6;
            joint6.Name = "Joint 6";

            // The offset slider slides on the ground, closing the second loop.
            joint7 = new MAPrismaticJoint(); joint7.ComponentA = link6; joint7.ComponentB = link1;
            joint7.Name = "Joint 7";

            jointsList.Add(joint1); jointsList.Add(joint2); jointsList.Add(joint3);
            jointsList.Add(joint4); jointsList.Add(joint5); jointsList.Add(joint6); jointsList.Add(joint7);
        }


        /// <summary>
        /// Shapes are rebuilt before the input range is reset and the simulation data is recomputed
        /// by the inherited ComputeSimData.
        /// </summary>
        public override void UpdateMechanism()
        {
            PopulateLinksShape();

            //Based on type of assembly the input can should be selected
            DetermineInputJointRange();
            ComputeSimData();
        }

        /// <summary>
        /// Lengths are scaled by 1000 into shape units, so the defaults give 100, 40, 260 and 100.
        /// The sliders pass 0, which puts both of their frames at the part origin.
        /// </summary>
        public override void PopulateLinksShape()
        {
            PopulateEachLinkShape(this.link1, this.length1 * 1000);
            PopulateEachLinkShape(this.link2, this.length2 * 1000);
            PopulateEachLinkShape(this.link3, 0);
            PopulateEachLinkShape(this.link4, this.length4 * 1000);
            PopulateEachLinkShape(this.link5, this.length5 * 1000);
            PopulateEachLinkShape(this.link6, 0);
            
            // Colors are set after every ShapesList is rebuilt, and Populate3DModel then runs on
            // the finished shapes.
            link1.Color = Color.DarkOrange;link2.Color = Color.Red;link3.Color = Color.Blue;link4.Color = Color.Green;link5.Color = Color.Red;link6.Color = Color.Blue;

            //Needed to populate 3d Model in Wnow/MAPart Mode
            Populate3DModel();
        }

        /// <summary>
        /// Rebuilds a part's shapes from scratch and chooses them by Name. A part whose name
        /// matches no case gets no shapes but still gets the two coordinate frames.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link, Double _length)
        {
            _link.ShapesList = new List<MAShape>();

            //Initialize the links as black line segment..Every assembly will have this by default
            switch (_link.Name)
            {
                case "Ground":
                    {  
                        MALinkShape _link1Shape = new MALinkShape(_length);
                        MALinkShape _link5Shape = new MALinkShape(4 * _length);
                        MAPinShape _link1TPin = new MAPinShape(10,5);
                        MAPinShape _link5TPin = new MAPinShape(10, 5);

                        _link1Shape.Transf = Matrix4d.CreateRotationZ(Math.PI / 2);
                        _link.ShapesList.Add(_link1Shape);

                        
                        // Rail for the offset slider, four times the ground length. Its x of
                        // -offset·1000 (-200 with defaults) matches the scene x that
                        // PopulatePartsSimData gives any point at height offset.
                        _link5Shape.Transf = Matrix4d.CreateTranslation(-offset*1000, -1.5*_length, -40);
                        _link.ShapesList.Add(_link5Shape);

                        _link1TPin.Transf = Matrix4d.Identity;
                        _link.ShapesList.Add(_link1TPin);

                        // Since the ground is populated with length1·1000, this pin at (-100, 0,
                        // 0) with defaults coincides with the crank pivot's scene position used in
                        // PopulatePartsSimData.
                        _link5TPin.Transf = Matrix4d.CreateTranslation(-_length, 0, 0);
                        _link.ShapesList.Add(_link5TPin);
                        break;
                    }
                // Binary links: one bar with pins at its start and at (0, _length, 0).
                case "Link 2":
                case "Link 4":
                case "Link 5":
                    {
                        MALinkShape _link20Shape = new MALinkShape(_length);
                        MAPinShape _link202JPin = new MAPinShape(10, 5);
                        MAPinShape _link201JPin = new MAPinShape(10, 5);

                        _link20Shape.Transf = Matrix4d.Identity;
                        _link.ShapesList.Add(_link20Shape);

                        _link201JPin.Transf = Matrix4d.Identity;
                        _link.ShapesList.Add(_link201JPin);

                        _link202JPin.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                        _link.ShapesList.Add(_link202JPin);
                        break;
                    }
                // Both sliders share a 20×20×40 block at the part origin; no length is used.
                case "Slider-Link4" :
                case "OffsetSlider" :
                    {
                        MACube _link3Shape = new MACube(20, 20, 40);
                        _link3Shape.Transf = Matrix4d.Identity;
                        _link.ShapesList.Add(_link3Shape);
                        break;
                    }
                default:
                    break;
            }

            #region POPULATE_COORDINATE_SYSTEM

            // Every part gets exactly two frames, one at its origin and one _length along local X.
            _link.CoordSysList = new List<MACoordSys>();

            //Spawing local frame at fixed joint to bring link into frame1 as this is the base frame
            MACoordSys _coordsys1 = new MACoordSys();
            _coordsys1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(_coordsys1);

            MACoordSys _coordsys2 = new MACoordSys();
            Matrix4d _mat2 = Matrix4d.CreateTranslation(_length,0,0);
            _coordsys2.Transf = _mat2;
            _link.CoordSysList.Add(_coordsys2);

            

            #endregion
        }

        /// <summary>
        /// Resets joint1 as the input on each call, with a range of 0 to 360 degrees.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }

        /// <summary>
        /// Closed-form kinematics for each input sample, with link 4 pinned at the origin and the
        /// crank pivot at (0, length1). Each step appends one entry to every joint and link list,
        /// so these lists stay aligned with joint1's samples only if they start empty. joint1's
        /// velocity and acceleration lists must be at least as long as its value list.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            for (int i = 0; i < inputJoint.JointValueList.Count;i++ )
            {
                // Input samples are in degrees; converting here keeps every derived angle in
                // radians.
                double th = inputJoint.JointValueList[i] * pi / 180;
                double thd = joint1.JointVelocityList[i] * pi / 180;
                double thdd = joint1.JointAccelerationList[i] * pi / 180 ;

                // phi2 is the angle of link 4, which passes through the crank pin. At th = 0 the
                // pin is at (0.04, 0.1), so phi2 = atan2(0.1, 0.04) ≈ 1.190 rad (68.2°).
                double phi2 = Math.Atan2((length1 + length2 * Math.Sin(th)) , (length2 * Math.Cos(th)));

                // Picks link 5's angle so its far end sits at height offset. At th = 0,
                // (0.26·0.9285 − 0.2)/0.1 ≈ 0.414, giving phi5 ≈ −0.427 rad; if the bracket's
                // magnitude exceeds length5, Asin returns NaN.
                double phi5 =   -Math.Asin((length4 * Math.Sin(phi2) - offset )/ length5);
                // r is the slide distance from the origin to the crank pin along link 4; at th = 0
                // it is √(0.0016 + 0.01) ≈ 0.1077.
                double r = Math.Sqrt(length2 * Math.Cos(th) * length2 * Math.Cos(th) + (length1 + length2 * Math.Sin(th)) * (length1 + length2 * Math.Sin(th)));

                double phi2d = (length2 * thd * Math.Cos(th - phi2) / r);//checked

                // Divides by sin(phi2), which stays nonzero while length2 < length1 keeps the pin
                // above the origin.
                double rd = ((length2 * thd * Math.Cos(th) - r * phi2d * Math.Cos(phi2))/ Math.Sin(phi2)); //checked

                // Divides by cos(phi5), which is zero when link 5 stands vertical. This relation
                // also makes the y-velocity of link 5's end cancel to zero.
                double phi5d = (-length4 * phi2d * Math.Cos(phi2) /(length5 * Math.Cos(phi5)));//checked

                // pd is the time derivative of the offset slider's x = length4·cos(phi2) +
                // length5·cos(phi5).
                double pd = -length4 * phi2d * Math.Sin(phi2) - length5 * phi5d * Math.Sin(phi5); //checked

                // The −2·rd·phi2d term is the Coriolis coupling from sliding along a turning link.
                double phi2dd = ((-length2 * thd * thd * Math.Sin(th - phi2) + length2 * thdd * Math.Cos(th - phi2) - 2 * rd * phi2d) /r); //checked

                double rdd = ((length2 * thdd * Math.Cos(th) - length2 * thd * thd * Math.Sin(th) - 2* rd * phi2d * Math.Cos(phi2) - r * phi2dd * Math.Cos(phi2) + r * phi2d * phi2d * Math.Sin(phi2))/Math.Sin(phi2)); //checked
                double phi5dd = ((length4 * phi2d * phi2d * Math.Sin(phi2) - length4 * phi2dd * Math.Cos(phi2) + length5 * phi5d * phi5d * Math.Sin(phi5))/(length5 * Math.Cos(phi5))); //checked
                double pdd = (-length4 * phi2d * phi2d * Math.Cos(phi2) - length4 * phi2dd * Math.Sin(phi2) - length5 * phi5d * phi5d * Math.Cos(phi5) - length5 * phi5dd * Math.Sin(phi5)); //checked

                
                // Joint values are relative angles between adjacent parts, e.g. joint2 is link 4's
                // angle minus the crank's. The exceptions are joint3, the slide distance r, and
                // joint7, the negated slider x; the velocities and accelerations below keep the
                // same signs.
                joint2.JointValueList.Add(phi2 - th);
                joint3.JointValueList.Add(r);
                joint4.JointValueList.Add(phi2);
                joint5.JointValueList.Add(phi5 - phi2);
                // joint6 is π/2 − phi5 because the offset slider is held at a fixed angle of π/2.
                joint6.JointValueList.Add(-phi5 + Math.PI / 2);
                joint7.JointValueList.Add(-length4 * Math.Cos(phi2) - length5 * Math.Cos(phi5));

                joint2.JointVelocityList.Add(phi2d - thd);
                joint3.JointVelocityList.Add(rd);
                joint4.JointVelocityList.Add(phi2d);
                joint5.JointVelocityList.Add(phi5d - phi2d);
                joint6.JointVelocityList.Add(-phi5d);
                joint7.JointVelocityList.Add(-pd);

                joint2.JointAccelerationList.Add(phi2dd - thdd);
                joint3.JointAccelerationList.Add(rdd);
                joint4.JointAccelerationList.Add(phi2dd);
                joint5.JointAccelerationList.Add(phi5dd - phi2dd);
                joint6.JointAccelerationList.Add(-phi5dd);
                joint7.JointAccelerationList.Add(-pdd);


                // link3 turns with link 4 because it slides along it; the offset slider keeps
                // angle π/2 with zero angular rates.
                link1.LinkAngPositonList.Add(0);
                link2.LinkAngPositonList.Add(th);
                link3.LinkAngPositonList.Add(phi2);
                link4.LinkAngPositonList.Add(phi2);
                link5.LinkAngPositonList.Add(phi5);
                link6.LinkAngPositonList.Add(Math.PI / 2);

                link1.LinkAngVelocityList.Add(0);
                link2.LinkAngVelocityList.Add(thd);
                link3.LinkAngVelocityList.Add(phi2d);
                link4.LinkAngVelocityList.Add(phi2d);
                link5.LinkAngVelocityList.Add(phi5d);
                link6.LinkAngVelocityList.Add(0);

                link1.LinkAngAccelerationList.Add(0);
                link2.LinkAngAccelerationList.Add(thdd);
                link3.LinkAngAccelerationList.Add(phi2dd);
                link4.LinkAngAccelerationList.Add(phi2dd);
                link5.LinkAngAccelerationList.Add(phi5dd);
                link6.LinkAngAccelerationList.Add(0);

                // link1's entry is the crank pivot; link2 and link3 both locate the crank pin,
                // computed from the crank side and from the link 4 side.
                MAVector link1Position = new MAVector(0, length1);
                MAVector link2Position = new MAVector(length2 * Math.Cos(th), length1 + length2 * Math.Sin(th));
                MAVector link3Position = new MAVector(r * Math.Cos(phi2), r * Math.Sin(phi2));
                MAVector link4Position = new MAVector(length4 * Math.Cos(phi2), length4 * Math.Sin(phi2));
                // Its y equals offset by the Asin constraint, the same height that link6 is given
                // directly.
                MAVector link5Position = new MAVector(length4 * Math.Cos(phi2) + length5 * Math.Cos(phi5), length4 * Math.Sin(phi2) + length5 * Math.Sin(phi5));
                MAVector link6Position = new MAVector(length4 * Math.Cos(phi2) + length5 * Math.Cos(phi5), offset);

                link1.LinkLinearPosList.Add(link1Position);
                link2.LinkLinearPosList.Add(link2Position);
                link3.LinkLinearPosList.Add(link3Position);
                link4.LinkLinearPosList.Add(link4Position);
                link5.LinkLinearPosList.Add(link5Position);
                link6.LinkLinearPosList.Add(link6Position);

                MAVector link1Linearvelocity = new MAVector(0, 0);
                MAVector link2Linearvelocity = new MAVector(-length2 * thd * Math.Sin(th), length2 * thd * Math.Cos(th));
                MAVector link3Linearvelocity = new MAVector(-r * phi2d * Math.Sin(phi2) + rd * Math.Cos(phi2), r * phi2d * Math.Cos(phi2) + rd * Math.Sin(phi2));
                MAVector link4Linearvelocity = new MAVector(-length4 * phi2d * Math.Sin(phi2),length4 * phi2d * Math.Cos(phi2));
                // The second component sums to zero by the phi5d relation, leaving only the x rate
                // pd.
                MAVector link5Linearvelocity = new MAVector(pd, length4 * phi2d * Math.Cos(phi2) + length5 * phi5d * Math.Cos(phi5));
                MAVector link6Linearvelocity = new MAVector(pd,0);


                link1.LinkLinearVelocityList.Add(link1Linearvelocity);
                link2.LinkLinearVelocityList.Add(link2Linearvelocity);
                link3.LinkLinearVelocityList.Add(link3Linearvelocity);
                link4.LinkLinearVelocityList.Add(link4Linearvelocity);
                link5.LinkLinearVelocityList.Add(link5Linearvelocity);
                link6.LinkLinearVelocityList.Add(link6Linearvelocity);


                MAVector link1Linearacc = new MAVector(0, 0);
                MAVector link2Linearacc = new MAVector(-length2 * thdd * Math.Sin(th) - length2 * thd * thd * Math.Cos(th), length2 * thdd * Math.Cos(th) - length2 * thd * thd * Math.Sin(th));
                // Polar acceleration of the crank pin along link 4, including the 2·rd·phi2d
                // Coriolis terms.
                MAVector link3Linearacc = new MAVector(-r * phi2dd * Math.Sin(phi2) - r * phi2d * phi2d * Math.Cos(phi2) + rdd * Math.Cos(phi2) - 2* rd * phi2d * Math.Sin(phi2), r * phi2dd * Math.Cos(phi2) - r * phi2d * phi2d * Math.Sin(phi2) + rdd * Math.Sin(phi2) + 2 * rd * phi2d * Math.Cos(phi2));
                MAVector link4Linearacc = new MAVector(-length4 * phi2dd * Math.Sin(phi2) - length4 * phi2d * phi2d * Math.Cos(phi2), length4 * phi2dd * Math.Cos(phi2) - length4 * phi2d * phi2d * Math.Sin(phi2));
                MAVector link5Linearacc = new MAVector(pdd, 0);

                link1.LinkLinearAcclList.Add(link1Linearacc);
                link2.LinkLinearAcclList.Add(link2Linearacc);
                link3.LinkLinearAcclList.Add(link3Linearacc);
                link4.LinkLinearAcclList.Add(link4Linearacc);
                link5.LinkLinearAcclList.Add(link5Linearacc);
                // link6 is given the same MAVector instance as link5: horizontal acceleration pdd
                // with zero y.
                link6.LinkLinearAcclList.Add(link5Linearacc);

            }

        }

        /// <summary>
        /// Turns the joint lists into one scene transform per part per step, and replaces the
        /// global TracePointList and TracePointList1 with empty lists.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            Matrix4d _identity = Matrix4d.Identity;
            MAGlobalClass.TracePointList = new List<MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAPoints>();

            for (int i = 0; i < this.inputJoint.JointValueList.Count; i++)
            {
                double th1 = joint1.JointValueList[i] * pi / 180;
                // th2 and th3 rebuild the absolute angles phi2 and phi5 from the relative joint2
                // and joint5 values, so those joints must already be filled.
                double th2 = joint2.JointValueList[i] + th1;
                double th3 = joint5.JointValueList[i] + th2;
                // Translations map a kinematic point (x, y) to (−1000·y, 1000·x), a 90° turn
                // scaled by 1000; at th = 0 the crank pin (0.04, 0.1) lands at (−100, 40). The z
                // values layer the parts in depth.
                Vector3d _axislink1Transform = new Vector3d(-this.length1 * 1000, 0,10);
                Vector3d _axislink2Transform = new Vector3d(-this.length1 * 1000 - this.length2 * 1000 * Math.Sin(th1), this.length2 * 1000 * Math.Cos(th1), -35);
                Vector3d _axislink3Transform = new Vector3d(0, 0, -10);
                Vector3d _axislink4Transform = new Vector3d(-length4 * 1000 * Math.Sin(th2), length4 * 1000 * Math.Cos(th2), -20);
                Vector3d _axislink5Transform = new Vector3d(-length4 * 1000 * Math.Sin(th2) - length5 * 1000 * Math.Sin(th3), length4 * 1000 * Math.Cos(th2) + length5 * 1000 * Math.Cos(th3), -65);


                // Rotation is applied before translation, so each part turns about its own origin
                // and is then placed: the crank at its pivot, the slider at the crank pin, link 4
                // at the origin, link 5 at link 4's tip and the offset slider at link 5's end.
                Matrix4d _mat1 = Matrix4d.CreateRotationZ(th1) * Matrix4d.CreateTranslation(_axislink1Transform);
                Matrix4d _mat2 = Matrix4d.CreateRotationZ(th2) * Matrix4d.CreateTranslation(_axislink2Transform);
                Matrix4d _mat3 = Matrix4d.CreateRotationZ(th2) * Matrix4d.CreateTranslation(_axislink3Transform);
                Matrix4d _mat4 = Matrix4d.CreateRotationZ(th3) * Matrix4d.CreateTranslation(_axislink4Transform);
                Matrix4d _mat5 = Matrix4d.CreateTranslation(_axislink5Transform);


                link1.SimDataTransF.Add(_identity);
                // The transform names are offset by one from the link numbering: link2 takes _mat1
                // through link6 taking _mat5, while the ground stays at identity.
                link2.SimDataTransF.Add(_mat1);
                link3.SimDataTransF.Add(_mat2);
                link4.SimDataTransF.Add(_mat3);
                link5.SimDataTransF.Add(_mat4);
                link6.SimDataTransF.Add(_mat5);


            }
        }
    }
}
