// Stand-in for the TAPI library: the enums, exception, event arguments and capability objects of
// the in-memory switch (see README).
using System;

namespace JulMar.Atapi
{
    /// <summary>
    /// The media modes of a line.
    /// </summary>
    [Flags]
    public enum MediaModes
    {
        Voice = 1,
        DataModem = 2,
    }

    public enum CallState
    {
        Offering,
        Accepted,
        Dialtone,
        Dialing,
        Ringback,
        Connected,
        Proceeding,
        OnHold,
        Disconnected,
    }

    public enum CallOrigins
    {
        Unknown = 0,
        Inbound,
        Outbound,
    }

    public enum CallReasons
    {
        Unknown,
        Direct,
        Transfer,
    }

    public enum Privilege
    {
        None = 0,
        Owner,
    }

    /// <summary>
    /// Thrown when the switch refuses a request.
    /// </summary>
    public class TapiException : Exception
    {
        public TapiException(string message) : base(message) { }
    }

    /// <summary>
    /// Fixed in this stub: every line can make calls and supports voice and data modem. The TAPI
    /// library reads both from the line's device.
    /// </summary>
    public class LineCapabilities
    {
        public bool SupportsMakeCall { get { return true; } }
        public MediaModes MediaModes { get { return MediaModes.Voice | MediaModes.DataModem; } }
    }

    public class AddressStatus
    {
        internal AddressStatus(bool canMakeCall) { CanMakeCall = canMakeCall; }
        public bool CanMakeCall { get; }
    }

    public class AddressCapabilities
    {
        internal AddressCapabilities(CallFeatures callFeatures) { CallFeatures = callFeatures; }
        public CallFeatures CallFeatures { get; }
    }

    public class CallFeatures
    {
        internal CallFeatures(bool canAnswer, bool canDial, bool canDrop)
        {
            CanAnswer = canAnswer;
            CanDial = canDial;
            CanDrop = canDrop;
        }
        public bool CanAnswer { get; }
        public bool CanDial { get; }
        public bool CanDrop { get; }
    }

    public class LineInfoChangeEventArgs : EventArgs
    {
        internal LineInfoChangeEventArgs(TapiLine line) { Line = line; }
        public TapiLine Line { get; }
    }

    public class RingEventArgs : EventArgs
    {
        internal RingEventArgs(TapiLine line) { Line = line; }
        public TapiLine Line { get; }
    }

    public class NewCallEventArgs : EventArgs
    {
        internal NewCallEventArgs(TapiCall call) { Call = call; }
        public TapiCall Call { get; }
    }

    public class CallInfoChangeEventArgs : EventArgs
    {
        internal CallInfoChangeEventArgs(TapiCall call) { Call = call; }
        public TapiCall Call { get; }
    }

    public class CallStateEventArgs : EventArgs
    {
        internal CallStateEventArgs(TapiCall call, CallState callState)
        {
            Call = call;
            CallState = callState;
        }
        public TapiCall Call { get; }
        public CallState CallState { get; }
    }
}//namespace JulMar.Atapi
