/*
 * Supplies the table name CYBEREX_Role to its DbBase base class and serves as the ISSSE_Role
 * implementation.
 */
using CYBEREX.IDAL;

namespace CYBEREX.SQLServerDAL
{
    /// <summary>
    /// 数据库实体层(CYBEREX_Role)
    /// </summary>
    public class CYBEREX_Role : DbBase, ISSSE_Role
    {
        protected override string TableName
        {
            get { return "CYBEREX_Role"; }
        }
    }
}
