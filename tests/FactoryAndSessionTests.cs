/*
 * Checks three things that need no query result of their own. The factory must return the concrete
 * SQL Server class for each interface. DataCache must hand back the very instance it was given.
 * Each of three UserBaseInfo classes, which share a name but live in different namespaces, must
 * keep its values through a BinaryFormatter round trip.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using CYBEREX.DALFactory;
using Xunit;

namespace CYBEREX.Tests
{
    [Collection("database")]
    public class FactoryAndSessionTests
    {
        [Fact]
        public void DataAccessCreatesEachDataAccessClass()
        {
            // IsType demands the exact type, so a subclass or wrapper returned by the factory
            // would fail here.
            Assert.IsType<CYBEREX.SQLServerDAL.CYBEREX_UsersInfo>(DataAccess.CreateCYBEREX_UsersInfo());
            Assert.IsType<CYBEREX.SQLServerDAL.CYBEREX_CtrTag_Role>(DataAccess.CreateCYBEREX_CtrTag_Role());
            Assert.IsType<CYBEREX.SQLServerDAL.CYBEREX_Role>(DataAccess.CreateCYBEREX_Role());
            Assert.IsType<CYBEREX.SQLServerDAL.CYBEREX_MenuAndLink>(DataAccess.CreateCYBEREX_MenuAndLink());
            Assert.IsType<CYBEREX.SQLServerDAL.CYBEREX_CtrTag>(DataAccess.CreateCYBEREX_CtrTag());
            Assert.IsType<CYBEREX.SQLServerDAL.SysManage>(DataAccess.CreateSysManage());
            Assert.IsType<CYBEREX.SQLServerDAL.CYBEREX_Department>(DataAccess.CreateCYBEREX_Department());
            Assert.IsType<CYBEREX.SQLServerDAL.CYBEREX_Menu>(DataAccess.CreateCYBEREX_Menu());
        }

        [Fact]
        public void DataCacheSetsAndGets()
        {
            var value = new object();
            // The key must be unused before the test, so nothing else may cache under
            // "tests.cache".
            Assert.Null(DataCache.GetCache("tests.cache"));
            DataCache.SetCache("tests.cache", value);
            Assert.Same(value, DataCache.GetCache("tests.cache"));
        }

        /// <summary>
        /// Serializes the value into memory and reads it back.
        /// </summary>
        static T RoundTrip<T>(T value)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                // The stream must be rewound, or Deserialize would start reading at the end of the
                // written data.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void UserBaseInfoKeepsItsValuesThroughSerialization()
        {
            // Each namespace's class is checked separately because they are distinct types despite
            // the shared name.
            var elnelor = RoundTrip(new ELNELOR.Web.UI.Login.UserBaseInfo { ID = 1, UserID = "a", RealName = "A", RoleID = 2 });
            Assert.Equal(new object[] { 1, "a", "A", 2 }, new object[] { elnelor.ID, elnelor.UserID, elnelor.RealName, elnelor.RoleID });

            var cyberex = RoundTrip(new CYBEREX.Web.UI.Login.UserBaseInfo { ID = 3, UserID = "b", RealName = "B", RoleID = 4 });
            Assert.Equal(new object[] { 3, "b", "B", 4 }, new object[] { cyberex.ID, cyberex.UserID, cyberex.RealName, cyberex.RoleID });

            var web = RoundTrip(new Web.UI.Login.UserBaseInfo { ID = 5, UserID = "c", RealName = "C", RoleID = 6 });
            Assert.Equal(new object[] { 5, "c", "C", 6 }, new object[] { web.ID, web.UserID, web.RealName, web.RoleID });
        }
    }
}
