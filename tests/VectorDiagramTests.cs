using System;
using System.Collections.Generic;
using VectorDiagramsV2;
using Xunit;
using ZedGraph;
using Line = VectorDiagramsV2.Line;

namespace MechanismKinematics.Tests
{
    /// <summary>
    /// The classes of VectorDiagramsV2. Each diagram's velocities are checked against the rate
    /// at which its own position solution changes with the input angle.
    /// </summary>
    [Collection("GL")]
    public class VectorDiagramTests
    {
        private const double step = 1e-5;
        private readonly GLContext gl;
        private ZedGraphControl[] graphs;

        public VectorDiagramTests(GLContext _gl)
        {
            gl = _gl;
        }

        /// <summary>
        /// d(position)/d(input angle) times the input's angular velocity, from the diagram solved at
        /// the angle either side of _angle.
        /// </summary>
        private static double Rate<T>(Func<double, T> _solve, Func<T, double> _position, double _angle, double _omega)
        {
            return (_position(_solve(_angle + step)) - _position(_solve(_angle - step))) / (2 * step) * _omega;
        }

        private void Run(Action _test)
        {
            gl.Run(() =>
            {
                graphs = new[] { new ZedGraphControl(), new ZedGraphControl(), new ZedGraphControl() };
                _test();
            });
        }

        [Fact]
        public void LinesMeetWhereBothPass()
        {
            Vector _meet = Line.Intersection(new Line(new Vector(0, 0), new Vector(1, 1)), new Line(new Vector(2, 0), new Vector(0, 3)));
            Assert.Equal(2, _meet.X, 12);
            Assert.Equal(2, _meet.Y, 12);
            _meet = Line.Intersection(new Line(new Vector(1, 0), new Vector(-1, 2)), new Line(new Vector(0, 0), new Vector(5, 5)));
            Assert.Equal(2.0 / 3, _meet.X, 12);
            Assert.Equal(2.0 / 3, _meet.Y, 12);
        }

        /// <summary>
        /// The tip is the vector's end, the base lies back towards the start across the given
        /// angle, and a vector of no length gets a head of no size.
        /// </summary>
        [Fact]
        public void ArrowHeadSitsAtTheEndPointingAlong()
        {
            Arrow _arrow = new Arrow(new Vector(1, 1), new Vector(4, 5), 5, Math.Atan2(-3, 4));
            Assert.Equal(4, _arrow.Point1.X, 12);
            Assert.Equal(5, _arrow.Point1.Y, 12);
            Vector _base = (_arrow.point2 + _arrow.point3) / 2;
            Vector _back = _arrow.point1 - _base;
            Assert.Equal(0.6, _back.X / _back.magnitude(), 9);
            Assert.Equal(0.8, _back.Y / _back.magnitude(), 9);
            Vector _across = _arrow.point2 - _arrow.point3;
            Assert.Equal(0, _across.X * _back.X + _across.Y * _back.Y, 9);

            Arrow _placeholder = new Arrow(new Vector(2, 3), new Vector(0, 0), new Vector(2, 3), 7, 0.5);
            Assert.Equal(2, _placeholder.point2.X, 12);
            Assert.Equal(3, _placeholder.point3.Y, 12);
        }

