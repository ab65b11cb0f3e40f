/*
 * Drives APIWap against the server StandIn starts, with a fresh user name from StandIn.Unique in
 * each test. Site builds an unsent request for product WAP_A and one year. Fill sets every contact
 * field, leaving the region codes and extensions empty. Opened calls setContactAsp and
 * setValue("1") before wapNew and returns the opened site for the test's later calls. Expiry dates
 * are read against StandIn.Years.
 */
using DevKit.Core;
using Xunit;

namespace DevKit.Core.Tests
{
    // Every APIWap job, through the API and the registrar stand-in.
    public class WapTests
    {
        public WapTests()
        {
            // Runs before each test; only the first call actually starts the server.
            StandIn.Start();
        }

        static APIWap Site(string sUserName)
        {
            APIWap oWap = new APIWap();
            oWap.setUserName(sUserName);
            oWap.setProduct("WAP_A");
            oWap.setPeriod(1);
            return oWap;
        }

        static void Fill(DTOWap oContact)
        {
            oContact.setMobile("13800000000");
            oContact.setOrganization("Test Ltd");
            oContact.setTrade("IT");
            oContact.setSubtrade("software");
            oContact.setMode("retail");
            oContact.setNature("private");
            oContact.setScale("50");
            oContact.setKeyword("test");
            oContact.setAddress("1 Beijing Road");
            oContact.setCity("Beijing");
            oContact.setProvince("Beijing");
            oContact.setManager("San Zhang");
            oContact.setPostcode("100080");
            // Region codes and extensions stay empty, while area codes and numbers are set.
            oContact.setPhoneRegionCode("");
            oContact.setPhoneAreaCode("10");
            oContact.setPhoneNumber("12345678");
            oContact.setPhoneExt("");
            oContact.setFaxRegionCode("");
            oContact.setFaxAreaCode("10");
            oContact.setFaxNumber("12345679");
            oContact.setFaxExt("");
            oContact.setEmail("wap@test.example");
        }

        static APIWap Opened(string sUserName)
        {
            APIWap oWap = Site(sUserName);
            Fill(oWap.oDTOWap);
            oWap.setContactAsp();
            // setValue comes after setContactAsp and before wapNew, the order each opening here
            // uses.
            oWap.setValue("1");
            Assert.True(oWap.wapNew(), oWap.getMessage());
            return oWap;
        }

        [Fact]
        public void CheckOpenThenCheckAgain()
        {
            string sUserName = StandIn.Unique("wapuser");
            Assert.True(Site(sUserName).wapCheck());
            APIWap oWap = Opened(sUserName);
            Assert.Equal(10, oWap.getCipher().Length);
            Assert.Equal(StandIn.Years(0), oWap.getCreationDate());
            Assert.Equal(StandIn.Years(1), oWap.getExpirationDate());
            APIWap oCheck = Site(sUserName);
            Assert.False(oCheck.wapCheck());
            // The user name that checked free before opening is refused with 6901 once it is
            // opened.
            Assert.Equal("6901", oCheck.getCode());
        }

        [Fact]
        public void NewWithoutOrganizationStopsWith6908()
        {
            APIWap oWap = Site(StandIn.Unique("wapuser"));
            Fill(oWap.oDTOWap);
            // Organization is blanked after Fill and before setContactAsp, so the opening is tried
            // with every field but that one and is refused with 6908.
            oWap.oDTOWap.setOrganization("");
            oWap.setContactAsp();
            Assert.False(oWap.wapNew());
            Assert.Equal("6908", oWap.getCode());
        }

        [Fact]
        public void RenewAddsThePeriod()
        {
            APIWap oWap = Opened(StandIn.Unique("wapuser"));
            // A period that is not a number is refused by the string setter with 6905, and the
            // code is cleared before the integer period is set.
            Assert.False(oWap.setPeriod("two"));
            Assert.Equal("6905", oWap.getCode());
            oWap.cleanMessage();
            oWap.setPeriod(2);
            Assert.True(oWap.wapRenew(), oWap.getMessage());
            Assert.Equal(StandIn.Years(3), oWap.getExpirationDate());
        }

        [Fact]
        public void UpdateChangesTheProduct()
        {
            APIWap oWap = Opened(StandIn.Unique("wapuser"));
            oWap.setProduct("WAP_B");
            Assert.True(oWap.wapUpdate(), oWap.getMessage());
            // Changing the product leaves the one-year expiry unchanged; the same user name under
            // agent2's credentials is then refused with 2003.
            Assert.Equal(StandIn.Years(1), oWap.getExpirationDate());
            APIWap oStranger = Site(oWap.getUserName());
            oStranger.setAgent("agent2", "pass2");
            Assert.False(oStranger.wapUpdate());
            Assert.Equal("2003", oStranger.getCode());
        }

        [Fact]
        public void PluginIsAddedAndRenewed()
        {
            APIWap oWap = Opened(StandIn.Unique("wapuser"));
            oWap.setPlugin("guestbook");
            Assert.True(oWap.wapPlugNew(), oWap.getMessage());
            Assert.Equal("guestbook", oWap.getPlugin());
            // Adding the plugin reports the site's one-year expiry, and renewing it for two years
            // gives Years(3), 1 + 2.
            Assert.Equal(StandIn.Years(1), oWap.getExpirationDate());
            oWap.setPeriod(2);
            Assert.True(oWap.wapPlugRenew(), oWap.getMessage());
            Assert.Equal(StandIn.Years(3), oWap.getExpirationDate());
        }
    }
}
