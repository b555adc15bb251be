using CYBEREX.IDAL;

namespace CYBEREX.SQLServerDAL
{
    /// <summary>
    /// 系统管理的数据访问类
    /// </summary>
    public class SysManage : ISysManage
    {
    }
}
