/*
 * Declares the data operations that the rest of the program uses on menu-and-link records:
 * single-record changes by ID, filtered listing, counting and paging. Filters and orders are
 * passed as SQL text rather than as typed values.
 */
using System.Data;

namespace CYBEREX.IDAL
{
    /// <summary>
    /// 接口层：菜单和连接
    /// </summary>
    public interface ISSSE_MenuAndLink
    {
        bool Exists(int ID);
        int Add(CYBEREX.Model.CYBEREX_MenuAndLink model);
        bool Update(CYBEREX.Model.CYBEREX_MenuAndLink model);
        bool Delete(int ID);
        bool DeleteList(string IDlist);
        CYBEREX.Model.CYBEREX_MenuAndLink GetModel(int ID, bool isinitial);
        DataSet GetList(string strWhere);
        DataSet GetList(int Top, string strWhere, string filedOrder);
        int GetRecordCount(string condition);
        DataTable GetDataByPageIndex(int orderby, string collist, int selecttype, int pagesize, int page, string minid, string maxid, string condition);
    }
}
