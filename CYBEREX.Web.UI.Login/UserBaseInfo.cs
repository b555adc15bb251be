/*
 * Holds a user's basic record as four plain properties, each reading and writing one private field
 * with no checks or shared logic; the Serializable attribute lets instances be serialized along
 * with these private fields.
 */
using System;
namespace CYBEREX.Web.UI.Login
{
    /// <summary>
    /// 用户基本信息
    /// </summary>
    [Serializable]
    public class UserBaseInfo
    {
        private int _userid;
        /// <summary>
        /// ID编号
        /// </summary>
        public int ID
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }

        /// <summary>
        /// Backs the UserID property below, despite its name.
        /// </summary>
        private string _EmailAddress;
        /// <summary>
        ///  用户登陆帐号
        /// </summary>
        public string UserID
        {
            get
            {
                return _EmailAddress;
            }
            set
            {

                // Stored exactly as given; null or empty strings are accepted.
                _EmailAddress = value;
            }
        }

        private string _realName;
        /// <summary>
        /// 真实姓名
        /// </summary>		
        public string RealName
        {
            get
            {
                return _realName;
            }
            set
            {
                _realName = value;
            }
        }

        /// <summary>
        /// Defaults to zero until RoleID is set; any int is accepted.
        /// </summary>
        private int _roleId;
        /// <summary>
        ///  角色编号
        /// </summary>
        public int RoleID
        {
            get
            {
                return _roleId;
            }
            set
            {
                _roleId = value;
            }
        }
    }
}
