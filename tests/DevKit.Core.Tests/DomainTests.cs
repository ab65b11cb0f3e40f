/*
 * Drives each APIDomain operation against StandIn, whose state outlives one APIDomain object.
 * Registered() is the shared start point: it names a unique domain, adds two name servers and an
 * ORG and an ADM contact, and asserts that domainNew succeeds. Most tests then open a fresh
 * APIDomain on that name and read the record back with domainGetStatus or domainGetContact,
 * checking the stored state as well as the local one. Failures are checked through getCode, and
 * each success assertion passes getMessage as the text shown when it fails. Expected dates come
 * from StandIn.Years with the number of years as its argument.
 */
using System.Collections;
using System.Linq;
using DevKit.Core;
using Xunit;

namespace DevKit.Core.Tests
{
    // Every APIDomain job, through the API and the registrar stand-in.
    public class DomainTests
    {
        public DomainTests()
        {
            // xUnit runs the constructor once per test, so StandIn.Start comes before each one.
            StandIn.Start();
        }

        /// <summary>
        /// Sets every contact field, Chinese and English forms alike, so a contact passes
        /// registration checks; only the email varies, which lets the tests tell the ORG copy from
        /// the ADM copy.
        /// </summary>
        static void Fill(DTODomain oContact, string sEmail)
        {
            oContact.setOrganizationZH("北京测试有限公司");
            oContact.setOrganizationEN("Beijing Test Ltd");
            oContact.setStreetZH("北京路1号");
            oContact.setStreetEN("1 Beijing Road");
            oContact.setCityZH("北京");
            oContact.setCityEN("Beijing");
            oContact.setProvince("BJ");
            oContact.setCountry("CN");
            oContact.setPostcode("100080");
            oContact.setNameZH("张三");
            oContact.setNameEN("San Zhang");
            oContact.setPhoneRegionCode("86");
            oContact.setPhoneAreaCode("10");
            oContact.setPhoneNumber("12345678");
            oContact.setPhoneExt("");
            oContact.setFaxRegionCode("86");
            oContact.setFaxAreaCode("10");
            oContact.setFaxNumber("12345679");
            oContact.setFaxExt("");
            oContact.setEmail(sEmail);
            oContact.setManager("Li Si");
            oContact.setTrade("01");
            oContact.setAdditional("");
        }

        // An APIDomain for an existing domain, as a caller makes one to work on it.
        static APIDomain Open(string sDomain)
        {
            APIDomain oDomain = new APIDomain();
            oDomain.setDomainName(sDomain);
            oDomain.setEncode("ENG");
            return oDomain;
        }

        static APIDomain Registered()
        {
            APIDomain oDomain = Open(StandIn.Unique("shop") + ".com");
            oDomain.setPeriod(1);
            oDomain.setNameServer("ns1.dns.example");
            oDomain.setNameServer("ns2.dns.example");
            // The same oDTODomain is filled twice; ContactsAreReadAndChanged reads different ORG
            // and ADM emails back, so setContactAsp must keep the contact it had at that moment
            // under its role.
            Fill(oDomain.oDTODomain, "org@shop.example");
            oDomain.setContactAsp("ORG");
            Fill(oDomain.oDTODomain, "adm@shop.example");
            oDomain.setContactAsp("ADM");
            // getMessage is the text shown if the assertion fails.
            Assert.True(oDomain.domainNew(), oDomain.getMessage());
            return oDomain;
        }

        static APIDomain Status(string sDomain)
        {
            APIDomain oDomain = Open(sDomain);
            Assert.True(oDomain.domainGetStatus(), oDomain.getMessage());
            return oDomain;
        }

        [Fact]
        public void CheckRegisterThenCheckAgain()
        {
            string sDomain = StandIn.Unique("new") + ".com";
            APIDomain oDomain = Open(sDomain);
            Assert.True(oDomain.domainCheck(), oDomain.getMessage());
            oDomain.setPeriod(2);
            Fill(oDomain.oDTODomain, "org@new.example");
            oDomain.setContactAsp("ORG");
            Fill(oDomain.oDTODomain, "adm@new.example");
            oDomain.setContactAsp("ADM");
            Assert.True(oDomain.domainNew(), oDomain.getMessage());
            // A new registration gets a generated 10-character cipher.
            Assert.Equal(10, oDomain.getCipher().Length);
            Assert.Equal(StandIn.Years(0), oDomain.getCreationDate());
            // A period of 2 puts expiry two years after creation: Years(0) against Years(2).
            Assert.Equal(StandIn.Years(2), oDomain.getExpirationDate());
            Assert.False(oDomain.domainCheck());
            // Once registered, the domain is no longer available, and the check reports 2901.
            Assert.Equal("2901", oDomain.getCode());
        }

        [Fact]
        public void RegisteredDomainCannotBeRegisteredAgain()
        {
            APIDomain oFirst = Registered();
            APIDomain oAgain = Open(oFirst.getDomainName());
            oAgain.setPeriod(1);
            // Gives the second attempt the same contacts, so the refusal with 2004 comes from the
            // name being taken and not from missing contacts.
            oAgain.setDomainContact(oFirst.getDomainContact());
            Assert.False(oAgain.domainNew());
            Assert.Equal("2004", oAgain.getCode());
        }

