/*
 * Drives each APIHost operation against StandIn. Opened() creates a HOST_A account for one year
 * with any number of bound domains and one contact. Account() opens the same account again from
 * its product and user name only, and Status() adds a domainGetStatus-style read through
 * hostGetStatus. Most tests change the account through the object that opened it, then compare its
 * local values with a fresh read, so both the reply parsing and the stored state are checked.
 * Sizes and dates come from HOST_A's defaults and StandIn.Years.
 */
using System.Collections;
using System.Linq;
using DevKit.Core;
using Xunit;

namespace DevKit.Core.Tests
{
    // Every APIHost job, through the API and the registrar stand-in.
    public class HostTests
    {
        public HostTests()
        {
            // xUnit calls the constructor once for each test, so StandIn.Start runs first every
            // time.
            StandIn.Start();
        }

        // A hosting or mail contact that passes every check.
        internal static void Fill(DTOHost oContact)
        {
            oContact.setOrganization("Test Ltd");
            oContact.setAddress("1 Beijing Road");
            oContact.setCity("Beijing");
            oContact.setProvince("BJ");
            oContact.setCountry("CN");
            oContact.setPostcode("100080");
            oContact.setName("San Zhang");
            oContact.setPhone("86-10-12345678");
            oContact.setFax("86-10-12345679");
            oContact.setEmail("contact@test.example");
        }

        /// <summary>
        /// With no arguments, the account has no bound domains; setContactAsp() takes the contact
        /// from oDTOHost, so Fill must run first.
        /// </summary>
        static APIHost Opened(params string[] aBind)
        {
            APIHost oHost = new APIHost();
            oHost.setProduct("HOST_A");
            oHost.setPeriod(1);
            foreach (string sBind in aBind) oHost.setBindDomain(sBind);
            Fill(oHost.oDTOHost);
            oHost.setContactAsp();
            Assert.True(oHost.hostNew(), oHost.getMessage());
            return oHost;
        }

        // An APIHost for an existing account, as a caller makes one to work on it.
        static APIHost Account(APIHost oOpened)
        {
            APIHost oHost = new APIHost();
            oHost.setProduct(oOpened.getProduct());
            // Product and user name are enough to address an existing account; no cipher is set.
            oHost.setUserName(oOpened.getUserName());
            return oHost;
        }

        static APIHost Status(APIHost oOpened)
        {
            APIHost oHost = Account(oOpened);
            Assert.True(oHost.hostGetStatus(), oHost.getMessage());
            return oHost;
        }

        [Fact]
        public void NewOpensAnAccountWithEveryBindDomain()
        {
            string sFirst = StandIn.Unique("site") + ".com", sSecond = StandIn.Unique("site") + ".net";
            APIHost oHost = Opened(sFirst, sSecond);
            // The account gets a generated user name starting with "web" and a 10-character
            // cipher, and its database is named "db_" plus that user name.
            Assert.StartsWith("web", oHost.getUserName());
            Assert.Equal(10, oHost.getCipher().Length);
            Assert.Equal("db_" + oHost.getUserName(), oHost.getDbname());
            // HOST_A starts with space 100 and database space 20.
            Assert.Equal(100, oHost.getSpace());
            Assert.Equal(20, oHost.getDbspace());
            Assert.Equal(StandIn.Years(1), oHost.getExpirationDate());
            // Bound domains keep the order in which setBindDomain added them.
            Assert.Equal(new[] { sFirst, sSecond }, Status(oHost).getBindDomain().Cast<string>());
        }

        [Fact]
        public void BoundDomainIsNoLongerAvailable()
        {
            string sDomain = StandIn.Unique("bound") + ".com";
            APIHost oCheck = new APIHost();
            oCheck.setBindDomain(sDomain);
            // A domain with no account bound to it is available.
            Assert.True(oCheck.hostCheck(), oCheck.getMessage());
            Opened(StandIn.Unique("free") + ".com", sDomain);
            oCheck = new APIHost();
            oCheck.setBindDomain(sDomain);
            Assert.False(oCheck.hostCheck());
            // After it is bound by Opened, the same check fails with 3904.
            Assert.Equal("3904", oCheck.getCode());
        }

        [Fact]
        public void RenewAddsThePeriod()
        {
            APIHost oHost = Opened();
            oHost.setPeriod(2);
            Assert.True(oHost.hostRenew(), oHost.getMessage());
            // One opened year plus two renewed: Years(1) + 2 = Years(3), locally and stored.
            Assert.Equal(StandIn.Years(3), oHost.getExpirationDate());
            Assert.Equal(StandIn.Years(3), Status(oHost).getExpirationDate());
        }

