// Stand-in for DevComponents.DotNetBar (commercial WinForms control library): the enums and
// style objects GW_Model's dialogs set in their designer code. They only hold what is set;
// the stand-in controls draw with plain WinForms looks and do not read them.
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { StyleManagerControlled, Office2007 }

    public enum eButtonColor { OrangeWithBackground, Flat }

    public enum eCheckBoxStyle { CheckBox, RadioButton }

    public enum eColorSchemePart { PanelBackground, PanelBackground2, PanelBorder, PanelText }

    public enum eCornerType { Square, Rounded }

    public enum eBorderType { SingleLine }

    [System.Flags]
    public enum eBorderSide { Left = 1, Right = 2, Bottom = 8 }

    public enum eStyleBorderType { Solid }

    public enum eStyleTextAlignment { Near }

    public enum eTabLayoutType { FixedWithNavigationBox }

    public enum eShortcut { F2 }

    // A colour given either directly or as a part of the colour scheme.
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    // Style of LabelX/CheckBoxX/Slider backgrounds, TextBoxX borders and GroupPanel.
    public class ElementStyle
    {
        public string Class { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
    }

    // Style of PanelEx and TabControlPanel.
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; }
        public int GradientAngle { get; set; }
    }
}
