/*
 * Checks the geometry library on small hand-computed cases: distance, closest point, centre of
 * gravity and bounding box, intersections, measurement along polylines, polygon area and
 * orientation, box operations and drawing onto a bitmap. Pts builds collections from flat
 * coordinate pairs, and Shape runs the four common checks on any IGeometricObject. Draw renders
 * through Renderer into a white bitmap, whose pixels Is inspects.
 */
using System;
using System.Drawing;
using BrideLor.Geometry;
using BrideLor.Geometry.Drawing;
using Xunit;
using Pt = BrideLor.Geometry.Point;

namespace RepriseDonneesQUAVOVIK.Tests
{
    public class GeometryTests
    {
        static Pt P(double x, double y) { return new Pt(x, y); }

        /// <summary>
        /// Reads xy as x0, y0, x1, y1, …, adds each point to c and returns the same instance typed
        /// as T, so a Polyline stays a Polyline. An odd count indexes past the end of the array.
        /// </summary>
        static T Pts<T>(T c, params double[] xy) where T : PointCollection
        {
            for (int i = 0; i < xy.Length; i += 2) c.Add(P(xy[i], xy[i + 1]));
            return c;
        }

        static void Near(double x, double y, Pt p)
        {
            Assert.Equal(x, p.X, 6);
            Assert.Equal(y, p.Y, 6);
        }

        static void Box(BoundingBox b, double x0, double x1, double y0, double y1)
        {
            Assert.False(b.IsEmpty);
            Near(x0, y0, P(b.XMin, b.YMin));
            Near(x1, y1, P(b.XMax, b.YMax));
        }

        // Distance and closest point for p, centre of gravity, box.
        static void Shape(IGeometricObject g, Pt p, double d, double cx, double cy, double gx, double gy, double x0, double x1, double y0, double y1)
        {
            Assert.Equal(d, g.Distance(p), 6);
            Near(cx, cy, g.ClosestPoint(p));
            Near(gx, gy, g.GravityCenter);
            Box(g.BoundingBox, x0, x1, y0, y1);
        }

        /// <summary>
        /// Five points close the ring, the last repeating the first, running counter-clockwise from
        /// (x, y).
        /// </summary>
        static Polygon Square(double x, double y, double s)
        {
            return new Polygon(Pts(new PointCollection(), x, y, x + s, y, x + s, y + s, x, y + s, x, y));
        }

        [Fact]
        public void EveryShapeGivesDistanceClosestPointCentreAndBox()
        {
            Shape(P(1, 2), P(4, 6), 5, 1, 2, 1, 2, 1, 1, 2, 2);
            Shape(new Segment(P(0, 0), P(10, 0)), P(13, 4), 5, 10, 0, 5, 0, 0, 10, 0, 0);
            Polyline pl = Pts(new Polyline(), 0, 0, 4, 0, 4, 2);
            // The centre is weighted by length: legs of length 4 (middle 2,0) and 2 (middle 4,1)
            // give (4·2 + 2·4)/6 = 16/6 and (4·0 + 2·1)/6 = 2/6.
            Shape(pl, P(5, 1), 1, 4, 1, 16 / 6.0, 2 / 6.0, 0, 4, 0, 2);
            Shape(Square(0, 0, 2), P(3, 1), 1, 2, 1, 1, 1, 0, 2, 0, 2);
            // A point inside the polygon is at distance 0, not at the distance to its edge.
            Assert.Equal(0, Square(0, 0, 2).Distance(P(1, 1)));
            PolylineCollection plc = new PolylineCollection { pl, Pts(new Polyline(), 10, 0, 10, 6) };
            // Adding a leg of length 6 with middle (10,3) gives x = (16 + 6·10)/12 = 76/12 and y =
            // (2 + 6·3)/12 = 20/12.
            Shape(plc, P(5, 1), 1, 4, 1, 76 / 12.0, 20 / 12.0, 0, 10, 0, 6);
            Shape(new PolygonCollection { Square(0, 0, 2), Square(4, 0, 2) }, P(3, 1), 1, 2, 1, 3, 1, 0, 6, 0, 2);
            Line line = new Line(P(0, 0), P(10, 0));
            Assert.Equal(3, line.Distance(P(5, 3)), 6);
            Near(5, 0, line.ClosestPoint(P(5, 3)));
            // An infinite line has no centre, and its box reaches double.MaxValue.
            Assert.Null(((IGeometricObject)line).GravityCenter);
            Assert.Equal(double.MaxValue, line.BoundingBox.XMax);
        }

