/*
 * Exercises the colour-bar edit form and the fusion argument objects through their real WinForms
 * controls. Controls are looked up by name, key presses go through the protected OnKeyDown, and
 * modal dialogs are answered by a timer, since a modal dialog blocks the click that opened it. The
 * edit and delete tests share the colour-bar manager singleton and the ColorBar.dat file next to
 * the executable. They check saved changes by building a second manager that reads the file again.
 * The fusion tests check which histogram and colour-bar objects each fusion mode binds.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // 色表编辑窗口和取自色表管理器的融合显示参数
    public class ColorBarDialogTests
    {
        /// <summary>
        /// Controls.Find with searchAllChildren true also looks inside nested panels and tool
        /// containers. Single throws when no control, or more than one, has the name, so a renamed
        /// control fails the test at once.
        /// </summary>
        internal static T find<T>(Control objParent, string strName) where T : Control
        {
            return (T)objParent.Controls.Find(strName, true).Single();
        }

        // 在控件上按下一个键（与用户按键一样引发KeyDown事件）
        private static void pressKey(Control objControl, Keys enumKey)
        {
            // OnKeyDown is protected on Control, so it is called by reflection. This runs the
            // control's KeyDown handlers without the control needing focus or a real keyboard
            // message.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(objControl, new object[] { new KeyEventArgs(enumKey) });
        }

        // 模态对话框打开后由定时器填写并关闭
        private static Timer closeDialogLater<T>(Action<T> actFill) where T : Form
        {
            // A WinForms Timer ticks on the UI thread. The modal dialog's own message loop keeps
            // pumping it while PerformClick is blocked inside ShowDialog.
            Timer objTimer = new Timer { Interval = 50 };
            objTimer.Tick += (s, e) =>
            {
                // Only modal forms count, so the edit form opened with Show is never picked, even
                // when T is Form.
                T objDialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal);
                if (objDialog != null)
                {
                    // The timer stops before the callback so a second tick cannot reach a dialog
                    // that is already closing; setting DialogResult on a modal form closes it.
                    objTimer.Stop();
                    actFill(objDialog);
                }
            };
            objTimer.Start();
            // Callers wrap the timer in using, so it is disposed and stops even if no dialog ever
            // appeared.
            return objTimer;
        }

        [Fact]
        public void Colour_bar_editor_edits_the_range_and_the_bar_and_hands_the_parameter_back()
        {
            // Removing the saved file makes the manager start with only its built-in bars, so
            // MyRed can only exist later if the save wrote it.
            File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ColorBar.dat"));
            GW_ColorBar_Parameter_EventArgs objPara = new GW_ColorBar_Parameter_EventArgs();
            objPara.m_fOriMinValue = objPara.m_fCurMinValue = 0;
            objPara.m_fOriMaxValue = objPara.m_fCurMaxValue = 100;
            objPara.m_refHistogram = new GW_Histogram();
            float[] arrData = Enumerable.Range(0, 100).Select(x => (float)x).ToArray();
            // The 100 values 0..99 go into a 20-bin histogram over 0..100 with -999 as the invalid
            // value, which gives the form a histogram to show.
            GW_ComputeHistogram.computeHistogram(arrData, arrData.Length, 0, 100, -999, 20, ref objPara.m_refHistogram);

            GW_ColorBarEditForm objForm = new GW_ColorBarEditForm();
            EventArgs objApplied = null;
            // The handler keeps the event argument, and the asserts below show it is the same
            // object that was passed to setParameter.
            objForm.ApplyParameter += (s, e) => objApplied = e;
            objForm.setParameter(objPara);
            objForm.Show();
            // DoEvents lets the newly shown form handle its pending load and layout messages
            // before the controls are driven.
            Application.DoEvents();

            // 1、显示范围：最小值输入10后回车
            TextBox objMin = find<TextBox>(objForm, "m_refMinTextBox");
            objMin.Text = "10";
            // Return in the minimum box applies 10..100 to the parameter and raises
            // ApplyParameter.
            pressKey(objMin, Keys.Return);
            Assert.Same(objPara, objApplied);
            float fMin, fMax;
            // getColorBar returns the parameter's own bar and reports the current range through
            // the out arguments.
            Assert.Same(objPara.m_refColorBar, objPara.getColorBar(out fMin, out fMax));
            Assert.Equal(10f, fMin);
            Assert.Equal(100f, fMax);
            Assert.Equal(10f, objPara.m_refColorBar.MinValue);
            // 只改这个显示的色表：系统色表和别的显示不变
            Assert.Equal(0f, GW_ColorBarManager.instance().getColorBarByName("Default").MinValue);
            Assert.Equal(0f, new GW_ColorBar_Parameter_EventArgs().m_refColorBar.MinValue);
            // 最小值不小于最大值、最大值不大于最小值：提示非法，范围不变
            objMin.Text = "100";
            // closeMessageBoxes returns the text of any message box the action raised, or "" when
            // none appeared. Minimum 100 against maximum 100 is rejected, and so is maximum 10
            // against minimum 10.
            Assert.Equal("输入数据非法！", OracleTestData.closeMessageBoxes(() => pressKey(objMin, Keys.Return)));
            TextBox objMax = find<TextBox>(objForm, "m_refMaxTextBox");
            objMax.Text = "10";
            Assert.Equal("输入数据非法！", OracleTestData.closeMessageBoxes(() => pressKey(objMax, Keys.Return)));
            Assert.Equal(new[] { 10f, 100f }, new[] { objPara.m_fCurMinValue, objPara.m_fCurMaxValue });
            // 节点值框清空或只输入负号时不提示，输入的字符保留
            TextBox objValue = find<TextBox>(objForm, "m_refCurrColorNodeValueTextBoxX");
            // Each Text assignment raises TextChanged; an empty box or a lone minus sign is a
            // number still being typed, so no message appears.
            Assert.Equal("", OracleTestData.closeMessageBoxes(() => { objValue.Text = ""; objValue.Text = "-"; }));
            Assert.Equal("-", objValue.Text);

            // 2、选择红色色表：参数得到它的一份拷贝
            ComboBox objCombo = find<ComboBox>(objForm, "m_refDefaultColorBarListComboBox");
            // The combo lists the manager's bars in list order, which is why a list index can be
            // used as SelectedIndex.
            Assert.Equal(GW_ColorBarManager.instance().getColorBarList().Count, objCombo.Items.Count);
            objCombo.SelectedIndex = GW_ColorBarManager.instance().getColorBarList().IndexOf(GW_ColorBarManager.instance().getColorBarByName("Red"));
            Assert.Equal("Red", objPara.m_refColorBar.name());
            Assert.NotSame(GW_ColorBarManager.instance().getColorBarByName("Red"), objPara.m_refColorBar);

            // 3、反转：黑色变到顶端
            Color objBottom = ((Bitmap)objPara.m_refColorBar.drawIcon(4, 10, GW_Orientation.enumVertical)).GetPixel(1, 9);
            find<Button>(objForm, "m_refInverseButtonX").PerformClick();
            Color objTop = ((Bitmap)objPara.m_refColorBar.drawIcon(4, 10, GW_Orientation.enumVertical)).GetPixel(1, 0);
            Assert.Equal(objBottom.ToArgb(), objTop.ToArgb());

            // 4、另存为用户色表：写入默认色表文件，重新读取后仍在
            ToolStrip objToolStrip = find<ToolStrip>(objForm, "m_refToolStrip");
            // Save opens a modal GW_InputTextForm for the name. The timer types MyRed and confirms
            // with OK.
            using (closeDialogLater<GW_InputTextForm>(f => { f.setText("MyRed"); f.DialogResult = DialogResult.OK; }))
            {
                objToolStrip.Items["m_refSaveToolStripButton"].PerformClick();
            }
            Assert.NotNull(GW_ColorBarManager.instance().getColorBarByName("MyRed"));
            // Passing true lets Activator use a non-public constructor. The new manager reads the
            // file again, proving MyRed was written as a user bar with the inverted colours.
            GW_ColorBarManager objReread = (GW_ColorBarManager)Activator.CreateInstance(typeof(GW_ColorBarManager), true);
            GW_ColorBar objSaved = objReread.getColorBarByName("MyRed");
            Assert.Equal(GW_ColorBar.ColorBar_Owner.enumUser, objSaved.ColorBarOwner);
            Assert.Equal(objTop.ToArgb(), ((Bitmap)objSaved.drawIcon(4, 10, GW_Orientation.enumVertical)).GetPixel(1, 0).ToArgb());

            objForm.Dispose();
        }
    
        // 模态对话框打开后由定时器关闭（消息框按确定）
        private static Timer answerLater(DialogResult enumResult)
        {
            // Any modal Form matches here, and setting its DialogResult answers it.
            return closeDialogLater<Form>(f => f.DialogResult = enumResult);
        }

        [Fact]
        public void Deleting_a_colour_bar_refuses_system_bars_and_removes_user_bars_from_the_file()
        {
            // Clones the default bar under a fresh ID and the name ToDelete, marks it as a user
            // bar, and adds it both in memory and to the default file.
            GW_ColorBar objUser = GW_ColorBarManager.instance().getDefaultColorBar().clone(GW_ColorBarManager.instance().newColorBarID(), "ToDelete");
            objUser.ColorBarOwner = GW_ColorBar.ColorBar_Owner.enumUser;
            GW_ColorBarManager.instance().addColorBar(objUser);
            GW_ColorBarManager.instance().addColorBarToDefaultFile(objUser);
            GW_ColorBar_Parameter_EventArgs objPara = new GW_ColorBar_Parameter_EventArgs();
            GW_ColorBarEditForm objForm = new GW_ColorBarEditForm();
            objForm.setParameter(objPara);
            objForm.Show();
            ToolStripItem objDelete = find<ToolStrip>(objForm, "m_refToolStrip").Items["m_refDeleteToolStripButton"];
            // The count already includes ToDelete, so an unchanged count after the first delete
            // means the bar selected at start was kept.
            int nSysCount = GW_ColorBarManager.instance().getColorBarList().Count;

            using (answerLater(DialogResult.OK))
            {
                objDelete.PerformClick();
            }
            Assert.Equal(nSysCount, GW_ColorBarManager.instance().getColorBarList().Count);

            ComboBox objCombo = find<ComboBox>(objForm, "m_refDefaultColorBarListComboBox");
            // Selecting the user bar by its manager-list index works because the combo follows the
            // manager's list order.
            objCombo.SelectedIndex = GW_ColorBarManager.instance().getColorBarList().IndexOf(objUser);
            using (answerLater(DialogResult.OK))
            {
                objDelete.PerformClick();
            }
            Assert.Null(GW_ColorBarManager.instance().getColorBarByName("ToDelete"));
            GW_ColorBarManager objReread = (GW_ColorBarManager)Activator.CreateInstance(typeof(GW_ColorBarManager), true);
            Assert.Null(objReread.getColorBarByName("ToDelete"));
            // After the delete, the removed bar is gone from memory and from the reread file, and
            // the selection falls back to the first entry.
            Assert.Equal(0, objCombo.SelectedIndex);
            objForm.Dispose();
        }

        [Fact]
        public void Two_attribute_fusion_binds_the_histograms_of_the_chosen_data()
        {
            GW_Create2DFusion_EventArgs objFusion = new GW_Create2DFusion_EventArgs();

            // In profile mode, the X and Y colour-bar parameters share the very histogram objects
            // of the X and Y seismic data.
            objFusion.set2DFusionMode(GW_Create2DFusion_EventArgs.GW_2DFusion_Mode.Seismic_Profile);
            Assert.Same(objFusion.m_refXSeismic.getHistogramData(), objFusion.m_refXColorBarPara.m_refHistogram);
            Assert.Same(objFusion.m_refYSeismic.getHistogramData(), objFusion.m_refYColorBarPara.m_refHistogram);

            objFusion.set2DFusionMode(GW_Create2DFusion_EventArgs.GW_2DFusion_Mode.Surface_Basemap);
            Assert.Same(objFusion.m_refXSurface.getHistogramData(), objFusion.m_refXColorBarPara.m_refHistogram);
            Assert.Equal("Default", objFusion.m_refYColorBarPara.m_refColorBar.name());
        }

        [Fact]
        public void Rgb_fusion_uses_the_red_green_and_blue_bars()
        {
            GW_CreateRgbFusion_EventArgs objFusion = new GW_CreateRgbFusion_EventArgs();
            float fMin, fMax;
            // The green bar's top pixel is Color.Lime (0,255,0), the full-strength end of the
            // green bar.
            Color objTop = ((Bitmap)objFusion.m_refGColorBarPara.getColorBar(out fMin, out fMax).drawIcon(2, 10, GW_Orientation.enumVertical)).GetPixel(0, 0);
            Assert.Equal(Color.Lime.ToArgb(), objTop.ToArgb());
            Assert.Equal("Red", objFusion.m_refRColorBarPara.m_refColorBar.name());
            Assert.Equal("Blue", objFusion.m_refBColorBarPara.m_refColorBar.name());
            // 每个融合显示有自己的色表
            Assert.NotSame(new GW_CreateRgbFusion_EventArgs().m_refRColorBarPara.m_refColorBar, objFusion.m_refRColorBarPara.m_refColorBar);

            objFusion.setRgbFusionMode(GW_CreateRgbFusion_EventArgs.GW_RgbFusion_Mode.Seismic_Profile);
            Assert.Same(objFusion.m_refBSeismic.getHistogramData(), objFusion.m_refBColorBarPara.m_refHistogram);
            objFusion.setRgbFusionMode(GW_CreateRgbFusion_EventArgs.GW_RgbFusion_Mode.Surface_Basemap);
            Assert.Same(objFusion.m_refRSurface.getHistogramData(), objFusion.m_refRColorBarPara.m_refHistogram);
        }
    }
}
