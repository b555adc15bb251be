//#region Namespaces

using System;
using System.Data.SqlClient;

//#endregion

namespace CYBEREX.Model
{
    /// <summary>
    /// This class is used for Setting and Getting the values related to Department on Department Page.
    /// </summary>
    [Serializable]
    public class CYBEREX_Department
    {
        #region Global Declartion
        private int _id;
        private string _dname;
        private string _ddesc;
        private int _PCode;
        private bool _enabled;
        /// <summary>
        /// When false, Params stays null and the property setters only update the backing fields.
        /// </summary>
        private bool _isinitial = false;
        public SqlParameter[] Params = null;
        
        #endregion

        #region Constructor
        /// <summary>
        /// With IsInitial true, the fields get 0, empty strings, 0 and true, and Params is built
        /// from them; with false, the fields keep their type defaults and Params stays null.
        /// </summary>
        public CYBEREX_Department(bool IsInitial)
        {
            _isinitial = IsInitial;
            if (_isinitial)
            {
                _id=0;
                _dname = string.Empty;
                _ddesc = string.Empty;
                _PCode = 0;
                _enabled = true;

                Params = new SqlParameter[]
                {
            	    new SqlParameter("@id", _id),
			        new SqlParameter("@dname", _dname),
			        new SqlParameter("@ddesc", _ddesc),
			        new SqlParameter("@PCode", _PCode),
			        new SqlParameter("@enabled", _enabled),
                };
            }
        }
        #endregion

        #region Public Properties
        public int ID
        {
            get { return _id; }
            // Each setter stores the field, then copies the value into the matching parameter, so
            // Params stays in step with the properties.
            set { _id = value; SetParam("@id", value); }
        }
        public string DName
        {
            get { return _dname; }
            set { _dname = value; SetParam("@dname", value); }
        }
        public string DDesc
        {
            get { return _ddesc; }
            set { _ddesc = value; SetParam("@ddesc", value); }
        }
        public int PCode
        {
            get { return _PCode; }
            set { _PCode = value; SetParam("@PCode", value); }
        }
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; SetParam("@enabled", value); }
        }
       
        #endregion

        #region private Methods
        /// <summary>
        /// Setting the value to the SqlParameters
        /// </summary>
        private void SetParam<T>(string par, T val)
        {
            // Without this guard, Params.Length would throw when the object was built with
            // IsInitial false.
            if (_isinitial)
            {
                for (int i = 0; i < Params.Length; i++)
                {
                    // The name match is exact and case-sensitive, so an unmatched name changes
                    // nothing; for example, setting DName to "Sales" sets Params[1].Value to
                    // "Sales".
                    if (Params[i].ParameterName.Equals(par))
                    {
                        Params[i].Value = val;
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
