/*
 * Drives APIWireless against the server StandIn starts. Address builds an unsent request for
 * product SMS_A, a name and one year. Registered fills every DTOWireless field under a fresh name
 * from StandIn.Unique, registers it with smsNew and returns it, so each test works on an address
 * of its own. One test then uses a second agent to show that charging is refused on an address it
 * did not register.
 */
using DevKit.Core;
using Xunit;

namespace DevKit.Core.Tests
{
    // Every APIWireless job, through the API and the registrar stand-in.
    public class WirelessTests
    {
        public WirelessTests()
        {
            // The class is built anew for each test, and the Lazy in StandIn keeps this to one
            // server start.
            StandIn.Start();
        }

        static APIWireless Address(string sName)
        {
            APIWireless oSms = new APIWireless();
            oSms.setProduct("SMS_A");
            oSms.setSMSName(sName);
            oSms.setPeriod(1);
            return oSms;
        }

        static APIWireless Registered()
        {
            // The stem is non-ASCII, so these tests cover names outside the ASCII range.
            APIWireless oSms = Address(StandIn.Unique("短信网址"));
            oSms.oDTOWireless.setRegister("company");
            oSms.oDTOWireless.setOrganization("Test Ltd");
            oSms.oDTOWireless.setPapersType("licence");
            oSms.oDTOWireless.setPapersNumber("110108000000016");
            oSms.oDTOWireless.setAddress("1 Beijing Road");
            oSms.oDTOWireless.setCity("Beijing");
            oSms.oDTOWireless.setProvince("BJ");
            oSms.oDTOWireless.setPostcode("100080");
            oSms.oDTOWireless.setName("San Zhang");
            oSms.oDTOWireless.setPhone("86-10-12345678");
            oSms.oDTOWireless.setFax("86-10-12345679");
            oSms.oDTOWireless.setEmail("sms@test.example");
            oSms.oDTOWireless.setWebsite("www.test.example");
            oSms.oDTOWireless.setIndustry("IT");
            oSms.oDTOWireless.setMode("retail");
            oSms.oDTOWireless.setNature("private");
            oSms.oDTOWireless.setCapital("1000000");
            oSms.oDTOWireless.setKeyword("test");
            oSms.oDTOWireless.setMobile("13800000000");
            oSms.oDTOWireless.setDuty("manager");
            // setContactAsp follows the field setters and comes before smsNew.
            oSms.setContactAsp();
            Assert.True(oSms.smsNew(), oSms.getMessage());
            return oSms;
        }

        [Fact]
        public void CheckRegisterThenCheckAgain()
        {
            Assert.True(Address(StandIn.Unique("短信网址")).smsCheck());
            APIWireless oSms = Registered();
            Assert.Equal(StandIn.Years(0), oSms.getCreationDate());
            Assert.Equal(StandIn.Years(1), oSms.getExpirationDate());
            APIWireless oCheck = Address(oSms.getSMSName());
            Assert.False(oCheck.smsCheck());
            // A registered name checks as taken with 5902.
            Assert.Equal("5902", oCheck.getCode());
        }

        [Fact]
        public void RenewAddsThePeriod()
        {
            APIWireless oSms = Registered();
            oSms.setPeriod(2);
            Assert.True(oSms.smsRenew(), oSms.getMessage());
            // Registered gave one year, so two more put the expiry at Years(3).
            Assert.Equal(StandIn.Years(3), oSms.getExpirationDate());
        }

        [Fact]
        public void ChargeTopsUpOnlyTheAgentsOwnAddress()
        {
            APIWireless oSms = Registered();
            oSms.setQuantity(100);
            Assert.True(oSms.smsCharge(), oSms.getMessage());
            APIWireless oOther = Address(oSms.getSMSName());
            // The same name under agent2's credentials cannot be charged and is refused with 2003.
            oOther.setAgent("agent2", "pass2");
            oOther.setQuantity(100);
            Assert.False(oOther.smsCharge());
            Assert.Equal("2003", oOther.getCode());
        }

        [Fact]
        public void RemoveMakesTheAddressAvailable()
        {
            APIWireless oSms = Registered();
            Assert.True(oSms.smsRemove(), oSms.getMessage());
            // After removal, a check on the same name succeeds again.
            Assert.True(Address(oSms.getSMSName()).smsCheck());
        }
    }
}
