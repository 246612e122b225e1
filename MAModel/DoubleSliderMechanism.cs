/*
 * Models a one-degree-of-freedom double-slider linkage: a ground, a driven bar and two sliders,
 * plus a coupler, joined by two revolute and two prismatic joints with joint1 as input.
 * UpdateMechanism rebuilds each part's display shapes for the current variantType, sets the input
 * range to 0 to 360, and then runs ComputeSimData. The two override hooks fill, per input sample,
 * the other joints' positions, velocities and accelerations, per-part 4x4 placement matrices, and
 * for variant 1 a trace path. Lengths are stored at one-thousandth of shape units, so every
 * drawing multiplies them by 1000.
 */
using System;
using OpenTK;
using System.Collections.Generic;
using MAGeometry;
using System.Drawing;

namespace MAModel
{
    public class DoubleSliderMechanism : MAAssembly
    {
        protected const double pi = Math.PI;
        /// <summary>
        /// length1 sizes the bar and the ground and enters every motion formula. length2 and
        /// length3 are passed as the two sliders' shape lengths and, with length1, set the coupler
        /// geometry through gama.
        /// </summary>
        protected double length1;
        protected double length2;
        protected double length3;

        /// <summary>
        /// link1 is the ground. link4 is pinned to link2 and link3 by the revolute joints, and
        /// those two slide on the ground through the prismatic joints.
        /// </summary>
        protected MAPart link1;
        protected MAPart link2;
        protected MAPart link3;
        protected MAPart link4;
        //Coupler link (used by the elliptical trammel variant)
        protected MAPart couplerlink;       
        protected MAJoint joint1;
        protected MAJoint joint2;
        protected MAJoint joint3;
        protected MAJoint joint4;

        public double Length1
        {
            get { return length1; }
            set { length1 = value; }
        }

        public double Length2
        {
            get { return length2; }
            set { length2 = value; }
        }

        public double Length3
        {
            get { return length3; }
            set { length3 = value; }
        }

        public int Rotations
        {
            get { return inputRotations; }
            set { inputRotations = value; }
        }

        /// <summary>
        /// The EllipticalTrammel, ScotchYoke and OldhamsCoupling presets set this to 1, 2 and 3,
        /// and every variant switch below branches on it. A value outside 1 to 3 matches no branch,
        /// leaving shape lists empty and appending no simulation data.
        /// </summary>
        protected int variantType = 1;

        /// <summary>
        /// Builds parts and joints but leaves every length at zero and does not call
        /// UpdateMechanism, so lengths must be set and UpdateMechanism run before shapes or
        /// simulation data exist.
        /// </summary>
        public DoubleSliderMechanism()
        {
            name = "Double Slider Mechanism";
            dof = 1;
            PopulateLinksAndJoints(); //Links and joints for double slider mechanism
            inputJoint = joint1;
        }

        /// <summary>
        /// Replaces partsList and jointsList with new lists and creates new part and joint objects,
        /// so a repeat call drops any shapes or simulation data held by the previous objects. The
        /// names assigned here are the keys PopulateEachLinkShape switches on, so renaming a part
        /// leaves it without shapes.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            //Setting up list of links i.e. parts in the assembly
            this.partsList = new List<MAPart>();
            this.jointsList = new List<MAJoint>();

            link1 = new MAPart();
            link1.Name = "Ground";

            link2 = new MAPart();
            link2.Name = "Link 2";

            link3 = new MAPart();
            link3.Name = "Link 3";

            link4 = new MAPart();
            link4.Name = "Link 4";

            // The coupler is added for every variant here; PopulateLinksShape takes it back out of
            // partsList for variant 2.
            couplerlink = new MAPart();
            couplerlink.Name = "Coupler";

            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            partsList.Add(couplerlink);

            //Setting up list of joints in the assembly           
            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link4;
            joint1.ComponentB = link2;
            joint1.Name = "Joint 1";

            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link4;
            joint2.ComponentB = link3;
            joint2.Name = "Joint 2";

            joint3 = new MAPrismaticJoint();
            joint3.ComponentA = link3;
            joint3.ComponentB = link1;
            joint3.Name = "Joint 3";

