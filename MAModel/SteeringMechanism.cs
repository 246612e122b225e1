using System;
using System.Collections.Generic;
using System.Drawing;
using MAGeometry;
using OpenTK;

namespace MAModel
{
    /// <summary>
    /// Front-wheel steering: two arms of length1 turn about kingpins length2 apart; in the
    /// straight-ahead position each leans inward by angle (degrees) from the car's long axis, its
    /// tip length1·cos(angle) behind the axle. variantType 1 is Ackermann (tie rods length4 and
    /// length6 either side of a middle piece length5 that slides across the car in line with the
    /// tips; wheelbase length3), 2 is Davis (a cross link length3 slides across at the tips'
    /// height and each arm slides through a block pinned to one of its ends; wheelbase length5).
    /// joint1 turns the left arm. Lengths are in metres and drawn in millimetres.
    /// </summary>
    public class SteeringMechanism : MAAssembly
    {
        protected const double pi = Math.PI;
        protected double length1;
        protected double length2;
        protected double length3;
        protected double length4;
        protected double length5;
        protected double length6;
        /// <summary>
        /// Inward lean of each arm in the straight-ahead position, in degrees.
        /// </summary>
        protected double angle;

        /// <summary>
        /// Selects the variant: 1 Ackermann, 2 Davis.
        /// </summary>
        protected int variantType = 1;

        protected MAPart link1;
        protected MAPart link2;
        protected MAPart link3;
        protected MAPart link4;
        protected MAPart link5;
        protected MAPart link6;
        protected MAJoint joint1;
        protected MAJoint joint2;
        protected MAJoint joint3;
        protected MAJoint joint4;
        protected MAJoint joint5;
        protected MAJoint joint6;
        protected MAJoint joint7;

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

        public double Length4
        {
            get { return length4; }
            set { length4 = value; }
        }

        public double Length5
        {
            get { return length5; }
            set { length5 = value; }
        }

        public double Length6
        {
            get { return length6; }
            set { length6 = value; }
        }

        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public SteeringMechanism()
        {
            name = "Steering Mechanism";
            dof = 1;
            PopulateLinksAndJoints();
            inputJoint = joint1;
        }

        /// <summary>
        /// Ground, left arm, left piece (tie rod or block), middle piece (slider or cross link),
        /// right piece and right arm. Joints 2 and 6 join a piece to its arm: revolute for
        /// Ackermann, prismatic for Davis, where the arm slides through the block.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            link1 = new MAPart();
            link1.Name = "Ground";
            link2 = new MAPart();
            link2.Name = "Left Arm";
            link3 = new MAPart();
            link3.Name = "Left Piece";
            link4 = new MAPart();
            link4.Name = "Middle Piece";
            link5 = new MAPart();
            link5.Name = "Right Piece";
            link6 = new MAPart();
            link6.Name = "Right Arm";
            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            partsList.Add(link5);
            partsList.Add(link6);

            joint1 = new MARevoluteJoint();
            joint2 = variantType == 2 ? (MAJoint)new MAPrismaticJoint() : new MARevoluteJoint();
            joint3 = new MARevoluteJoint();
            joint4 = new MAPrismaticJoint();
            joint5 = new MARevoluteJoint();
            joint6 = variantType == 2 ? (MAJoint)new MAPrismaticJoint() : new MARevoluteJoint();
            joint7 = new MARevoluteJoint();
            MAJoint[] _joints = { joint1, joint2, joint3, joint4, joint5, joint6, joint7 };
            MAPart[] _componentsA = { link1, link2, link3, link4, link4, link5, link6 };
            MAPart[] _componentsB = { link2, link3, link4, link1, link5, link6, link1 };
            for (int i = 0; i < _joints.Length; i++)
            {
                _joints[i].ComponentA = _componentsA[i];
                _joints[i].ComponentB = _componentsB[i];
                _joints[i].Name = "Joint " + (i + 1);
                jointsList.Add(_joints[i]);
            }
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
            link3.Color = Color.Green;
            link4.Color = Color.Blue;
            link5.Color = Color.Green;
            link6.Color = Color.Red;
            double _track = length2 * 1000;
            double _height = length1 * 1000 * Math.Cos(angle * pi / 180);
            double _wheelbase = (variantType == 2 ? length5 : length3) * 1000;

