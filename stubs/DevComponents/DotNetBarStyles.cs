// Stand-in for the DevComponents toolkit (commercial, not served by any registry): DevComponents.DotNetBar
// enums and style objects, plain data holders written from the callers in this repository.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevComponents.DotNetBar
{
    #region Enums

    public enum eBarType { Toolbar, StatusBar }
    [Flags]
    public enum eBorderSide { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }
    public enum eBorderType { None, SingleLine }
    public enum eButtonColor { Orange, OrangeWithBackground }
    public enum eColorSchemePart { None, PanelBackground, PanelBackground2, PanelBorder, PanelText }
    public enum eCornerType { Inherit, Square, Rounded }
    /// <summary>
    /// Only two members here, while the toolkit's eDotNetBarStyle lists many more visual styles;
    /// eShortcut below likewise holds just CtrlF beside None.
    /// </summary>
    public enum eDotNetBarStyle { StyleManagerControlled, Office2007 }
    public enum eItemAlignment { Near, Far }
    public enum eProgressItemType { Standard, Marquee }
    public enum eShortcut { None, CtrlF }
    public enum eSplitterStyle { Default, Office2007 }
    public enum eStyleBorderType { None, Solid }
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eTabLayoutType { SingleLineFixed }
    public enum eTooltipColor { Default }
    public enum eWatermarkBehavior { HideOnFocus, HideNonEmpty }

    #endregion

    #region Styles

    /// <summary>Style d'élément : simple porteur de valeurs.</summary>
    public class ElementStyle
    {
        /// <summary>
        /// Nothing reads these values, so setting one changes no drawing and triggers no repaint,
        /// whereas DotNetBar controls paint their background, borders, corners and text from their
        /// ElementStyle.
        /// </summary>
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType Border { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public int BorderBottomWidth { get; set; }
        public Color BorderColor { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public int BorderLeftWidth { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public int BorderRightWidth { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderTopWidth { get; set; }
        public string Class { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public string Name { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public Color TextColor { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
    }

    public class SchemeColor
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class PanelExStyle
    {
        public PanelExStyle()
        {
            BackColor1 = new SchemeColor();
            BackColor2 = new SchemeColor();
            BorderColor = new SchemeColor();
            ForeColor = new SchemeColor();
        }

        public StringAlignment Alignment { get; set; }
        public SchemeColor BackColor1 { get; private set; }
        public SchemeColor BackColor2 { get; private set; }
        public eBorderType Border { get; set; }
        public SchemeColor BorderColor { get; private set; }
        public eBorderSide BorderSide { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public SchemeColor ForeColor { get; private set; }
        public int GradientAngle { get; set; }
    }

    /// <summary>Forme d'un bouton ; ComboBoxGh en dérive.</summary>
    public abstract class ShapeDescriptor
    {
        public abstract bool CanDrawShape(Rectangle bounds);
        public abstract GraphicsPath GetInnerShape(Rectangle bounds, int borderSize);
        public abstract GraphicsPath GetShape(Rectangle bounds);
    }

    #endregion
}

#region Espaces de noms importés mais inutilisés

namespace DevComponents.DotNetBar.Rendering { internal class Placeholder { } }
namespace DevComponents.DotNetBar.SuperGrid { internal class Placeholder { } }
namespace DevComponents.DotNetBar.TreeGX { internal class Placeholder { } }
namespace DevComponents.DotNetBar.Keyboard { internal class Placeholder { } }
namespace DevComponents.Editors.ComboTree { internal class Placeholder { } }
namespace DevComponents.Editors.ColorPicker { internal class Placeholder { } }

#endregion
