namespace CYBEREX.IDAL
{
    /// <summary>
    /// 接口层：部门
    /// </summary>
    public interface ISSSE_Department
    {
    }
}
