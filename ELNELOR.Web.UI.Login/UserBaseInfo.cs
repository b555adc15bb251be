/*
 * Holds a user's numeric ID, string user ID, real name and role ID, each read and written through
 * a plain property.
 */
using System;

namespace ELNELOR.Web.UI.Login
{
    /// <summary>
    /// Serializers that require this attribute copy the four private fields below.
    /// </summary>
    [Serializable]
    public class UserBaseInfo
    {
        private int _id;
        private string _userId;
        private string _realName;
        private int _role_id;

        public int ID { get => _id; set => _id = value; }
        public string UserID { get => _userId; set => _userId = value; }
        public string RealName { get => _realName; set => _realName = value; }
        public int RoleID { get => _role_id; set => _role_id = value; }
    }
}
