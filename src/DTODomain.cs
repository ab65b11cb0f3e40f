/*
 * Holds one domain contact's details as private strings, with a getter and a validating setter for
 * each field. Every setter except setAdditional passes its value through one or two Function
 * checks and stores it only if all of them pass. On the first failed check it calls the inherited
 * setMessage with a field-specific code and a Chinese message, returns false, and leaves the
 * previous value in place. setMessage stores a code other than "0000", so a failed setter makes
 * checkMessage report an error and stops the inherited sendServer from posting until cleanMessage
 * is called.
 */
using System;
using System.Web;

namespace DevKit.Core
{
    /// <summary>
    /// Gets the code and message state and the request plumbing from InitFactory. It declares no
    /// constructor, so the base constructor's configuration reads run for each instance.
    /// </summary>
    public class DTODomain : InitFactory
    {
        /// <summary>
        /// Each field starts as null and stays null until its setter succeeds, so a getter called
        /// first returns null. The EN and ZH fields are validated separately, and only some EN
        /// setters add an English check.
        /// </summary>
        private string m_sAdditional;
        private string m_sCityEN;
        private string m_sCityZH;
        private string m_sCountry;
        private string m_sEmail;
        private string m_sFaxAreaCode;
        private string m_sFaxExt;
        private string m_sFaxNumber;
        private string m_sFaxRegionCode;
        private string m_sManager;
        private string m_sNameEN;
        private string m_sNameZH;
        private string m_sOrganizationEN;
        private string m_sOrganizationZH;
        private string m_sPhoneAreaCode;
        private string m_sPhoneExt;
        private string m_sPhoneNumber;
        private string m_sPhoneRegionCode;
        private string m_sPostcode;
        private string m_sProvince;
        private string m_sStreetEN;
        private string m_sStreetZH;
        private string m_sTrade;

        /// <summary>
        /// The getters return the stored field as it is, with no check, and never touch the message
        /// state.
        /// </summary>
        public string getAdditional()
        {
            return this.m_sAdditional;
        }

        public string getCityEN()
        {
            return this.m_sCityEN;
        }

        public string getCityZH()
        {
            return this.m_sCityZH;
        }

        public string getCountry()
        {
            return this.m_sCountry;
        }

        public string getEmail()
        {
            return this.m_sEmail;
        }

        public string getFaxAreaCode()
        {
            return this.m_sFaxAreaCode;
        }

        public string getFaxExt()
        {
            return this.m_sFaxExt;
        }

        public string getFaxNumber()
        {
            return this.m_sFaxNumber;
        }

        public string getFaxRegionCode()
        {
            return this.m_sFaxRegionCode;
        }

        public string getManager()
        {
            return this.m_sManager;
        }

        public string getNameEN()
        {
            return this.m_sNameEN;
        }

        public string getNameZH()
        {
            return this.m_sNameZH;
        }

        public string getOrganizationEN()
        {
            return this.m_sOrganizationEN;
        }

        public string getOrganizationZH()
        {
            return this.m_sOrganizationZH;
        }

        public string getPhoneAreaCode()
        {
            return this.m_sPhoneAreaCode;
        }

        public string getPhoneExt()
        {
            return this.m_sPhoneExt;
        }

        public string getPhoneNumber()
        {
            return this.m_sPhoneNumber;
        }

        public string getPhoneRegionCode()
        {
            return this.m_sPhoneRegionCode;
        }

        public string getPostcode()
        {
            return this.m_sPostcode;
        }

        public string getProvince()
        {
            return this.m_sProvince;
        }

        public string getStreetEN()
        {
            return this.m_sStreetEN;
        }

        public string getStreetZH()
        {
            return this.m_sStreetZH;
        }
        public string getTrade()
        {
            return this.m_sTrade;
        }
        /// <summary>
        /// The only setter with no check: any value, including null or empty, is stored and true is
        /// returned, so it never records a message.
        /// </summary>
        public bool setAdditional(string sAdditional)
        {
            this.m_sAdditional = sAdditional;
            return true;
        }

        /// <summary>
        /// Two checks in order, length with bounds 1 and 20 and then Function.checkEnglish. Both
        /// failures report code 2806, so only the message text tells them apart.
        /// </summary>
        public bool setCityEN(string sCityEN)
        {
            if (!Function.checkLength(sCityEN, 1, 20))
            {
                setMessage("2806", "域名联系人：城市名称 英文必须为1-100个字符");
                return false;
            }
            if (!Function.checkEnglish(sCityEN))
            {
                setMessage("2806", "域名联系人：城市名称 英文必须为英文");
                return false;
            }
            this.m_sCityEN = sCityEN;
            return true;
        }

