using System;
using JALVAVEL.Tapi;
using Xunit;

// The tests share the TAPI_LINES setting and Logger's static fields, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JALVAVEL.Tests
{
    public class TTapiTests
    {
        /// <summary>
        /// A session on the stand-in's lines "Office=101,102;Lab=201".
        /// </summary>
        internal static TTapi Start()
        {
            Environment.SetEnvironmentVariable("TAPI_LINES", "Office=101,102;Lab=201");
            TTapi tapi = new TTapi();
            Assert.True(tapi.Initialize());
            return tapi;
        }

        [Fact]
        public void Job1_InitializeAndShutdown()
        {
            TTapi tapi = Start();
            Assert.Equal(TAPI_STATE.INITIALIZED, tapi.State);
            Assert.True(tapi.IsAvailable);
            Assert.Equal(2, tapi.Lines.Length);

            Assert.True(tapi.Shutdown());
            Assert.Equal(TAPI_STATE.UNINITIALIZED, tapi.State);
            Assert.False(tapi.IsAvailable);
            Assert.Empty(tapi.Lines);
        }
    }//public class TTapiTests
}//namespace JALVAVEL.Tests