            // Ground: the axle between the kingpins, the guide of the middle piece and the car's
            // centre line back to the rear axle.
            link1.ShapesList = new List<MAShape>();
            AddShape(link1, new MALinkShape(_track), Matrix4d.CreateRotationZ(-pi / 2) * Matrix4d.CreateTranslation(-_track / 2, 0, 0));
            AddShape(link1, new MAPinShape(10, 5), Matrix4d.CreateTranslation(-_track / 2, 0, 0));
            AddShape(link1, new MAPinShape(10, 5), Matrix4d.CreateTranslation(_track / 2, 0, 0));
            AddShape(link1, new MADottedLine(_track), Matrix4d.CreateRotationZ(-pi / 2) * Matrix4d.CreateTranslation(-_track / 2, -_height, 30));
            AddShape(link1, new MADottedLine(_wheelbase), Matrix4d.CreateRotationZ(pi));

            // Arms, each with its wheel along the car's axis when straight ahead. A Davis arm
            // reaches past its block, which slides along it.
            double _arm = length1 * 1000 * (variantType == 2 ? 1.5 : 1);
            PopulateArmShape(link2, _arm, -angle * pi / 180);
            PopulateArmShape(link6, _arm, angle * pi / 180);

            link4.ShapesList = new List<MAShape>();
            AddShape(link4, new MALinkShape((variantType == 2 ? length3 : length5) * 1000), Matrix4d.Identity);
            PopulatePieceShape(link3, length4 * 1000);
            PopulatePieceShape(link5, length6 * 1000);
            Populate3DModel();
        }

        private void AddShape(MAPart _link, MAShape _shape, Matrix4d _transf)
        {
            _shape.Transf = _transf;
            _link.ShapesList.Add(_shape);
        }

        private void PopulateArmShape(MAPart _link, double _length, double _wheelAngle)
        {
            _link.ShapesList = new List<MAShape>();
            AddShape(_link, new MALinkShape(_length), Matrix4d.Identity);
            AddShape(_link, new MAPinShape(10, 5), Matrix4d.Identity);
            AddShape(_link, new MACube(20, 80, 30), Matrix4d.CreateRotationZ(_wheelAngle) * Matrix4d.CreateTranslation(0, 0, -15));
            if (variantType == 1)
            {
                AddShape(_link, new MAPinShape(10, 5), Matrix4d.CreateTranslation(0, _length, 0));
            }
        }

        /// <summary>
        /// An Ackermann tie rod with a pin at each end, or a Davis block on its pin.
        /// </summary>
        private void PopulatePieceShape(MAPart _link, double _length)
        {
            _link.ShapesList = new List<MAShape>();
            if (variantType == 2)
            {
                AddShape(_link, new MACube(20, 30, 20), Matrix4d.CreateTranslation(0, 0, -10));
                AddShape(_link, new MAPinShape(5, 15), Matrix4d.Identity);
            }
            else
            {
                AddShape(_link, new MALinkShape(_length), Matrix4d.Identity);
                AddShape(_link, new MAPinShape(10, 5), Matrix4d.Identity);
                AddShape(_link, new MAPinShape(10, 5), Matrix4d.CreateTranslation(0, _length, 0));
            }
        }

