/*
 * Drives the menu-and-link data access class through its interface. One test makes a full add,
 * read, update and delete round. The other covers lists, top-N queries, counts, paging and
 * comma-separated bulk deletes. Rows are told apart by PCode values that only these tests use.
 */
using System.Data;
using System.Linq;
using CYBEREX.DALFactory;
using CYBEREX.IDAL;
using CYBEREX.Model;
using Xunit;

namespace CYBEREX.Tests
{
    [Collection("database")]
    public class MenuAndLinkTests
    {
        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets its own data access
        /// object.
        /// </summary>
        readonly ISSSE_MenuAndLink dal = DataAccess.CreateCYBEREX_MenuAndLink();

        /// <summary>
        /// Returns the identity of the new row. Description and Url are derived from the name as in
        /// the other seeds.
        /// </summary>
        int Add(string name, int pcode, int order)
        {
            var model = new CYBEREX.Model.CYBEREX_MenuAndLink(true) { MName = name, MDesc = "desc " + name, PCode = pcode, Url = "/" + name, OrderNum = order };
            return dal.Add(model);
        }

        [Fact]
        public void AddExistsGetModelUpdateDelete()
        {
            int id = Add("home", 7, 1);
            Assert.True(id > 0);
            Assert.True(dal.Exists(id));
            // Assumes no row exists 1000 IDs past the new one.
            Assert.False(dal.Exists(id + 1000));

            CYBEREX.Model.CYBEREX_MenuAndLink model = dal.GetModel(id, true);
            Assert.Equal("home", model.MName);
            Assert.Equal("/home", model.Url);
            Assert.Equal(7, model.PCode);
            // Display was never set, yet it reads back as true.
            Assert.True(model.Display);

            model.MName = "start";
            model.Display = false;
            Assert.True(dal.Update(model));
            model = dal.GetModel(id, true);
            Assert.Equal("start", model.MName);
            Assert.False(model.Display);

            Assert.True(dal.Delete(id));
            // A second delete finds no row and reports false.
            Assert.False(dal.Delete(id));
            Assert.Null(dal.GetModel(id, true));
        }
    
        [Fact]
        public void ListsCountsAndPages()
        {
            int[] ids = { Add("a", 20, 3), Add("b", 20, 1), Add("c", 20, 2), Add("d", 21, 4) };

            // No order is given. The test expects the rows in insertion order a, b, c.
            DataTable list = dal.GetList("PCode=20").Tables[0];
            Assert.Equal(new[] { "a", "b", "c" }, list.Rows.Cast<DataRow>().Select(r => (string)r["MName"]));

            // The top two by ascending OrderNum are b (1) and c (2).
            DataTable top = dal.GetList(2, "PCode=20", "OrderNum").Tables[0];
            Assert.Equal(new[] { "b", "c" }, top.Rows.Cast<DataRow>().Select(r => (string)r["MName"]));

            Assert.Equal(3, dal.GetRecordCount("PCode=20"));
            Assert.Equal(0, dal.GetRecordCount("PCode=-1"));

            // Ascending with two rows per page, page 2 holds only c, and only the requested
            // columns come back.
            DataTable page = dal.GetDataByPageIndex(1, "ID,MName", 0, 2, 2, "0", "9999", "PCode=20");
            Assert.Equal(new[] { "c" }, page.Rows.Cast<DataRow>().Select(r => (string)r["MName"]));
            Assert.Equal(new[] { "ID", "MName" }, page.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // An empty field list with the descending flag gives page 1 as c then b by ID.
            DataTable descending = dal.GetDataByPageIndex(0, "", 0, 2, 1, "0", "9999", "PCode=20");
            Assert.Equal(new[] { ids[2], ids[1] }, descending.Rows.Cast<DataRow>().Select(r => (int)r["ID"]));

            // A list containing no numeric ID deletes nothing. In the mixed list, both the plain
            // and the quoted ID are removed while x is ignored.
            Assert.False(dal.DeleteList("x,'y'"));
            Assert.True(dal.DeleteList(ids[0] + ",'" + ids[1] + "',x"));
            Assert.Equal(1, dal.GetRecordCount("PCode=20"));
            Assert.True(dal.DeleteList(ids[2] + "," + ids[3]));
            Assert.Equal(0, dal.GetRecordCount("PCode in (20,21)"));
        }
    }
}
