/*
 * Gives the whole process one shared gateway to project, survey, seismic, horizon, surface, well,
 * polygon, wavelet, model, cross-plot, conclusion, velocity-spectrum and path-line records kept in
 * an Oracle or MySQL store. The single instance holds one GW_Database backend: the constructor
 * makes an Oracle one, and openConnect replaces it when the service asks for the other type.
 * Nearly every public method forwards its arguments unchanged to the backend method of the same
 * name. When no backend object exists, these methods return false, null, -1, 0 or an empty string
 * instead. A few methods add logic of their own: getAllProjectList switches through every database
 * and then restores the current one, the inline, xline and path readers open a cube through a
 * native reader and reshape its flat float buffer into a trace-by-sample grid, the surface info
 * readers first check for a per-survey table, and the time-depth and culture-polygon modify
 * methods delete a record and then add it again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GW_Util;
using System.Drawing;
using System.Windows.Forms;
using NWGIBaseObj.Item;
using System.Data.Odbc;
using SEWPF.DataManager.Info;
using MyDataRow = SEWPF.DataManager.Info.SPSPagedCollectionView.MyDataRow;
using WellManageInfo = SEWPF.DataManager.Info.WellManagementInfo.WellManageInfo;
using WellPathLoadInfoTwo = SEWPF.DataManager.Info.WellPathObjInfo.WellPathLoadInfoTwo;

namespace GW_Model
{
    /// <summary>
    /// Singleton facade over one GW_Database backend, reached only through instance() because the
    /// constructor is private. Each forwarding method tests the backend for null before using it,
    /// so a forward never dereferences a missing backend; instead it returns a neutral value that
    /// callers must check.
    /// </summary>
    public class GW_DatabaseAdapter
    {
        /// <summary>
        /// Lazily created shared adapter; it is assigned only inside the locked block in
        /// instance().
        /// </summary>
        private static GW_DatabaseAdapter m_refInstance = null;
        /// <summary>
        /// Backend that receives every forwarded call. It starts as the Oracle database made in the
        /// constructor, and openConnect swaps it when the requested type differs, so any state the
        /// old backend held (database name, opened project, error text) is left behind with it.
        /// </summary>
        private GW_Database m_refDatabase = null;

        /// <summary>
        /// Private, so callers can obtain an adapter only through instance(). Oracle is the default
        /// backend until openConnect is given a service whose type is MySQL.
        /// </summary>
        private GW_DatabaseAdapter()
        {
            m_refDatabase = GW_DatabaseFactory.createDatabase(GW_DATABASE_TYPE.ORACLE);
        }

        /// <summary>
        /// Lock object that serialises the first creation of m_refInstance.
        /// </summary>
        private static readonly object locker = new object();
        /// <summary>
        /// Double-checked creation. The outer null test avoids taking the lock once the adapter
        /// exists. The inner test stops two threads that both passed the outer test from each
        /// building an adapter, so only one is ever stored.
        /// </summary>
        public static GW_DatabaseAdapter instance()
        {
            if (m_refInstance == null)
            {
                lock (locker)
                {
                    if (m_refInstance == null)
                    {
                        m_refInstance = new GW_DatabaseAdapter();
                    }
                }
            }
            return m_refInstance;
        }

        /// <summary>
        /// With no backend the call does nothing. getAllProjectList reads this name back through
        /// getDataBaseName so it can return the connection to it after scanning.
        /// </summary>
        public void setDataBaseName(string strName)
        {
            if (m_refDatabase != null)
            {
                m_refDatabase.setDataBaseName(strName);
            }
        }

        /// <summary>
        /// Returns null when no backend exists; getAllProjectList passes that value straight back
        /// to changeDatabase when it restores the connection.
        /// </summary>
        public string getDataBaseName()
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getDataBaseName();
            }
            return null;
        }

        /// <summary>
        /// Both failure paths show a modal message box and then return false: one when the backend
        /// reports it could not open the project, one when there is no backend at all. A successful
        /// open shows nothing.
        /// </summary>
        public bool openProject(string strProjectID)
        {
            bool bOpened = false;
            if (m_refDatabase != null)
            {
               bOpened=  m_refDatabase.openProject(strProjectID);
               if (!bOpened)
               {
                   System.Windows.Forms.MessageBox.Show("连接服务器失败！");
               }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("数据库为空！");

            }
            return bOpened;
        }

        /// <summary>
        /// Null when no backend exists; otherwise this returns whatever project ID the backend
        /// recorded when openProject succeeded.
        /// </summary>
        public string getOpenedProjectID()
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getOpenedProjectID();
            }
            return null;
        }
        /// <summary>
        /// Chooses the backend type from the service. m_strDBType is lower-cased and compared with
        /// "mysql", and null is first turned into an empty string by ??. So "MySQL" or "MYSQL"
        /// selects MySQL, while "oracle", an empty value or null all select Oracle.
        /// </summary>
        public bool openConnect(gw_db_service refService)
        {
            //服务指明的数据库类型：MySQL，否则Oracle
            GW_DATABASE_TYPE enumType = "mysql" == (refService.m_strDBType ?? "").ToLower() ? GW_DATABASE_TYPE.MySQL : GW_DATABASE_TYPE.ORACLE;
            // Rebuilds the backend only when the requested type differs from the current object's
            // class, so reconnecting with the same type keeps the existing backend object. A null
            // backend does not count as MySQL: a MySQL request creates a backend, but an Oracle
            // request leaves it null and the method returns false.
            if ((enumType == GW_DATABASE_TYPE.MySQL) != (m_refDatabase is GW_MySqlDatabase))
            {
                m_refDatabase = GW_DatabaseFactory.createDatabase(enumType);
            }
            if (m_refDatabase != null)
            {
                // openConnect on the backend takes no arguments, so the service has to be stored
                // on it first; the backend reads its connection details from this field.
                m_refDatabase.m_refService = refService;
                return m_refDatabase.openConnect();
            }
            return false;
        }
        /// <summary>
        /// Exposes the backend's last error text through its m_strError field, or null when no
        /// backend exists. The value is whatever the backend last wrote there, not an error
        /// produced by this adapter.
        /// </summary>
        public string getError()
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.m_strError;
            }
            return null;
        }

        /// <summary>
        /// Switches the backend's current database. getAllProjectList uses this to visit each
        /// database in turn and then to switch back to the one that was current before.
        /// </summary>
        public bool changeDatabase(string strDB)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.changeDatabase(strDB);
            }
            return false;
        }

        /// <summary>
        /// Returns false without a backend; otherwise the backend's own result for creating the
        /// named database.
        /// </summary>
        public bool createDataBase(string strDB)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.createDataBase(strDB);
            }
            return false;
        }

        /// <summary>
        /// Does nothing when no backend exists, so calling it before openConnect or twice in a row
        /// goes through without an error on this side.
        /// </summary>
        public void closeConnect()
        {
            if (m_refDatabase != null)
            {
                m_refDatabase.closeConnect();
            }
        }

        /// <summary>
        /// False without a backend, so "database absent" and "no backend" look the same to callers.
        /// </summary>
        public bool existDB(string strDB)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.existDB(strDB);
            }
            return false;
        }

        /// <summary>
        /// Besides callers outside this class, the four getSurfaceInfo overloads use this as a
        /// guard; a missing backend makes it return false, which they treat as a missing table.
        /// </summary>
        public bool existTable(string strTableName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.existTable(strTableName);
            }
            return false;

        }
        /// <summary>
        /// errMsg first gets a default failure message, so the no-backend path that returns -1
        /// still reports something. On the backend path the backend's own out value replaces it.
        /// </summary>
        public int createProject(string name, string path, string area, string desc, out string errMsg)
        {
            errMsg = "项目创建失败！";
            if (m_refDatabase != null)
            {
                return m_refDatabase.createProject(name, path, area, desc, out errMsg);
            }
            return -1;
        }

        /// <summary>
        /// Deletes by numeric project ID; returns false when no backend exists.
        /// </summary>
        public bool deleteProject(int nProjectID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteProject(nProjectID);
            }
            return false;
        }

        #region 项目信息相关
        /// <summary>
        /// 获取所有已经创建的project
        /// </summary>
        /// <returns></returns>
        public Dictionary<gw_project_info, string> getAllProjectList()
        {
            // The current database name is saved before the loop because the loop switches the
            // shared connection to every database in turn, and the end of the method must put it
            // back.
            string opendbname = GW_DatabaseAdapter.instance().getDataBaseName();
            Dictionary<gw_project_info, string> dic = new Dictionary<gw_project_info, string>();
            // The candidate database names come from GW_DatabaseManager, not from this adapter's
            // backend. An empty list skips the loop, and the restore still runs.
            List<string> lstName = GW_Util.GW_DatabaseManager.instance().getDatabaseList();
            if (lstName.Count > 0)
            {
                foreach (string strName in lstName)
                {
                    // A database that cannot be switched to is skipped silently, and so is one
                    // whose project query returns false. The result therefore covers only
                    // databases that answered both calls.
                    if (GW_DatabaseAdapter.instance().changeDatabase(strName))
                    {
                        List<gw_project_info> lst = new List<gw_project_info>();
                        if (GW_DatabaseAdapter.instance().getProjectInfo(ref lst))
                        {
                            for (int i = 0; i < lst.Count; i++)
                            {
                                // Each project is keyed to the name of the database it was found
                                // in. Dictionary.Add, unlike the indexer, throws if an equal key
                                // is already present.
                                dic.Add(lst[i], strName);
                            }
                        }
                    }
                }
            }
            // Runs whatever the loop found, putting the connection back on the database saved at
            // the start. Its result is ignored, so a failed restore is not reported.
            GW_DatabaseAdapter.instance().changeDatabase(opendbname);
            return dic;
        }

        /// <summary>
        /// Built from the keys of getAllProjectList, so every call rescans every database. Two
        /// databases holding projects of the same name give that name twice in the list.
        /// </summary>
        public List<string> getAllProjectsName()
        {
            Dictionary<gw_project_info, string> dic = getAllProjectList();
            List<string> lstName = new List<string>();
            foreach (var item in dic.Keys)
            {
                lstName.Add(item.m_strName);
            }
            return lstName;
        }

        /// <summary>
        /// Relies on List.Contains, which uses default string equality: an exact, case-sensitive
        /// match. For example "Alpha" does not match an existing "alpha".
        /// </summary>
        public bool isExistedProject(string strName)
        {
            List<string> lstName = getAllProjectsName();
            return lstName.Contains(strName);
        }
        /// <summary>
        /// Returns an empty string rather than null when no backend exists, so callers can handle
        /// the result as text without a null check.
        /// </summary>
        public string getAllProjects()
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getAllProjects();
            }
            return "";
        }

        /// <summary>
        /// Returns an empty string without a backend, the same convention as getAllProjects.
        /// </summary>
        public string getAllSRIDs()
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getAllSRIDs();
            }
            return "";
        }

        /// <summary>
        /// 获取服务器相关信息
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public List<NWGIBaseObj.Item.ServerEntity> getServerInfo(out string errMsg)
        {
            // errMsg is cleared first because an out parameter must be assigned on every path,
            // including the no-backend path that returns null. Most methods below that take an
            // errMsg out parameter follow this pattern, and on those no-backend paths the message
            // stays empty.
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getServerInfo(out errMsg);
            }
            return null;
        }

        /// <summary>
        /// Fills the caller's list with every project the backend reports for the current database;
        /// getAllProjectList relies on this overload.
        /// </summary>
        public bool getProjectInfo(ref List<gw_project_info> lstProject)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getProjectInfo(ref lstProject);
            }
            return false;
        }

        /// <summary>
        /// Looks up one project by numeric ID and fills the caller's record through ref.
        /// </summary>
        public bool getProjectInfo(int nPrjID, ref gw_project_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getProjectInfo(nPrjID, ref objInfo);
            }
            return false;
        }
        /// <summary>
        /// Fills the record through ref without an ID, so it serves whichever project the backend
        /// treats as current.
        /// </summary>
        public virtual bool getProjectInfo(ref gw_project_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getProjectInfo(ref objInfo);
            }
            return false;

        }

        #endregion

        #region 工区信息相关
        #region 添加new survey
        /// <summary>
        /// Every survey geometry value passes through unchanged. This adapter does no range or
        /// consistency checks, so line minimums and maximums, increments, azimuths, origin, offsets
        /// and SRID reach the backend exactly as given.
        /// </summary>
        public bool addNewSeismicSurvey(int nProjectID, int nSurveyID, string strName, string strPath,
            int nInLineMin, int nInLineMax, int nXLineMin, int nXLineMax,
            float fInLineAzi, float fXLineAzi, float fCdpDis, float fLineDis,
            int nInLineNum, int nXLineNum, string strBoundary, int nInLineInc, int nXLineInc,
            float fOriX, float fOriY,
            string strSurveyYear, int nProjectType, int nSRID, float fDatum, float fReplaceVel,
            int nOffsetX, int nOffsetY, string strServerIP, out string errMsg)
        {
            // Cleared so the out parameter has a value when the method returns false for lack of a
            // backend.
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.addNewSeismicSurvey(nProjectID, nSurveyID, strName, strPath,
                    nInLineMin, nInLineMax, nXLineMin, nXLineMax, fInLineAzi, fXLineAzi, fCdpDis,
                    fLineDis,nInLineNum, nXLineNum, strBoundary, nInLineInc, nXLineInc,
                    fOriX, fOriY, strSurveyYear, nProjectType, nSRID, fDatum, fReplaceVel,
                    nOffsetX, nOffsetY, strServerIP, out errMsg);
            }
            return false;
        }
        #endregion

        #region 删除survey
        /// <summary>
        /// Deletes by survey ID only. Whether dependent seismic, horizon or surface records go with
        /// it is up to the backend; this adapter calls nothing else.
        /// </summary>
        public bool deleteSurvey(int nSurveyID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteSurvey(nSurveyID);
            }
            return false;
        }
        #endregion

        #region 获取survey信息
        /// <summary>
        /// Survey list overloads: this one filters by project, the next takes every survey, and the
        /// two after it keep only 3D or only 2D surveys.
        /// </summary>
        public bool getSurveyInfo(int nProjectID, ref List<gw_survey_info> lstSurveyInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurveyInfo(nProjectID, ref lstSurveyInfo);
            }
            return false;
        }
        public bool getSurveyInfo(ref List<gw_survey_info> lstSurveyInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurveyInfo(ref lstSurveyInfo);
            }
            return false;


        }

        public bool get3DSurveyInfo(ref List<gw_survey_info> lstSurveyInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.get3DSurveyInfo(ref lstSurveyInfo);
            }
            return false;
        }

        public bool get2DSurveyInfo(ref List<gw_survey_info> lstSurveyInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.get2DSurveyInfo(ref lstSurveyInfo);
            }
            return false;
        }

        /// <summary>
        /// Single-survey lookup by ID, filling the caller's record through ref.
        /// </summary>
        public bool getSurveyInfo(int nSurveyID, ref gw_survey_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurveyInfo(nSurveyID, ref objInfo);
            }
            return false;
        }

        /// <summary>
        /// Checks a name for use as a survey name, without a project or survey scope argument.
        /// </summary>
        public bool isExistedSurvey(string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedSurvey(strName);
            }
            return false;
        }
        #endregion

        #region 修改survey
        /// <summary>
        /// Renames by survey ID. A name clash is not checked here; isExistedSurvey is the separate
        /// check.
        /// </summary>
        public bool renameSurvey(int nSurveyID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameSurvey(nSurveyID, strNewName);
            }
            return false;
        }

        public bool updateSurveyNotes(int nSurveyID, string strNotes)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateSurveyNotes(nSurveyID, strNotes);
            }
            return false;
        }


        /// <summary>
        /// Marks a survey active or inactive; getActiveSurvey and getActiveSurveyID read that
        /// status back.
        /// </summary>
        public bool updateSurveyActiveStatus(int nSurveyID, bool bActive)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateSurveyActiveStatus(nSurveyID, bActive);
            }
            return false;
        }

        /// <summary>
        /// Fills the record for the survey the backend marks active.
        /// </summary>
        public bool getActiveSurvey(ref gw_survey_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getActiveSurvey(ref objInfo);
            }
            return false;
        }

        /// <summary>
        /// -1 stands for "no backend", so callers cannot tell it apart from a backend that also
        /// reports -1 for "no active survey".
        /// </summary>
        public int getActiveSurveyID()
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getActiveSurveyID();
            }
            return -1;
        }

        /// <summary>
        /// Datum and fill velocity are doubles here, while addNewSeismicSurvey takes the datum and
        /// replacement velocity as floats.
        /// </summary>
        public bool updateSurveyDatum(int nSurveyID, double fDatum,double fFillVelo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateSurveyDatum(nSurveyID, fDatum,fFillVelo);
            }
            return false;
        }
        #endregion
        #endregion

        #region 地震数据相关
        #region 地震数据信息相关
        #region 地震数据列表信息
        /// <summary>
        /// Seismic list overloads: all volumes of a survey, volumes in a group given by ID, or
        /// volumes in a group given by name.
        /// </summary>
        public bool getSeismicInfo(int nSurveyID, ref List<gw_seismic_info> lstSeismicInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSeismicInfo(nSurveyID, ref lstSeismicInfo);
            }
            return false;
        }

        public bool getSeismicInfo(int nSurveyID, int nGroupID, ref List<gw_seismic_info> lstSeismicInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSeismicInfo(nSurveyID, nGroupID, ref lstSeismicInfo);
            }
            return false;
        }

        public bool getSeismicInfo(int nSurveyID, string strGroup, ref List<gw_seismic_info> lstSeismicInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSeismicInfo(nSurveyID, strGroup, ref lstSeismicInfo);
            }
            return false;
        }
        #endregion

        #region 地震数据信息
        /// <summary>
        /// Single-volume lookup. The three cube readers below depend on it for the file path, data
        /// index, trace length and line increments.
        /// </summary>
        public bool getSeismicInfo(int nSurveyID, int nSeismicID, ref gw_seismic_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSeismicInfo(nSurveyID, nSeismicID, ref objInfo);
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Notes are keyed by survey and volume ID together.
        /// </summary>
        public bool updateSeismicNotes(int nSurveyID, int nID, string strNotes)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateSeismicNotes(nSurveyID, nID, strNotes);
            }
            return false;
        }
        /// <summary>
        /// errMsg starts empty, and on the no-backend path it stays empty while the result is
        /// false.
        /// </summary>
        public bool deleteSeismicInfo(int nSurveyID, int nSeismicID, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteSeismicInfo(nSurveyID, nSeismicID, out errMsg);
            }
            return false;
        }

        /// <summary>
        /// Renames one volume within a survey; isExistedSeismic is the separate name check.
        /// </summary>
        public bool renameSeismic(int nSurveyID, int nID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameSeismic(nSurveyID, nID, strNewName);
            }
            return false;
        }

        /// <summary>
        /// Keyed by project ID rather than survey ID, unlike the other seismic info calls.
        /// </summary>
        public bool getSeismicProjectInfo(int nProjectID, ref List<gw_seismic_project_info> lstSeismicProjInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSeismicProjectInfo(nProjectID, ref lstSeismicProjInfo);
            }
            return false;
        }

        /// <summary>
        /// Every argument, including the byte array and the load parameter object, is handed to the
        /// backend unchanged. The IDs here are strings, unlike the int survey IDs used elsewhere.
        /// </summary>
        public bool addSeisDataSet(string se_id, string dataSetId, string dataName, string fileName,
            float maxvalidAmp, float minvalidAmp, float muteAmp, int maxBlockSize,
            GSeisLoadParameter pGSeisLoadParameter, byte[] aaaa, string notes, string path)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.addSeisDataSet(se_id, dataSetId, dataName, fileName,
                    maxvalidAmp, minvalidAmp, muteAmp, maxBlockSize,
                    pGSeisLoadParameter, aaaa, notes, path);
            }
            return false;
        }
        #endregion
        #region 读取seismic数据

        #region 读取地震道数据
        /// <summary>
        /// 读取原始地震数据道
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="nSeismicID"></param>
        /// <param name="nInLine"></param>
        /// <param name="nXLine"></param>
        /// <param name="refTraceData"></param>
        /// <returns></returns>
        public bool readSeismicData(int nSurveyID, int nSeismicID, int nInLine, int nXLine, ref float[] refTraceData)
        {
            // The volume record supplies the cube path, the data index used as the cube ID and the
            // trace length. A failed lookup ends the read before any file is opened, and
            // refTraceData is left untouched.
            gw_seismic_info objInfo = new gw_seismic_info();
            if (!getSeismicInfo(nSurveyID, nSeismicID, ref objInfo))
            {
                return false;
            }
            string strDataPath = objInfo.m_strPath;
            // The native reader identifies a cube by the decimal text of m_nDataIdx; for example
            // an index of 12 is passed as "12" together with the path.
            string strID = objInfo.m_nDataIdx.ToString();

            // A new reader per call, so no cube stays open between reads. Each of the three
            // readers after this one follows the same open, read, close order.
            PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus cubePlayer = new PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus();
            bool bOpenCube = cubePlayer.open(strID, strDataPath);
            if (!bOpenCube)
            {
                return false;
            }
            // The caller's array is filled in place. This method does not allocate it, so the
            // caller sizes it, and the record's trace length is passed as the number of samples to
            // read.
            bool bGetData = cubePlayer.readSeismicTraceData(nInLine, nXLine, refTraceData, objInfo.m_nTraceLength);
            // Closed before the result is tested, so the cube is released after a successful read
            // and after a failed one. An open failure has already returned above.
            cubePlayer.close();
            // The two returns here amount to returning bGetData.
            if (!bGetData)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 读取inline
        /// <summary>
        /// 读取inline
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="nSeismicID"></param>
        /// <param name="nInLine"></param>
        /// <param name="refInLineData">[nTraceNum][nTraceLenth]</param>
        /// <param name="nStartXLine">起始xline号</param>
        /// <param name="nEndXLine">终止xline号</param>
        /// <returns></returns>
        public bool readInLineSeismicData(int nSurveyID, int nSeismicID, int nInLine, ref float[,] refInLineData,
            int nStartXLine, int nEndXLine)
        {
            // The volume record gives the cube location plus the xline step and trace length used
            // to size the buffer; a failed lookup returns false with refInLineData unchanged.
            gw_seismic_info objInfo = new gw_seismic_info();
            if (!getSeismicInfo(nSurveyID, nSeismicID, ref objInfo))
            {
                return false;
            }
            string strDataPath = objInfo.m_strPath;
            string strID = objInfo.m_nDataIdx.ToString();

            PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus cubePlayer = new PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus();
            bool bOpenCube = cubePlayer.open(strID, strDataPath);
            if (!bOpenCube)
            {
                return false;
            }

            // Trace count from the xline range and the volume's xline step, using integer division
            // plus one for the inclusive end. For example start 100, end 200, step 2 gives 100/2+1
            // = 51 traces, and 100 to 205 gives 105/2+1 = 53. The step is a divisor, so it must be
            // nonzero.
            int nTraceNum = (nEndXLine - nStartXLine) / objInfo.m_nXLineInc + 1;
            int nTraceLength = objInfo.m_nTraceLength;
            // Buffer length in floats: for example 51 traces of 1000 samples gives 51000. The same
            // value is passed to the reader as the buffer capacity.
            int nDataLength = nTraceNum * nTraceLength;
            float[] refIntData = new float[nDataLength];
            bool bGet = cubePlayer.readSeismicInLineData(nInLine, nStartXLine, nEndXLine, refIntData, nDataLength);
            cubePlayer.close();
            // The copy treats the buffer as trace-major: sample j of trace i is read from index
            // i*nTraceLength + j, which the running counter n reproduces. The caller's 2-D array
            // must be at least nTraceNum by nTraceLength. When the read fails it is left
            // untouched.
            if (bGet)
            {
                int n = 0;
                for (int i = 0; i < nTraceNum; i++)
                {
                    for (int j = 0; j < nTraceLength; j++)
                    {
                        refInLineData[i, j] = refIntData[n];
                        n++;
                    }
                }
                return true;
            }
            return false;
        }
        #endregion

        #region 读取xline
        /// <summary>
        /// 读取xline
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="nSeismicID"></param>
        /// <param name="nXLine"></param>
        /// <param name="refXLineData">[nTraceNum][nTraceLenth]</param>
        /// <param name="nStartInLine">起始Inline号</param>
        /// <param name="nEndInLine">终止Inline号</param>
        /// <returns></returns>
        public bool readXLineSeismicData(int nSurveyID, int nSeismicID, int nXLine, ref float[,] refXLineData,
            int nStartInLine, int nEndInLine)
        {
            // Same sequence as the inline reader, with the roles of the two line axes swapped: the
            // fixed line is an xline, and the range runs over inlines.
            gw_seismic_info objInfo = new gw_seismic_info();
            if (!getSeismicInfo(nSurveyID, nSeismicID, ref objInfo))
            {
                return false;
            }
            string strDataPath = objInfo.m_strPath;
            string strID = objInfo.m_nDataIdx.ToString();

            PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus cubePlayer = new PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus();
            bool bOpenCube = cubePlayer.open(strID, strDataPath);
            if (!bOpenCube)
            {
                return false;
            }

            // Uses the inline step from the volume record. For example inlines 10 to 50 with step
            // 4 give 40/4+1 = 11 traces; the step must be nonzero.
            int nTraceNum = (nEndInLine - nStartInLine) / objInfo.m_nInLineInc + 1;
            int nTraceLength = objInfo.m_nTraceLength;
            int nDataLength = nTraceNum * nTraceLength;
            float[] refIntData = new float[nDataLength];
            bool bGet = cubePlayer.readSeismicXLineData(nXLine, nStartInLine, nEndInLine, refIntData, nDataLength);
            cubePlayer.close();
            // Same trace-major copy into [trace, sample] as the inline reader. The caller's array
            // must already hold nTraceNum rows of nTraceLength samples.
            if (bGet)
            {
                int n = 0;
                for (int i = 0; i < nTraceNum; i++)
                {
                    for (int j = 0; j < nTraceLength; j++)
                    {
                        refXLineData[i, j] = refIntData[n];
                        n++;
                    }
                }
                return true;
            }
            return false;
        }
        #endregion

        #region 读取path line
        /// <summary>
        /// 读取pathline
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="nSeismicID"></param>
        /// <param name="lstPath"></param>
        /// <param name="refPathLineData">[nTraceNum][nTraceLength]</param>
        /// <returns></returns>
        public bool readPathLineSeismicData(int nSurveyID, int nSeismicID, List<Point> lstPath, ref float[,] refPathLineData)
        {
            // The volume record is needed only for the cube location and the trace length, since
            // the traces come from the caller's points rather than from a line range.
            gw_seismic_info objInfo = new gw_seismic_info();
            if (!getSeismicInfo(nSurveyID, nSeismicID, ref objInfo))
            {
                return false;
            }
            string strDataPath = objInfo.m_strPath;
            string strID = objInfo.m_nDataIdx.ToString();

            PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus cubePlayer = new PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus();
            bool bOpenCube = cubePlayer.open(strID, strDataPath);
            if (!bOpenCube)
            {
                return false;
            }
            // One trace per path point, with Point.X taken as the inline number and Point.Y as the
            // xline number. For example the points (10,20), (11,20), (11,21) read three traces at
            // those inline/xline pairs. An empty list gives zero traces and a zero-length buffer.
            int nTraceNum = lstPath.Count;
            int[] refInLineID = new int[nTraceNum];
            int[] refXLineID = new int[nTraceNum];
            for (int i = 0; i < nTraceNum; i++)
            {
                refInLineID[i] = lstPath[i].X;
                refXLineID[i] = lstPath[i].Y;
            }
            int nTraceLength = objInfo.m_nTraceLength;
            // Buffer length is points times samples; for example 3 points of 500 samples give 1500
            // floats.
            int nDataLength =  nTraceNum*nTraceLength;
            float[] refIntData = new float[nDataLength];
            bool bGet = cubePlayer.readSeismicPathData(refInLineID, refXLineID, refIntData, nDataLength);
            cubePlayer.close();
            // Rows of refPathLineData follow the order of lstPath, so row i holds the trace for
            // point i.
            if (bGet)
            {
                int n = 0;
                for (int i = 0; i < nTraceNum; i++)
                {
                    for (int j = 0; j < nTraceLength; j++)
                    {
                        refPathLineData[i, j] = refIntData[n];
                        n++;
                    }
                }
                return true;
            }
            return false;
        }
        #endregion

        #region 地震数据创建
        /// <summary>
        /// The name is checked within one survey's post-stack volumes.
        /// </summary>
        public bool isExistedSeismic(int nSurveyID, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedSeismic(nSurveyID, strName);
            }
            return false;
        }

        #endregion
        #endregion
        #region 地震组相关
        /// <summary>
        /// The group name is checked within one survey.
        /// </summary>
        public bool isExistedSeismicGroup(int nSurveyID, string strGroupName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedSeismicGroup(nSurveyID, strGroupName);
            }
            return false;
        }
        /// <summary>
        /// gw_group_info is an out struct, so setting both fields gives it a value on the
        /// no-backend path: group ID -1 and an empty name. The backend call then assigns it again.
        /// </summary>
        public bool addSeismicGroup(int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            objInfo.m_nGroupID = -1;
            objInfo.m_strGroupName = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.addSeismicGroup(nSurveyID, strGroup, out objInfo);
            }
            return false;
        }

        /// <summary>
        /// Renames by group ID; isExistedSeismicGroup is the separate name check.
        /// </summary>
        public bool renameSeismicGroup(int nSurveyID, int nGroupID, string strGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameSeismicGroup(nSurveyID, nGroupID, strGroup);
            }
            return false;
        }
        /// <summary>
        /// Group removal and clearSeismicOfGroup are separate calls. This adapter does not empty a
        /// group before deleting it.
        /// </summary>
        public bool deleteSeismicGroup(int nSurveyID, int nGroupID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteSeismicGroup(nSurveyID, nGroupID);
            }
            return false;
        }

        /// <summary>
        /// Clears the group's membership, keyed by survey and group ID.
        /// </summary>
        public bool clearSeismicOfGroup(int nSurveyID, int nGroupID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.clearSeismicOfGroup(nSurveyID, nGroupID);
            }
            return false;
        }
        /// <summary>
        /// Links one volume ID into one group. The two removal calls below undo this for one group
        /// or for all groups of the survey.
        /// </summary>
        public bool addSeismicIntoGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.addSeismicIntoGroup(nSurveyID, nGroupID, nDataID);
            }
            return false;
        }
        public bool removeSeismicFromGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.removeSeismicFromGroup(nSurveyID, nGroupID, nDataID);
            }
            return false;
        }
        /// <summary>
        /// Removes the volume from every group of the survey, without a group ID.
        /// </summary>
        public bool removeSeismicFromAllGroup(int nSurveyID, int nDataID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.removeSeismicFromAllGroup(nSurveyID, nDataID);
            }
            return false;
        }
        /// <summary>
        /// 获取地震组信息
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="lstGroup"></param>
        /// <returns></returns>
        public bool getSeismicGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            // Returns group names only; the overload below fills full gw_group_info records.
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSeismicGroupInfo(nSurveyID, ref lstGroup);
            }
            return false;
        }

        public bool getSeismicGroupInfo(int nSurveyID, ref List<gw_group_info> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSeismicGroupInfo(nSurveyID, ref lstGroup);
            }
            return false;

        }

        /// <summary>
        /// Fills the default group's record through ref; returns false without a backend.
        /// </summary>
        public bool getSeismicDefaultGroupInfo(int nSurveyID, ref gw_group_info refDefaultGroupInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSeismicDefaultGroupInfo(nSurveyID, ref refDefaultGroupInfo);
            }
            return false;
        }
        #endregion
        #endregion

        #region 时间剖面数据相关
        #region Prestack 数据相关
        /// <summary>
        /// Prestack list overloads: all of a survey, filtered by data type, or a single volume by
        /// ID.
        /// </summary>
        public bool getPrestackSeismicInfo(int nSurveyID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicInfo(nSurveyID, ref lstSeismicInfo);
            }
            return false;
        }

        public bool getPrestackSeismicInfo(int nSurveyID, int nDataType, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicInfo(nSurveyID, nDataType, ref lstSeismicInfo);
            }
            return false;
        }

        public bool getPrestackSeismicInfo(int nSurveyID, int nSeismicID, ref gw_prestack_seismic_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicInfo(nSurveyID, nSeismicID, ref objInfo);
            }
            return false;
        }
        /// <summary>
        /// Group-filtered prestack lookups come in four forms, by group name or group ID, with or
        /// without a data type.
        /// </summary>
        public bool getPrestackSeismicInfoOfGroup(int nSurveyID, string strGroup, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicInfoOfGroup(nSurveyID, strGroup, ref lstSeismicInfo);
            }
            return false;
        }

        public bool getPrestackSeismicInfoOfGroup(int nSurveyID, int nGroupID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicInfoOfGroup(nSurveyID, nGroupID, ref lstSeismicInfo);
            }
            return false;
        }
        public bool getPrestackSeismicInfoOfGroup(int nSurveyID, int nDataType, string strGroupName, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicInfoOfGroup(nSurveyID, nDataType, strGroupName, ref lstSeismicInfo);
            }
            return false;
        }
        public bool getPrestackSeismicInfoOfGroup(int nSurveyID, int nDataType, int nGroupID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicInfoOfGroup(nSurveyID, nDataType, nGroupID, ref lstSeismicInfo);
            } 
            return false;
        }

        /// <summary>
        /// Same out-struct default as addSeismicGroup: ID -1 and an empty name until the backend
        /// assigns it.
        /// </summary>
        public bool addPrestackSeismicGroup(int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            objInfo.m_nGroupID = -1;
            objInfo.m_strGroupName = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.addPrestackSeismicGroup(nSurveyID, strGroup, out objInfo);
            }
            return false;
        }

        public bool renamePrestackSeismicGroup(int nSurveyID, int nGroupID, string strGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renamePrestackSeismicGroup(nSurveyID, nGroupID, strGroup);
            }
            return false;
        }
        /// <summary>
        /// Deletes only the group record; clearPrestackSeismicOfGroup is a separate call for its
        /// membership.
        /// </summary>
        public bool deletePrestackSeismicGroup(int nSurveyID, int nGroupID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deletePrestackSeismicGroup(nSurveyID, nGroupID);
            }
            return false;
        }

        public bool clearPrestackSeismicOfGroup(int nSurveyID, int nGroupID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.clearPrestackSeismicOfGroup(nSurveyID, nGroupID);
            }
            return false;
        }
        public bool addPrestackSeismicIntoGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.addPrestackSeismicIntoGroup(nSurveyID, nGroupID, nDataID);
            }
            return false;
        }
        public bool removePrestackSeismicFromGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.removePrestackSeismicFromGroup(nSurveyID, nGroupID, nDataID);
            }
            return false;
        }
        /// <summary>
        /// Removes the prestack volume from every group of the survey.
        /// </summary>
        public bool removePrestackSeismicFromAllGroup(int nSurveyID, int nDataID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.removePrestackSeismicFromAllGroup(nSurveyID, nDataID);
            }
            return false;
        }

        /// <summary>
        /// Same empty-errMsg default as the post-stack delete, for the prestack volume table.
        /// </summary>
        public bool deletePrestackSeismicInfo(int nSurveyID, int nSeismicID, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deletePrestackSeismicInfo(nSurveyID, nSeismicID, out errMsg);
            }
            return false;
        }

        #region 地震数据创建
        /// <summary>
        /// Prestack name check within one survey; it is separate from isExistedSeismic for
        /// post-stack volumes.
        /// </summary>
        public bool isExistedPrestackSeismic(int nSurveyID, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedPrestackSeismic(nSurveyID, strName);
            }
            return false;
        }

        public bool isExistedPrestackSeismicGroup(int nSurveyID, string strGroupName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedPrestackSeismicGroup(nSurveyID, strGroupName);
            }
            return false;
        }

        /// <summary>
        /// Renames by survey and volume ID; a name clash is not checked here.
        /// </summary>
        public bool renamePrestackSeismic(int nSurveyID, int nID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renamePrestackSeismic(nSurveyID, nID, strNewName);
            }
            return false;
        }
        #endregion


        #region 时间剖面组信息
        /// <summary>
        /// 获取地震数据组信息
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="lstGroup"></param>
        /// <returns></returns>
        public bool getPrestackSeismicGroupInfo(int nSurveyID, int nTypeID, ref List<gw_group_info> lstGroup)
        {
            // Type-filtered group overloads come in record and name-only forms, and the two after
            // them drop the type filter.
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicGroupInfo(nSurveyID, nTypeID, ref lstGroup);
            }
            return false;
        }
        public bool getPrestackSeismicGroupInfo(int nSurveyID, int nTypeID, ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicGroupInfo(nSurveyID, nTypeID, ref lstGroup);
            }
            return false;
        }
        public bool getPrestackSeismicGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicGroupInfo(nSurveyID, ref lstGroup);
            }
            return false;
        }
        public bool getPrestackSeismicGroupInfo(int nSurveyID, ref List<gw_group_info> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicGroupInfo(nSurveyID, ref lstGroup);
            }
            return false;
        }

        /// <summary>
        /// Prestack counterpart of getSeismicDefaultGroupInfo, filling the record through ref.
        /// </summary>
        public bool getPrestackSeismicDefaultGroupInfo(int nSurveyID, ref gw_group_info refDefaultGroupInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPrestackSeismicDefaultGroupInfo(nSurveyID, ref refDefaultGroupInfo);
            }
            return false;
        }

        #endregion
        #endregion
        #endregion

        #region 层位相关
        #region 层位组
        /// <summary>
        /// Takes se_id and ow_source as strings and passes them through unchanged; errMsg starts
        /// empty.
        /// </summary>
        public bool addNewHorizonGroup(string se_id, string groupdesc, string ow_source, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.addNewHorizonGroup(se_id, groupdesc, ow_source, out errMsg);
            }
            return false;
        }

        /// <summary>
        /// Fills pickset group records for one survey; the overload below looks up a single group
        /// by ID.
        /// </summary>
        public bool getHorizonGroupInfo(int nSurveyID,
            ref List<gw_pickset_group_info> lstGroupInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getHorizonGroupInfo(nSurveyID, ref lstGroupInfo);
            }
            return false;
        }

        public bool getHorizonGroupInfo(int nSurveyID,int nGroupID, 
            ref gw_pickset_group_info refGroupInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getHorizonGroupInfo(nSurveyID, nGroupID, ref refGroupInfo);
            }
            return false;
        }
        #endregion
        #region 层位数据
        /// <summary>
        /// 获取层位信息，根据层位名称
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="strName"></param>
        /// <param name="nHorizonID"></param>
        /// <returns></returns>
        public bool getHorizonIdByName(int nSurveyID, string strName, out int nHorizonID)
        {
            // nHorizonID starts at -1, so callers see -1 whenever the method returns false for
            // lack of a backend.
            nHorizonID = -1;
            if (m_refDatabase != null)
            {
                return m_refDatabase.getHorizonIdByName(nSurveyID, strName, out nHorizonID);
            }
            return false;

        }

        /// <summary>
        /// 获取层位信息
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="lstHorizonInfo"></param>
        /// <returns></returns>
        public bool getHorizonInfo(int nSurveyID, ref List<gw_horizon_info> lstHorizonInfo)
        {
            // Horizon list overloads: all horizons of a survey, or those of one group.
            if (m_refDatabase != null)
            {
                return m_refDatabase.getHorizonInfo(nSurveyID, ref lstHorizonInfo);
            }
            return false;
        }

        public bool getHorizonInfo(int nSurveyID, int nGroupID, 
            ref List<gw_horizon_info> lstHorizonInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getHorizonInfo(nSurveyID, nGroupID, ref lstHorizonInfo);
            }
            return false;
        }

        /// <summary>
        /// Single-horizon lookup by survey and horizon ID.
        /// </summary>
        public bool getHorizonInfo(int nSurveyID, int nHorizonID, ref gw_horizon_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getHorizonInfo(nSurveyID, nHorizonID, ref objInfo);
            }
            return false;
        }

        /// <summary>
        /// The grid is passed by ref straight through; no shape check happens at this level.
        /// </summary>
        public bool updateHorizonData(int nSurveyID, int nHorizonID,ref float[,] refHorizonData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateHorizonData(nSurveyID, nHorizonID,ref refHorizonData);
            }
            return false;
        }

        /// <summary>
        /// 创建层位并写入相关表
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="objInfo"></param>
        /// <param name="refAttrData"></param>
        /// <returns></returns>
        public bool createHorizon(int nSurveyID, ref gw_horizon_info objInfo, ref float[,] refAttrData)
        {
            // objInfo and the attribute grid are passed by ref, so any changes the backend makes
            // to them reach the caller.
            if (m_refDatabase != null)
            {
                return m_refDatabase.createHorizon(nSurveyID,ref objInfo, ref refAttrData);
            }
            return false;
        }
 
        /// <summary>
        /// 读取层位数据
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="nHorizonID"></param>
        /// <param name="refHorizonData"></param>
        /// <returns></returns>
         public bool getHorizonData(int nSurveyID, int nHorizonID, ref float[,] refHorizonData)
        {
            // Fills the caller's grid through ref. As with updateHorizonData, its dimensions are
            // not checked here.
            if (m_refDatabase != null)
            {
                return m_refDatabase.getHorizonData(nSurveyID, nHorizonID,ref refHorizonData);
            }
            return false;
        }
               
        #region 导入&&导出（先调用PlantFormInterfrac）
         /// <summary>
         /// Takes the survey as the string se_id rather than an int ID, and passes the blob object
         /// through unchanged; errMsg starts empty.
         /// </summary>
         public bool addHorizonBlob(string se_id,SEHorizonDataManager.Horizon.GSHorizonDataBlob GSHorizonDataBlobObj, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.addHorizonBlob(se_id, GSHorizonDataBlobObj, out errMsg);
            }
            return false;
        }

         /// <summary>
         /// Deletes by string survey ID and int horizon ID; errMsg starts empty.
         /// </summary>
         public bool deleteHorizon(string se_id, int hrz_id, out string errMsg)
         {
             errMsg = "";
             if (m_refDatabase != null)
             {
                 return m_refDatabase.deleteHorizon(se_id, hrz_id, out errMsg);
             }
             return false;
         }

         /// <summary>
         /// Deletes a horizon group by string survey ID. Any horizons in it are not removed by this
         /// adapter.
         /// </summary>
         public bool deleteHorizonGroup(string se_id, int groupID, out string errMsg)
         {
             errMsg = "";
             if (m_refDatabase != null)
             {
                 return m_refDatabase.deleteHorizonGroup(se_id, groupID, out errMsg);
             }
             return false;
         }
        #endregion

         /// <summary>
         /// Two name checks: this one within a group, the next across the whole survey.
         /// </summary>
         public bool isExistedHorizon(int nSurveyID,int nGroupID, string strName)
         {
             if (m_refDatabase != null)
             {
                 return m_refDatabase.isExistedHorizon(nSurveyID, nGroupID, strName);
             }
             return false;
         }

         public bool isExistedHorizon(int nSurveyID, string strName)
         {
             if (m_refDatabase != null)
             {
                 return m_refDatabase.isExistedHorizon(nSurveyID, strName);
             }
             return false;
         }

        /// <summary>
        /// The new colour is passed as a System.Drawing.Color, unchanged.
        /// </summary>
        public bool resetHorizonColor(int nSurveyID, int nID, Color objNewColor)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.resetHorizonColor(nSurveyID, nID, objNewColor);
            }
            return false;
        }

        /// <summary>
        /// Renames by survey and horizon ID; isExistedHorizon is the separate name check.
        /// </summary>
        public bool renameHorizon(int nSurveyID, int nID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameHorizon(nSurveyID, nID, strNewName);
            }
            return false;
        }
        #endregion
        #region Surface Group
        /// <summary>
        /// Same out-struct default as the other group creators: ID -1 and an empty name.
        /// </summary>
        public bool addSurfaceGroup(int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            objInfo.m_nGroupID = -1;
            objInfo.m_strGroupName = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.addSurfaceGroup(nSurveyID, strGroup, out objInfo);
            }
            return false;
        }

        public bool renameSurfaceGroup(int nSurveyID, int nGroupID, string strGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameSurfaceGroup(nSurveyID, nGroupID, strGroup);
            }
            return false;
        }
        /// <summary>
        /// Deletes only the group; clearSurfaceOfGroup is a separate call for its membership.
        /// </summary>
        public bool deleteSurfaceGroup(int nSurveyID, int nGroupID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteSurfaceGroup(nSurveyID, nGroupID);
            }
            return false;
        }

        /// <summary>
        /// Fills the survey's default surface group through ref.
        /// </summary>
        public bool getSurfaceDefaultGroupInfo(int nSurveyID, ref gw_group_info refDefaultGroupInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceDefaultGroupInfo(nSurveyID, ref refDefaultGroupInfo);
            }
            return false ;
        }

        /// <summary>
        /// Name-only group list; the next overload returns full records.
        /// </summary>
        public bool getSurfaceGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceGroupInfo(nSurveyID, ref lstGroup);
            }
            return false;
        }

        public bool getSurfaceGroupInfo(int nSurveyID, ref List<gw_group_info> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceGroupInfo(nSurveyID, ref lstGroup);
            }
            return false;
        }

        /// <summary>
        /// A surface can belong to several groups, so the IDs come back as a list.
        /// </summary>
        public bool getSurfaceGroupID(int nSurveyID,int nSurfaceID,ref List<int> lstGroupID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceGroupID(nSurveyID, nSurfaceID, ref lstGroupID);
            }
            return false;
        }
        public bool getSurfaceIdByName(int nSurveyID, string strName, out int nSurfaceID)
        {
            // nSurfaceID starts at -1, so a false result from a missing backend leaves -1.
            nSurfaceID = -1;
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceIdByName(nSurveyID, strName, out nSurfaceID);
            }
            return false;
        }
        #endregion
        #region Surface Data
        public bool getSurfaceInfo(int nSurveyID, ref List<gw_surface_info> lstSurfaceInfo)
        {
            // Every surface info read first requires the per-survey attribute table, named by
            // appending the survey ID to surfaceattri; for example survey 7 checks surfaceattri7.
            // If the table is missing, or there is no backend (existTable then returns false), the
            // method returns false and leaves the list as it was.
            if(!existTable("surfaceattri"+nSurveyID.ToString()))
            {
                return false;
            }
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceInfo(nSurveyID, ref lstSurfaceInfo);
            }
            return false;
        }

        public bool getSurfaceInfo(int nSurveyID, string strGroup,
            ref List<gw_surface_info> lstSurfaceInfo)
        {
            // Same per-survey table check before the group-name filtered read.
            if (!existTable("surfaceattri" + nSurveyID.ToString()))
            {
                return false;
            }
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceInfo(nSurveyID, strGroup, ref lstSurfaceInfo);
            }
            return false;
        }
        public bool getSurfaceInfo(int nSurveyID, int nGroupID,
            ref List<gw_surface_info> lstSurfaceInfo)
        {
            // Same table check before the group-ID filtered read.
            if (!existTable("surfaceattri" + nSurveyID.ToString()))
            {
                return false;
            }
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceInfo(nSurveyID, nGroupID, ref lstSurfaceInfo);
            }
            return false;
        }
        public bool getSurfaceInfo(int nSurveyID, int nSurfaceID,
            ref gw_surface_info objInfo)
        {
            // Same table check before the single-surface read.
            if (!existTable("surfaceattri" + nSurveyID.ToString()))
            {
                return false;
            }
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceInfo(nSurveyID, nSurfaceID, ref objInfo);
            }
            return false;
        }
        /// <summary>
        /// Empties one surface group's membership.
        /// </summary>
        public bool clearSurfaceOfGroup(int nSurveyID, int nGroupID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.clearSurfaceOfGroup(nSurveyID, nGroupID);
            }
            return false;
        }
        /// <summary>
        /// Links a surface to a group; the two removal calls below undo it for one group or for all
        /// groups.
        /// </summary>
        public bool addSurfaceIntoGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.addSurfaceIntoGroup(nSurveyID, nGroupID, nDataID);
            }
            return false;
        }

        public bool removeSurfaceFromGroup(int nSurveyID, int nGroupID, int nDataID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.removeSurfaceFromGroup(nSurveyID, nGroupID, nDataID);
            }
            return false;
        }
        public bool removeSurfaceFromAllGroup(int nSurveyID, int nDataID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.removeSurfaceFromAllGroup(nSurveyID, nDataID);
            }
            return false;
        }
        /// <summary>
        /// Takes no survey ID argument. The record, group IDs and all four grids are passed by ref,
        /// so any changes the backend makes to them reach the caller.
        /// </summary>
        public bool createSurface(ref gw_surface_info objInfo, ref List<int> lstGroupID,
            ref double[,] refXData, ref double[,] refYData, ref double[,] refZData, ref float[,] refAttrData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.createSurface(ref objInfo, ref lstGroupID,
                    ref refXData, ref refYData, ref refZData, ref refAttrData);
            }
            return false;
        }

        /// <summary>
        /// Unlike getSurfaceInfo, the data reads make no surfaceattri table check before
        /// delegating.
        /// </summary>
        public bool getSurfaceData(int nSurveyID, int nSurfaceID,
            ref double[,] refXData, ref double[,] refYData, ref double[,] refZData, ref float[,] refAttrData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceData(nSurveyID, nSurfaceID,
                    ref refXData, ref refYData, ref refZData, ref refAttrData);
            }
            return false;
        }

        /// <summary>
        /// Attribute-only read, for callers that need only the attribute grid and not the X, Y and
        /// Z grids.
        /// </summary>
        public bool getSurfaceData(int nSurveyID, int nSurfaceID, ref float[,] refAttrData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSurfaceData(nSurveyID, nSurfaceID,ref refAttrData);
            }
            return false;
        }

        /// <summary>
        /// Group name check within one survey.
        /// </summary>
        public bool isExistedSurfaceGroup(int nSurveyID, string strGroupName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedSurfaceGroup(nSurveyID, strGroupName);
            }
            return false;
        }

        public bool isExistedSurface(int nSurveyID, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedSurface(nSurveyID, strName);
            }
            return false;
        }
        /// <summary>
        /// Deletes by survey and surface ID; group links are removed by removeSurfaceFromAllGroup,
        /// which this adapter does not call here.
        /// </summary>
        public bool deleteSurface(int nSurveyID, int nID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteSurface(nSurveyID, nID);
            }
            return false;
        }

        public bool renameSurface(int nSurveyID, int nID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameSurface(nSurveyID, nID, strNewName);
            }
            return false;
        }

        /// <summary>
        /// Replaces the grids of an existing surface; the arrays go through by ref without checks.
        /// </summary>
        public bool updateSurfaceData(int nSurveyID, int nSurfaceID,
            ref double[,] refXData, ref double[,] refYData, ref double[,] refZData, ref float[,] refAttrData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateSurfaceData(nSurveyID, nSurfaceID,
                    ref refXData, ref refYData, ref refZData, ref refAttrData);
            }
            return false;
        }

        /// <summary>
        /// The type is passed as gw_surface_datatype, unchanged.
        /// </summary>
        public bool updateSurfaceDataType(int nSurveyID, int nID, gw_surface_datatype enumType)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateSurfaceDataType(nSurveyID, nID, enumType);
            }
            return false;
        }
        /// <summary>
        /// Stores the description text for one surface.
        /// </summary>
        public bool updateSurfaceDescInfo(int nSurveyID, int nID, string strDescInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateSurfaceDescInfo(nSurveyID, nID, strDescInfo);
            }
            return false;
        }

        #endregion

        #endregion

        #region 井数据相关
        #region 井组&&井类别
        /// <summary>
        /// Well categories are read without a project or survey scope.
        /// </summary>
        public bool getWellCategoryInfo(ref List<gw_well_category_info> lstWellCategory)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellCategoryInfo(ref lstWellCategory);
            }
            return false;
        }
        /// <summary>
        /// Well groups: the full list here, and one group by ID in the next overload.
        /// </summary>
        public bool getWellGroupInfo(ref List<gw_well_group_info> lstWellGroupInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellGroupInfo(ref lstWellGroupInfo);
            }
            return false;
        }

        public bool getWellGroupInfo(int nWellGroupID, ref gw_well_group_info refWellGroupInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellGroupInfo(nWellGroupID, ref refWellGroupInfo);
            }
            return false;
        }
        #endregion
        #region added

         /// <summary>
         /// Returns null without a backend. Any other result, and the message, come from the
         /// backend's lookup by project ID and well name.
         /// </summary>
         public WellPathInfo getFirstWellPathInfo(int _projId, string wellName, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFirstWellPathInfo(_projId ,wellName,out errMsg);
            }
            return null;
        }

         /// <summary>
         /// Returns 0 without a backend, unlike the -1 used by createProject and getActiveSurveyID,
         /// so a 0 result can also mean that no backend exists.
         /// </summary>
         public int getSPSIdByName(string spsName, out string errMsg)
         {
             errMsg = "";
             if (m_refDatabase != null)
             {
                 return m_refDatabase.getSPSIdByName(spsName, out errMsg);
             }
            return 0;
         }
        #region DataSet Info
         /// <summary>
         /// The next dataset ID comes back as a string; null means no backend.
         /// </summary>
         public string getNextDataSetID(int se_id, out string errMsg)
         {
             errMsg = "";
             if (m_refDatabase != null)
             {
                 return m_refDatabase.getNextDataSetID(se_id, out errMsg);
             }
             return null;
         }
         
        /// <summary>
        /// Table-wide next-ID lookup; the table name is passed unchanged.
        /// </summary>
        public string getNextID(string strTableName, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getNextID(strTableName,out errMsg);
            }
            return null;
        }
        #endregion


        #region Well Table (wellheader)

        #region Import
        /// <summary>
        /// The well header data arrives as a single string and is handed over unparsed.
        /// </summary>
        public bool importWellHeadInfo(int projId, string wellInfoStr, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.importWellHeadInfo(projId, wellInfoStr, out errMsg);
            }
            return false;
        }
         /// <summary>
         /// wellNames is one string and the result is one string; null means no backend.
         /// </summary>
         public string getWellIdInfoByNames(int projId, string wellNames, out string errMsg)
         {
             errMsg = "";
             if (m_refDatabase != null)
             {
                 return m_refDatabase.getWellIdInfoByNames(projId, wellNames, out errMsg);
             }
             return null;
         }
        #endregion

        #region update
        /// <summary>
        /// Updates a header from a WellLoaderInfo object within a project.
        /// </summary>
        public bool updateWellHeadInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateWellHeadInfo(projId, wli, out errMsg);
            }
            return false;
        }
        #endregion

        #endregion

        #region SPS Table (gw_seismic)

        #region Import
        /// <summary>
        /// The seismic ID is a string here, unlike the int seismic IDs of the methods that follow.
        /// </summary>
        public ObservableCollection<SPSFileInfo> getSPS_File_Info(string seismicId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSPS_File_Info(seismicId, out errMsg);
            }
            return null;
        }
        #endregion
        
        /// <summary>
        /// Null means no backend; otherwise the backend's list for that seismic ID.
        /// </summary>
        public List<SPSFileNameInfos> getSPSFileNameInfo(int seismic, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSPSFileNameInfo(seismic, out errMsg);
            }
            return null;
        }


        #region gw_seismic_segy_file_info

        /// <summary>
        /// Reads the SEG-Y file records for one seismic ID.
        /// </summary>
        public List<FileDataSchameInfo> getSegyFileInfo(int seismic, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSegyFileInfo(seismic, out errMsg);
            }
            return null;
        }

        /// <summary>
        /// The list of FileDataSchameInfo records is handed over as given.
        /// </summary>
        public bool innsertSegyFile(int seismicId,  List<FileDataSchameInfo> fileDataSchemaStr, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.innsertSegyFile(seismicId, fileDataSchemaStr, out errMsg);
            }
            return false;
        }
        /// <summary>
        /// Removes the SEG-Y records for one seismic ID; errMsg starts empty.
        /// </summary>
        public bool deleteSegyInfo(int seismicId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteSegyInfo(seismicId, out errMsg);
            }
            return false;
        }
        #endregion

        #endregion

        #region Well_Segy_File
        /// <summary>
        /// Null means no backend, otherwise the backend's list of shot records.
        /// </summary>
        public List<SPSShotInfo> getMinShot(int SeismicId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getMinShot(SeismicId, out errMsg);
            }
            return null;
        }
       

        public List<SPSSegyInfo >getSegYInfos(int SeismicId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSegYInfos(SeismicId, out errMsg);
            }
            return null;
        }
      
        public List<SPSXInfo> getSPSXInfos(int SeismicId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSPSXInfos(SeismicId, out errMsg);
            }
            return null;
        }

        /// <summary>
        /// Returns nothing, so a missing backend and a completed update look the same to callers.
        /// </summary>
        public void updateSegyDataExecute(List<SPSSegyInfo> segyInfos, int seismicId)
         {
             if (m_refDatabase != null)
             {
                 m_refDatabase.updateSegyDataExecute(segyInfos, seismicId);
             }
         }

        /// <summary>
        /// void with an out message that stays empty on the no-backend path, so an empty errMsg
        /// does not show whether anything ran.
        /// </summary>
        public void upDataTraceAndLine(int SeismicId, out string errMsg)
         {
             errMsg = "";
             if (m_refDatabase != null)
             {
                 m_refDatabase.upDataTraceAndLine(SeismicId, out errMsg);
             }
         }
        #endregion

        /// <summary>
        /// File contents come back as byte arrays keyed by file name, for the names the caller
        /// lists.
        /// </summary>
        public Dictionary<string,byte[]> getSPS_FileContent_Info(string seismicId, List<string> fileNames, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSPS_FileContent_Info(seismicId, fileNames, out errMsg);
            }
            return null;
        }
        #region 

        /// <summary>
        /// Null without a backend; otherwise the well header records of the project.
        /// </summary>
        public List<WellLoaderInfo> getWellHeadInfo(int projId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellHeadInfo(projId, out errMsg);
            }
            return null;
        }

        /// <summary>
        /// R, X and S records (this method and the two related ones below) are read per seismic ID
        /// and per SPS file index into rows for paged display.
        /// </summary>
        public ObservableCollection<MyDataRow> getSPS_R_Info(int seismicId, int SPSFileIndex, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSPS_R_Info(seismicId, SPSFileIndex, out errMsg);
            }
            return null;
        }

        public ObservableCollection<MyDataRow> getSPS_X_Info(int seismicId, int SPSFileIndex, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSPS_X_Info(seismicId, SPSFileIndex, out errMsg);
            }
            return null;
        }


        /// <summary>
        /// Shot records as a flat list; the receiver call below groups its records in a dictionary
        /// keyed by string.
        /// </summary>
        public List<SPSDataInfo> getSPSShotInfo(int seismicId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSPSShotInfo(seismicId, out errMsg);
            }
            return null;
        }

        public Dictionary<string, List<SPSDataInfo>> getSPSReceiverInfo(int seismicId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSPSReceiverInfo(seismicId, out errMsg);
            }
            return null;
        }

        public ObservableCollection<MyDataRow> getSPS_S_Info(int seismicId, int SPSFileIndex, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSPS_S_Info(seismicId, SPSFileIndex, out errMsg);
            }
            return null;
        }


        /// <summary>
        /// The only seismic info overload without arguments or a bool result; it returns null when
        /// no backend exists.
        /// </summary>
        public ObservableCollection<SeimicInfo> getSeismicInfo()
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getSeismicInfo();
            }
            return null;
        }
        #region 废弃 将其合并到SK表
        /// <summary>
        /// Deletes the header described by the WellLoaderInfo object within the project; errMsg
        /// starts empty.
        /// </summary>
        public bool deleteWellHeadInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellHeadInfo(projId, wli, out errMsg);
            }
            return false;
        }


        /// <summary>
        /// Well Import List 
        /// </summary>
        /// <param name="projId"></param>
        /// <param name="wli"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool deletePickHeaderInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            // Same parameter pattern as deleteWellHeadInfo, applied to the pick header.
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deletePickHeaderInfo(projId, wli, out errMsg);
            }
            return false;
        }




        /// <summary>
        /// The pick header list is handed over as given.
        /// </summary>
        public bool importPickHeadInfo(int projId, List<PickLoaderInfo> pickInfoStr, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.importPickHeadInfo(projId, pickInfoStr, out errMsg);
            }
            return false;
        }

        /// <summary>
        /// Two delete forms: by numeric ID here, by name in the next overload.
        /// </summary>
        public bool deletePickSurf(int nID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deletePickSurf(nID);
            }
            return false;
        }

        public bool deletePickSurf(string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deletePickSurf(strName);
            }
            return false;
        }

        #endregion

        #region wellLog
        /// <summary>
        /// Deletes log curve records for the well described by the loader object.
        /// </summary>
        public bool deleteLogCurveInfo(int projId, WellLoaderInfo wli, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteLogCurveInfo(projId, wli, out errMsg);
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Management, log curve, time-depth curve and path lookups all take a project ID and a
        /// well ID and return null without a backend.
        /// </summary>
        public List<WellManageInfo> getWellManageInfo(int projId, int wellId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellManageInfo(projId, wellId, out errMsg);
            }
            return null;
        }

        public List<LogCurveInfo> getLogCurveInfo(int projId, int wellId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getLogCurveInfo(projId, wellId, out errMsg);
            }
            return null;
        }

        public List<TDCurveInfo> getTDCurveInfo(int projId, int wellId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getTDCurveInfo(projId, wellId, out errMsg);
            }
            return null;
        }

        public WellPathLoadInfoTwo getWellPathInfo(int projId, int wellId, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellPathInfo(projId, wellId, out errMsg);
            }
            return null;
        }

        /// <summary>
        /// The whole list of log curve data is passed in one call.
        /// </summary>
        public bool importLogCurveData(int projId, List<LogCurveData> logCurveDataList, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.importLogCurveData(projId, logCurveDataList, out errMsg);
            }
            return false;
        }

        /// <summary>
        /// Path import and delete both take the same WellPathLoadInfoTwo object.
        /// </summary>
        public bool importWellPathData(int projId, WellPathLoadInfoTwo wplit, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.importWellPathData(projId, wplit, out errMsg);
            }
            return false;
        }

        public bool deleteWellPathData(int projId, WellPathLoadInfoTwo wplit, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellPathData(projId, wplit, out errMsg);
            }
            return false;
        }

        /// <summary>
        /// Import and delete of time-depth curve data take the same TDCurveInfo object.
        /// </summary>
        public bool importTimeDataCurveData(int projId, TDCurveInfo tdi, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.importTimeDataCurveData(projId, tdi, out errMsg);
            }
            return false;
        }
        public bool deleteTimeDataCurveData(int projId, TDCurveInfo tdi, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteTimeDataCurveData(projId, tdi, out errMsg);
            }
            return false;
        }

        /// <summary>
        /// The ID is a string and the load parameter object is passed unchanged.
        /// </summary>
        public bool updateSegyInfo(string id, GSeisLoadParameter pGSeisLoadParameter, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateSegyInfo(id, pGSeisLoadParameter, out errMsg);
            }
            return false;
        }


        #endregion


        /// <summary>
        /// Well header overloads: every well, or the wells of one project.
        /// </summary>
        public bool getWells(ref List<gw_well_header_info> lstWellInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWells(ref lstWellInfo);
            }
            return false;
        }

        public bool getWells(int nPrjID, ref List<gw_well_header_info> lstWellInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWells(nPrjID, ref lstWellInfo);
            }
            return false;
        }

        /// <summary>
        /// Name check with no project scope argument.
        /// </summary>
        public bool isExistedWell(string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedWell(strName);
            }
            return false;
        }
        public bool renameWell(int nWellID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameWell(nWellID, strNewName);
            }
            return false;
        }
        /// <summary>
        /// deleteWell and the per-part deletes that follow are independent forwards. This adapter
        /// never calls one from another, so whether deleteWell also removes headers, logs, tops or
        /// deviation depends only on the backend.
        /// </summary>
        public bool deleteWell(int nWellID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWell(nWellID);
            }
            return false;
        }

        public bool deleteWellHeader(int nWellID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellHeader(nWellID);
            }
            return false;
        }
        public bool deleteWellDeviation(int nWellID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellDeviation(nWellID);
            }
            return false;
        }
        #region wellLog
        /// <summary>
        /// 删除wellLog
        /// </summary>
        /// <param name="nWellID"></param>
        /// <returns></returns>
        public bool deleteWellLog(int nWellID)
        {
            // Deletes every log of the well; the overload below removes a single log by its ID.
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellLog(nWellID);
            }
            return false;
        }

        /// <summary>
        /// 删除几个wellLog中的一个
        /// </summary>
        /// <param name="nWellID">井id </param>
        /// <param name="nLogID">字段id</param>
        /// <returns></returns>
        public bool deleteWellLog(int nWellID,int nLogID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellLog(nWellID, nLogID);
            }
            return false;
        }
        #endregion

        /// <summary>
        /// All tops of the well, or one top by ID in the next overload.
        /// </summary>
        public bool deleteWellTops(int nWellID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellTops(nWellID);
            }
            return false;
        }

        public bool deleteWellTop(int nWellID, int nTopID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellTop(nWellID, nTopID);
            }
            return false;
        }

        /// <summary>
        /// Checks a top name with no well argument.
        /// </summary>
        public bool isExistWellTop(string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistWellTop(strName);
            }
            return false;
        }
        /// <summary>
        /// Time-depth deletes by well ID come in two forms, all records or one by ID. A third
        /// overload further down takes the info record itself.
        /// </summary>
        public bool deleteTimeDepth(int nWellID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteTimeDepth(nWellID);
            }
            return false;
        }

        public bool deleteTimeDepth(int nWellID, int nTimeDepthID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteTimeDepth(nWellID, nTimeDepthID);
            }
            return false;
        }

        /// <summary>
        /// Removes conclusions for the whole well; a later overload removes one conclusion by name.
        /// </summary>
        public bool deleteConclusion(int nWellID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteConclusion(nWellID);
            }
            return false;
        }

        /// <summary>
        /// Log images: all for the well, or one by image ID.
        /// </summary>
        public bool deleteWellLogImage(int nWellID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellLogImage(nWellID);
            }
            return false;
        }
        public bool deleteWellLogImage(int nWellID, int nImageID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellLogImage(nWellID, nImageID);
            }
            return false;
        }
        /// <summary>
        /// Core wafers: all for the well, or one by ID.
        /// </summary>
        public bool deleteWellCoreWafer(int nWellID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellCoreWafer(nWellID);
            }
            return false;
        }
        public bool deleteWellCoreWafer(int nWellID, int nCoreWaferID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellCoreWafer(nWellID, nCoreWaferID);
            }
            return false;
        }
        /// <summary>
        /// Removes the well's group links only, not the well.
        /// </summary>
        public bool deleteWellGroupRelation(int nWellID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWellGroupRelation(nWellID);
            }
            return false;
        }

        /// <summary>
        /// Category lookups, with or without a project ID.
        /// </summary>
        public bool getWellInfoInCategory(int nProjectID, int nWellCategoryID,
            ref List<gw_well_header_info> lstWellInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellInfoInCategory(nProjectID,nWellCategoryID, ref lstWellInfo);
            }
            return false;
        }

        public bool getWellInfoInCategory(int nWellCategoryID, 
            ref List<gw_well_header_info> lstWellInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellInfoInCategory(nWellCategoryID, ref lstWellInfo);
            }
            return false;
        }

        /// <summary>
        /// Fills headers without any filter argument.
        /// </summary>
        public bool getWellInfo(ref List<gw_well_header_info> lstWellInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellInfo(ref lstWellInfo);
            }
            return false;
        }


        /// <summary>
        /// Group lookups, with or without a project ID.
        /// </summary>
        public bool getWellInfoInGroup(int nProjectID, int nWellGroupID,
            ref List<gw_well_header_info> lstWellInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellInfoInGroup(nProjectID, nWellGroupID, ref lstWellInfo);
            }
            return false;
        }

        public bool getWellInfoInGroup(int nWellGroupID,
            ref List<gw_well_header_info> lstWellInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellInfoInGroup(nWellGroupID,ref lstWellInfo);
            }
            return false;
        }
        /// <summary>
        /// Single header by well ID, with or without a project ID.
        /// </summary>
        public bool getWellInfo(int nProjectID, int nWellID, ref gw_well_header_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellInfo(nProjectID, nWellID, ref objInfo);
            }
            return false;
        }

        public bool getWellInfo(int nWellID, ref gw_well_header_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellInfo(nWellID, ref objInfo);
            }
            return false;
        }


        #region wellLog
        /// <summary>
        /// Unlike the other overloads, this one rejects a null list up front and returns false
        /// without reaching the backend.
        /// </summary>
        public bool getWellLogInfo(int nProjectID, int nWellID, ref List<gw_well_log_info> lstWellLogInfo)
        {
            if (lstWellLogInfo == null)
            {
                return false;
            }
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogInfo(nProjectID, nWellID, ref lstWellLogInfo);
            }
            return false;
        }

        /// <summary>
        /// Single log record by its own ID.
        /// </summary>
        public bool getWellLogInfo(int nID, ref gw_well_log_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogInfo(nID, ref objInfo);
            }
            return false;
        }


        public bool getWellLogInfo(int nWellID, ref List<gw_well_log_info> lstWellLogInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogInfo(nWellID, ref lstWellLogInfo);
            }
            return false;
        }

        /// <summary>
        /// Log record looked up by well ID and log name.
        /// </summary>
        public bool getWellLogInfo(int nWellID, string strLogName, ref gw_well_log_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogInfo(nWellID, strLogName, ref objInfo);
            }
            return false;
        }

        /// <summary>
        /// Log names are gathered without a well argument.
        /// </summary>
        public bool getWellLogName(ref List<string> lstWellLogName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogName(ref lstWellLogName);
            }
            return false;
        }
        /// <summary>
        /// Samples come back as a float list, with or without a project ID.
        /// </summary>
        public bool getWellLogData(int nProjectID, int nLogID, ref List<float> lstWellLog)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogData(nProjectID, nLogID, ref lstWellLog);
            }
            return false;
        }
        public bool getWellLogData(int nLogID, ref List<float> lstWellLog)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogData(nLogID, ref lstWellLog);
            }
            return false;
        }

        /// <summary>
        /// Log name check within one well.
        /// </summary>
        public bool isExistedWellLog(int nWellID, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedWellLog(nWellID, strName);
            }
            return false;
        }
        public bool renameWellLog(int nWellLogID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameWellLog(nWellLogID, strNewName);
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Pick surfaces, all of them or one by name in a later overload.
        /// </summary>
        public bool getPickSurf(ref List<gw_pick_surf> lstPickSurf)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPickSurf(ref lstPickSurf);
            }
            return false;
        }
        /// <summary>
        /// Tops of a well, with or without a project ID.
        /// </summary>
        public bool getWellTops(int nProjectID, int nWellID, ref List<gw_well_top_data> lstWellTops)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellTops(nProjectID, nWellID, ref lstWellTops);
            }
            return false;
        }

        public bool getWellTops(int nWellID, ref List<gw_well_top_data> lstWellTops)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellTops(nWellID, ref lstWellTops);
            }
            return false;
        }


        /// <summary>
        /// One top, chosen by well ID and pick surface ID.
        /// </summary>
        public bool getWellTop(int nWellID, int nPickSurfID, ref gw_well_top_data objData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellTop(nWellID, nPickSurfID, ref objData);
            }
            return false;
        }
        public bool getPickSurf(string strName, ref gw_pick_surf objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPickSurf(strName, ref objInfo);
            }
            return false;
        }

        /// <summary>
        /// Pick surface name check; renamePickSurf is the separate rename call.
        /// </summary>
        public bool isExistedPickSurf(string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedPickSurf(strName);
            }
            return false;
        }
        public bool renamePickSurf(int nPickSurfID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renamePickSurf(nPickSurfID, strNewName);
            }
            return false;
        }

        /// <summary>
        /// Image group names for one well; the two getWellLogImage overloads then fetch all images
        /// or those of one group.
        /// </summary>
        public bool getWellLogImageGroupInfo(int nWellID, ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogImageGroupInfo(nWellID, ref lstGroup);
            }
            return false;
        }
        public bool getWellLogImage(int nWellID, ref List<gw_well_log_image> lstWellLogImage)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogImage(nWellID, ref lstWellLogImage);
            }
            return false;

        }
        public bool getWellLogImage(int nWellID, string strGroup,
            ref List<gw_well_log_image> lstWellLogImage)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellLogImage(nWellID, strGroup, ref lstWellLogImage);
            }
            return false;
        }

        /// <summary>
        /// The image name is checked within a well and group.
        /// </summary>
        public bool isExistedWellLogImage(int nWellID, string strGroupName, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedWellLogImage(nWellID, strGroupName, strName);
            }
            return false;
        }
        public bool renameWellLogImage(int nImageID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameWellLogImage(nImageID, strNewName);
            }
            return false;
        }

        /// <summary>
        /// Core wafer group names; the wafer lookups come for the whole well or for one group.
        /// </summary>
        public bool getWellCoreWaferGroupInfo(int nWellID, ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellCoreWaferGroupInfo(nWellID, ref lstGroup);
            }
            return false;
        }

        public bool getWellCoreWafer(int nWellID, ref List<gw_well_core_wafer> lstWellCoreWafer)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellCoreWafer(nWellID, ref lstWellCoreWafer);
            }
            return false;
        }

        /// <summary>
        /// The wafer name is checked within a well and group.
        /// </summary>
        public bool isExistedWellCoreWafer(int nWellID, string strGroupName, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedWellCoreWafer(nWellID, strGroupName, strName);
            }
            return false;
        }

        public bool renameWellCoreWafer(int nCoreWaferID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameWellCoreWafer(nCoreWaferID, strNewName);
            }
            return false;
        }

        public bool getWellCoreWafer(int nWellID, string strGroup,
            ref List<gw_well_core_wafer> lstWellCoreWafer)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellCoreWafer(nWellID, strGroup, ref lstWellCoreWafer);
            }
            return false;
        }

        #region surface dev

        /// <summary>
        /// The deviation info record and the GW_WellDeviation object come from separate calls.
        /// </summary>
        public bool getWellDeviationInfo(int nWellID, ref gw_well_deviation_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellDeviationInfo(nWellID, ref objInfo);
            }
            return false;
        }
        public bool getWellDeviation(int nWellID, ref GW_WellDeviation refWellDev)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellDeviation(nWellID, ref refWellDev);
            }
            return false;
        }
        #endregion

        #region time depth
        /// <summary>
        /// Time-depth info lists, with or without a project ID; the single-record overloads follow.
        /// </summary>
        public bool getTimeDepthInfo(int nProjectID, int nWellID,
            ref List<gw_time_depth_info> lstTimeDepthInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getTimeDepthInfo(nProjectID, nWellID, ref lstTimeDepthInfo);
            }
            return false;
        }

        public bool getTimeDepthInfo(int nWellID,
            ref List<gw_time_depth_info> lstTimeDepthInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getTimeDepthInfo(nWellID, ref lstTimeDepthInfo);
            }
            return false;
        }
        public bool getTimeDepthInfo(int nProjectID, int nWellID, int nTimeDepthID, ref gw_time_depth_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getTimeDepthInfo(nProjectID, nWellID, nTimeDepthID, ref objInfo);
            }
            return false;
        }

        public bool getTimeDepthInfo(int nWellID, int nTimeDepthID, ref gw_time_depth_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getTimeDepthInfo(nWellID, nTimeDepthID, ref objInfo);
            }
            return false;
        }

        /// <summary>
        /// Time-depth samples for one record, with or without a project ID.
        /// </summary>
        public bool getTimeDepth(int nProjectID, int nWellID, int nTimeDepthID, 
            ref List<gw_time_depth_data> lstTimeDepth)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getTimeDepth(nProjectID, nWellID, nTimeDepthID, ref lstTimeDepth);
            }
            return false;
        }

        public bool getTimeDepth(int nWellID, int nTimeDepthID, 
            ref List<gw_time_depth_data> lstTimeDepth)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getTimeDepth(nWellID, nTimeDepthID, ref lstTimeDepth);
            }
            return false;
        }

        public bool addTimeDepth(gw_time_depth_info objInfo,
            List<gw_time_depth_data> lstData, out int nID)
        {
            // nID starts as the ID already in objInfo, so on the no-backend path the caller gets
            // that ID back along with false.
            nID = objInfo.m_nID;
            if (m_refDatabase != null)
            {
                return m_refDatabase.addTimeDepth(objInfo, lstData, out nID);
            }
            return false;
        }
        /// <summary>
        /// Deletes using the whole info record; modifyTimeDepth calls this first.
        /// </summary>
        public bool deleteTimeDepth(gw_time_depth_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteTimeDepth(objInfo);
            }
            return false;
        }

        public bool modifyTimeDepth(gw_time_depth_info objInfo,
            List<gw_time_depth_data> lstData, out int nID)
        {
            // Modifying means deleting and then adding through this adapter. The delete result is
            // ignored, so the add runs even when nothing was removed, and if the add fails the
            // earlier record is already gone. nID comes from addTimeDepth.
            deleteTimeDepth(objInfo);
            return addTimeDepth(objInfo, lstData, out nID);
        }

        /// <summary>
        /// Name check within one well.
        /// </summary>
        public bool isExistedTimeDepth(int nWellID, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedTimeDepth(nWellID, strName);
            }
            return false;
        }
        public bool renameTimeDepth(int nID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameTimeDepth(nID, strNewName);
            }
            return false;
        }
        #endregion
        #endregion

        #region seismic wavelet

        /// <summary>
        /// Wavelet info overloads: every wavelet, those of one survey, or one survey's group.
        /// </summary>
        public bool getWaveletInfo(ref List<gw_wavelet_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWaveletInfo(ref lstInfo);
            }
            return false;
        }

        /// <summary>
        /// Wavelet group names within one survey.
        /// </summary>
        public bool getWaveletGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWaveletGroupInfo(nSurveyID, ref lstGroup);
            }
            return false;
        }
        public bool getWaveletInfo(int nSurveyID, ref List<gw_wavelet_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWaveletInfo(nSurveyID, ref lstInfo);
            }
            return false;
        }

        public bool getWaveletInfo(int nSurveyID, string strGroup,ref List<gw_wavelet_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWaveletInfo(nSurveyID, strGroup, ref lstInfo);
            }
            return false;
        }

        /// <summary>
        /// Samples by wavelet ID, with or without a survey ID.
        /// </summary>
        public bool getWaveletData(int nSurveyID, int nWaveletID, ref List<float> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWaveletData(nSurveyID, nWaveletID, ref lstData);
            }
            return false;
        }
        public bool getWaveletData(int nWaveletID, ref List<float> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWaveletData(nWaveletID, ref lstData);
            }
            return false;
        }
        /// <summary>
        /// Record and samples in one call, with or without a survey ID.
        /// </summary>
        public bool getWavelet(int nSurveyID, int nWaveletID, ref gw_wavelet_info objInfo, ref List<float> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWavelet(nSurveyID, nWaveletID,ref objInfo, ref lstData);
            }
            return false;
        }

        public bool getWavelet(int nWaveletID, ref gw_wavelet_info objInfo, ref List<float> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWavelet(nWaveletID,ref objInfo, ref lstData);
            }
            return false;
        }
        /// <summary>
        /// The wavelet name is checked within a survey and group.
        /// </summary>
        public bool isExistedWavelet(int nSurveyID, string strGroupName, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedWavelet(nSurveyID, strGroupName, strName);
            }
            return false;
        }

        /// <summary>
        /// Record and samples are passed by ref, so any changes the backend makes reach the caller.
        /// </summary>
        public bool addWavelet(ref gw_wavelet_info objInfo, ref List<float> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.addWavelet(ref objInfo, ref lstData);
            }
            return false;
        }
        public bool deleteWavelet(int nWaveletID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteWavelet(nWaveletID);
            }
            return false;
        }

        public bool renameWavelet(int nWaveletID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameWavelet(nWaveletID, strNewName);
            }
            return false;
        }
        #endregion

        #region Fault Polygon
        /// <summary>
        /// Fault polygon group names for one survey.
        /// </summary>
        public bool getFaultPolygonGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultPolygonGroupInfo(nSurveyID, ref lstGroup);
            }
            return false;
        }

        /// <summary>
        /// Fault polygon info for a survey, optionally limited to one group by name.
        /// </summary>
        public bool getFaultPolygonInfo(int nSurveyID, ref List<gw_fault_polygon_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultPolygonInfo(nSurveyID, ref lstInfo);
            }
            return false;
        }

        public bool getFaultPolygonInfo(int nSurveyID, string strGroupName, ref List<gw_fault_polygon_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultPolygonInfo(nSurveyID, strGroupName, ref lstInfo);
            }
            return false;
        }
        /// <summary>
        /// Points of one polygon by survey and fault ID.
        /// </summary>
        public bool getFaultPolygonData(int nSurveyID, int nFaultID, ref List<gw_2d_point> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultPolygonData(nSurveyID,nFaultID ,ref lstData);
            }
            return false;
        }

        /// <summary>
        /// Survey-wide polygon data as an observable collection; null means no backend.
        /// </summary>
        public ObservableCollection<FaultPolygonInfo> getFaultPolygonData(int nSurveyID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultPolygonData(nSurveyID);
            }
            return null;
        }

        public bool addFaultPolygon(gw_fault_polygon_info objInfo,
            List<gw_2d_point> lstData, out int nFaultID)
        {
            // nFaultID starts as objInfo.m_nFaultID, so a missing backend hands back the caller's
            // own ID with false.
            nFaultID = objInfo.m_nFaultID;
            if (m_refDatabase != null)
            {
                return m_refDatabase.addFaultPolygon(objInfo, lstData, out nFaultID);
            }
            return false;
        }

        /// <summary>
        /// List form: returns the backend's list, or null when no backend exists; errMsg starts
        /// empty.
        /// </summary>
        public List<FaultPolygonInfo> addFaultPolygon(List<FaultPolygonInfo> fp, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.addFaultPolygon(fp,out errMsg);
            }
            return null;
        }
        /// <summary>
        /// Deletes by survey and fault ID.
        /// </summary>
        public bool deleteFaultPolygon(int nSurveyID, int nFaultID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteFaultPolygon(nSurveyID, nFaultID);
            }
            return false;
        }

        public bool modifyFaultPolygon(gw_fault_polygon_info objInfo,
            List<gw_2d_point> lstData)
        {
            // 由数据库在同一事务中先删后加，加入失败时原多边形保留
            if (m_refDatabase != null)
            {
                return m_refDatabase.modifyFaultPolygon(objInfo, lstData);
            }
            return false;
        }
        /// <summary>
        /// Updates the info record only; modifyFaultPolygon handles the points.
        /// </summary>
        public bool updateFaultPolygonInfo( gw_fault_polygon_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateFaultPolygonInfo(objInfo);
            }
            return false;
        }

        /// <summary>
        /// The name is checked within a survey and group.
        /// </summary>
        public bool isExistedFaultPolygon(int nSurveyID, string strGroupName, string strFaultName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedFaultPolygon(nSurveyID, strGroupName, strFaultName);
            }
            return false;
        }

        /// <summary>
        /// Renames by survey and fault ID.
        /// </summary>
        public bool renameFaultPolygon(int nSurveyID, int nFaultID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameFaultPolygon(nSurveyID, nFaultID, strNewName);
            }
            return false;
        }
        #endregion
        #region Culture Polygon
        /// <summary>
        /// Culture polygon group names for one survey.
        /// </summary>
        public bool getCulturePolygonGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getCulturePolygonGroupInfo(nSurveyID, ref lstGroup);
            }
            return false;
        }
        /// <summary>
        /// Culture polygon info for a survey, optionally limited by group name.
        /// </summary>
        public bool getCulturePolygonInfo(int nSurveyID, ref List<gw_culture_polygon_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getCulturePolygonInfo(nSurveyID, ref lstInfo);
            }
            return false;
        }

        public bool getCulturePolygonInfo(int nSurveyID, string strGroupName, ref List<gw_culture_polygon_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getCulturePolygonInfo(nSurveyID, strGroupName, ref lstInfo);
            }
            return false;
        }

        /// <summary>
        /// Same survey and group arguments as the overload above, but it fills
        /// gw_fault_polygon_info records, the record type that the culture add and modify methods
        /// take.
        /// </summary>
        public bool getCulturePolygonInfo(int nSurveyID, string strGroupName, ref List<gw_fault_polygon_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getCulturePolygonInfo(nSurveyID, strGroupName, ref lstInfo);
            }
            return false;
        }

        public bool addCulturePolygon(gw_fault_polygon_info objInfo,
            List<gw_2d_point> lstData, out int nFaultID)
        {
            // Defaults the out ID to -1, while addFaultPolygon defaults it to the ID already in
            // objInfo.
            nFaultID = -1;
            if (m_refDatabase != null)
            {
                return m_refDatabase.addCulturePolygon(objInfo, lstData, out nFaultID);
            }
            return false;
        }
        /// <summary>
        /// Culture polygon points are read by survey and polygon ID.
        /// </summary>
        public bool getCulturePolygonData(int nSurveyID, int nFaultID, ref List<gw_2d_point> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getCulturePolygonData(nSurveyID, nFaultID, ref lstData);
            }
            return false;
        }
        public bool deleteCulturePolygon(int nSurveyID, int nID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteCulturePolygon(nSurveyID, nID);
            }
            return false;
        }
        public bool modifyCulturePolygon(gw_fault_polygon_info objInfo,
            List<gw_2d_point> lstData)
        {
            // Deletes using the survey and fault ID from objInfo and then re-adds, discarding the
            // new ID. The delete result is not checked, and a failed add leaves the old polygon
            // removed.
            deleteCulturePolygon(objInfo.m_nSurveyID, objInfo.m_nFaultID);
            return addCulturePolygon(objInfo, lstData, out _);
        }
        /// <summary>
        /// Updates only the info record, not the points.
        /// </summary>
        public bool updateCulturePolygonInfo(gw_fault_polygon_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateCulturePolygonInfo(objInfo);
            }
            return false;
        }
        public bool renameCulturePolygon(int nSurveyID, int nID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameCulturePolygon(nSurveyID, nID, strNewName);
            }
            return false;
        }

        /// <summary>
        /// The name is checked within a survey and group.
        /// </summary>
        public bool isExistedCulturePolygon(int nSurveyID, string strGroupName, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedCulturePolygon(nSurveyID, strGroupName, strName);
            }
            return false;
        }

        #endregion

        #region Fault Segment
        /// <summary>
        /// Fault segment overloads: all for a project and survey, those of one plane by ID, or
        /// those of a plane given by its info record.
        /// </summary>
        public bool getFaultSegmentInfo(int projectID, int surveyID, ref List<gw_fault_segment_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultSegmentInfo(projectID, surveyID, ref lstInfo);
            }
            return false;
        }
        public bool getFaultSegmentInfo(int projectID, int surveyID,
            int planeID, ref List<gw_fault_segment_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultSegmentInfo(projectID, surveyID, planeID, ref lstInfo);
            }
            return false;
        }

        public bool getFaultSegmentInfo(int projectID, int surveyID,
            gw_fault_plane_info objPlaneInfo, ref List<gw_fault_segment_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultSegmentInfo(projectID, surveyID, objPlaneInfo, ref lstInfo);
            }
            return false;
        }

        /// <summary>
        /// Line type is a single char and the point data is a byte blob; both go through unchanged.
        /// </summary>
        public bool addFaultSegmentBlob(int projectID, int surveyID, int segmentid, char linetype, int linenumber, int pointnumber, byte[] dataBlob, int groupid, string faultName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.addFaultSegmentBlob(projectID, surveyID, segmentid, linetype, linenumber, pointnumber, dataBlob, groupid, faultName);
            }
            return false;
        }

        /// <summary>
        /// Takes the project ID as a string here, unlike the int project IDs of the segment
        /// lookups.
        /// </summary>
        public bool deleteFaultSegment(string projectID, int surveyID, int segmentid, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteFaultSegment(projectID, surveyID, segmentid, out errMsg);
            }
            return false;
        }
        #endregion

        #region Fault Plane



        #region pickset group
        /// <summary>
        /// Fault plane pickset groups for one survey.
        /// </summary>
        public bool getFaultPlaneGroupInfo(int nSurveyID,
            ref List<gw_pickset_group_info> lstGroupInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultPlaneGroupInfo(nSurveyID, ref lstGroupInfo);
            }
            return false;
        }
        #endregion


        /// <summary>
        /// Plane info, with or without a project ID.
        /// </summary>
        public bool getFaultPlaneInfo(int nProjectID, int nSurveyID, ref List<gw_fault_plane_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultPlaneInfo(nProjectID, nSurveyID, ref lstInfo);
            }
            return false;

        }


        public bool getFaultPlaneInfo(int nSurveyID, ref List<gw_fault_plane_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getFaultPlaneInfo(nSurveyID, ref lstInfo);
            }
            return false;

        }


        /// <summary>
        /// Takes a string project ID, like deleteFaultSegment; errMsg starts empty.
        /// </summary>
        public bool deleteFaultPlane(string projectID, int surveyID, int planeid, out string errMsg)
        {
            errMsg = "";
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteFaultPlane(projectID, surveyID, planeid, out errMsg);
            }
            return false;
        }

        /// <summary>
        /// Colour and line weight are updated together in one call.
        /// </summary>
        public bool updateFaultPlaneInfo(int nProjectID, int nSurveyID,
            int nPlaneID, Color objColor, int nLineWeight)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updateFaultPlaneInfo(nProjectID, nSurveyID, nPlaneID, objColor, nLineWeight);
            }
            return false;
        }

        public bool renameFaultPlane(int nSurveyID, int nPlaneID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameFaultPlane(nSurveyID, nPlaneID, strNewName);
            }
            return false;
        }


        /// <summary>
        /// Plane name check within one survey.
        /// </summary>
        public bool isExistedFaultPlane(int nSurveyID, string strFaultPlaneName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedFaultPlane(nSurveyID, strFaultPlaneName);
            }
            return false;
        }
        #endregion
        #endregion

        #region Wave & Deep 深度学习AI模块相关
        /// <summary>
        /// -1 means no backend here.
        /// </summary>
        public int getNextDeepLearnModelID()
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getNextDeepLearnModelID();
            }
            return -1;
        }

        /// <summary>
        /// objInfo is passed by ref, so any changes the backend makes to it reach the caller.
        /// </summary>
        public bool addDeepLearnModel(ref gw_deeplearn_model_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.addDeepLearnModel(ref objInfo);
            }
            return false;
        }

        /// <summary>
        /// Model categories; the source and info lookups below narrow by category and then by
        /// source.
        /// </summary>
        public bool getDeppLearnModelCategory(ref List<string> lstCategory)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getDeppLearnModelCategory(ref lstCategory);
            }
            return false;
        }

        public bool getDeepLearnModelSource(string strCategory, ref List<string> lstSource)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getDeepLearnModelSource(strCategory, ref lstSource);
            }
            return false;
        }

        public bool getDeepLearnModelInfo(string strCategory, string strSource,
            ref List<gw_deeplearn_model_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getDeepLearnModelInfo(strCategory, strSource, ref lstInfo);
            }
            return false;
        }
        /// <summary>
        /// Deletes by model ID; returns false without a backend.
        /// </summary>
        public bool deleteDeepLearnModel(int nModelID)
        {

            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteDeepLearnModel(nModelID);
            }
            return false;
        }

        /// <summary>
        /// Model name check with no category argument.
        /// </summary>
        public bool isExistedDeepLearnModel(string strModelName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedDeepLearnModel(strModelName);
            }
            return false;
        }

        public bool renameDeepLearnModel(int nModelID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameDeepLearnModel(nModelID, strNewName);
            }
            return false;
        }
        #endregion
        /// <summary>
        /// void, so a missing backend is skipped silently. All three IDs are strings.
        /// </summary>
        public void updateSeismicIntpGroup(string sesmicID, string ow_source, string intpGroupID)
        {
            if (m_refDatabase != null)
            {
                m_refDatabase.updateSeismicIntpGroup(sesmicID, ow_source, intpGroupID);
            }
        }

        /// <summary>
        /// -1 means no backend.
        /// </summary>
        public int addCrossPlotPolygon(gw_cross_polygon refPolygon)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.addCrossPlotPolygon(refPolygon);
            }
            return -1;
        }

        /// <summary>
        /// Cross-plot polygon delete, modify and fetch calls mirror each other: by ID, by record,
        /// and all polygons or those of one group.
        /// </summary>
        public bool deleteCrossPlotPolygon(int nID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteCrossPlotPolygon(nID);
            }
            return false;
        }

        public bool modifyCrossPlotPolygon(gw_cross_polygon refPolygon)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.modifyCrossPlotPolygon(refPolygon);
            }
            return false;
        }

        public bool getCrossPlotPolygon(ref List<gw_cross_polygon> lstPolygon)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getCrossPlotPolygon(ref lstPolygon);
            }
            return false;
        }

        public bool getCrossPlotPolygon(string strGroup, ref List<gw_cross_polygon> lstPolygon)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getCrossPlotPolygon(strGroup,ref lstPolygon);
            }
            return false;
        }

        public bool getCrossPlotPolygonGroup(ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getCrossPlotPolygonGroup(ref lstGroup);
            }
            return false;
        }

        #region 质控报告 conclusion
        /// <summary>
        /// Conclusion names for one well, or across all wells in the next overload.
        /// </summary>
        public bool getConclusionName(int nWellID, ref List<string> lstName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getConclusionName(nWellID, ref lstName);
            }
            return false;
        }

        public bool getConclusionName(ref List<string> lstName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getConclusionName(ref lstName);
            }
            return false;
        }

        public bool isExistedConclusion(int nWellID, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedConclusion(nWellID, strName);
            }
            return false;
        }
        /// <summary>
        /// Renames by well and old name rather than by ID.
        /// </summary>
        public bool renameConclusion(int nWellID, string strOldName, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameConclusion(nWellID, strOldName,strNewName);
            }
            return false;
        }

        public bool deleteConclusion(int nWellID, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteConclusion(nWellID, strName);
            }
            return false;
        }

        /// <summary>
        /// The data list is passed by ref in both save and get.
        /// </summary>
        public bool saveConclusionData(int nWellID, string strName, ref List<gw_well_conclusion_data> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.saveConclusionData(nWellID, strName, ref lstData);
            }
            return false;
        }

        public bool getConclusionData(int nWellID, string strName, ref List<gw_well_conclusion_data> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getConclusionData(nWellID, strName, ref lstData);
            }
            return false;
        }

        /// <summary>
        /// Well-site attribute names, then attribute values per well.
        /// </summary>
        public bool getWellSiteAttributeName(ref List<string> lstName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellSiteAttributeName(ref lstName);
            }
            return false;
        }

        public bool getWellSiteAttribute(int nWellID, ref List<gw_wellsite_attribute> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getWellSiteAttribute(nWellID, ref lstData);
            }
            return false;
        }

        /// <summary>
        /// Conclusion types, then group names by type code.
        /// </summary>
        public bool getConclusionType(ref List<gw_conclusion_type> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getConclusionType(ref lstData);
            }
            return false;
        }

        public bool getConclusionGroup(int nCode, ref List<string> lstGroup)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getConclusionGroup(nCode, ref  lstGroup);
            }
            return false;
        }

        /// <summary>
        /// Saves the whole class list in one call.
        /// </summary>
        public bool saveConclusionClass(ref List<gw_well_conclusion_class> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.saveConclusionClass(ref  lstData);
            }
            return false;
        }

        /// <summary>
        /// Mineral and lithology lists; saveMinerals writes the mineral list back.
        /// </summary>
        public bool getMinerals(ref List<gw_well_minerals> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getMinerals(ref lstData);
            }
            return false;
        }

        public bool getLithologies(ref List<gw_lithologic> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getLithologies(ref lstData);
            }
            return false;
        }

        public bool saveMinerals(ref List<gw_well_minerals> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.saveMinerals(ref lstData);
            }
            return false;
        }

        /// <summary>
        /// Conclusion classes, all of them or filtered by type and group.
        /// </summary>
        public bool getConclusionClass(ref List<gw_well_conclusion_class> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getConclusionClass(ref lstData);
            }
            return false;
        }

        public bool getConclusionClass(int nType, string strGroup,
            ref List<gw_well_conclusion_class> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getConclusionClass(nType, strGroup, ref lstData);
            }
            return false;
        }

        /// <summary>
        /// Dictionaries are filled through ref and keyed by class code.
        /// </summary>
        public bool getConclusionClassCodeAndColor(ref Dictionary<int, Color> dicCodeAndColor)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getConclusionClassCodeAndColor(ref dicCodeAndColor);
            }
            return false;
        }

        public bool getConclusionClassCodeAndDesc(ref Dictionary<int, string> dicCodeAndDesc)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getConclusionClassCodeAndDesc(ref dicCodeAndDesc);
            }
            return false;

        }

        /// <summary>
        /// The unit symbol is returned through a ref string, keyed by unit ID.
        /// </summary>
        public bool getUnit(int nID, ref string strSymbol)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getUnit(nID, ref strSymbol);
            }
            return false;
        }

        #endregion

        #region 速度谱相关操作
        /// <summary>
        /// 获取速度谱info
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="lstData"></param>
        /// <returns></returns>
        public bool getVeloSpectrumInfo(int nSurveyID, ref List<gw_velo_spectrum_info> lstData)
        {
            // Velocity spectrum info for every record of a survey.
            if (m_refDatabase != null)
            {
                return m_refDatabase.getVeloSpectrumInfo(nSurveyID,ref lstData);
            }
            return false;
        }

        /// <summary>
        /// 获取速度谱info
        /// </summary>
        /// <param name="nSurveyID"></param>
        /// <param name="nID"></param>
        /// <param name="objData"></param>
        /// <returns></returns>
        public bool getVeloSpectrumInfo(int nSurveyID,int nID, ref gw_velo_spectrum_info objData)
        {
            // One record by survey and spectrum ID.
            if (m_refDatabase != null)
            {
                return m_refDatabase.getVeloSpectrumInfo(nSurveyID, nID,ref objData);
            }
            return false;
        }
        /// <summary>
        /// Delete and rename use the same survey and spectrum ID pair.
        /// </summary>
        public bool deleteVeloSpectrum(int nSurveyID, int nID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deleteVeloSpectrum(nSurveyID, nID);
            }
            return false;
        }

        public bool isExistedVeloSpectrum(int nSurveyID, string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedVeloSpectrum(nSurveyID, strName);
            }
            return false;
        }

        public bool renameVeloSpectrum(int nSurveyID, int nID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renameVeloSpectrum(nSurveyID, nID, strNewName);
            }
            return false;
        }

        #endregion

        #region path line相关操作

        /// <summary>
        /// Path lines are read without a survey scope argument.
        /// </summary>
        public bool getPathLineInfo(ref List<gw_path_line_info> lstInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPathLineInfo(ref lstInfo);
            }
            return false;
        }

        public bool getPathIDByName(string strName, out int nID)
        {
            // nID starts at -1, returned with false when no backend exists.
            nID = -1;
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPathIDByName(strName, out nID);
            }
            return false;
        }
        public bool getPathLineData(int nPathID, ref List<gw_2d_point> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.getPathLineData(nPathID, ref lstData);
            }
            return false;
        }
        /// <summary>
        /// Same -1 default for the new path line's ID.
        /// </summary>
        public bool addPathLine(gw_path_line_info objInfo, List<gw_2d_point> lstData, out int nID)
        {
            nID = -1;
            if (m_refDatabase != null)
            {
                return m_refDatabase.addPathLine(objInfo, lstData, out nID);
            }
            return false;
        }
        public bool deletePathLine(int nID)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.deletePathLine(nID);
            }
            return false;
        }

        /// <summary>
        /// Updates the info record only; updatePathLine below replaces the point list.
        /// </summary>
        public bool updatePathLineInfo(gw_path_line_info objInfo)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updatePathLineInfo(objInfo);
            }
            return false;
        }
        public bool updatePathLine(int nID, List<gw_2d_point> lstData)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.updatePathLine(nID, lstData);
            }
            return false;
        }
        /// <summary>
        /// Path line name check with no scope argument.
        /// </summary>
        public bool isExistedPathLine(string strName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.isExistedPathLine(strName);
            }
            return false;
        }
        public bool renamePathLine(int nID, string strNewName)
        {
            if (m_refDatabase != null)
            {
                return m_refDatabase.renamePathLine(nID, strNewName);
            }
            return false;
        }
        #endregion

        public bool cleanTableData(string tableName, out string errMsg)
        {
            errMsg = string.Empty;
            // The && short-circuit gives false with an empty errMsg when no backend exists;
            // otherwise the backend's result and message are returned.
            return m_refDatabase != null && m_refDatabase.cleanTableData(tableName, out errMsg);
        }

        public bool hasSurveyInProject()
        {
            // The same short-circuit: false without a backend, otherwise the backend's answer for
            // the current project.
            return m_refDatabase != null && m_refDatabase.hasSurveyInProject();
        }
    }

}
