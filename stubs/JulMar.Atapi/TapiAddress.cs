// Stand-in for the TAPI library: an address (a number) of the in-memory switch (see README).
using System;
using System.Collections.Generic;

namespace JulMar.Atapi
{
    /// <summary>
    /// An address on a line, holding its calls.
    /// </summary>
    public class TapiAddress
    {
        private readonly List<TapiCall> m_Calls = new List<TapiCall>();

        internal TapiAddress(TapiLine line, string address)
        {
            Line = line;
            Address = address;
        }

        public TapiLine Line { get; }
        public string Address { get; }

        /// <summary>
        /// Gets the calls that are not Disconnected, oldest first.
        /// </summary>
        public TapiCall[] Calls
        {
            get { return m_Calls.FindAll(call => call.CallState != CallState.Disconnected).ToArray(); }
        }

        /// <summary>
        /// Gets what the address can do now: make a call when its line is open and it holds none.
        /// </summary>
        public AddressStatus Status
        {
            get { return new AddressStatus(Line.IsOpen && Calls.Length == 0); }
        }

        /// <summary>
        /// Gets the call features the address has now.
        /// </summary>
        public AddressCapabilities Capabilities
        {
            get
            {
                TapiCall[] calls = Calls;
                bool offering = Array.Exists(calls, call => call.CallState == CallState.Offering);
                return new AddressCapabilities(new CallFeatures(offering, Line.IsOpen, calls.Length > 0));
            }
        }

        /// <summary>
        /// Places an outbound call from this address to a number.
        /// </summary>
        /// <exception cref="TapiException">the line is not open</exception>
        public TapiCall MakeCall(string number)
        {
            if (!Line.IsOpen)
                throw new TapiException("Line " + Line.Name + " is not open.");
            TapiCall call = new TapiCall(this, CallOrigins.Outbound, CallReasons.Direct);
            call.Dial(number, CallReasons.Direct);
            return call;
        }//MakeCall

        internal void Add(TapiCall call)
        {
            m_Calls.Add(call);
        }
    }//public class TapiAddress
}//namespace JulMar.Atapi
