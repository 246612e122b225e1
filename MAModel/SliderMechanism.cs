/*
 * Models a slider-crank linkage: four links plus a coupler plate, joined by three revolute joints
 * and one prismatic joint, with the crank joint as the input. The constructor sets default lengths
 * and calls UpdateMechanism, which rebuilds the link shapes, resets the crank range and runs the
 * base class's ComputeSimData. The overrides turn each sampled crank angle into the other joints'
 * values and link kinematics. PopulatePartsSimData then turns those into per-frame transforms and
 * coupler trace points for drawing. Inversion selects the colours, equations and transforms. Only
 * the first inversion fills velocities, accelerations and link motion data, and only it narrows
 * the crank range.
 */
using System;
using System.Collections.Generic;

using OpenTK;

using MAGeometry;

namespace MAModel
{
    public class SliderMechanism : MAAssembly
    {
        #region Variables
        // Dimensions
        protected double length1;
        /// <summary>
        /// All lengths share one unit and are scaled by 1000 for shapes and transforms. length1 is
        /// the ground link, length2 the crank and length3 the connecting link. length5 and length6
        /// are the coupler triangle's other sides, and length4 sizes the slider link's second
        /// coordinate frame.
        /// </summary>
        protected double length2;
        protected double length3;
        protected double length4;
        protected double length5;
        protected double length6;
        protected bool isOtherBranch;
        // Offset will be measured from the center of joint1 as positive on the 
        // right side
        protected Inversion inversion;
        /// <summary>
        /// In the first inversion the slider path sits at mechanism y = offset, because the loop
        /// closure L2 sin θ + L3 sin th2 = offset fixes th2. It is drawn at x = -offset × 1000 and
        /// defaults to 0.
        /// </summary>
        protected double offset;
        // Model Tree Components
        protected MAPart
            link1,
            link2,
            link3,
            link4,
            couplerlink;

