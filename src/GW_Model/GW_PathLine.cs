/*
 * Models one base-map path line: m_refPathInfo carries its id and line style, and m_lstPathData
 * holds the 2D points that readPathData loads through GW_DatabaseAdapter. Style edits go through
 * the inherited parameter form. beforeSetDataParameter copies the current style into the parameter
 * object, and applyDataParameter copies it back and writes the info to the database. m_refPathInfo
 * is a public field that is never assigned here, so callers set it before using these methods.
 */
using System;
using System.Collections.Generic;
using GW_Util;
using System.Windows.Forms;

namespace GW_Model
{
    public class GW_PathLine : GW_Data
    {
        public gw_path_line_info m_refPathInfo;
        private List<gw_2d_point> m_lstPathData;
        private GW_DisplayLineCdpOnPathForm m_refDisplayForm;

        /// <summary>
        /// Returns the stored list itself rather than a copy.
        /// </summary>
        public List<gw_2d_point> PathData
        {
            get
            {
                return m_lstPathData;
            }
        }

        public GW_PathLine()
        {
            m_lstPathData = new List<gw_2d_point>();

            // One display form is created per path line and reused by every displayLineCdpOnPath
            // call.
            m_refDisplayForm = new GW_DisplayLineCdpOnPathForm();

            m_refDataParameterForm = new GW_Path_Line_BaseMap_Display_Parameter_Form();
            // Each instance owns its own parameter form and subscribes to its ApplyParameter event
            // once, at construction.
            m_refDataParameterForm.ApplyParameter += new EventHandler(onApplyDataParameter);

            m_refDataParameter = new GW_Path_Line_BaseMap_Parameter_EventArgs();
        }

        protected override  void beforeSetDataParameter()
        {
            // The cast holds because the constructor stores a
            // GW_Path_Line_BaseMap_Parameter_EventArgs in m_refDataParameter.
            GW_Path_Line_BaseMap_Parameter_EventArgs pathLineParameter = (GW_Path_Line_BaseMap_Parameter_EventArgs)m_refDataParameter;

            pathLineParameter.m_objLineStylePara.m_refLineColor = this.m_refPathInfo.m_refLineColor;
            pathLineParameter.m_objLineStylePara.m_refLineStyle = this.m_refPathInfo.m_refLineStyle;
            pathLineParameter.m_objLineStylePara.m_nLineWidth = this.m_refPathInfo.m_nLineWidth;
        }

        protected override void applyDataParameter()
        {
            GW_Path_Line_BaseMap_Parameter_EventArgs pathLineParameter = (GW_Path_Line_BaseMap_Parameter_EventArgs)m_refDataParameter;

            this.m_refPathInfo.m_refLineColor = pathLineParameter.m_objLineStylePara.m_refLineColor;
            this.m_refPathInfo.m_refLineStyle = pathLineParameter.m_objLineStylePara.m_refLineStyle;
            this.m_refPathInfo.m_nLineWidth = pathLineParameter.m_objLineStylePara.m_nLineWidth;

            // The changed style is written to the database right after it is copied back.
            GW_DatabaseAdapter.instance().updatePathLineInfo(this.m_refPathInfo);
        }

        public void readPathData()
        {
            bool bRet = false;
            bRet = GW_DatabaseAdapter.instance().getPathLineData(m_refPathInfo.m_nPathID, ref m_lstPathData);

            // On failure the list is emptied, so points from an earlier read do not linger.
            if (!bRet)
            {
                m_lstPathData.Clear();
            }
        }

        public void displayLineCdpOnPath()
        {
            m_refDisplayForm.setPathLine(this);
            m_refDisplayForm.Show();
        }
    }
}
