using System;
using System.Collections.Generic;
using System.Drawing;
using MAGeometry;
using OpenTK;

namespace MAModel
{
    /// <summary>
    /// Circular disc cam of radius length1 whose pivot is length2 (the eccentricity) off its
    /// centre, turned by joint1, lifting a follower that slides along a line through the pivot.
    /// variantType 1 is a flat-faced follower, 2 a knife-edge follower. Lengths are in metres and
    /// are multiplied by 1000 wherever shapes or transforms are built.
    /// </summary>
    public class CamMechanism : MAAssembly
    {
        protected const double pi = Math.PI;
        /// <summary>
        /// Radius of the cam disc.
        /// </summary>
        protected double length1;
        /// <summary>
        /// Eccentricity: distance from the cam pivot to the disc centre.
        /// </summary>
        protected double length2;

        protected MAPart link1;
        protected MAPart link2;
        protected MAPart link3;
        protected MAJoint joint1;
        protected MAJoint joint2;

        /// <summary>
        /// Selects the follower: 1 flat-faced, 2 knife-edge.
        /// </summary>
        protected int variantType = 1;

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

        public int Rotations
        {
            get { return inputRotations; }
            set { inputRotations = value; }
        }

        public CamMechanism()
        {
            name = "Cam Mechanism";
            dof = 1;
            length1 = 0.05;
            length2 = 0.02;
            PopulateLinksAndJoints();
            inputJoint = joint1;
        }

