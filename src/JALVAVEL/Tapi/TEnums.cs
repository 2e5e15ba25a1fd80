namespace JALVAVEL.Tapi
{
    /// <summary>
    /// The states of a tapi session.
    /// </summary>
    public enum TAPI_STATE
    {
        UNINITIALIZED = 0,
        INITIALIZED,
        SHUTDOWNFAILED,
    }//TAPI_STATE

    /// <summary>
    /// The direction of a call; the default value (0) means unknown.
    /// </summary>
    public enum TAPI_CALLDIRECTION
    {
        INCOMING = 1,
        OUTGOING,
    }//TAPI_CALLDIRECTION

    /// <summary>
    /// The types of a called destination.
    /// </summary>
    public enum TAPI_ADDRESSTYPES
    {
        PhoneNumber,
        IPAddress,
    }//TAPI_ADDRESSTYPES

    /// <summary>
    /// The media types of a call.
    /// </summary>
    public enum TAPI_MEDIATYPES
    {
        AUDIO,
    }//TAPI_MEDIATYPES
}//namespace JALVAVEL.Tapi
