using System.Data;
using CYBEREX.DALFactory;
using CYBEREX.IDAL;
using CYBEREX.Model;
using Xunit;

namespace CYBEREX.Tests
{
    [Collection("database")]
    public class MenuAndLinkTests
    {
        readonly ISSSE_MenuAndLink dal = DataAccess.CreateCYBEREX_MenuAndLink();

        int Add(string name, int order)
        {
            var model = new CYBEREX.Model.CYBEREX_MenuAndLink(true) { MName = name, MDesc = "desc " + name, PCode = 7, Url = "/" + name, OrderNum = order };
            return dal.Add(model);
        }

        [Fact]
        public void AddExistsGetModelUpdateDelete()
        {
            int id = Add("home", 1);
            Assert.True(id > 0);
            Assert.True(dal.Exists(id));
            Assert.False(dal.Exists(id + 1000));

            CYBEREX.Model.CYBEREX_MenuAndLink model = dal.GetModel(id, true);
            Assert.Equal("home", model.MName);
            Assert.Equal("/home", model.Url);
            Assert.Equal(7, model.PCode);
            Assert.True(model.Display);

            model.MName = "start";
            model.Display = false;
            Assert.True(dal.Update(model));
            model = dal.GetModel(id, true);
            Assert.Equal("start", model.MName);
            Assert.False(model.Display);

            Assert.True(dal.Delete(id));
            Assert.False(dal.Delete(id));
            Assert.Null(dal.GetModel(id, true));
        }
    }
}