        /// <summary>
        /// joint1, between ground and crank, is the input joint. joint1 to joint3 are revolute and
        /// joint4 is prismatic between slider and ground, closing the loop.
        /// </summary>
        protected MAJoint
            joint1,
            joint2,
            joint3,
            joint4;
        private const double pi = Math.PI;
        #endregion
        #region Properties
        public double Length1
        {
            get
            {
                return length1;
            }
            set
            {
                length1 = value;
            }
        }
        public double Length2
        {
            get
            {
                return length2;
            }
            set
            {
                length2 = value;
            }
        }
        public double Length3
        {
            get
            {
                return length3;
            }
            set
            {
                length3 = value;
            }
        }
        public double Length4
        {
            get
            {
                return length4;
            }
            set
            {
                length4 = value;
            }
        }
        public double Length5
        {
            get
            {
                return length5;
            }
            set
            {
                length5 = value;
            }
        }
        public double Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }
        public bool IsOtherBranch
        {
            get
            {
                return isOtherBranch;
            }
            set
            {
                isOtherBranch = value;
            }
        }
        public double Length6
        {
            get
            {
                return length6;
            }
            set
            {
                length6 = value;
            }
        }
        public Inversion Inversion
        {
            get
            {
                return inversion;
            }
            set
            {
                inversion = value;
            }
        }
        /// <summary>
        /// Exposes the base class's inputRotations. It takes effect only when the crank range's
        /// maximum is exactly 360 and the profile is cycloidal or linear.
        /// </summary>
        public int Rotations
        {
            get
            {
                return inputRotations;
            }
            set
            {
                inputRotations = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Defaults: crank 0.06, connecting link 0.14, ground 0.2, coupler sides 0.1 each, and
        /// offset and length4 both 0. PopulateLinksAndJoints must run before inputJoint = joint1
        /// and before UpdateMechanism, which read the link and joint fields. Inversion must be set
        /// before UpdateMechanism because PopulateLinksShape switches on it.
        /// </summary>
        public SliderMechanism() : base()
        {
            name = "Slider Crank Mechanism";
            dof = 1;
            // Assigning Default values
            length2 = 60e-3;
            length3 = 140e-3;
            // Sum of crank and connecting link: the slider's position when the crank angle is 0
            // and the offset is zero.
            length1 = length2 + length3;
            length5 = 100e-3;
            length6 = 100e-3;
            PopulateLinksAndJoints();
            inversion = Inversion.First;
            inputJoint = joint1;
            isOtherBranch = false;
            UpdateMechanism();
        }
        /// <summary>
        /// Creates fresh parts and joints, replacing any earlier lists. The names matter:
        /// PopulateEachLinkShape chooses each link's shapes by these exact strings.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();
            link1 = new MAPart();
            link1.Name = "Ground";
            link2 = new MAPart();
            link2.Name = "Link 2";
            link3 = new MAPart();
            link3.Name = "Link 3";
            link4 = new MAPart();
            link4.Name = "Slider";
            couplerlink = new MAPart();
            couplerlink.Name = "Coupler";
            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            partsList.Add(couplerlink);
            // Each joint connects ComponentA to ComponentB around the loop ground, crank, link 3,
            // slider and back to ground.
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
            joint4 = new MAPrismaticJoint();
            joint4.ComponentA = link4;
            joint4.ComponentB = link1;
            joint4.Name = "Joint 4";

            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// Shapes first, then the input range, then the simulation, which reads both. Where the
        /// simulation narrowed the range, it runs again within it.
        /// </summary>
        public override void UpdateMechanism()
        {
            PopulateLinksShape();
            DetermineInputJointRange();
            ComputeSimData();            
            // The default lengths give NaN limits, so the range stays 0..360 and one run is
            // enough. Example: crank 0.2, link 0.14 and offset 0 give limits of -43..43 degrees,
            // so the data is computed again over that range.
            if (inputJoint.JointValueMin != 0 || inputJoint.JointValueMax != 360)
            {
                ComputeSimData();
            }
        }
        /// <summary>
        /// Shape lengths are the link lengths × 1000. Each inversion gives the four colours to the
        /// links in a different order, and the coupler always takes link3's colour. An inversion
        /// outside these cases keeps the previous colours.
        /// </summary>
        public override void PopulateLinksShape()
        {
            PopulateEachLinkShape(link1, length1 * 1000);
            PopulateEachLinkShape(link2, length2 * 1000);
            PopulateEachLinkShape(link3, length3 * 1000);
            PopulateEachLinkShape(link4, length4 * 1000);
            PopulateEachLinkShape(couplerlink, 0);
            switch (inversion)
            {
                case Inversion.First:
                    link1.Color = System.Drawing.Color.DarkOrange;
                    link2.Color = System.Drawing.Color.Red;
                    link3.Color = System.Drawing.Color.Green;
                    link4.Color = System.Drawing.Color.Blue;
                    couplerlink.Color = System.Drawing.Color.Green;
                    break;
                case Inversion.Second:
                    link1.Color = System.Drawing.Color.Red;
                    link2.Color = System.Drawing.Color.Green;
                    link3.Color = System.Drawing.Color.Blue;
                    link4.Color = System.Drawing.Color.DarkOrange;
                    couplerlink.Color = System.Drawing.Color.Blue;
                    break;
                case Inversion.Third:
                    link1.Color = System.Drawing.Color.Green;
                    link2.Color = System.Drawing.Color.Blue;
                    link3.Color = System.Drawing.Color.DarkOrange;
                    link4.Color = System.Drawing.Color.Red;
                    couplerlink.Color = System.Drawing.Color.DarkOrange;
                    break;
                case Inversion.Fourth:
                    link1.Color = System.Drawing.Color.Blue;
                    link2.Color = System.Drawing.Color.DarkOrange;
                    link3.Color = System.Drawing.Color.Red;
                    link4.Color = System.Drawing.Color.Green;
                    couplerlink.Color = System.Drawing.Color.Red;
                    break;
            }

            // Called last so that the parts' Populate3DModel sees the shapes and colours just set.
            Populate3DModel();
        }
        /// <summary>
        /// Replaces the link's shapes and coordinate frames on each call. Shapes are chosen by
        /// _link.Name; a name outside the listed cases gets no shapes but still gets the two
        /// frames.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        { 
            _link.ShapesList = new List<MAShape>();

            MALinkShape linkShape;
            MAPinShape pinA;
            MAPinShape pinB;
            MACube cubeShape;
            MACouplerShape couplerShape;
            switch (_link.Name)
            {
                case "Ground":
                case "Link 2":
                case "Link 3":
                    // A bar from the origin along +y to _length, with a pin at each end. For
                    // example, the default crank is 60 units long, with its second pin at (0, 60,
                    // 0).
                    linkShape = new MALinkShape(_length);
                    pinA = new MAPinShape(10, 5);
                    pinB = new MAPinShape(10, 5);

                    linkShape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkShape);

                    pinA.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(pinA);

                    pinB.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                    _link.ShapesList.Add(pinB);

                    break;
                case "Slider":
                    // The slider ignores _length for its shapes: it gets a fixed cube shape of
                    // (20, 20, 40) and one pin at its origin.
                    cubeShape = new MACube(20, 20, 40);
                    pinA = new MAPinShape(10, 5);
                    
                    cubeShape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(cubeShape);

                    pinA.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(pinA);
                    break;
                case "Coupler":
                   
                    // The coupler plate is sized from length3, length5 and length6 rather than
                    // from _length, which is 0 for it, so its second frame below coincides with
                    // the first.
                    couplerShape = new MACouplerShape(length3 * 1000, length5 * 1000, length6 * 1000, 10);
                    couplerShape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(couplerShape);                   
                    break;
                default:
                    break;
            }
            // Now populate each link's Coordinate Systems
            _link.CoordSysList = new List<MACoordSys>();
            // Every link gets exactly two frames, an identity frame and one shifted along y by
            // _length, matching the pin positions of the bar shapes.
            MACoordSys coordSys1 = new MACoordSys();
            coordSys1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(coordSys1);

            MACoordSys coordSys2 = new MACoordSys();
            // The second frame is placed at the far pin, along y.
            Matrix4d transf = Matrix4d.CreateTranslation(0, _length, 0);
            coordSys2.Transf = transf;
            _link.CoordSysList.Add(coordSys2);

        }
        /// <summary>
        /// Called by each UpdateMechanism, so any range narrowed by an earlier run is reset to
        /// 0..360 degrees before the first ComputeSimData.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
            inputJoint.JointValueMin = 0.0;
            inputJoint.JointValueMax = 360;
        }
        protected override void PopulateOtherJointsTrajectory()
        {
            switch (inversion)
            {
                case Inversion.First:
                    // Per frame, the joint1 value and the input's rates are in degrees and are
                    // converted to radians; every output here is in radians or length units.
                    // joint1 and inputJoint are used interchangeably, which
                    // DetermineInputJointRange makes safe by making them the same joint.
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double _jangle = joint1.JointValueList[i] * pi / 180;
                        double _jvelocity = inputJoint.JointVelocityList[i] * pi / 180;
                        double _jaccel = inputJoint.JointAccelerationList[i] * pi / 180;
                        // Loop closure across the slider's height: L2 sin θ + L3 sin th2 = offset,
                        // with Asin keeping th2 within ±90 degrees. Example with defaults at θ =
                        // 90°: sin th2 = -0.06/0.14, so th2 ≈ -25.4°. At θ = 0, th2 = 0 and the
                        // slider sits at 0.2.
                        double _th2 = Math.Asin(((-length2 * Math.Sin(_jangle) + offset) / length3));
                        // The slider link's angle is held at 90 degrees in every frame.
                        double _th4 = Math.PI / 2;

                        // joint2 stores link3's angle relative to the crank, joint3 stores -th2 -
                        // 90°, and joint4 stores the slider's x position, L2 cos θ + L3 cos th2.
                        joint2.JointValueList.Add(_th2-_jangle);
                        joint3.JointValueList.Add(-_th2-Math.PI/2);
                        joint4.JointValueList.Add((length2 * Math.Cos(_jangle) + length3 * Math.Cos(_th2)));

                        // Differentiating the closure gives L2 ω cos θ + L3 th2' cos th2 = 0,
                        // which yields th2'. The slider speed comes from differentiating L2 cos θ
                        // + L3 cos th2. Both results divide by cos th2, which is zero when th2 =
                        // ±90°.
                        double _th2Dot = (-(length2 * _jvelocity * Math.Cos(_jangle)) / (length3 * Math.Cos(_th2)));
                        double _dispDot = (length2 * _jvelocity * Math.Sin(_th2 - _jangle) / Math.Cos(_th2));
                        // Second derivatives of the same two closure equations, again divided by
                        // cos th2.
                        double _th2DotDot = (-(length2 * _jaccel * Math.Cos(_jangle) - length2 * _jvelocity * _jvelocity * Math.Sin(_jangle) - length3 * _th2Dot * _th2Dot * Math.Sin(_th2)) / (length3 * Math.Cos(_th2)));
                        double _dispDotDot = (length2 * _jaccel * Math.Sin(_th2 - _jangle) - length2 * _jvelocity * _jvelocity * Math.Cos(_th2 - _jangle) - length3 * _th2Dot * _th2Dot) / (Math.Cos(_th2));

                        link2.LinkAngPositonList.Add(_jangle);
                        link3.LinkAngPositonList.Add(_th2);
                        link4.LinkAngPositonList.Add(_th4);                      
                        link2.LinkAngVelocityList.Add(_jvelocity);
                        // Joint rates are differences of link rates that follow the joint value
                        // definitions above: joint2 is link3 minus the crank, and joint3 is the
                        // negated link3 rate.
                        joint2.JointVelocityList.Add(_th2Dot - _jvelocity);
                        link3.LinkAngVelocityList.Add(_th2Dot);
                        joint4.JointVelocityList.Add(_dispDot);
                        link4.LinkAngVelocityList.Add(0);
                        joint3.JointVelocityList.Add(-_th2Dot);
                        joint2.JointAccelerationList.Add(_th2DotDot - _jaccel);
                        link2.LinkAngAccelerationList.Add(_jaccel);
                        link3.LinkAngAccelerationList.Add(_th2DotDot);
                        link4.LinkAngAccelerationList.Add(0);
                        joint4.JointAccelerationList.Add(_dispDotDot);
                        joint3.JointAccelerationList.Add(-_th2DotDot);

                        // Positions are in the mechanism frame, with joint1 at the origin: the
                        // crank tip, and the slider pin at the crank tip plus link3. Link3's list
                        // receives the slider-pin point, the same point the slider gets.
                        MAVector _pos2 = new MAVector(length2 * Math.Cos(_jangle), length2 * Math.Sin(_jangle));
                        MAVector _pos3 = new MAVector(length3 * Math.Cos(_th2), length3 * Math.Sin(_th2));
                        MAVector _pos4 = new MAVector((length2 * Math.Cos(_jangle) + length3 * Math.Cos(_th2)), (length2 * Math.Sin(_jangle) + length3 * Math.Sin(_th2)));
                        link2.LinkLinearPosList.Add(_pos2);
                        link3.LinkLinearPosList.Add(_pos4);
                        link4.LinkLinearPosList.Add(_pos4);

                        // Velocities and accelerations differentiate those positions: the crank
                        // tip, the slider pin at link3's far end, and the slider moving along x
                        // only.
                        MAVector _vel2 = new MAVector(-length2 * _jvelocity * Math.Sin(_jangle), length2 * _jvelocity * Math.Cos(_jangle));
                        link2.LinkLinearVelocityList.Add(_vel2);
                        MAVector _vel3 = new MAVector(-length2 * _jvelocity * Math.Sin(_jangle) - length3 * _th2Dot * Math.Sin(_th2), length2 * _jvelocity * Math.Cos(_jangle) + length3 * _th2Dot * Math.Cos(_th2));
                        link3.LinkLinearVelocityList.Add(_vel3);
                        MAVector _vel4 = new MAVector(_dispDot, 0);
                        link4.LinkLinearVelocityList.Add(_vel4);

                        MAVector _accel2 = new MAVector(-length2 * _jaccel * Math.Sin(_jangle) - length2 * _jvelocity * _jvelocity * Math.Cos(_jangle), length2 * _jaccel * Math.Cos(_jangle) - length2 * _jvelocity * _jvelocity * Math.Sin(_jangle));
                        MAVector _accel3 = new MAVector(-length2 * _jaccel * Math.Sin(_jangle) - length2 * _jvelocity * _jvelocity * Math.Cos(_jangle) - length3 * _th2DotDot * Math.Sin(_th2) - length3 * _th2Dot * _th2Dot * Math.Cos(_th2), length2 * _jaccel * Math.Cos(_jangle) - length2 * _jvelocity * _jvelocity * Math.Sin(_jangle) + length3 * _th2DotDot * Math.Cos(_th2) - length3 * _th2Dot * _th2Dot * Math.Sin(_th2));
                        MAVector _accel4 = new MAVector(_dispDotDot, 0);
                        link2.LinkLinearAcclList.Add(_accel2);
                        link3.LinkLinearAcclList.Add(_accel3);
                        link4.LinkLinearAcclList.Add(_accel4);


                        // The ground stays put: a constant position (length1, 0) and zero rates.
                        // These are added each frame so every part's lists keep one entry per
                        // frame.
                        MAVector _pos1 = new MAVector(length1, 0);
                        link1.LinkLinearPosList.Add(_pos1);
                        MAVector _vel1 = new MAVector(0,0);
                        link1.LinkLinearVelocityList.Add(_vel1);
                        MAVector _accel1 = new MAVector(0, 0);
                        link1.LinkLinearAcclList.Add(_accel1);

                        link1.LinkAngAccelerationList.Add(0);
                        link1.LinkAngPositonList.Add(0);
                        link1.LinkAngVelocityList.Add(0);
                        
                        // The law of cosines in the coupler triangle, with sides length3, length5
                        // and length6, gives the fixed angle between the length3 and length5
                        // sides. Defaults: (-0.01 + 0.0196 + 0.01) / (2·0.1·0.14) = 0.7, about
                        // 45.6°. A triangle that cannot close gives NaN.
                        double _theta5 = Math.Acos((-length6 * length6 + length3 * length3 + length5 * length5) / (2 * length5 * length3));
                        // The plate turns with link3, so its angle is th2 plus that fixed angle
                        // and its rates equal link3's.
                        couplerlink.LinkAngPositonList.Add(_theta5 + _th2);
                        couplerlink.LinkAngVelocityList.Add(_th2Dot);
                        couplerlink.LinkAngAccelerationList.Add(_th2DotDot);
                       
                        // The coupler point is the crank tip plus length5 along the plate angle;
                        // its velocity and acceleration are the derivatives of that position.
                        MAVector _couplerlinkpos = new MAVector(length2 * Math.Cos(_jangle) + length5 * Math.Cos(_theta5 + _th2),length5 * Math.Sin(_theta5 + _th2) + length2 * Math.Sin(_jangle));
                        MAVector _couplerlinkvel = new MAVector(-length2 * _jvelocity * Math.Sin(_jangle) - length5 * _th2Dot * Math.Sin(_theta5 + _th2), length2 * _jvelocity * Math.Cos(_jangle) + length5 * _th2Dot * Math.Cos(_theta5 + _th2));
                        MAVector _couplerlinkaccel = new MAVector(-length2 * _jaccel * Math.Sin(_jangle) - length2 * _jvelocity * _jvelocity * Math.Cos(_jangle) - length5 * _th2DotDot * Math.Sin(_theta5 + _th2) - length5 * _th2Dot * _th2Dot * Math.Cos(_theta5 + _th2), length2 * _jaccel * Math.Cos(_jangle) - length2 * _jvelocity * _jvelocity * Math.Sin(_jangle) + length5 * _th2DotDot * Math.Cos(_theta5 + _th2) - length5 * _th2Dot * _th2Dot * Math.Sin(_theta5 + _th2));
                        couplerlink.LinkLinearPosList.Add(_couplerlinkpos);
                        couplerlink.LinkLinearVelocityList.Add(_couplerlinkvel);
                        couplerlink.LinkLinearAcclList.Add(_couplerlinkaccel);

                    }
                    // Crank limits for a linkage that cannot make a full turn. A ratio over 1
                    // gives NaN: where both are NaN, the full 0 to 360 range is kept.
                    // UpdateMechanism runs the computation again within these limits.
                    double _mintheta = Math.Round(180 / pi * Math.Asin((length3 - offset) / length2));
                    // Example: crank 0.2, link 0.14 and offset 0 give 0.7 for both ratios; asin
                    // gives 44.4°, which rounds to 44.
                    double _maxtheta = Math.Round(180 / pi * Math.Asin((length3 + offset) / length2));
                    System.Console.WriteLine(_mintheta +" " + _maxtheta);
                    // The defaults give 0.14/0.06 ≈ 2.3 for both ratios, so both limits are NaN
                    // and the full turn is kept.
                    if (Double.IsNaN(_mintheta) && Double.IsNaN(_maxtheta))
                    {
                        // Keeping the maximum at exactly 360 leaves inputRotations in effect for
                        // the cycloidal and linear profiles; a narrowed range is never scaled by
                        // it.
                        InputJoint.JointValueMin = 0;
                        InputJoint.JointValueMax = 360;
                    }
                    else if (Double.IsNaN(_mintheta))
                    {
                        // Only the upper limit exists, so the crank swings from its mirror about
                        // 90 degrees to the limit one turn on.
                        InputJoint.JointValueMin = 180 - _maxtheta + 1;
                        // Example: crank 0.2, link 0.14, offset -0.08. The ratio (0.14 + 0.08)/0.2
                        // = 1.1 gives NaN, while (0.14 - 0.08)/0.2 = 0.3 gives 17°, so the range
                        // becomes 164..376 degrees.
                        InputJoint.JointValueMax = 360 + _maxtheta - 1;
                    }
                    else
                    {
                        // Keeps the limits 1 degree inside the edge, where th2 would reach +/-90
                        // degrees and the cos(th2) divisors go to zero. Without an upper limit,
                        // the crank swings on to the lower limit's mirror about 90 degrees.
                        InputJoint.JointValueMin = -_mintheta+1;
                        // Examples with crank 0.2 and link 0.14: offset 0 gives -43..43. Offset
                        // 0.08 gives a lower limit of 17 and no upper limit, so the range becomes
                        // -16..196.
                        InputJoint.JointValueMax = (Double.IsNaN(_maxtheta) ? 180 + _mintheta : _maxtheta) - 1;
                    }
                    break;
                case Inversion.Second:
                    // The other inversions fill only joint2's values, so their other joint lists
                    // and all link motion lists stay empty and the crank range stays 0..360. Here
                    // th2 is the angle of the vector from the ground point (length1, 0) to the
                    // crank tip.
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        // The input values are in degrees, and each stored result is in radians.
                        double _jangle = inputJoint.JointValueList[i];
                        double _th2 = Math.Atan2(length2 * Math.Sin(_jangle * pi / 180), (length2 * Math.Cos(_jangle * pi / 180) - length1));
                        joint2.JointValueList.Add(_th2);
                    }
                    break;
                case Inversion.Third:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double _jangle = inputJoint.JointValueList[i];
                        // The same vector as the second inversion, with its x component negated.
                        double _th2 = Math.Atan2(length2 * Math.Sin(_jangle * pi / 180), (-length2 * Math.Cos(_jangle * pi / 180) + length1));
                        joint2.JointValueList.Add(_th2);
                    }
                    break;
                case Inversion.Fourth:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double _jangle = inputJoint.JointValueList[i];
                        // The asin of L2 sin θ / L3 is NaN wherever |L2 sin θ| > L3. With the
                        // defaults the ratio peaks at 0.06/0.14, so a value always exists.
                        double _th2 = Math.Asin(length2 * Math.Sin(_jangle * pi / 180) / length3);
                        joint2.JointValueList.Add(_th2);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Turns the joint values into one transform per part per frame, appended to each part's
        /// SimDataTransF. It records the coupler point in MAGlobalClass.TracePointList, which is
        /// replaced on each call. Drawing coordinates are the mechanism's coordinates × 1000,
        /// turned so the mechanism's x runs along drawing +y and its y along drawing -x. Only the
        /// first and third inversions add coupler transforms and trace points.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            MAGlobalClass.TracePointList = new List<MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAPoints>();
            Matrix4d _identity = Matrix4d.Identity;
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                // Will populate the functional data here
                double _theta1 = joint1.JointValueList[i] * pi / 180;
                // In the first inversion joint2 holds th2 - θ1, so this sum is link3's absolute
                // angle th2. The other cases subtract θ1 again because their joint2 values are
                // already absolute.
                double _theta2 = joint2.JointValueList[i] + _theta1;//this is actual theta2 where it is the angle b/w absolute x axis and link2's csys, so x2
                double _theta3; //theta3 IS NOT b/w link 2 and link 3, rather it is b/w link3 and the -ve x axis or in other words, abs frame x axis.
                
                Vector3d _joint2transl;
                Vector3d _joint3transl;
                Vector3d _joint4transl;

                double _xp;
                double _yp;
                double _zp;
                MAPoints _tracePoint;

                switch (inversion)
                {
                    case Inversion.First:
                        _theta3=Math.Acos((-length6 * length6 + length3 * length3 + length5 * length5) / (2 * length5 * length3));
                        _joint2transl = new Vector3d(0, 0, 10);//2 to 3 because 2 and 3 on either sides of revolute
                        _joint3transl = new Vector3d((-length2 * 1000 * Math.Sin(_theta1)), (length2 * 1000 * Math.Cos(_theta1)), 20);       
                        // The slider is only translated, to x = -offset × 1000 and y = slider
                        // position × 1000. For example, with the defaults at θ1 = 0 it sits at (0,
                        // 200).
                        _joint4transl = new Vector3d(-offset * 1000, (length2 * 1000 * Math.Cos(_theta1) + length3 * 1000 * Math.Cos(_theta2)), -25);//for translation, x map

                        // OpenTK multiplies row vectors, so rotation × translation first rotates
                        // about the origin and then shifts by the unrotated offset. The crank
                        // therefore pivots at joint1, and link3 pivots at the crank tip.
                        Matrix4d _translationL2 = Matrix4d.CreateRotationZ(_theta1) * Matrix4d.CreateTranslation(_joint2transl);
                        Matrix4d _translationL3 = Matrix4d.CreateRotationZ(_theta2) * Matrix4d.CreateTranslation(_joint3transl);//x2 & loc of link3's abs csys wrt. link2's rotated csys
                        Matrix4d _translationL4 = Matrix4d.CreateTranslation(_joint4transl);
                        // The coupler plate takes the same transform as link3, since it turns
                        // rigidly with it.
                        Matrix4d _translationCoupler = Matrix4d.CreateRotationZ(_theta2) * Matrix4d.CreateTranslation(_joint3transl);//coupler will have to hard code the loc. of cplr origin wrt. x2 & link3 origin abs loc.

                        link1.SimDataTransF.Add(_identity);
                        link2.SimDataTransF.Add(_translationL2);
                        link3.SimDataTransF.Add(_translationL3);
                        link4.SimDataTransF.Add(_translationL4);
                        couplerlink.SimDataTransF.Add(_translationCoupler);

                        // The trace point is the coupler point from PopulateOtherJointsTrajectory
                        // in drawing coordinates: x = -1000 × its y and y = 1000 × its x.
                        // PopulateGraphPlotCouplerCurve reverses this mapping.
                        _xp = -Length5 * 1000 * Math.Sin(_theta3+ _theta2) - length2 * 1000 * Math.Sin(_theta1);
                        _yp = Length5 * 1000 * Math.Cos(_theta3+ _theta2) + length2 * 1000 * Math.Cos(_theta1);
                        _zp = 25;
                        _tracePoint = new MAPoints(_xp, _yp, _zp);
                        MAGlobalClass.TracePointList.Add(_tracePoint);                       
                        break;
                    case Inversion.Second:

                        // Second inversion: subtracting θ1 restores joint2's own value. No coupler
                        // transform or trace point is added in this case.
                        _theta2-=_theta1;
                        _joint2transl = new Vector3d(0, 0, 10);
                        // Link3 pivots about the ground point, placed length1 × 1000 up drawing y.
                        // The slider is rotated by the same angle as link3 and then moved to the
                        // crank tip.
                        _joint3transl = new Vector3d(0, length1 * 1000, -10);                        
                        _joint4transl = new Vector3d((-length2 * 1000 * Math.Sin(_theta1)), (length2 * 1000 * Math.Cos(_theta1)), -35);

                        _translationL2 = Matrix4d.CreateRotationZ(_theta1) * Matrix4d.CreateTranslation(_joint2transl);
                        _translationL3 = Matrix4d.CreateRotationZ(_theta2) * Matrix4d.CreateTranslation(_joint3transl);//x2 & loc of link3's abs csys wrt. link2's rotated csys
                        _translationL4 = Matrix4d.CreateRotationZ(_theta2) * Matrix4d.CreateTranslation(_joint4transl);
                        link1.SimDataTransF.Add(_identity);
                        link2.SimDataTransF.Add(_translationL2);
                        link3.SimDataTransF.Add(_translationL3);
                        link4.SimDataTransF.Add(_translationL4);
                        break;
                    case Inversion.Third:
                        _theta3 = Math.Acos((-length6 * length6 + length3 * length3 + length5 * length5) / (2 * length5 * length3));
                        // Third inversion: link3, the slider and the coupler all turn by -θ2.
                        // Link3 and the coupler pivot at the crank tip, and the slider at the
                        // ground point length1 × 1000 up drawing y.
                        _theta2 -= _theta1;
                        _joint2transl = new Vector3d(0, 0, -10);//2 to 3 because 2 and 3 on either sides of revolute
                        _joint3transl = new Vector3d(-length2 * 1000 * Math.Sin(_theta1), length2 * 1000 * Math.Cos(_theta1), -20);
                        _joint4transl = new Vector3d(0, length1 * 1000, -45);//for translation, x map

                        _translationL2 = Matrix4d.CreateRotationZ(_theta1) * Matrix4d.CreateTranslation(_joint2transl);
                        _translationL3 = Matrix4d.CreateRotationZ(-_theta2) * Matrix4d.CreateTranslation(_joint3transl);//x2 & loc. of link3's abs csys wrt. link2's rotated csys
                        _translationL4 = Matrix4d.CreateRotationZ(-_theta2) * Matrix4d.CreateTranslation(_joint4transl);
                        _translationCoupler = Matrix4d.CreateRotationZ(-_theta2) * Matrix4d.CreateTranslation(_joint3transl);//coupler will have to hard code the loc. of cplr origin wrt. x2 & link3 origin abs loc.

                        link1.SimDataTransF.Add(_identity);
                        link2.SimDataTransF.Add(_translationL2);
                        link3.SimDataTransF.Add(_translationL3);
                        link4.SimDataTransF.Add(_translationL4);
                        couplerlink.SimDataTransF.Add(_translationCoupler);

                        // Uses θ3 - θ2 to match the coupler's -θ2 rotation.
                        _xp = -Length5 * 1000 * Math.Sin(_theta3 - _theta2) - length2 * 1000 * Math.Sin(_theta1);
                        _yp = Length5 * 1000 * Math.Cos(_theta3 - _theta2) + length2 * 1000 * Math.Cos(_theta1);
                        _zp = 25;
                        _tracePoint = new MAPoints(_xp, _yp, _zp);
                        MAGlobalClass.TracePointList.Add(_tracePoint);   
                        break;
                    case Inversion.Fourth:

                        // Fourth inversion: the slider stays at identity while the ground moves
                        // instead, translated along y by -1000 × (L2 cos θ1 + L3 cos θ2). The
                        // crank gets the same shift and also rotates by θ1, and link3 turns by π -
                        // θ2.
                        _theta2-=_theta1;
                        //only slider rotates, as the two r-joints of c rank each 270 and -90 respectively, to add this in about z, transl will be used
                        Vector3d _joint1transl = new Vector3d(0, -(length2 * 1000 * Math.Cos(_theta1) + length3 * 1000 * Math.Cos(_theta2)), 25);//2 to 3 because 2 and 3 on either sides of revolute
                        _joint2transl = new Vector3d(0, -(length2 * 1000 * Math.Cos(_theta1) + length3 * 1000 * Math.Cos(_theta2)), 35);
                        _joint3transl = new Vector3d(0, 0, 45);                       
                        _joint4transl = new Vector3d(0, 0, 0);

                        Matrix4d _translationL1 = Matrix4d.CreateTranslation(_joint1transl);
                        _translationL2 = Matrix4d.CreateRotationZ(_theta1) * Matrix4d.CreateTranslation(_joint2transl);
                        _translationL3 = Matrix4d.CreateRotationZ(Math.PI-_theta2) * Matrix4d.CreateTranslation(_joint3transl);//x2 & loc of link3's abs csys wrt. link2's rotated csys
                        _translationL4 = _identity;
                        link1.SimDataTransF.Add(_translationL1);
                        link2.SimDataTransF.Add(_translationL2);
                        link3.SimDataTransF.Add(_translationL3);
                        link4.SimDataTransF.Add(_translationL4);
                        break;
                    default:
                        break;
                }            

            }
        }
        #endregion
    }
}