        /// <summary>
        /// Both orientations close the loop and give the coupler's and rocker's angular velocity
        /// and the rocker's angular acceleration, with a short ground too; a Grashof linkage is
        /// recognised and a linkage that cannot close is reported.
        /// </summary>
        [Fact]
        public void FourBarDiagrams()
        {
            Run(() =>
            {
                foreach (int _orientation in new[] { 1, 2 })
                {
                    FourBar _short = new FourBar(graphs[0], graphs[1], graphs[2]) { Length4 = 20, Th2 = 2 };
                    _short.UpdateMechanism(_orientation);
                    Assert.Equal(50 * Math.Cos(2) + 66 * Math.Cos(_short.Th3), 20 + 56 * Math.Cos(_short.Th4), 9);
                    Assert.Equal(50 * Math.Sin(2) + 66 * Math.Sin(_short.Th3), 56 * Math.Sin(_short.Th4), 9);
                    Func<double, FourBar> _solve = _th2 =>
                    {
                        FourBar _diagram = new FourBar(graphs[0], graphs[1], graphs[2]) { Th2 = _th2 };
                        _diagram.UpdateMechanism(_orientation);
                        return _diagram;
                    };
                    FourBar _fourBar = _solve(1);
                    Assert.Equal(50 * Math.Cos(1) + 66 * Math.Cos(_fourBar.Th3), 100 + 56 * Math.Cos(_fourBar.Th4), 9);
                    Assert.Equal(50 * Math.Sin(1) + 66 * Math.Sin(_fourBar.Th3), 56 * Math.Sin(_fourBar.Th4), 9);
                    Assert.Equal(_fourBar.Omega3, Math.Abs(Rate(_solve, _diagram => _diagram.Th3, 1, -10.5)), 5);
                    Assert.Equal(_fourBar.Omega4, Math.Abs(Rate(_solve, _diagram => _diagram.Th4, 1, -10.5)), 5);
                    // The diagrams take ω and α as clockwise, so θ2 changes at 10.5 rad/s and 26 rad/s².
                    Assert.Equal(_fourBar.Alpha4, Math.Abs(Acceleration(_solve, _diagram => _diagram.Th4, 1, 10.5, 26)), 2);
                }
                FourBar _grashof = new FourBar(graphs[0], graphs[1], graphs[2]) { Length1 = 20 };
                _grashof.UpdateMechanism(1);
                Assert.True(_grashof.Grashof);
                Assert.False(new FourBar(graphs[0], graphs[1], graphs[2]).Grashof);
                FourBar _open = new FourBar(graphs[0], graphs[1], graphs[2]) { Length2 = 10, Length3 = 10 };
                _open.UpdateMechanism(1);
                Assert.False(_open.IsMechanism);
            });
        }

        [Fact]
        public void SliderCrankDiagrams()
        {
            Run(() =>
            {
                Func<double, SliderCrank> _solve = _th2 =>
                {
                    SliderCrank _diagram = new SliderCrank(graphs[0], graphs[1], graphs[2]) { Th2 = _th2 };
                    _diagram.UpdateMechanism();
                    return _diagram;
                };
                SliderCrank _sliderCrank = _solve(1);
                Assert.Equal(_sliderCrank.VSlider, Math.Abs(Rate(_solve, _diagram => _diagram.Length4, 1, -10.5)), 5);
                Assert.Equal(_sliderCrank.Omega3, Math.Abs(Rate(_solve, _diagram => _diagram.Th3, 1, -10.5)), 5);
            });
        }

        [Fact]
        public void QuickReturnDiagrams()
        {
            Run(() =>
            {
                Func<double, QuickReturn> _solve = _th2 =>
                {
                    QuickReturn _diagram = new QuickReturn(graphs[0], graphs[1], graphs[2]) { Th2 = _th2 };
                    _diagram.UpdateMechanism();
                    return _diagram;
                };
                QuickReturn _quickReturn = _solve(1);
                Assert.Equal(_quickReturn.Omega_3, Math.Abs(Rate(_solve, _diagram => _diagram.Th3, 1, -10.5)), 5);
                Assert.Equal(_quickReturn.Omega4, Math.Abs(Rate(_solve, _diagram => _diagram.Th4, 1, -10.5)), 5);
            });
        }

        /// <summary>
        /// The angular velocities and accelerations of the slotted link and of ED; links that
        /// cannot close are reported until valid lengths are given.
        /// </summary>
        [Fact]
        public void WhitworthDiagrams()
        {
            Run(() =>
            {
                Func<double, WhitWorth> _solve = _th2 =>
                {
                    WhitWorth _diagram = new WhitWorth(graphs[0], graphs[1], graphs[2]) { Th2 = _th2 };
                    _diagram.UpdateMechanism();
                    return _diagram;
                };
                WhitWorth _whitworth = _solve(1);
                Assert.Equal(_whitworth.Omega3, Math.Abs(Rate(_solve, _diagram => _diagram.Th3, 1, -10.5)), 5);
                Assert.Equal(_whitworth.Omega4, Math.Abs(Rate(_solve, _diagram => _diagram.Th4, 1, -10.5)), 5);
                // As for the four-bar, θ2 changes at 10.5 rad/s and 2 rad/s²; the Coriolis term
                // turns with the slotted link's swing.
                foreach (double _angle in new[] { 1.0, 2.0 })
                {
                    Assert.Equal(_solve(_angle).Alpha3, Math.Abs(Acceleration(_solve, _diagram => _diagram.Th3, _angle, 10.5, 2)), 2);
                    Assert.Equal(_solve(_angle).Alpha4, Math.Abs(Acceleration(_solve, _diagram => _diagram.Th4, _angle, 10.5, 2)), 2);
                }

                _whitworth.Length5 = 10;
                _whitworth.UpdateMechanism();
                Assert.False(_whitworth.IsMechanism);
                _whitworth.Length5 = 200;
                _whitworth.UpdateMechanism();
                Assert.True(_whitworth.IsMechanism);
            });
        }

