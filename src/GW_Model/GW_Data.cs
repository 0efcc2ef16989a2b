/*
 * Base for data objects: holds project, survey and data IDs, a name, a parent, a change flag and
 * an optional parameter form with its parameter object. onDataSetting runs the
 * beforeSetDataParameter hook, pushes the current parameters into the form and shows it. When the
 * form applies, onApplyDataParameter accepts only that form with that parameter object, runs the
 * applyDataParameter override and raises DataParameterChanged. clone, save, load and the two hooks
 * are defaults for derived types to override.
 */
using System;
using GW_Util;
using System.Xml;
namespace GW_Model
{    
    public class GW_Data : IDisposable
    {        
        /// <summary>
        /// The IDs default to -1, and the constructor sets them to -1 again through the properties.
        /// </summary>
        protected int m_nProjectID = -1;
        protected int m_nSurveyID = -1;
        protected int m_nDataID = -1;                
        protected GW_Data m_refParentData;
        protected string m_strDataName;
        protected bool m_bDataChanged = false;
        protected GW_ParameterForm m_refDataParameterForm = null;
        protected GW_Paramter_EventArgs m_refDataParameter = null;

    
        public event EventHandler DataParameterChanged;

        public GW_Data ParentData
        {
            set
            {
                m_refParentData = value;
            }
            get
            {
                return m_refParentData;
            }   
        }
        public int ProjectID
        {
            set
            {
                m_nProjectID = value;
            }
            get
            {
                return m_nProjectID;
            }
        }
        public int SurveyID
        {
            set
            {
                m_nSurveyID = value;
            }
            get
            {
                return m_nSurveyID;
            }
        }
        public int DataID
        {
            set
            {
                m_nDataID = value;
            }
            get
            {
                return m_nDataID;
            }
        }
        public string DataName
        {
            set
            {
                m_strDataName = value;
            }
            get
            {
                return m_strDataName;
            }
        }
        public GW_Data()
        {
            this.ProjectID = -1;
            this.SurveyID = -1;
            this.DataID = -1;
        }

        /// <summary>
        /// Disposes only the parameter form; the parameter object and the parent are left alone.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_refDataParameterForm != null)
            {
                m_refDataParameterForm.Dispose();
            }
        }

        /// <summary>
        /// The base returns null, so callers must handle null for types that do not override it.
        /// </summary>
        public virtual GW_Data clone()
        {
            return null;
        }
        public void setName(string strName)
        {
            m_strDataName = strName;
        }
        public string name()
        {
            return m_strDataName;
        }
        public void setDataChanged(bool bChanged)
        {
            m_bDataChanged = bChanged;
        }
        public bool dataChanged()
        {
            return m_bDataChanged;
        }
        public virtual bool save()
        {
            return true;
        }
        public virtual bool load()
        {
            return true;
        }
        public void onDataSetting()
        {            
            GW_ParameterForm frmDataPara = getDataParameterForm();
            if (frmDataPara != null)
            {
                frmDataPara.Show();
            }            
        }
        protected GW_ParameterForm getDataParameterForm()
        {
            // Parameters are pushed only when both the form and the parameter object exist;
            // otherwise the form, possibly null, is returned unchanged.
            if (m_refDataParameterForm != null && m_refDataParameter != null)
            {
                this.beforeSetDataParameter();
                m_refDataParameterForm.setParameter(m_refDataParameter);
            }
            return m_refDataParameterForm;
        }
        public GW_Paramter_EventArgs getDataParameter()
        {
            return m_refDataParameter;
        }
        protected virtual void beforeSetDataParameter()
        {            
        }
        public void setDataParameter(GW_Paramter_EventArgs refPara)
        {
            m_refDataParameter = refPara;
        }
        protected void onApplyDataParameter(object sender, EventArgs e)
        {
            // Both checks compare references, so events from another form or carrying another args
            // object are ignored; the override runs before any listener is told.
            if (sender == m_refDataParameterForm && e == m_refDataParameter)
            {
                applyDataParameter();
                onDataParameterChanged();
            }
        }
        protected virtual void applyDataParameter()
        {
        }
        protected void onDataParameterChanged()
        {
            if (this.DataParameterChanged != null)
            {
                // Raised with null event args, so handlers must not read e.
                this.DataParameterChanged(this, null);
            }
        }
        public virtual void saveToXML(XmlDocument doc, XmlElement ele)
        {
            // GetType gives the runtime type, so a derived object records its own namespace and
            // class name rather than those of GW_Data.
            ele.SetAttribute("namespace", this.GetType().Namespace);
            ele.SetAttribute("classname", this.GetType().Name);
            ele.SetAttribute("name", this.name());
        }
    }
}
