using System;
using JulMar.Atapi;

namespace JALVAVEL.Tapi
{
    /// <summary>
    /// TAPI-Address implementation from tapi3cpp.
    /// </summary>
    public class TAddress : TBase<TapiAddress>
    {
        #region classinternals

        /// <summary>
        /// The registration token of this address. It is not used.
        /// </summary>
        private int m_nRegisteredToken;

        /// <summary>
        /// Create an object from the base object.
        /// </summary>
        /// <param name="p">Object to be set.</param>
        public TAddress(object p) : base(p) { }
        public TAddress(TapiAddress tapiAddress) : base(tapiAddress) { }
        public TAddress(TAddress p) : base(p) { }

        #endregion



        #region common TAPI returns

        /// <summary> 
        /// Gets the TTapi object.
        /// </summary>
        public override TTapi _Tapi
        {
            get
            {
                if (IsAssigned)
                    try { return new TTapi(_TapiObject.Line.TapiManager); }
                    catch { }
                return null;
            }
        }

        /// <summary> 
        /// Summary of ToString.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }//

        /// <summary> 
        /// Tells the line which contains this address.
        /// </summary>
        public TapiLine Line
        {
            get
            {
                // No IsAssigned check here. An unassigned address throws NullReferenceException.
                return _TapiObject.Line;
            }
        }//

        /// <summary> 
        /// Gets the Address Status.
        /// </summary>
        public AddressStatus State
        {
            get
            {
                if (IsAssigned)
                    try { return _TapiObject.Status; }
                    catch
                    {
                        // do nothing
                    }
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this address is available.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                // The address counts as available when the line can place a call, or when the
                // address supports answering, dialing and dropping. Exceptions are not caught
                // here, so QueryMediaType and CreateCall can throw through this check.
                return (_TapiObject.Line.Capabilities.SupportsMakeCall && _TapiObject.Status.CanMakeCall) ||
                (_TapiObject.Capabilities.CallFeatures.CanAnswer && _TapiObject.Capabilities.CallFeatures.CanDial && _TapiObject.Capabilities.CallFeatures.CanDrop);
            }
        }

        /// <summary> 
        /// Gets the address name.
        /// </summary>
        public string Name
        {
            get
            {
                try { return "[" + _TapiObject.Address + "] @ " + _TapiObject.Line.Name; }
                catch { return string.Empty; }
            }
        }

        /// <summary> 
        /// Gets the current calls on this address.
        /// </summary>
        public TCalls Calls
        {
            get
            {
                TCalls result = new TCalls();
                // A fresh collection of new wrappers is built on each read. Times and Direction on
                // wrappers held elsewhere are not carried over.
                foreach (TapiCall o in _TapiObject.Calls)
                    result.AddCall(new TCall(o), false);
                return result;
            }
        }

        /// <summary> 
        /// Queries whether a media type is supported on this address.
        /// </summary>
        /// <param name="mediaType">the media type to ask for.</param>
        /// <returns>true/false</returns>
        public bool QueryMediaType(MediaModes mediaType)
        {
            if (IsAvailable)
                try { return (_TapiObject.Line.Capabilities.MediaModes & mediaType) != 0; }
                catch { }
            return false;
        }//

        /// <summary> 
        /// Opens the line of this address with the supported media modes.
        /// </summary>
        /// <param name="mediaTypes">the media type to open for.</param>
        /// <returns>void</returns>
        public void Open(MediaModes mediaTypes)
        {
            // The argument is ignored: the line is opened with all of its capability media modes.
            // If that fails with TapiException, it retries with DataModem alone, and a second
            // failure propagates.
            try { _TapiObject.Line.Open(_TapiObject.Line.Capabilities.MediaModes); }
            catch (TapiException) { _TapiObject.Line.Open(MediaModes.DataModem); }
        }//

        /// <summary> 
        /// Closes an address.
        /// </summary>
        /// <returns>void</returns>
        public void Close()
        {
            if (IsAvailable && _Tapi != null)
            {
                _TapiObject.Line.Close();
            }
        }//

        /// <summary> 
        /// Make a call on this address.
        /// </summary>
        /// <param name="destinationAddress"></param>
        /// <param name="destinationType"></param>
        /// <param name="mediaTypes">the media type to use</param>
        /// <returns>a call object</returns>
        public TCall CreateCall(string destinationAddress, TAPI_ADDRESSTYPES destinationType, TAPI_MEDIATYPES mediaTypes)
        {
            if (IsAvailable)
                return new TCall(_TapiObject.MakeCall(destinationAddress));
            else
                return null;
        }//

        #endregion
    }//public class TAddress : TBase<TapiAddress>

}//namespace JALVAVEL.Tapi
