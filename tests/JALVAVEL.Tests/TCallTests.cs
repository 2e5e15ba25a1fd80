/*
 * Tests of TCall over the in-memory switch: Connect places a call from 101 to 201 and answers it
 * on 201's side. The tests then cover hold, finish, blind transfer, reading a call's fields, an
 * unassigned call and the calls listed for an address.
 */
using JALVAVEL.Tapi;
using JulMar.Atapi;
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
            // The called side is taken from 201's incoming calls after dialing; answering it
            // connects both sides at once.
            TCall caller = tapi.CreatePhoneCall(TTapiTests.Address(tapi, "101"), "201");
            TCall called = TTapiTests.Address(tapi, "201").Calls.IncomingCalls[0];
            called.Answer();
            return (caller, called);
        }

        [Fact]
        public void Job6_AnswerHoldAndFinish()
        {
            (TCall caller, TCall called) = Connect(TTapiTests.StartOpen());
            Assert.Equal(CallState.Connected, caller.State);
            Assert.Equal(CallState.Connected, called.State);

            // Hold(false) on a connected call leaves it connected.
            caller.Hold(false);
            Assert.Equal(CallState.Connected, caller.State);
            caller.Hold(true);
            // A second Hold(true) on a held call must not throw, even though the stub's Hold
            // refuses any call that is not Connected.
            caller.Hold(true);
            Assert.Equal(CallState.OnHold, caller.State);
            caller.Hold(false);
            Assert.Equal(CallState.Connected, caller.State);

            // Finishing from the called side also disconnects the caller, because dropping a call
            // ends its linked other side.
            called.Finish();
            Assert.Equal(CallState.Disconnected, caller.State);
            Assert.Equal(CallState.Disconnected, called.State);
        }

        [Fact]
        public void Job6_BlindTransferOffersTheOtherSide()
        {
            TTapi tapi = TTapiTests.StartOpen();
            (TCall caller, TCall called) = Connect(tapi);
            // The transfer disconnects the called side and redials the caller to 102, so the
            // caller goes back to Ringback and 102 gets a call with reason Transfer.
            called.BlindTransfer("102");
            Assert.Equal(CallState.Disconnected, called.State);
            Assert.Equal(CallState.Ringback, caller.State);

            TCall transferred = TTapiTests.Address(tapi, "102").Calls.IncomingCalls[0];
            Assert.Equal(CallReasons.Transfer, transferred.Reason);
            // A transferred call gives the caller's number, whatever its Direction.
            transferred.Direction = TAPI_CALLDIRECTION.OUTGOING;
            Assert.Equal("101", transferred.PartnerNumber);
            transferred.Answer();
            Assert.Equal(CallState.Connected, caller.State);
            // Once 102 answers, the caller's partner is the connected side, 102.
            Assert.Equal("102", caller.PartnerNumber);
        }

        [Fact]
        public void Job7_ReadACall()
        {
            (TCall caller, TCall called) = Connect(TTapiTests.StartOpen());
            Assert.Equal(CallOrigins.Outbound, caller.Origin);
            Assert.Equal(CallOrigins.Inbound, called.Origin);
            Assert.Equal(Privilege.Owner, caller.Privilege);
            Assert.Equal(CallReasons.Direct, caller.Reason);
            Assert.NotEqual(caller.Id, called.Id);
            // ToString is the call handle, " : " and the state.
            Assert.Equal(caller._TapiObject.CallHandle + " : Connected", caller.ToString());
            Assert.Equal("[101] @ Office", caller.Address.Name);
            Assert.True(caller.IsActive && caller.IsAlive);
            Assert.Equal("101 Office 201 Lab", called.safe_CallerNumber + " " + called.safe_CallerName + " " + called.safe_CalledNumber + " " + called.safe_CalledName);
            Assert.Equal("201", caller.PartnerNumber);
            // The called side has no Direction set yet (0, unknown), so its PartnerNumber is
            // empty; with INCOMING it becomes the caller's number.
            Assert.Equal("", called.PartnerNumber);
            called.Direction = TAPI_CALLDIRECTION.INCOMING;
            Assert.Equal("101", called.PartnerNumber);

            caller.Disconnect();
            Assert.False(caller.IsActive || caller.IsAlive);
        }

        [Fact]
        public void Job7_UnassignedCallReadsAsDefaults()
        {
            // An unassigned TCall reads as Disconnected, not as state 0 (Offering), and its other
            // fields read as 0, null or empty.
            TCall call = new TCall();
            Assert.Equal(CallState.Disconnected, call.State);
            Assert.Equal((CallOrigins)0, call.Origin);
            Assert.Equal((Privilege)0, call.Privilege);
            Assert.Equal(CallReasons.Unknown, call.Reason);
            Assert.Equal(0, call.Id);
            Assert.Null(call.Address);
            Assert.Null(call._Tapi);
            Assert.Equal("", call.safe_CallerNumber + call.PartnerNumber + call.GetCallInfo("CALLINFO_STRING.CIS_CONNECTEDIDNUMBER"));
            // Actions on an unassigned call are expected to do nothing and throw nothing.
            call.Answer();
            call.Hold(true);
            call.BlindTransfer("201");
            call.Disconnect();
        }

        [Fact]
        public void Job7_ConnectedIdNumberIsTheConnectedSide()
        {
            (TCall caller, TCall called) = Connect(TTapiTests.StartOpen());
            // CIS_CONNECTEDIDNUMBER gives the number of the other side: 201 for the caller and 101
            // for the called side.
            Assert.Equal("201", caller.GetCallInfo("CALLINFO_STRING.CIS_CONNECTEDIDNUMBER"));
            Assert.Equal("101", called.GetCallInfo("CALLINFO_STRING.CIS_CONNECTEDIDNUMBER"));
        }

        [Fact]
        public void Job8_AddressCalls()
        {
            TTapi tapi = TTapiTests.StartOpen();
            TAddress office = TTapiTests.Address(tapi, "101");
            Assert.Empty(office.Calls);
            TCall call = tapi.CreatePhoneCall(office, "201");
            // Once disconnected, the call leaves the address's list, matching the stub's filter
            // that drops Disconnected calls.
            Assert.Equal(new[] { call }, office.Calls);
            call.Disconnect();
            Assert.Empty(office.Calls);
        }
    }//public class TCallTests
}//namespace JALVAVEL.Tests
