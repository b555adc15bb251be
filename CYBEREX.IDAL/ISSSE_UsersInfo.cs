namespace CYBEREX.IDAL
{
    /// <summary>
    /// 接口层：用户表
    /// </summary>
    public interface ISSSE_UsersInfo
    {
    }
}