        /// <summary>
        /// Only a length check with bounds 1 and 20, with no language check, so any characters
        /// within the bounds are accepted.
        /// </summary>
        public bool setCityZH(string sCityZH)
        {
            if (!Function.checkLength(sCityZH, 1, 20))
            {
                setMessage("2805", "域名联系人：城市名称 中文必须为1-20个字符");
                return false;
            }
            this.m_sCityZH = sCityZH;
            return true;
        }

        /// <summary>
        /// Both length bounds are 2, so the value must pass checkLength at exactly that size before
        /// checkEnglish runs. Either failure reports 2808.
        /// </summary>
        public bool setCountry(string sCountry)
        {
            if (!Function.checkLength(sCountry, 2, 2))
            {
                setMessage("2808", "域名联系人：国家名称 代码必须为2个字符");
                return false;
            }
            if (!Function.checkEnglish(sCountry))
            {
                setMessage("2808", "域名联系人：国家名称 代码必须为英文");
                return false;
            }
            this.m_sCountry = sCountry;
            return true;
        }

        /// <summary>
        /// The format rule is left entirely to Function.checkEmail. A failure uses code 2921,
        /// outside the 28xx codes the other setters use.
        /// </summary>
        public bool setEmail(string sEmail)
        {
            if (!Function.checkEmail(sEmail))
            {
                setMessage("2921", "邮件地址不符合要求");
                return false;
            }
            this.m_sEmail = sEmail;
            return true;
        }

        /// <summary>
        /// Numeric parts go through Function.checkNumber with a lower and upper bound instead of
        /// checkLength. The fax and phone groups mirror each other: region 1–3, area 1–4, number
        /// 1–11, extension 0–5.
        /// </summary>
        public bool setFaxAreaCode(string sFaxAreaCode)
        {
            if (!Function.checkNumber(sFaxAreaCode, 1, 4))
            {
                setMessage("2818", "域名联系人：传真 地区代码必须为1-4个数字");
                return false;
            }
            this.m_sFaxAreaCode = sFaxAreaCode;
            return true;
        }

        /// <summary>
        /// Together with setPhoneExt, this is the only setter that passes 0 as the lower bound.
        /// </summary>
        public bool setFaxExt(string sFaxExt)
        {
            if (!Function.checkNumber(sFaxExt, 0, 5))
            {
                setMessage("2820", "域名联系人：传真 传真分机必须为0-5个数字");
                return false;
            }
            this.m_sFaxExt = sFaxExt;
            return true;
        }

        public bool setFaxNumber(string sFaxNumber)
        {
            if (!Function.checkNumber(sFaxNumber, 1, 11))
            {
                setMessage("2819", "域名联系人：传真 传真号码必须为1-11个数字");
                return false;
            }
            this.m_sFaxNumber = sFaxNumber;
            return true;
        }

        public bool setFaxRegionCode(string sFaxRegionCode)
        {
            if (!Function.checkNumber(sFaxRegionCode, 1, 3))
            {
                setMessage("2817", "域名联系人：传真 国家代码必须为1-3个数字");
                return false;
            }
            this.m_sFaxRegionCode = sFaxRegionCode;
            return true;
        }

        /// <summary>
        /// Checked with checkLength only, using bounds 1 and 25.
        /// </summary>
        public bool setManager(string sManager)
        {
            if (!Function.checkLength(sManager, 1, 25))
            {
                setMessage("2822", "域名联系人：管理人必须为1-20个字符");
                return false;
            }
            this.m_sManager = sManager;
            return true;
        }

        /// <summary>
        /// Length 1–30 is checked before checkEnglish. A 31-character English name therefore fails
        /// at the first check, and the length message is the one recorded under 2812.
        /// </summary>
        public bool setNameEN(string sNameEN)
        {
            if (!Function.checkLength(sNameEN, 1, 30))
            {
                setMessage("2812", "域名联系人：英文姓名必须为1-30个字符");
                return false;
            }
            if (!Function.checkEnglish(sNameEN))
            {
                setMessage("2812", "域名联系人：英文姓名必须为英文");
                return false;
            }
            this.m_sNameEN = sNameEN;
            return true;
        }

        public bool setNameZH(string sNameZH)
        {
            if (!Function.checkLength(sNameZH, 1, 20))
            {
                setMessage("2811", "域名联系人：中文姓名必须为1-20个字符");
                return false;
            }
            this.m_sNameZH = sNameZH;
            return true;
        }

