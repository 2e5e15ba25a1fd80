/*
 * Tests of TCalls, a list of TCall wrappers that can be searched by wrapper or by TapiCall and
 * filtered by call state, and of TTime, which measures a call's duration.
 */
using System;
using JALVAVEL.Tapi;
using JulMar.Atapi;
using Xunit;

namespace JALVAVEL.Tests
{
    public class TCallsTests
    {
        [Fact]
        public void Job9_KeepAndFilterCalls()
        {
            TTapi tapi = TTapiTests.StartOpen();
            TCalls dialing = null;
            // The handler keeps the first OutgoingCalls snapshot of 101, taken while
            // CreatePhoneCall is still dialing.
            tapi.TapiCallStateChangedEvent += (sender, e) => { if (e.CallState == CallState.Dialing && dialing == null) dialing = TTapiTests.Address(tapi, "101").Calls.OutgoingCalls; };
            TCall ringing = tapi.CreatePhoneCall(TTapiTests.Address(tapi, "101"), "201");
            // 999 is not an address of the switch, so this call stays Proceeding.
            TCall proceeding = tapi.CreatePhoneCall(TTapiTests.Address(tapi, "102"), "999");
            TCalls calls = new TCalls();
            calls.AddCall(ringing);
            calls.AddCall(proceeding);
            calls.AddCallsRange(TTapiTests.Address(tapi, "201").Calls);
            TCall offered = calls[2];
            // The test expects the second added call at index 0 and the first at index 1, so
            // AddCall does not simply append.
            Assert.Same(proceeding, calls[0]);
            Assert.Equal(1, calls.IndexOf(ringing._TapiObject));
            Assert.True(calls.Contains(offered._TapiObject));
            Assert.Same(ringing, calls.FindCall(ringing._TapiObject));
            // FindCall with a different wrapper of the same call returns the stored instance.
            Assert.Same(ringing, calls.FindCall(new TCall(ringing)));
            // An unassigned wrapper matches nothing and gives null.
            Assert.Null(calls.FindCall(new TCall()));

            Assert.Equal(new[] { ringing }, dialing);
            Assert.Equal(new[] { ringing }, calls.RingbackCalls);
            Assert.Equal(new[] { proceeding }, calls.ProceedingCalls);
            Assert.Equal(new[] { offered }, calls.IncomingCalls);
            // All three calls (Ringback, Proceeding and Offering) count as active.
            Assert.Equal(3, calls.ActiveCalls.Count);

            offered.Answer();
            Assert.Equal(new[] { ringing, offered }, calls.ConnectedCalls);
            proceeding.Disconnect();
            Assert.Equal(new[] { proceeding }, calls.DisconnectedCalls);
            // LivingCalls leaves out the disconnected call.
            Assert.Equal(new[] { ringing, offered }, calls.LivingCalls);
            Assert.True(calls.Remove(proceeding._TapiObject));
            Assert.False(calls.Contains(proceeding._TapiObject));
        }
    }//public class TCallsTests

    public class TTimeTests
    {
        [Fact]
        public void Job10_Duration()
        {
            TTime time = new TTime(false);
            // With no start, Duration is zero.
            Assert.Equal(TimeSpan.Zero, time.Duration);
            time.Start();
            Assert.NotNull(time.CreationTime);
            time.End();
            Assert.Equal(time.EndTime.Value - time.StartTime.Value, time.Duration);

            time.StartTime = new DateTime(2026, 1, 1, 10, 0, 0);
            time.EndTime = time.StartTime.Value.AddSeconds(150);
            // An end 150 seconds after the start gives 2 minutes 30 seconds.
            Assert.Equal(new TimeSpan(0, 2, 30), time.Duration);
            time.EndTime = time.StartTime.Value.AddSeconds(-1);
            // An end before the start gives zero rather than a negative span.
            Assert.Equal(TimeSpan.Zero, time.Duration);
            time.EndTime = null;
            // Without an end time, Duration runs to the current time, so it is positive while the
            // start lies in the past.
            Assert.True(time.Duration > TimeSpan.Zero);
        }
    }//public class TTimeTests
}//namespace JALVAVEL.Tests
