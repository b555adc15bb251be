namespace CYBEREX.IDAL
{
    /// <summary>
    /// 接口层：控件标识与部门关系表
    /// </summary>
    public interface ISSSE_CtrTag_Role
    {
    }
}
