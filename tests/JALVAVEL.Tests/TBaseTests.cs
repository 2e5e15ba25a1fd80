/*
 * Equality tests for the wrappers: TCall wrappers of the same TapiCall count as equal under ==,
 * both Equals overloads and GetHashCode, and a TCall even equals the raw TapiCall it wraps;
 * unassigned wrappers are equal to each other; Release unassigns a wrapper and Assign binds it
 * again.
 */
using System.Collections.Generic;
using JALVAVEL.Tapi;
using Xunit;

namespace JALVAVEL.Tests
{
    public class TBaseTests
    {
        [Fact]
        public void Job11_CompareAndHold()
        {
            TTapi tapi = TTapiTests.StartOpen();
            TAddress office = TTapiTests.Address(tapi, "101");
            TCall call = tapi.CreatePhoneCall(office, "201");
            TCall copy = new TCall(call._TapiObject);
            Assert.True(call == copy && call.Equals(copy) && call.Equals((object)copy) && call.Equals(call._TapiObject));
            Assert.True(tapi == call._Tapi && tapi == office._Tapi);
            Assert.Equal("JulMar.Atapi.TapiManager", tapi.ToString());
            Assert.False(office.Equals((object)call));
            // Two unassigned wrappers are expected to be equal.
            Assert.True(new TCall() == new TCall());

            copy.Release();
            Assert.False(copy.IsAssigned);
            Assert.True(call != copy);
            copy.Assign(call._TapiObject);
            Assert.True(call == copy);
        }

        [Fact]
        public void Job11_EqualWrappersHashAlike()
        {
            TTapi tapi = TTapiTests.StartOpen();
            TCall call = tapi.CreatePhoneCall(TTapiTests.Address(tapi, "101"), "201");
            // The three wrappers of one call collapse into a single set entry, which works only if
            // GetHashCode agrees with equality.
            HashSet<TCall> set = new HashSet<TCall> { call, new TCall(call._TapiObject), new TCall(call) };
            Assert.Single(set);
            Assert.Equal(new TCall().GetHashCode(), new TCall().GetHashCode());
        }
    }//public class TBaseTests
}//namespace JALVAVEL.Tests
