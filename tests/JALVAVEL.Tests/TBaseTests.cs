using System.Collections.Generic;
using JALVAVEL.Tapi;
using Xunit;

namespace JALVAVEL.Tests
{
    public class TBaseTests
    {
        [Fact]
        public void Job11_EqualWrappersHashAlike()
        {
            TTapi tapi = TTapiTests.StartOpen();
            TCall call = tapi.CreatePhoneCall(TTapiTests.Address(tapi, "101"), "201");
            HashSet<TCall> set = new HashSet<TCall> { call, new TCall(call._TapiObject), new TCall(call) };
            Assert.Single(set);
            Assert.Equal(new TCall().GetHashCode(), new TCall().GetHashCode());
        }
    }//public class TBaseTests
}//namespace JALVAVEL.Tests
