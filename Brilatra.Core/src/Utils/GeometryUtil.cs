/*
 * Plane geometry for WPF drawing: point distance, midpoint, and turning a list of points into a
 * smooth Path built from cubic Bézier spans. Two builders produce control-point lists with the
 * same layout: a start point followed, for each span, by two control points and an end point. One
 * builder passes through every input point, with a tension that sets how far the control points
 * reach. The other follows a B-spline style and only approaches the inner points. MakeBezierPath
 * feeds either list to a single PolyBezierSegment, and CubicPointAt evaluates one cubic span at a
 * parameter t.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Media.Animation;

namespace Brilatra.Core.Utils
{
    public class GeometryUtil
    {
        /// <summary>
        /// Euclidean distance. For example, (0,0) to (3,4) gives 5.
        /// </summary>
        public static double Distance(double startX, double startY, double endX, double endY)
        {
            var px = startX - endX;
            var py = startY - endY;
            return Math.Sqrt(px * px + py * py);
        }

        /// <summary>
        /// 获取两点的中点
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public Point GetMidPoint(Point startPoint, Point endPoint)
        {
            var midX = (startPoint.X + endPoint.X) / 2;
            var midY = (startPoint.Y + endPoint.Y) / 2;

            return new Point(midX, midY);
        }

        public static List<Point> MakeCurvePoints(List<Point> points, double tension)
        {
            if (points.Count < 2)
                return null;
            // A tension of 0.5 gives d = 0.175. A tension of 0 puts each control point on its
            // span's end point, which gives straight segments.
            var d = tension / 0.5 * 0.175;
            var newPoints = new List<Point>() { points[0] };
            for (var i = 0; i < points.Count - 1; i++)
            {
                // Neighbour indices are clamped at both ends, so the first span uses p0 = p1 and
                // the last uses p3 = p2.
                var p0 = points[Math.Max(i - 1, 0)];
                var p1 = points[i];
                var p2 = points[Math.Min(i + 1, points.Count - 1)];
                var p3 = points[Math.Min(i + 2, points.Count - 1)];
                var dx = p2.X - p0.X;
                var dy = p2.Y - p0.Y;
                // bp1 leaves p1 along p2 - p0, and bp2 enters p2 along p3 - p1, so adjacent spans
                // share a tangent line at each input point. For example, with points (0,0),
                // (10,0), (20,0) and d = 0.175, the first span gives bp1 = (1.75,0) and bp2 =
                // (6.5,0).
                var bp1 = new Point(p1.X + d * dx, p1.Y + d * dy);
                dx = p3.X - p1.X;
                dy = p3.Y - p1.Y;
                var bp2 = new Point(p2.X - d * dx, p2.Y - d * dy);
                newPoints.Add(bp1);
                newPoints.Add(bp2);
                // Each span appends three points, so n inputs give 1 + 3(n - 1) outputs.
                newPoints.Add(p2);
            }

            return newPoints;
        }

        /// <summary>
        /// points[0] becomes the figure's start point, and the remaining points go in order to one
        /// PolyBezierSegment, which reads them in groups of three. Both builders supply 1 + 3k
        /// points for this.
        /// </summary>
        private static Path MakeBezierPath(List<Point> points)
        {
            var path = new Path();
            var pathGeometry = new PathGeometry();
            path.Data = pathGeometry;
            var figure = new PathFigure();
            pathGeometry.Figures.Add(figure);
            figure.StartPoint = points[0];
            var segments = new PathSegmentCollection();
            figure.Segments = segments;
            var pc = new PointCollection(points.Count - 1);
            for (var i = 1; i < points.Count; i++)
                pc.Add(points[i]);
            var bezierSeg = new PolyBezierSegment();
            bezierSeg.Points = pc;
            segments.Add(bezierSeg);
            return path;
        }

        /// <summary>
        ///  线性差值
        /// </summary>
        /// <param name="points"></param>
        /// <param name="tension">张量坡度值 单位度</param>
        /// <returns></returns>
        public static Path MakeCurve(List<Point> points, double tension)
        {
            if (points.Count < 2)
            {
                return null;
            }
            return MakeBezierPath(MakeCurvePoints(points, tension));
        }


        /// <summary>
        /// 基线差值
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static Path MakeCurveBasis(List<Point> points)
        {
            // Two points give a straight line; fewer give null.
            if (points.Count < 2) return null;
            return MakeBezierPath(MakeCurveBasisPoints(points));
        }
        /// <summary>
        /// 基线差值
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static List<Point> MakeCurveBasisPoints(List<Point> points)
        {
            // Produces a B-spline-style curve. The curve starts and ends on the first and last
            // input points, and the inner input points are only approached, not passed through.
            // Two points give only the last span, a straight line.
            if (points.Count < 2) return null;
            var _out = new List<Point>() { points[0] };
            Point p5;
            // The loop adds one span per interior point, n - 2 in all. The closing span below adds
            // one more, for 1 + 3(n - 1) points in total.
            for (int i = 0; i < points.Count - 2; i++)
            {
                var p0 = points[i];
                var p1 = points[i + 1];
                var p2 = points[i + 2];

                // p5 is the span's end point, the weighted blend (p0 + 4·p1 + p2) / 6. For
                // example, (0,0), (6,6), (12,0) give p5 = (6,4), pulled toward the middle point
                // but not onto it.
                p5 = new(
                    (p0.X + 4 * p1.X + p2.X) / 6,
                    (p0.Y + 4 * p1.Y + p2.Y) / 6
                );

                // p3 and p4 sit at one third and two thirds of the way from p0 to p1 and serve as
                // this span's Bézier control points.
                var p3 = new Point(
                    (2 * p0.X + p1.X) / 3,
                    (2 * p0.Y + p1.Y) / 3
                );

                var p4 = new Point(
                    (p0.X + 2 * p1.X) / 3,
                    (p0.Y + 2 * p1.Y) / 3
                );
                _out.Add(p3);
                _out.Add(p4);
                _out.Add(p5);
            }
            // The closing span takes its controls at the thirds of the last input segment and ends
            // exactly on the last input point. With two inputs it is the only span, a straight
            // line.
            var p11 = points[points.Count - 2];
            var p21 = points[points.Count - 1];

            var q3 = new Point(
                (2 * p11.X + p21.X) / 3,
                (2 * p11.Y + p21.Y) / 3
            );

            var q4 = new Point(
                (p11.X + 2 * p21.X) / 3,
                (p11.Y + 2 * p21.Y) / 3
            );

            _out.Add(q3);
            _out.Add(q4);
            _out.Add(p21);
            return _out;
        }

        /// <summary>
        /// Evaluates the cubic Bézier one coordinate at a time. t = 0 gives p0 and t = 1 gives p3.
        /// </summary>
        public static Point CubicPointAt(Point p0, Point p1, Point p2, Point p3, double t)
        {
            var x = CubicCalc(p0.X, p1.X, p2.X, p3.X, t);
            var y = CubicCalc(p0.Y, p1.Y, p2.Y, p3.Y, t);

            return new Point(x, y);
        }

        private static double CubicCalc(double p0, double p1, double p2, double p3,
            double t)
        {
            // Uses the Bernstein form (1-t)³·p0 + 3t(1-t)²·p1 + 3t²(1-t)·p2 + t³·p3. For example,
            // t = 0.5 weights the four points 1/8, 3/8, 3/8, 1/8.
            var t2 = 1 - t;
            return t2 * t2 * t2 * p0 + 3 * p1 * t * t2 * t2 + 3 * p2 * t * t * t2 +
                   p3 * t * t * t;
        }
    }
}
