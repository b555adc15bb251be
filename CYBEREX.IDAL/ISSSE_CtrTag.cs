namespace CYBEREX.IDAL
{
    /// <summary>
    /// 接口层：控件标识
    /// </summary>
    public interface ISSSE_CtrTag
    {
    }
}