        [Fact]
        public void SegmentsAndLinesIntersectAndProject()
        {
            // The results agree with Line(a, b) as y = a·x + b and Line(c) as the vertical x = c.
            // For example, (4,0)-(3,1) lies on y = 4 − x, which meets y = x at (2,2), outside that
            // segment, so the result is null.
            Segment s = new Segment(P(0, 0), P(4, 4));
            Near(2, 2, s.Intersection(new Segment(P(0, 4), P(4, 0))));
            Assert.Null(s.Intersection(new Segment(P(5, 0), P(6, 1))));
            Assert.Null(s.Intersection(new Segment(P(4, 0), P(3, 1))));
            Near(1, 1, s.Intersection(new Line(0, 1)));
            Assert.Null(s.Intersection(new Line(0, 5)));
            Near(2, 2, new Line(1, 0).Intersection(new Line(-1, 4)));
            Assert.Null(new Line(1, 0).Intersection(new Line(1, 3)));
            Near(1, 1, new Line(1, 0).OrthogonalProjection(P(0, 2)));
            Near(3, 2, new Line(3.0).OrthogonalProjection(P(0, 2)));
        }

        [Fact]
        public void PolylineIsMeasuredAlongItsLength()
        {
            // The total length is 20. Abscissa 13 runs 10 along the first leg and 3 up the second,
            // giving (10,3), and Split there keeps (0,0), (10,0), (10,3) in the first part. (13,4)
            // projects to (10,4), so its abscissa is 10 + 4 = 14.
            Polyline pl = Pts(new Polyline(), 0, 0, 10, 0, 10, 10);
            Near(10, 3, pl.GetPointOnLinear(13));
            Near(10, 0, pl.GetPointOnLinear(10));
            Polyline[] parts = pl.Split(13);
            Assert.Equal(3, parts[0].Count);
            Near(10, 3, parts[0].LastPoint);
            Near(10, 3, parts[1].FirstPoint);
            Near(10, 10, parts[1].LastPoint);
            Assert.Equal(14, pl.ClosestCurvilinearAbscissa(P(13, 4)), 6);
            Assert.Equal(5, pl.ClosestCurvilinearAbscissa(P(5, -2)), 6);
        }

        [Fact]
        public void PolygonGivesAreaContainmentAndOrientation()
        {
            // L shape, counter-clockwise, closed ring.
            Polygon ccw = new Polygon(Pts(new PointCollection(), 0, 0, 4, 0, 4, 1, 1, 1, 1, 4, 0, 4, 0, 0));
            Polygon cw = new Polygon(Pts(new PointCollection(), 0, 0, 0, 4, 1, 4, 1, 1, 4, 1, 4, 0, 0, 0));
            // The L has area 4·1 + 1·3 = 7, signed by ring direction. (0.5, 3) lies in the upright
            // arm and (3, 3) in the cut-out corner. The ring with positive area reports
            // IsOrientedPositive false.
            Assert.Equal(7, ccw.Area, 6);
            Assert.Equal(-7, cw.Area, 6);
            Assert.True(ccw.Contains(P(0.5, 3)));
            Assert.False(ccw.Contains(P(3, 3)));
            Assert.False(ccw.IsOrientedPositive());
            Assert.True(cw.IsOrientedPositive());
        }

        [Fact]
        public void BoundingBoxOperations()
        {
            // Boxes are given as xmin, xmax, ymin, ymax, the order Box reads them in. A union with
            // an empty box keeps the other box.
            Box(BoundingBox.Union(new BoundingBox(0, 1, 0, 1), new BoundingBox(2, 3, 2, 3)), 0, 3, 0, 3);
            Box(BoundingBox.Union(new BoundingBox(0, 1, 0, 1), new BoundingBox()), 0, 1, 0, 1);
            Box(BoundingBox.Intersect(new BoundingBox(0, 2, 0, 2), new BoundingBox(1, 3, 1, 3)), 1, 2, 1, 2);
            Assert.True(BoundingBox.Intersect(new BoundingBox(0, 1, 0, 1), new BoundingBox(2, 3, 2, 3)).IsEmpty);
            BoundingBox vide = new BoundingBox(0, 2, 0, 2);
            Assert.True(vide.Contains(P(1, 1)));
            // Instance Intersect changes the box in place. With a disjoint box it becomes empty
            // and contains nothing.
            vide.Intersect(new BoundingBox(5, 6, 5, 6));
            Assert.False(vide.Contains(P(1, 1)));
            BoundingBox b = new BoundingBox(0, 10, 0, 10);
            // GetZoomBox keeps the given point at the same relative place and divides the size by
            // the factor. At (9,5) the width 10 becomes 5, so xmin = 9 − 0.9·5 = 4.5 and xmax = 9
            // + 0.1·5 = 9.5.
            Box(b.GetZoomBox(P(5, 5), 2), 2.5, 7.5, 2.5, 7.5);
            Box(b.GetZoomBox(P(9, 5), 2), 4.5, 9.5, 2.5, 7.5);
            b = new BoundingBox(0, 10, 0, 2);
            // MakeIsotrope grows the short side around its centre to match the 4:4 ratio: height 2
            // becomes 10, so y runs from 1 − 5 to 1 + 5. Below, Inflate(3) multiplies width and
            // height by 3 around the centre, so 10 becomes 30 and 4 becomes 12.
            b.MakeIsotrope(4, 4);
            Box(b, 0, 10, -4, 6);
            b = new BoundingBox(0, 2, 0, 10);
            b.MakeIsotrope(4, 4);
            Box(b, -4, 6, 0, 10);
            b = new BoundingBox(0, 10, 0, 4);
            b.Inflate(3);
            Box(b, -10, 20, -4, 8);
        }

