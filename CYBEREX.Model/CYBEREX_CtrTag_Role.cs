/*
 * Holds one role-to-menu-tag relation row and, when built with true, keeps a SqlParameter array in
 * step with its three properties so it can be handed to a SQL command. Each setter stores the
 * field and then updates the parameter of the same name; when built with false, Params stays null
 * and setters change only the fields.
 */
using System;
using System.Data.SqlClient;

namespace CYBEREX.Model
{
    /// <summary>
    /// 表SSSE_CtrTag_Role(菜单角色关系表)编程式基类
    /// </summary>
    [Serializable]
    public class CYBEREX_CtrTag_Role
    {
        #region property
        private Int32 _id;
        private Int32 _roleid;
        private Int32 _ctrtagid;
        #endregion
        
        /// <summary>
        /// Fixed at construction; SetParam checks it so setters never index a null Params.
        /// </summary>
        private bool _isinitial = false; //实例化时是否生成初始化参数Params

        public SqlParameter[] Params = null; //数据库操作参数

        #region constructor
        public CYBEREX_CtrTag_Role(bool IsInitial) 
        {
            _isinitial = IsInitial; //是否立即生成 Params
            if (_isinitial)
            {
                _id = 0;
                _roleid = 0;
                _ctrtagid = 0;
                // Names here must match those the setters pass to SetParam, or an update finds no
                // match and silently does nothing.
                Params = new SqlParameter[] { 
                    new SqlParameter("@id",_id),
					new SqlParameter("@roleid",_roleid),
					new SqlParameter("@ctrtagid",_ctrtagid)
                };
            }
        }
        #endregion

        #region get set
        public Int32 ID
        {
            get { return _id;}
            set { _id = value; SetParam("@id", value);}
        }
        
        public Int32 RoleID
        {
            get { return _roleid;}
            set { _roleid = value; SetParam("@roleid", value);}
        }
        
        public Int32 CtrTagID
        {
            get { return _ctrtagid;}
            set { _ctrtagid = value; SetParam("@ctrtagid", value);}
        }
        #endregion
        
        #region function
        /// <summary>
        /// 设置对应@par参数
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="par">参数名</param>
        /// <param name="val">参数值</param>
        private void SetParam<T>(string par, T val)
        {
            if (_isinitial)
            {
                for (int i = 0; i < Params.Length; i++)
                {
                    // Exact ordinal, case-sensitive match; the loop stops at the first hit.
                    if (Params[i].ParameterName.Equals(par))
                    {
                        Params[i].Value = val;
                        break;
                    }
                }
            }
        }
        #endregion
    }//CYBEREX_CtrTag_Role end
}
