/*
 * Extends the path-line parameter form with a fill color button placed below the inherited
 * controls, after enlarging the client area. The two overrides move the parameter object to and
 * from the controls. They work only when the parameter is polygon event args, reusing the base
 * helpers for the line style and handling only the fill color themselves. The fill mode is never
 * read or written here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GW_Util
{
    /// <summary>
    /// 多边形显示参数窗口：路径线窗口的线颜色、线型、线宽，加上填充颜色（填充方式只有“不填充”，不设控件）
    /// </summary>
    public class GW_Fault_Polygon_BaseMap_Display_Parameter_Form : GW_Path_Line_BaseMap_Display_Parameter_Form
    {
        private Button m_refFillColorButton;

        public GW_Fault_Polygon_BaseMap_Display_Parameter_Form()
        {
            this.ClientSize = new Size(240, 180);
            // addColorButton is a helper from the base form; 100 is the button's vertical
            // position.
            m_refFillColorButton = addColorButton("m_refFillColorButton", "填充颜色", 100);
        }

        protected override void setParameterToUI()
        {
            // A parameter of any other type leaves the controls unchanged.
            GW_Fault_Polygon_BaseMap_Display_EventArgs refPara = m_refParameter as GW_Fault_Polygon_BaseMap_Display_EventArgs;
            if (refPara != null)
            {
                setLineStyleToUI(refPara.m_objLineStylePara);
                m_refFillColorButton.BackColor = refPara.m_objFillStylePara.m_refPolygonFillColor;
            }
        }

        protected override bool getParameterFromUI()
        {
            GW_Fault_Polygon_BaseMap_Display_EventArgs refPara = m_refParameter as GW_Fault_Polygon_BaseMap_Display_EventArgs;
            if (refPara == null)
            {
                // Returns false and writes nothing when the parameter isn't polygon event args.
                return false;
            }
            refPara.m_objLineStylePara = getLineStyleFromUI();
            // Since m_objFillStylePara is a struct field on a class, this assignment changes the
            // stored struct in place; the fill mode keeps its value.
            refPara.m_objFillStylePara.m_refPolygonFillColor = m_refFillColorButton.BackColor;
            return true;
        }
    }
}
