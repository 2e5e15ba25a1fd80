// Stand-in for the TAPI library: a line of the in-memory switch (see TapiManager and README).
using System;

namespace JulMar.Atapi
{
    /// <summary>
    /// A line with its addresses; it raises the line and call events of its addresses' calls.
    /// </summary>
    public class TapiLine
    {
        private bool m_bOpen;

        internal TapiLine(TapiManager manager, string name, string[] numbers)
        {
            TapiManager = manager;
            Name = name;
            Addresses = Array.ConvertAll(numbers, number => new TapiAddress(this, number));
        }

        public TapiManager TapiManager { get; }
        public string Name { get; }
        public TapiAddress[] Addresses { get; }
        public LineCapabilities Capabilities { get; } = new LineCapabilities();
        internal bool IsOpen { get { return m_bOpen; } }

        public event EventHandler<LineInfoChangeEventArgs> Changed;
        public event EventHandler<NewCallEventArgs> NewCall;
        public event EventHandler<RingEventArgs> Ringing;
        public event EventHandler<CallInfoChangeEventArgs> CallInfoChanged;
        public event EventHandler<CallStateEventArgs> CallStateChanged;

        /// <summary>
        /// Opens the line for the given media modes.
        /// </summary>
        /// <exception cref="TapiException">the line is open, or a mode is not supported</exception>
        public void Open(MediaModes modes)
        {
            if (m_bOpen)
                throw new TapiException("Line " + Name + " is already open.");
            if ((modes & ~Capabilities.MediaModes) != 0)
                throw new TapiException("Line " + Name + " does not support " + modes + ".");
            m_bOpen = true;
            Changed?.Invoke(this, new LineInfoChangeEventArgs(this));
        }//Open

        public void Close()
        {
            m_bOpen = false;
            Changed?.Invoke(this, new LineInfoChangeEventArgs(this));
        }//Close

        internal void RaiseNewCall(TapiCall call)
        {
            NewCall?.Invoke(this, new NewCallEventArgs(call));
            Ringing?.Invoke(this, new RingEventArgs(this));
        }

        internal void RaiseCallInfoChanged(TapiCall call)
        {
            CallInfoChanged?.Invoke(this, new CallInfoChangeEventArgs(call));
        }

        internal void RaiseCallStateChanged(TapiCall call)
        {
            CallStateChanged?.Invoke(this, new CallStateEventArgs(call, call.CallState));
        }
    }//public class TapiLine
}//namespace JulMar.Atapi
