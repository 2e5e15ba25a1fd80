using System.Collections.ObjectModel;

using JulMar.Atapi;

namespace JALVAVEL.Tapi
{
    /// <summary> 
    /// Represents a collection of TAPI-Calls elements from the tapi3cpp objects. 
    /// </summary>
    public class TCalls : Collection<TCall>
    {
        #region classinternals

        /// <summary>
        /// Tells whether a call is contained in this collection.
        /// </summary>
        /// <param name="call">the call to be searched for.</param>
        /// <returns>true if it has found it, else false</returns>
        public bool Contains(TapiCall call)
        {
            // Lookup works because a temporary wrapper equals a stored one whenever both wrap the
            // same TapiCall reference (see TBase.Equals).
            return Contains(new TCall(call));
        }

        /// <summary>
        /// Tells the index of a call, if it is not contained it returns -1.
        /// </summary>
        /// <param name="call">the call to be searched for.</param>
        /// <returns>index of call or -1 of it doesnt exists</returns>
        public int IndexOf(TapiCall call)
        {
            return IndexOf(new TCall(call));
        }

        /// <summary>
        /// Removes a call from this collection.
        /// </summary>
        /// <param name="call">the call to be removed</param>
        /// <returns>true if it has found it, else false</returns>
        public bool Remove(TapiCall call)
        {
            // Removes only the first matching wrapper. Duplicates are not prevented on insert.
            return Remove(new TCall(call));
        }

        /// <summary>
        /// Tries to find a call in this collection matching the passed call.
        /// </summary>
        /// <param name="call">the call to be searched for.</param>
        /// <returns>the instance in this collection or null if not contained</returns>
        public TCall FindCall(TapiCall call)
        {
            int index = IndexOf(call);
            if (index < 0)
                return null;
            return this[index];
        }

        /// <summary>
        /// Tries to find a call in this collection matching the passed call.
        /// </summary>
        /// <param name="tcall">the call to be searched for.</param>
        /// <returns>the instance in this collection or null if not contained</returns>
        public TCall FindCall(TCall tcall)
        {
            int index = IndexOf(tcall);
            if (index < 0)
                return null;
            return this[index];
        }

        /// <summary>
        /// Adds a call to this collection as fisr element.
        /// </summary>
        /// <param name="tcall">the call to be added</param>
        /// <returns>void</returns>
        public void AddCall(TCall tcall)
        {
            // Adds at index 0, so the newest call is first.
            AddCall(tcall, true);
        }

        /// <summary>
        /// Adds a call to this collection.
        /// </summary>
        /// <param name="tcall">the call to be added</param>
        /// <param name="asfirst">indicates whether to add it at the first</param>
        /// <returns>void</returns>
        public void AddCall(TCall tcall, bool asfirst)
        {
            if (asfirst)
                this.Insert(0, tcall);
            else
                base.Add(tcall);
        }

        /// <summary>
        /// Adds all elements of a call collection to this collection.
        /// </summary>
        /// <param name="tcalls">the calls to be added</param>
        /// <returns>void</returns>
        public void AddCallsRange(TCalls tcalls)
        {
            // The calls are appended in their source order. Passing this collection itself throws
            // because the collection is modified while being enumerated.
            foreach (TCall o in tcalls)
                this.AddCall(o, false);
        }

        /// <summary>
        /// Returns the all active calls filtered from a call sequence.
        /// </summary>
        public TCalls ActiveCalls
        {
            get
            {
                TCalls calls = new TCalls();
                // An unassigned call is neither active nor alive, so it is left out here and in
                // LivingCalls.
                foreach (TCall o in this)
                    if (o.IsActive)
                        calls.Add(o);
                return calls;
            }
        }

        /// <summary>
        /// Returns the all valid calls filtered from a call collection.
        /// </summary>
        public TCalls LivingCalls
        {
            get
            {
                TCalls calls = new TCalls();
                foreach (TCall o in this)
                    if (o.IsAlive)
                        calls.Add(o);
                return calls;
            }
        }

        /// <summary>
        /// Tries to find a call in this collection with a special call-state.
        /// </summary>
        /// <param name="callState">the call-state which is searched for.</param>
        /// <returns>found calls in a call array</returns>
        public TCalls CallsWithState(CallState callState)
        {
            TCalls calls = new TCalls();
            foreach (TCall o in this)
            {
                if (o.State == callState) calls.Add(o);
            }
            return calls;
        }

        /// <summary>
        /// Returns the all disconnected calls filtered from a call collection.
        /// </summary>
        public TCalls DisconnectedCalls
        {
            get { return CallsWithState(CallState.Disconnected); }
        }

        /// <summary>
        /// Returns the all connected calls filtered from a call collection.
        /// </summary>
        public TCalls ConnectedCalls
        {
            get { return CallsWithState(CallState.Connected); }
        }

        /// <summary>
        /// Returns the all incoming calls filtered from a call collection.
        /// </summary>
        public TCalls IncomingCalls
        {
            // "Incoming" and "Outgoing" are defined here purely by state: Offering and Dialing.
            // They are not based on the Direction field.
            get { return CallsWithState(CallState.Offering); }
        }

        /// <summary>
        /// Returns the all outgoing calls filtered from a call collection.
        /// </summary>
        public TCalls OutgoingCalls
        {
            get { return CallsWithState(CallState.Dialing); }
        }

        /// <summary>
        /// Returns the all ringback calls filtered from a call collection.
        /// </summary>
        public TCalls RingbackCalls
        {
            get { return CallsWithState(CallState.Ringback); }
        }

        /// <summary>
        /// Returns the all proceeding calls filtered from a call collection.
        /// </summary>
        public TCalls ProceedingCalls
        {
            get { return CallsWithState(CallState.Proceeding); }
        }
        #endregion

    }//public class TCalls : Collection<TCall>
}//namespace JALVAVEL.Tapi
