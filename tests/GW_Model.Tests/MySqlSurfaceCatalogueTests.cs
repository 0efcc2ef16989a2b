/*
 * Covers the surface-attribute catalogue through GW_DatabaseAdapter on MySQL, then reads a stored
 * grid back through GW_Surface. Both tests call createSurface, which adds survey 41, group G1 and
 * the 3 by 4 surface amp. It hands back the arrays it wrote so the tests can compare them with
 * what is read back. The first test walks through listing, group membership, renaming and deletion
 * until only the Default group is left. The second test loads the grid into GW_Surface and checks
 * point lookup and the histogram.
 */
using System.Collections.Generic;
using System.Linq;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // 表面属性经适配器在MySQL后端创建、列出、分组、删除，并由 GW_Surface 读出网格
    public class MySqlSurfaceCatalogueTests
    {
        // 工区41中建组 G1 和表面属性 amp：主测线100..104(步长2) × 联络测线1000..1003，属性 i*10+j，(1,2) 为无效值 -999
        private static gw_surface_info createSurface(GW_DatabaseAdapter objAdapter, int nProjectID, out int nGroupID,
            out double[,] arrX, out double[,] arrY, out double[,] arrZ, out float[,] arrAttr)
        {
            // The survey is added with the shared Oracle test-data helper, called through the
            // adapter.
            OracleTestData.addSurvey(objAdapter, nProjectID, 41, "S41", 1);
            gw_group_info objGroup;
            Assert.True(objAdapter.addSurfaceGroup(41, "G1", out objGroup));
            nGroupID = objGroup.m_nGroupID;
            // Inlines 100..104 with step 2 give 3 rows (100, 102, 104), and crosslines 1000..1003
            // give 4 columns. Arrays are indexed [inline index, crossline index].
            arrX = new double[3, 4];
            arrY = new double[3, 4];
            arrZ = new double[3, 4];
            arrAttr = new float[3, 4];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    arrX[i, j] = 500000 + 25 * j;
                    arrY[i, j] = 4000000 + 50 * i;
                    arrZ[i, j] = 1500 + i + 0.5 * j;
                    arrAttr[i, j] = i * 10 + j;
                }
            }
            // Cell [1,2] is inline 102, crossline 1002. It is set to -999, which matches
            // m_fInvalidValue. The valid values then range from 0 to 23 (2*10+3).
            arrAttr[1, 2] = -999;
            // m_nID is -1 for a new surface. createSurface fills in the real ID through the ref
            // argument, and the caller reads it from the returned info.
            gw_surface_info objInfo = new gw_surface_info { m_nID = -1, m_nSurveyID = 41, m_strName = "amp", m_nMinInLine = 100, m_nMaxInLine = 104, m_nInLineInc = 2,
                m_nMinXLine = 1000, m_nMaxXLine = 1003, m_nXLineInc = 1, m_fMinValue = 0, m_fMaxValue = 23, m_fInvalidValue = -999 };
            List<int> lstGroupID = new List<int> { nGroupID };
            Assert.True(objAdapter.createSurface(ref objInfo, ref lstGroupID, ref arrX, ref arrY, ref arrZ, ref arrAttr));
            return objInfo;
        }

        [Fact]
        public void Surfaces_are_created_listed_grouped_and_deleted()
        {
            int nProjectID, nGroupID;
            double[,] arrX, arrY, arrZ;
            float[,] arrAttr;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt24_surface", out nProjectID);
            int nID = createSurface(objAdapter, nProjectID, out nGroupID, out arrX, out arrY, out arrZ, out arrAttr).m_nID;

            List<gw_surface_info> lstInfo = new List<gw_surface_info>();
            Assert.True(objAdapter.getSurfaceInfo(41, ref lstInfo));
            Assert.Equal(nID, lstInfo.Single().m_nID);
            Assert.True(objAdapter.getSurfaceInfo(41, "G1", ref lstInfo));
            Assert.Equal(nID, lstInfo.Single().m_nID);
            Assert.True(objAdapter.getSurfaceInfo(41, nGroupID, ref lstInfo));
            Assert.Equal(nID, lstInfo.Single().m_nID);
            int nFound;
            Assert.True(objAdapter.getSurfaceIdByName(41, "amp", out nFound));
            Assert.Equal(nID, nFound);
            gw_surface_info objInfo = new gw_surface_info();
            Assert.True(objAdapter.getSurfaceInfo(41, nID, ref objInfo));
            Assert.Equal(new[] { 41, 100, 104, 2, 1000, 1003, 1 }, new[] { objInfo.m_nSurveyID, objInfo.m_nMinInLine, objInfo.m_nMaxInLine, objInfo.m_nInLineInc,
                objInfo.m_nMinXLine, objInfo.m_nMaxXLine, objInfo.m_nXLineInc });
            Assert.Equal("amp", objInfo.m_strName);
            List<int> lstGroupID = new List<int>();
            Assert.True(objAdapter.getSurfaceGroupID(41, nID, ref lstGroupID));
            Assert.Equal(new[] { nGroupID }, lstGroupID);

            // When a group has no member surfaces, the group query returns false.
            Assert.True(objAdapter.removeSurfaceFromGroup(41, nGroupID, nID));
            Assert.False(objAdapter.getSurfaceInfo(41, nGroupID, ref lstInfo));
            Assert.True(objAdapter.addSurfaceIntoGroup(41, nGroupID, nID));
            Assert.True(objAdapter.clearSurfaceOfGroup(41, nGroupID));
            Assert.False(objAdapter.getSurfaceInfo(41, "G1", ref lstInfo));
            Assert.True(objAdapter.addSurfaceIntoGroup(41, nGroupID, nID));
            Assert.True(objAdapter.renameSurfaceGroup(41, nGroupID, "G2"));
            Assert.True(objAdapter.getSurfaceInfo(41, "G2", ref lstInfo));
            // Once G2 is deleted only Default remains, and the surface then belongs to no group.
            Assert.True(objAdapter.deleteSurfaceGroup(41, nGroupID));
            List<string> lstGroup = new List<string>();
            Assert.True(objAdapter.getSurfaceGroupInfo(41, ref lstGroup));
            Assert.Equal(new[] { "Default" }, lstGroup);
            Assert.False(objAdapter.getSurfaceGroupID(41, nID, ref lstGroupID));

            gw_group_info objDefault = new gw_group_info();
            Assert.True(objAdapter.getSurfaceDefaultGroupInfo(41, ref objDefault));
            // The surface is put back into the Default group before deletion. The direct count
            // afterwards checks that deleteSurface also removes its group relation rows.
            Assert.True(objAdapter.addSurfaceIntoGroup(41, objDefault.m_nGroupID, nID));
            Assert.True(objAdapter.deleteSurface(41, nID));
            Assert.False(objAdapter.getSurfaceInfo(41, ref lstInfo));
            Assert.Equal(0L, TestDatabase.scalar("select count(*) from surfattribdata_group_relation41", "gwt24_surface"));

            // 不存在的表面属性
            Assert.False(objAdapter.getSurfaceInfo(41, nID, ref objInfo));
            // The grid read fails for an ID that no longer exists.
            Assert.False(objAdapter.getSurfaceData(41, nID, ref arrX, ref arrY, ref arrZ, ref arrAttr));

            // 名称为空的行读不出，连接照常可用
            TestDatabase.exec("alter table surfaceattri41 modify name varchar(128) null;" +
                "insert into surfaceattri41 (surveyid, name, min_inline, max_inline, min_crossline, max_crossline) values (41, NULL, 1, 1, 1, 1)", "gwt24_surface");
            Assert.False(objAdapter.getSurfaceInfo(41, ref lstInfo));
            Assert.True(objAdapter.getSurfaceDefaultGroupInfo(41, ref objDefault));
        }

        [Fact]
        public void Surface_model_reads_the_created_grid_and_its_histogram()
        {
            int nProjectID, nGroupID;
            double[,] arrX, arrY, arrZ;
            float[,] arrAttr;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject("gwt24_surfload", out nProjectID);
            int nID = createSurface(objAdapter, nProjectID, out nGroupID, out arrX, out arrY, out arrZ, out arrAttr).m_nID;

            GW_Surface objSurface = new GW_Surface();
            objSurface.SurveyID = 41;
            // m_refSurfaceInfo is filled by ref and must be set before readAttrData, which loads
            // the grid for that surface.
            Assert.True(objAdapter.getSurfaceInfo(41, nID, ref objSurface.m_refSurfaceInfo));
            objSurface.readAttrData();
            Assert.Equal(arrX, objSurface.m_refXData);
            Assert.Equal(arrY, objSurface.m_refYData);
            Assert.Equal(arrZ, objSurface.m_refZData);
            Assert.Equal(arrAttr, objSurface.m_refAttrData);
            float fValue = 0;
            // Inline 104, crossline 1003 is cell [2,3], which holds 2*10+3 = 23.
            Assert.True(objSurface.getAttrData(104, 1003, ref fValue));
            Assert.Equal(23f, fValue);
            // Inline 102, crossline 1002 is the invalid cell, so the lookup returns false.
            Assert.False(objSurface.getAttrData(102, 1002, ref fValue));
            // Of the 12 cells, the one with the invalid value is left out, which leaves 11 counts.
            Assert.Equal(11f, objSurface.getHistogramData().CountData.Sum());
        }
    }
}
