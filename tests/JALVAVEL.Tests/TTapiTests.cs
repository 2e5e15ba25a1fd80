using System;
using System.Collections.Generic;
using JALVAVEL.Tapi;
using JulMar.Atapi;
using Xunit;

// The tests share the TAPI_LINES setting and Logger's static fields, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JALVAVEL.Tests
{
    public class TTapiTests
    {
        /// <summary>
        /// A session on the stand-in's lines "Office=101,102;Lab=201".
        /// </summary>
        internal static TTapi Start()
        {
            Environment.SetEnvironmentVariable("TAPI_LINES", "Office=101,102;Lab=201");
            TTapi tapi = new TTapi();
            Assert.True(tapi.Initialize());
            return tapi;
        }

        internal static TAddress Address(TTapi tapi, string number)
        {
            return Array.Find(tapi.Addresses, a => a.Name.StartsWith("[" + number + "]"));
        }

        /// <summary>
        /// A session with the lines Office (by 101) and Lab (by 201) open.
        /// </summary>
        internal static TTapi StartOpen()
        {
            TTapi tapi = Start();
            Address(tapi, "101").Open(MediaModes.Voice);
            Address(tapi, "201").Open(MediaModes.Voice);
            return tapi;
        }

        [Fact]
        public void Job1_InitializeAndShutdown()
        {
            TTapi tapi = Start();
            Assert.Equal(TAPI_STATE.INITIALIZED, tapi.State);
            Assert.True(tapi.IsAvailable);
            Assert.Equal(2, tapi.Lines.Length);

            Assert.True(tapi.Shutdown());
            Assert.Equal(TAPI_STATE.UNINITIALIZED, tapi.State);
            Assert.False(tapi.IsAvailable);
            Assert.Empty(tapi.Lines);
        }

        [Fact]
        public void Job3_OpenAndClose()
        {
            TAddress office = Address(Start(), "101");
            office.Open(MediaModes.Voice);
            Assert.True(office.IsAvailable);
            Assert.Throws<TapiException>(() => office.Open(MediaModes.Voice));

            office.Close();
            Assert.False(office.IsAvailable);
            office.Open(MediaModes.DataModem);
            Assert.True(office.IsAvailable);
        }

        [Fact]
        public void Job5_OnlyTheSubscribedEventIsRaised()
        {
            TTapi tapi = Start();
            List<CallState> states = new List<CallState>();
            tapi.TapiCallStateChangedEvent += (sender, e) => states.Add(e.CallState);
            Address(tapi, "101").Open(MediaModes.Voice);
            Address(tapi, "201").Open(MediaModes.Voice);

            Assert.NotNull(tapi.CreatePhoneCall(Address(tapi, "101"), "201"));
            Assert.Equal(new[] { CallState.Dialing, CallState.Ringback, CallState.Offering }, states);
        }
    }//public class TTapiTests
}//namespace JALVAVEL.Tests
