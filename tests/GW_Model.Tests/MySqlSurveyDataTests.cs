using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using GW_Model;
using GW_Util;
using NWGIBaseObj.Item;
using Xunit;

namespace GW_Model.Tests
{
    // MySQL后端：工区内的数据（叠前数据集、表面属性、断层多边形、特殊多边形、速度谱）
    public class MySqlSurveyDataTests
    {
        // 建项目并在其中建一个工区
        internal static GW_Database openSurvey(string strDBName, int nSurveyID, out int nProjectID)
        {
            GW_Database objDB = TestDatabase.openMySqlProject(strDBName, out nProjectID);
            Assert.True(MySqlProjectTests.addSurvey(objDB, nProjectID, nSurveyID, "S" + nSurveyID, 1));
            return objDB;
        }

        [Fact]
        public void Prestack_data_sets_by_survey_type_id_and_group()
        {
            int nProjectID;
            GW_Database objDB = openSurvey("gwt5_prestack", 31, out nProjectID);
            // 叠前数据集目录由库外的加载程序写入；z_unit 5 为秒（×1000），52 为微秒（÷1000）
            TestDatabase.exec("insert into binid_preseismicdataset31 (id, name, path, type, inline_start, xline_start, inline_step, xline_step, " +
                "inline_stop, xline_stop, z_start, z_step, z_stop, z_unit, min_offset, max_offset, status) values " +
                "(1, 'cmp_s', '/p/1', 1, 100, 200, 2, 1, 110, 220, 0.5, 0.002, 3, 5, 100, 3000, 0)," +
                "(2, 'cmp_us', '/p/2', 2, 100, 200, NULL, NULL, 110, 220, 500, 2, 3000, 52, NULL, NULL, NULL)," +
                "(3, 'no_geometry', '/p/3', 1, NULL, 200, 1, 1, 1, 1, 0, 1, 1, NULL, NULL, NULL, NULL);" +
                "insert into preseisdata_group31 (id, name) values (1, 'G1')", "gwt5_prestack");

            List<gw_prestack_seismic_info> lstInfo = new List<gw_prestack_seismic_info>();
            Assert.True(objDB.getPrestackSeismicInfo(31, ref lstInfo));
            Assert.Equal(new[] { "cmp_s", "cmp_us" }, lstInfo.Select(x => x.m_strName).OrderBy(x => x));
            gw_prestack_seismic_info objS = lstInfo.Single(x => x.m_nID == 1);
            Assert.Equal(500.0, objS.m_fStartZ, 3);
            Assert.Equal(2.0, objS.m_fZInc, 3);
            Assert.Equal(3000.0, objS.m_fEndZ, 3);
            Assert.Equal(2, objS.m_nInLineInc);
            Assert.Equal(3000, objS.m_fMaxOffset);

            Assert.True(objDB.getPrestackSeismicInfo(31, 2, ref lstInfo));
            gw_prestack_seismic_info objUs = lstInfo.Single();
            Assert.Equal(0.5, objUs.m_fStartZ, 4);
            Assert.Equal(3.0, objUs.m_fEndZ, 4);
            Assert.Equal(1, objUs.m_nInLineInc);
            Assert.Equal(-1, objUs.m_nStatus);

            gw_prestack_seismic_info objInfo = new gw_prestack_seismic_info();
            Assert.True(objDB.getPrestackSeismicInfo(31, 1, ref objInfo));
            Assert.Equal("/p/1", objInfo.m_strPath);
            Assert.Equal(500.0, objInfo.m_fStartZ, 3);
            Assert.Equal(110, objInfo.m_nMaxInLine);

            // 按组名：组号找到后交给按组号的重载，该重载没有后端实现（基类默认返回 false）
            Assert.False(objDB.getPrestackSeismicInfoOfGroup(31, "G1", ref lstInfo));
            Assert.Empty(lstInfo);
            Assert.False(objDB.getPrestackSeismicInfo(99, ref lstInfo));
        }

        [Fact]
        public void Surfaces_attribute_data_exists_update_rename_and_delete()
        {
            int nProjectID;
            GW_Database objDB = openSurvey("gwt5_surface", 32, out nProjectID);
            // 3条主测线(1..3) × 3条联络测线(10..14，步长2)
            TestDatabase.exec("insert into surfaceattri32 (id, surveyid, name, min_inline, max_inline, min_crossline, max_crossline, inline_step, crossline_step, samplenum) values " +
                "(1, 32, 'amp', 1, 3, 10, 14, 1, 2, 9), (2, 32, 'bad', 1, 3, 10, 14, 0, 2, 9);" +
                "insert into surfattribdata_group32 (name) values ('attrs')", "gwt5_surface");

            double[,] arrX = new double[3, 3], arrY = new double[3, 3], arrZ = new double[3, 3];
            float[,] arrAttr = new float[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    arrX[i, j] = 500000 + 25 * j;
                    arrY[i, j] = 4000000 + 25 * i;
                    arrZ[i, j] = 1000 + i;
                    arrAttr[i, j] = i * 10 + j;
                }
            }
            Assert.True(objDB.updateSurfaceData(32, 1, ref arrX, ref arrY, ref arrZ, ref arrAttr));
            byte[] arrBlob = (byte[])TestDatabase.scalar("select datablob from surfaceattri32 where id = 1", "gwt5_surface");
            Assert.Equal(9 * 28, arrBlob.Length);
            Assert.Equal(500025.0, BitConverter.ToDouble(arrBlob, 8));
            Assert.Equal(4000050.0, BitConverter.ToDouble(arrBlob, 9 * 8 + 6 * 8));

            float[,] arrRead = null;
            Assert.True(objDB.getSurfaceData(32, 1, ref arrRead));
            Assert.Equal(arrAttr, arrRead);
            Assert.False(objDB.getSurfaceData(32, 2, ref arrRead));
            Assert.False(objDB.getSurfaceData(32, 99, ref arrRead));

            Assert.True(objDB.isExistedSurface(32, "amp"));
            Assert.True(objDB.isExistedSurfaceGroup(32, "attrs"));
            Assert.False(objDB.isExistedSurfaceGroup(32, "none"));

            Assert.True(objDB.updateSurfaceDataType(32, 1, (gw_surface_datatype)2));
            Assert.True(objDB.updateSurfaceDescInfo(32, 1, "RMS amplitude"));
            Assert.Equal("2|RMS amplitude", TestDatabase.scalar("select concat(datatype, '|', descinfo) from surfaceattri32 where id = 1", "gwt5_surface"));

            Assert.True(objDB.renameSurface(32, 1, "rms"));
            Assert.False(objDB.isExistedSurface(32, "amp"));
            Assert.True(objDB.isExistedSurface(32, "rms"));

            Assert.True(objDB.deleteSurface(32, 1));
            Assert.False(objDB.isExistedSurface(32, "rms"));
            Assert.False(objDB.getSurfaceData(32, 1, ref arrRead));
        }
    }
}
