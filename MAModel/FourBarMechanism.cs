/*
 * Models a planar four-bar linkage with a coupler point: ground, input crank, coupler and output
 * link joined by four revolute joints in a closed loop, plus a coupler triangle that moves rigidly
 * with link 3. The constructor sets default lengths in metres, builds the parts and joints, then
 * calls UpdateMechanism, which draws each link, runs ComputeSimData and re-selects joint1 as the
 * input. PopulateOtherJointsTrajectory turns each sampled joint1 angle, velocity and acceleration,
 * given in degrees, into link and joint kinematics in radians and metres, and then sets joint1's
 * allowed range. PopulatePartsSimData must run after it, because it reads joint2 and joint4 values
 * that only that method fills, and it turns them into per-sample millimetre transforms and trace
 * points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MAGeometry;
using OpenTK;
using OpenTK.Input;
using OpenTK.Graphics.OpenGL;

namespace MAModel
{
    public class FourBarMechanism : MAAssembly
    {
        protected const double pi = Math.PI;
        /// <summary>
        /// Ground length, used as d in the solver; the ground-side pivots sit at the origin and at
        /// (d, 0).
        /// </summary>
        protected double length1;
        /// <summary>
        /// Input crank length, used as a; the crank is driven through joint1.
        /// </summary>
        protected double length2;
        /// <summary>
        /// Coupler length, used as b; also the base side of the coupler triangle.
        /// </summary>
        protected double length3;
        /// <summary>
        /// Output link length, used as c; its fixed pivot is at the far end of the ground.
        /// </summary>
        protected double length4;
        /// <summary>
        /// Arm from the crank-to-coupler joint to the traced coupler point.
        /// </summary>
        protected double length5;
        /// <summary>
        /// Third side of the coupler triangle; with length3 and length5 it fixes, by the law of
        /// cosines, the angle between the coupler line and the coupler-point arm.
        /// </summary>
        protected double length6;
        protected bool isGrashoff;
        protected Inversion inversion;
        string message;
        /// <summary>
        /// Multiplies the square root in the half-angle quadratic, so -1 and +1 pick its two roots,
        /// which are the two ways the loop can be assembled at the same crank angle.
        /// </summary>
        protected int config = -1;
        private List<double> theta2List;
        private List<double> theta4List;
        private List<double> theta3List;
        
        //**************************Parts List ****************************
        protected MAPart link1;
        protected MAPart link2;
        protected MAPart link3;
        protected MAPart link4;
        /// <summary>
        /// Carries the coupler triangle; it has no joint of its own and takes link3's angular
        /// velocity and acceleration.
        /// </summary>
        protected MAPart couplerlink;

        //**************************Joints List ****************************
        protected MAJoint joint1;
        protected MAJoint joint2;
        protected MAJoint joint3;
        protected MAJoint joint4;

        //**************************Graphs****************************
        protected MAGraphPlot graphPlotTheta2vTheta4 = new MAGraphPlot();
        protected MAGraphPlot graphPlotTheta2vTheta3 = new MAGraphPlot();

        public List<double> Theta3List
        {
          get { return theta3List; }
          set { theta3List = value; }
        }

        public List<double> Theta4List
        {
            get { return theta4List; }
            set { theta4List = value; }
        }

        public List<double> Theta2List
        {
            get { return theta2List; }
            set { theta2List = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public MAGraphPlot GraphPlotTheta2vTheta4
        {
            get { return graphPlotTheta2vTheta4; }
            set { graphPlotTheta2vTheta4 = value; }
        }

        public MAGraphPlot GraphPlotTheta2vTheta3
        {
            get { return graphPlotTheta2vTheta3; }
            set { graphPlotTheta2vTheta3 = value; }
        }

        public double Length1
        {
            get { return length1; }
            set
            {
                length1 = value;
            }
        }

        public double Length2
        {
            get { return length2; }
            set
            {
                length2 = value;
            }
        }

        public double Length3
        {
            get { return length3; }
            set
            {
                length3 = value;
            }
        }

        public double Length4
        {
            get { return length4; }
            set
            {
                length4 = value;
            }
        }

        public double Length5
        {
            get { return length5; }
            set
            {
                length5 = value;
            }
        }

        public bool IsGrashoff
        {
            get
            {
                return isGrashoff;
            }
            set
            {
                isGrashoff = value;
            }
        }

        public double Length6
        {
            get { return length6; }
            set
            {
                length6 = value;
            }
        }

        public Inversion Inversion
        {
            get { return inversion; }
            set
            {
                inversion = value;
            }
        }

        public int Config
        {
            get { return config; }
            set
            {
                config = value;
            }
        }

        /// <summary>
        /// Exposes the inherited inputRotations field.
        /// </summary>
        public int Rotations
        {
            get { return inputRotations; }
            set
            {
                inputRotations = value;
            }
        }
        

        public FourBarMechanism()
        {
            name = "Four Bar Mechanism";
            dof = 1;
            // Defaults in metres: ground 200 mm, crank 60, coupler 140, output 160, coupler
            // triangle sides 100 and 100; with these both range limits come out NaN, so the crank
            // may turn through the full 0 to 360.
            length1 = 200e-3;
            length2 = 60e-3;
            length3 = 140e-3;
            length4 = 160e-3;
            length5 = 100e-3;
            length6 = 100e-3;

            // Parts and joints must exist before inputJoint is pointed at joint1 and before
            // UpdateMechanism colours, shapes and simulates them.
            PopulateLinksAndJoints();
            inversion = Inversion.First;
            inputJoint = joint1;
            UpdateMechanism();
        }
        
//*****************************Populating Parts and Joints***************************
        protected void PopulateLinksAndJoints()
        {
            // Fresh lists replace the inherited ones, so calling this again discards the previous
            // parts and joints.
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            // Part names double as keys: PopulateEachLinkShape switches on them, so renaming a
            // part leaves it without shapes.
            link1 = new MAPart();
            link1.Name = "Ground";
            link2 = new MAPart();
            link2.Name = "Link 2";
            link3 = new MAPart();
            link3.Name = "Link 3";
            link4 = new MAPart();
            link4.Name = "Link 4";
            couplerlink = new MAPart();
            couplerlink.Name = "Coupler";

            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            // The coupler is listed as a part but no joint connects it.
            partsList.Add(couplerlink);

            // The joints close the loop ground, link2, link3, link4, back to ground; joint1,
            // between ground and crank, is the driven input.
            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1;
            joint1.ComponentB = link2;
            joint1.Name = "Joint 1";
            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link2;
            joint2.ComponentB = link3;
            joint2.Name = "Joint 2";
            joint3 = new MARevoluteJoint();
            joint3.ComponentA = link3;
            joint3.ComponentB = link4;
            joint3.Name = "Joint 3";
            joint4 = new MARevoluteJoint();
            joint4.ComponentA = link4;
            joint4.ComponentB = link1;
            joint4.Name = "Joint 4";

            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
        }
//***********************************************************************************
        
//*****************************Populating Links Shape********************************
        public override void UpdateMechanism()
        {
            // Shapes are rebuilt first from the current lengths; DetermineInputJointRange only
            // re-points inputJoint at joint1.
            PopulateLinksShape();
            ComputeSimData();
            DetermineInputJointRange();
        }

        
        public override void PopulateLinksShape()
        {
            // Each inversion moves the four colours one place around the links, and the coupler
            // always takes link3's colour.
            switch (inversion)
            {
                case Inversion.First:
                    link1.Color = Color.DarkOrange;
                    link2.Color = Color.Red;
                    link3.Color = Color.Green;
                    link4.Color = Color.Blue;
                    couplerlink.Color = Color.Green;
                    break;
                case Inversion.Second:
                    link1.Color = Color.Red;
                    link2.Color = Color.Green;
                    link3.Color = Color.Blue;
                    link4.Color = Color.DarkOrange;
                    couplerlink.Color = Color.Blue;
                    break;
                case Inversion.Third:
                    link1.Color = Color.Green;
                    link2.Color = Color.Blue;
                    link3.Color = Color.DarkOrange;
                    link4.Color = Color.Red;
                    couplerlink.Color = Color.DarkOrange;
                    break;
                case Inversion.Fourth:
                    link1.Color = Color.Blue;
                    link2.Color = Color.DarkOrange;
                    link3.Color = Color.Red;
                    link4.Color = Color.Green;
                    couplerlink.Color = Color.Red;
                    break;
            }
            // Lengths are drawn in millimetres; the coupler is passed 0 because its shape is built
            // from the triangle sides instead.
            PopulateEachLinkShape(link1, length1 * 1000);
            PopulateEachLinkShape(link2, length2 * 1000);
            PopulateEachLinkShape(link3, length3 * 1000);
            PopulateEachLinkShape(link4, length4 * 1000);
            PopulateEachLinkShape(couplerlink, 0);
            Populate3DModel();

        }

        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            // Any previous shapes and coordinate systems on the part are replaced; a name outside
            // the switch gets no shapes but still gets both coordinate systems.
            _link.ShapesList = new List<MAShape>();
            switch (_link.Name)
            {
                case "Ground":
                case "Link 2":
                case "Link 3":
                case "Link 4":
                    // Each bar is drawn along +Y from the origin to (0, length, 0), with a pin at
                    // each end.
                    MALinkShape linkShape = new MALinkShape(_length);
                    MAPinShape pin1Shape = new MAPinShape(10,5);
                    MAPinShape pin2Shape = new MAPinShape(10,5);
                    linkShape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkShape);
                    pin1Shape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(pin1Shape);
                    pin2Shape.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                    _link.ShapesList.Add(pin2Shape);

                    break;
                case "Coupler":

                    // The coupler shape ignores _length and is sized from the triangle sides in
                    // millimetres.
                    MACouplerShape couplerShape = new MACouplerShape(length3 * 1000, length5 * 1000, length6 * 1000,10);
                    couplerShape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(couplerShape);
                    break;
            }
            // The two coordinate systems mark the base and tip of the part; for the coupler
            // _length is 0, so both sit at the origin.
            _link.CoordSysList = new List<MACoordSys>();
            MACoordSys coordSys1 = new MACoordSys();
            coordSys1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(coordSys1);
            MACoordSys coordSys2 = new MACoordSys();
            Matrix4d transformation = Matrix4d.CreateTranslation(0, _length, 0);
            coordSys2.Transf = transformation;
            _link.CoordSysList.Add(coordSys2);
        }
        //***********************************************************************************
        
        //**************************Joints Trajectory*****************************
        public override void DetermineInputJointRange()
        {
            // The range limits themselves are set at the end of PopulateOtherJointsTrajectory.
            inputJoint = joint1;
        }

        /// <summary>
        /// Solves the loop position by the half-angle form of the Freudenstein equation, then
        /// angular and point velocities and accelerations, appending one entry per input sample to
        /// every list so index i stays aligned across joints and links.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            double a = 0;
            double b = 0;
            double c = 0;
            double d = 0;

            // Naming follows the usual four-bar notation: a crank, b coupler, c output, d ground.
            a = Length2;
            b = Length3;
            c = Length4;
            d = Length1;

            // Defaults give k1 = 3.333, k2 = -1.25 and k3 = 0.0496 / 0.0192 = 2.583.
            double k1 = d / a;
            double k2 = -d / c;
            double k3 = (a * a + c * c + d * d - b * b) / (2 * a * c);

            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double theta2 = inputJoint.JointValueList[i];
                // joint1 values are degrees; every angle written below is radians.
                theta2 = theta2 * pi / 180;

                double theta3 = 0;
                double theta4 = 0;
                double a1 = 0;
                double b1 = 0;
                double c1 = 0;

                //*************Trig Function Solution****************

                a1 = -k1 + k2 * Math.Cos(theta2) + k3 + Math.Cos(theta2);
                // With a1 above, b1 and c1 are the coefficients of a1·t² + b1·t + c1 = 0 in t =
                // tan(θ4/2); at θ2 = 0 with the defaults a1 = -1.0, b1 = 0 and c1 = 3.667.
                b1 = -2 * Math.Sin(theta2);
                c1 = k1 + k2 * Math.Cos(theta2) + k3 - Math.Cos(theta2);

                // A parallelogram, tested by exact equality of lengths, skips the quadratic: the
                // output follows the crank and the coupler stays level.
                if (Length2 == Length4 && Length3 == Length1)
                {
                    theta4 = theta2;
                    theta3 = 0;
                }
                else
                {
                    // A negative discriminant means the loop cannot close at this crank angle, and
                    // θ3 and θ4 are then recorded as 0.
                    double x = b1 * b1 - 4 * a1 * c1;
                    if (x >= 0)
                    {
                        // Default example at θ2 = 0: x = 14.667, its root 3.830, and config = -1
                        // gives x1 = (0 - 3.830) · 0.5 / -1 = 1.915.
                        double x1 = (-b1 + config * Math.Sqrt(x)) * 0.5 / a1;
                        if (x1 >= 0)
                        {
                            // Atan of a non-negative value keeps θ4 in [0, π); x1 = 1.915 gives θ4
                            // ≈ 124.9°.
                            theta4 = 2 * Math.Atan(x1);
                            if (theta4 == pi / 2 && theta4 == -pi / 2)
                            {
                                theta4 = theta4 / 2;
                            }
                            // θ3 is the direction from the crank tip to the output tip, found by
                            // closing the loop; in the example that is atan2(0.131, 0.049) ≈
                            // 69.7°.
                            theta3 = Math.Atan2(c * Math.Sin(theta4) - a * Math.Sin(theta2), c * Math.Cos(theta4) + d - a * Math.Cos(theta2));
                            if (theta3 < 0)
                            {
                                theta3 += 2 * pi;
                            }
                        }
                        else
                        {
                            // A negative x1 is shifted by 2π so θ4 stays in [0, 2π); x1 = -1 gives
                            // 2π - π/2 = 3π/2.
                            theta4 = 2 * Math.PI + 2 * Math.Atan(x1);
                            if (theta4 == pi / 2 && theta4 == -pi / 2)
                            {
                                theta4 = theta4 / 2;
                            }
                            theta3 = Math.Atan2(c * Math.Sin(theta4) - a * Math.Sin(theta2), c * Math.Cos(theta4) + d - a * Math.Cos(theta2));

                            if (theta3 < 0)
                            {
                                theta3 = 2 * Math.PI + theta3;
                            }
                        }
                    }
                }

                // Joint values are relative angles between the parts they join; joint4 equals θ4
                // because the ground angle is zero.
                joint2.JointValueList.Add(theta3 - theta2);
                joint3.JointValueList.Add(theta4 - theta3 - pi / 2);
                joint4.JointValueList.Add(theta4);
                
                link2.LinkAngPositonList.Add(theta2);           // Theta 2
                link3.LinkAngPositonList.Add(theta3);           // Theta 3
                link4.LinkAngPositonList.Add(theta4);           // Theta 4

                //+++++++++++++++++++++Angular Velocities+++++++++++++++++++

                double theta21Dot = joint1.JointVelocityList[i] * pi / 180;
                // Derived from the velocity loop equation; both denominators vanish when θ3 - θ4
                // is a multiple of π, so those positions give infinite or NaN rates.
                double theta41Dot = (a * theta21Dot * (Math.Sin(theta3 - theta2))/(c * Math.Sin(theta3 - theta4)));
                double theta31Dot = (-a * theta21Dot * (Math.Sin(theta4 - theta2)) / (b * Math.Sin(theta4 - theta3)));

                link2.LinkAngVelocityList.Add(theta21Dot);
                // Each joint rate is the difference of the absolute rates of the two links it
                // joins.
                joint2.JointVelocityList.Add(theta31Dot - theta21Dot);
                link3.LinkAngVelocityList.Add(theta31Dot);
                joint4.JointVelocityList.Add(theta41Dot);
                link4.LinkAngVelocityList.Add(theta41Dot);
                joint3.JointVelocityList.Add(theta41Dot - theta31Dot);

                //+++++++++++++++++++Angular Acceleration+++++++++++++++++

                double theta21Dot2 = joint1.JointAccelerationList[i] * pi / 180;

                // Derived by differentiating the velocity loop again; the same sin(θ3 - θ4)
                // denominator applies.
                double theta31Dot2 = (a * theta21Dot2 * (Math.Sin(theta4 - theta2)) -
                    a * theta21Dot * theta21Dot * Math.Cos(theta4 - theta2) -
                    b * theta31Dot * theta31Dot * Math.Cos(theta4 - theta3) + c * theta41Dot * theta41Dot) / (b * Math.Sin(theta3 - theta4));
                    
                double theta41Dot2 = (a * theta21Dot2 * (Math.Sin(theta3 - theta2)) - a * theta21Dot * theta21Dot * Math.Cos(theta3 - theta2) - b * theta31Dot * theta31Dot + c * theta41Dot * theta41Dot * Math.Cos(theta3 - theta4)) / (c * Math.Sin(theta3 - theta4));

                link2.LinkAngAccelerationList.Add(theta21Dot2);
                link3.LinkAngAccelerationList.Add(theta31Dot2);
                link4.LinkAngAccelerationList.Add(theta41Dot2);
                joint4.JointAccelerationList.Add(theta41Dot2);
                joint3.JointAccelerationList.Add(theta41Dot2 - theta31Dot2);
                joint2.JointAccelerationList.Add(theta31Dot2 - theta21Dot2);

                // pt1 is the crank tip, pt2 the coupler tip reached through the crank, and pt3 the
                // output tip reached from the pivot at (d, 0); when the loop is closed pt2 and pt3
                // are the same point.
                MAVector pt1 = new MAVector(a * Math.Cos(theta2), a * Math.Sin(theta2));
                MAVector pt2 = new MAVector(a * Math.Cos(theta2) + b * Math.Cos(theta3), a * Math.Sin(theta2) + b * Math.Sin(theta3));
                MAVector pt3 = new MAVector(d + c * Math.Cos(theta4), c * Math.Sin(theta4));

                //*************Joint Position (j21, j32, j41)**************

                MAVector p1 = new MAVector(pt1.X / 2, pt1.Y / 2);
                // Centres of gravity are taken at each link's midpoint.
                MAVector p2 = new MAVector(a * Math.Cos(theta2) + b / 2 * Math.Cos(theta3), a * Math.Sin(theta2) + b / 2 * Math.Sin(theta3));
                MAVector p3 = new MAVector(d + c / 2 * Math.Cos(theta4), c / 2 * Math.Sin(theta4));

                link2.LinkLinearPosList.Add(pt1);
                link2.LinkCGPositionList.Add(p1);
                link3.LinkLinearPosList.Add(pt2);
                link3.LinkCGPositionList.Add(p2);
                link4.LinkLinearPosList.Add(pt3);
                link4.LinkCGPositionList.Add(p3);

                //***********Joint Velocity (vj21, vj32, vj41)*************

                MAVector v1 = new MAVector(-a * theta21Dot * Math.Sin(theta2), a * theta21Dot * Math.Cos(theta2));
                // The crank pivot is fixed, so its midpoint moves at half the tip velocity.
                MAVector px1 = new MAVector(v1.X / 2, v1.Y / 2);

                link2.LinkLinearVelocityList.Add(v1);
                link2.LinkCGVelocityList.Add(px1);

                //**************joint2 Velocity**************

                MAVector v2 = new MAVector(-a * theta21Dot * Math.Sin(theta2) - (b / 2) * theta31Dot * Math.Sin(theta3), a * theta21Dot * Math.Cos(theta2) + (b / 2) * theta31Dot * Math.Cos(theta3));
                // v2 is the coupler midpoint velocity: crank tip velocity plus half the coupler's
                // rotation term.
                link3.LinkCGVelocityList.Add(v2);

                MAVector v4 = new MAVector(-c * theta41Dot * Math.Sin(theta4), c * theta41Dot * Math.Cos(theta4));
                MAVector v3 = new MAVector(v4.X / 2, v4.Y / 2);

                link4.LinkLinearVelocityList.Add(v4);
                link4.LinkCGVelocityList.Add(v3);
                // The coupler's far end is the output link's tip, so link3 reuses v4.
                link3.LinkLinearVelocityList.Add(v4);
                
                //*************Joint Acceleration (j21, j32, j41)***********

                MAVector a3 = new MAVector(-a * theta21Dot2 * Math.Sin(theta2) - a * theta21Dot * theta21Dot * Math.Cos(theta2), a * theta21Dot2 * Math.Cos(theta2) - a * theta21Dot * theta21Dot * Math.Sin(theta2));
                // Halved for the same reason as the crank midpoint velocity.
                MAVector px3 = new MAVector(a3.X / 2, a3.Y / 2);

                //**************joint2 Acceleration**************

                MAVector a2 = new MAVector(-a * theta21Dot2 * Math.Sin(theta2) - a * theta21Dot * theta21Dot * Math.Cos(theta2) - (b / 2) * theta31Dot2 * Math.Sin(theta3) - (b / 2) * theta31Dot * theta31Dot * Math.Cos(theta3), 
                    a * theta21Dot2 * Math.Cos(theta2) - a * theta21Dot * theta21Dot * Math.Sin(theta2) + (b / 2) * theta31Dot2 * Math.Cos(theta3) - (b / 2) * theta31Dot * theta31Dot * Math.Sin(theta3));

                // Output tip acceleration; link3 reuses it for the same shared point.
                MAVector a4 = new MAVector(-c * theta41Dot2 * Math.Sin(theta4) - c * theta41Dot * theta41Dot * Math.Cos(theta4), c * theta41Dot2 * Math.Cos(theta4) - c * theta41Dot * theta41Dot * Math.Sin(theta4));
                MAVector px4 = new MAVector(a4.X / 2, a4.Y / 2);

                link2.LinkLinearAcclList.Add(a3);
                link2.LinkCGAcclList.Add(px3);
                link3.LinkLinearAcclList.Add(a4);
                link3.LinkCGAcclList.Add(a2);
                link4.LinkLinearAcclList.Add(a4);
                link4.LinkCGAcclList.Add(px4);

                //*********************Link1 Update*****************************

                MAVector ptl1 = new MAVector(d, 0);
                // Ground is fixed, so it gets constant positions and zero rates for every sample.
                MAVector px = new MAVector(d / 2, 0);

                link1.LinkLinearPosList.Add(ptl1);
                link1.LinkCGPositionList.Add(px);

                MAVector m = new MAVector(0, 0);
                link1.LinkLinearVelocityList.Add(m);
                link1.LinkCGVelocityList.Add(m);
                MAVector n = new MAVector(0, 0);
                link1.LinkLinearAcclList.Add(n);
                link1.LinkCGAcclList.Add(n);

                link1.LinkAngAccelerationList.Add(0);
                link1.LinkAngPositonList.Add(0);
                link1.LinkAngVelocityList.Add(0);

                //*****************Link5 Update******************

                double theta = Math.Acos((-Length6 * Length6 + Length3 * Length3 + Length5 * Length5) / (2 * Length5 * Length3));

                // theta is the angle between the coupler line and the coupler-point arm; the
                // defaults give cos = 0.0196 / 0.028 = 0.7, about 45.6°.
                couplerlink.LinkAngPositonList.Add(theta + theta3);
                couplerlink.LinkAngVelocityList.Add(theta31Dot);
                couplerlink.LinkAngAccelerationList.Add(theta31Dot2);

                // The coupler point is the crank tip plus length5 along θ3 + theta; its velocity
                // and acceleration differentiate this with ω3 and α3, since theta is constant.
                MAVector couplerPos = new MAVector(a * Math.Cos(theta2) + Length5 * Math.Cos(theta + theta3), Length5 * Math.Sin(theta + theta3) + a * Math.Sin(theta2));
                MAVector couplerVel = new MAVector(-a * theta21Dot * Math.Sin(theta2) - Length5 * theta31Dot * Math.Sin(theta + theta3), a * theta21Dot * Math.Cos(theta2) + Length5 * theta31Dot * Math.Cos(theta + theta3));
                MAVector couplerAccl = new MAVector(-a * theta21Dot2 * Math.Sin(theta2) - a * theta21Dot * theta21Dot * Math.Cos(theta2) - Length5 * theta31Dot2 * Math.Sin(theta + theta3) - Length5 * theta31Dot * theta31Dot * Math.Cos(theta + theta3),
                    a * theta21Dot2 * Math.Cos(theta2) - a * theta21Dot * theta21Dot * Math.Sin(theta2) + Length5 * theta31Dot2 * Math.Cos(theta + theta3) - Length5 * theta31Dot * theta31Dot * Math.Sin(theta + theta3));

                couplerlink.LinkLinearPosList.Add(couplerPos);
                couplerlink.LinkLinearVelocityList.Add(couplerVel);
                couplerlink.LinkLinearAcclList.Add(couplerAccl);
            }
            //+++++++++++++Range of movement of motor in joint 1+++++++++++++++++ 

            double rangeMin = Math.Round(180 / pi * Math.Acos(((d * d) + (a * a) - ((c + b) * (c + b))) / (2 * d * a)));
            // rangeMin and rangeMax are crank angles, rounded to whole degrees, at which coupler
            // and output line up extended (c + b) or folded (c - b); Acos returns NaN when that
            // position cannot occur, and the defaults give arguments -1.93 and 1.8, both NaN.
            double rangeMax = Math.Round(180 / pi * Math.Acos(((d * d) + (a * a) - ((c - b) * (c - b))) / (2 * d * a)));

            // These limits are written after the loop, so they do not alter the samples computed
            // above.
            if (Length2 == Length4 && Length3 == Length1)
            {
                inputJoint.JointValueMin = 0;
                inputJoint.JointValueMax = 360;
            }
            else if (double.IsNaN(rangeMax))
            {
                if (double.IsNaN(rangeMin))
                {
                    inputJoint.JointValueMin = 0;
                    inputJoint.JointValueMax = 360;
                    // missingRangeLimit is 1 in every branch where at least one limit is NaN, and
                    // 0 only when both limits exist.
                    missingRangeLimit = 1;
                }
                else
                {
                    // Only the extended limit exists, so the range is symmetric about zero with a
                    // 1° margin on each side.
                    inputJoint.JointValueMin = -rangeMin + 1;
                    inputJoint.JointValueMax = rangeMin - 1;
                    missingRangeLimit = 1;
                }
            }
            else if (double.IsNaN(rangeMin))
            {
                // Only the folded limit exists, so the range runs from it to its mirror at 360
                // minus the limit, with a 1° margin.
                inputJoint.JointValueMin = rangeMax + 1;
                inputJoint.JointValueMax = 360 - rangeMax - 1;
                missingRangeLimit = 1;
            }
            else
            {
                // Both limits exist, so the crank is confined between them with a 1° margin at
                // each end.
                inputJoint.JointValueMin = rangeMax+1;
                inputJoint.JointValueMax = rangeMin-1;
                missingRangeLimit = 0;
            }
        }
//***********************************************************************************************

//*****************************Simulation Data***************************************************
        protected override void PopulatePartsSimData()                ////// in 3D simulation
        {
            // The trace lists are global and replaced on every call, so they hold only the latest
            // run.
            MAGlobalClass.TracePointList = new List<MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAPoints>();

            Matrix4d link1TransF = Matrix4d.Identity;
            Matrix4d link2TransF, link3TransF,link4TransF,link5TransF;

            // Same coupler triangle angle as in PopulateOtherJointsTrajectory, recomputed from the
            // current lengths.
            double theta = Math.Acos((-Math.Pow(Length6, 2) + Math.Pow(Length3, 2) + Math.Pow(Length5, 2)) / (2 * Length5 * Length3));

            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                // alpha1 converts the degree-valued input; adding the relative joint2 angle gives
                // the absolute coupler angle θ3, and alpha4 is θ4.
                double alpha1 = (Math.PI) * joint1.JointValueList[i] / 180;
                double alpha2 = joint2.JointValueList[i] + alpha1;
                double alpha4 = joint4.JointValueList[i];


                // Parts are modelled along +Y, so a point at analysis angle α and distance L lies
                // at (-L·sin α, L·cos α); the z offsets stack the parts in layers.
                Vector3d translation21 = new Vector3d(0, 0, 10);
                Vector3d translation32 = new Vector3d(-(Length2 * 1000 * Math.Sin(alpha1)), (Length2 * 1000 * Math.Cos(alpha1)), 20);
                // The output pivot sits at the ground's far end, which lies along +Y in this
                // frame.
                Vector3d translation41 = new Vector3d(0, (Length1 * 1000), 10);
                     
                // OpenTK multiplies row vectors, so rotation times translation turns each part
                // about its own origin and then moves it into place.
                link2TransF = Matrix4d.CreateRotationZ(alpha1) * Matrix4d.CreateTranslation(translation21);
                link3TransF = Matrix4d.CreateRotationZ(alpha2) * Matrix4d.CreateTranslation(translation32);
                link4TransF = Matrix4d.CreateRotationZ(alpha4) * Matrix4d.CreateTranslation(translation41);
                // The coupler moves rigidly with link3 and so shares its transform.
                link5TransF = Matrix4d.CreateRotationZ(alpha2) * Matrix4d.CreateTranslation(translation32);

                link1.SimDataTransF.Add(link1TransF);
                link2.SimDataTransF.Add(link2TransF);
                link3.SimDataTransF.Add(link3TransF);
                link4.SimDataTransF.Add(link4TransF);
                couplerlink.SimDataTransF.Add(link5TransF);

                // The coupler point in the same rotated millimetre frame, at z = 25 above the
                // parts.
                double Ax = (-Length5 * 1000) * Math.Sin(theta + alpha2) - (Length2 * 1000) * Math.Sin(alpha1);
                double Ay = (Length5 * 1000) * Math.Cos(theta + alpha2) + (Length2 * 1000) * Math.Cos(alpha1);
                double Az = 25;

                MAPoints mAPoints = new MAPoints(Ax, Ay, Az);
                MAGlobalClass.TracePointList.Add(mAPoints);

                 // The second trace list gets the origin at the same height for every sample.
                 Ax = 0;
                 Ay = 0;
                
                 mAPoints = new MAPoints(Ax, Ay, Az);
                 MAGlobalClass.TracePointList1.Add(mAPoints);
            }
        }
        //***********************************************************************************
    }
}