        /// <summary>
        /// The left wheel sweeps from right lock to left lock, up to 40 degrees each way, as far as
        /// the linkage reaches on both sides.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
            double _limit = 0;
            while (_limit < 40 && !double.IsNaN(SolvePosition((_limit + 1) * pi / 180)[5])
                && !double.IsNaN(SolvePosition(-(_limit + 1) * pi / 180)[5]))
            {
                _limit++;
            }
            inputJoint.JointValueMin = -_limit;
            inputJoint.JointValueMax = _limit;
        }

        /// <summary>
        /// Solves the linkage for the left wheel turned by _theta (radians) from straight ahead.
        /// The kingpins are at (∓length2/2, 0) and the car's long axis is Y. Returns, in metres and
        /// radians: [0] left arm direction, [1] left piece direction, [2] middle piece travel, [3]
        /// right piece direction, [4] right arm direction, [5] right wheel angle, [6] joint 2, [7]
        /// joint 6, then the points (x, y) of [8] the left arm's pin, [10] the middle piece's left
        /// end, [12] its right end, [14] the right arm's pin and [16] the middle piece's centre.
        /// Where the linkage cannot reach, values are NaN.
        /// </summary>
        protected double[] SolvePosition(double _theta)
        {
            double _alpha = angle * pi / 180;
            double _height = length1 * Math.Cos(_alpha);
            Vector2d _kingpinL = new Vector2d(-length2 / 2, 0);
            Vector2d _kingpinR = new Vector2d(length2 / 2, 0);
            double _armL = _alpha + _theta - pi / 2;
            double _armR, _phi, _pieceL, _pieceR, _travel, _joint2, _joint6;
            Vector2d _pinL, _endL, _endR, _pinR;
            if (variantType == 2)
            {
                // Davis: tan(angle + θ) = tan(angle) + x/h and tan(angle − φ) = tan(angle) − x/h.
                double _tan = Math.Tan(_alpha);
                _travel = _height * (Math.Tan(_alpha + _theta) - _tan);
                _phi = _alpha - Math.Atan(_tan - _travel / _height);
                _armR = _phi - _alpha - pi / 2;
                _endL = new Vector2d(-length3 / 2 + _travel, -_height);
                _endR = new Vector2d(length3 / 2 + _travel, -_height);
                _pinL = _endL;
                _pinR = _endR;
                _pieceL = _armL;
                _pieceR = _armR;
                _joint2 = (_pinL - _kingpinL).Length;
                _joint6 = (_pinR - _kingpinR).Length;
            }
            else
            {
                // Ackermann: the left tie rod reaches the middle piece on the tips' line, and the
                // right arm's pin is where the arm's circle about its kingpin meets the right tie
                // rod's circle about the middle piece's right end.
                _pinL = _kingpinL + length1 * new Vector2d(Math.Cos(_armL), Math.Sin(_armL));
                _endL = new Vector2d(_pinL.X + Math.Sqrt(length4 * length4 - (_pinL.Y + _height) * (_pinL.Y + _height)), -_height);
                _endR = _endL + new Vector2d(length5, 0);
                _travel = _endL.X + length5 / 2;
                Vector2d _toEnd = _endR - _kingpinR;
                double _distance = _toEnd.Length;
                double _along = (length1 * length1 - length6 * length6 + _distance * _distance) / (2 * _distance);
                _pinR = _kingpinR + _toEnd * (_along / _distance)
                    + new Vector2d(-_toEnd.Y, _toEnd.X) * (Math.Sqrt(length1 * length1 - _along * _along) / _distance);
                _armR = Math.Atan2(_pinR.Y - _kingpinR.Y, _pinR.X - _kingpinR.X);
                _phi = _armR + _alpha + pi / 2;
                _pieceL = Math.Atan2(_endL.Y - _pinL.Y, _endL.X - _pinL.X);
                _pieceR = Math.Atan2(_pinR.Y - _endR.Y, _pinR.X - _endR.X);
                _joint2 = _pieceL - _armL;
                _joint6 = _armR - _pieceR;
            }
            return new double[] { _armL, _pieceL, _travel, _pieceR, _armR, _phi, _joint2, _joint6,
                _pinL.X, _pinL.Y, _endL.X, _endL.Y, _endR.X, _endR.Y, _pinR.X, _pinR.Y,
                (_endL.X + _endR.X) / 2, -_height };
        }

        /// <summary>
        /// Velocities and accelerations follow by the chain rule from the rates of the input,
        /// with the derivatives of each solved value by the input angle taken by central
        /// differences.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            const double _step = 1e-4;
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double _theta = joint1.JointValueList[i] * pi / 180;
                double _w = joint1.JointVelocityList[i] * pi / 180;
                double _accel = joint1.JointAccelerationList[i] * pi / 180;
                double[] _pos = SolvePosition(_theta);
                double[] _plus = SolvePosition(_theta + _step);
                double[] _minus = SolvePosition(_theta - _step);
                double[] _vel = new double[_pos.Length];
                double[] _acc = new double[_pos.Length];
                for (int k = 0; k < _pos.Length; k++)
                {
                    double _first = (_plus[k] - _minus[k]) / (2 * _step);
                    double _second = (_plus[k] - 2 * _pos[k] + _minus[k]) / (_step * _step);
                    _vel[k] = _first * _w;
                    _acc[k] = _second * _w * _w + _first * _accel;
                }
                double[][] _data = { _pos, _vel, _acc };

                AddJointData(joint2, _data, 6, 1);
                AddJointData(joint3, _data, 1, -1);
                AddJointData(joint4, _data, 2, 1);
                AddJointData(joint5, _data, 3, 1);
                AddJointData(joint6, _data, 7, 1);
                AddJointData(joint7, _data, 5, 1);

                AddPartData(link1, _data, -1, -1);
                AddPartData(link2, _data, 0, 8);
                AddPartData(link3, _data, 1, 10);
                AddPartData(link4, _data, -1, 16);
                AddPartData(link5, _data, 3, 12);
                AddPartData(link6, _data, 4, 14);
            }
        }

        private void AddJointData(MAJoint _joint, double[][] _data, int _index, double _sign)
        {
            _joint.JointValueList.Add(_sign * _data[0][_index]);
            _joint.JointVelocityList.Add(_sign * _data[1][_index]);
            _joint.JointAccelerationList.Add(_sign * _data[2][_index]);
        }

        /// <summary>
        /// Adds a part's direction at _angle and the point (x, y) at _point; an index of -1 adds
        /// zeros, for the ground and for the middle piece, which does not turn.
        /// </summary>
        private void AddPartData(MAPart _part, double[][] _data, int _angle, int _point)
        {
            _part.LinkAngPositonList.Add(_angle < 0 ? 0 : _data[0][_angle]);
            _part.LinkAngVelocityList.Add(_angle < 0 ? 0 : _data[1][_angle]);
            _part.LinkAngAccelerationList.Add(_angle < 0 ? 0 : _data[2][_angle]);
            _part.LinkLinearPosList.Add(_point < 0 ? new MAVector(0, 0) : new MAVector(_data[0][_point], _data[0][_point + 1]));
            _part.LinkLinearVelocityList.Add(_point < 0 ? new MAVector(0, 0) : new MAVector(_data[1][_point], _data[1][_point + 1]));
            _part.LinkLinearAcclList.Add(_point < 0 ? new MAVector(0, 0) : new MAVector(_data[2][_point], _data[2][_point + 1]));
        }

        /// <summary>
        /// Each part is placed at its pivot, in millimetres, turned so that its local +Y runs
        /// along its direction, from the angles and points PopulateOtherJointsTrajectory stored.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            MAGlobalClass.TracePointList = new List<MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAPoints>();
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                MAVector _pinL = link2.LinkLinearPosList[i];
                MAVector _endL = link3.LinkLinearPosList[i];
                MAVector _endR = link5.LinkLinearPosList[i];
                link1.SimDataTransF.Add(Matrix4d.Identity);
                link2.SimDataTransF.Add(Place(link2.LinkAngPositonList[i], -length2 / 2, 0, 10));
                link3.SimDataTransF.Add(Place(link3.LinkAngPositonList[i], _pinL.X, _pinL.Y, 20));
                link4.SimDataTransF.Add(Place(0, _endL.X, _endL.Y, 30));
                link5.SimDataTransF.Add(Place(link5.LinkAngPositonList[i], _endR.X, _endR.Y, 20));
                link6.SimDataTransF.Add(Place(link6.LinkAngPositonList[i], length2 / 2, 0, 10));
            }
        }

        private Matrix4d Place(double _direction, double _x, double _y, double _z)
        {
            return Matrix4d.CreateRotationZ(_direction - pi / 2) * Matrix4d.CreateTranslation(_x * 1000, _y * 1000, _z);
        }
    }
}
