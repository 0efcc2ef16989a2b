/*
 * Tests prestack dataset groups through the adapter on survey 41. openSurvey inserts three
 * datasets directly as rows. The first test builds group G, reads datasets back by group name,
 * group id and dataset type, and renames groups and datasets. It then empties and deletes the
 * group, and checks that deleting a dataset also drops its group links. A "Default" group is
 * listed next to G. The second test checks that calls naming an absent group, dataset or link
 * return false.
 */
using System.Collections.Generic;
using System.Linq;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // 适配器以MySQL服务连接：叠前数据集的组、按组读出、改名与删除
    public class MySqlPrestackGroupTests
    {
        // 工区41中三个叠前数据集（类型1: cmp、cmp2，类型2: angle），由库外的加载程序写入
        private static GW_DatabaseAdapter openSurvey(string strDBName)
        {
            int nProjectID;
            GW_DatabaseAdapter objAdapter = TestDatabase.openAdapterProject(strDBName, out nProjectID);
            OracleTestData.addSurvey(objAdapter, nProjectID, 41, "S41", 1);
            // Three rows: ids 1 and 3 have type 1, and id 2 has type 2.
            TestDatabase.exec("insert into binid_preseismicdataset41 (id, name, path, type, inline_start, xline_start) values " +
                "(1, 'cmp', '/p/1', 1, 100, 200), (2, 'angle', '/p/2', 2, 100, 200), (3, 'cmp2', '/p/3', 1, 100, 200)", strDBName);
            return objAdapter;
        }

        private static string names(List<gw_prestack_seismic_info> lstInfo)
        {
            // Names are sorted before joining, so the comparisons ignore the order the database
            // returns them in.
            return string.Join(",", lstInfo.Select(x => x.m_strName).OrderBy(x => x));
        }

        [Fact]
        public void Prestack_data_sets_are_grouped_read_by_group_renamed_and_deleted()
        {
            GW_DatabaseAdapter objAdapter = openSurvey("gwt23_pregroup");
            gw_group_info objGroup;
            // The created group, with its id, comes back through the out parameter.
            Assert.True(objAdapter.addPrestackSeismicGroup(41, "G", out objGroup));
            int nGroupID = objGroup.m_nGroupID;
            Assert.True(objAdapter.addPrestackSeismicIntoGroup(41, nGroupID, 1));
            Assert.True(objAdapter.addPrestackSeismicIntoGroup(41, nGroupID, 2));

            List<gw_prestack_seismic_info> lstInfo = new List<gw_prestack_seismic_info>();
            Assert.True(objAdapter.getPrestackSeismicInfoOfGroup(41, "G", ref lstInfo));
            Assert.Equal("angle,cmp", names(lstInfo));
            Assert.True(objAdapter.getPrestackSeismicInfoOfGroup(41, nGroupID, ref lstInfo));
            Assert.Equal("angle,cmp", names(lstInfo));
            // Filtering G by type 2 leaves angle, and filtering by type 1 below leaves cmp.
            Assert.True(objAdapter.getPrestackSeismicInfoOfGroup(41, 2, "G", ref lstInfo));
            Assert.Equal("angle", names(lstInfo));
            Assert.True(objAdapter.getPrestackSeismicInfoOfGroup(41, 1, nGroupID, ref lstInfo));
            Assert.Equal("cmp", names(lstInfo));

            List<string> lstGroup = new List<string>();
            Assert.True(objAdapter.getPrestackSeismicGroupInfo(41, ref lstGroup));
            Assert.Equal(new[] { "Default", "G" }, lstGroup);
            // Given a dataset id, this lists the groups that contain it: dataset 1 is only in G.
            Assert.True(objAdapter.getPrestackSeismicGroupInfo(41, 1, ref lstGroup));
            Assert.Equal(new[] { "G" }, lstGroup);
            List<gw_group_info> lstGroupInfo = new List<gw_group_info>();
            Assert.True(objAdapter.getPrestackSeismicGroupInfo(41, 2, ref lstGroupInfo));
            Assert.Equal(nGroupID, lstGroupInfo.Single().m_nGroupID);
            gw_group_info objDefault = new gw_group_info();
            Assert.True(objAdapter.getPrestackSeismicDefaultGroupInfo(41, ref objDefault));
            Assert.Equal("Default", objDefault.m_strGroupName);

            Assert.True(objAdapter.renamePrestackSeismicGroup(41, nGroupID, "H"));
            Assert.True(objAdapter.isExistedPrestackSeismicGroup(41, "H"));
            Assert.False(objAdapter.isExistedPrestackSeismicGroup(41, "G"));
            Assert.True(objAdapter.renamePrestackSeismic(41, 1, "cmp_new"));
            Assert.True(objAdapter.isExistedPrestackSeismic(41, "cmp_new"));
            Assert.False(objAdapter.isExistedPrestackSeismic(41, "cmp"));

            // 移出组、移出所有组、清空、删组
            Assert.True(objAdapter.removePrestackSeismicFromGroup(41, nGroupID, 2));
            // Dataset 2 is now in no group, so the lookup returns false.
            Assert.False(objAdapter.getPrestackSeismicGroupInfo(41, 2, ref lstGroupInfo));
            Assert.True(objAdapter.addPrestackSeismicIntoGroup(41, nGroupID, 3));
            // Dataset 3 is taken out of every group, so H still holds only dataset 1, now named
            // cmp_new.
            Assert.True(objAdapter.removePrestackSeismicFromAllGroup(41, 3));
            Assert.True(objAdapter.getPrestackSeismicInfoOfGroup(41, "H", ref lstInfo));
            Assert.Equal("cmp_new", names(lstInfo));
            Assert.True(objAdapter.clearPrestackSeismicOfGroup(41, nGroupID));
            // After clearPrestackSeismicOfGroup the group is empty, so listing its datasets
            // returns false.
            Assert.False(objAdapter.getPrestackSeismicInfoOfGroup(41, nGroupID, ref lstInfo));
            Assert.True(objAdapter.deletePrestackSeismicGroup(41, nGroupID));
            Assert.True(objAdapter.getPrestackSeismicGroupInfo(41, ref lstGroup));
            Assert.Equal(new[] { "Default" }, lstGroup);

            // 删除数据集，同时移出其所在的组
            string strErr;
            // Dataset 1 is put in Default first, so the delete below must also remove its relation
            // row.
            Assert.True(objAdapter.addPrestackSeismicIntoGroup(41, objDefault.m_nGroupID, 1));
            Assert.True(objAdapter.deletePrestackSeismicInfo(41, 1, out strErr));
            // angle and cmp2 remain after dataset 1 is deleted.
            Assert.True(objAdapter.getPrestackSeismicInfo(41, ref lstInfo));
            Assert.Equal("angle,cmp2", names(lstInfo));
            // No link rows may remain in the relation table.
            Assert.Equal(0L, TestDatabase.scalar("select count(*) from preseisdata_group_relation41", "gwt23_pregroup"));
        }

        [Fact]
        public void Prestack_group_calls_on_a_name_or_id_that_is_not_there_return_false()
        {
            GW_DatabaseAdapter objAdapter = openSurvey("gwt23_pregroup_err");
            string strErr;
            List<gw_prestack_seismic_info> lstInfo = new List<gw_prestack_seismic_info>();
            // Each call names a group, dataset or link that does not exist and must return false.
            Assert.False(objAdapter.getPrestackSeismicInfoOfGroup(41, 1, "none", ref lstInfo));
            Assert.False(objAdapter.getPrestackSeismicInfoOfGroup(41, 99, ref lstInfo));
            Assert.False(objAdapter.isExistedPrestackSeismic(41, "none"));
            Assert.False(objAdapter.renamePrestackSeismic(41, 99, "x"));
            Assert.False(objAdapter.deletePrestackSeismicInfo(41, 99, out strErr));
            Assert.False(objAdapter.addPrestackSeismicIntoGroup(41, 99, 1));
            Assert.False(objAdapter.renamePrestackSeismicGroup(41, 99, "x"));
            Assert.False(objAdapter.deletePrestackSeismicGroup(41, 99));
            // Dataset 99 was never in group 1.
            Assert.False(objAdapter.removePrestackSeismicFromGroup(41, 1, 99));
        }
    }
}