            joint4 = new MAPrismaticJoint();
            joint4.ComponentA = link1;
            joint4.ComponentB = link2;
            joint4.Name = "Joint 4";

            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
        }

        public override void UpdateMechanism()
        {
            // Shapes are rebuilt from the current lengths before the input range is set and
            // simulation data is computed.
            PopulateLinksShape();
            DetermineInputJointRange();
            ComputeSimData();
        }

        public override void PopulateLinksShape()
        {
            //PartColors
            switch (variantType)
            {
                case 1:
                    link4.Color = System.Drawing.Color.Green;
                    link2.Color = System.Drawing.Color.Blue;
                    link3.Color = System.Drawing.Color.Blue;
                    link1.Color = System.Drawing.Color.DarkOrange;
                    couplerlink.Color = System.Drawing.Color.Green;
                    break;
                case 2:
                    link4.Color = System.Drawing.Color.Red;
                    link2.Color = System.Drawing.Color.Blue;
                    link3.Color = System.Drawing.Color.Green;
                    link1.Color = System.Drawing.Color.DarkOrange;
                    partsList.Remove(couplerlink);
                    break;
                case 3:
                    link4.Color = System.Drawing.Color.Red;
                    link2.Color = System.Drawing.Color.Blue;
                    link3.Color = System.Drawing.Color.Green;
                    link1.Color = System.Drawing.Color.DarkOrange;
                    break;
            }
            //PopulateTheLinkList
            PopulateEachLinkShape(link4, (length1 * 1000));
            PopulateEachLinkShape(link2, length2 * 1000);
            PopulateEachLinkShape(link3, length3 * 1000);
            PopulateEachLinkShape(link1, length1 * 1000);
            PopulateEachLinkShape(couplerlink, 0);
            Populate3DModel();
        }

        /// <summary>
        /// Rebuilds one part's ShapesList from scratch, so repeated updates do not pile up shapes,
        /// picking shapes by variantType and then by the part's Name. A part whose name matches no
        /// case, such as the coupler outside variant 1, ends with an empty list. Each part then
        /// gets two coordinate systems.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            _link.ShapesList = new List<MAShape>();
            MAShape linkShape;
            switch (variantType)
            {
                case 1:
                    switch (_link.Name)
                    {
                        // The bar is a link body of _length with pins at its origin and at _length
                        // along Y, matching the second coordinate system.
                        case "Link 4":
                            linkShape = new MALinkShape(_length);
                            MAShape pin1Shape = new MAPinShape(10, 5);
                            MAShape pin2Shape = new MAPinShape(10, 5);
                            linkShape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(linkShape);
                            pin1Shape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pin1Shape);
                            pin2Shape.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                            _link.ShapesList.Add(pin2Shape);
                            break;

                        // Both sliders share one block-and-pin shape, with the pin at the block's
                        // origin where the bar joins it.
                        case "Link 2":
                        case "Link 3":
                            MAShape cubeShape = new MACube(20, 20, 40);
                            MAShape pinShape = new MAPinShape(10, 5);
                            cubeShape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(cubeShape);
                            pinShape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pinShape);
                            break;
                        case "Ground":
                            // Ground is two rails of length 2 * _length: one shifted -_length
                            // along Y, the other turned π/2 about Z, shifted +_length along X and
                            // raised to z = 50. With _length 140 each rail is 280 long.
                            linkShape = new MALinkShape(_length * 2);
                            MAShape linkShape3 = new MALinkShape(_length * 2);
                            linkShape.Transf = Matrix4d.CreateTranslation(0, -_length, 0);
                            _link.ShapesList.Add(linkShape);
                            linkShape3.Transf = Matrix4d.CreateRotationZ(Math.PI / 2) * Matrix4d.CreateTranslation(_length, 0, 50);
                            _link.ShapesList.Add(linkShape3);