        static Style St(Color pen, Color brush, int w)
        {
            return new Style { Pen = new Pen(pen, w), Brush = new SolidBrush(brush), PointWidth = 6, Shape = Style.Shapes.Rectangle };
        }

        static Bitmap Draw(int w, int h, Style st, params IGeometricObject[] items)
        {
            Bitmap bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Each object is drawn with the world window 0..100 on both axes mapped onto the
                // whole w×h bitmap.
                foreach (IGeometricObject o in items) Renderer.Draw(g, o, st, 0, 0, 100, 100, 0, 0, w, h);
            }
            return bmp;
        }

        /// <summary>
        /// Compares ARGB values because Color equality also compares how the colour was named.
        /// </summary>
        static bool Is(Bitmap b, int x, int y, Color c) { return b.GetPixel(x, y).ToArgb() == c.ToArgb(); }

        [Fact]
        public void RendererDrawsShapesOnAGraphics()
        {
            Style st = St(Color.Blue, Color.Red, 1);
            // World y points up and pixel y points down. Point (70,70) lands at pixel (70,30), the
            // polyline at y 90 lands on row 10, and the square from 20 to 40 covers rows 60 to 80.
            Bitmap bmp = Draw(100, 100, st, Square(20, 20, 20), P(70, 70), Pts(new Polyline(), 0, 90, 100, 90));
            Assert.True(Is(bmp, 30, 70, Color.Red));   // polygon filled
            Assert.True(Is(bmp, 20, 70, Color.Blue));  // its outline
            Assert.True(Is(bmp, 70, 30, Color.Red));   // point marker
            Assert.True(Is(bmp, 50, 10, Color.Blue));  // polyline
            Assert.True(Is(bmp, 50, 50, Color.White));
            // The renderer has no drawing path for a Segment and throws.
            Assert.Throws<NotImplementedException>(() => Draw(10, 10, st, new Segment(P(0, 0), P(1, 1))));
        }

        [Fact]
        public void PointDistanceAngulaireIsTheGreatCircleAngle()
        {
            // Inputs and result are in degrees, and the same point twice gives 0.
            Assert.Equal(90, P(0, 0).DistanceAngulaire(P(90, 0)), 9);
            Assert.Equal(90, Pt.DistanceAngulaire(P(0, 0), P(0, 90)), 9);
            Assert.Equal(60, P(0, 0).DistanceAngulaire(P(60, 0)), 9);
            Assert.Equal(0, P(4.83, 45.74).DistanceAngulaire(P(4.83, 45.74)), 9);
        }

        // Fault 1: a crossing with a rounding residual in the distance test was rejected.
        [Fact]
        public void SegmentIntersectionFindsCrossingDespiteRounding()
        {
            // s lies on y = 7x/3 and the other segment on y = 5 − x. Solving 7x/3 = 5 − x gives x
            // = 1.5 and y = 3.5.
            Segment s = new Segment(P(0, 0), P(3, 7));
            Near(1.5, 3.5, s.Intersection(new Segment(P(0, 5), P(4, 1))));
            Near(1.5, 3.5, s.Intersection(new Line(-1, 5)));
        }

        // Fault 2: on a window that is not square, polylines must land where points do.
        [Fact]
        public void RendererPlacesPolylinesLikePointsOnANonSquareWindow()
        {
            // Vertically the scale is 2.5 pixels per unit, so y = 10 maps to row 250 − 10·2.5 =
            // 225 while row 200 stays white. The 3-pixel pen covers that centre row.
            Bitmap bmp = Draw(500, 250, St(Color.Blue, Color.Blue, 3), Pts(new Polyline(), 0, 10, 100, 10));
            Assert.True(Is(bmp, 250, 225, Color.Blue));
            Assert.True(Is(bmp, 250, 200, Color.White));
        }
    }
}
