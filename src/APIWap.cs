/*
 * Holds the state of one WAP account and turns it into server calls that check, open, renew,
 * change and remove WAP service and its plugins, with DTOWap carrying the customer contact data.
 * Callers first fill the fields through the set methods, and fill the contact through oDTOWap plus
 * setContactAsp or through setContactInfo. Each action then checks its required fields, calls
 * setXML, appends elements under /boot/request of m_oXML and calls sendServer. On success several
 * actions overwrite the stored user name, dates, plugin or cipher from the reply, so the getters
 * then report server values.
 */
using System;
using System.Xml;


namespace DevKit.Core
{
	public class APIWap:InitFactory
	{
		public APIWap()
		{
			// These are two separate DTOWap objects. oDTOWap is for callers to fill, while
			// m_oDTOWapContact is what wapNew reads until setContactAsp or setContactInfo replaces
			// it.
			m_oDTOWapContact = new DTOWap();
			oDTOWap = new DTOWap();
		}

#region 成员变量

		/// <summary>
		/// 产品年限
		/// </summary>
		private int m_iPeriod;
		
		/// <summary>
		/// addWap时候的客户资料
		/// </summary>
		private DTOWap m_oDTOWapContact;

		/// <summary>
		/// Wap管理密码
		/// </summary>
		private string m_sCipher;

		/// <summary>
		/// Wap创建时间
		/// </summary>
		private string m_sCreationDate;

		/// <summary>
		/// Wap过期时间
		/// </summary>
		private string m_sExpirationDate;

		/// <summary>
		/// Wap插件
		/// </summary>
		private string m_sPlugin;

		/// <summary>
		/// Wap产品名称
		/// </summary>
		private string m_sProduct;

		/// <summary>
		/// Wap客户帐号
		/// </summary>
		private string m_sUserName;

		/// <summary>
		/// Wap/插件购买数量
		/// </summary>
		private string m_sValue;
		#endregion


		/// <summary>
		/// 立即设置Contact
		/// </summary>
		public DTOWap oDTOWap;




		public string getCipher()
		{
			return m_sCipher;
		}
		/// <summary>
		/// getContactAsp and getContactInfo both return the same contact object.
		/// </summary>
		public DTOWap getContactAsp()
		{
			return m_oDTOWapContact;
		}
		public DTOWap getContactInfo()
		{
			return m_oDTOWapContact;
		}
		public string getCreationDate()
		{
			return m_sCreationDate;
		
		}
		public string getExpirationDate()
		{
			return m_sExpirationDate;
		}
		public int getPeriod()
		{
			return m_iPeriod;
		}
		public string getPlugin()
		{
			return m_sPlugin;
		}
		public string getProduct()
		{
			return m_sProduct;
		}
		public string getUserName()
		{
			return m_sUserName;
		}
		public string getValue()
		{
			return m_sValue;
		}

		public bool setCipher(string sCipher)
		{
			m_sCipher = sCipher;
			return true;
		}
		/// <summary>
		/// The contact becomes oDTOWap by reference, so later changes to oDTOWap still reach
		/// wapNew. When oDTOWap.checkMessage() is true, its code and message are first copied here
		/// with setMessage, yet the method still returns true.
		/// </summary>
		public bool setContactAsp()
		{
			if (oDTOWap.checkMessage())
				setMessage(oDTOWap.getCode(),oDTOWap.getMessage());
			m_oDTOWapContact = oDTOWap;
			return true;
		}

		public bool setContactInfo(DTOWap oWapContact)
		{
			m_oDTOWapContact = oWapContact;
			return true;
		}
		public bool setCreationDate(string sCreationDate)
		{
			m_sCreationDate = sCreationDate;
			return true;
		}	
		public bool setExpirationDate(string sExpirationDate)
		{
			m_sExpirationDate = sExpirationDate;
			return true;
		}	
		/// <summary>
		/// The value's decimal text, such as "3" for 3 or "-5" for -5, is passed to
		/// Function.checkLength with bounds 1 and 11. On refusal the stored period is kept
		/// unchanged.
		/// </summary>
		public bool setPeriod(int iPeriod)
		{
			if(!Function.checkLength(iPeriod.ToString(),1,11))
			{
				setMessage("6905","产品年限不符合要求，长度范围为1-11");
				return false;
			}
			m_iPeriod = iPeriod;
			return true;
		}
		public bool setPeriod(string sPeriod)
		{
			// Text of 1-11 characters that is not an Int32 is refused with 6905 as well.
			int iPeriod;
			if(!Function.checkLength(sPeriod,1,11) || !Int32.TryParse(sPeriod, out iPeriod))
			{
				setMessage("6905","产品年限不符合要求，长度范围为1-11");
				return false;
			}
			m_iPeriod = iPeriod;
			return true;
		}
		/// <summary>
		/// A refused plugin name leaves m_sPlugin as it was and returns false.
		/// </summary>
		public bool setPlugin(string sPlugin)
		{
			if(!Function.checkLength(sPlugin,1,20))
			{
				setMessage("6906","插件名称不符合要求，长度范围为1-20");
				return false;
			}
			m_sPlugin = sPlugin;
			return true;
		}