        [Fact]
        public void MissingAdmContactStopsRegistrationBeforeSending()
        {
            string sDomain = StandIn.Unique("noadm") + ".com";
            APIDomain oDomain = Open(sDomain);
            oDomain.setPeriod(1);
            Fill(oDomain.oDTODomain, "org@noadm.example");
            oDomain.setContactAsp("ORG");
            Assert.False(oDomain.domainNew());
            // Without an ADM contact, domainNew fails with 2922.
            Assert.Equal("2922", oDomain.getCode());
            // The name is still available afterwards, so the refused registration left no record.
            Assert.True(Open(sDomain).domainCheck());
        }

        [Fact]
        public void WrongPasswordIsRefusedByTheServer()
        {
            APIDomain oDomain = Open("refused.com");
            // setAgent replaces the credentials used for the request; a wrong password gets 1001.
            oDomain.setAgent("agent1", "wrong");
            Assert.False(oDomain.domainCheck());
            Assert.Equal("1001", oDomain.getCode());
        }

        [Fact]
        public void RemoveMakesTheDomainAvailable()
        {
            APIDomain oDomain = Registered();
            Assert.True(oDomain.domainRemove(), oDomain.getMessage());
            Assert.True(Open(oDomain.getDomainName()).domainCheck());
        }

        [Fact]
        public void RenewMovesTheExpiry()
        {
            APIDomain oDomain = Registered();
            oDomain.setPeriod(2);
            Assert.True(oDomain.domainRenew(), oDomain.getMessage());
            // One registered year plus two renewed: Years(1) + 2 = Years(3), both locally and in
            // the stored record.
            Assert.Equal(StandIn.Years(3), oDomain.getExpirationDate());
            Assert.Equal(StandIn.Years(3), Status(oDomain.getDomainName()).getExpirationDate());
        }

        [Fact]
        public void GetStatusReadsTheRecord()
        {
            APIDomain oDomain = Registered();
            APIDomain oStatus = Status(oDomain.getDomainName());
            Assert.Equal(oDomain.getCipher(), oStatus.getCipher());
            Assert.Equal(StandIn.Years(0), oStatus.getCreationDate());
            Assert.Equal(StandIn.Years(1), oStatus.getExpirationDate());
            // getNameServer returns a non-generic collection; Cast<string> lets it be compared in
            // order with the two servers added in Registered.
            Assert.Equal(new[] { "ns1.dns.example", "ns2.dns.example" }, oStatus.getNameServer().Cast<string>());
        }

        [Fact]
        public void SetStatusReplacesTheStatuses()
        {
            APIDomain oDomain = Registered();
            oDomain.setStatus("clientTransferProhibited", "true");
            Assert.True(oDomain.domainSetStatus(), oDomain.getMessage());
            // The set replaces the statuses rather than adding to them, so exactly one entry comes
            // back, as a Hashtable with "tag" and "value" keys.
            Hashtable oStatus = (Hashtable)Assert.Single(Status(oDomain.getDomainName()).getStatus());
            Assert.Equal("clientTransferProhibited", oStatus["tag"]);
            Assert.Equal("true", oStatus["value"]);
        }

        [Fact]
        public void ContactsAreReadAndChanged()
        {
            APIDomain oDomain = Registered();
            APIDomain oReader = Open(oDomain.getDomainName());
            Assert.True(oReader.domainGetContact(), oReader.getMessage());
            Assert.Equal("org@shop.example", oReader.getContactAsp("ORG").getEmail());
            Assert.Equal("Beijing Test Ltd", oReader.getContactAsp("ORG").getOrganizationEN());
            Assert.Equal("北京路1号", oReader.getContactAsp("ADM").getStreetZH());
            // getContactAsp returns the contact the object holds, so editing it changes what
            // domainSetContact sends.
            oReader.getContactAsp("ADM").setEmail("new@shop.example");
            Assert.True(oReader.domainSetContact(), oReader.getMessage());

            APIDomain oAfter = Open(oDomain.getDomainName());
            Assert.True(oAfter.domainGetContact(), oAfter.getMessage());
            Assert.Equal("new@shop.example", oAfter.getContactAsp("ADM").getEmail());
            // Changing ADM's email leaves ORG's untouched.
            Assert.Equal("org@shop.example", oAfter.getContactAsp("ORG").getEmail());
        }

