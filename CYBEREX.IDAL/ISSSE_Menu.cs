namespace CYBEREX.IDAL
{
    /// <summary>
    /// 接口层：菜单
    /// </summary>
    public interface ISSSE_Menu
    {
    }
}