		/// <summary>
		/// Unlike setPlugin and setUserName, a failed check here records 6904 but still stores the
		/// product and returns true, so callers must look at the recorded message.
		/// </summary>
		public bool setProduct(string sProduct)
		{
			if(!Function.checkLength(sProduct,1,20))
				setMessage("6904","产品类型不符合要求，长度范围为1-20");

			m_sProduct = sProduct;
			return true;
		}


		public bool setUserName(string sName)
		{
			if(!Function.checkLength(sName,1,30))
			{
				setMessage("6902","注册名称不符合要求，长度范围为1-30");
				return false;
			}

			m_sUserName = sName;
			return true;
		}

		/// <summary>
		/// The literal text NULL is stored as "0", and any other value, empty included, is kept as
		/// given. wapNew sends it as the value attribute of the property element.
		/// </summary>
		public bool setValue(string sValue)
		{
			if (sValue == "NULL")m_sValue = "0";else m_sValue = sValue;
			return true;
		}

		/// <summary>
		/// WAP权限查询
		/// </summary>
		public bool wapCheck()
		{
			// An empty user name records 6907 and stops the call.
			if (m_sUserName == ""){setMessage("6907","没有获取到注册名称username");return false;}

			// The user name is both the setXML argument and the only request element.
			setXML("WAP_CHECK",m_sUserName);

			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("username");
			xTemp.InnerText = m_sUserName;		

			xRequest.AppendChild(xTemp);

			// A failed send is reported with 6901 and returns false.
			if(sendServer())return true;

			setMessage("6901","wap不可以购买");
			return false;

		}

