using JALVAVEL.Tapi;
using Xunit;

namespace JALVAVEL.Tests
{
    public class TCallTests
    {
        /// <summary>
        /// A call from 101 to 201, answered: returns the caller's and the called side.
        /// </summary>
        internal static (TCall, TCall) Connect(TTapi tapi)
        {
            TCall caller = tapi.CreatePhoneCall(TTapiTests.Address(tapi, "101"), "201");
            TCall called = TTapiTests.Address(tapi, "201").Calls.IncomingCalls[0];
            called.Answer();
            return (caller, called);
        }

        [Fact]
        public void Job7_ConnectedIdNumberIsTheConnectedSide()
        {
            (TCall caller, TCall called) = Connect(TTapiTests.StartOpen());
            Assert.Equal("201", caller.GetCallInfo("CALLINFO_STRING.CIS_CONNECTEDIDNUMBER"));
            Assert.Equal("101", called.GetCallInfo("CALLINFO_STRING.CIS_CONNECTEDIDNUMBER"));
        }
    }//public class TCallTests
}//namespace JALVAVEL.Tests
