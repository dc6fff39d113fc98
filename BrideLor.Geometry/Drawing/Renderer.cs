/*
 * Draws geometry objects onto a GDI+ Graphics surface, mapping each coordinate from a real-world
 * rectangle to a logical drawing rectangle. Draw picks a helper by the object's runtime type. The
 * polygon and polyline helpers convert every vertex, truncate it to integer pixels and stroke a
 * GraphicsPath. drawPoint draws a marker of the style's width centred on the converted point.
 * Every helper takes the same eight bounds, real minimum and maximum followed by logical minimum
 * and maximum, and the y axis is flipped so that real y grows upward while logical y grows
 * downward.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BrideLor.Geometry.Drawing
{
    public static class Renderer
    {
        /// <summary>
        /// Does nothing for null and throws NotImplementedException for any type not tested below.
        /// Collections are drawn one member at a time with the same style and bounds.
        /// </summary>
        public static void Draw(Graphics g ,IGeometricObject item, Style style
            , double xRealMin, double yRealMin, double xRealMax, double yRealMax
            , double xLogicMin, double yLogicMin, double xLogicMax, double yLogicMax)
        {
            if (item == null)
            {
                return;
            }
            if (item is Point)
            {
                drawPoint(g, (Point)item, style, xRealMin, yRealMin, xRealMax, yRealMax
                    , xLogicMin, yLogicMin, xLogicMax, yLogicMax);
            }
            else if (item is Polygon)
            {
                drawPolygon(g,(Polygon)item, style, xRealMin, yRealMin, xRealMax, yRealMax
                    , xLogicMin, yLogicMin, xLogicMax, yLogicMax);
            }
            else if (item is PolygonCollection)
            {
                foreach (Polygon p in (PolygonCollection)item)
                {
                    drawPolygon(g,p, style, xRealMin, yRealMin, xRealMax, yRealMax
                    , xLogicMin, yLogicMin, xLogicMax, yLogicMax);
                }
            }
            else if (item is Polyline)
            {
                drawPolyline(g, (Polyline)item, style, xRealMin, yRealMin, xRealMax, yRealMax
                    , xLogicMin, yLogicMin, xLogicMax, yLogicMax);
            }
            else if (item is PolylineCollection)
            {
                foreach (Polyline p in (PolylineCollection)item)
                {
                    drawPolyline(g, p, style, xRealMin, yRealMin, xRealMax, yRealMax
                        , xLogicMin, yLogicMin, xLogicMax, yLogicMax);
                }
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        private static void drawPolyline(Graphics g, Polyline polyline, Style style
            , double xRealMin, double yRealMin, double xRealMax, double yRealMax
            , double xLogicMin, double yLogicMin, double xLogicMax, double yLogicMax)
        {
            
            // Each converted vertex is truncated toward zero by the int cast, so a logical 12.7
            // lands on pixel 12 and -0.5 lands on pixel 0.
            System.Collections.Generic.List<System.Drawing.Point> listPoint = new System.Collections.Generic.List<System.Drawing.Point>();
            foreach (Point p in polyline)
            {
                Point pt = Utils.RealToLogic(p, xRealMin, yRealMin, xRealMax, yRealMax, xLogicMin, yLogicMin, xLogicMax, yLogicMax);
                System.Drawing.Point pp = new System.Drawing.Point((int)pt.X, (int)pt.Y);
                listPoint.Add(pp);
            }
            // AddLines joins the vertices in list order, so the stroke follows the polyline's own
            // point order.
            System.Drawing.Drawing2D.GraphicsPath shapePath = new System.Drawing.Drawing2D.GraphicsPath();
            shapePath.AddLines(listPoint.ToArray());
            g.DrawPath(style.Pen, shapePath);
        }
        private static void drawPolygon(Graphics g, Polygon polygon, Style style
            , double xRealMin, double yRealMin, double xRealMax, double yRealMax
            , double xLogicMin, double yLogicMin, double xLogicMax, double yLogicMax)
        {
            // Vertices come from GetPointCollection and are converted and truncated exactly as in
            // drawPolyline.
            System.Collections.Generic.List<System.Drawing.Point> listPoint = new System.Collections.Generic.List<System.Drawing.Point>();
            foreach (Point p in polygon.GetPointCollection())
            {
                Point pt = Utils.RealToLogic(p, xRealMin, yRealMin, xRealMax, yRealMax, xLogicMin, yLogicMin, xLogicMax, yLogicMax);
                System.Drawing.Point pp = new System.Drawing.Point((int)pt.X, (int)pt.Y);
                listPoint.Add(pp);
            }
            System.Drawing.Drawing2D.GraphicsPath shapePath = new System.Drawing.Drawing2D.GraphicsPath();
            shapePath.AddLines(listPoint.ToArray());
            // Fill comes before the outline so the pen stroke stays on top of the brush. FillPath
            // closes the figure implicitly, while DrawPath strokes only the lines between
            // consecutive vertices.
            g.FillPath(style.Brush, shapePath);
            g.DrawPath(style.Pen, shapePath);
        }
        private static void drawPoint(Graphics g, Point point, Style style
            , double xRealMin, double yRealMin, double xRealMax, double yRealMax
            , double xLogicMin, double yLogicMin, double xLogicMax, double yLogicMax)
        {
            // Uses this class's own RealToLogic, whose mapping is the same as Utils.RealToLogic
            // used by the other helpers.
            Point pt = Renderer.RealToLogic(point, xRealMin, yRealMin, xRealMax, yRealMax, xLogicMin, yLogicMin, xLogicMax, yLogicMax);
            float x = Convert.ToSingle(pt.X);
            float y = Convert.ToSingle(pt.Y);

            // PointWidth is an int, so both /4 and /2 below are integer divisions. Width 10 gives
            // half 2 and a marker from x-5 to x+5; width 7 gives half 1, so no cross lines are
            // drawn.
            float half = style.PointWidth / 4;
            // Rectangle draws a square. Circle and any other enum value fall to the default branch
            // and draw a circle.
            switch (style.Shape)
            {
                case Style.Shapes.Rectangle:
                    g.FillRectangle(style.Brush, (float)(pt.X - style.PointWidth / 2), (float)(pt.Y - style.PointWidth / 2), (float)style.PointWidth, (float)style.PointWidth);
                    g.DrawRectangle(style.Pen, (float)(pt.X - style.PointWidth / 2), (float)(pt.Y - style.PointWidth / 2), (float)style.PointWidth, (float)style.PointWidth);
                    // A one-pixel cross in the pen colour marks the exact centre once the marker
                    // is wide enough for it to show.
                    if (half > 1)
                    {
                        System.Drawing.Pen pen = new Pen(style.Pen.Color, 1);
                        g.DrawLine(pen, new PointF(x - half, y), new PointF(x + half, y));
                        g.DrawLine(pen, new PointF(x, y - half), new PointF(x, y + half));
                    }
                    break;
                case Style.Shapes.Circle:
                default:
                    g.FillEllipse(style.Brush, (float)(pt.X - style.PointWidth / 2), (float)(pt.Y - style.PointWidth / 2), (float)style.PointWidth, (float)style.PointWidth);
                    g.DrawEllipse(style.Pen, (float)(pt.X - style.PointWidth / 2), (float)(pt.Y - style.PointWidth / 2), (float)style.PointWidth, (float)style.PointWidth);
                    if (half > 1)
                    {
                        System.Drawing.Pen pen = new Pen(style.Pen.Color, 1);
                        g.DrawLine(pen, new PointF(x - half, y), new PointF(x + half, y));
                        g.DrawLine(pen, new PointF(x, y - half), new PointF(x, y + half));
                    }
                    break;
            }
        }


        /// <summary>
        /// Maps each axis linearly by its fraction of the real range. With real x 0..100 and
        /// logical x 0..500, x 20 gives fraction 0.2 and logical 100. Y is measured down from the
        /// logical maximum, so real y 10 in 0..50 with logical y 0..200 gives 200 - 0.2*200 = 160.
        /// </summary>
        public static Point RealToLogic(Point r_point,double r_xMin,double r_yMin,double r_xMax,double r_yMax,double l_xMin,double l_yMin,double l_xMax,double l_yMax)
        {
            double RealWidth = (r_xMax - r_xMin);
            double LogicWidth = (l_xMax - l_xMin);
            double RealHeight = (r_yMax - r_yMin);
            double LogicHeight = (l_yMax - l_yMin);

            double xPercent = (r_point.X - r_xMin) / (RealWidth);
            double xPc = l_xMin + xPercent * LogicWidth;

            double yPercent = (r_point.Y - r_yMin) / (RealHeight);
            double yPc = l_yMax - yPercent * (LogicHeight);

            return new  Point(xPc, yPc);
        }
    }
}