		/// <summary>
		/// 开通WAP服务(WAP开户)
		/// </summary>
		public bool wapNew()
		{
			// The contact comes from m_oDTOWapContact, so setContactAsp or setContactInfo must run
			// first for caller data to be sent. Organization is the only contact field checked
			// here.
			DTOWap oWapContact = getContactInfo();
			string sOrganization = oWapContact.getOrganization();

			if(m_sUserName == "" || m_sProduct == "" || sOrganization == "" || m_iPeriod.ToString() == "")
			{
				setMessage("6908","没有获取到开通WAP必要的参数");
				return false;
			}

			// The setXML argument joins user name, product, period and organization, so abc, p1, 2
			// and Org give abcp12Org.
			setXML("WAP_NEW",m_sUserName + m_sProduct + m_iPeriod.ToString() + sOrganization);

			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("username");
			xTemp.InnerText = m_sUserName;		

			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("product");
			xTemp.InnerText = m_sProduct;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("period");
			xTemp.InnerText = m_iPeriod.ToString();
			xRequest.AppendChild(xTemp);
			
			// The contact element holds mobile, organization and property, then keyword, address,
			// city, province, manager, postcode, the phone parts, the fax parts and email, in the
			// order of these append calls.
			xTemp = m_oXML.CreateElement("contact");
			XmlElement xSubTemp = m_oXML.CreateElement("mobile");
			xSubTemp.InnerText = oWapContact.getMobile();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("organization");
			xSubTemp.InnerText = oWapContact.getOrganization();
			xTemp.AppendChild(xSubTemp);

			// The property element carries m_sValue as its value attribute and groups trade,
			// subtrade, mode, nature and scale as children.
			xSubTemp = m_oXML.CreateElement("property");
			xSubTemp.SetAttribute("value",m_sValue);

			XmlElement xSubSubTemp = m_oXML.CreateElement("trade");
			xSubSubTemp.InnerText = oWapContact.getTrade();
			xSubTemp.AppendChild(xSubSubTemp);

			xSubSubTemp = m_oXML.CreateElement("subtrade");
			xSubSubTemp.InnerText = oWapContact.getSubtrade();
			xSubTemp.AppendChild(xSubSubTemp);

			xSubSubTemp = m_oXML.CreateElement("mode");
			xSubSubTemp.InnerText = oWapContact.getMode();
			xSubTemp.AppendChild(xSubSubTemp);

			xSubSubTemp = m_oXML.CreateElement("nature");
			xSubSubTemp.InnerText = oWapContact.getNature();
			xSubTemp.AppendChild(xSubSubTemp);

			xSubSubTemp = m_oXML.CreateElement("scale");
			xSubSubTemp.InnerText = oWapContact.getScale();
			xSubTemp.AppendChild(xSubSubTemp);

			// property is attached only after its five children are added, which places it right
			// after organization.
			xTemp.AppendChild(xSubTemp);
			

			xSubTemp = m_oXML.CreateElement("keyword");
			xSubTemp.InnerText = oWapContact.getKeyword();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("address");
			xSubTemp.InnerText = oWapContact.getAddress();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("city");
			xSubTemp.InnerText = oWapContact.getCity();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("province");
			xSubTemp.InnerText = oWapContact.getProvince();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("manager");
			xSubTemp.InnerText = oWapContact.getManager();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("postcode");
			xSubTemp.InnerText = oWapContact.getPostcode();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("phoneregioncode");			
			xSubTemp.InnerText = oWapContact.getPhoneRegionCode();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("phoneareacode");
			xSubTemp.InnerText = oWapContact.getPhoneAreaCode();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("phonenumber");
			xSubTemp.InnerText = oWapContact.getPhoneNumber();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("phoneext");
			xSubTemp.InnerText = oWapContact.getPhoneExt();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("faxregioncode");
			xSubTemp.InnerText = oWapContact.getFaxRegionCode();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("faxareacode");
			xSubTemp.InnerText = oWapContact.getFaxAreaCode();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("faxnumber");
			xSubTemp.InnerText = oWapContact.getFaxNumber();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("faxext");
			xSubTemp.InnerText = oWapContact.getFaxExt();
			xTemp.AppendChild(xSubTemp);

			xSubTemp = m_oXML.CreateElement("email");
			xSubTemp.InnerText = oWapContact.getEmail();
			xTemp.AppendChild(xSubTemp);
			// contact is attached to the request only once all of its children exist.
			xRequest.AppendChild(xTemp);

			if(!sendServer()) return false;
			// On success the stored user name, dates and cipher are replaced with the reply's
			// values, which the getters then return.
			m_sUserName = getContent("/boot/result/username");
			m_sExpirationDate = getContent("boot/result/expirationdate");
			m_sCreationDate = getContent("/boot/result/creationdate");
			m_sCipher = getContent("/boot/result/password");
			return true;
		}

		/// <summary>
		/// 开通WAP插件授权
		/// </summary>
		public bool wapPlugNew()
		{
			// Opening a plugin needs the user name and the plugin; without them, code 6912 is
			// recorded.
			if(m_sUserName == "" || m_sPlugin == "" || m_iPeriod.ToString() == "")
			{
				setMessage("6912","没有获取到开通WAP插件必要的参数");
				return false;
			}

			// The setXML argument joins user name, plugin and period, so abc, wx and 1 give
			// abcwx1.
			setXML("WAP_PLUG_NEW",m_sUserName + m_sPlugin + m_iPeriod.ToString());

			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("username");
			xTemp.InnerText = m_sUserName;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("plugin");
			xTemp.InnerText = m_sPlugin;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("period");
			xTemp.InnerText = m_iPeriod.ToString();
			xRequest.AppendChild(xTemp);

			if(!sendServer())return false;
			// The reply overwrites the user name, the plugin and both dates.
			m_sUserName = getContent("/boot/result/username");
			m_sPlugin = getContent("/boot/result/plugin");
			m_sExpirationDate = getContent("/boot/result/expirationdate");
			m_sCreationDate = getContent("/boot/result/creationdate");
			return true;

		}

		/// <summary>
		/// 删除WAP插件授权
		/// </summary>
		private bool wapPlugRemove()
		{
			// Removal sends only the user name and plugin, with no period.
			if(m_sUserName == "" || m_sPlugin == "")
			{
				setMessage("6914","没有获取到删除WAP插必要的参数");
				return false;
			}

			setXML("WAP_PLUG_REMOVE",m_sUserName + m_sPlugin);

			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("username");
			xTemp.InnerText = m_sUserName;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("plugin");
			xTemp.InnerText = m_sPlugin;
			xRequest.AppendChild(xTemp);

			if(!sendServer())return false;

			return true;
			
		}

