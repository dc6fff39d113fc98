/*
 * Holds the pen, brush, marker width and marker shape that Renderer draws each object with.
 */
using System.Drawing;

namespace BrideLor.Geometry.Drawing
{
    public class Style
    {
        public Pen Pen{get;set;}
        public Brush Brush{get;set;}
        public int PointWidth { get; set; }
        public Shapes Shape{get;set;}
 

        public enum Shapes { Circle, Rectangle };
    }
}
