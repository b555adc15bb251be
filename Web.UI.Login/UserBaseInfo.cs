/*
 * Carries a user's basic record: four read-write properties, each backed by a private field, with
 * no checks on any value.
 */
using System;

namespace Web.UI.Login
{
    /// <summary>
    /// Formatters that honor this attribute store the private fields, so renaming those fields
    /// changes the serialized form.
    /// </summary>
    [Serializable]
    public class UserBaseInfo
    {
        int id;
        string userId;
        string realName;
        int roleId;

        public int ID { get => id; set => id = value; }

        public string UserID { get => userId; set => userId = value; }

        public string RealName { get => realName; set => realName = value; }

        public int RoleID { get => roleId; set => roleId = value; }
    }
}
