/*
 * Opens the line-style form of a fault polygon and of a path line, both stored through a database
 * adapter. Each test checks that the form shows the stored style, changes it, and presses Apply.
 * The object in memory and the row read back must both show the new style. restyle needs
 * onDataSetting to leave exactly one GW_Path_Line_BaseMap_Display_Parameter_Form open, and apply
 * closes it again so the next lookup still finds only one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // 多边形和路径线的显示参数窗口：显示当前样式，改后“应用”写回对象和数据库（适配器在MySQL后端上）
    public class DisplayStyleDialogTests
    {
        // 打开对象的参数窗口，核对显示的线样式，改为绿色、点线、线宽5（尚未应用）
        private static Form restyle(GW_Data objData, Color objShownColor, DashStyle enumShownStyle, int nShownWidth)
        {
            // onDataSetting must return with the form still open, otherwise the lookup below could
            // not run.
            objData.onDataSetting();
            Form objForm = Application.OpenForms.Cast<Form>().Single(x => x is GW_Path_Line_BaseMap_Display_Parameter_Form);
            Button objColor = ColorBarDialogTests.find<Button>(objForm, "m_refLineColorButton");
            ComboBox objStyle = ColorBarDialogTests.find<ComboBox>(objForm, "m_refLineStyleComboBox");
            NumericUpDown objWidth = ColorBarDialogTests.find<NumericUpDown>(objForm, "m_refLineWidthInput");
            Assert.Equal(objShownColor.ToArgb(), objColor.BackColor.ToArgb());
            // The combo's items are DashStyle values, so the boxed SelectedItem is compared with
            // the enum directly.
            Assert.Equal(enumShownStyle, objStyle.SelectedItem);
            Assert.Equal(nShownWidth, (int)objWidth.Value);

            // The button colours are set directly, which skips any colour picker; Apply reads them
            // from the buttons, as the asserts show.
            objColor.BackColor = Color.Green;
            objStyle.SelectedItem = DashStyle.Dot;
            objWidth.Value = 5;
            return objForm;
        }

        // 按“应用”，返回参数改变的次数
        private static int apply(GW_Data objData, Form objForm)
        {
            int nCount = 0;
            // Subscribing just before the click means only the events raised by Apply are counted.
            objData.DataParameterChanged += (s, e) => nCount++;
            ColorBarDialogTests.find<Button>(objForm, "m_refApplyButton").PerformClick();
            // Closing removes the form from OpenForms, so a later restyle's Single does not find
            // two.
            objForm.Close();
            return nCount;
        }

        [Fact]
        public void Polygon_style_form_shows_and_applies_the_line_and_fill_style()
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt15_polygon", out nProjectID);
            OracleTestData.addSurvey(objAdapter, nProjectID, 36, "S36", 1);
            int nF1;
            Assert.True(objAdapter.addFaultPolygon(MySqlSurveyDataTests.polygon(36, "faults", "F1", 2), MySqlSurveyDataTests.points(1, 2, 3, 4), out nF1));
            List<gw_fault_polygon_info> lstInfo = new List<gw_fault_polygon_info>();
            Assert.True(objAdapter.getFaultPolygonInfo(36, ref lstInfo));
            GW_FaultPolygon objPolygon = new GW_FaultPolygon();
            // The info read back from the database carries the stored ID and style that the form
            // displays.
            objPolygon.m_refFaultInfo = lstInfo.Single();

            Form objForm = restyle(objPolygon, Color.Red, DashStyle.Solid, 2);
            Button objFill = ColorBarDialogTests.find<Button>(objForm, "m_refFillColorButton");
            Assert.Equal(Color.Blue.ToArgb(), objFill.BackColor.ToArgb());
            objFill.BackColor = Color.Yellow;

            // One Apply raises one change event and updates the fill colour in memory. The rows
            // read again show green, dot, width 5 and yellow.
            Assert.Equal(1, apply(objPolygon, objForm));
            Assert.Equal(Color.Yellow.ToArgb(), objPolygon.m_refFaultInfo.m_refPolygonFillColor.ToArgb());
            Assert.True(objAdapter.getFaultPolygonInfo(36, ref lstInfo));
            gw_fault_polygon_info objRead = lstInfo.Single();
            Assert.Equal(new object[] { Color.Green.ToArgb(), DashStyle.Dot, 5, Color.Yellow.ToArgb() }, new object[] { objRead.m_refPolygonLineColor.ToArgb(),
                objRead.m_refPolygonLineStyle, objRead.m_nPolygonLineWidth, objRead.m_refPolygonFillColor.ToArgb() });
        }

        [Fact]
        public void Path_line_style_form_shows_and_applies_the_line_style()
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt15_path", out nProjectID);
            gw_path_line_info objInfo = new gw_path_line_info { m_nPathID = -1, m_strName = "AB", m_nPointNum = 2, m_refLineColor = Color.Red,
                m_refLineStyle = DashStyle.Dash, m_nLineWidth = 3 };
            // The ID starts at -1 and addPathLine writes the new row's ID into objInfo, so the
            // path refers to the stored row.
            Assert.True(objAdapter.addPathLine(objInfo, MySqlSurveyDataTests.points(1, 2, 3, 4), out objInfo.m_nPathID));
            GW_PathLine objPath = new GW_PathLine();
            objPath.m_refPathInfo = objInfo;

            Assert.Equal(1, apply(objPath, restyle(objPath, Color.Red, DashStyle.Dash, 3)));
            Assert.Equal(5, objPath.m_refPathInfo.m_nLineWidth);
            List<gw_path_line_info> lstInfo = new List<gw_path_line_info>();
            // getPathLineInfo reads every path line of the open project, so Single holds only
            // because this project has just one.
            Assert.True(objAdapter.getPathLineInfo(ref lstInfo));
            Assert.Equal(new object[] { Color.Green.ToArgb(), DashStyle.Dot, 5 }, new object[] { lstInfo.Single().m_refLineColor.ToArgb(),
                lstInfo.Single().m_refLineStyle, lstInfo.Single().m_nLineWidth });
        }
    }
}
