// Stand-in for the TAPI library and the telephony service behind it: a small telephony switch in
// memory, with only the members that JALVAVEL.Tapi and fennodor call (see README).
using System;
using System.Collections.Generic;

namespace JulMar.Atapi
{
    /// <summary>
    /// A telephony session. Its lines come from the setting TAPI_LINES (an environment variable),
    /// e.g. "Office=101,102;Lab=201" gives line Office with addresses 101 and 102 and line Lab with 201.
    /// </summary>
    public class TapiManager
    {
        private TapiLine[] m_Lines = new TapiLine[0];
        private int m_nLastCallId;

        /// <summary>
        /// Creates a session; the switch does not need the application name.
        /// </summary>
        public TapiManager(string appName) { }

        /// <summary>
        /// Gets the lines; empty before Initialize and after Shutdown.
        /// </summary>
        public TapiLine[] Lines { get { return m_Lines; } }

        /// <summary>
        /// Builds the lines from TAPI_LINES; unset or empty gives no lines.
        /// </summary>
        public void Initialize()
        {
            List<TapiLine> lines = new List<TapiLine>();
            string setting = Environment.GetEnvironmentVariable("TAPI_LINES") ?? "";
            foreach (string entry in setting.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                string[] parts = entry.Split('=', 2, StringSplitOptions.TrimEntries);
                string numbers = parts.Length > 1 ? parts[1] : "";
                lines.Add(new TapiLine(this, parts[0], numbers.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)));
            }
            m_Lines = lines.ToArray();
        }//Initialize

        /// <summary>
        /// Ends the session; its lines are gone.
        /// </summary>
        public void Shutdown()
        {
            m_Lines = new TapiLine[0];
        }//Shutdown

        internal int NextCallId()
        {
            return ++m_nLastCallId;
        }

        internal TapiAddress FindAddress(string number)
        {
            foreach (TapiLine line in m_Lines)
                foreach (TapiAddress address in line.Addresses)
                    if (address.Address == number)
                        return address;
            return null;
        }//FindAddress
    }//public class TapiManager
}//namespace JulMar.Atapi
