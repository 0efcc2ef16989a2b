/*
 * Exercises the MySQL-backed GW_Database well-header calls against a separate project database for
 * each test. Each test starts from openWithWells, which creates the project and imports three
 * caret-delimited well records. wellID then finds the IDs the import assigned by looking up each
 * name. Group membership is added with raw SQL into the project-suffixed group tables. The
 * assertions cover the overloads that take a project ID and those that use the open project, then
 * edits, renames and deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GW_Model;
using GW_Util;
using SEWPF.DataManager.Info;
using Xunit;

namespace GW_Model.Tests
{
    // MySQL后端：井头的导入、浏览、修改和删除
    public class MySqlWellTests
    {
        // 导入三口井：W1、W2 为油井（类别1），W3 未分类
        private static GW_Database openWithWells(string strDBName, out int nProjectID)
        {
            // Returns the database and the new project's ID, which every import and project-scoped
            // query below is keyed by; each test passes its own database name.
            GW_Database objDB = TestDatabase.openMySqlProject(strDBName, out nProjectID);
            string strErr;
            // Records are split by '|' and fields by '^'; the reads below show field 1 is the
            // name, field 3 the X coordinate, field 5 the datum and field 7 the final depth, so W3
            // gets datum 1220 and final TD 3200. strErr becomes the failure message.
            Assert.True(objDB.importWellHeadInfo(nProjectID,
                "W1^1^500100.5^4000200.25^1200^-^3000|W2^1^500300^4000400^1210^-^3100|W3^0^500500^4000600^1220^-^3200", out strErr), strErr);
            return objDB;
        }

        private static int wellID(GW_Database objDB, int nProjectID, string strName)
        {
            string strErr;
            // Single throws if the name is missing or repeated, so a bad import fails the caller
            // here instead of yielding a wrong ID.
            return objDB.getWellHeadInfo(nProjectID, out strErr).Single(x => x.WellName == strName).WellID;
        }

        [Fact]
        public void Browse_wells_by_project_category_and_group()
        {
            int nProjectID;
            GW_Database objDB = openWithWells("gwt_wellbrowse", out nProjectID);
            int nW1 = wellID(objDB, nProjectID, "W1");
            int nW3 = wellID(objDB, nProjectID, "W3");
            // Table names take the project ID as a suffix, e.g. project 12 gives wellgroup12;
            // group 5 links W1 and W3 only, leaving W2 out of the group queries.
            TestDatabase.exec(string.Format("insert into wellgroup{0} (id, name) values (5, 'G5');" +
                "insert into wellgroup_well_relation{0} (well_id, wellgroup_id) values ({1}, 5), ({2}, 5)", nProjectID, nW1, nW3), "gwt_wellbrowse");

            List<gw_well_header_info> lstWell = new List<gw_well_header_info>();
            // This overload reads the project opened by openWithWells; lstWell is passed by ref
            // and refilled by each call.
            Assert.True(objDB.getWells(ref lstWell));
            Assert.Equal(3, lstWell.Count);
            gw_well_header_info objW3 = lstWell.Single(x => x.m_nID == nW3);
            // Category 0 in the import reads back as -1 for the unclassified W3.
            Assert.Equal(-1, objW3.m_nCategoryID);
            Assert.Equal(3200f, objW3.m_fFinalTD);
            Assert.True(objDB.getWellInfo(ref lstWell));
            Assert.Equal(3, lstWell.Count);

            gw_well_header_info objInfo = new gw_well_header_info();
            Assert.True(objDB.getWellInfo(nW1, ref objInfo));
            Assert.Equal("W1", objInfo.m_strName);
            Assert.Equal(1200f, objInfo.m_fDatum);
            // The overload with the project ID is the one checked here for the category.
            Assert.True(objDB.getWellInfo(nProjectID, nW1, ref objInfo));
            Assert.Equal(1, objInfo.m_nCategoryID);
            // An ID no well has gives false rather than an exception.
            Assert.False(objDB.getWellInfo(9999, ref objInfo));

            // Names are sorted before comparing because the query's row order is not asserted.
            Assert.True(objDB.getWellInfoInCategory(1, ref lstWell));
            Assert.Equal(new[] { "W1", "W2" }, lstWell.Select(x => x.m_strName).OrderBy(x => x));
            Assert.True(objDB.getWellInfoInCategory(nProjectID, 1, ref lstWell));
            Assert.Equal(2, lstWell.Count);

            Assert.True(objDB.getWellInfoInGroup(5, ref lstWell));
            Assert.Equal(new[] { "W1", "W3" }, lstWell.Select(x => x.m_strName).OrderBy(x => x));
            Assert.True(objDB.getWellInfoInGroup(nProjectID, 5, ref lstWell));
            Assert.Equal(2, lstWell.Count);

            List<gw_well_category_info> lstCategory = new List<gw_well_category_info>();
            Assert.True(objDB.getWellCategoryInfo(ref lstCategory));
            // Contains is used because the category table may hold more rows than category 1.
            Assert.Contains(lstCategory, x => x.m_nID == 1 && x.m_strName == "油井");
            List<gw_well_group_info> lstGroup = new List<gw_well_group_info>();
            Assert.True(objDB.getWellGroupInfo(ref lstGroup));
            // Single requires G5 to be the only group in the project.
            Assert.Equal("G5", lstGroup.Single().m_strName);
            gw_well_group_info objGroup = new gw_well_group_info();
            Assert.True(objDB.getWellGroupInfo(5, ref objGroup));
            Assert.Equal("G5", objGroup.m_strName);

            string strErr;
            List<WellLoaderInfo> lstHead = objDB.getWellHeadInfo(nProjectID, out strErr);
            // X is compared as a double to three decimal places.
            Assert.Equal(500100.5, lstHead.Single(x => x.WellID == nW1).X, 3);
            WellPathInfo objPath = objDB.getFirstWellPathInfo(nProjectID, "W1", out strErr);
            Assert.Equal(nW1, objPath.WellId);
            Assert.Equal(0, objPath.No);
            // "w1" matches W1 regardless of case and "nosuch" is dropped; the result is "id^name"
            // pairs joined by '|'.
            string strIDs = objDB.getWellIdInfoByNames(nProjectID, "w1,W3,nosuch", out strErr);
            Assert.Equal(new[] { nW1 + "^W1", nW3 + "^W3" }, strIDs.Split('|').OrderBy(x => x));
        }

        [Fact]
        public void Wells_of_another_project_are_read_from_that_project()
        {
            int nProjectA;
            GW_Database objDB = openWithWells("gwt_wellproj", out nProjectA);
            string strErr;
            // createProject returns the new ID; project B gets a single well so its results cannot
            // be confused with project A's three.
            int nProjectB = objDB.createProject("B", "/b", "", "", out strErr);
            objDB.importWellHeadInfo(nProjectB, "B1^1^1^2^3^-^4", out strErr);

            List<gw_well_header_info> lstWell = new List<gw_well_header_info>();
            // Passing nProjectB reads B's wells although the database was opened on project A.
            Assert.True(objDB.getWells(nProjectB, ref lstWell));
            Assert.Equal("B1", lstWell.Single().m_strName);
            Assert.True(objDB.getWellInfoInCategory(nProjectB, 1, ref lstWell));
            Assert.Equal("B1", lstWell.Single().m_strName);
        }

        [Fact]
        public void Import_update_rename_and_delete_well_headers()
        {
            int nProjectID;
            GW_Database objDB = openWithWells("gwt_welledit", out nProjectID);
            string strErr;
            // 重名、字段不足和带 delete 的记录被跳过
            Assert.True(objDB.importWellHeadInfo(nProjectID, "W1^1^0^0^0^-^0|W4^1^2^3|drop; delete^0^0^0^0^-^0", out strErr));
            Assert.Equal(3, objDB.getWellHeadInfo(nProjectID, out strErr).Count);
            int nW2 = wellID(objDB, nProjectID, "W2");

            // WellID picks the row to change; the reads below show BE sets the datum and StopDept
            // the final TD.
            WellLoaderInfo objLoader = new WellLoaderInfo { WellID = nW2, WellName = "W2a", X = 1.5, Y = 2.5, BE = 99, StopDept = 4000 };
            Assert.True(objDB.updateWellHeadInfo(nProjectID, objLoader, out strErr));
            gw_well_header_info objInfo = new gw_well_header_info();
            objDB.getWellInfo(nW2, ref objInfo);
            Assert.Equal("W2a", objInfo.m_strName);
            Assert.Equal(4000f, objInfo.m_fFinalTD);
            Assert.Equal(99f, objInfo.m_fDatum);

            Assert.True(objDB.isExistedWell("W2a"));
            // Renaming changes the name isExistedWell searches, so the old name stops matching.
            Assert.True(objDB.renameWell(nW2, "W2b"));
            Assert.False(objDB.isExistedWell("W2a"));
            Assert.True(objDB.isExistedWell("W2b"));

            // The same loader is reused; its WellID still points at the renamed W2, so W1 and W3
            // remain.
            Assert.True(objDB.deleteWellHeadInfo(nProjectID, objLoader, out strErr), strErr);
            Assert.False(objDB.isExistedWell("W2b"));
            Assert.Equal(2, objDB.getWellHeadInfo(nProjectID, out strErr).Count);
        }
    }
}
