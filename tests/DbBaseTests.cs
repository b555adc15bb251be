/*
 * Exercises the DbBase query helpers of the SQL Server data access classes against the database
 * that the shared fixture starts. Rows are seeded straight through SqlConnection. They are then
 * read back through IDR, paged readers and tables, and GetModel driven by a field config. Each
 * test filters on its own Code, UserID or role values, so rows left behind by other tests in the
 * collection stay out of its assertions. Factory results are cast to DbBase to reach these
 * members.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using CYBEREX.DALFactory;
using CYBEREX.DBUtility;
using CYBEREX.Model.Config;
using CYBEREX.SQLServerDAL;
using Xunit;

namespace CYBEREX.Tests
{
    /// <summary>
    /// Joining the "database" collection makes xUnit start DatabaseFixture before any test here. It
    /// also runs this class serially with the other classes of the collection.
    /// </summary>
    [Collection("database")]
    public class DbBaseTests
    {
        /// <summary>
        /// Only the table name differs from DbBase, so queries are built normally but name a table
        /// the server is expected to lack.
        /// </summary>
        class MissingTable : DbBase
        {
            protected override string TableName { get { return "CYBEREX_Missing"; } }
        }

        /// <summary>
        /// Each statement gets its own connection. The assertion that exactly one row was affected
        /// makes a seed that inserts nothing fail the test at once.
        /// </summary>
        static void Insert(string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(DbHelperSQL.connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                Assert.Equal(1, command.ExecuteNonQuery());
            }
        }

        /// <summary>
        /// Only name, Code and OrderNum vary. Description and Url come from the name, so "x" gives
        /// "desc x" and "/x", and the flags are fixed at folder, hidden and system.
        /// </summary>
        static void InsertMenu(string name, int code, int order)
        {
            Insert("insert into CYBEREX_Menu(Code,MName,MDesc,IsFolder,PCode,MenuLevel,Url,Display,OrderNum,IsSystem) values(@code,@name,@desc,@folder,0,1,@url,@display,@order,@system)",
                new SqlParameter("@code", code), new SqlParameter("@name", name), new SqlParameter("@desc", "desc " + name),
                new SqlParameter("@folder", true), new SqlParameter("@url", "/" + name), new SqlParameter("@display", false),
                new SqlParameter("@order", order), new SqlParameter("@system", true));
        }

        [Fact]
        public void IdrReadsFieldsWhereAndOrder()
        {
            InsertMenu("x", 100, 2);
            InsertMenu("y", 100, 1);
            InsertMenu("z", 101, 0);
            var names = new List<string>();
            // The arguments are field list, where clause and order-by. Code=100 drops z, and
            // ascending OrderNum puts y (1) before x (2).
            using (IDataReader reader = ((DbBase)DataAccess.CreateCYBEREX_Menu()).IDR("MName,OrderNum", "Code=100", "OrderNum"))
            {
                Assert.Equal(2, reader.FieldCount);
                while (reader.Read()) names.Add(reader.GetString(0));
            }
            Assert.Equal(new[] { "y", "x" }, names);
        }

        [Fact]
        public void PageReadsAsAReader()
        {
            InsertMenu("r1", 300, 1);
            InsertMenu("r2", 300, 2);
            InsertMenu("r3", 300, 3);
            var names = new List<string>();
            // The test expects the first page of two rows in descending OrderNum order: r3 (3)
            // then r2 (2), leaving r1 for a later page.
            using (IDataReader reader = ((DbBase)DataAccess.CreateCYBEREX_Menu()).GetIdrDataByPageIndex("OrderNum", 0, 0, "MName", 0, 2, 1, "0", "9999", "Code=300"))
            {
                while (reader.Read()) names.Add(reader.GetString(0));
            }
            Assert.Equal(new[] { "r3", "r2" }, names);
        }

        [Fact]
        public void GetModelLoadsChosenFieldsThroughTheConfig()
        {
            InsertMenu("Home", 200, 5);
            var config = new CYBEREX_MenuConfig { sqlWhere = "Code=200" };
            config.InitalFields(CYBEREX_MenuConfig.ID, CYBEREX_MenuConfig.MName, CYBEREX_MenuConfig.IsSystem, CYBEREX_MenuConfig.Display, CYBEREX_MenuConfig.OrderNum);
            // Only the five initialised fields are loaded into the passed model, from the row
            // matched by the config's where clause.
            var menu = ((DbBase)DataAccess.CreateCYBEREX_Menu()).GetModel(new CYBEREX.Model.CYBEREX_Menu(true), config);
            Assert.True(menu.ID > 0);
            // Url was not among the chosen fields, so it keeps the empty string the model starts
            // with.
            Assert.Equal(new object[] { "Home", true, false, 5, "" }, new object[] { menu.MName, menu.IsSystem, menu.Display, menu.OrderNum, menu.Url });

            var created = new DateTime(2024, 3, 4, 5, 6, 7);
            Insert("insert into CYBEREX_UsersInfo(UserID,RealName,RoleID,CreatTime,Enabled,LastLoginTime) values(@user,@name,@role,@created,@enabled,null)",
                new SqlParameter("@user", "u7"), new SqlParameter("@name", "Seven"), new SqlParameter("@role", 3),
                new SqlParameter("@created", created), new SqlParameter("@enabled", false));
            var users = new CYBEREX_UsersInfoConfig { sqlWhere = "UserID='u7'" };
            users.InitalFields(CYBEREX_UsersInfoConfig.ID, CYBEREX_UsersInfoConfig.RealName, CYBEREX_UsersInfoConfig.RoleID,
                CYBEREX_UsersInfoConfig.CreatTime, CYBEREX_UsersInfoConfig.Enabled, CYBEREX_UsersInfoConfig.LastLoginTime);
            var user = ((DbBase)DataAccess.CreateCYBEREX_UsersInfo()).GetModel(new CYBEREX.Model.CYBEREX_UsersInfo(false), users);
            Assert.True(user.ID > 0);
            // UserID was not selected and stays null. LastLoginTime was inserted as null and reads
            // back as null.
            Assert.Equal(new object[] { "Seven", 3, created, false, null, null }, new object[] { user.RealName, user.RoleID, user.CreatTime, user.Enabled, user.LastLoginTime, user.UserID });
        }

        [Fact]
        public void RecordCountOfAMissingTableFails()
        {
            // With an empty where clause the query still reaches the server, and the missing table
            // surfaces as a SqlException.
            Assert.Throws<SqlException>(() => new MissingTable().RecordCount(""));
        }

        [Fact]
        public void PagesOverJoinedTables()
        {
            Insert("insert into CYBEREX_Role(RoleName,RoleDesc) values(@name,'')", new SqlParameter("@name", "admin"));
            foreach (string name in new[] { "p", "q", "r" })
            {
                // The max(ID) subquery ties each user to the role inserted just above, even if
                // earlier tests left other roles.
                Insert("insert into CYBEREX_UsersInfo(UserID,RealName,RoleID) values(@user,'',(select max(ID) from CYBEREX_Role))", new SqlParameter("@user", name));
            }
            var users = (DbBase)DataAccess.CreateCYBEREX_UsersInfo();
            // The table-qualified names are needed because of the join. With two rows per page,
            // the expected second page in ascending UserID holds only r, and RoleName from the
            // joined table is returned alongside it.
            DataTable page = users.GetDataByPageIndex("CYBEREX_UsersInfo.UserID", 1, 1, "CYBEREX_UsersInfo.UserID", 0, 2, 2, "0", "9999",
                "CYBEREX_Role.RoleName='admin'", "CYBEREX_Role.RoleName", "inner join CYBEREX_Role on CYBEREX_Role.ID=CYBEREX_UsersInfo.RoleID");
            Assert.Equal("r", page.Rows.Cast<DataRow>().Single()["UserID"]);
            Assert.Equal("admin", page.Rows[0]["RoleName"]);
        }
    }
}
