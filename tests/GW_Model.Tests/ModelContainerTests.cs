/*
 * Exercises the model containers in memory, with no database involved. The first test serializes
 * three data nodes into child elements of one XML root. It then reparses the document's text and
 * checks each node's namespace, classname, name and Type attributes. The second test fills well
 * groups, annotations, well tops, fault planes, cross polygons and cross lines, then queries and
 * empties them. This pins down how each container adds, finds, clones and removes its items,
 * including duplicates and out-of-range indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using GW_Model;
using GW_Util;
using Xunit;

namespace GW_Model.Tests
{
    // 模型树节点写入XML，内存中的显示集合（任务44）
    public class ModelContainerTests
    {
        [Fact]
        public void Model_nodes_are_written_to_XML_with_namespace_class_name_and_type()
        {
            XmlDocument objDoc = new XmlDocument();
            XmlElement objRoot = objDoc.CreateElement("Model");
            objDoc.AppendChild(objRoot);
            GW_WellLog objLog = new GW_WellLog();
            objLog.setName("GR");
            GW_WellConclusionData objConclusion = new GW_WellConclusionData();
            objConclusion.setName("解释结论");
            objConclusion.setType("油气显示");
            // The three nodes differ on purpose: a named log, a conclusion with both a name and a
            // type set, and tops left with default values.
            GW_Data[] arrData = { objLog, objConclusion, new GW_WellTops() };
            foreach (GW_Data objData in arrData)
            {
                XmlElement objEle = objDoc.CreateElement("Node");
                // saveToXML writes its attributes onto the element it is given; the element is
                // attached to the root only afterwards.
                objData.saveToXML(objDoc, objEle);
                objRoot.AppendChild(objEle);
            }

            XmlDocument objRead = new XmlDocument();
            // Reloading from OuterXml checks that the attributes survive a round trip through
            // text, not only that they sit in the live DOM.
            objRead.LoadXml(objDoc.OuterXml);
            XmlNodeList lstNode = objRead.DocumentElement.ChildNodes;
            Assert.Equal(new[] { "GW_Model", "GW_WellLog", "GR" }, new[] { lstNode[0].Attributes["namespace"].Value,
                lstNode[0].Attributes["classname"].Value, lstNode[0].Attributes["name"].Value });
            Assert.Equal("GW_WellConclusionData", lstNode[1].Attributes["classname"].Value);
            Assert.Equal("油气显示", lstNode[1].Attributes["Type"].Value);
            // The log node must carry no Type attribute, so Type is expected only on nodes that
            // have a type set.
            Assert.Null(lstNode[0].Attributes["Type"]);
            Assert.Equal("GW_WellTops", lstNode[2].Attributes["classname"].Value);
        }

        [Fact]
        public void Containers_add_find_and_remove_their_items()
        {
            GW_WellGroup objGroup = new GW_WellGroup();
            // Id 7 is added twice, giving the group two wells with the same id.
            foreach (int nID in new[] { 7, 8, 7 })
            {
                GW_Well objWell = new GW_Well();
                gw_well_header_info objHeader = new gw_well_header_info();
                objHeader.m_nID = nID;
                objHeader.m_strName = "W" + nID;
                objWell.m_refWellHeader.setWellHeader(objHeader);
                objGroup.addWell(objWell);
            }
            // removing by id removes every well of that id
            objGroup.removeWell(7);
            Assert.Equal(1, objGroup.count());
            Assert.Equal("W8", objGroup.getWell(0).m_refWellHeader.name());
            // An index past the end returns null rather than throwing.
            Assert.Null(objGroup.getWell(1));

            GW_Annotation objAnnotation = new GW_Annotation();
            objAnnotation.addAnnotationData(new gw_annotation_data());
            objAnnotation.addAnnotationData(new gw_annotation_data());
            // Ids are assigned when an item is added, so the test reads the first one instead of
            // assuming a start value; the next add is expected to get that id plus one.
            int nFirst = objAnnotation.DataSource[0].m_nID;
            Assert.Equal(nFirst + 1, objAnnotation.DataSource[1].m_nID);
            // Removal is by annotation id, not by index; the survivor then moves to index 0.
            objAnnotation.removeAnnotationData(nFirst);
            Assert.Equal(nFirst + 1, objAnnotation.DataSource[0].m_nID);
            Assert.Equal(1, objAnnotation.getAnnotationDataCount());

            GW_WellTops objTops = new GW_WellTops();
            objTops.setName("井分层");
            foreach (int nSurf in new[] { 3, 5 })
            {
                gw_well_top_data objTop = new gw_well_top_data();
                objTop.m_nPickSurfID = nSurf;
                // Depth is the surface id times 100, so surface 5 gets depth 500, as checked
                // below.
                objTop.m_fDepth = nSurf * 100;
                objTops.addTops(objTop);
            }
            // The clone is taken before clearTops, so the finds below only pass if the copy does
            // not share the original's list of tops.
            GW_WellTops objCopy = (GW_WellTops)objTops.clone();
            objTops.clearTops();
            gw_well_top_data objFound;
            Assert.True(objCopy.getTopsByPickSurfID(5, out objFound));
            Assert.Equal(500f, objFound.m_fDepth);
            // Surface 4 was never added, so the lookup returns false.
            Assert.False(objCopy.getTopsByPickSurfID(4, out objFound));
            Assert.Equal("井分层", objCopy.name());

            GW_FaultPlaneGroup objPlanes = new GW_FaultPlaneGroup();
            GW_FaultPlane objPlane = new GW_FaultPlane();
            objPlanes.addFaultPlane(new GW_FaultPlane());
            objPlanes.addFaultPlane(objPlane);
            // Removal is by reference: only objPlane goes, and the other new plane stays at index
            // 0.
            objPlanes.removeFaultPlane(objPlane);
            Assert.Equal(1, objPlanes.count());
            Assert.Null(objPlanes.getFaultPlane(1));

            GW_CrossPolygons objPolygons = new GW_CrossPolygons();
            gw_cross_polygon objPolygon = new gw_cross_polygon();
            objPolygons.addCrossPolygon(objPolygon);
            objPolygons.removeCrossPolygon(objPolygon);
            // Removing the only polygon leaves index 0 empty, so the getter returns null.
            Assert.Null(objPolygons.getCrossPolygon(0));

            // 每条交会线各是一条：两条都保留，同一条不重复加入，可删去一条
            GW_CrossLines objLines = new GW_CrossLines();
            gw_cross_line objLine = new gw_cross_line();
            objLines.addCrossLine(objLine);
            objLines.addCrossLine(new gw_cross_line());
            objLines.addCrossLine(objLine);
            Assert.Equal(2, objLines.DataSource.Count);
            objLines.removeCrossLine(objLine);
            // The line left over is the second, separately created one.
            Assert.NotSame(objLine, objLines.DataSource.Single());
        }
    }
}
