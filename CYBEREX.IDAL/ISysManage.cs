namespace CYBEREX.IDAL
{
    /// <summary>
    /// 接口层：系统管理
    /// </summary>
    public interface ISysManage
    {
    }
}