                            break;
                        case "Coupler":
                            // The coupler shape takes all three lengths in shape units, 140, 140
                            // and 140 for the trammel, rather than the _length argument.
                            MAShape coupler = new MACouplerShape(length1 * 1000, length2 * 1000, length3 * 1000, 10);
                            coupler.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(coupler);
                            break;
                    }
                    break;
                case 2:
                    switch (_link.Name)
                    {
                        case "Link 4":
                            linkShape = new MALinkShape(_length);
                            MAShape pin1Shape = new MAPinShape(10, 5);
                            MAShape pin2Shape = new MAPinShape(10, 5);
                            linkShape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(linkShape);
                            pin1Shape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pin1Shape);
                            pin2Shape.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                            _link.ShapesList.Add(pin2Shape);
                            break;

                        case "Link 2":
                            MAShape cubeShape = new MACube(20, 20, 40);
                            MAShape pinShape = new MAPinShape(10, 5);
                            cubeShape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(cubeShape);
                            pinShape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pinShape);
                            break;
                        case "Link 3":
                            // For the Scotch yoke preset, length3 is 0.2, so _length is 200. That
                            // gives a 300-long bar turned π/2 about Z and shifted 125 along X,
                            // plus a 350-long bar at the origin.
                            linkShape = new MALinkShape(_length + 100);
                            MAShape linkShape1 = new MALinkShape((1.5 * _length) + 50);
                            linkShape.Transf = Matrix4d.CreateRotationZ(Math.PI / 2) * Matrix4d.CreateTranslation(_length / 2 + 25, 0, 0);
                            _link.ShapesList.Add(linkShape);
                            linkShape1.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(linkShape1);
                            break;
                        case "Ground":
                            // Ground uses length1, so at 0.1 the rail is 200 long and the block
                            // sits at (0, 200, 5).
                            linkShape = new MALinkShape(_length * 2);
                            MAShape groundCube = new MACube(20, 20, 40);
                            linkShape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(linkShape);
                            groundCube.Transf = Matrix4d.CreateTranslation(0, 2 * _length, 5);
                            _link.ShapesList.Add(groundCube);

                            break;
                    }
                    break;

                case 3:
                    switch (_link.Name)
                    {
                        case "Link 4":
                        case "Link 3":
                            // Sizes scale by length1 / 0.01, a factor of 1 at the Oldham preset's
                            // 0.01. That gives MACylinder(40, 40), two 7 x 30 x 10 blocks at x =
                            // ±15 and z = 40, MACylinder(10, 50) at z = -50, and a 500-long dotted
                            // line turned π/2 about X and moved to z = -250.
                            MAShape cylinder2 = new MACylinder(40 * length1 / 0.01, 40);
                            MAShape cube3 = new MACube(7 * length1 / 0.01, 30 * length1 / 0.01, 10);
                            MAShape cube4 = new MACube(7 * length1 / 0.01, 30 * length1 / 0.01, 10);
                            MAShape cylinder5 = new MACylinder(10, 50);
                            MAShape dottedLine = new MADottedLine(500);
                            cylinder2.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(cylinder2);
                            cube3.Transf = Matrix4d.CreateTranslation(15 * length1 / 0.01, 0, 40);
                            _link.ShapesList.Add(cube3);
                            cube4.Transf = Matrix4d.CreateTranslation(-15 * length1 / 0.01, 0, 40);
                            _link.ShapesList.Add(cube4);
                            cylinder5.Transf = Matrix4d.CreateTranslation(0, 0, -50);
                            _link.ShapesList.Add(cylinder5);
                            dottedLine.Transf = Matrix4d.CreateRotationX(Math.PI / 2) * Matrix4d.CreateTranslation(0, 0, -250);
                            _link.ShapesList.Add(dottedLine);
                            break;
                        case "Link 2":
                            // The block at z = 40 is turned π/2 about Z relative to the block at z
                            // = -10; both are 8 x 30 x 10 at the preset size.
                            cylinder2 = new MACylinder(40 * length1 / 0.01, 40);
                            cube3 = new MACube(8 * length1 / 0.01, 30 * length1 / 0.01, 10);
                            cube4 = new MACube(8 * length1 / 0.01, 30 * length1 / 0.01, 10);
                            cylinder2.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(cylinder2);
                            cube3.Transf = Matrix4d.CreateRotationZ(Math.PI / 2) * Matrix4d.CreateTranslation(0, 0, 40);
                            _link.ShapesList.Add(cube3);
                            cube4.Transf = Matrix4d.CreateTranslation(0, 0, -10);
                            _link.ShapesList.Add(cube4);
                            break;
                        case "Ground":
                            // One block sits at z = -40 and the other at (0, length1 * 1000, 150),
                            // which is (0, 10, 150) for the preset.
                            MAShape cube5 = new MACube(15, 15, 30);
                            MAShape cube6 = new MACube(15, 15, 30);
                            cube5.Transf = Matrix4d.CreateTranslation(0, 0, -40);
                            _link.ShapesList.Add(cube5);
                            cube6.Transf = Matrix4d.CreateTranslation(0, length1 * 1000, 150);
                            _link.ShapesList.Add(cube6);
                            break;
                    }
                    break;
            }
            //PopulateTheCoordSys
            _link.CoordSysList = new List<MACoordSys>();

            // The first coordinate system sits at the part's origin; both are rebuilt on every
            // call, like the shapes.
            MACoordSys cs1 = new MACoordSys();
            cs1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(cs1);

            MACoordSys cs2 = new MACoordSys();
            // The second coordinate system lies at the link length along Y, where the pin shapes
            // are placed.
            Matrix4d mtx2 = Matrix4d.CreateTranslation(0, _length, 0);
            cs2.Transf = mtx2;
            _link.CoordSysList.Add(cs2);


        }

        /// <summary>
        /// The trajectory code converts the input's values from degrees with pi / 180, so the range
        /// 0 to 360 covers one full turn of link4.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;

            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }
        /// <summary>
        /// For each input sample, appends one entry to every other joint's value, velocity and
        /// acceleration list and to each part's angular and linear lists, keeping all lists
        /// index-aligned with joint1's. Nothing is cleared here. Each velocity and acceleration is
        /// the time derivative of the position formula, using the input's rate and acceleration
        /// taken from joint1 in degrees.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            switch (variantType)
            {
                case 1:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        //Joint positions (positions values of various components of the assembly)        
                        double theta1 = (joint1.JointValueList[i]) * pi / 180;
                        double theta2 = (Math.PI / 2) - theta1;
                        joint2.JointValueList.Add(theta2);
                        double yPos1234 = -length1 * Math.Sin(theta1);
                        double yPos5678 = length1 * Math.Cos(theta1);
                        joint3.JointValueList.Add(yPos1234);
                        joint4.JointValueList.Add(yPos5678);

                        link4.LinkAngPositonList.Add(theta1);
                        link2.LinkAngPositonList.Add(0);
                        link3.LinkAngPositonList.Add(0);
                        link1.LinkAngPositonList.Add(0);

                        //Joint velocities (velocity values of various components of the 
                        //double slider assembly)
                        double w1234 = joint1.JointVelocityList[i] * pi / 180;
                        link4.LinkAngVelocityList.Add(w1234);

                        link2.LinkAngVelocityList.Add(0);
                        link1.LinkAngVelocityList.Add(0);
                        link3.LinkAngVelocityList.Add(0);

                        // joint2's angle is π/2 - theta1, so its rate and acceleration are the
                        // negatives of the input's.
                        double w2234 = -w1234;
                        joint2.JointVelocityList.Add(w2234);

                        // Each slider rate differentiates its position: d(length1 cos θ)/dt =
                        // -length1 ω sin θ goes to joint4, and d(-length1 sin θ)/dt = -length1 ω
                        // cos θ goes to joint3.
                        double v1234 = -length1 * w1234 * Math.Sin(theta1);
                        double v5678 = -length1 * w1234 * Math.Cos(theta1);
                        joint4.JointVelocityList.Add(v1234);
                        joint3.JointVelocityList.Add(v5678);

                        //Joint acceleration (angular and linear acceleration values of varios components in the assembly)
                        double Alpha1234 = joint1.JointAccelerationList[i] * Math.PI / 180;
                        link4.LinkAngAccelerationList.Add(Alpha1234);
                        link2.LinkAngAccelerationList.Add(0);
                        link3.LinkAngAccelerationList.Add(0);
                        link1.LinkAngAccelerationList.Add(0);
                        double Alpha2234 = -Alpha1234;
                        joint2.JointAccelerationList.Add(Alpha2234);

                        // Differentiating once more adds the ω² terms next to the α terms.
                        double A1234 = -length1 * Alpha1234 * Math.Sin(theta1) - length1 * w1234 * w1234 * Math.Cos(theta1);
                        double A5678 = -length1 * Alpha1234 * Math.Cos(theta1) + length1 * w1234 * w1234 * Math.Sin(theta1);
                        joint4.JointAccelerationList.Add(A1234);
                        joint3.JointAccelerationList.Add(A5678);

                        // pos1 is link4's moving end at (-length1 cos θ, length1 sin θ). link2
                        // takes only its x part and link3 only its y part, so each slider follows
                        // one axis of the same point, while the ground stays at zero.
                        MAVector pos1 = new MAVector(-length1 * Math.Cos(theta1), length1 * Math.Sin(theta1));
                        MAVector pos2 = new MAVector(-length1 * Math.Cos(theta1), 0);
                        MAVector pos3 = new MAVector(0, length1 * Math.Sin(theta1));
                        MAVector pos4 = new MAVector(0, 0);
                        link4.LinkLinearPosList.Add(pos1);
                        link2.LinkLinearPosList.Add(pos2);
                        link3.LinkLinearPosList.Add(pos3);
                        link1.LinkLinearPosList.Add(pos4);

                        // Velocity and acceleration vectors differentiate those positions
                        // component by component, with the same x-only and y-only split.
                        MAVector vel1 = new MAVector(length1 * w1234 * Math.Sin(theta1), length1 * w1234 * Math.Cos(theta1));
                        MAVector vel2 = new MAVector(length1 * w1234 * Math.Sin(theta1), 0);
                        MAVector vel3 = new MAVector(0, length1 * w1234 * Math.Cos(theta1));
                        MAVector vel4 = new MAVector(0, 0);
                        link4.LinkLinearVelocityList.Add(vel1);
                        link2.LinkLinearVelocityList.Add(vel2);
                        link3.LinkLinearVelocityList.Add(vel3);
                        link1.LinkLinearVelocityList.Add(vel4);

                        MAVector Accl1 = new MAVector(length1 * Alpha1234 * Math.Sin(theta1) + length1 * w1234 * w1234 * Math.Cos(theta1),
                                                length1 * Alpha1234 * Math.Cos(theta1) - length1 * w1234 * w1234 * Math.Sin(theta1));
                        MAVector Accl2 = new MAVector(length1 * Alpha1234 * Math.Sin(theta1) + length1 * w1234 * w1234 * Math.Cos(theta1), 0);
                        MAVector Accl3 = new MAVector(0, length1 * Alpha1234 * Math.Cos(theta1) - length1 * w1234 * w1234 * Math.Sin(theta1));
                        MAVector Accl4 = new MAVector(0, 0);
                        link4.LinkLinearAcclList.Add(Accl1);
                        link2.LinkLinearAcclList.Add(Accl2);
                        link3.LinkLinearAcclList.Add(Accl3);
                        link1.LinkLinearAcclList.Add(Accl4);

                        //Velocites and Acceleration calculations of a coupler link attached to open ends of the cranks (Link 2 and Link 3)
                        double gama = Math.Acos((-length3 * length3 + length2 * length2 + length1 * length1) / (2 * length1 * length2));

                        // gama is constant, so the coupler turns with the input: angle gama +
                        // theta1, with the same angular velocity and acceleration.
                        couplerlink.LinkAngPositonList.Add(gama + theta1);
                        couplerlink.LinkAngVelocityList.Add(w1234);
                        couplerlink.LinkAngAccelerationList.Add(Alpha1234);

                        // The coupler point is link4's end plus a length2 arm at angle theta1 +
                        // gama; its velocity and acceleration differentiate that sum term by term.
                        MAVector posC = new MAVector((-length1 * Math.Cos(theta1)) - length2 * Math.Cos(theta1 + gama),
                                                        (length1 * Math.Sin(theta1)) + length2 * Math.Sin(theta1 + gama));
                        MAVector velC = new MAVector((length1 * w1234 * Math.Sin(theta1)) + length2 * w1234 * Math.Sin(theta1 + gama),
                                                        (length1 * w1234 * Math.Cos(theta1)) + length2 * w1234 * Math.Cos(theta1 + gama));
                        MAVector acclC = new MAVector((length1 * Alpha1234 * Math.Sin(theta1) + length1 * w1234 * w1234 * Math.Cos(theta1)) + (length2 * Alpha1234 * Math.Sin(theta1 + gama) + length2 * w1234 * w1234 * Math.Cos(theta1 + gama)),
                                                        (length1 * Alpha1234 * Math.Cos(theta1) - length1 * w1234 * w1234 * Math.Sin(theta1)) + (length2 * Alpha1234 * Math.Cos(theta1 + gama) - length2 * w1234 * w1234 * Math.Sin(theta1 + gama)));

                        couplerlink.LinkLinearPosList.Add(posC);
                        couplerlink.LinkLinearVelocityList.Add(velC);
                        couplerlink.LinkLinearAcclList.Add(acclC);
                    }
                    break;
                // Variant 2 reverses joint2 (-theta1) and uses the end point (length1 cos θ,
                // length1 sin θ). link2 rides that point itself, while link3 takes only its x
                // part. With length1 0.1 at 90°, link2 is at (0, 0.1) and link3 at (0, 0).
                case 2:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        //Joint positions (positions values of various components of the assembly)
                        double theta1 = (joint1.JointValueList[i]) * pi / 180;

                        double theta2 = -theta1;
                        joint2.JointValueList.Add(theta2);
                        double yPos1234 = -length1 * Math.Sin(theta1);
                        double yPos5678 = length1 * Math.Cos(theta1);
                        joint3.JointValueList.Add(yPos1234);
                        joint4.JointValueList.Add(yPos5678);

                        link4.LinkAngPositonList.Add(theta1);
                        link2.LinkAngPositonList.Add(0);
                        link3.LinkAngPositonList.Add(0);
                        link1.LinkAngPositonList.Add(0);

                        //Joint velocities (velocity values of various components of the 
                        //double slider assembly)
                        double w1234 = joint1.JointVelocityList[i] * pi / 180;
                        link4.LinkAngVelocityList.Add(w1234);

                        link2.LinkAngVelocityList.Add(0);
                        link1.LinkAngVelocityList.Add(0);
                        link3.LinkAngVelocityList.Add(0);

                        double w2234 = -w1234;
                        joint2.JointVelocityList.Add(w2234);

                        double v1234 = -length1 * w1234 * Math.Sin(theta1);
                        double v5678 = -length1 * w1234 * Math.Cos(theta1);
                        joint4.JointVelocityList.Add(v1234);
                        joint3.JointVelocityList.Add(v5678);

                        //Joint acceleration (angular and linear acceleration values of varios components in the assembly)
                        double Alpha1234 = joint1.JointAccelerationList[i] * Math.PI / 180;
                        link4.LinkAngAccelerationList.Add(Alpha1234);
                        link2.LinkAngAccelerationList.Add(0);
                        link3.LinkAngAccelerationList.Add(0);
                        link1.LinkAngAccelerationList.Add(0);
                        double Alpha2234 = -Alpha1234;
                        joint2.JointAccelerationList.Add(Alpha2234);

                        double A1234 = -length1 * Alpha1234 * Math.Sin(theta1) - length1 * w1234 * w1234 * Math.Cos(theta1);
                        double A5678 = -length1 * Alpha1234 * Math.Cos(theta1) + length1 * w1234 * w1234 * Math.Sin(theta1);
                        joint4.JointAccelerationList.Add(A1234);
                        joint3.JointAccelerationList.Add(A5678);

                        MAVector pos1 = new MAVector(length1 * Math.Cos(theta1), length1 * Math.Sin(theta1));
                        MAVector pos2 = new MAVector(length1 * Math.Cos(theta1), 0);
                        MAVector pos3 = new MAVector(0, 0);
                        link4.LinkLinearPosList.Add(pos1);
                        link2.LinkLinearPosList.Add(pos1);
                        link3.LinkLinearPosList.Add(pos2);
                        link1.LinkLinearPosList.Add(pos3);

                        MAVector vel1 = new MAVector(-length1 * w1234 * Math.Sin(theta1), length1 * w1234 * Math.Cos(theta1));
                        MAVector vel2 = new MAVector(-length1 * w1234 * Math.Sin(theta1), 0);
                        MAVector vel3 = new MAVector(0, 0);
                        link4.LinkLinearVelocityList.Add(vel1);
                        link2.LinkLinearVelocityList.Add(vel1);
                        link3.LinkLinearVelocityList.Add(vel2);
                        link1.LinkLinearVelocityList.Add(vel3);

                        MAVector Accl1 = new MAVector(-length1 * Alpha1234 * Math.Sin(theta1) - length1 * w1234 * w1234 * Math.Cos(theta1),
                                                length1 * Alpha1234 * Math.Cos(theta1) - length1 * w1234 * w1234 * Math.Sin(theta1));
                        MAVector Accl2 = new MAVector(-length1 * Alpha1234 * Math.Sin(theta1) - length1 * w1234 * w1234 * Math.Cos(theta1), 0);
                        MAVector Accl3 = new MAVector(0, 0);
                        link4.LinkLinearAcclList.Add(Accl1);
                        link2.LinkLinearAcclList.Add(Accl1);
                        link3.LinkLinearAcclList.Add(Accl2);
                        link1.LinkLinearAcclList.Add(Accl3);
                    }
                    break;
            }
        }
        /// <summary>
        /// Builds one placement matrix per input sample for each part in display units, plus a
        /// trace curve for variant 1. OpenTK composes row-vector style, so in A * B the transform A
        /// applies first: each part is turned about its own origin and then moved. Both global
        /// trace lists are replaced by empty ones on every call, and only TracePointList receives
        /// points here.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            //Defining list of trace points
            MAGlobalClass.TracePointList = new List<MAGeometry.MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAGeometry.MAPoints>();

            switch (variantType)
            {
                case 1:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        // Variant 1 reads joint2's stored values at index i, so
                        // PopulateOtherJointsTrajectory must have filled them for the same samples
                        // first. Because those values are π/2 - theta1, theta2 comes out π/2 at
                        // every sample.
                        double theta1 = (joint1.JointValueList[i]) * pi / 180;
                        double theta2 = joint2.JointValueList[i] + theta1;
                        double theta1234 = 0;
                        double gama = Math.Acos((-length3 * length3 + length2 * length2 + length1 * length1) / (2 * length1 * length2));
                        // With L = length1 * 1000, the bar's origin rides the Y axis at -L cos θ,
                        // and rotating by θ puts its far end at (-L sin θ, 0) on the X axis. link2
                        // goes to the first point and link3 to the second. At 30° with L = 140
                        // these are (0, -121.2) and (-70, 0).
                        Vector3d spheVect1234 = new Vector3d(0, -(length1 * 1000) * Math.Cos(theta1), 25);
                        Vector3d spheVect5678 = new Vector3d(0, -(length1 * 1000) * Math.Cos(theta1), 20);
                        Vector3d spheVectC = new Vector3d(-(length1 * 1000) * Math.Sin(theta1), 0, 30);
                        Matrix4d t4d1234 = Matrix4d.CreateRotationZ(theta1) * Matrix4d.CreateTranslation(spheVect1234);
                        Matrix4d t4d5678 = Matrix4d.CreateRotationZ(theta2) * Matrix4d.CreateRotationY(Math.PI) * Matrix4d.CreateTranslation(spheVect5678);
                        Matrix4d t4dC = Matrix4d.CreateRotationZ(theta1234) * Matrix4d.CreateTranslation(spheVectC);
                        Matrix4d t4dEE = Matrix4d.Identity;
                        Matrix4d t4dC1 = Matrix4d.CreateRotationZ(theta1) * Matrix4d.CreateTranslation(spheVect1234);

                        link4.SimDataTransF.Add(t4d1234);
                        link2.SimDataTransF.Add(t4d5678);
                        link3.SimDataTransF.Add(t4dC);
                        link1.SimDataTransF.Add(t4dEE);
                        // The coupler reuses the bar's rotation and translation.
                        couplerlink.SimDataTransF.Add(t4dC1);
                        // Example with L = 140, theta1 = 0 and gama = π/3: xCor = 140·0.5 - 140 =
                        // -70 and yCor = -140·0.866 = -121.2. The point is stored as (yCor, xCor,
                        // 30).
                        double xCor = (length2 * 1000) * Math.Cos(gama + theta1) - ((length1 * 1000) * Math.Cos(theta1));
                        double yCor = -(length2 * 1000) * Math.Sin(gama + theta1);
                        double zCor = 30;
                        MAPoints traceP = new MAPoints(yCor, xCor, zCor);
                        MAGlobalClass.TracePointList.Add(traceP);
                    }
                    break;
                case 2:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double theta1 = (joint1.JointValueList[i]) * pi / 180;
                        // link4 only turns about the origin. link2 goes to (-L sin θ, L cos θ),
                        // where rotating the bar's far end (0, L) by θ puts it, and link3 follows
                        // only that point's Y. With L = 100 at 90°, link2 is at (-100, 0) and
                        // link3 at y = 0.
                        Vector3d spheVect1234 = new Vector3d(0, 0, 10);
                        Vector3d spheVect5678 = new Vector3d(-(length1 * 1000) * Math.Sin(theta1), (length1 * 1000) * Math.Cos(theta1), 15);
                        Vector3d spheVectC = new Vector3d(0, (length1 * 1000) * Math.Cos(theta1), 30);
                        Matrix4d t4d1234 = Matrix4d.CreateRotationZ(theta1) * Matrix4d.CreateTranslation(spheVect1234);
                        Matrix4d t4d5678 = Matrix4d.CreateTranslation(spheVect5678);
                        Matrix4d t4dC = Matrix4d.CreateTranslation(spheVectC);
                        Matrix4d t4dEE = Matrix4d.Identity;
                        link4.SimDataTransF.Add(t4d1234);
                        link2.SimDataTransF.Add(t4d5678);
                        link3.SimDataTransF.Add(t4dC);
                        link1.SimDataTransF.Add(t4dEE);
                    }
                    break;
                case 3:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double theta1 = (joint1.JointValueList[i]) * pi / 180;
                        // link4 only turns by theta1. link2 turns with it while its centre runs on
                        // a circle of radius L/2 centred at (0, L/2) at twice the input angle;
                        // with L = 10 that is (0, 10) at 0°, (-5, 5) at 45° and (0, 0) at 90°.
                        // link3 is flipped about X, turned π/2 + theta1 and set at (0, L, 140).
                        Vector3d spheVect1234 = new Vector3d((-(length1 / 2) * 1000) * Math.Sin(theta1 * 2), ((length1 * 1000 / 2) + (length1 * 1000 / 2) * Math.Cos(theta1 * 2)), 50);
                        Vector3d spheVect5678 = new Vector3d(0, (length1 * 1000), 140);
                        Matrix4d t4d1234 = Matrix4d.CreateRotationZ(theta1);
                        Matrix4d t4d5678 = Matrix4d.CreateRotationZ(theta1) * Matrix4d.CreateTranslation(spheVect1234);
                        Matrix4d t4dC = Matrix4d.CreateRotationX(Math.PI) * Matrix4d.CreateRotationZ(Math.PI / 2) * Matrix4d.CreateRotationZ(theta1) * Matrix4d.CreateTranslation(spheVect5678);
                        Matrix4d t4dEE = Matrix4d.Identity;
                        link4.SimDataTransF.Add(t4d1234);
                        link2.SimDataTransF.Add(t4d5678);
                        link3.SimDataTransF.Add(t4dC);
                        link1.SimDataTransF.Add(t4dEE);
                    }
                    break;
            }
        }
    }
}
