/*
 * Holds one polygon's vertex list and its style record, and connects them to a display-parameter
 * form and to the database. The constructor creates the form and a matching parameter object. The
 * two overridden hooks move the five line and fill style fields between the style record and that
 * parameter object: beforeSetDataParameter copies them into the parameter object, and
 * applyDataParameter copies them back and saves them. readFaultData reloads the vertices for the
 * current survey, picking the fault or culture query by polygon type. contains tests a point
 * against the loaded vertices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Util;
using System.Windows.Forms; 

namespace GW_Model
{
    /// <summary>
    /// 多边形类
    /// </summary>
    public class GW_FaultPolygon : GW_Data
    {
        /// <summary>
        /// 断层多边形信息
        /// </summary>
        public gw_fault_polygon_info m_refFaultInfo;

        /// <summary>
        /// 断层多边形数据
        /// </summary>
        private List<gw_2d_point> m_lstFaultData = new List<gw_2d_point>();

        /// <summary>
        /// 获取断层数据
        /// </summary>
        public List<gw_2d_point> FaultData
        {
            // Returns the list object itself, so changes a caller makes to it change this
            // polygon's vertices.
            get { return m_lstFaultData; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_FaultPolygon()
        {
            // Each instance gets its own form, and the form's ApplyParameter event is routed to
            // onApplyDataParameter on this object.
            m_refDataParameterForm = new GW_Fault_Polygon_BaseMap_Display_Parameter_Form();
            m_refDataParameterForm.ApplyParameter += new EventHandler(onApplyDataParameter);
            // Both hooks cast m_refDataParameter to GW_Fault_Polygon_BaseMap_Display_EventArgs, so
            // a parameter object of any other type would raise InvalidCastException there.
            m_refDataParameter = new GW_Fault_Polygon_BaseMap_Display_EventArgs();

        }

        /// <summary>
        /// 设置数据参数前的处理
        /// </summary>
        protected override void beforeSetDataParameter()
        {
            // Copies from the style record into the parameter object, which is the reverse of
            // applyDataParameter.
            GW_Fault_Polygon_BaseMap_Display_EventArgs objFaultDataPara = (GW_Fault_Polygon_BaseMap_Display_EventArgs)m_refDataParameter;
            objFaultDataPara.m_objLineStylePara.m_refLineColor = m_refFaultInfo.m_refPolygonLineColor;
            objFaultDataPara.m_objLineStylePara.m_refLineStyle = m_refFaultInfo.m_refPolygonLineStyle;
            objFaultDataPara.m_objLineStylePara.m_nLineWidth = m_refFaultInfo.m_nPolygonLineWidth;
            objFaultDataPara.m_objFillStylePara.m_refPolygonFillStyle = m_refFaultInfo.m_refPolygonFillStyle;
            objFaultDataPara.m_objFillStylePara.m_refPolygonFillColor = m_refFaultInfo.m_refPolygonFillColor;
        }

        /// <summary>
        /// 应用数据参数
        /// </summary>
        protected override void applyDataParameter()
        {
            GW_Fault_Polygon_BaseMap_Display_EventArgs objFaultDataPara = (GW_Fault_Polygon_BaseMap_Display_EventArgs)m_refDataParameter;
            m_refFaultInfo.m_refPolygonLineColor = objFaultDataPara.m_objLineStylePara.m_refLineColor;
            m_refFaultInfo.m_refPolygonLineStyle = objFaultDataPara.m_objLineStylePara.m_refLineStyle;
            m_refFaultInfo.m_nPolygonLineWidth = objFaultDataPara.m_objLineStylePara.m_nLineWidth;
            m_refFaultInfo.m_refPolygonFillStyle = objFaultDataPara.m_objFillStylePara.m_refPolygonFillStyle;
            m_refFaultInfo.m_refPolygonFillColor = objFaultDataPara.m_objFillStylePara.m_refPolygonFillColor;

            // The style fields are always updated in memory, but they are saved only for fault and
            // culture polygons; any other type is not saved.
            if (m_refFaultInfo.m_enumType == GW_POLYGON_TYPE.FAULT_POLYGON_TYPE)
            {
                GW_DatabaseAdapter.instance().updateFaultPolygonInfo(m_refFaultInfo);
            }
            else if (m_refFaultInfo.m_enumType == GW_POLYGON_TYPE.CULTURE_POLYGON_TYPE)
            {
                GW_DatabaseAdapter.instance().updateCulturePolygonInfo(m_refFaultInfo);
            }
        }

        /// <summary>
        /// 取得多边形数据
        /// </summary>
        public void readFaultData()
        {
            // A SurveyID of -1 means no survey is set, so the vertex list is emptied rather than
            // loaded.
            if (SurveyID != -1)
            {
                bool bRet = false;

                if (m_refFaultInfo.m_enumType == GW_POLYGON_TYPE.FAULT_POLYGON_TYPE)
                {
                    // The list is passed by ref for the adapter to fill; when the call fails it is
                    // cleared, so callers see no vertices instead of whatever the call left in it.
                    bRet = GW_DatabaseAdapter.instance().getFaultPolygonData(SurveyID, m_refFaultInfo.m_nFaultID, ref m_lstFaultData);
                    if (bRet == false)
                    {
                        m_lstFaultData.Clear();
                        return;
                    }
                }
                else if (m_refFaultInfo.m_enumType == GW_POLYGON_TYPE.CULTURE_POLYGON_TYPE)
                {
                    bRet = GW_DatabaseAdapter.instance().getCulturePolygonData(SurveyID, m_refFaultInfo.m_nFaultID, ref m_lstFaultData);
                    if (bRet == false)
                    {
                        m_lstFaultData.Clear();
                        return;
                    }
                }
            }
            else
            {
                m_lstFaultData.Clear();
            }
        }

        /// <summary>
        /// 判断一点是否在多边形内
        /// </summary>
        /// <param name="x">X坐标</param>
        /// <param name="y">Y坐标</param>
        /// <returns>true:在多边形内;false:不在多边形内</returns>
        public bool contains(double x, double y)
        {
            // Fewer than three vertices cannot enclose an area, so such a polygon contains no
            // point and IsInPolygon is not called.
            if (m_lstFaultData.Count < 3)
            {
                return false;
            }

            // gw_2d_point is a struct, since its fields are assigned without new, so the query
            // point is built as a local value.
            gw_2d_point objPoint;
            objPoint.m_fX = x;
            objPoint.m_fY = y;

            return GW_Math.IsInPolygon(objPoint, m_lstFaultData);
        }
    }
}
