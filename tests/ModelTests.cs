/*
 * Checks the in-memory model and config classes without any database. Setters must keep the
 * SqlParameter array in step with the properties. Models built without parameters get them only
 * after CreateParam. The column-name indexer must accept any case. ToString must follow a fixed
 * format. Parameter lookup must ignore case. The configs must build select and update statements.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using CYBEREX.Model;
using CYBEREX.Model.Config;
using Xunit;

namespace CYBEREX.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Single throws if the name is missing or appears twice, so this also checks that names
        /// are unique.
        /// </summary>
        static object Param(SqlParameter[] parameters, string name)
        {
            return parameters.Single(p => p.ParameterName == name).Value;
        }

        [Fact]
        public void SettersKeepParamsInStep()
        {
            var link = new CYBEREX.Model.CYBEREX_MenuAndLink(true) { ID = 3, MName = "m", MDesc = "d", PCode = 4, Url = "u", Display = false, OrderNum = 5 };
            // Params keeps column order, with ID first.
            Assert.Equal(new object[] { 3, "m", "d", 4, "u", false, 5 }, link.Params.Select(p => p.Value));

            var menu = new CYBEREX.Model.CYBEREX_Menu(true) { ID = 1, Code = 2, MName = "m", MDesc = "d", IsFolder = true, PCode = 3, MenuLevel = 4, Url = "u", Display = false, OrderNum = 5, IsSystem = true };
            Assert.Equal(new object[] { 1, 2, "m", "d", true, 3, 4, "u", false, 5, true }, menu.Params.Select(p => p.Value));

            var tag = new CYBEREX.Model.CYBEREX_CtrTag(true) { ID = 1, TCode = "c", TName = "n", TDesc = "d", ErrInfo = "e", MenuID = 2 };
            Assert.Equal(new object[] { 1, "c", "n", "d", "e", 2 }, tag.Params.Select(p => p.Value));

            var tagRole = new CYBEREX.Model.CYBEREX_CtrTag_Role(true) { ID = 1, RoleID = 2, CtrTagID = 3 };
            Assert.Equal(new object[] { 1, 2, 3 }, tagRole.Params.Select(p => p.Value));

            var department = new CYBEREX.Model.CYBEREX_Department(true) { ID = 1, DName = "n", DDesc = "d", PCode = 2, Enabled = false };
            Assert.Equal(new object[] { 1, "n", "d", 2, false }, department.Params.Select(p => p.Value));

            var role = new CYBEREX.Model.CYBEREX_Role(true) { ID = 1, RoleName = "n", RoleDesc = "d" };
            Assert.Equal(new object[] { 1, "n", "d" }, role.Params.Select(p => p.Value));

            var user = new CYBEREX.Model.CYBEREX_UsersInfo(true) { ID = 9, UserID = "u1", LastLoginTime = new DateTime(2020, 1, 2), IsLocked = true };
            Assert.Equal(9, Param(user.Params, "@id"));
            Assert.Equal("u1", Param(user.Params, "@userid"));
            Assert.Equal(new DateTime(2020, 1, 2), Param(user.Params, "@lastlogintime"));
            Assert.Equal(true, Param(user.Params, "@islocked"));
            // Enabled was never set but its parameter holds true.
            Assert.Equal(true, Param(user.Params, "@enabled"));
        }

        [Fact]
        public void WithoutInitialParamsWaitForCreateParam()
        {
            // With false, setters change only properties, and Params stays null.
            var link = new CYBEREX.Model.CYBEREX_MenuAndLink(false) { MName = "m" };
            var menu = new CYBEREX.Model.CYBEREX_Menu(false) { MName = "m" };
            Assert.Null(link.Params);
            Assert.Null(menu.Params);
            Assert.Null(menu.GetParam("@mname"));

            var user = new CYBEREX.Model.CYBEREX_UsersInfo(false) { UserID = "u1", RoleID = 2 };
            Assert.Null(user.Params);
            // CreateParam builds the parameters from the values set so far. Later setters then
            // update them.
            user.CreateParam();
            Assert.True(user.IsInitial);
            Assert.Equal("u1", Param(user.Params, "@userid"));
            Assert.Equal(2, Param(user.Params, "@roleid"));
            user.RealName = "Real";
            Assert.Equal("Real", Param(user.Params, "@realname"));
        }

        [Fact]
        public void IndexerSetsByColumnNameAndRejectsUnknownOnes()
        {
            var menu = new CYBEREX.Model.CYBEREX_Menu(true);
            // Column names match in any case.
            menu["MNAME"] = "Home";
            menu["pcode"] = 4;
            menu["IsSystem"] = true;
            Assert.Equal("Home", menu.MName);
            Assert.Equal(4, menu.PCode);
            Assert.True(menu.IsSystem);
            // Throws<Exception> needs exactly System.Exception, not a derived type.
            Assert.Throws<Exception>(() => menu["Nothing"] = 1);

            var user = new CYBEREX.Model.CYBEREX_UsersInfo(true);
            user["CreatTime"] = new DateTime(2021, 5, 6);
            user["userid"] = "u2";
            Assert.Equal(new DateTime(2021, 5, 6), user.CreatTime);
            Assert.Equal("u2", Param(user.Params, "@userid"));
            Assert.Throws<Exception>(() => user["Nothing"] = 1);
        }

        [Fact]
        public void ToStringListsReadableProperties()
        {
            var menu = new CYBEREX.Model.CYBEREX_Menu(true) { MName = "Home", OrderNum = 3 };
            string text = menu.ToString();
            // Each property appears as Name【value】； and the Config property is left out.
            Assert.Contains("MName【Home】；", text);
            Assert.Contains("OrderNum【3】；", text);
            Assert.Contains("TableName【CYBEREX_Menu】；", text);
            Assert.DoesNotContain("Config", text);

            var user = new CYBEREX.Model.CYBEREX_UsersInfo(true) { UserID = "u1" };
            Assert.Contains("UserID【u1】；", user.ToString());
            // The never-set LastLoginTime does not appear at all.
            Assert.DoesNotContain("LastLoginTime", user.ToString());
        }

        [Fact]
        public void GetParamsIgnoreCaseAndDropUnknownNames()
        {
            var menu = new CYBEREX.Model.CYBEREX_Menu(true) { PCode = 8, MName = "m" };
            Assert.Equal(8, menu.GetParam("@pcode").Value);
            Assert.Null(menu.GetParam("@nothing"));
            var parameters = menu.GetParams("@MNAME", "@nothing", "@PCode");
            // Unknown names are dropped, and the others keep the requested order.
            Assert.Equal(new[] { "@mname", "@PCode" }, parameters.Select(p => p.ParameterName));
        }

        [Fact]
        public void ConfigBuildsSelectAndUpdate()
        {
            var config = new CYBEREX_MenuConfig();
            // With no fields chosen, the select falls back to *.
            Assert.Equal("select * from CYBEREX_Menu", config.Sql);
            config.InitalFields(CYBEREX_MenuConfig.ID, CYBEREX_MenuConfig.MName);
            config.sqlWhere = "ID=3";
            // The double space after "where" is part of the expected text.
            Assert.Equal("select ID,MName from CYBEREX_Menu where  ID=3", config.Sql);

            config.Action = ActionFlag.Update;
            // Each chosen field is set from its lower-case parameter.
            Assert.Equal("update CYBEREX_Menu set ID=@id,MName=@mname where ID=3", config.Sql);
            config.sqlWhere = "";
            // An update with an empty where clause throws rather than touching every row.
            Assert.Throws<Exception>(() => config.Sql);

            var users = new CYBEREX_UsersInfoConfig { Action = ActionFlag.Update, sqlWhere = "ID=1" };
            // An update with no fields chosen throws even with a where clause.
            Assert.Throws<Exception>(() => users.Sql);
        }
    }
}
