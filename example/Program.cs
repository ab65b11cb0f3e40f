// The README's example: what a reseller's site does first with a domain that a customer asks for.
using System;
using System.Text;
using DevKit.Core;

namespace DevKit.Example
{
    /// <summary>
    /// Exit code 0 comes only when the domain checks as available, registers, and then no longer
    /// checks as available. Every other return gives 1.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A UTF8Encoding built with false writes no byte-order mark, so non-ASCII text in the
            // domain or in a returned message prints as characters.
            Console.OutputEncoding = new UTF8Encoding(false);
            // Only the first argument is used as the domain; any further arguments are ignored.
            string sDomain = args.Length > 0 ? args[0] : "example-shop.com";
            APIDomain oDomain = new APIDomain();
            oDomain.setDomainName(sDomain);
            oDomain.setEncode("ENG");
            if (!oDomain.domainCheck()) return Failed(oDomain);
            Console.WriteLine(sDomain + " is available");

            oDomain.setPeriod(1);
            // Fill rewrites every field of the one shared oDTODomain with the same sample values,
            // so the ORG and ADM calls differ only in the e-mail passed in.
            Fill(oDomain.oDTODomain, "owner@" + sDomain);
            oDomain.setContactAsp("ORG");
            Fill(oDomain.oDTODomain, "admin@" + sDomain);
            oDomain.setContactAsp("ADM");
            if (!oDomain.domainNew()) return Failed(oDomain);
            Console.WriteLine("registered " + sDomain + ": cipher " + oDomain.getCipher() + ", expires " + oDomain.getExpirationDate());

            // This second check is the success test. True means the name still reads as available,
            // so the run ends with 1. False is the expected result, and its code and message are
            // printed.
            if (oDomain.domainCheck())
            {
                Console.WriteLine(sDomain + " is still available");
                return 1;
            }
            Console.WriteLine("checked again: " + oDomain.getCode() + " " + oDomain.getMessage());
            return 0;
        }

        /// <summary>
        /// Every failing step ends through here, printing the API object's latest code and message
        /// and returning 1.
        /// </summary>
        static int Failed(APIDomain oDomain)
        {
            Console.WriteLine("failed: " + oDomain.getCode() + " " + oDomain.getMessage());
            return 1;
        }

        /// <summary>
        /// Sets each contact field to a fixed sample in both Chinese and English forms, with empty
        /// strings for both phone extensions and the additional field.
        /// </summary>
        static void Fill(DTODomain oContact, string sEmail)
        {
            oContact.setOrganizationZH("示例科技有限公司");
            oContact.setOrganizationEN("Example Technology Ltd");
            oContact.setStreetZH("中关村大街1号");
            oContact.setStreetEN("1 Zhongguancun Street");
            oContact.setCityZH("北京");
            oContact.setCityEN("Beijing");
            oContact.setProvince("BJ");
            oContact.setCountry("CN");
            oContact.setPostcode("100080");
            oContact.setNameZH("王五");
            oContact.setNameEN("Wu Wang");
            oContact.setPhoneRegionCode("86");
            oContact.setPhoneAreaCode("10");
            oContact.setPhoneNumber("62345678");
            oContact.setPhoneExt("");
            oContact.setFaxRegionCode("86");
            oContact.setFaxAreaCode("10");
            oContact.setFaxNumber("62345679");
            oContact.setFaxExt("");
            oContact.setEmail(sEmail);
            oContact.setManager("Wu Wang");
            oContact.setTrade("01");
            oContact.setAdditional("");
        }
    }
}
