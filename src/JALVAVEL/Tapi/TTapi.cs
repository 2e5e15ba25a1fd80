using System;
using System.Collections.Generic;
using JulMar.Atapi;

namespace JALVAVEL.Tapi
{
    /// <summary>
    /// TAPI-session implementation from tapi3cpp object library.
    /// </summary>
    public class TTapi : TBase<TapiManager>
    {
        #region classinternals

        /// <summary>
        /// Represents a TAPI-session implementation from the tapi3cpp object library.
        /// </summary>
        /// <param name="p">Base object just cast it to the needed object.</param>
        public TTapi(object p) : base(p) { }//tapi

        /// <summary>
        /// Represents a TAPI-session implementation from the tapi3cpp object library.
        /// </summary>
        /// <param name="tapiObject">Tapi object instance.</param>
        public TTapi(TapiManager tapiObject) : base(tapiObject) { }//tapi

        /// <summary>
        /// Dummy constructor.
        /// </summary>
        public TTapi() : this(new TapiManager("JALVAVEL CTI Enhancer")) { }//tapi

        /// <summary>
        /// indicates the state of the tapi-service.
        /// </summary>
        private TAPI_STATE m_nState;

        /// <summary>
        /// Gets the state of the tapi session.
        /// </summary>
        public TAPI_STATE State
        { get { return IsAssigned ? m_nState : TAPI_STATE.UNINITIALIZED; } }//

        /// <summary>
        /// Gets the tapi service availability.
        /// </summary>
        public bool IsAvailable { get { return State == TAPI_STATE.INITIALIZED; } }//

        /// <summary>
        /// Starts the tapi-session.
        /// </summary>
        /// <returns>true is success else false</returns>
        public bool Initialize()
        {
            if (!IsAssigned)
                return false;
            // Initialize works only from UNINITIALIZED. After a failed Shutdown (SHUTDOWNFAILED),
            // it can no longer be called again on this wrapper.
            if (State != TAPI_STATE.UNINITIALIZED)
                return false;
            try
            {
                _TapiObject.Initialize();

                // The line handlers are subscribed once per successful Initialize and are never
                // unsubscribed in Shutdown.
                foreach (TapiLine line in _TapiObject.Lines)
                {
                    line.Changed += _OnLineStateChanged;
                    line.NewCall += _OnNewCall;
                    line.Ringing += _OnRinging;
                    line.CallInfoChanged += _OnCallInfoChange;
                    line.CallStateChanged += _OnCallStateChange;
                }

                m_nState = TAPI_STATE.INITIALIZED;
                return true;
            }
            catch
            {
                // A failure partway through leaves handlers that were already attached still
                // attached.
                m_nState = TAPI_STATE.UNINITIALIZED;
                return false;
            }
        }//

        /// <summary>
        /// Ends the tapi session
        /// </summary>
        /// <returns> true for success, else false
        /// </returns>
        public bool Shutdown()
        {
            if (!IsAssigned)
                return false;
            if (State != TAPI_STATE.INITIALIZED)
                return false;
            try
            {
                _TapiObject.Shutdown();
                m_nState = TAPI_STATE.UNINITIALIZED;
                return true;
            }
            catch
            {
                m_nState = TAPI_STATE.SHUTDOWNFAILED;
                return false;
            }
        }//

        public event EventHandler<LineInfoChangeEventArgs> TapiLineStateChangedEvent;
        private void _OnLineStateChanged(object sender, LineInfoChangeEventArgs e) { if (TapiLineStateChangedEvent != null) TapiLineStateChangedEvent(sender, e); }
        public event EventHandler<NewCallEventArgs> TapiNewCallEvent;
        private void _OnNewCall(object sender, NewCallEventArgs e) { if (TapiNewCallEvent != null) TapiNewCallEvent(sender, e); }
        public event EventHandler<RingEventArgs> TapiRingingEvent;
        private void _OnRinging(object sender, RingEventArgs e) { if (TapiRingingEvent != null) TapiRingingEvent(sender, e); }
        public event EventHandler<CallInfoChangeEventArgs> TapiCallInfoChangedEvent;
        private void _OnCallInfoChange(object sender, CallInfoChangeEventArgs e) { if (TapiCallInfoChangedEvent != null) TapiCallInfoChangedEvent(sender, e); }
        public event EventHandler<CallStateEventArgs> TapiCallStateChangedEvent;
        private void _OnCallStateChange(object sender, CallStateEventArgs e) { if (TapiCallStateChangedEvent != null) TapiCallStateChangedEvent(sender, e); }

        #endregion

        #region common TAPI returns

        /// <summary>
        /// Returns the TAPI-Lines collection.
        /// </summary>
        public TapiLine[] Lines
        {
            get
            {
                // Before Initialize, this returns whatever the manager holds, which is possibly
                // empty.
                return _TapiObject.Lines;
            }
        }//TapiLine[] Lines

        /// <summary>
        /// Returns all available TAPI-Addresses.
        /// </summary>
        public TAddress[] Addresses
        {
            get
            {
                List<TAddress> result = new List<TAddress>();
                foreach (TapiLine o in _TapiObject.Lines)
                    foreach (TapiAddress a in o.Addresses)
                        result.Add(new TAddress(a));
                return result.ToArray();
            }
        }//TAddress[] Addresses


        /// <summary>
        /// Creates a call.
        /// </summary>
        /// <param name="address">the address to be used</param>
        /// <param name="destination">the called destination</param>
        /// <param name="destinationType">the type of the destination</param>
        /// <param name="mediaType">the media type</param>
        /// <returns>the call instance.</returns>
        public TCall CreateCall(TAddress address, string destination, TAPI_ADDRESSTYPES destinationType, TAPI_MEDIATYPES mediaType)
        {
            if (address == null) return null;
            TCall tcall = address.CreateCall(destination, destinationType, mediaType);
            if (tcall == null) return null;
            // Outgoing calls get their creation time, direction and called number here. A call
            // from TAddress.CreateCall directly has none of these set.
            tcall.Time.Create();
            tcall.Direction = TAPI_CALLDIRECTION.OUTGOING;
            tcall.CalledNumber = destination;
            return tcall;
        }

        /// <summary>
        /// Creates an outgoing phone-call.
        /// </summary>
        /// <param name="address">the address to be used</param>
        /// <param name="phoneNumber">the called phone-number</param>
        /// <returns>the call instance.</returns>
        public TCall CreatePhoneCall(TAddress address, string phoneNumber)
        {
            return this.CreateCall(address, phoneNumber, TAPI_ADDRESSTYPES.PhoneNumber, TAPI_MEDIATYPES.AUDIO);
        }//

        /// <summary>
        /// Creates an outgoing ip-call.
        /// </summary>
        /// <param name="address">the address to be used</param>
        /// <param name="ipAddress">the called ip-address</param>
        /// <returns>the call instance.</returns>
        public TCall CreateIPCall(TAddress address, string ipAddress)
        {
            return this.CreateCall(address, ipAddress, TAPI_ADDRESSTYPES.IPAddress, TAPI_MEDIATYPES.AUDIO);
        }//
        #endregion
    }//public class TTapi : TBase<TapiManager>
}//namespace JALVAVEL.Tapi