		/// <summary>
		/// WAP插件续费
		/// </summary>
		public bool wapPlugRenew()
		{
			if(m_sUserName == "" || m_sPlugin == "" || m_iPeriod.ToString() == "")
			{
				setMessage("6913","没有获取到续费WAP插件必要的参数");
				return false;
			}

			setXML("WAP_PLUG_RENEW",m_sUserName + m_sPlugin + m_iPeriod.ToString());

			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("username");
			xTemp.InnerText = m_sUserName;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("plugin");
			xTemp.InnerText = m_sPlugin;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("period");
			xTemp.InnerText = m_iPeriod.ToString();
			xRequest.AppendChild(xTemp);

			if(!sendServer())return false;

			// Renewal refreshes the user name, plugin and expiration date, while the creation date
			// keeps its earlier value.
			m_sUserName = getContent("/boot/result/username");
			m_sPlugin = getContent("/boot/result/plugin");
			m_sExpirationDate = getContent("/boot/result/expirationdate");
			return true;
			
		}
		/// <summary>
		/// WAP删除  开发商内部使用
		/// </summary>
		private bool wapRemove()
		{
			// Only the user name is required, and it is the only element sent.
			if(m_sUserName == "")
			{
				setMessage("6911","没有获取到WAP删除必要的参数");
				return false;
			}

			setXML("WAP_REMOVE",m_sUserName);

			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("username");
			xTemp.InnerText = m_sUserName;
			xRequest.AppendChild(xTemp);

			if(!sendServer()) return false;
			return true;
		}

		/// <summary>
		/// WAP续费
		/// </summary>
		public bool wapRenew()
		{
			if(m_sUserName == "" || m_iPeriod.ToString() == "")
			{
				setMessage("6910","没有获取到WAP续费必要的参数");
				return false;
			}

			// The setXML argument is the user name followed by the period, so abc and 2 give abc2.
			setXML("WAP_RENEW",m_sUserName + m_iPeriod.ToString());

			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("username");
			xTemp.InnerText = m_sUserName;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("period");
			xTemp.InnerText = m_iPeriod.ToString();
			xRequest.AppendChild(xTemp);

			if(!sendServer())return false;
			
			// Only the user name and expiration date are refreshed from the reply.
			m_sUserName = getContent("/boot/result/username");
			m_sExpirationDate = getContent("boot/result/expirationdate");
			return true;
		}
		/// <summary>
		/// WAP变更
		/// </summary>
		public bool wapUpdate()
		{
			// Only user name and product are checked. The stored period is sent as well, and it is
			// 0 if no setPeriod call succeeded.
			if(m_sUserName == "" || m_sProduct == "")
			{
				setMessage("6909","没有获取到WAP变更必要的参数");
				return false;
			}
		
			// The setXML argument joins user name, product and period, so abc, p2 and 1 give
			// abcp21.
			setXML("WAP_UPDATE",m_sUserName + m_sProduct + m_iPeriod.ToString());

			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("username");
			xTemp.InnerText = m_sUserName;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("product");
			xTemp.InnerText = m_sProduct;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("period");
			xTemp.InnerText = m_iPeriod.ToString();
			xRequest.AppendChild(xTemp);

			if(!sendServer())return false;

			// The reply refreshes the user name and expiration date.
			m_sUserName = getContent("/boot/result/username");
			m_sExpirationDate = getContent("boot/result/expirationdate");

			return true;
		}


	}

	/// <summary>
	/// WAP的客户资料
	/// </summary>	
	public class DTOWap:InitFactory
	{
		/// <summary>
		/// 地址
		/// </summary>
		private string m_sAddress;

		/// <summary>
		/// 城市
		/// </summary>
		private string m_sCity;

		/// <summary>
		/// 电子邮箱
		/// </summary>
		private string m_sEmail;

		/// <summary>
		/// 传真区号
		/// </summary>
		private string m_sFaxAreaCode;
		
		/// <summary>
		/// These hold the fax extension, number and region code. Only the number is checked, and
		/// only the region code gets a default.
		/// </summary>
		private string m_sFaxExt;
		private string m_sFaxNumber;
		private string m_sFaxRegionCode;

