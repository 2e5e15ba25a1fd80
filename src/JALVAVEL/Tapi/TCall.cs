using System;

using JulMar.Atapi;

namespace JALVAVEL.Tapi
{
	/// <summary> TAPI-Call implementation from tapi3cpp.
	/// </summary>
	public class TCall : TBase<TapiCall>
	{

		#region classinternals

		/// <summary> Creates an empty call object.
		/// </summary>
		public TCall(){}

		/// <summary> Represents a TAPI-Call implementation from the tapi3cpp objects.
		/// </summary>
		/// <param name="p"> Base object just cast it to the needed object.
		/// </param>
		/// <returns> nothing
		/// </returns>
		public TCall(object p):base(p){}

		/// <summary> Represents a TAPI-Call implementation from the tapi3cpp objects.
		/// </summary>
		/// <param name="tapiCallInfo"> the call object to be represented.
		/// </param>
		/// <returns> nothing
		/// </returns>
		public TCall(TapiCall tapiCallInfo): base(tapiCallInfo)
		{
		}//

        /// <summary>
        /// Plain public flags. Nothing in this class sets or reads them.
        /// </summary>
        public bool HasBeenConnected = false;
        public bool NotifierOpened = false;

		/// <summary> Represents a TAPI-Call implementation from the tapi3cpp objects.
		/// </summary>
		/// <param name="o"> the call to be copied.
		/// </param>
		/// <returns> nothing
		/// </returns>
		public TCall(TCall o): base(o){}

        #endregion

        #region common TAPI returns

        /// <summary>
        /// Gets the TTapi object.
        /// </summary>
        public override TTapi _Tapi
		{
			get
			{
                if(!IsAssigned)
                    return null;
				// A new TTapi wrapper is built on each read. Because it is a separate wrapper, it
				// does not carry the initialization state or event subscriptions of the instance
				// that created the session.
				return new TTapi(_TapiObject.Line.TapiManager);
			}
		}

		/// <summary> 
        /// Summary of ToString.
		/// </summary>
		public override string ToString()
		{
			if(!IsAssigned)
				return base.ToString();

            // Example: "1234 : Connected".
            return _TapiObject.CallHandle.ToString() + " : " + State.ToString();
		}//

        /// <summary>
		/// Gets the address related to this call.
        /// </summary>
        public TAddress Address
		{
			get
			{
				if(!IsAssigned)
					return null;
				return new TAddress(_TapiObject.Address);
			}
		}

		/// <summary>
		/// Gets the current call state.
		/// </summary>
		public CallState State
		{
			get
			{
				if (!IsAssigned)
					return CallState.Disconnected;
				return _TapiObject.CallState;
			}
		}

		/// <summary>
		/// Gets the origin for the call (INBOUND, OUTBOUND, INTERNAL). 
		/// </summary>
		public CallOrigins Origin
		{
			get
			{
				if( !IsAssigned )
					return 0;
				return _TapiObject.CallOrigin;
			}
		}

		/// <summary>
		/// Gets the privilege of the owner of the call (Owner or Monitor).
		/// </summary>
		public Privilege Privilege
		{
			get
			{
				if( !IsAssigned )
					return 0;
				return _TapiObject.Privilege;
			}
		}

		/// <summary>
		/// Gets the reason the call was originated (from Inbound or Outbound) 
		/// </summary>
		public CallReasons Reason
		{
			get
			{
				if( !IsAssigned )
					return CallReasons.Unknown;
				return _TapiObject.CallReason;
			}
		}

