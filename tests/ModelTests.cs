/*
 * Builds every mechanism family on the shared GL thread, simulates it, and checks the results
 * against closed-form geometry, loop closure and frame counts. Rates are checked against central
 * differences of their values over timeList. The input profile and the active mechanism are static
 * globals, so the constructor resets the profile for every test. All tests sit in one xUnit
 * collection, which keeps them from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MAModel;
using OpenTK;
using Xunit;

namespace MechanismKinematics.Tests
{
    /// <summary>
    /// The mechanisms of MAModel, built under the shared GL context and simulated as the main
    /// window does: made active, then updated.
    /// </summary>
    [Collection("GL")]
    public class ModelTests
    {
        private readonly GLContext gl;

        public ModelTests(GLContext _gl)
        {
            gl = _gl;
            // xUnit builds a new instance per test, so this undoes InputProfiles' changes to the
            // global profile.
            MAGlobalClass.InputJointTrajectory = JointTrajectory.Cycloidal;
        }

        /// <summary>
        /// Returns its argument so that calls can nest, as in Simulate(Simulate(x)). The default of
        /// 100 steps gives 101 frames.
        /// </summary>
        private static T Simulate<T>(T _mechanism, int _steps = 100) where T : MAAssembly
        {
            MAGlobalClass.ActiveMechanism = _mechanism;
            _mechanism.NoOfSteps = _steps;
            _mechanism.UpdateMechanism();
            return _mechanism;
        }

        /// <summary>
        /// Each rate matches the central difference of its quantity over the time list, within a
        /// share of the largest rate.
        /// </summary>
        private static void AssertRates(List<double> _values, List<double> _rates, List<double> _time)
        {
            // The tolerance is 1% of the largest absolute rate. For example, a largest rate of 50
            // allows 0.5 per step, and 1e-9 keeps it positive when every rate is zero.
            double _scale = _rates.Max(Math.Abs) + 1e-9;
            // The ends are skipped, since a central difference needs a neighbour on each side.
            for (int i = 1; i < _values.Count - 1; i++)
            {
                double _difference = (_values[i + 1] - _values[i - 1]) / (_time[i + 1] - _time[i - 1]);
                Assert.True(Math.Abs(_difference - _rates[i]) < 0.01 * _scale, "step " + i + ": " + _difference + " against " + _rates[i]);
            }
        }

        private static void AssertJointRates(MAAssembly _mechanism, MAJoint _joint)
        {
            AssertRates(_joint.JointValueList, _joint.JointVelocityList, _mechanism.timeList);
            AssertRates(_joint.JointVelocityList, _joint.JointAccelerationList, _mechanism.timeList);
        }

        private static MAPart Part(MAAssembly _mechanism, string _name)
        {
            // Single throws if the name is missing or appears twice, which fails the test.
            return _mechanism.PartsList.Single(_part => _part.Name == _name);
        }

        [Fact]
        public void FourBarFramesTraceAndPlotsInDegrees()
        {
            gl.Run(() =>
            {
                FourBarMechanism _fourBar = Simulate(new FourBarMechanism());
                // A frame for every step plus the starting one.
                int _frames = _fourBar.NoOfSteps + 1;
                Assert.All(_fourBar.PartsList, _part => Assert.Equal(_frames, _part.SimDataTransF.Count));
                Assert.Equal(_frames, MAGlobalClass.TracePointList.Count);
                _fourBar.PopulateGraphPlotCouplerCurve();
                Assert.Equal(_frames, _fourBar.GraphPlotCouplerCurve.PointPairList.Count);

                MAJoint _joint1 = _fourBar.JointsList[0], _joint2 = _fourBar.JointsList[1];
                _joint1.PopulateGraphPlotTheta();
                _joint2.PopulateGraphPlotTheta();
                // Joint 1's plot holds its values unchanged, while joint 2's plot is its value
                // times 180/π.
                Assert.Equal(_joint1.JointValueList[30], _joint1.GraphPlotTheta.PointPairList[30].Y);
                Assert.Equal(_joint2.JointValueList[30] * 180 / Math.PI, _joint2.GraphPlotTheta.PointPairList[30].Y, 9);
                // The plot's X values are the mechanism's times.
                Assert.Equal(_fourBar.timeList[30], _joint2.GraphPlotTheta.PointPairList[30].X);
                MAPart _crank = Part(_fourBar, "Link 2");
                _crank.PopulateGraphPlotThetaDot();
                Assert.Equal(_crank.LinkAngVelocityList[30] * 180 / Math.PI, _crank.GraphPlotThetaDot.PointPairList[30].Y, 9);
                MAPart _ground = Part(_fourBar, "Ground");
                _ground.PopulateGraphPlotTheta();
                Assert.Equal(_ground.LinkAngPositonList[30], _ground.GraphPlotTheta.PointPairList[30].Y);
                Assert.Equal("degree", _joint2.GetJVUnit());
                Assert.Equal("m/s", _crank.GetLVelocityUnit());
            });
        }

        /// <summary>
        /// Both assembly branches close the loop: the coupler's far end is the rocker's tip. The
        /// rocker's angle and its rates agree.
        /// </summary>
        [Fact]
        public void FourBarBranchesCloseTheLoop()
        {
            gl.Run(() =>
            {
                foreach (int _config in new[] { -1, 1 })
                {
                    FourBarMechanism _fourBar = new FourBarMechanism();
                    _fourBar.Config = _config;
                    // 2000 steps keep the central differences fine enough for the 1% tolerance.
                    Simulate(_fourBar, 2000);
                    List<MAVector> _coupler = Part(_fourBar, "Link 3").LinkLinearPosList;
                    List<MAVector> _rocker = Part(_fourBar, "Link 4").LinkLinearPosList;
                    // Loop closure is checked on every 50th frame, 41 frames in all.
                    for (int i = 0; i < _coupler.Count; i += 50)
                    {
                        Assert.Equal(_rocker[i].X, _coupler[i].X, 9);
                        Assert.Equal(_rocker[i].Y, _coupler[i].Y, 9);
                    }
                    AssertJointRates(_fourBar, _fourBar.JointsList[3]);
                }
            });
        }

        /// <summary>
        /// A crank that cannot turn fully swings between the limits the lengths allow, one degree
        /// inside them, from the run after the one that found them.
        /// </summary>
        [Fact]
        public void FourBarCrankRangeFollowsTheLinkLengths()
        {
            gl.Run(() =>
            {
                // This loop opens where the crank tip lies l3 + l4 = 0.25 from the far ground
                // pivot. There cos θ = (0.04 + 0.01 − 0.0625) / (2·0.2·0.1) = −0.3125, so θ ≈
                // 108.2°, and the test expects ±107.
                FourBarMechanism _fourBar = new FourBarMechanism { Length1 = 0.2, Length2 = 0.1, Length3 = 0.15, Length4 = 0.1 };
                Simulate(_fourBar);
                // The second run is the one that uses the range the first run stored.
                Simulate(_fourBar);
                Assert.Equal(-107, _fourBar.JointsList[0].JointValueMin);
                Assert.Equal(107, _fourBar.JointsList[0].JointValueMax);
                Assert.Equal(-107, _fourBar.JointsList[0].JointValueList.First(), 9);
                // The last joint's value stays defined over the whole swing.
                Assert.DoesNotContain(_fourBar.JointsList[3].JointValueList, double.IsNaN);
            });
        }

        [Fact]
        public void SpecialFourBarsCloseTheLoop()
        {
            gl.Run(() =>
            {
                foreach (FourBarVariants _variant in Enum.GetValues(typeof(FourBarVariants)))
                {
                    // Simulated twice for the same reason as the crank-range test.
                    FourBarSpecialMechnism _linkage = Simulate(Simulate(new FourBarSpecialMechnism(_variant)));
                    Assert.Equal(_linkage.NoOfSteps + 1, MAGlobalClass.TracePointList.Count);
                    MAVector _coupler = Part(_linkage, "Link 3").LinkLinearPosList[40];
                    MAVector _rocker = Part(_linkage, "Link 4").LinkLinearPosList[40];
                    Assert.Equal(_rocker.X, _coupler.X, 9);
                    Assert.Equal(_rocker.Y, _coupler.Y, 9);
                }
                FourBarSpecialMechnism _hoekens = new FourBarSpecialMechnism(FourBarVariants.HoekensLinkage);
                // The Hoekens linkage turns fully, 0 to 360, as soon as it is built, without being
                // simulated.
                Assert.Equal(0, _hoekens.InputJoint.JointValueMin);
                Assert.Equal(360, _hoekens.InputJoint.JointValueMax);
            });
        }

        /// <summary>
        /// With no offset the slider is l2 + l3 out at 0 degrees and l3 − l2 at 180; its rates
        /// agree with its travel, and the coupler point's with its motion. With an offset the slider
        /// stays on link 3's end, and a crank that cannot turn fully swings within its limits at
        /// once. Every inversion gives the crank and slider a frame per step.
        /// </summary>
        [Fact]
        public void SliderCrankTravelAndInversions()
        {
            gl.Run(() =>
            {
                SliderMechanism _slider = Simulate(new SliderMechanism(), 2000);
                MAJoint _travel = _slider.JointsList[3];
                // Frame 0 is 0° and gives l2 + l3 = 0.2. Frame 1000 of 2000 is 180° and gives l3 −
                // l2 = 0.08, so l2 = 0.06 and l3 = 0.14.
                Assert.Equal(0.2, _travel.JointValueList[0], 9);
                Assert.Equal(0.08, _travel.JointValueList[1000], 9);
                AssertJointRates(_slider, _travel);
                MAPart _coupler = Part(_slider, "Coupler");
                // Y velocity of the coupler point against its Y acceleration.
                AssertRates(_coupler.LinkLinearVelocityList.Select(_v => _v.Y).ToList(), _coupler.LinkLinearAcclList.Select(_a => _a.Y).ToList(), _slider.timeList);

                _slider.Offset = 0.02;
                Simulate(_slider);
                // The point 140 along link 3's local Y axis, carried through its frame-30
                // transform, gives the slider's X.
                Vector3d _end = Vector3d.TransformPosition(new Vector3d(0, 140, 0), Part(_slider, "Link 3").SimDataTransF[30]);
                Assert.Equal(_end.X, Part(_slider, "Slider").SimDataTransF[30].Row3.X, 9);
                _slider.Length3 = 0.03;
                _slider.Offset = 0.01;
                Simulate(_slider);
                // With a 0.03 link 3 and a 0.01 offset, the crank cannot turn fully, and it sweeps
                // from −18 to 41.
                Assert.Equal(-18, _slider.InputJoint.JointValueList.First(), 9);
                Assert.Equal(41, _slider.InputJoint.JointValueList.Last(), 9);
                Assert.DoesNotContain(_travel.JointValueList, double.IsNaN);
                // The default lengths are restored so that every inversion assembles.
                _slider.Length3 = 0.14;
                _slider.Offset = 0;
                foreach (Inversion _inversion in Enum.GetValues(typeof(Inversion)))
                {
                    _slider.Inversion = _inversion;
                    Simulate(_slider);
                    // 101 is the default 100 steps plus one.
                    Assert.Equal(101, Part(_slider, "Slider").SimDataTransF.Count);
                    Assert.Equal(101, _slider.JointsList[1].JointValueList.Count);
                }
            });
        }

        [Fact]
        public void DoubleSlidersFollowTheCrank()
        {
            gl.Run(() =>
            {
                DoubleSliderMechVariants _trammel = Simulate(new DoubleSliderMechVariants(DoubleSliderVariants.EllipticalTrammel), 2000);
                // Degrees to radians.
                double _theta = _trammel.JointsList[0].JointValueList[300] * Math.PI / 180;
                // The trammel sliders sit at −0.14·sin θ and 0.14·cos θ from the crank angle.
                Assert.Equal(-0.14 * Math.Sin(_theta), _trammel.JointsList[2].JointValueList[300], 9);
                Assert.Equal(0.14 * Math.Cos(_theta), _trammel.JointsList[3].JointValueList[300], 9);
                AssertJointRates(_trammel, _trammel.JointsList[2]);
                // One trace point per frame, 2001 for 2000 steps.
                Assert.Equal(2001, MAGlobalClass.TracePointList.Count);

                DoubleSliderMechVariants _yoke = Simulate(new DoubleSliderMechVariants(DoubleSliderVariants.ScotchYoke), 2000);
                Assert.Equal(4, _yoke.PartsList.Count);
                AssertJointRates(_yoke, _yoke.JointsList[3]);

                DoubleSliderMechVariants _oldham = Simulate(new DoubleSliderMechVariants(DoubleSliderVariants.OldhamsCoupling));
                // Only the first four parts are checked.
                Assert.All(_oldham.PartsList.Take(4), _part => Assert.Equal(101, _part.SimDataTransF.Count));
            });
        }

        [Fact]
        public void WhitworthQuickReturn()
        {
            gl.Run(() =>
            {
                // Simulating a four-bar first leaves points in the global trace list, which
                // Whitworth's run must then empty.
                Simulate(new FourBarMechanism());
                WhitworthMechanism _whitworth = Simulate(new WhitworthMechanism(), 2000);
                Assert.Empty(MAGlobalClass.TracePointList);
                // The return stroke spans 2·asin(0.4) ≈ 0.823 rad, so the ratio is (π + 0.823) /
                // (π − 0.823) ≈ 1.71.
                double _return = 2 * Math.Asin(0.04 / 0.1);
                Assert.Equal((Math.PI + _return) / (Math.PI - _return), _whitworth.TimeRatio, 9);
                AssertJointRates(_whitworth, _whitworth.JointsList[6]);
                AssertJointRates(_whitworth, _whitworth.JointsList[3]);
                AssertJointRates(_whitworth, _whitworth.JointsList[2]);
                Assert.All(_whitworth.PartsList, _part => Assert.Equal(2001, _part.SimDataTransF.Count));
            });
        }

        /// <summary>
        /// Davis: cot θ − cot φ = 2·tan(angle) over the sweep, with θ the left (input) wheel.
        /// Ackermann: the tie rods keep their lengths. Both sweep both ways and their rates agree.
        /// </summary>
        [Fact]
        public void SteeringGeometry()
        {
            gl.Run(() =>
            {
                SteeringMechVariants _davis = Simulate(new SteeringMechVariants(SteeringVariants.DavisSteering), 400);
                List<double> _left = _davis.JointsList[0].JointValueList, _right = _davis.JointsList[6].JointValueList;
                // The sweep passes beyond 30° both ways.
                Assert.True(_left.First() < -30 && _left.Last() > 30);
                for (int i = 0; i < _left.Count; i += 10)
                {
                    double _theta = _left[i] * Math.PI / 180;
                    // Straight ahead the cotangents grow without bound, so angles within 1e-3 rad
                    // are skipped.
                    if (Math.Abs(_theta) > 1e-3)
                    {
                        // The expected difference is 2·tan 20°, about 0.728.
                        Assert.Equal(2 * Math.Tan(20 * Math.PI / 180), 1 / Math.Tan(_theta) - 1 / Math.Tan(_right[i]), 6);
                    }
                }
                AssertJointRates(_davis, _davis.JointsList[6]);

                SteeringMechVariants _ackermann = Simulate(new SteeringMechVariants(SteeringVariants.AckermannSteering), 400);
                Assert.True(_ackermann.JointsList[0].JointValueList.First() < -10);
                // 401 frames for 400 steps, checked every tenth.
                for (int i = 0; i < 401; i += 10)
                {
                    // The tie rods keep Length4 and Length6 in every checked frame.
                    Assert.Equal(_ackermann.Length4, Distance(_ackermann, "Left Arm", "Left Piece", i), 9);
                    Assert.Equal(_ackermann.Length6, Distance(_ackermann, "Right Piece", "Right Arm", i), 9);
                }
                AssertJointRates(_ackermann, _ackermann.JointsList[3]);
                AssertJointRates(_ackermann, _ackermann.JointsList[6]);
            });
        }

        private static double Distance(MAAssembly _mechanism, string _partA, string _partB, int _frame)
        {
            MAVector _a = Part(_mechanism, _partA).LinkLinearPosList[_frame];
            MAVector _b = Part(_mechanism, _partB).LinkLinearPosList[_frame];
            // A planar distance; Z is ignored.
            return Math.Sqrt((_a.X - _b.X) * (_a.X - _b.X) + (_a.Y - _b.Y) * (_a.Y - _b.Y));
        }

        /// <summary>
        /// Both followers are lifted R + e at 0 degrees and R − e at 180, and fall while the cam
        /// turns from the one to the other.
        /// </summary>
        [Fact]
        public void CamFollowerLift()
        {
            gl.Run(() =>
            {
                foreach (CamMechanismVariant _variant in Enum.GetValues(typeof(CamMechanismVariant)))
                {
                    CamMechanismVariants _cam = Simulate(new CamMechanismVariants(_variant), 2000);
                    MAJoint _lift = _cam.JointsList[1];
                    // Frame 1000 of 2000 is the cam at 180°.
                    Assert.Equal(180, _cam.JointsList[0].JointValueList[1000], 9);
                    Assert.Equal(0.07, _lift.JointValueList[0], 9);
                    // Lifts of 0.07 and 0.03 mean R = 0.05 and e = 0.02.
                    Assert.Equal(0.03, _lift.JointValueList[1000], 9);
                    // Falling at 90° (frame 500) and rising again at 270° (frame 1500).
                    Assert.True(_lift.JointVelocityList[500] < 0);
                    Assert.True(_lift.JointVelocityList[1500] > 0);
                    AssertJointRates(_cam, _lift);
                }
            });
        }

        /// <summary>
        /// Every profile runs from the input's minimum to its maximum, with rates that agree with
        /// the values. Extra rotations scale the full-turn cycloidal range.
        /// </summary>
        [Fact]
        public void InputProfiles()
        {
            gl.Run(() =>
            {
                // One mechanism is reused and resimulated under each profile in turn.
                WhitworthMechanism _whitworth = new WhitworthMechanism();
                foreach (JointTrajectory _profile in Enum.GetValues(typeof(JointTrajectory)))
                {
                    MAGlobalClass.InputJointTrajectory = _profile;
                    Simulate(_whitworth, 1000);
                    MAJoint _input = _whitworth.InputJoint;
                    // Every profile starts at 0 and ends at 360.
                    Assert.Equal(0, _input.JointValueList.First(), 9);
                    Assert.Equal(360, _input.JointValueList.Last(), 9);
                    AssertJointRates(_whitworth, _input);
                }
                // Rotations is checked under the cycloidal profile only.
                MAGlobalClass.InputJointTrajectory = JointTrajectory.Cycloidal;
                _whitworth.Rotations = 2;
                Simulate(_whitworth);
                // Two rotations double the end of the range, from 360 to 720.
                Assert.Equal(720, _whitworth.InputJoint.JointValueList.Last(), 9);
            });
        }
    }
}
