/*
 * Represents one row of the user information table as an entity whose properties also serve as a
 * set of named SQL parameters. Each property setter stores its value in a backing field and, once
 * the parameter array exists, copies it into the matching SqlParameter through SetParam, so the
 * array mirrors later assignments. The constructor called with true fills default values and
 * builds the array at once. Called with false, callers assign properties first and then call
 * CreateParam, which snapshots the fields at that moment. The string indexer lets callers set any
 * column by its configured name without knowing the property.
 */
using System;
using System.Data.SqlClient;
using CYBEREX.Model.Config;

namespace CYBEREX.Model
{
    /// <summary>
    /// 用户信息表
    /// </summary>
    [Serializable]
    public class CYBEREX_UsersInfo : BaseModel
    {
        #region 配置信息
        /// <summary>
        /// A config object held alongside the entity; it starts as null.
        /// </summary>
        public CYBEREX.Model.Config.CYBEREX_UsersInfoConfig Config
        {
            get { return config; }
            set { config = value; }
        }
        private CYBEREX.Model.Config.CYBEREX_UsersInfoConfig config = null;
        #endregion

        #region constructor
        /// <summary>
        /// With IsInitial true, defaults are written into the backing fields and the parameter
        /// array is then built from them. With false, nothing is initialised, and setters skip
        /// parameter syncing until CreateParam runs.
        /// </summary>
        public CYBEREX_UsersInfo(bool IsInitial)
        {
            this._isinitial = IsInitial;
            if (this._isinitial)
            {
                // Initial must run before CreateParam so the parameters are created from the
                // defaults. It assigns fields rather than properties because, with _isinitial
                // already true and Params still null, a setter would reach Params.Length and
                // throw.
                this.Initial();
                this.CreateParam();
            }
        }
        #endregion