		/// <summary>
        /// Gets a value indicating whether it is an active call.
		/// </summary>
        public bool IsActive
		{
			get
			{
                if (!IsAssigned)
                    return false;
                switch( _TapiObject.CallState )
				{
					case CallState.Offering: 
					case CallState.Accepted: 
					// Dialtone counts as active but not as alive. That is the only difference
					// between IsActive and IsAlive.
					case CallState.Dialtone: 
					case CallState.Dialing: 
					case CallState.Ringback: 
					case CallState.Connected: 
					case CallState.Proceeding: 
						return true;
					default: break;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether it is a living call.
		/// </summary>
		public bool IsAlive
		{
			get
			{
				if( !IsAssigned )
					return false;
				switch( _TapiObject.CallState )
				{
					case CallState.Offering: 
					case CallState.Accepted: 
					case CallState.Dialing: 
					case CallState.Ringback: 
					case CallState.Connected: 
					case CallState.Proceeding: 
						return true;
					default: break;
				}
				return false;
			}
		}

		/// <summary> 
        /// Disconnects the call.
		/// </summary>
        /// <returns>void</returns>
		public void Disconnect()
		{
			if( !IsAssigned )
				return;
			_TapiObject.Drop();
		}//

		/// <summary>
		/// Stops processing a call.
		/// </summary>
		/// <returns>void</returns>
		public void Finish()
		{
			this.Disconnect();
		}

		/// <summary>
        /// Unattended transfer call to an other termination.
		/// </summary>
        public void BlindTransfer(string spDestAddress)
		{
            if(!IsAssigned) return;
            // The 0 is passed as the country code argument of the Atapi call.
            _TapiObject.BlindTransfer(spDestAddress, 0);
		}//

		/// <summary>
		/// Hold or unhold the call.
		/// </summary>
		/// <param name="bpHold">indicates whether to hold the call</param>
        /// <returns>void</returns>
		public void Hold(bool bpHold)
		{
			if(!IsAssigned)
				return;
			// The current state is checked first, so calling Hold(true) on a held call, or
			// Hold(false) on a call that is not held, does nothing.
			if(bpHold && _TapiObject.CallState!=CallState.OnHold)
				_TapiObject.Hold();
			if(!bpHold && _TapiObject.CallState==CallState.OnHold)
				_TapiObject.Unhold();
		}//

		/// <summary> 
        /// Connects the call.
		/// </summary>
        /// <returns>void</returns>
		public void Answer()
		{
			if(!IsAssigned)
				return;
            _TapiObject.Answer();
		}//

		/// <summary> 
        /// Tells the requested call information info.
		/// </summary>
        /// <param name="cil">the requested call information</param>
        /// <returns>the requested information or an empty string</returns>
        public string GetCallInfo(string cil)
		{
            string result = "";
			if(!IsAssigned)
				return result;
			// Only this exact string key is recognized. Any other key returns "".
			switch(cil)
			{	
                case "CALLINFO_STRING.CIS_CONNECTEDIDNUMBER": { result = _TapiObject.ConnectedId; break;}
			}
			return result;
		}//

        #endregion

        #region extended CALL-Property

        /// <summary>
        /// Each TCall gets its own TTime. A copy made through the copy constructor starts with
        /// empty times and its Direction unset.
        /// </summary>
        private TTime m_Time = new TTime();
        /// <summary>
        /// callTime Accessor.
        /// </summary>
        public TTime Time
        {
            get { return m_Time; }
        }
        /// <summary>
        /// The direction of the call.
        /// </summary>
        public TAPI_CALLDIRECTION Direction;

        private string m_strCallerNumber = String.Empty;
        public string CallerNumber
        {
            get { return m_strCallerNumber; }
            // Setting null stores "", so these getters never return null.
            set { m_strCallerNumber = value == null ? String.Empty : value; }
        }

        private string m_strCallerName = String.Empty;
        public string CallerName
        {
            get { return m_strCallerName; }
            set { m_strCallerName = value == null ? String.Empty : value; }
        }

        private string m_strCalledNumber = String.Empty;
        public string CalledNumber
        {
            get { return m_strCalledNumber; }
            set { m_strCalledNumber = value == null ? String.Empty : value; }
        }

        private string m_strCalledName = String.Empty;
        public string CalledName
        {
            get { return m_strCalledName; }
            set { m_strCalledName = value == null ? String.Empty : value; }
        }

        /// <summary>
        /// These read straight from the wrapped call. Any exception, including one from an
        /// unassigned call, becomes "".
        /// </summary>
        public string safe_CallerNumber
        {
            get { try { return _TapiObject.CallerId; } catch { return String.Empty; } }
        }

        public string safe_CallerName
        {
            get { try { return _TapiObject.CallerName; } catch { return String.Empty; } }
        }

        public string safe_CalledNumber
        {
            get { try { return _TapiObject.CalledId; } catch { return String.Empty; } }
        }

        public string PartnerNumber
        {
            get
            {
                try
                {
                    // Transferred calls take precedence over Direction: the number is ConnectedId
                    // when present, otherwise CallerId.
                    if (_TapiObject.CallReason == CallReasons.Transfer)
                    {
                        if (!String.IsNullOrEmpty(_TapiObject.ConnectedId))
                            return _TapiObject.ConnectedId;
                        else
                            return _TapiObject.CallerId;
                    }
                    // With Direction left at its default value, or any value other than INCOMING
                    // and OUTGOING, the result is "".
                    switch (Direction)
                    {
                        case TAPI_CALLDIRECTION.INCOMING: return _TapiObject.CallerId;
                        case TAPI_CALLDIRECTION.OUTGOING: return _TapiObject.CalledId;
                        default: return String.Empty;
                    }
                }
                catch { return String.Empty; }
            }
        }

        public string safe_CalledName
        {
            get { try { return _TapiObject.CalledName; } catch { return String.Empty; } }
        }

        public int Id
        {
            get
            {
                if (!IsAssigned)
                    return 0;
                return _TapiObject.Id;
            }
        }
        #endregion

    }//public class TCall : TBase<TapiCall>
}//namespace JALVAVEL.Tapi
