// Stand-in for the TAPI library: a call of the in-memory switch (see README).
namespace JulMar.Atapi
{
    /// <summary>
    /// A call on an address; a call between two addresses of the switch is linked to its other side.
    /// </summary>
    public class TapiCall
    {
        private TapiCall m_Other;

        internal TapiCall(TapiAddress address, CallOrigins origin, CallReasons reason)
        {
            Address = address;
            Id = CallHandle = address.Line.TapiManager.NextCallId();
            CallOrigin = origin;
            CallReason = reason;
            Privilege = Privilege.Owner;
            address.Add(this);
        }

        public TapiAddress Address { get; }
        public TapiLine Line { get { return Address.Line; } }
        public int Id { get; }
        public int CallHandle { get; }
        public CallOrigins CallOrigin { get; }
        public CallReasons CallReason { get; }
        public Privilege Privilege { get; }
        public CallState CallState { get; private set; }
        public string CallerId { get; private set; } = "";
        public string CallerName { get; private set; } = "";
        public string CalledId { get; private set; } = "";
        public string CalledName { get; private set; } = "";
        public string ConnectedId { get; private set; } = "";
        public string ConnectedName { get; private set; } = "";

        /// <summary>
        /// Gets the Id of the other side, 0 when there is none.
        /// </summary>
        public int RelatedId { get { return m_Other == null ? 0 : m_Other.Id; } }

        /// <summary>
        /// Connects an offered call and its other side.
        /// </summary>
        public void Answer()
        {
            Require(CallState.Offering, "answer");
            foreach (TapiCall call in new[] { this, m_Other })
            {
                call.ConnectedId = call.m_Other.Address.Address;
                call.ConnectedName = call.m_Other.Line.Name;
                call.Line.RaiseCallInfoChanged(call);
                call.SetState(CallState.Connected);
            }
        }//Answer

        public void Hold()
        {
            Require(CallState.Connected, "hold");
            SetState(CallState.OnHold);
        }

        public void Unhold()
        {
            Require(CallState.OnHold, "unhold");
            SetState(CallState.Connected);
        }

        /// <summary>
        /// Disconnects this call and its other side.
        /// </summary>
        public void Drop()
        {
            foreach (TapiCall call in new[] { this, m_Other })
                if (call != null && call.CallState != CallState.Disconnected)
                    call.SetState(CallState.Disconnected);
        }//Drop

        /// <summary>
        /// Disconnects this call and offers its other side to a number.
        /// </summary>
        public void BlindTransfer(string number, int countryCode)
        {
            TapiCall other = m_Other;
            m_Other = null;
            SetState(CallState.Disconnected);
            if (other != null)
                other.Dial(number, CallReasons.Transfer);
        }//BlindTransfer

        /// <summary>
        /// Dials a number from this call: an open address of the switch with that number is offered
        /// a call (the reason given), and this call rings back; any other number leaves it Proceeding.
        /// </summary>
        internal void Dial(string number, CallReasons reason)
        {
            CallerId = Address.Address;
            CallerName = Line.Name;
            CalledId = number;
            ConnectedId = ConnectedName = CalledName = "";
            m_Other = null;
            SetState(CallState.Dialing);
            TapiAddress target = Line.TapiManager.FindAddress(number);
            if (target == null || !target.Line.IsOpen)
            {
                SetState(CallState.Proceeding);
                return;
            }
            CalledName = target.Line.Name;
            SetState(CallState.Ringback);
            TapiCall offered = new TapiCall(target, CallOrigins.Inbound, reason);
            offered.CallerId = CallerId;
            offered.CallerName = CallerName;
            offered.CalledId = CalledId;
            offered.CalledName = CalledName;
            offered.m_Other = this;
            m_Other = offered;
            offered.SetState(CallState.Offering);
            target.Line.RaiseNewCall(offered);
        }//Dial

        private void Require(CallState state, string action)
        {
            if (CallState != state)
                throw new TapiException("Cannot " + action + " a call that is " + CallState + ".");
        }

        private void SetState(CallState state)
        {
            CallState = state;
            Line.RaiseCallStateChanged(this);
        }//SetState
    }//public class TapiCall
}//namespace JulMar.Atapi
