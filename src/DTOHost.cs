/*
 * Holds host contact details, each behind a getter and a setter. Every setter checks its input
 * with a Function helper and records a code from 3801 to 3810 through setMessage on failure. It
 * then stores the value anyway and returns true, so callers learn of bad input only from the
 * recorded message.
 */
namespace DevKit.Core
{
	public class DTOHost:InitFactory
	{
		/// <summary>
		/// 联系地址
		/// </summary>
		private string m_sAddress;

		/// <summary>
		/// 所在城市
		/// </summary>
		private string m_sCity;

		/// <summary>
		/// 所在国家
		/// </summary>
		private string m_sCountry;

		/// <summary>
		/// 电子邮箱
		/// </summary>
		private string m_sEmail;

		/// <summary>
		/// 传真
		/// </summary>
		private string m_sFax;

		/// <summary>
		/// 联系人名称
		/// </summary>
		private string m_sName;

		/// <summary>
		/// 单位名称
		/// </summary>

		private string m_sOrganization;

		/// <summary>
		/// 联系电话
		/// </summary>

		private string m_sPhone;

		/// <summary>
		/// 邮政编码
		/// </summary>

		private string m_sPostcode;

		/// <summary>
		/// 所在省份
		/// </summary>

		private string m_sProvince;

		public string getAddress()
		{
			return m_sAddress;
		}
		public string getCity()
		{
			return m_sCity;
		}
		public string getCountry()
		{
			return m_sCountry;
		}
		public string getEmail()
		{
			return m_sEmail;
		}
		public string getFax()
		{
			return m_sFax;
		}
		public string getName()
		{
			return m_sName;
		}
		public string getOrganization()
		{
			return m_sOrganization;
		}
		public string getPhone()
		{
			return m_sPhone;
		}
		public string getPostcode()
		{
			return m_sPostcode;
		}
		public string getProvince()
		{
			return m_sProvince;
		}


		/// <summary>
		/// The street text is checked against bounds 1 and 100, half of DTOWap's address limit.
		/// </summary>
		public bool setAddress(string sStreet)
		{
			if (!Function.checkLength(sStreet,1,100))
				setMessage("3804","联系人街道名称不符合要求，长度范围为1-100个字符");
			m_sAddress = sStreet;
			return true;
		}
		public bool setCity(string sCity)
		{
			if(!Function.checkLength(sCity,1,20))
				setMessage("3803","联系人城市不符合要求，长度范围为1-20个字符");
			m_sCity = sCity;
			return true;
		}
		/// <summary>
		/// Country and province are checked against bounds 1 and 2, much tighter than DTOWap's
		/// province limit of 10.
		/// </summary>
		public bool setCountry(string sCountry)
		{
			if(!Function.checkLength(sCountry,1,2))
				setMessage("3809","联系人国家信息不符合要求，长度范围为1-2个字符");
			m_sCountry = sCountry;
			return true;
		}
		public bool setEmail(string sEmail)
		{
			// Email validity is left to Function.checkEmail.
			if(!Function.checkEmail(sEmail))
				setMessage("3810","联系人邮箱不合法");
			m_sEmail = sEmail;
			return true;
		}
		public bool setFax(string sFax)
		{
			if(!Function.checkLength(sFax,1,30))
				setMessage("3808","联系人传真号码不符合要求，长度范围为1-30个字符");
			m_sFax = sFax;
			return true;
		}
		public bool setName(string sName)
		{
			if(!Function.checkLength(sName,1,20))
				setMessage("3806","联系人单位负责人不符合要求，长度范围为1-20个字符");
			m_sName = sName;
			return true;
		}

		public bool setOrganization(string sOrganization)
		{
			if(!Function.checkLength(sOrganization,1,80))
				setMessage("3801","联系人单位名称不符合要求，长度范围为1-80个字符");
			m_sOrganization = sOrganization;
			return true;
		}
		public bool setPhone(string sPhone)
		{
			if(!Function.checkLength(sPhone,1,30))
				setMessage("3807","联系人电话号码不符合要求，长度范围为1-30个字符");
			m_sPhone = sPhone;
			return true;
		}
		/// <summary>
		/// The postcode uses checkNumber with bounds 1 and 10, while the other bounded fields here
		/// use checkLength.
		/// </summary>
		public bool setPostcode(string sPostcode)
		{
			if(!Function.checkNumber(sPostcode,1,10))
				setMessage("3805","联系人邮政编码不符合要求，长度范围为1-10且为数字");
			m_sPostcode = sPostcode;
			return true;
		}
		public bool setProvince(string sProvince)
		{
			if(!Function.checkLength(sProvince,1,2))
				setMessage("3802","联系人省份不符合要求，长度范围为1-2个字符");
			m_sProvince = sProvince;
			return true;
		}

	}
}
