/*
 * Declares a base data-access class for a project store. It covers projects, surveys, post-stack
 * and pre-stack seismic, horizons, surfaces, wells (logs, tops, time-depth, images, core photos),
 * wavelets, polygons, faults, deep-learning models, cross-plot polygons, velocity spectra and path
 * lines. Every operation is a virtual method whose body here only returns a neutral result (false,
 * -1, 0, null or an empty string, or true for the project and survey deletes) and clears any out
 * parameter, so a derived class does the real storage work by overriding. The class keeps state
 * only for the database name, the opened project ID, an error string, a connection flag and a
 * service reference. The name and project ID are the only ones its own methods write, through
 * setDataBaseName and openProject.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;

using GW_Util;
using System.Drawing;


using NWGIBaseObj.Item;
using SEWPF.DataManager.Info;
using SEHorizonDataManager.Horizon;
namespace GW_Model
{
    /// <summary>
    /// A caller holding only this base type gets a quiet failure value back from every method,
    /// never an exception. So each operation a program needs must be overridden in a derived class.
    /// Methods with an errMsg out parameter leave it empty here, except createProject, so an empty
    /// message cannot be read as proof of success.
    /// </summary>
    public class GW_Database {
        /// <summary>
        /// Shared default name. It is static, so getDefaultDataBaseName works without an instance,
        /// and protected, so derived classes can read it. Each new instance copies it into
        /// m_strDBName when it is built.
        /// </summary>
        static protected string m_strDefaultDBName = "nwgi";

        /// <summary>
        /// Public service reference. Nothing in this class assigns or reads it, so it stays null on
        /// a new instance until code outside this class sets it.
        /// </summary>
        public gw_db_service m_refService;
        /// <summary>
        /// Public error text. No method here writes it; methods that report errors use their own
        /// errMsg out parameter, so this field and those messages are independent of each other.
        /// </summary>
        public string m_strError;
        /// <summary>
        /// Connection flag for derived classes. The base openConnect and closeConnect never touch
        /// it, so on a plain instance it stays false.
        /// </summary>
        protected bool m_bConnected;
        /// <summary>
        /// Per-instance database name, initialised from the static default. Changing it through
        /// setDataBaseName affects only this instance, and the static default keeps its value.
        /// </summary>
        protected string m_strDBName = m_strDefaultDBName;
        /// <summary>
        /// ID of the opened project, an empty string until openProject runs. It is kept as a string
        /// although many methods below take project IDs as int.
        /// </summary>
        protected string m_strProjectID = "";
        /// <summary>
        /// The constructor does nothing. All starting state comes from the field initialisers: the
        /// default name, an empty project ID, a null service and a false connection flag.
        /// </summary>
        public GW_Database()
        {
            
        }

        /// <summary>
        /// Returns the class-wide default, not any instance's current name. After setDataBaseName
        /// on an instance, this value and that instance's getDataBaseName can differ.
        /// </summary>
        static public string getDefaultDataBaseName()
        {
            return m_strDefaultDBName;
        }

        /// <summary>
        /// Only records the name; it opens nothing and checks nothing. Null or empty is stored as
        /// given and handed back by getDataBaseName.
        /// </summary>
        public void setDataBaseName(string strName)
        {
            m_strDBName = strName;
        }

        /// <summary>
        /// Returns the name last passed to setDataBaseName, or the static default if none was set.
        /// </summary>
        public string getDataBaseName()
        {
            return m_strDBName;
        }

        /// <summary>
        /// The ID is stored before the result is returned, so the stored ID changes even though the
        /// base version reports failure. Example: openProject("12") returns false, yet
        /// getOpenedProjectID then returns "12". An override that calls base.openProject keeps this
        /// recording step.
        /// </summary>
        public virtual bool openProject(string strProjectID)
        {
            m_strProjectID = strProjectID;
            return false;
        }

        /// <summary>
        /// Returns whatever the last openProject call stored, whether or not that call succeeded,
        /// and an empty string if openProject was never called.
        /// </summary>
        public string getOpenedProjectID()
        {
            return m_strProjectID;
        }

        /// <summary>
        /// Base version returns false without connecting and leaves m_bConnected as it was.
        /// </summary>
        public virtual bool openConnect()
        {
            return false;
        }

        /// <summary>
        /// Returns string.Empty rather than null, so a caller can compare the result against empty
        /// without a null check.
        /// </summary>
        public virtual string newDatabaseName()
        {
            return string.Empty;
        }

        /// <summary>
        /// The database-level operations (switch, create, delete, create tables, existence checks)
        /// all take the database name as a plain string. Here they return false, which for existDB
        /// and existTable reads as "not present".
        /// </summary>
        public virtual bool changeDatabase(string strDB)
        {
            return false;
        }

        public virtual bool createDataBase(string strDB)
        {
            return false;
        }

        public virtual bool deleteDataBase(string strDB)
        {
            return false;
        }

        public virtual bool createTablesOfDataBase(string strDB)
        {
            return false;
        }

        /// <summary>
        /// A no-op in the base class, so calling it without a prior openConnect, or calling it
        /// twice, does nothing.
        /// </summary>
        public virtual void closeConnect()
        {
        }

        /// <summary>
        /// A false result here means "does not exist". A caller that creates a database only when
        /// this is false would go on to call createDataBase, which in turn returns false.
        /// </summary>
        public virtual bool existDB(string strDB)
        {
            return false;
        }

        public virtual bool existTable(string strTableName)
        {
            return false;
        }

        //工区相关操作
        public virtual bool createProjectsTable()
        {
            // The four table-creation methods for projects, surveys, servers and projections each
            // return false here, with no table name parameter and no error text.
            return false;
        }
        public virtual bool createSurveysTable()
        {
            return false;
        }
        public virtual bool createServersTable()
        {
            return false;
        }
        public virtual bool createProjectionTable()
        {
            return false;
        }
        /// <summary>
        /// Returns -1 as the failed project ID and sets errMsg to a project-creation failure
        /// message. Unlike most methods here, the base version gives the caller a non-empty error
        /// text to show. A caller can treat any result below zero as failure.
        /// </summary>
        public virtual int createProject(string name, string path, string area, string desc,out string errMsg) {
            errMsg = "项目创建失败！";
            return -1;
        }

        /// <summary>
        /// Returns true, unlike most methods in this class, so deleting a project through the base
        /// type reports success while nothing is removed.
        /// </summary>
        public virtual bool deleteProject(int nProjectID) { return true; }

        /// <summary>
        /// Both list getters return one empty string rather than null or a collection, so the
        /// format of a filled result is set entirely by the overriding class.
        /// </summary>
        public virtual string getAllProjects() { return ""; }

        public virtual string getAllSRIDs() { return ""; }

        /// <summary>
        /// Returns null with an empty errMsg. A caller must test the list for null rather than
        /// relying on errMsg to detect failure.
        /// </summary>
        public virtual List<ServerEntity> getServerInfo(out string errMsg) 
        {
            errMsg = "";
            return null;
        }

        /// <summary>
        /// The ref list is not touched, so anything the caller already put in it stays there after
        /// a false return. The overloads take the whole list, a single info by ref, or a project ID
        /// plus info.
        /// </summary>
        public virtual bool getProjectInfo(ref List<gw_project_info> lstProject)
        {
            return false;
        }

        public virtual bool getProjectInfo(ref gw_project_info objInfo)
        {
            return false;
        }
        public virtual bool getProjectInfo(int nPrjID, ref gw_project_info objInfo) 
        {
            return false;
        }
        /// <summary>
        /// A false result reads as "no project with that name". A caller checking for duplicates
        /// before createProject would go on to create.
        /// </summary>
        public virtual bool isExistedProject(string strName)
        {
            return false;
        }

        /// <summary>
        /// Path and name updates take the int project ID, while the opened-project field holds a
        /// string ID; the caller converts between them.
        /// </summary>
        public virtual bool updateProjectPath(int nProjectID, string strPath)
        {
            return false;
        }

        public virtual bool updateProjectName(int nProjectID, string strName)
        {
            return false;
        }

        /// <summary>
        /// Takes the whole survey geometry in one call: inline and crossline ranges, azimuths, bin
        /// and line spacing, line counts and increments, origin, boundary text, projection ID,
        /// datum, replacement velocity, offsets and a server address. The base version clears
        /// errMsg and returns false without checking any of these values.
        /// </summary>
        public virtual bool addNewSeismicSurvey(int nProjectID, int nSurveyID, string strName, string strPath,
            int nInLineMin, int nInLineMax, int nXLineMin, int nXLineMax, float fInLineAzi, float fXLineAzi, float fCdpDis, 
            float fLineDis, int nInLineNum, int nXLineNum, string strBoundary, int nInLineInc, int nXLineInc,
            float fOriX, float fOriY, string strSurveyYear, int nProjectType, int nSRID, float fDatum, float fReplaceVel,
            int nOffsetX, int nOffsetY, string strServerIP,out string errMsg)
        {
            errMsg = "";
            return false;
        }

        /// <summary>
        /// Returns true like deleteProject, so a survey delete through the base type looks
        /// successful.
        /// </summary>
        public virtual bool deleteSurvey(int nSurveyID)
        {
            return true;
        }

        /// <summary>
        /// Survey list overloads: by project ID, all surveys, only 3D, only 2D, and a single survey
        /// by ID below. In each, the caller's list or info is left unchanged on a false return.
        /// </summary>
        public virtual bool getSurveyInfo(int nProjectID, ref List<gw_survey_info> lstSurveyInfo)
        {
            return false;
        }

        public virtual bool getSurveyInfo(ref List<gw_survey_info> lstSurveyInfo)
        {
            return false;
        }

        public virtual bool get3DSurveyInfo(ref List<gw_survey_info> lstSurveyInfo)
        {
            return false;
        }

        public virtual bool get2DSurveyInfo(ref List<gw_survey_info> lstSurveyInfo)
        {
            return false;
        }

        public virtual bool getSurveyInfo(int nSurveyID, ref gw_survey_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// Path and name updates key on the survey ID alone and return false here.
        /// </summary>
        public virtual bool updateSurveyPath(int nSurveyID, string strPath)
        {
            return false;
        }

        public virtual bool updateSurveyName(int nSurveyID, string strName)
        {
            return false;
        }

        /// <summary>
        /// False means the name is free, so duplicate checks made through the base type never block
        /// a new survey.
        /// </summary>
        public virtual bool isExistedSurvey(string strName)
        {
            return false;
        }

        /// <summary>
        /// renameSurvey and updateSurveyName both take a survey ID and a new name; which one a
        /// derived class implements decides which call works.
        /// </summary>
        public virtual bool renameSurvey(int nSurveyID, string strNewName)
        {
            return false;
        }
        
        public virtual bool updateSurveyNotes(int nSurveyID, string strNotes)
        {
            return false;
        }

        /// <summary>
        /// Activation flag update. Together with getActiveSurvey and getActiveSurveyID below it
        /// forms the active-survey round trip, and every part of it fails in the base class.
        /// </summary>
        public virtual bool updateSurveyActiveStatus(int nSurveyID, bool bActive)
        {
            return false;
        }

        public virtual bool getActiveSurvey(ref gw_survey_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// -1 is the no-active-survey value and matches the false from getActiveSurvey, so a caller
        /// can test either.
        /// </summary>
        public virtual int getActiveSurveyID()
        {
            return -1;
        }

        /// <summary>
        /// Datum and fill velocity arrive as double here, while addNewSeismicSurvey passes datum
        /// and replacement velocity as float.
        /// </summary>
        public virtual bool updateSurveyDatum(int nSurveyID, double fDatum, double fFillVelo)
        {
            return false;
        }

        //三维地震数据操作
        public virtual bool getSeismicInfo(int nSurveyID, ref List<gw_seismic_info> lstSeismicInfo)
        {
            // Post-stack seismic list overloads: all in a survey, filtered by group ID, filtered
            // by group name, and below a single data set by ID. Each needs the survey ID first.
            return false;
        }
        public virtual bool getSeismicInfo(int nSurveyID, int nGroupID, ref List<gw_seismic_info> lstSeismicInfo)
        {
            return false;
        }
        public virtual bool getSeismicInfo(int nSurveyID, string strGroup, ref List<gw_seismic_info> lstSeismicInfo) 
        {
            return false;
        }
        public virtual bool getSeismicInfo(int nSurveyID, int nSeismicID, ref gw_seismic_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// Notes and path updates identify the data set by survey ID plus data ID and return false
        /// here.
        /// </summary>
        public virtual bool updateSeismicNotes(int nSurveyID, int nID, string strNotes)
        {
            return false;
        }

        public virtual bool updateSeismicPath(int nSurveyID, int nID, string strPath)
        {
            return false;
        }

        /// <summary>
        /// Clears errMsg and returns false, so the caller gets a failed delete with no explanation.
        /// </summary>
        public virtual bool deleteSeismicInfo(int nSurveyID, int nSeismicID, out string errMsg)
        {
            errMsg = "";
            return false;
        }

        /// <summary>
        /// Rename keyed on survey and data ID.
        /// </summary>
        public virtual bool renameSeismic(int nSurveyID, int nID, string strNewName)
        {
            return false;
        }

        /// <summary>
        /// Lists seismic info per project rather than per survey, into a list of a different
        /// element type from getSeismicInfo.
        /// </summary>
        public virtual bool getSeismicProjectInfo(int nProjectID, ref List<gw_seismic_project_info> lstSeismicProjInfo) 
        {
            return false;
        }

        /// <summary>
        /// Takes the survey and data set IDs as strings, the amplitude limits and mute value, a
        /// maximum block size, a load parameter object and a raw byte array. The base version reads
        /// none of them and returns false.
        /// </summary>
        public virtual bool addSeisDataSet(string se_id, string dataSetId, string dataName, string fileName,
            float maxvalidAmp, float minvalidAmp, float muteAmp, int maxBlockSize,
            GSeisLoadParameter pGSeisLoadParameter, 
            byte[] aaaa, string notes, string path) {
            return false;
        }

        /// <summary>
        /// The trace array is passed by ref so an override can allocate or replace it. The base
        /// version leaves the caller's reference unchanged, so a null passed in is still null
        /// afterwards.
        /// </summary>
        public virtual bool readSeismicData(int nSurveyID, int nSeismicID,  int nInLine, int nXLine, ref float[] refTraceData)
        {
            return false;
        }
        /// <summary>
        /// Inline slice over a crossline range, into a 2-D array by ref. The base version neither
        /// allocates the array nor checks that the start is below the end.
        /// </summary>
        public virtual bool readInLineSeismicData(int nSurveyID, int nSeismicID, int nInLine, ref float[,] refInLineData, int nStartXLine, int nEndXLine) 
        {
            return false;
        }
        /// <summary>
        /// Crossline slice over an inline range, the mirror image of the inline reader.
        /// </summary>
        public virtual bool readXLineSeismicData(int nSurveyID, int nSeismicID, int nXLine, ref float[,] refXLineData, int nStartInLine, int nEndInLine) 
        {
            return false;
        }
        /// <summary>
        /// Reads traces along a polyline of System.Drawing.Point positions into a 2-D array. An
        /// empty point list gets the same false as any other input.
        /// </summary>
        public virtual bool readPathLineSeismicData(int nSurveyID, int nSeismicID, List<Point> lstPath, ref float[,] refPathLineData) 
        {
            return false;
        }

        /// <summary>
        /// Both existence checks return false, which callers read as "name not taken".
        /// </summary>
        public virtual bool isExistedSeismic(int nSurveyID, string strName) 
        {
            return false;
        }

        public virtual bool isExistedSeismicGroup(int nSurveyID, string strGroupName)
        {
            return false;
        }

        /// <summary>
        /// Maps a list of category IDs to names in a second list passed by ref. The base version
        /// adds nothing, so the name list keeps its earlier contents.
        /// </summary>
        public virtual bool getSeismicCategoryInfo(List<int> lstCategoryID, ref List<string> lstCategoryName)
        {
            return false;
        }
        
        /// <summary>
        /// The out group info is filled field by field with -1 and an empty name so it is
        /// definitely assigned before return. A caller can test m_nGroupID &lt; 0 as well as the
        /// bool.
        /// </summary>
        public virtual bool addSeismicGroup(int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            objInfo.m_nGroupID = -1;
            objInfo.m_strGroupName = "";
            return false;
        }

        /// <summary>
        /// Renaming a group keys on its ID, not its old name.
        /// </summary>
        public virtual bool renameSeismicGroup(int nSurveyID, int nGroupID, string strGroup)
        {
            return false;
        }

        /// <summary>
        /// Group membership methods (delete a group, clear its members, add one data item, remove
        /// from one group, remove from every group) all key on survey ID and return false here.
        /// </summary>
        public virtual bool deleteSeismicGroup(int nSurveyID, int nGroupID) { return false; }

        public virtual bool clearSeismicOfGroup(int nSurveyID, int nGroupID) { return false; }

        public virtual bool addSeismicIntoGroup(int nSurveyID, int nGroupID, int nDataID) { return false; }

        public virtual bool removeSeismicFromGroup(int nSurveyID, int nGroupID, int nDataID) { return false; }

        public virtual bool removeSeismicFromAllGroup(int nSurveyID, int nDataID) { return false; }

        /// <summary>
        /// Two overloads fill either group names or full group info; the ref list element type
        /// picks the overload.
        /// </summary>
        public virtual bool getSeismicGroupInfo(int nSurveyID, ref List<string> lstGroup) 
        {
            return false;
        }

        public virtual bool getSeismicGroupInfo(int nSurveyID, ref List<gw_group_info> lstGroup) { return false; }

        /// <summary>
        /// Default group lookup; the ref info is left as the caller passed it.
        /// </summary>
        public virtual bool getSeismicDefaultGroupInfo(int nSurveyID, ref gw_group_info refDefaultGroupInfo) { return false; }

        //三维叠前地震数据操作
        public virtual bool getPrestackSeismicInfo(int nSurveyID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            // Pre-stack list overloads: all in a survey, filtered by a data type number, and a
            // single data set by ID. The meaning of the type number is not defined here.
            return false;
        }

        public virtual bool getPrestackSeismicInfo(int nSurveyID,int nDataType, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            return false;
        }
        public virtual bool getPrestackSeismicInfo(int nSurveyID, int nSeismicID, ref gw_prestack_seismic_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// Group-filtered pre-stack lists by group name or group ID, with and without the data type
        /// filter below. Which overload runs depends on the argument types: an int group ID versus
        /// a string name.
        /// </summary>
        public virtual bool getPrestackSeismicInfoOfGroup(int nSurveyID, string strGroup, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            return false;
        }
        public virtual bool getPrestackSeismicInfoOfGroup(int nSurveyID, int nGroupID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            return false;
        }

        public virtual bool getPrestackSeismicInfoOfGroup(int nSurveyID, int nDataType, string strGroupName, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            return false;
        }

        public virtual bool getPrestackSeismicInfoOfGroup(int nSurveyID, int nDataType, int nGroupID, ref List<gw_prestack_seismic_info> lstSeismicInfo)
        {
            return false;
        }

        /// <summary>
        /// Path update keyed on survey and data ID.
        /// </summary>
        public virtual bool updatePrestackSeismicPath(int nSurveyID, int nID, string strPath)
        {
            return false;
        }

        /// <summary>
        /// Clears errMsg and returns false, the same shape as the post-stack deleteSeismicInfo.
        /// </summary>
        public virtual bool deletePrestackSeismicInfo(int nSurveyID, int nSeismicID, out string errMsg)
        {
            errMsg = "";
            return false;
        }

//片数据集是否存在
        public virtual bool isExistedPrestackSeismic(int nSurveyID, string strName)
        {
            return false;
        }

//片数据集组是否存在
        public virtual bool isExistedPrestackSeismicGroup(int nSurveyID, string strGroupName)
        {
            return false;
        }

        /// <summary>
        /// Rename keyed on survey and data ID.
        /// </summary>
        public virtual bool renamePrestackSeismic(int nSurveyID, int nID, string strNewName)
        {
            return false;
        }

        /// <summary>
        /// Pre-stack group lists come with and without a type ID, and as names or full info. That
        /// gives four overloads, chosen by the argument count and the list element type.
        /// </summary>
        public virtual bool getPrestackSeismicGroupInfo(int nSurveyID, int nTypeID, ref List<gw_group_info> lstGroup)
        {
            return false;
        }

        public virtual bool getPrestackSeismicGroupInfo(int nSurveyID, int nTypeID, ref List<string> lstGroup)
        {
            return false;
        }

        /// <summary>
        /// Rename by group ID; returns false.
        /// </summary>
        public virtual bool renamePrestackSeismicGroup(int nSurveyID, int nGroupID, string strGroup) { 
            return false;
        }


        public virtual bool getPrestackSeismicGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            return false;
        }

        public virtual bool getPrestackSeismicGroupInfo(int nSurveyID, ref List<gw_group_info> lstGroup) { return false; }

        /// <summary>
        /// Default pre-stack group lookup; the ref info is left unchanged.
        /// </summary>
        public virtual bool getPrestackSeismicDefaultGroupInfo(int nSurveyID, ref gw_group_info refDefaultGroupInfo) {
            return false;
        }

        /// <summary>
        /// Same out-filling as addSeismicGroup: ID -1 and empty name, so the result is always
        /// assigned.
        /// </summary>
        public virtual bool addPrestackSeismicGroup(int nSurveyID, string strGroup, out gw_group_info objInfo)
        {
            objInfo.m_nGroupID = -1;
            objInfo.m_strGroupName = "";
            return false;
        }

        /// <summary>
        /// Pre-stack group membership methods, matching the post-stack set one for one.
        /// </summary>
        public virtual bool deletePrestackSeismicGroup(int nSurveyID, int nGroupID) { return false; }

        public virtual bool clearPrestackSeismicOfGroup(int nSurveyID, int nGroupID) { return false; }

        public virtual bool addPrestackSeismicIntoGroup(int nSurveyID, int nGroupID, int nDataID) { return false; }

        public virtual bool removePrestackSeismicFromGroup(int nSurveyID, int nGroupID, int nDataID) { return false; }

        public virtual bool removePrestackSeismicFromAllGroup(int nSurveyID, int nDataID) { return false; }

        /// <summary>
        /// Unlike most horizon methods, this takes the survey ID as a string. It clears errMsg and
        /// returns false.
        /// </summary>
        public virtual bool addNewHorizonGroup(string se_id, string groupdesc, string ow_source, out string errMsg) {
            errMsg = "";
            return false;
        }

        /// <summary>
        /// Group listings for horizons use the pickset group info type, not the general group info
        /// type used for seismic and surfaces.
        /// </summary>
        public virtual bool getHorizonGroupInfo(int nSurveyID, ref List<gw_pickset_group_info> lstGroupInfo)
        {
            return false;
        }

        public virtual bool getHorizonGroupInfo(int nSurveyID, int nGroupID, ref gw_pickset_group_info refGroupInfo) { return false; }

        /// <summary>
        /// Sets the out ID to -1 before returning false, so a caller that ignores the bool still
        /// sees an invalid ID.
        /// </summary>
        public virtual bool getHorizonIdByName(int nSurveyID, string strName, out int nHorizonID) 
        {
            nHorizonID = -1;
            return false; 
        }

        /// <summary>
        /// Horizon info overloads: all in a survey, filtered by group, and below a single horizon
        /// by ID.
        /// </summary>
        public virtual bool getHorizonInfo(int nSurveyID, ref List<gw_horizon_info> lstHorizonInfo)
        {
            return false;
        }

        public virtual bool getHorizonInfo(int nSurveyID, int nGroupID, ref List<gw_horizon_info> lstHorizonInfo) {
            return false;
        }

        public virtual bool getHorizonInfo(int nSurveyID, int nHorizonID, ref gw_horizon_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// Horizon values travel as a float 2-D grid by ref. The base version does not touch the
        /// array.
        /// </summary>
        public virtual bool updateHorizonData(int nSurveyID, int nHorizonID,  ref float[,] refHorizonData)
        {
            return false;
        }
        /// <summary>
        /// Info is passed by ref so an override can write stored values back into it, such as an
        /// assigned ID.
        /// </summary>
        public virtual bool createHorizon(int nSurveyID, ref gw_horizon_info objInfo, ref float[,] refAttrData)
        {
            return false;
        }
        /// <summary>
        /// Reads horizon values into the ref grid; on the base false the caller's array is
        /// unchanged.
        /// </summary>
        public virtual bool getHorizonData(int nSurveyID, int nHorizonID, ref float[,] refHorizonData)
        {
            return false;
        }
        /// <summary>
        /// 添加地震解释数据
        /// </summary>
        /// <param name="se_id"></param>
        /// <param name="GSHorizonDataBlobObj"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual bool addHorizonBlob(string se_id, GSHorizonDataBlob GSHorizonDataBlobObj,out string errMsg) {
            // The blob object is not read; errMsg is emptied and false returned.
            errMsg = "";
            return false;
        }
        /// <summary>
        /// 删除层位数据
        /// </summary>
        /// <param name="se_id"></param>
        /// <param name="hrz_id"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual bool deleteHorizon(string se_id, int hrz_id,out string errMsg) {
            // Deletes by a string survey ID and an int horizon ID, with errMsg empty on the base
            // false.
            errMsg = "";
            return false; 
        }

        /// <summary>
        /// Group delete with the same string survey ID convention as addNewHorizonGroup.
        /// </summary>
        public virtual bool deleteHorizonGroup(string se_id, int groupID, out string errMsg) {
            errMsg = "";
            return false; 
        }
       
        /// <summary>
        /// Two existence checks: within a group, or anywhere in the survey. Both report "not
        /// found".
        /// </summary>
        public virtual bool isExistedHorizon(int nSurveyID, int nGroupID, string strName) { return false; }
        public virtual bool isExistedHorizon(int nSurveyID, string strName) { return false; }

        /// <summary>
        /// Color change uses System.Drawing.Color. The base version ignores it.
        /// </summary>
        public virtual bool resetHorizonColor(int nSurveyID, int nID, System.Drawing.Color objNewColor)
        {
            return false;
        }

        public virtual bool renameHorizon(int nSurveyID, int nID, string strNewName)
        {
            return false;
        }

        /// <summary>
        /// Surface group creation fills the out info with -1 and an empty name, as the seismic
        /// group methods do.
        /// </summary>
        public virtual bool addSurfaceGroup(int nSurveyID, string strGroup, out gw_group_info objInfo) {
            objInfo.m_nGroupID = -1;
            objInfo.m_strGroupName = "";
            return false; 
        }

        /// <summary>
        /// Surface group rename, delete and default lookup key on survey and group ID.
        /// </summary>
        public virtual bool renameSurfaceGroup(int nSurveyID, int nGroupID, string strGroup) { return false; }

        public virtual bool deleteSurfaceGroup(int nSurveyID, int nGroupID) { return false; }

        public virtual bool getSurfaceDefaultGroupInfo(int nSurveyID, ref gw_group_info refDefaultGroupInfo) { return false; }

        /// <summary>
        /// Group listings as names or as full info, chosen by the list element type.
        /// </summary>
        public virtual bool getSurfaceGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            return false;
        }

        public virtual bool getSurfaceGroupInfo(int nSurveyID, ref List<gw_group_info> lstGroup) { return false; }

        /// <summary>
        /// Returns a list of group IDs because one surface can be placed in several groups through
        /// addSurfaceIntoGroup.
        /// </summary>
        public virtual bool getSurfaceGroupID(int nSurveyID, int nSurfaceID, ref List<int> lstGroupID) { return false; }

        /// <summary>
        /// Sets the out ID to -1 before returning false, matching getHorizonIdByName.
        /// </summary>
        public virtual bool getSurfaceIdByName(int nSurveyID, string strName, out int nSurfaceID) 
        {
            nSurfaceID = -1;
            return false; 
        }

        /// <summary>
        /// Surface info overloads: all in a survey, by group name, by group ID, and a single
        /// surface by ID.
        /// </summary>
        public virtual bool getSurfaceInfo(int nSurveyID, ref List<gw_surface_info> lstSurfaceInfo)
        {
            return false;
        }

        public virtual bool getSurfaceInfo(int nSurveyID, string strGroup, ref List<gw_surface_info> lstSurfaceInfo)
        {
            return false;
        }
        public virtual bool getSurfaceInfo(int nSurveyID, int nGroupID, ref List<gw_surface_info> lstSurfaceInfo) { return false; }

        public virtual bool getSurfaceInfo(int nSurveyID, int nSurfaceID, ref gw_surface_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// Surface group membership methods, matching the seismic and pre-stack sets.
        /// </summary>
        public virtual bool clearSurfaceOfGroup(int nSurveyID, int nGroupID) { return false; }

        public virtual bool addSurfaceIntoGroup(int nSurveyID, int nGroupID, int nDataID) { return false; }

        public virtual bool removeSurfaceFromGroup(int nSurveyID, int nGroupID, int nDataID) { return false; }

        public virtual bool removeSurfaceFromAllGroup(int nSurveyID, int nDataID) { return false; }

        /// <summary>
        /// Geometry comes as separate X, Y and Z double grids plus a float attribute grid, with the
        /// target group IDs in a ref list. The base version reads none of them.
        /// </summary>
        public virtual bool createSurface(ref gw_surface_info objInfo, ref List<int> lstGroupID,
                    ref double[,] refXData, ref double[,] refYData, ref double[,] refZData, ref float[,] refAttrData)
        {
            return false;
        }

        /// <summary>
        /// Full read of the geometry and attribute grids into the caller's ref arrays; on false
        /// they are left unchanged.
        /// </summary>
        public virtual bool getSurfaceData(int nSurveyID, int nSurfaceID, 
                    ref double[,] refXData, ref double[,] refYData, ref double[,] refZData, ref float[,] refAttrData)
        {
            return false;
        }

        /// <summary>
        /// Attribute-only read. It lets a caller fetch values without the three coordinate grids.
        /// </summary>
        public virtual bool getSurfaceData(int nSurveyID, int nSurfaceID, ref float[,] refAttrData)
        {
            return false;
        }

        /// <summary>
        /// Both existence checks return false, meaning the name is free.
        /// </summary>
        public virtual bool isExistedSurfaceGroup(int nSurveyID, string strGroupName)
        {
            return false;
        }

        public virtual bool isExistedSurface(int nSurveyID, string strName)
        {
            return false;
        }

        /// <summary>
        /// Delete and rename key on survey and surface ID.
        /// </summary>
        public virtual bool deleteSurface(int nSurveyID, int nID)
        {
            return false;
        }

        public virtual bool renameSurface(int nSurveyID, int nID, string strNewName)
        {
            return false;
        }

        /// <summary>
        /// Full replacement of the geometry and attribute grids; the first parameter is named
        /// nSruveyID.
        /// </summary>
        public virtual bool updateSurfaceData(int nSruveyID, int nSurfaceID, ref double[,] refXData, ref double[,] refYData, ref double[,] refZData, ref float[,] refAttrData)
        {
            return false;
        }
        /// <summary>
        /// Stores a surface data type value from the gw_surface_datatype enum.
        /// </summary>
        public virtual bool updateSurfaceDataType(int nSurveyID, int nID, gw_surface_datatype enumType)
        {
            return false;
        }

        /// <summary>
        /// Description text update keyed on survey and surface ID.
        /// </summary>
        public virtual bool updateSurfaceDescInfo(int nSurveyID, int nID, string strDescInfo)
        {
            return false;
        }

        /// <summary>
        /// Well category and group listings fill ref lists and return false here.
        /// </summary>
        public virtual bool getWellCategoryInfo(ref List<gw_well_category_info> lstWellCategory)
        {
            return false;
        }

        public virtual bool getWellGroupInfo(ref List<gw_well_group_info> lstWellGroupInfo)
        {
            return false;
        }

        /// <summary>
        /// Single group lookup by ID; the ref info is unchanged on false.
        /// </summary>
        public virtual bool getWellGroupInfo(int nWellGroupID, ref gw_well_group_info refWellGroupInfo)
        {
            return false;
        }

        /// <summary>
        /// Returns null with empty errMsg; the caller must null-check the path info.
        /// </summary>
        public virtual WellPathInfo getFirstWellPathInfo(int _projId, string wellName, out string errMsg) {
            errMsg = "";
            return null;
        }

        //地震查看数据集导入操作
        public virtual int getSPSIdByName(string spsName, out string errMsg) {

            errMsg = "";
            return 0;
        }
        /// <summary>
        /// 获取地震数据集的下一条
        /// </summary>
        /// <param name="se_id"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual string getNextDataSetID(int se_id, out string errMsg)
        {

            // Returns null, not an empty string. Code that builds an insert from this ID must
            // null-check it.
            errMsg = "";
            return null;
        }
        /// <summary>
        /// Generic next-ID lookup by table name, also returning null.
        /// </summary>
        public virtual string getNextID(string strTableName, out string errMsg)
        {

            errMsg = "";
            return null;
        }

        //井头文件数据导入
        public virtual bool importWellHeadInfo(int projId, string wellInfoStr, out string errMsg) {//导入井头信息
            // errMsg is cleared; the well string is not parsed.
            errMsg = "";
            return false;
        }

        /// <summary>
        /// Returns null; the names string is passed through as given.
        /// </summary>
        public virtual string getWellIdInfoByNames(int projId, string wellNames, out string errMsg) { //按条件获取井id
            errMsg = "";
            return null;
        }

        /// <summary>
        /// The loader info is not read and no error text is given.
        /// </summary>
        public virtual bool updateWellHeadInfo(int projId, WellLoaderInfo wli, out string errMsg) {//更新井头信息
            errMsg = "";
            return false;
        }
        /// <summary>
        /// 获得SPS文件列表
        /// </summary>
        /// <param name="seismic"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual ObservableCollection<SPSFileInfo> getSPS_File_Info(string seismicId, out string errMsg) {
            // Returns null for the SPS file collection; the caller must null-check before binding
            // it.
            errMsg = "";
            return null;
        }

        /// <summary>
        /// SPS file name info list keyed on an int seismic ID, while getSPS_File_Info takes a
        /// string ID.
        /// </summary>
        public virtual List<SPSFileNameInfos> getSPSFileNameInfo(int seismic, out string errMsg) {
            errMsg = "";
            return null;
        }

        /// <summary>
        /// SEG-Y file schema list; null here.
        /// </summary>
        public virtual List<FileDataSchameInfo> getSegyFileInfo(int seismic, out string errMsg) {

            errMsg = "";
            return null;
        }

        /// <summary>
        /// Insert of SEG-Y file schema rows for one seismic ID; returns false with errMsg empty.
        /// </summary>
        public virtual bool innsertSegyFile(int seismicId, List<FileDataSchameInfo> fileDataSchemaStr, out string errMsg) {//添加segyToken文件

            errMsg = "";
            return false;
        }

        /// <summary>
        /// Removes SEG-Y info for one seismic ID; false here.
        /// </summary>
        public virtual bool deleteSegyInfo(int seismicId, out string errMsg) {

            errMsg = "";
            return false;
        }

        /// <summary>
        /// Shot, SEG-Y and X-record listings for one seismic ID each return null with errMsg empty.
        /// </summary>
        public virtual List<SPSShotInfo> getMinShot(int SeismicId, out string errMsg)
        {
            errMsg = "";
            return null;
        }

        public virtual List<SPSSegyInfo> getSegYInfos(int SeismicId, out string errMsg) {

            errMsg = "";
            return null;
        }

        public virtual List<SPSXInfo> getSPSXInfos(int SeismicId, out string errMsg) {

            errMsg = "";
            return null;
        }

        /// <summary>
        /// Returns nothing and has no errMsg, so a caller cannot learn whether the update ran.
        /// </summary>
        public virtual void updateSegyDataExecute(List<SPSSegyInfo> segyInfos, int seismicId) { }

        /// <summary>
        /// Void with an errMsg out parameter. Failure can only be signalled through the message,
        /// and here it is always empty.
        /// </summary>
        public virtual void upDataTraceAndLine(int SeismicId, out string errMsg) {
            
            errMsg = "";
        }

        /// <summary>
        /// Maps file names to raw file bytes. Null here, so the caller must check it before
        /// indexing by file name.
        /// </summary>
        public virtual Dictionary<string, byte[]> getSPS_FileContent_Info(string seismicId, List<string> fileNames, out string errMsg) {
           
            errMsg = "";
            return null;
        }

        /// <summary>
        /// Returns null for the well header list.
        /// </summary>
        public virtual List<WellLoaderInfo> getWellHeadInfo(int projId, out string errMsg) {//查询所有井头信息
            errMsg = "";
            return null;
        }
        //地震查看R
        public virtual ObservableCollection<SPSPagedCollectionView.MyDataRow> getSPS_R_Info(int seismicId, int SPSFileIndex, out string errMsg) {
            errMsg = "";
            return null;
        }
        //地震查看X
        public virtual ObservableCollection<SPSPagedCollectionView.MyDataRow> getSPS_X_Info(
            int seismicId, int SPSFileIndex, out string errMsg) {
            errMsg = "";
            return null;
        }

        /// <summary>
        /// Shot data list; null.
        /// </summary>
        public virtual List<SPSDataInfo> getSPSShotInfo(int seismicId, out string errMsg) {
            errMsg = "";
            return null;
        }

        /// <summary>
        /// Receiver data grouped by string key; null.
        /// </summary>
        public virtual Dictionary<string, List<SPSDataInfo>> getSPSReceiverInfo(int seismicId, out string errMsg) {
            errMsg = "";
            return null;
        }

        public virtual ObservableCollection<SPSPagedCollectionView.MyDataRow> getSPS_S_Info(
            int seismicId, int SPSFileIndex, out string errMsg) {
            errMsg = "";
            return null;
        }

        /// <summary>
        /// A parameterless overload of getSeismicInfo that returns a collection instead of a bool
        /// with a ref list. The base version returns null.
        /// </summary>
        public virtual ObservableCollection<SeimicInfo> getSeismicInfo() {
            return null;
        }
        /// <summary>
        /// 删除所有的井头信息
        /// </summary>
        /// <param name="projId"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual bool deleteWellHeadInfo(int projId, WellLoaderInfo wli, out string errMsg) {
            // Deletes the well headers described by the loader info; false with empty errMsg.
            errMsg = "";
            return false;
        }

        /// <summary>
        /// 删除卡片数据
        /// </summary>
        /// <param name="projId"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual bool deletePickHeaderInfo(int projId, WellLoaderInfo wli, out string errMsg) {
            // Same signature shape as deleteWellHeadInfo and the same false result.
            errMsg = "";
            return false;
        }

        /// <summary>
        /// 导入pick卡片数据
        /// </summary>
        /// <param name="projId"></param>
        /// <param name="pickInfoStr"></param>
        /// <returns></returns>
        public virtual bool importPickHeadInfo(int projId, List<PickLoaderInfo> pickInfoStr, out string errMsg) {

            // Pick list is not read; returns false.
            errMsg = "";
            return false;
        }

        /// <summary>
        /// deletePickSurf exists by int ID and by name; which one runs depends on the argument
        /// type.
        /// </summary>
        public virtual bool deletePickSurf(int nID)
        {
            return false;

        }

        public virtual bool deletePickSurf(string strName)
        {
            return false;

        }
        
        /// <summary>
        /// Log curve delete keyed on project and loader info; false here.
        /// </summary>
        public virtual bool deleteLogCurveInfo(int projId, WellLoaderInfo wli, out string errMsg) {

            errMsg = "";
            return false;
        }

        /// <summary>
        /// 查询井表格数据
        /// </summary>
        /// <param name="projId"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual List<SEWPF.DataManager.Info.WellManagementInfo.WellManageInfo> getWellManageInfo(int projId,int wellId, out string errMsg) {

            // Well table rows for one well; null.
            errMsg = "";
            return null;
        }

        /// <summary>
        /// 查询log数据
        /// </summary>
        /// <param name="projId"></param>
        /// <param name="wellId"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual List<LogCurveInfo> getLogCurveInfo(int projId, int wellId, out string errMsg) {

            // Log curve list; null, so callers must check it before iterating.
            errMsg = "";
            return null;
        }

        /// <summary>
        /// 查询地井数据
        /// </summary>
        /// <param name="projId"></param>
        /// <param name="wellId"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual List<TDCurveInfo> getTDCurveInfo(int projId, int wellId, out string errMsg) {

            // Time-depth curve list; null.
            errMsg = "";
            return null;
        }

        /// <summary>
        /// Single well path object; null.
        /// </summary>
        public virtual SEWPF.DataManager.Info.WellPathObjInfo.WellPathLoadInfoTwo getWellPathInfo(int projId, int wellId, out string errMsg) {
            errMsg = "";
            return null;
        }

        /// <summary>
        /// Log curve import; the list is not read.
        /// </summary>
        public virtual bool importLogCurveData(int projId, List<LogCurveData> logCurveDataList, out string errMsg) {

            errMsg = "";
            return false;
        }

        /// <summary>
        /// Well path import and delete take the same path object type and both return false.
        /// </summary>
        public virtual bool importWellPathData(int projId, SEWPF.DataManager.Info.WellPathObjInfo.WellPathLoadInfoTwo wplit, out string errMsg) {
            errMsg = "";
            return false;
        }

        public virtual bool deleteWellPathData(int projId, SEWPF.DataManager.Info.WellPathObjInfo.WellPathLoadInfoTwo wplit, out string errMsg) {
            errMsg = "";
            return false;
        }

        /// <summary>
        /// Time-depth curve import and delete, keyed on the curve info.
        /// </summary>
        public virtual bool importTimeDataCurveData(int projId, TDCurveInfo tdi, out string errMsg) {
            errMsg = "";
            return false;
        }

        public virtual bool deleteTimeDataCurveData(int projId, TDCurveInfo tdi, out string errMsg) {
            errMsg = "";
            return false;
        }
        
        /// <summary>
        /// 更新Segy数据块
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pGSeisLoadParameter"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public virtual bool updateSegyInfo(string id,GSeisLoadParameter pGSeisLoadParameter,out string errMsg) {
            // The load parameter object is not read; errMsg is emptied and false returned.
            errMsg = "";
            return false;
        }
#region Well deduction
        /// <summary>
        /// 获取井头信息
        /// </summary>
        /// <param name="lstWellInfo"></param>
        /// <returns></returns>
        public virtual bool getWells(ref List<gw_well_header_info> lstWellInfo)
        {
            // Header lists for all wells or for one project ID; the ref list is unchanged on
            // false.
            return false;
        }
        public virtual bool getWells(int nPrjID, ref List<gw_well_header_info> lstWellInfo)
        {
            return false;
        }
#region 井操作
        /// <summary>
        /// 判断该名称的井是否存在
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public virtual bool isExistedWell(string strName)
        {
            // False means no well has that name, so a rename or create check through the base type
            // never finds a clash.
            return false;
        }

        /// <summary>
        /// 重命名井
        /// </summary>
        /// <param name="nWellID"></param>
        /// <param name="strNewName"></param>
        /// <returns></returns>
        public virtual bool renameWell(int nWellID, string strNewName)
        {
            // Rename by well ID; false.
            return false;
        }

        /// <summary>
        /// 删除井及对应的log，载体等信息
        /// </summary>
        /// <param name="nWellID"></param>
        /// <returns></returns>
        public virtual bool deleteWell(int nWellID)
        {
            // Returns false here, so a caller sees the whole cascade delete as failed.
            return false;
        }
#endregion

#region 井头操作
        public virtual bool deleteWellHeader(int nWellID)
        {
            // Header-only delete by well ID.
            return false;
        }
#endregion

#region 井偏移距操作
        public virtual bool deleteWellDeviation(int nWellID)
        {
            // Deviation delete by well ID.
            return false;
        }
#endregion

#region 井log操作
        public virtual bool deleteWellLog(int nWellID)
        {
            // Log delete overloads: every log of a well, or one log by its ID.
            return false;
        }
        public virtual bool deleteWellLog(int nWellID, int nLogID)
        {
            return false;
        }
#endregion

#region 井层位操作
        public virtual bool deleteWellTops(int nWellID)
        {
            // Top delete overloads: every top of a well, or one top. isExistWellTop checks a top
            // name without a well ID.
            return false;
        }
        public virtual bool deleteWellTop(int nWellID,int nTopID)
        {
            return false;
        }
        public virtual bool isExistWellTop(string strName)
        {
            return false;
        }
#endregion

#region 井时深操作
        public virtual bool deleteTimeDepth(int nWellID)
        {
            // Time-depth delete by well, or by well plus table ID. A third overload below deletes
            // by info object.
            return false;
        }
        public virtual bool deleteTimeDepth(int nWellID, int nTimeDepthID)
        {
            return false;
        }
#endregion

#region 井成果操作
        public virtual bool deleteConclusion(int nWellID)
        {
            // Conclusion delete overloads by well or by well plus conclusion ID. A by-name
            // overload appears further down.
            return false;
        }
        public virtual bool deleteConclusion(int nWellID, int nConclusionID)
        {
            return false;
        }
#endregion

#region 井图操作
        public virtual bool deleteWellLogImage(int nWellID)
        {
            // Log image delete by well or by single image ID.
            return false;
        }
        public virtual bool deleteWellLogImage(int nWellID, int nImageID)
        {
            return false;
        }
#endregion

#region 岩芯图片操作
        public virtual bool deleteWellCoreWafer(int nWellID)
        {
            // Core photo delete by well or by single photo ID.
            return false;
        }
        public virtual bool deleteWellCoreWafer(int nWellID, int nCoreWaferID)
        {
            return false;
        }
#endregion

#region 井组操作
        /// <summary>
        /// 删除井的组成员关系信息
        /// </summary>
        /// <param name="nWellID"></param>
        /// <returns></returns>
        public virtual bool deleteWellGroupRelation(int nWellID)
        {
            // Removes only group membership; false here.
            return false;
        }
#endregion

#region 井信息
        /// <summary>
        /// Well lists by category or group, each with and without a project ID, plus an unfiltered
        /// list. Every ref list is left unchanged on false.
        /// </summary>
        public virtual bool getWellInfoInCategory(int nProjectID, int nWellCategoryID, ref List<gw_well_header_info> lstWellInfo)
        {
            return false;
        }

        public virtual bool getWellInfoInCategory(int nWellCategoryID, ref List<gw_well_header_info> lstWellInfo)
        {
            return false;
        }

        public virtual bool getWellInfo(ref List<gw_well_header_info> lstWellInfo)
        {
            return false;
        }

        public virtual bool getWellInfoInGroup(int nProjectID, int nWellGroupID, ref List<gw_well_header_info> lstWellInfo)
        {
            return false;
        }

        public virtual bool getWellInfoInGroup(int nWellGroupID, ref List<gw_well_header_info> lstWellInfo)
        {
            return false;
        }

        /// <summary>
        /// Single well lookups with and without a project ID.
        /// </summary>
        public virtual bool getWellInfo(int nProjectID, int nWellID, ref gw_well_header_info objInfo)
        {
            return false;
        }

        public virtual bool getWellInfo(int nWellID, ref gw_well_header_info objInfo)
        {
            return false;
        }
#endregion

#region 井log
        /// <summary>
        /// Log info overloads: by project and well, by well, by log ID, and by well plus log name.
        /// The int-only overloads differ only in meaning (well ID versus log ID) and in the
        /// argument type, a list versus a single info.
        /// </summary>
        public virtual bool getWellLogInfo(int nProjectID, int nWellID, ref List<gw_well_log_info> lstWellLogInfo)
        {
            return false;
        }
        public virtual bool getWellLogInfo(int nWellID, ref List<gw_well_log_info> lstWellLogInfo)
        {
            return false;
        }
        public virtual bool getWellLogInfo(int nID, ref gw_well_log_info objInfo)
        {
            return false;
        }
        public virtual bool getWellLogInfo(int nWellID, string strLogName, ref gw_well_log_info objInfo)
        {
            return false;
        }
        /// <summary>
        /// Collects distinct log names across wells into a ref list; false here.
        /// </summary>
        public virtual bool getWellLogName(ref List<string> lstWellLogName)
        {
            return false;
        }
        /// <summary>
        /// Log samples as a float list, with or without a project ID.
        /// </summary>
        public virtual bool getWellLogData(int nProjectID, int nLogID, ref List<float> lstWellLog)
        {
            return false;
        }
        public virtual bool getWellLogData(int nLogID, ref List<float> lstWellLog)
        {
            return false;
        }

        /// <summary>
        /// False means the log name is free for that well.
        /// </summary>
        public virtual bool isExistedWellLog(int nWellID, string strName) { 
            return false;
        }

        /// <summary>
        /// Rename keyed on the log's own ID, not the well.
        /// </summary>
        public virtual bool renameWellLog(int nWellLogID, string strNewName)
        {
            return false;
        }
#endregion

#region 井层位
        /// <summary>
        /// Pick surface list; the ref list is unchanged.
        /// </summary>
        public virtual bool getPickSurf(ref List<gw_pick_surf> lstPickSurf)
        {
            return false;
        }

        /// <summary>
        /// Tops for one well, with or without a project ID.
        /// </summary>
        public virtual bool getWellTops(int nProjectID, int nWellID, ref List<gw_well_top_data> lstWellTops)
        {
            return false;
        }
        public virtual bool getWellTops(int nWellID, ref List<gw_well_top_data> lstWellTops)
        {
            return false;
        }

        /// <summary>
        /// A single top is identified by well plus pick surface ID.
        /// </summary>
        public virtual bool getWellTop(int nWellID, int nPickSurfID, ref gw_well_top_data objData)
        {
            return false;
        }

        /// <summary>
        /// Pick surface lookup by name into a ref info.
        /// </summary>
        public virtual bool getPickSurf(string strName, ref gw_pick_surf objInfo)
        {
            return false;
        }

        /// <summary>
        /// Existence, rename and delete of pick surfaces work without any well or survey ID.
        /// </summary>
        public virtual bool isExistedPickSurf(string strName)
        {
            return false;
        }

        public virtual bool renamePickSurf(int nPickSurfID, string strNewName)
        {
            return false;
        }
#endregion

#region 井图
        /// <summary>
        /// Image group names for one well.
        /// </summary>
        public virtual bool getWellLogImageGroupInfo(int nWellID, ref List<string> lstGroup)
        {
            return false;
        }

        /// <summary>
        /// Log images for a well, all or within one named group.
        /// </summary>
        public virtual bool getWellLogImage(int nWellID, ref List<gw_well_log_image> lstWellLogImage)
        {
            return false;
        }

        public virtual bool getWellLogImage(int nWellID, string strGroup, ref List<gw_well_log_image> lstWellLogImage)
        {
            return false;
        }

        /// <summary>
        /// Existence is checked by well, group name and image name together.
        /// </summary>
        public virtual bool isExistedWellLogImage(int nWellID, string strGroupName, string strName)
        {
            return false;
        }

        /// <summary>
        /// Rename keyed on the image ID.
        /// </summary>
        public virtual bool renameWellLogImage(int nImageID, string strNewName)
        {
            return false;
        }
#endregion

#region 井岩芯图片操作
        /// <summary>
        /// Core photo groups and photo lists mirror the log image methods.
        /// </summary>
        public virtual bool getWellCoreWaferGroupInfo(int nWellID, ref List<string> lstGroup)
        {
            return false;
        }

        public virtual bool getWellCoreWafer(int nWellID, ref List<gw_well_core_wafer> lstWellCoreWafer)
        {
            return false;
        }

        public virtual bool getWellCoreWafer(int nWellID, string strGroup, ref List<gw_well_core_wafer> lstWellCoreWafer)
        {
            return false;
        }

        /// <summary>
        /// Rename keyed on the photo ID.
        /// </summary>
        public virtual bool renameWellCoreWafer(int nCoreWaferID, string strNewName)
        {
            return false;
        }

        /// <summary>
        /// Existence is checked by well, group and name together.
        /// </summary>
        public virtual bool isExistedWellCoreWafer(int nWellID, string strGroupName, string strName)
        {
            return false;
        }
#endregion

#region 井偏移距
        /// <summary>
        /// Deviation summary info into a ref struct or object.
        /// </summary>
        public virtual bool getWellDeviationInfo(int nWellID, ref gw_well_deviation_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// Full deviation data into a ref GW_WellDeviation; unchanged on false.
        /// </summary>
        public virtual bool getWellDeviation(int nWellID, ref GW_WellDeviation refWellDev)
        {
            return false;
        }
#endregion

        #region 井时深操作

        /// <summary>
        /// Time-depth table info: list form or single form, each with and without a project ID.
        /// </summary>
        public virtual bool getTimeDepthInfo(int nProjectID, int nWellID, ref List<gw_time_depth_info> lstTimeDepthInfo)
        {
            return false;
        }
        public virtual bool getTimeDepthInfo(int nWellID, ref List<gw_time_depth_info> lstTimeDepthInfo)
        {
            return false;
        }

        public virtual bool getTimeDepthInfo(int nProjectID, int nWellID,int nTimeDepthID, ref gw_time_depth_info objInfo)
        {
            return false;
        }

        public virtual bool getTimeDepthInfo(int nWellID, int nTimeDepthID, ref gw_time_depth_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// Time-depth samples for one table, with or without a project ID.
        /// </summary>
        public virtual bool getTimeDepth(int nProjectID, int nWellID, int nTimeDepthID, ref List<gw_time_depth_data> lstTimeDepth)
        {
            return false;
        }
        public virtual bool getTimeDepth(int nWellID, int nTimeDepthID, ref List<gw_time_depth_data> lstTimeDepth)
        {
            return false;
        }

        /// <summary>
        /// The out ID is set to -1 before returning false, so a caller always has an assigned ID.
        /// </summary>
        public virtual bool addTimeDepth(gw_time_depth_info objInfo, List<gw_time_depth_data> lstData, out int nID)
        {
            nID = -1;
            return false;
        }
        /// <summary>
        /// Delete overload taking the info object rather than IDs.
        /// </summary>
        public virtual bool deleteTimeDepth(gw_time_depth_info objInfo)
        {
            return false;
        }
        /// <summary>
        /// Modify also reports an ID through out, -1 here, so an override may store the edit under
        /// a new ID.
        /// </summary>
        public virtual bool modifyTimeDepth(gw_time_depth_info objInfo, List<gw_time_depth_data> lstData, out int nID)
        {
            nID = -1;
            return false;
        }

        /// <summary>
        /// False means the table name is free for that well.
        /// </summary>
        public virtual bool isExistedTimeDepth(int nWellID, string strName)
        {
            return false;
        }
        /// <summary>
        /// Rename keyed on the table ID alone.
        /// </summary>
        public virtual bool renameTimeDepth(int nID, string strNewName)
        {
            return false;
        }
#endregion

#endregion

#region 子波
        /// <summary>
        /// Wavelet listings: all, by survey, by survey and group, plus group names. Each leaves the
        /// ref list unchanged.
        /// </summary>
        public virtual bool getWaveletInfo(ref List<gw_wavelet_info> lstInfo)
        {
            return false;
        }

        public virtual bool getWaveletGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            return false;
        }

        public virtual bool getWaveletInfo(int nSurveyID, ref List<gw_wavelet_info> lstInfo)
        {
            return false;
        }

        public virtual bool getWaveletInfo(int nSurveyID, string strGroup, ref List<gw_wavelet_info> lstInfo)
        {
            return false;
        }

        /// <summary>
        /// Wavelet samples as a float list, with or without a survey ID.
        /// </summary>
        public virtual bool getWaveletData(int nSurveyID, int nWaveletID, ref List<float> lstData)
        {
            return false;
        }
        public virtual bool getWaveletData(int nWaveletID, ref List<float> lstData)
        {
            return false;
        }

        /// <summary>
        /// Fetches info and samples together in one call.
        /// </summary>
        public virtual bool getWavelet(int nSurveyID, int nWaveletID, ref gw_wavelet_info objInfo, ref List<float> lstData)
        {
            return false;
        }
        public virtual bool getWavelet(int nWaveletID, ref gw_wavelet_info objInfo, ref List<float> lstData)
        {
            return false;
        }

        /// <summary>
        /// Existence is checked by survey, group and name.
        /// </summary>
        public virtual bool isExistedWavelet(int nSurveyID, string strGroupName, string strName) { 
            return false;
        }

        /// <summary>
        /// Info and samples are both passed by ref, so an override can write back an assigned ID.
        /// </summary>
        public virtual bool addWavelet(ref gw_wavelet_info objInfo, ref List<float> lstData)
        {
            return false;
        }

        /// <summary>
        /// Delete and rename key on the wavelet ID alone.
        /// </summary>
        public virtual bool deleteWavelet(int nWaveletID)
        {
            return false;
        }

        public virtual bool renameWavelet(int nWaveletID, string strNewName)
        {
            return false;
        }
#endregion

#region 断点多边形
        /// <summary>
        /// Fault polygon group names for a survey.
        /// </summary>
        public virtual bool getFaultPolygonGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            return false;
        }

        /// <summary>
        /// Returns the same list object it was given, unchanged, with errMsg empty. A caller cannot
        /// tell success from the result alone.
        /// </summary>
        public virtual List<FaultPolygonInfo> addFaultPolygon(List<FaultPolygonInfo> fp, out string errMsg) {

            errMsg = "";
            return fp;
        }

        /// <summary>
        /// Returns null; the caller must check before binding.
        /// </summary>
        public virtual ObservableCollection<FaultPolygonInfo> getFaultPolygonData(int nSurveyID) { 

            return null;
        }

        /// <summary>
        /// Polygon info lists, all or by group name.
        /// </summary>
        public virtual bool getFaultPolygonInfo(int nSurveyID, ref List<gw_fault_polygon_info> lstInfo) {
            return false;
        }

        public virtual bool getFaultPolygonInfo(int nSurveyID, string strGroupName, ref List<gw_fault_polygon_info> lstInfo)
        {
            return false;
        }

        /// <summary>
        /// Polygon vertices as a list of 2-D points.
        /// </summary>
        public virtual bool getFaultPolygonData(int nSurveyID,int nFaultID, ref List<gw_2d_point> lstData)
        {
            return false;
        }

        /// <summary>
        /// Sets the out fault ID to -1 before returning false.
        /// </summary>
        public virtual bool addFaultPolygon(gw_fault_polygon_info objInfo, List<gw_2d_point> lstData, out int nFaultID)
        {
            nFaultID = -1;
            return false;
        }

        /// <summary>
        /// Delete keyed on survey and fault ID.
        /// </summary>
        public virtual bool deleteFaultPolygon(int nSurveyID, int nFaultID)
        {
            return false;
        }

        /// <summary>
        /// modifyFaultPolygon replaces vertices and info; updateFaultPolygonInfo changes only the
        /// info.
        /// </summary>
        public virtual bool modifyFaultPolygon(gw_fault_polygon_info objInfo, List<gw_2d_point> lstData)
        {
            return false;
        }

        public virtual bool updateFaultPolygonInfo(gw_fault_polygon_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// Existence by survey, group and fault name.
        /// </summary>
        public virtual bool isExistedFaultPolygon(int nSurveyID, string strGroupName, string strFaultName)
        {
            return false;
        }

        /// <summary>
        /// Rename keyed on survey and fault ID.
        /// </summary>
        public virtual bool renameFaultPolygon(int nSurveyID, int nFaultID, string strNewName)
        {
            return false;
        }

#endregion

#region 特殊地物多边形
        /// <summary>
        /// Culture polygon group names for a survey.
        /// </summary>
        public virtual bool getCulturePolygonGroupInfo(int nSurveyID, ref List<string> lstGroup)
        {
            return false;
        }

        /// <summary>
        /// Info lists, all or by group name.
        /// </summary>
        public virtual bool getCulturePolygonInfo(int nSurveyID, ref List<gw_culture_polygon_info> lstInfo)
        {
            return false;
        }

        public virtual bool getCulturePolygonInfo(int nSurveyID, string strGroupName, ref List<gw_culture_polygon_info> lstInfo)
        {
            return false;
        }

        /// <summary>
        /// Same name and argument count as the overload above; the compiler picks between them by
        /// the list element type, culture versus fault polygon info.
        /// </summary>
        public virtual bool getCulturePolygonInfo(int nSurveyID, string strGroupName, ref List<gw_fault_polygon_info> lstInfo)
        {
            return false;
        }

        /// <summary>
        /// Takes fault polygon info and reports the new ID through an out parameter named nFaultID,
        /// set to -1 here.
        /// </summary>
        public virtual bool addCulturePolygon(gw_fault_polygon_info objInfo, List<gw_2d_point> lstData, out int nFaultID)
        {
            nFaultID = -1;
            return false;
        }

        /// <summary>
        /// Vertex read into a 2-D point list.
        /// </summary>
        public virtual bool getCulturePolygonData(int nSurveyID, int nFaultID, ref List<gw_2d_point> lstData)
        {
            return false;
        }

        /// <summary>
        /// Delete, info update and rename mirror the fault polygon set.
        /// </summary>
        public virtual bool deleteCulturePolygon(int nSurveyID, int nID)
        {
            return false;
        }

        public virtual bool updateCulturePolygonInfo(gw_fault_polygon_info objInfo)
        {
            return false;
        }

        public virtual bool renameCulturePolygon(int nSurveyID, int nID, string strNewName)
        {
            return false;
        }

        /// <summary>
        /// Existence by survey, group and name.
        /// </summary>
        public virtual bool isExistedCulturePolygon(int nSurveyID, string strGroupName, string strName)
        {
            return false;
        }
#endregion

#region Fault

        /// <summary>
        /// Segment lists by project and survey, filtered by plane ID or by plane info object.
        /// </summary>
        public virtual bool getFaultSegmentInfo(int projectID, int surveyID, ref List<gw_fault_segment_info> lstInfo) {
            return false;
        }

        public virtual bool getFaultSegmentInfo(int projectID, int surveyID, int planeID, ref List<gw_fault_segment_info> lstInfo) {
            return false;
        }
        public virtual bool getFaultSegmentInfo(int projectID, int surveyID, gw_fault_plane_info objPlaneInfo, ref List<gw_fault_segment_info> lstInfo) {
            return false;
        }

        /// <summary>
        /// Stores one segment as a byte blob with line type, line number, point count, group and
        /// fault name; false here.
        /// </summary>
        public virtual bool addFaultSegmentBlob(int projectID, int surveyID, int segmentid, char linetype, int linenumber,
            int pointnumber, byte[] dataBlob, int groupid, string faultName) {
            return false;
        }

        /// <summary>
        /// Takes the project ID as a string, although the segment getters take it as int.
        /// </summary>
        public virtual bool deleteFaultSegment(string projectID, int surveyID, int segmentid,out string errMsg) {
            errMsg = "";
            return false;
        }

#endregion

#region FaultPlane

        /// <summary>
        /// Plane groups use the pickset group info type, like horizon groups.
        /// </summary>
        public virtual bool getFaultPlaneGroupInfo(int nSurveyID, ref List<gw_pickset_group_info> lstGroupInfo)
        {
            return false;
        }

        /// <summary>
        /// Plane lists with and without a project ID.
        /// </summary>
        public virtual bool getFaultPlaneInfo(int nProjectID, int nSurveyID, ref List<gw_fault_plane_info> lstInfo)
        {
            return false;
        }

        public virtual bool getFaultPlaneInfo(int nSurveyID, ref List<gw_fault_plane_info> lstInfo)
        {
            return false;
        }

        /// <summary>
        /// String project ID with errMsg emptied, matching deleteFaultSegment.
        /// </summary>
        public virtual bool deleteFaultPlane(string projectID, int surveyID, int planeid, out string errMsg) {
            errMsg = "";
            return false;
        }

        /// <summary>
        /// Color and line weight update keyed on project, survey and plane ID.
        /// </summary>
        public virtual bool updateFaultPlaneInfo(int nProjectID, int nSurveyID, int nPlaneID, System.Drawing.Color objColor, int nLineWeight)
        {
            return false;
        }

        /// <summary>
        /// Rename and existence check by survey.
        /// </summary>
        public virtual bool renameFaultPlane(int nSurveyID, int nPlaneID, string strNewName) 
        {
            return false;
        }

        public virtual bool isExistedFaultPlane(int nSurveyID, string strFaultPlaneName)
        {
            return false;
        }
#endregion

#region 深度学习模型
        /// <summary>
        /// Returns -1 as the next model ID, so an insert that trusts it gets an invalid key.
        /// </summary>
        public virtual int getNextDeepLearnModelID()
        {
            return -1;
        }
        /// <summary>
        /// Info by ref so an override can write back stored values.
        /// </summary>
        public virtual bool addDeepLearnModel(ref gw_deeplearn_model_info objInfo)
        {
            return false;
        }

        /// <summary>
        /// Category names list; false here.
        /// </summary>
        public virtual bool getDeppLearnModelCategory(ref List<string> lstCategory)
        {
            return false;
        }

        /// <summary>
        /// Source names within one category.
        /// </summary>
        public virtual bool getDeepLearnModelSource(string strCategory, ref List<string> lstSource)
        {
            return false;
        }

        /// <summary>
        /// Model info filtered by category and source, or listed per project.
        /// </summary>
        public virtual bool getDeepLearnModelInfo(string strCategory, string strSource, ref List<gw_deeplearn_model_info> lstInfo)
        {
            return false;
        }

        public virtual bool getDeepLearnModelInfo(int nProjectID, ref List<gw_deeplearn_model_info> lstInfo)
        {
            return false;
        }

        /// <summary>
        /// Path update keyed on project and model ID.
        /// </summary>
        public virtual bool updateDeepLearnModelPath(int nProjectID, int nID, string strPath)
        {
            return false;
        }

        /// <summary>
        /// Delete, existence and rename key on model ID or name alone.
        /// </summary>
        public virtual bool deleteDeepLearnModel(int nModelID)
        {
            return false;
        }

        public virtual bool isExistedDeepLearnModel(string strModelName)
        {
            return false;
        }

        public virtual bool renameDeepLearnModel(int nModelID, string strNewName)
        {
            return false;
        }
#endregion

        /// <summary>
        /// 更新地震组table的外键。
        /// </summary>
        /// <param name="sesmicID"></param>
        /// <param name="ow_source"></param>
        /// <param name="intpGroupID"></param>
        public virtual void updateSeismicIntpGroup(string sesmicID, string ow_source, string intpGroupID) {
        }
        //交会图多边形管理
        public virtual int addCrossPlotPolygon(gw_cross_polygon refPolygon)
        {
            // Returns -1 as the new polygon ID when nothing is stored.
            return -1;
        }

        /// <summary>
        /// Delete and modify of cross-plot polygons; false here.
        /// </summary>
        public virtual bool deleteCrossPlotPolygon(int nID)
        {
            return false;
        }

        public virtual bool modifyCrossPlotPolygon(gw_cross_polygon refPolygon)
        {
            return false;
        }

        /// <summary>
        /// Polygon lists, all or by group name, plus group names below.
        /// </summary>
        public virtual bool getCrossPlotPolygon(ref List<gw_cross_polygon> lstPolygon)
        {
            return false;
        }

        public virtual bool getCrossPlotPolygon(string strGroup, ref List<gw_cross_polygon> lstPolygon)
        {
            return false;
        }

        public virtual bool getCrossPlotPolygonGroup(ref List<string> lstGroup)
        {
            return false;
        }

        //井成果
        public virtual bool getConclusionName(int nWellID, ref List<string> lstName)
        {
            // Conclusion names for one well or for all wells.
            return false;
        }

        public virtual bool getConclusionName(ref List<string> lstName)
        {
            return false;
        }

        /// <summary>
        /// Existence, rename and delete work by well ID plus conclusion name.
        /// </summary>
        public virtual bool isExistedConclusion(int nWellID, string strName)
        {
            return false;
        }

        public virtual bool renameConclusion(int nWellID, string strOldName, string strNewName)
        {
            return false;
        }

        public virtual bool deleteConclusion(int nWellID, string strName)
        {
            return false;
        }

        /// <summary>
        /// Save and get of conclusion rows by well and name, through a ref list.
        /// </summary>
        public virtual bool saveConclusionData(int nWellID, string strName, ref List<gw_well_conclusion_data> lstData) 
        {
            return false; 
        }

        public virtual bool getConclusionData(int nWellID, string strName, ref List<gw_well_conclusion_data> lstData)
        {
            return false;
        }

        /// <summary>
        /// Site attribute names, and attribute values for one well.
        /// </summary>
        public virtual bool getWellSiteAttributeName(ref List<string> lstName)
        {
            return false;
        }

        public virtual bool getWellSiteAttribute(int nWellID, ref List<gw_wellsite_attribute> lstData)
        {
            return false;
        }

        /// <summary>
        /// Conclusion types and, per type code, their group names.
        /// </summary>
        public virtual bool getConclusionType(ref List<gw_conclusion_type> lstData)
        {
            return false;
        }

        public virtual bool getConclusionGroup(int nCode, ref List<string> lstGroup)
        {
            return false;
        }

        /// <summary>
        /// Saves conclusion classes from the ref list; false here.
        /// </summary>
        public virtual bool saveConclusionClass(ref List<gw_well_conclusion_class> lstData)
        {
            return false;
        }

        /// <summary>
        /// Mineral and lithology lists, and a mineral save.
        /// </summary>
        public virtual bool getMinerals(ref List<gw_well_minerals> lstData)
        {
            return false;
        }
        public virtual bool getLithologies(ref List<gw_lithologic> lstData) {
            return false;
        }
        public virtual bool saveMinerals(ref List<gw_well_minerals> lstData)
        {
            return false;
        }

        /// <summary>
        /// Class lists, all or filtered by type and group.
        /// </summary>
        public virtual bool getConclusionClass(ref List<gw_well_conclusion_class> lstData)
        {
            return false;
        }

        public virtual bool getConclusionClass(int nType, string strGroup, ref List<gw_well_conclusion_class> lstData)
        {
            return false;
        }

        /// <summary>
        /// Code-to-color and code-to-description maps are filled through ref dictionaries; here
        /// both are left as passed.
        /// </summary>
        public virtual bool getConclusionClassCodeAndColor(ref Dictionary<int, Color> dicCodeAndColor)
        {
            return false;
        }

        public virtual bool getConclusionClassCodeAndDesc(ref Dictionary<int, string> dicCodeAndDesc)
        {
            return false;
        }

        /// <summary>
        /// Clears the ref symbol to an empty string before returning false, so any text the caller
        /// put in it is lost.
        /// </summary>
        public virtual bool getUnit(int nID, ref string strSymbol)
        {
            strSymbol = "";
            return false;
        }

        //速度谱
        public virtual bool getVeloSpectrumInfo(int nSurveyID, ref List<gw_velo_spectrum_info> lstData)
        {
            // Velocity spectrum info lists, and a single entry by ID.
            return false;
        }

        public virtual bool getVeloSpectrumInfo(int nSurveyID, int nID, ref gw_velo_spectrum_info objData)
        {
            return false;
        }

        /// <summary>
        /// Delete, existence and rename keyed on survey.
        /// </summary>
        public virtual bool deleteVeloSpectrum(int nSurveyID, int nID)
        {
            return false;
        }
        public virtual bool isExistedVeloSpectrum(int nSurveyID, string strName)
        {
            return false;
        }

        public virtual bool renameVeloSpectrum(int nSurveyID, int nID, string strNewName)
        {
            return false;
        }

        //路径
        public virtual bool getPathLineInfo(ref List<gw_path_line_info> lstInfo) {
            // Path line listing into a ref list.
            return false;
        }

        /// <summary>
        /// Sets the out ID to -1 before returning false.
        /// </summary>
        public virtual bool getPathIDByName(string strName, out int nID)
        {
            nID = -1;
            return false;
        }

        /// <summary>
        /// Vertex read into a 2-D point list.
        /// </summary>
        public virtual bool getPathLineData(int nPathID, ref List<gw_2d_point> lstData) {
            return false;
        }

        /// <summary>
        /// Sets the out ID to -1 before returning false.
        /// </summary>
        public virtual bool addPathLine(gw_path_line_info objInfo, List<gw_2d_point> lstData, out int nID) {
            nID = -1;
            return false;
        }

        /// <summary>
        /// Delete by ID.
        /// </summary>
        public virtual bool deletePathLine(int nID)
        {
            return false;
        }

        /// <summary>
        /// updatePathLineInfo changes the info; updatePathLine replaces the vertices.
        /// </summary>
        public virtual bool updatePathLineInfo(gw_path_line_info objInfo)
        {
            return false;
        }

        public virtual bool updatePathLine(int nID, List<gw_2d_point> lstData)
        {
            return false;
        }

        /// <summary>
        /// Existence by name alone, then rename by ID.
        /// </summary>
        public virtual bool isExistedPathLine(string strName)
        {
            return false;
        }

        public virtual bool renamePathLine(int nID, string strNewName)
        {
            return false;
        }


        /// <summary>
        /// 用作清空各表中的全部数据。
        /// </summary>
        public virtual bool cleanTableData(string tableName,out string errMsg) {

            // Takes a table name and reports through errMsg, empty here.
            errMsg = "";
            return false;
        }


        /// <summary>
        /// Checks surveys in the opened project without taking an ID; false here.
        /// </summary>
        public virtual bool hasSurveyInProject()
        {
            return false;
        }

        /// <summary>
        /// The separator defaults to an empty string. As a C# optional parameter, that default is
        /// compiled into each call site that omits it.
        /// </summary>
        public virtual bool execSqlFile(string strSqlFileName, string strSeparator = "")
        {
            return false;
        }
    }
}
