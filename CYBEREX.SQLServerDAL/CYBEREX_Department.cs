/*
 * Data access for departments, which gives the base class DbBase its table name,
 * CYBEREX_Department, through the TableName override.
 */
using CYBEREX.IDAL;

namespace CYBEREX.SQLServerDAL
{
    /// <summary>
    /// 数据库实体层(CYBEREX_Department)
    /// </summary>
    public class CYBEREX_Department : DbBase, ISSSE_Department
    {
        protected override string TableName
        {
            get { return "CYBEREX_Department"; }
        }
    }
}