        #region 字段
        public override object this[string field]
        {
            set
            {
                // Lowering both sides makes the match case-insensitive, so "UserID", "userid" and
                // "USERID" all select the same property.
                field = field.ToLower();
                if (field.Equals(CYBEREX_UsersInfoConfig.ID.ToLower()))
                {
                    // The cast unboxes, so value must be a boxed Int32 exactly. A boxed long or
                    // short throws InvalidCastException, and null throws NullReferenceException
                    // instead of clearing the nullable property.
                    this.ID = (Int32)value;
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.UserID.ToLower()))
                {
                    // ToString on a null value throws NullReferenceException, so string columns
                    // cannot be set to null through the indexer. Any other object is stored as its
                    // text; for example, 5 becomes "5".
                    this.UserID = value.ToString();
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.RealName.ToLower()))
                {
                    this.RealName = value.ToString();
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.UPass.ToLower()))
                {
                    this.UPass = value.ToString();
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.RoleID.ToLower()))
                {
                    this.RoleID = (Int32)value;
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.CanBeDeleted.ToLower()))
                {
                    // Same unboxing rule as the Int32 cases: only a boxed bool is accepted, and
                    // null throws.
                    this.CanBeDeleted = (bool)value;
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.DepartmentID.ToLower()))
                {
                    this.DepartmentID = (Int32)value;
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.CreatTime.ToLower()))
                {
                    // Only a boxed DateTime is accepted; a date string such as "2020-01-01" throws
                    // rather than being parsed.
                    this.CreatTime = (DateTime)value;
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.Creator.ToLower()))
                {
                    this.Creator = value.ToString();
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.EditTime.ToLower()))
                {
                    this.EditTime = (DateTime)value;
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.Editor.ToLower()))
                {
                    this.Editor = value.ToString();
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.Enabled.ToLower()))
                {
                    this.Enabled = (bool)value;
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.LastLoginIP.ToLower()))
                {
                    this.LastLoginIP = value.ToString();
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.LastLoginTime.ToLower()))
                {
                    this.LastLoginTime = (DateTime)value;
                    return;
                }
                else if (field.Equals(CYBEREX_UsersInfoConfig.IsLocked.ToLower()))
                {
                    this.IsLocked = (bool)value;
                    return;
                }

                // Reached only when the name matches none of the fifteen columns above.
                throw new Exception("实体中不存在此字段！");
            }
        }

        /// <summary>
        /// Overrides the base property with the fixed table name this entity maps to.
        /// </summary>
        public override string TableName { get { return "CYBEREX_UsersInfo"; } }

        private Int32? _id;
        /// <summary>
        /// 编号
        /// </summary>
        public Int32? ID
        {
            get { return _id; }
            set
            {
                _id = value;
                // Each setter's parameter name must match the one built in CreateParam exactly,
                // since SetParam compares names case-sensitively. A misspelt name would leave the
                // parameter silently unchanged.
                this.SetParam<Int32?>("@id", value);
            }
        }
        
        private String _userid;
        /// <summary>
        /// 用户账号
        /// </summary>
        public String UserID
        {
            get { return _userid; }
            set
            {
                _userid = value;
                this.SetParam<String>("@userid", value);
            }
        }
        
        private String _realname;
        /// <summary>
        /// 真实姓名
        /// </summary>
        public String RealName
        {
            get { return _realname; }
            set
            {
                _realname = value;
                this.SetParam<String>("@realname", value);
            }
        }
        
        private String _upass;
        /// <summary>
        /// 用户密码
        /// </summary>
        public String UPass
        {
            get { return _upass; }
            set
            {
                _upass = value;
                this.SetParam<String>("@upass", value);
            }
        }
        
        private Int32? _roleid;
        /// <summary>
        /// 角色编号
        /// </summary>
        public Int32? RoleID
        {
            get { return _roleid; }
            set
            {
                _roleid = value;
                this.SetParam<Int32?>("@roleid", value);
            }
        }
        
        private Boolean? _canbedeleted;
        /// <summary>
        /// 是否允许被删除
        /// </summary>
        public Boolean? CanBeDeleted
        {
            get { return _canbedeleted; }
            set
            {
                _canbedeleted = value;
                this.SetParam<Boolean?>("@canbedeleted", value);
            }
        }
        
        private Int32? _departmentid;
        /// <summary>
        /// 所属部门编号
        /// </summary>
        public Int32? DepartmentID
        {
            get { return _departmentid; }
            set
            {
                _departmentid = value;
                this.SetParam<Int32?>("@departmentid", value);
            }
        }
        
        private DateTime? _creattime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreatTime
        {
            get { return _creattime; }
            set
            {
                _creattime = value;
                this.SetParam<DateTime?>("@creattime", value);
            }
        }
        
        private String _creator;
        /// <summary>
        /// 创建人
        /// </summary>
        public String Creator
        {
            get { return _creator; }
            set
            {
                _creator = value;
                this.SetParam<String>("@creator", value);
            }
        }
        
        private DateTime? _edittime;
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? EditTime
        {
            get { return _edittime; }
            set
            {
                _edittime = value;
                this.SetParam<DateTime?>("@edittime", value);
            }
        }
        
        private String _editor;
        /// <summary>
        /// 修改人
        /// </summary>
        public String Editor
        {
            get { return _editor; }
            set
            {
                _editor = value;
                this.SetParam<String>("@editor", value);
            }
        }
        
        private Boolean? _enabled;
        /// <summary>
        /// 是否启用
        /// </summary>
        public Boolean? Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                this.SetParam<Boolean?>("@enabled", value);
            }
        }
        
        private String _lastloginip;
        /// <summary>
        /// 最后登入IP
        /// </summary>
        public String LastLoginIP
        {
            get { return _lastloginip; }
            set
            {
                _lastloginip = value;
                this.SetParam<String>("@lastloginip", value);
            }
        }
        
        private DateTime? _lastlogintime;
        /// <summary>
        /// 最后登入时间
        /// </summary>
        public DateTime? LastLoginTime
        {
            get { return _lastlogintime; }
            set
            {
                _lastlogintime = value;
                this.SetParam<DateTime?>("@lastlogintime", value);
            }
        }
        
        private Boolean? _islocked;
        /// <summary>
        /// 是否被锁定
        /// </summary>
        public Boolean? IsLocked
        {
            get { return _islocked; }
            set
            {
                _islocked = value;
                this.SetParam<Boolean?>("@islocked", value);
            }
        } 
		#endregion
        
        #region initial
        /// <summary>
        /// Set from the constructor argument and set to true again when CreateParam builds the
        /// array; callers can only read it.
        /// </summary>
        public bool IsInitial
        {
            get { return _isinitial; }
        }

        private void Initial()
        {
            // Defaults: zero ids, empty strings, both timestamps at the current local time,
            // enabled and deletable true, and unlocked. LastLoginTime gets no default and stays
            // null.
            _id = 0;
            _userid = String.Empty;
            _realname = String.Empty;
            _upass = String.Empty;
            _roleid = 0;
            _canbedeleted = true;
            _departmentid = 0;
            _creattime = DateTime.Now;
            _creator = String.Empty;
            _edittime = DateTime.Now;
            _editor = String.Empty;
            _enabled = true;
            _lastloginip = String.Empty;
            _islocked = false;
        }

        /// <summary>
        /// Builds the array only when Params is null, reading the backing fields at that moment.
        /// Values assigned before this call are therefore captured here, and later ones flow in
        /// through SetParam. If Params already exists, nothing is rebuilt and _isinitial is left
        /// unchanged.
        /// </summary>
        public void CreateParam()
        {
            if (null == this.Params)
            {
                this.Params = new SqlParameter[]
                {
                    new SqlParameter("@id", _id),
                    new SqlParameter("@userid", _userid),
                    new SqlParameter("@realname", _realname),
                    new SqlParameter("@upass", _upass),
                    new SqlParameter("@roleid", _roleid),
                    new SqlParameter("@canbedeleted", _canbedeleted),
                    new SqlParameter("@departmentid", _departmentid),
                    new SqlParameter("@creattime", _creattime),
                    new SqlParameter("@creator", _creator),
                    new SqlParameter("@edittime", _edittime),
                    new SqlParameter("@editor", _editor),
                    new SqlParameter("@enabled", _enabled),
                    new SqlParameter("@lastloginip", _lastloginip),
                    new SqlParameter("@lastlogintime", _lastlogintime),
                    new SqlParameter("@islocked", _islocked)
                };
                // From here on every property setter writes through to its parameter.
                this._isinitial = true;
            }
        }

        /// <summary>
        /// 赋值
        /// </summary>
        private void SetParam<T>(string par, T val)
        {
            // Before the array exists this skips syncing. The field still holds the value, and a
            // later CreateParam call picks it up.
            if(_isinitial)
            {
                // Linear search over the parameter array. The first name match wins and the loop
                // stops; a name that matches no entry changes nothing.
                for (int i = 0; i < this.Params.Length; i++)
                {
                    if (Params[i].ParameterName.Equals(par))
                    {
                        // Updates the existing SqlParameter object in place rather than replacing
                        // it, so anything holding references to these parameter objects sees the
                        // new value.
                        Params[i].Value = val;
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
