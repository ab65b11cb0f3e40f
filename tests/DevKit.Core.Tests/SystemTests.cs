/*
 * Adds two authorised IPs for the agent, lists them and deletes one. The checks read the Hashtable
 * items that systemIPList returns, keyed "value", "url" and "time".
 */
using System.Collections;
using System.Linq;
using DevKit.Core;
using Xunit;

namespace DevKit.Core.Tests
{
    // The agent's authorised IPs, through APISystem and the registrar stand-in.
    public class SystemTests
    {
        public SystemTests()
        {
            StandIn.Start();
        }

        [Fact]
        public void IPsAreAddedListedAndDeleted()
        {
            APISystem oSystem = new APISystem();
            Assert.True(oSystem.systemIPAdd("192.0.2.10", "http://reseller.example/"), oSystem.getMessage());
            Assert.True(oSystem.systemIPAdd("192.0.2.11", "http://reseller.example/admin"), oSystem.getMessage());
            // Single fails unless exactly one listed item has this IP.
            Hashtable oItem = oSystem.systemIPList().Cast<Hashtable>().Single(h => (string)h["value"] == "192.0.2.11");
            Assert.Equal("http://reseller.example/admin", oItem["url"]);
            Assert.NotEqual("", oItem["time"]);

            Assert.True(oSystem.systemIPDelete("192.0.2.10"), oSystem.getMessage());
            Assert.Equal(new[] { "192.0.2.11" }, oSystem.systemIPList().Cast<Hashtable>().Select(h => (string)h["value"]));
            Assert.False(oSystem.systemIPDelete("192.0.2.10"));
            Assert.Equal("2002", oSystem.getCode());
        }
    }
}
