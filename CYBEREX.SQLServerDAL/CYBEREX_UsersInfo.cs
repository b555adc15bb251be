/*
 * Supplies the table name CYBEREX_UsersInfo to its DbBase base class and serves as the
 * ISSSE_UsersInfo implementation.
 */
using CYBEREX.IDAL;

namespace CYBEREX.SQLServerDAL
{
    /// <summary>
    /// 数据库实体层(CYBEREX_UsersInfo)
    /// </summary>
    public class CYBEREX_UsersInfo : DbBase, ISSSE_UsersInfo
    {
        protected override string TableName
        {
            get { return "CYBEREX_UsersInfo"; }
        }
    }
}