		/// <summary>
		/// 关键词
		/// </summary>
		private string m_sKeyword;

		/// <summary>
		/// 负责人
		/// </summary>
		private string m_sManager;

		/// <summary>
		/// 手机号码
		/// </summary>
		private string m_sMobile;

		/// <summary>
		/// 经营方式
		/// </summary>
		private string m_sMode;

		/// <summary>
		/// 公司性质
		/// </summary>
		private string m_sNature;

		/// <summary>
		/// 单位名称
		/// </summary>
		private string m_sOrganization;

		/// <summary>
		/// 电话区号
		/// </summary>
		private string m_sPhoneAreaCode;
		/// <summary>
		/// These hold the phone extension, number and region code, handled like their fax
		/// counterparts.
		/// </summary>
		private string m_sPhoneExt;
		private string m_sPhoneNumber;
		private string m_sPhoneRegionCode;

		/// <summary>
		/// 邮政编码
		/// </summary>
		private string m_sPostcode;

		/// <summary>
		/// 注册类型
		/// </summary>
		private string m_sProperty;

		/// <summary>
		/// 省份
		/// </summary>
		private string m_sProvince;

		/// <summary>
		/// 公司规模
		/// </summary>
		private string m_sScale;

		/// <summary>
		/// 子行业
		/// </summary>
		private string m_sSubtrade;

		/// <summary>
		/// 行业
		/// </summary>
		private string m_sTrade;
		public string getAddress()
		{
			return m_sAddress;
		}
		public string getCity()
		{
			return m_sCity;
		}
		public string getEmail()
		{
			return m_sEmail;
		}
		public string getFaxAreaCode()
		{
			return m_sFaxAreaCode;
		}
		public string getFaxExt()
		{
			return m_sFaxExt;
		}
		public string getFaxNumber()
		{
			return m_sFaxNumber;
		}
		public string getFaxRegionCode()
		{
			return m_sFaxRegionCode;
		}
		public string getKeyword()
		{
			return m_sKeyword;
		}
		public string getManager()
		{
			return m_sManager;
		}
		public string getMobile()
		{
			return m_sMobile;
		}
		public string getMode()
		{
			return m_sMode;
		}
		public string getNature()
		{
			return m_sNature;
		}
		public string getOrganization()
		{
			return m_sOrganization;
		}
		public string getPhoneAreaCode()
		{
			return m_sPhoneAreaCode;
		}
		public string getPhoneExt()
		{
			return m_sPhoneExt;
		}
		public string getPhoneNumber()
		{
			return m_sPhoneNumber;
		}
		public string getPhoneRegionCode()
		{
			return m_sPhoneRegionCode;
		}
		public string getPostcode()
		{
			return m_sPostcode;
		}
		public string getProperty()
		{
			return m_sProperty;
		}
		public string getProvince()
		{
			return m_sProvince;
		}
		public string getScale()
		{
			return m_sScale;
		}
		public string getSubtrade()
		{
			return m_sSubtrade;
		}
		public string getTrade()
		{
			return m_sTrade;
		}

		/// <summary>
		/// Like most DTOWap setters, a failed check records a message but the value is still stored
		/// and true returned. setMobile and the area-code and extension setters store without any
		/// check.
		/// </summary>
		public bool setAddress(string sStreet)
		{
			if (!Function.checkLength(sStreet,1,200))
				setMessage("6811","地址信息不符合要求，长度范围为1-200个字符");
			m_sAddress = sStreet;
			return true;

		}

		public bool setCity(string sCity)
		{
			if (!Function.checkLength(sCity,1,20))
				setMessage("6810","城市不符合要求，长度范围为1-20个字符");
			m_sCity = sCity;
			return true;
		}

		public bool setEmail(string sEmail)
		{
			// Function.checkEmail decides validity, and 6816 is recorded on failure.
			if(!Function.checkEmail(sEmail))
				setMessage("6816","联系人邮箱不合法");
			m_sEmail = sEmail;
			return true;
		}

		public bool setFaxAreaCode(string sFaxAreaCode)
		{
			m_sFaxAreaCode = sFaxAreaCode;
			return true;
		}

		public bool setFaxExt(string sFaxExt)
		{
			m_sFaxExt = sFaxExt;
			return true;
		}

