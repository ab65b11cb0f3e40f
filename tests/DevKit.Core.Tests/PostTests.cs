/*
 * Drives APIPost against the registrar server that StandIn starts, with a fresh domain from
 * StandIn.Unique in each test so no test sees another's service. Service builds an unsent request
 * for product MAIL_A, quantity 5 and one year. Opened adds a filled contact and opens the service,
 * so each later step in a test works on a live one. Dates are compared as StandIn.Years strings,
 * where an opening for one year expires on Years(1).
 */
using DevKit.Core;
using Xunit;

namespace DevKit.Core.Tests
{
    // Every APIPost job, through the API and the registrar stand-in.
    public class PostTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so this runs before each one; the Lazy inside
        /// StandIn starts the server only the first time.
        /// </summary>
        public PostTests()
        {
            StandIn.Start();
        }

        static APIPost Service(string sDomain)
        {
            APIPost oPost = new APIPost();
            oPost.setDomain(sDomain);
            oPost.setProduct("MAIL_A");
            oPost.setQuantity(5);
            oPost.setPeriod(1);
            return oPost;
        }

        static APIPost Opened(string sDomain)
        {
            APIPost oPost = Service(sDomain);
            // The contact data comes from the Fill helper shared with HostTests, and setContactAsp
            // follows it, after the fields are set.
            HostTests.Fill(oPost.oDTOPost);
            oPost.setContactAsp();
            // The message is passed to Assert so that a refused opening shows the server's reason.
            Assert.True(oPost.postNew(), oPost.getMessage());
            return oPost;
        }

        [Fact]
        public void CheckOpenThenCheckAgain()
        {
            string sDomain = StandIn.Unique("mailcheck") + ".com";
            // A fresh name passes the check before it is opened, and the same check after opening
            // is refused with 4901.
            Assert.True(Service(sDomain).postCheck());
            APIPost oPost = Opened(sDomain);
            Assert.Equal(10, oPost.getCipher().Length);
            Assert.Equal(StandIn.Years(0), oPost.getCreationDate());
            Assert.Equal(StandIn.Years(1), oPost.getExpirationDate());
            APIPost oCheck = Service(sDomain);
            Assert.False(oCheck.postCheck());
            Assert.Equal("4901", oCheck.getCode());
        }

        [Fact]
        public void DomainWithMailCannotOpenItAgain()
        {
            // The domain is taken from a service already opened, so a second postNew on it is
            // refused with 2004.
            APIPost oAgain = Service(Opened(StandIn.Unique("mail") + ".com").getDomain());
            Assert.False(oAgain.postNew());
            Assert.Equal("2004", oAgain.getCode());
        }

        [Fact]
        public void BadDomainStopsTheRequestBeforeSending()
        {
            // setDomain("abc") records 4904 while Service is still building the request, before
            // any post method is called; postCheck then returns false and leaves that code in
            // place.
            APIPost oPost = Service("abc");
            Assert.Equal("4904", oPost.getCode());
            Assert.False(oPost.postCheck());
            Assert.Equal("4904", oPost.getCode());
        }

        [Fact]
        public void RenewAddsThePeriod()
        {
            APIPost oPost = Opened(StandIn.Unique("mail") + ".com");
            oPost.setPeriod(2);
            // Opened gave one year, so renewing for two more moves the expiry to Years(3), 1 + 2.
            Assert.True(oPost.postRenew(), oPost.getMessage());
            Assert.Equal(StandIn.Years(3), oPost.getExpirationDate());
        }

        [Fact]
        public void UpdateChangesProductAndQuantityFromTheCurrentOnes()
        {
            APIPost oPost = Opened(StandIn.Unique("mail") + ".com");
            APIPost oWrong = Service(oPost.getDomain());
            // A quantity that is not a number is refused by the string setter with 4903, and
            // cleanMessage clears it before the update is tried.
            Assert.False(oWrong.setQuantity("six"));
            Assert.Equal("4903", oWrong.getCode());
            oWrong.cleanMessage();
            // oWrong now asks for quantity 6, while the service was opened with 5; its update is
            // refused with 2005, and the same update from oPost, which still holds 5, goes
            // through.
            oWrong.setQuantity(6);
            Assert.False(oWrong.postUpdate("MAIL_B", 10));
            Assert.Equal("2005", oWrong.getCode());

            Assert.True(oPost.postUpdate("MAIL_B", 10), oPost.getMessage());
            APIPost oStatus = Service(oPost.getDomain());
            // A new APIPost holding only the domain reads the state back from the server, so the
            // assertions below check what was stored rather than what oPost sent.
            Assert.True(oStatus.postGetStatus(), oStatus.getMessage());
            Assert.Equal("MAIL_B", oStatus.getProduct());
            Assert.Equal(10, oStatus.getQuantity());
        }

        [Fact]
        public void GetStatusReadsTheService()
        {
            APIPost oPost = Opened(StandIn.Unique("mail") + ".com");
            APIPost oStatus = Service(oPost.getDomain());
            Assert.True(oStatus.postGetStatus(), oStatus.getMessage());
            Assert.Equal("active", oStatus.getStatus());
            Assert.Equal("default", oStatus.getGroup());
            Assert.Equal(oPost.getCipher(), oStatus.getCipher());
            Assert.Equal(oPost.getExpirationDate(), oStatus.getExpirationDate());
        }

        [Fact]
        public void ContactIsReadAndChanged()
        {
            APIPost oPost = Opened(StandIn.Unique("mail") + ".com");
            APIPost oReader = Service(oPost.getDomain());
            Assert.True(oReader.postGetContact(), oReader.getMessage());
            Assert.Equal("Test Ltd", oReader.getContactInfo().getOrganization());
            // The name is changed on the object getContactInfo returns, and postSetContact is
            // expected to send that object; oAfter then reads the change back on its own.
            oReader.getContactInfo().setName("Si Li");
            Assert.True(oReader.postSetContact(), oReader.getMessage());

            APIPost oAfter = Service(oPost.getDomain());
            Assert.True(oAfter.postGetContact(), oAfter.getMessage());
            Assert.Equal("Si Li", oAfter.getContactInfo().getName());
        }
    }
}
