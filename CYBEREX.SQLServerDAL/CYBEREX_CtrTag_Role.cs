/*
 * Supplies the table name CYBEREX_CtrTag_Role to its DbBase base class and serves as the
 * ISSSE_CtrTag_Role implementation.
 */
using CYBEREX.IDAL;

namespace CYBEREX.SQLServerDAL
{
    /// <summary>
    /// 数据库实体层(CYBEREX_CtrTag_Role)
    /// </summary>
    public class CYBEREX_CtrTag_Role : DbBase, ISSSE_CtrTag_Role
    {
        protected override string TableName
        {
            get { return "CYBEREX_CtrTag_Role"; }
        }
    }
}
