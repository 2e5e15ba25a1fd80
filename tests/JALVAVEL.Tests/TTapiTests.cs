/*
 * Session tests, plus helpers shared with the other test classes. Start sets TAPI_LINES before it
 * initializes a TTapi, so the stub builds line Office with 101 and 102 and line Lab with 201.
 * Address finds a wrapper by the "[number]" prefix of its name, and StartOpen also opens the lines
 * behind 101 and 201. The tests cover initialize and shutdown order, listing, opening, placing
 * calls and the order of events.
 */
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
            // The stub reads this variable during Initialize, so it must be set first.
            Environment.SetEnvironmentVariable("TAPI_LINES", "Office=101,102;Lab=201");
            TTapi tapi = new TTapi();
            Assert.True(tapi.Initialize());
            return tapi;
        }

        internal static TAddress Address(TTapi tapi, string number)
        {
            // The brackets keep one number from matching another that merely begins with it, so
            // "10" does not find "[101]".
            return Array.Find(tapi.Addresses, a => a.Name.StartsWith("[" + number + "]"));
        }

        /// <summary>
        /// A session with the lines Office (by 101) and Lab (by 201) open.
        /// </summary>
        internal static TTapi StartOpen()
        {
            TTapi tapi = Start();
            // Opening an address opens its whole line, so 102 on Office becomes usable as well.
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

            // The stub's Shutdown empties the lines, so Lines is empty afterwards.
            Assert.True(tapi.Shutdown());
            Assert.Equal(TAPI_STATE.UNINITIALIZED, tapi.State);
            Assert.False(tapi.IsAvailable);
            Assert.Empty(tapi.Lines);
        }

        [Fact]
        public void Job1_InitializeAndShutdownOnlyInTurn()
        {
            TTapi tapi = Start();
            // Initialize is expected to fail on a session that is already initialized, and
            // Shutdown to fail on one that is already shut down.
            Assert.False(tapi.Initialize());
            Assert.True(tapi.Shutdown());
            Assert.False(tapi.Shutdown());

            // A TTapi built on an object that is not a TapiManager cannot initialize and stays
            // UNINITIALIZED.
            TTapi unassigned = new TTapi((object)"no manager");
            Assert.False(unassigned.Initialize());
            Assert.Equal(TAPI_STATE.UNINITIALIZED, unassigned.State);
        }

        [Fact]
        public void Job2_ListLinesAndAddresses()
        {
            TTapi tapi = Start();
            Assert.Equal(new[] { "Office", "Lab" }, Array.ConvertAll(tapi.Lines, line => line.Name));
            // Addresses come in the order of the setting: line by line, then number by number.
            Assert.Equal(new[] { "[101] @ Office", "[102] @ Office", "[201] @ Lab" }, Array.ConvertAll(tapi.Addresses, a => a.ToString()));
            TAddress lab = Address(tapi, "201");
            Assert.Same(tapi.Lines[1], lab.Line);
            // While its line is closed, Lab cannot make a call, is not available and supports no
            // media mode.
            Assert.False(lab.State.CanMakeCall);
            Assert.False(lab.IsAvailable);
            Assert.False(lab.QueryMediaType(MediaModes.Voice));

            lab.Open(MediaModes.Voice);
            Assert.True(lab.State.CanMakeCall);
            Assert.True(lab.IsAvailable);
            Assert.True(lab.QueryMediaType(MediaModes.Voice));
            // Mode 4 lies outside the line's fixed capabilities, which are Voice and DataModem.
            Assert.False(lab.QueryMediaType((MediaModes)4));
        }

        [Fact]
        public void Job3_OpenAndClose()
        {
            TAddress office = Address(Start(), "101");
            office.Open(MediaModes.Voice);
            Assert.True(office.IsAvailable);
            // Opening an open line again lets the stub's TapiException through.
            Assert.Throws<TapiException>(() => office.Open(MediaModes.Voice));

            office.Close();
            Assert.False(office.IsAvailable);
            // DataModem is within the line's capabilities, so the line reopens after Close.
            office.Open(MediaModes.DataModem);
            Assert.True(office.IsAvailable);
        }

        [Fact]
        public void Job4_PlaceACall()
        {
            TTapi tapi = StartOpen();
            TCall call = tapi.CreatePhoneCall(Address(tapi, "101"), "201");
            // 201's line is open, so the call rings back, and CreatePhoneCall marks it OUTGOING
            // with CalledNumber set.
            Assert.Equal(CallState.Ringback, call.State);
            Assert.Equal(TAPI_CALLDIRECTION.OUTGOING, call.Direction);
            Assert.Equal("201", call.CalledNumber);
            Assert.NotNull(call.Time.CreationTime);
            Assert.Equal(CallState.Offering, Address(tapi, "201").Calls[0].State);
        }

        [Fact]
        public void Job4_CallsNotPlacedOrNotOffered()
        {
            TTapi tapi = StartOpen();
            TAddress office = Address(tapi, "101");
            tapi.CreatePhoneCall(office, "201");
            // 101 still holds the ringing call, so the stub reports that it cannot make a call,
            // and CreatePhoneCall gives null.
            Assert.Null(tapi.CreatePhoneCall(office, "102"));
            // An address with an offered call can answer, dial and drop: it stays available.
            Assert.True(Address(tapi, "201").IsAvailable);
            Assert.Null(tapi.CreateCall(null, "201", TAPI_ADDRESSTYPES.PhoneNumber, TAPI_MEDIATYPES.AUDIO));

            // Unlike CreatePhoneCall, calling CreateCall on the address leaves Direction at 0,
            // CalledNumber empty and no creation time.
            TCall direct = Address(tapi, "102").CreateCall("999", TAPI_ADDRESSTYPES.PhoneNumber, TAPI_MEDIATYPES.AUDIO);
            Assert.Equal(CallState.Proceeding, direct.State);
            Assert.Equal(0, (int)direct.Direction);
            Assert.Equal("", direct.CalledNumber);
            Assert.Null(direct.Time.CreationTime);
        }

        [Fact]
        public void Job5_LineAndCallEvents()
        {
            TTapi tapi = Start();
            List<string> events = new List<string>();
            tapi.TapiLineStateChangedEvent += (sender, e) => events.Add("line " + e.Line.Name);
            // The handler answers inside the NewCall event, so CreatePhoneCall returns a call that
            // is already Connected.
            tapi.TapiNewCallEvent += (sender, e) => { events.Add("new " + e.Call.CallerId); new TCall(e.Call).Answer(); };
            tapi.TapiRingingEvent += (sender, e) => events.Add("ring " + e.Line.Name);
            tapi.TapiCallInfoChangedEvent += (sender, e) => events.Add("info " + e.Call.ConnectedId);
            tapi.TapiCallStateChangedEvent += (sender, e) => events.Add(e.Call.Address.Address + " " + e.CallState);
            Address(tapi, "101").Open(MediaModes.Voice);
            Address(tapi, "201").Open(MediaModes.Voice);

            TCall call = tapi.CreatePhoneCall(Address(tapi, "101"), "201");
            Assert.Equal(CallState.Connected, call.State);
            // Opening each line gives a line event. Dialing and Ringback of 101 come before the
            // offered call exists, then Offering and the new call. Answering raises, for each
            // side, an info change and then Connected. The ring comes last because the stub raises
            // Ringing only after the NewCall handlers return.
            Assert.Equal(new[] { "line Office", "line Lab", "101 Dialing", "101 Ringback", "201 Offering", "new 101",
                "info 101", "201 Connected", "info 201", "101 Connected", "ring Lab" }, events);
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
            // With only state changes subscribed and nobody answering, the states stop at
            // Offering.
            Assert.Equal(new[] { CallState.Dialing, CallState.Ringback, CallState.Offering }, states);
        }
    }//public class TTapiTests
}//namespace JALVAVEL.Tests
