/*
 * Supplies the table name CYBEREX_Menu to its DbBase base class and serves as the ISSSE_Menu
 * implementation.
 */
using CYBEREX.IDAL;

namespace CYBEREX.SQLServerDAL
{
    /// <summary>
    /// 数据库实体层(CYBEREX_Menu)
    /// </summary>
    public class CYBEREX_Menu : DbBase, ISSSE_Menu
    {
        protected override string TableName
        {
            get { return "CYBEREX_Menu"; }
        }
    }
}
