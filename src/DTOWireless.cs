/*
 * Holds one SMS contact as twenty private strings, each read by its own getter and written by its
 * own setter. No field depends on another, so the setters can be called in any order, and each
 * call replaces only its own value. The class derives from InitFactory but calls none of its
 * members.
 */
using DevKit.Core;

namespace DevKit.Interface
{
	/// <summary>
	/// The SMS web address's contact, sent by APIWireless.smsNew. The setters store the value as it
	/// is and return true.
	/// </summary>
	public class DTOWireless:InitFactory
	{
		/// <summary>
		/// Every field starts as null and stays null until its setter runs, so any getter can
		/// return null.
		/// </summary>
		private string m_sRegister;
		private string m_sOrganization;
		private string m_sPapersType;
		private string m_sPapersNumber;
		private string m_sAddress;
		private string m_sCity;
		private string m_sProvince;
		private string m_sPostcode;
		private string m_sName;
		private string m_sPhone;
		private string m_sFax;
		private string m_sEmail;
		private string m_sWebsite;
		private string m_sIndustry;
		private string m_sMode;
		private string m_sNature;
		private string m_sCapital;
		private string m_sKeyword;
		private string m_sMobile;
		private string m_sDuty;

		/// <summary>
		/// Each getter returns the stored reference as it is, with no default substituted for null.
		/// </summary>
		public string getRegister()
		{
			return m_sRegister;
		}
		public string getOrganization()
		{
			return m_sOrganization;
		}
		public string getPapersType()
		{
			return m_sPapersType;
		}
		public string getPapersNumber()
		{
			return m_sPapersNumber;
		}
		public string getAddress()
		{
			return m_sAddress;
		}
		public string getCity()
		{
			return m_sCity;
		}
		public string getProvince()
		{
			return m_sProvince;
		}
		public string getPostcode()
		{
			return m_sPostcode;
		}
		public string getName()
		{
			return m_sName;
		}
		public string getPhone()
		{
			return m_sPhone;
		}
		public string getFax()
		{
			return m_sFax;
		}
		public string getEmail()
		{
			return m_sEmail;
		}
		public string getWebsite()
		{
			return m_sWebsite;
		}
		public string getIndustry()
		{
			return m_sIndustry;
		}
		public string getMode()
		{
			return m_sMode;
		}
		public string getNature()
		{
			return m_sNature;
		}
		public string getCapital()
		{
			return m_sCapital;
		}
		public string getKeyword()
		{
			return m_sKeyword;
		}
		public string getMobile()
		{
			return m_sMobile;
		}
		public string getDuty()
		{
			return m_sDuty;
		}

		/// <summary>
		/// None of Function's rules are applied in any setter. Null, empty and over-long strings
		/// are all stored, and the bool result cannot be used to reject a value.
		/// </summary>
		public bool setRegister(string sRegister)
		{
			m_sRegister = sRegister;
			return true;
		}
		public bool setOrganization(string sOrganization)
		{
			m_sOrganization = sOrganization;
			return true;
		}
		public bool setPapersType(string sPapersType)
		{
			m_sPapersType = sPapersType;
			return true;
		}
		/// <summary>
		/// The number is kept as text, so leading zeros and letters are kept and no numeric check
		/// is made.
		/// </summary>
		public bool setPapersNumber(string sPapersNumber)
		{
			m_sPapersNumber = sPapersNumber;
			return true;
		}
		public bool setAddress(string sAddress)
		{
			m_sAddress = sAddress;
			return true;
		}
		public bool setCity(string sCity)
		{
			m_sCity = sCity;
			return true;
		}
		public bool setProvince(string sProvince)
		{
			m_sProvince = sProvince;
			return true;
		}
		public bool setPostcode(string sPostcode)
		{
			m_sPostcode = sPostcode;
			return true;
		}
		public bool setName(string sName)
		{
			m_sName = sName;
			return true;
		}
		/// <summary>
		/// The whole number is one string, with no region, area or extension parts split out.
		/// </summary>
		public bool setPhone(string sPhone)
		{
			m_sPhone = sPhone;
			return true;
		}
		public bool setFax(string sFax)
		{
			m_sFax = sFax;
			return true;
		}
		/// <summary>
		/// No address form is checked here, although Function.checkEmail holds that rule.
		/// </summary>
		public bool setEmail(string sEmail)
		{
			m_sEmail = sEmail;
			return true;
		}
		public bool setWebsite(string sWebsite)
		{
			m_sWebsite = sWebsite;
			return true;
		}
		public bool setIndustry(string sIndustry)
		{
			m_sIndustry = sIndustry;
			return true;
		}
		public bool setMode(string sMode)
		{
			m_sMode = sMode;
			return true;
		}
		public bool setNature(string sNature)
		{
			m_sNature = sNature;
			return true;
		}
		/// <summary>
		/// The capital is stored as a string, so no numeric range or unit is enforced.
		/// </summary>
		public bool setCapital(string sCapital)
		{
			m_sCapital = sCapital;
			return true;
		}
		public bool setKeyword(string sKeyword)
		{
			m_sKeyword = sKeyword;
			return true;
		}
		public bool setMobile(string sMobile)
		{
			m_sMobile = sMobile;
			return true;
		}
		public bool setDuty(string sDuty)
		{
			m_sDuty = sDuty;
			return true;
		}
	}
}