		public bool setFaxNumber(string sFaxNumber)
		{
			// Fax and phone numbers use Function.checkNumber with bounds 1 and 10 instead of
			// checkLength.
			if(!Function.checkNumber(sFaxNumber,1,10))
				setMessage("6815","传真号码不符合要求，长度范围为1-10个字符");
			m_sFaxNumber = sFaxNumber;
			return true;
		}

		public bool setFaxRegionCode(string sFaxRegionCode)
		{
			// An empty fax region code becomes 86, and setPhoneRegionCode does the same for the
			// phone region code.
			if (sFaxRegionCode == "")sFaxRegionCode="86";
			m_sFaxRegionCode = sFaxRegionCode;
			return true;
		}

		public bool setKeyword(string sKeyword)
		{
			if(!Function.checkLength(sKeyword,1,30))
				setMessage("6808","关键词不符合要求，长度范围为1-30个字符");
			m_sKeyword = sKeyword;
			return true;
		}

		public bool setManager(string sManager)
		{
			if(!Function.checkLength(sManager,1,10))
				setMessage("6813","负责人不符合要求，长度范围为1-10个字符");
			m_sManager = sManager;
			return true;
		}

		public bool setMobile(string sMobile)
		{
			m_sMobile = sMobile;
			return true;
		}

		public bool setMode(string sMode)
		{
			if(!Function.checkLength(sMode,1,32))
				setMessage("6805","经营方式不符合要求，长度范围为1-32个字符");
			m_sMode = sMode;
			return true;
		}

		public bool setNature(string sNature)
		{
			if(!Function.checkLength(sNature,1,32))
				setMessage("6806","公司性质不符合要求，长度范围为1-32个字符");
			m_sNature = sNature;
			return true;
		}

		/// <summary>
		/// Organization is the only contact field that wapNew requires to be non-empty.
		/// </summary>
		public bool setOrganization(string sOrganization)
		{
			if(!Function.checkLength(sOrganization,1,80))
				setMessage("6801","单位名称不符合要求，长度范围为1-80个字符");
			m_sOrganization = sOrganization;
			return true;
		}

		public bool setPhoneAreaCode(string sPhoneAreaCode)
		{

			m_sPhoneAreaCode = sPhoneAreaCode;
			return true;
		}

		public bool setPhoneExt(string sPhoneExt)
		{
			m_sPhoneExt = sPhoneExt;
			return true;
		}

		public bool setPhoneNumber(string sPhoneNumber)
		{
			if(!Function.checkNumber(sPhoneNumber,1,10))
				setMessage("6814","电话号码不符合要求，长度范围为1-10个字符");
			m_sPhoneNumber = sPhoneNumber;
			return true;
		}

		public bool setPhoneRegionCode(string sPhoneRegionCode)
		{
			if ( sPhoneRegionCode == "")sPhoneRegionCode = "86";

			m_sPhoneRegionCode = sPhoneRegionCode;
			return true;
		}

		public bool setPostcode(string sPostcode)
		{
			// The postcode check passes bounds 1 and 6 to Function.checkLength and records 6812 on
			// failure.
			if(!Function.checkLength(sPostcode,1,6))
				setMessage("6812","邮政编码不符合要求，长度范围为1-6个字符");
			m_sPostcode = sPostcode;
			return true;
		}

		public bool setProperty(string sProperty)
		{
			if(!Function.checkLength(sProperty,1,10))
				setMessage("6802","注册类型不符合要求，长度范围为1-10个字符");
			m_sProperty = sProperty;
			return true;
		}

		public bool setProvince(string sProvince)
		{
			if(!Function.checkLength(sProvince,1,10))
				setMessage("6809","省份不符合要求，长度范围为1-10个字符");
			m_sProvince = sProvince;
			return true;
		}

		public bool setScale(string sScale)
		{
			if(!Function.checkLength(sScale,1,32))
				setMessage("6807","公司规模不符合要求，长度范围为1-32个字符");
			m_sScale  = sScale;
			return true;
		}

		public bool setSubtrade(string sSubtrade)
		{
			if(!Function.checkLength(sSubtrade,1,20))
				setMessage("6804","子行业名称不符合要求，长度范围为1-20个字符");
			m_sSubtrade = sSubtrade;
			return true;
		}

		public bool setTrade(string sTrade)
		{
			if(!Function.checkLength(sTrade,1,20))
				setMessage("6803","行业名称不符合要求，长度范围为1-20个字符");
			m_sTrade = sTrade;
			return true;
		}
	}
}