        [Fact]
        public void CipherChangesOnlyFromTheCurrentOne()
        {
            APIDomain oDomain = Registered();
            string sOld = oDomain.getCipher();
            Assert.True(oDomain.domainSetCipher("NewCipher9"), oDomain.getMessage());
            Assert.Equal("NewCipher9", oDomain.getCipher());
            Assert.Equal("NewCipher9", Status(oDomain.getDomainName()).getCipher());
            // After a change, oDomain holds the new cipher, so a second change made from it
            // succeeds.
            Assert.True(oDomain.domainSetCipher("Other1234"), oDomain.getMessage());
            Assert.Equal("Other1234", Status(oDomain.getDomainName()).getCipher());

            APIDomain oStale = Open(oDomain.getDomainName());
            oStale.setCipher(sOld);
            Assert.False(oStale.domainSetCipher("Third5678"));
            // A fresh object still holding the first cipher is refused with 2005: a change is
            // accepted only from the current cipher.
            Assert.Equal("2005", oStale.getCode());
        }

        [Fact]
        public void DnsUpdateReplacesTheNameServers()
        {
            APIDomain oDomain = Registered();
            // The list overload replaces the local servers; the string overload used in Registered
            // appends, so the update sends only ns3 and ns4.
            oDomain.setNameServer(new ArrayList { "ns3.dns.example", "ns4.dns.example" });
            Assert.True(oDomain.domainDnsUpdate(), oDomain.getMessage());
            Assert.Equal(new[] { "ns3.dns.example", "ns4.dns.example" },
                Status(oDomain.getDomainName()).getNameServer().Cast<string>());
        }

        [Fact]
        public void NameServerIsDeclaredOnceWithItsRegistrar()
        {
            string sNameServer = StandIn.Unique("ns") + ".declared.example";
            // Declaring a name server needs no domain name, only a registrar and the server name.
            APIDomain oDomain = new APIDomain();
            oDomain.setRegistrar("ICANN");
            oDomain.setNameServer(sNameServer);
            Assert.True(oDomain.domainDnsDeclare(), oDomain.getMessage());
            Assert.Equal("ICANN", oDomain.getRegistrar());

            APIDomain oOther = new APIDomain();
            oOther.setAgent("agent2", "pass2");
            oOther.setRegistrar("PIR");
            oOther.setNameServer(sNameServer);
            Assert.False(oOther.domainDnsDeclare());
            // A second agent declaring the same server under another registrar gets 2003.
            Assert.Equal("2003", oOther.getCode());
        }

        [Fact]
        public void HostRecordsAreCreatedChangedAndRemoved()
        {
            APIDomain oDomain = Registered();
            string sHost = "www." + oDomain.getDomainName();
            // The string form takes the IP first and the host name second.
            oDomain.setHost("10.0.0.1", sHost);
            Assert.True(oDomain.domainHostNew(), oDomain.getMessage());
            Assert.Equal("0000", oDomain.getCode());
            Hashtable oHost = (Hashtable)Assert.Single(Status(oDomain.getDomainName()).getHost());
            Assert.Equal("10.0.0.1", oHost["ip"]);
            Assert.Equal(sHost, oHost["name"]);

            // The list form takes Hashtables with "name" and "ip" keys and replaces the host set
            // by the string form.
            oDomain.setHost(new ArrayList { new Hashtable { { "name", sHost }, { "ip", "10.0.0.2" } } });
            Assert.True(oDomain.domainHostUpdate(), oDomain.getMessage());
            Assert.Equal("0000", oDomain.getCode());
            oHost = (Hashtable)Assert.Single(Status(oDomain.getDomainName()).getHost());
            Assert.Equal("10.0.0.2", oHost["ip"]);

            // domainHostRemove removes the host held locally, which leaves the stored record with
            // none.
            Assert.True(oDomain.domainHostRemove(), oDomain.getMessage());
            Assert.Equal("0000", oDomain.getCode());
            Assert.Empty(Status(oDomain.getDomainName()).getHost());
        }

        [Fact]
        public void TransferMovesTheDomainToAnotherAgent()
        {
            APIDomain oDomain = Registered();
            APIDomain oTaker = Open(oDomain.getDomainName());
            oTaker.setAgent("agent2", "pass2");
            // A transfer check by another agent fills in the registrar, the contacts and the name
            // servers from the existing record.
            Assert.True(oTaker.domainTransferCheck(), oTaker.getMessage());
            Assert.Equal("ICANN", oTaker.getRegistrar());
            Assert.Equal("adm@shop.example", oTaker.getContactAsp("ADM").getEmail());
            Assert.Contains("ns1.dns.example", oTaker.getNameServer().Cast<string>());

            oTaker.setDomainContact(oDomain.getDomainContact());
            oTaker.setCipher(oDomain.getCipher());
            oTaker.setPeriod(1);
            // Transfer needs the contacts, the current cipher and a period, copied here from the
            // original owner.
            Assert.True(oTaker.domainTransferSubmit("http://reseller.example/"), oTaker.getMessage());

            Assert.False(oDomain.domainGetStatus());
            // The original agent loses access to the record and gets 2003.
            Assert.Equal("2003", oDomain.getCode());
            APIDomain oNow = Open(oDomain.getDomainName());
            oNow.setAgent("agent2", "pass2");
            Assert.True(oNow.domainGetStatus(), oNow.getMessage());
            // One registered year plus the one-year transfer period gives Years(2).
            Assert.Equal(StandIn.Years(2), oNow.getExpirationDate());
        }
    }
}
