using System;
using fennodor;
using JALVAVEL.Tapi;
using JulMar.Atapi;

// Dials from the address whose number is the first argument to the number in the second, answers
// the call when that number is an address here, holds, unholds and disconnects it, and logs it.
TTapi tapi = new TTapi();
tapi.TapiNewCallEvent += (sender, e) => Console.WriteLine("New call from " + e.Call.CallerId);
tapi.TapiCallStateChangedEvent += (sender, e) => Console.WriteLine("Call " + new TCall(e.Call));
tapi.Initialize();
foreach (TAddress address in tapi.Addresses)
{
    Console.WriteLine("Address " + address);
    // An address whose line another address has opened is available already.
    if (!address.IsAvailable)
        address.Open(MediaModes.Voice);
}

TAddress from = Array.Find(tapi.Addresses, a => a.Name.StartsWith("[" + args[0] + "]"));
TCall caller = tapi.CreatePhoneCall(from, args[1]);
if (caller == null)
{
    Console.WriteLine("No call was made from " + args[0] + ".");
    tapi.Shutdown();
    return 1;
}

TAddress to = Array.Find(tapi.Addresses, a => a.Name.StartsWith("[" + args[1] + "]"));
TCall called = null;
if (to != null)
{
    called = to.Calls.IncomingCalls[0];
    called.Direction = TAPI_CALLDIRECTION.INCOMING;
    called.Answer();
}
if (caller.State == CallState.Connected)
{
    caller.Time.Start();
    caller.Hold(true);
    caller.Hold(false);
}
caller.Disconnect();
caller.Time.End();

Console.WriteLine("Caller's partner: " + caller.PartnerNumber + ", " + caller.State);
if (called != null)
    Console.WriteLine("Called's partner: " + called.PartnerNumber + ", " + called.State);
Console.WriteLine("Duration: " + caller.Time.Duration);

Logger.LOG_LEVEL = Logger.LogLevels.DEBUG;
Logger.WriteLog_Debug_TCall(caller, caller._TapiObject);
Logger.WriteLog_Debug_TCall(called, called?._TapiObject);
Console.WriteLine("Log: " + Logger.GetLogFileName());

foreach (TAddress address in tapi.Addresses)
    address.Close();
tapi.Shutdown();
return 0;
