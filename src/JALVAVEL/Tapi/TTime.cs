using System;

namespace JALVAVEL.Tapi
{
    /// <summary>
    /// Holds the time stamps of a call.
    /// </summary>
    public class TTime
    {
        /// <summary>
        /// call creation date.
        /// </summary>
        public DateTime? CreationTime = null;
        /// <summary>
        /// call connection date.
        /// </summary>
        public DateTime? StartTime = null;
        /// <summary>
        /// call disconnection date.
        /// </summary>
        public DateTime? EndTime = null;

        /// <summary>
        /// dummy constructor.
        /// </summary>
        public TTime()
        {
        }// constructor

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="bCreateNow">Create creation time.</param>
        public TTime(bool bCreateNow) : this()
        {
            // With false, CreationTime stays null until Start or End fills it in.
            if (bCreateNow)
                Create();
        }//TTime(bool)

        /// <summary>
        /// Creates a new time chain.
        /// </summary>
        public void Create()
        {
            CreationTime = DateTime.Now;
        }//void Create()

        /// <summary>
        /// Starts a new time reference.
        /// </summary>
        public void Start()
        {
            DateTime now = DateTime.Now;
            // Creation time is filled in lazily, so it is never later than the start or end time
            // when those are the first calls made.
            if (!CreationTime.HasValue) CreationTime = now;
            StartTime = now;
        }//void Start()

        /// <summary>
        /// Ends a new time reference.
        /// </summary>
        public void End()
        {
            DateTime now = DateTime.Now;
            if (!CreationTime.HasValue) CreationTime = now;
            EndTime = now;
        }//void End()

        /// <summary>
        /// Returns the duration value.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                // Never negative. It is zero before Start or when the end is not after the start,
                // and grows from now while the call is running. Example: start 10:00:00 and end
                // 10:02:30 give 00:02:30.
                if (!StartTime.HasValue)
                    return TimeSpan.Zero;
                if (EndTime.HasValue)
                {
                    if (EndTime.Value > StartTime.Value)
                        return EndTime.Value - StartTime.Value;
                    return TimeSpan.Zero;
                }
                DateTime now = DateTime.Now;
                if (now > StartTime.Value)
                    return now - StartTime.Value;
                return TimeSpan.Zero;
            }
        }//Duration
    }//public class TTime
}//namespace JALVAVEL.Tapi