        private static double Acceleration<T>(Func<double, T> _solve, Func<T, double> _position, double _angle, double _omega, double _alpha)
        {
            double _before = _position(_solve(_angle - 1e-3)), _at = _position(_solve(_angle)), _after = _position(_solve(_angle + 1e-3));
            return (_after - 2 * _at + _before) / 1e-6 * _omega * _omega + (_after - _before) / 2e-3 * _alpha;
        }

        /// <summary>
        /// The trammel's sliders move at L·ω·cos θ and L·ω·sin θ; the yoke's at L·ω·cos θ and
        /// L·ω·sin θ, the other way round.
        /// </summary>
        [Fact]
        public void SliderPairDiagrams()
        {
            Run(() =>
            {
                EllipticalTrammel _trammel = new EllipticalTrammel(graphs[0], graphs[1], graphs[2]) { Th1 = 1 };
                _trammel.UpdateMechanism();
                Assert.Equal(140 * 10.5 * Math.Cos(1), _trammel.VelSliderB, 9);
                Assert.Equal(140 * 10.5 * Math.Sin(1), _trammel.VelSliderC, 9);
                ScotchYoke _yoke = new ScotchYoke(graphs[0], graphs[1], graphs[2]) { Th1 = 1 };
                _yoke.UpdateMechanism();
                Assert.Equal(40 * 5.5 * Math.Cos(1), _yoke.VelSliderA, 9);
                Assert.Equal(40 * 5.5 * Math.Sin(1), _yoke.VelSliderB, 9);
            });
        }

        /// <summary>
        /// The axes hold every point, whichever side of the origin the points lie on, for one
        /// diagram and for two.
        /// </summary>
        [Fact]
        public void AxesHoldEveryPoint()
        {
            foreach (double _sign in new[] { 1.0, -1.0 })
            {
                List<LineSegment> _segments = new List<LineSegment> { new LineSegment(new Vector(5 * _sign, 10 * _sign), new Vector(40 * _sign, 20 * _sign)) };
                foreach (Sort _axes in new[] { new Sort(_segments), new Sort(_segments, _segments) })
                {
                    Assert.True(_axes.NumXmin <= Math.Min(5 * _sign, 40 * _sign), "lower bound " + _axes.NumXmin);
                    Assert.True(_axes.NumXmax >= Math.Max(5 * _sign, 40 * _sign), "upper bound " + _axes.NumXmax);
                }
            }
        }

        /// <summary>
        /// A solid acceleration line drawn straight down finishes within its fifty steps and hands
        /// on to the next one; a velocity arrowhead brings its own label and no acceleration one.
        /// </summary>
        [Fact]
        public void PlayFinishesLinesAndLabelsArrowheads()
        {
            Run(() =>
            {
                LineSegment _down = new LineSegment(new Vector(0, 0), new Vector(0, 10));
                List<LineSegment> _lines = new List<LineSegment> { _down };
                TextObj _velocityLabel = new TextObj("b", 0, 10), _accelerationLabel = new TextObj("b'", 0, 10);
                Play _play = new Play(_lines, _lines, new List<LineSegment> { _down, _down }, graphs[1], graphs[2], new[] { _velocityLabel }, new[] { _accelerationLabel });
                _play.DrawVelArrow(new Arrow(new Vector(0, 0), new Vector(0, 10), 10, 0));
                Assert.Contains(_velocityLabel, graphs[1].GraphPane.GraphObjList);
                Assert.DoesNotContain(_accelerationLabel, graphs[1].GraphPane.GraphObjList);
                _play.DrawAccelDash(_down);
                for (int i = 0; i < 100 && _play.flag2 == 0; i++)
                {
                    _play.DrawAccel(_down);
                }
                Assert.Equal(1, _play.flag2);
                Assert.Equal(1, _play.q);
                Assert.Equal(0, _play.flag5);
            });
        }
    }
}