        /// <summary>
        /// Ground, cam and follower; joint1 turns the cam on the ground, joint2 slides the
        /// follower along its guide.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            link1 = new MAPart();
            link1.Name = "Ground";
            link2 = new MAPart();
            link2.Name = "Cam";
            link3 = new MAPart();
            link3.Name = "Follower";
            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);

            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1;
            joint1.ComponentB = link2;
            joint1.Name = "Joint 1";
            joint2 = new MAPrismaticJoint();
            joint2.ComponentA = link3;
            joint2.ComponentB = link1;
            joint2.Name = "Joint 2";
            jointsList.Add(joint1);
            jointsList.Add(joint2);
        }

        public override void UpdateMechanism()
        {
            PopulateLinksShape();
            DetermineInputJointRange();
            ComputeSimData();
        }

        public override void PopulateLinksShape()
        {
            link1.Color = Color.DarkOrange;
            link2.Color = Color.Red;
            link3.Color = Color.Blue;
            double _radius = length1 * 1000;
            double _eccentricity = length2 * 1000;

            // The disc sits off the pivot by the eccentricity along the follower line.
            link2.ShapesList = new List<MAShape>();
            MAShape _disc = new MACylinder(_radius, 20);
            _disc.Transf = Matrix4d.CreateTranslation(0, _eccentricity, -10);
            link2.ShapesList.Add(_disc);
            link2.ShapesList.Add(new MAPinShape(10, 15));

            // The follower's frame is its contact point; its stem runs up the follower line.
            link3.ShapesList = new List<MAShape>();
            MAShape _stem = new MALinkShape(2 * _radius);
            _stem.Transf = Matrix4d.Identity;
            link3.ShapesList.Add(_stem);
            switch (variantType)
            {
                case 1:
                    MAShape _face = new MACube(2.5 * _radius, 6, 20);
                    _face.Transf = Matrix4d.CreateTranslation(0, 3, -10);
                    link3.ShapesList.Add(_face);
                    break;
                case 2:
                    // A narrow triangle with its corner at the contact point, turned by half its
                    // corner angle so that it points straight down.
                    MAShape _edge = new MACouplerShape(30, 30, 15, 20);
                    _edge.Transf = Matrix4d.CreateRotationZ(-Math.Acos(1575.0 / 1800) / 2);
                    link3.ShapesList.Add(_edge);
                    break;
            }

            // The guide of the follower above the cam.
            link1.ShapesList = new List<MAShape>();
            MAShape _guide = new MACube(30, 30, 20);
            _guide.Transf = Matrix4d.CreateTranslation(0, 2 * (_radius + _eccentricity), -10);
            link1.ShapesList.Add(_guide);
            Populate3DModel();
        }

        /// <summary>
        /// The cam turns a full turn in degrees, 0 to 360.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }

        /// <summary>
        /// Lift s from the cam angle θ measured from the follower line: flat face s = R + e·cos θ,
        /// knife edge s = e·cos θ + √(R² − e²·sin² θ). Rates follow by the chain rule from s′(θ)
        /// and s″(θ).
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            double _r = length1;
            double _e = length2;
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double _theta = joint1.JointValueList[i] * pi / 180;
                double _w = joint1.JointVelocityList[i] * pi / 180;
                double _alpha = joint1.JointAccelerationList[i] * pi / 180;

                double _s = _r + _e * Math.Cos(_theta);
                double _ds = -_e * Math.Sin(_theta);
                double _dds = -_e * Math.Cos(_theta);
                if (variantType == 2)
                {
                    double _root = Math.Sqrt(_r * _r - _e * _e * Math.Sin(_theta) * Math.Sin(_theta));
                    double _dRoot = -_e * _e * Math.Sin(2 * _theta) / (2 * _root);
                    _s = _e * Math.Cos(_theta) + _root;
                    _ds = -_e * Math.Sin(_theta) + _dRoot;
                    _dds = -_e * Math.Cos(_theta) + (-_e * _e * Math.Cos(2 * _theta) - _dRoot * _dRoot) / _root;
                }
                double _v = _ds * _w;
                double _a = _dds * _w * _w + _ds * _alpha;
                joint2.JointValueList.Add(_s);
                joint2.JointVelocityList.Add(_v);
                joint2.JointAccelerationList.Add(_a);

                link1.LinkAngPositonList.Add(0);
                link1.LinkAngVelocityList.Add(0);
                link1.LinkAngAccelerationList.Add(0);
                link2.LinkAngPositonList.Add(_theta);
                link2.LinkAngVelocityList.Add(_w);
                link2.LinkAngAccelerationList.Add(_alpha);
                link3.LinkAngPositonList.Add(0);
                link3.LinkAngVelocityList.Add(0);
                link3.LinkAngAccelerationList.Add(0);

                // The cam's point is its disc centre, e·(−sin θ, cos θ) from the pivot.
                link1.LinkLinearPosList.Add(new MAVector(0, 0));
                link1.LinkLinearVelocityList.Add(new MAVector(0, 0));
                link1.LinkLinearAcclList.Add(new MAVector(0, 0));
                link2.LinkLinearPosList.Add(new MAVector(-_e * Math.Sin(_theta), _e * Math.Cos(_theta)));
                link2.LinkLinearVelocityList.Add(new MAVector(-_e * _w * Math.Cos(_theta), -_e * _w * Math.Sin(_theta)));
                link2.LinkLinearAcclList.Add(new MAVector(-_e * _alpha * Math.Cos(_theta) + _e * _w * _w * Math.Sin(_theta),
                                                          -_e * _alpha * Math.Sin(_theta) - _e * _w * _w * Math.Cos(_theta)));
                link3.LinkLinearPosList.Add(new MAVector(0, _s));
                link3.LinkLinearVelocityList.Add(new MAVector(0, _v));
                link3.LinkLinearAcclList.Add(new MAVector(0, _a));
            }
        }

        /// <summary>
        /// The follower line is +Y through the pivot, so the cam turns about Z and the follower
        /// moves up by its lift, in millimetres.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            MAGlobalClass.TracePointList = new List<MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAPoints>();
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double _theta = joint1.JointValueList[i] * pi / 180;
                link1.SimDataTransF.Add(Matrix4d.Identity);
                link2.SimDataTransF.Add(Matrix4d.CreateRotationZ(_theta));
                link3.SimDataTransF.Add(Matrix4d.CreateTranslation(0, joint2.JointValueList[i] * 1000, 0));
            }
        }
    }
}