        [Fact]
        public void UpdateChangesTheProductOnlyFromTheAccountsOwn()
        {
            APIHost oHost = Opened();
            APIHost oWrong = Account(oHost);
            oWrong.setProduct("HOST_B");
            oWrong.setPeriod(1);
            // hostUpdate is refused with 2005 when the product set on the object is not the
            // account's own.
            Assert.False(oWrong.hostUpdate("PK_A"));
            Assert.Equal("2005", oWrong.getCode());

            Assert.True(oHost.hostUpdate("HOST_B"), oHost.getMessage());
            Assert.Equal("HOST_B", oHost.getProduct());
            // After moving to HOST_B, the space becomes 300 and the database space 50, and
            // setProduct is updated locally.
            Assert.Equal(300, oHost.getSpace());
            Assert.Equal(50, Status(oHost).getDbspace());
        }

        [Fact]
        public void GetStatusReadsTheAccount()
        {
            string sDomain = StandIn.Unique("status") + ".com";
            APIHost oHost = Opened(sDomain);
            APIHost oStatus = Status(oHost);
            Assert.Equal("HOST_A", oStatus.getProduct());
            Assert.Equal("default", oStatus.getGroup());
            Assert.Equal("active", oStatus.getStatus());
            Assert.Equal(oHost.getCipher(), oStatus.getCipher());
            Assert.Equal(oHost.getHost(), oStatus.getHost());
            Assert.Equal(oHost.getDbname(), oStatus.getDbname());
            Assert.Equal(sDomain, Assert.Single(oStatus.getBindDomain()));
            Assert.Equal(100, oStatus.getSpace());
            // A new account has no extra space, so getSpaceEx is 0 while getSpace shows the
            // product's 100.
            Assert.Equal(0, oStatus.getSpaceEx());
        }

        [Fact]
        public void ContactIsReadAndChanged()
        {
            APIHost oHost = Opened();
            APIHost oReader = Account(oHost);
            Assert.True(oReader.hostGetContact(), oReader.getMessage());
            Assert.Equal("Test Ltd", oReader.getContactInfo().getOrganization());
            Assert.Equal("1 Beijing Road", oReader.getContactInfo().getAddress());
            // getContactInfo returns the contact the object holds, so this edit is what
            // hostSetContact sends.
            oReader.getContactInfo().setEmail("new@test.example");
            Assert.True(oReader.hostSetContact(), oReader.getMessage());

            APIHost oAfter = Account(oHost);
            Assert.True(oAfter.hostGetContact(), oAfter.getMessage());
            Assert.Equal("new@test.example", oAfter.getContactInfo().getEmail());
        }

        [Fact]
        public void DomainsAreBoundAndUnbound()
        {
            string sKept = StandIn.Unique("kept") + ".com", sAdded = StandIn.Unique("added") + ".com";
            APIHost oHost = Opened(sKept);
            // The string overload appends, so the local list is kept then added, and hostBindAdd
            // adds the new domain to the account.
            oHost.setBindDomain(sAdded);
            Assert.True(oHost.hostBindAdd(), oHost.getMessage());
            Assert.Equal(new[] { sKept, sAdded }, Status(oHost).getBindDomain().Cast<string>());

            // The list overload replaces the local list with the domains to remove.
            oHost.setBindDomain(new ArrayList { sKept });
            Assert.True(oHost.hostBindDelete(), oHost.getMessage());
            // After the delete, the local list holds the domains that remain, so sAdded is left on
            // its own.
            Assert.Equal(sAdded, Assert.Single(oHost.getBindDomain()));
            Assert.Equal(sAdded, Assert.Single(Status(oHost).getBindDomain()));
        }

        [Fact]
        public void SpaceAndDatabaseSpaceAreAdded()
        {
            APIHost oHost = Opened();
            oHost.setSpaceEx(50);
            Assert.True(oHost.hostAddSpace(), oHost.getMessage());
            // Extra space adds to the product's: 100 + 50 = 150; for the database, 20 + 10 = 30.
            Assert.Equal(150, oHost.getSpace());
            oHost.setDbspaceEx(10);
            Assert.True(oHost.hostAddDataBase(), oHost.getMessage());
            Assert.Equal(30, oHost.getDbspace());
            APIHost oStatus = Status(oHost);
            // The status keeps the extras apart from the totals: 50 and 10.
            Assert.Equal(50, oStatus.getSpaceEx());
            Assert.Equal(10, oStatus.getDbspaceEx());
        }

        [Fact]
        public void SpaceAndDatabaseAreRenewed()
        {
            APIHost oHost = Opened();
            oHost.setPeriod(2);
            Assert.True(oHost.hostSpaceRenew(), oHost.getMessage());
            Assert.Equal(StandIn.Years(3), oHost.getExpirationDate());
            oHost.setPeriod(3);
            Assert.True(oHost.hostDataBaseRenew(), oHost.getMessage());
            // Both renewals extend the same expiry: Years(1) + 2 = Years(3), then + 3 = Years(4).
            Assert.Equal(StandIn.Years(4), oHost.getExpirationDate());
        }

        [Fact]
        public void ProductNameLongerThanTwentyIsRefused()
        {
            APIHost oHost = new APIHost();
            // A 21-character product name makes setProduct itself return false and set code 3902,
            // on an object with nothing else set.
            Assert.False(oHost.setProduct(new string('P', 21)));
            Assert.Equal("3902", oHost.getCode());
        }
    }
}