        /// <summary>
        /// The only setter that uses Function.checkEnglish2 instead of checkEnglish. Both its
        /// failures share code 2802.
        /// </summary>
        public bool setOrganizationEN(string sOrganizationEN)
        {
            if (!Function.checkLength(sOrganizationEN, 1, 80))
            {
                setMessage("2802", "域名联系人：单位名称 英文必须为1-80个字符");
                return false;
            }
            if (!Function.checkEnglish2(sOrganizationEN))
            {
                setMessage("2802", "域名联系人：单位名称 英文必须为英文");
                return false;
            }
            this.m_sOrganizationEN = sOrganizationEN;
            return true;
        }

        public bool setOrganizationZH(string sOrganizationZH)
        {
            if (!Function.checkLength(sOrganizationZH, 1, 80))
            {
                setMessage("2801", "域名联系人：单位名称 中文必须为1-80个字符");
                return false;
            }
            this.m_sOrganizationZH = sOrganizationZH;
            return true;
        }

        public bool setPhoneAreaCode(string sPhoneAreaCode)
        {
            if (!Function.checkNumber(sPhoneAreaCode, 1, 4))
            {
                setMessage("2814", "域名联系人：电话 地区代码必须为1-4个数字");
                return false;
            }
            this.m_sPhoneAreaCode = sPhoneAreaCode;
            return true;
        }

        public bool setPhoneExt(string sPhoneExt)
        {
            if (!Function.checkNumber(sPhoneExt, 0, 5))
            {
                setMessage("2816", "域名联系人：电话 分机号码必须为0-5个数字");
                return false;
            }
            this.m_sPhoneExt = sPhoneExt;
            return true;
        }

        public bool setPhoneNumber(string sPhoneNumber)
        {
            if (!Function.checkNumber(sPhoneNumber, 1, 11))
            {
                setMessage("2815", "域名联系人：电话 电话号码必须为1-11个数字");
                return false;
            }
            this.m_sPhoneNumber = sPhoneNumber;
            return true;
        }

        public bool setPhoneRegionCode(string sPhoneRegionCode)
        {
            if (!Function.checkNumber(sPhoneRegionCode, 1, 3))
            {
                setMessage("2813", "域名联系人：电话 国家代码必须为1-3个数字");
                return false;
            }
            this.m_sPhoneRegionCode = sPhoneRegionCode;
            return true;
        }

        /// <summary>
        /// Validated with checkNumber and bounds 4 and 10, the same numeric check the phone and fax
        /// parts use.
        /// </summary>
        public bool setPostcode(string sPostcode)
        {
            if (!Function.checkNumber(sPostcode, 4, 10))
            {
                setMessage("2809", "域名联系人：邮政编码必须为4-10个字符");
                return false;
            }
            this.m_sPostcode = sPostcode;
            return true;
        }

        /// <summary>
        /// Same pattern as setCountry: exactly two by checkLength, then checkEnglish, with code
        /// 2807 for either failure.
        /// </summary>
        public bool setProvince(string sProvince)
        {
            if (!Function.checkLength(sProvince, 2, 2))
            {
                setMessage("2807", "域名联系人：省份名称 代码必须为2个字符");
                return false;
            }
            if (!Function.checkEnglish(sProvince))
            {
                setMessage("2807", "域名联系人：省份名称 代码必须为英文");
                return false;
            }
            this.m_sProvince = sProvince;
            return true;
        }

        /// <summary>
        /// Length 1–100 and then checkEnglish, with code 2804 for both. The ZH counterpart takes
        /// the same bounds without the English check.
        /// </summary>
        public bool setStreetEN(string sStreetEN)
        {
            if (!Function.checkLength(sStreetEN, 1, 100))
            {
                setMessage("2804", "域名联系人：通信地址 英文必须为1-100个字符");
                return false;
            }
            if (!Function.checkEnglish(sStreetEN))
            {
                setMessage("2804", "域名联系人：通信地址 英文必须为英文");
                return false;
            }
            this.m_sStreetEN = sStreetEN;
            return true;
        }

        public bool setStreetZH(string sStreetZH)
        {
            if (!Function.checkLength(sStreetZH, 1, 100))
            {
                setMessage("2803", "域名联系人：通信地址 中文必须为1-100个字符");
                return false;
            }
            this.m_sStreetZH = sStreetZH;
            return true;
        }

        /// <summary>
        /// The only setter that changes its input: it trims first, then checks and stores the
        /// trimmed value. For example, " 12 " passes as "12" and getTrade returns "12", so
        /// surrounding spaces never count toward the 2–3 bound.
        /// </summary>
        public bool setTrade(string sTrade)
        {
            sTrade = sTrade.Trim();
            if (!Function.checkLength(sTrade, 2, 3))
            {
                setMessage("2823", "域名联系人：行业 编码必须为2-3个字符");
                return false;
            }
            this.m_sTrade = sTrade;
            return true;
        }
    }
}
