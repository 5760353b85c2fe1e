/*
 * Draws an arc that runs from StartAngle to EndAngle degrees and animates it while the control is
 * visible. RenderArc recomputes the arc's start point, end point, radius and large-arc flag from
 * the current width. It runs at construction, after every layout pass and whenever one of the
 * three registered properties changes. Two storyboards from the control's resources are combined
 * into one. That storyboard begins when the control becomes visible and stops when it is hidden or
 * unloaded, and _storyboardRunning records which of these states applies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvsaLix.UI.Controls
{
    /// <summary>
    /// Progress wheel
    /// </summary>
    public partial class CircularProgress
    {
        private static readonly DependencyProperty EndAngleProperty =
            DependencyProperty.Register("EndAngle", typeof (double),
                typeof (CircularProgress), new PropertyMetadata(5.0,
                    OnPropertyChanged));

        private static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register("StartAngle", typeof (double),
                typeof (CircularProgress), new PropertyMetadata(0.0,
                    OnPropertyChanged));

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof (double),
                typeof (CircularProgress), new PropertyMetadata(4.0,
                    OnPropertyChanged));

        private readonly Storyboard _storyboard;

        private double _center;
        private bool _storyboardRunning;

        public CircularProgress()
        {
            InitializeComponent();
            RenderArc();

            // Re-rendering on LayoutUpdated keeps the arc in step with ActualWidth, which is 0
            // until the first layout pass.
            LayoutUpdated += (sender, args) => RenderArc();
            _storyboard = new Storyboard();
            _storyboard.Children.Add((Storyboard)Resources["RotateStoryboard"]);
            _storyboard.Children.Add((Storyboard)Resources["PulsingStoryboard"]);
            IsVisibleChanged += (sender, args) =>
            {
                if (IsVisible)
                {
                    if (!_storyboardRunning)
                    {
                        // Passing true makes the storyboard controllable, which Stop(this) needs
                        // in order to halt it.
                        _storyboard.Begin(this, true);
                        _storyboardRunning = true;
                    }
                }
                else
                {
                    _storyboard.Stop(this);
                    _storyboardRunning = false;
                }
            };
            Unloaded += (sender, args) =>
            {
                if (_storyboardRunning)
                {
                    _storyboard.Stop(this);
                    _storyboardRunning = false;
                }
            };
        }

        public double StrokeThickness
        {
            get { return (double) GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        protected internal double EndAngle
        {
            get { return (double) GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        protected internal double StartAngle
        {
            get { return (double) GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public void RenderArc()
        {
            var center = ActualWidth/2;
            _center = center;
            PathRotateTransform.CenterX = _center;
            PathRotateTransform.CenterY = _center;
            // Example: ActualWidth 40 and a path stroke of 4 give center 20 and radius 16, so
            // angle 0 maps to (36, 20).
            var radius = center - PathRoot.StrokeThickness;

            // A zero width before layout, or a stroke at least half the width, leaves nothing to
            // draw.
            if (Math.Abs(center) < double.Epsilon || radius <= 0)
            {
                return;
            }

            var startPoint = GetArcPoint(StartAngle, radius);
            Point endPoint = GetArcPoint(EndAngle, radius);

            // Spans past 180 degrees need the large-arc flag, or the segment takes the short way
            // between the same two points.
            var largeArc = Math.Abs(EndAngle - StartAngle) > 180.0;

            var size = new Size(radius, radius);

            ExpandingPathFigure.StartPoint = startPoint;

            // With StartAngle 0 and EndAngle 360 the end rounds to the start, (36, 20). An arc
            // between equal points draws nothing, so the end moves 0.01 left.
            if (startPoint.X == Math.Round(endPoint.X) && startPoint.Y == Math.Round(endPoint.Y))
            {
                endPoint.X -= .01;
            }

            ExpandingArcSegment.Point = endPoint;
            ExpandingArcSegment.Size = size;
            ExpandingArcSegment.IsLargeArc = largeArc;
        }

        private Point GetArcPoint(double angle, double radius)
        {
            var angleInRads = angle*(Math.PI/180.0);
            // Angles are degrees from the positive x axis, and because screen y grows downward,
            // larger angles turn clockwise.
            var x = _center + radius*Math.Cos(angleInRads);
            var y = _center + radius*Math.Sin(angleInRads);

            return new Point(x, y);
        }

        private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as CircularProgress;
            if (control == null)
            {
                return;
            }

            control.RenderArc();
        }
    }
}
