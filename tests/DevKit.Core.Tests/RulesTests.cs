/*
 * Exercises the validating setters of DTODomain, DTOHost and APIDomain directly, and the class
 * needs no setup of its own. Each setter records a code that getCode reads, and cleanMessage
 * clears it; the loop below clears before each case so that it reads only that case's code.
 */
using DevKit.Core;
using Xunit;

namespace DevKit.Core.Tests
{
    // The input rules of DevKit.Core.Function, through the setters that every job rests on.
    public class RulesTests
    {
        [Fact]
        public void DomainContactSettersRefuseBadValues()
        {
            DTODomain oContact = new DTODomain();
            Assert.False(oContact.setCountry("China"));
            Assert.Equal("2808", oContact.getCode());
            Assert.True(oContact.setCountry("CN"));
            // An empty extension is accepted.
            Assert.True(oContact.setPhoneExt(""));
            Assert.False(oContact.setPhoneNumber("1234x"));
            Assert.Equal("2815", oContact.getCode());
            Assert.False(oContact.setStreetEN("北京路1号"));
            Assert.Equal("2804", oContact.getCode());
            Assert.True(oContact.setEmail("a@b.com"));
            Assert.False(oContact.setEmail("ab.com"));
            // After two failed addresses getCode shows 2921, and the test reads it once for both.
            Assert.False(oContact.setEmail("a@b"));
            Assert.Equal("2921", oContact.getCode());
        }

        [Fact]
        public void HostContactRecordsBadPostcodeButKeepsIt()
        {
            DTOHost oContact = new DTOHost();
            // Unlike the DTODomain setters, this one returns true on a bad value: the code is
            // recorded and the value is still stored.
            Assert.True(oContact.setPostcode("10008a"));
            Assert.Equal("3805", oContact.getCode());
            Assert.Equal("10008a", oContact.getPostcode());
        }

        [Fact]
        public void HostIPMustBeDottedQuad()
        {
            APIDomain oDomain = new APIDomain();
            // setHost returns nothing, so checkMessage shows whether it passed; 255 is the top
            // accepted octet, while 256 and a three-part address both give 2908.
            oDomain.setHost("1.2.3.255", "www.abc.com");
            Assert.False(oDomain.checkMessage());
            oDomain.setHost("1.2.3", "www.abc.com");
            Assert.Equal("2908", oDomain.getCode());
            oDomain.cleanMessage();
            oDomain.setHost("1.2.3.256", "ns1.abc.com");
            Assert.Equal("2908", oDomain.getCode());
        }

        [Fact]
        public void NameServerMustBeAsciiHostName()
        {
            APIDomain oDomain = new APIDomain();
            oDomain.setNameServer("ns1.abc-d.com");
            Assert.False(oDomain.checkMessage());
            // The bad names are a single label, a leading hyphen, a trailing hyphen, an empty
            // label and a non-ASCII label.
            foreach (string sBad in new[] { "abc", "-a.com", "a-.com", "a..com", "ns1.中国.cn" })
            {
                oDomain.cleanMessage();
                oDomain.setNameServer(sBad);
                Assert.Equal("2907", oDomain.getCode());
            }
        }

        [Fact]
        public void RequestWithoutPasswordStopsWith1800()
        {
            APIDomain oDomain = new APIDomain();
            // A null password makes domainCheck return false with 1800.
            oDomain.setAgent("agent1", null);
            oDomain.setDomainName("abc.com");
            oDomain.setEncode("ENG");
            Assert.False(oDomain.domainCheck());
            Assert.Equal("1800", oDomain.getCode());
        }
    }
}
