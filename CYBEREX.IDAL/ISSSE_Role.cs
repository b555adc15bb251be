namespace CYBEREX.IDAL
{
    /// <summary>
    /// 接口层：部门表
    /// </summary>
    public interface ISSSE_Role
    {
    }
}
