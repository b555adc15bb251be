/*
 * Supplies the table name CYBEREX_CtrTag to its DbBase base class and serves as the ISSSE_CtrTag
 * implementation.
 */
using CYBEREX.IDAL;

namespace CYBEREX.SQLServerDAL
{
    /// <summary>
    /// 数据库实体层(CYBEREX_CtrTag)
    /// </summary>
    public class CYBEREX_CtrTag : DbBase, ISSSE_CtrTag
    {
        protected override string TableName
        {
            get { return "CYBEREX_CtrTag"; }
        }
    }
}
