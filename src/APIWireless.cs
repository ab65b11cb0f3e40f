/*
 * Wraps requests for an SMS name on top of InitFactory. Setters store product, name, quantity,
 * period and a contact record in fields. Each sms method builds a request under /boot/request with
 * setXML, sends it with sendServer and, for most of them, copies reply values back through
 * getContent on success. Callers set the fields a request needs first and read the getters
 * afterwards.
 */
using System.Xml;
using DevKit.Interface;

namespace DevKit.Core
{
public class APIWireless : InitFactory
{
	private int m_iPeriod;
	private int m_iQuantity;
	
	/// <summary>
	/// Null until setContactInfo or setContactAsp runs, since the constructor only creates
	/// oDTOWireless. smsNew therefore needs one of those calls first.
	/// </summary>
	private DTOWireless m_oDTOSMSContact;

	private string m_sCreationDate;
	private string m_sExpirationDate;
	private string m_sProduct;
	private string m_sSMSName;
	private string m_sStatus;

	/// <summary>
	/// Filled by callers and adopted as the contact by setContactAsp.
	/// </summary>
	public DTOWireless oDTOWireless;

	public APIWireless()
	{
		oDTOWireless = new DTOWireless();
	}
	
	public DTOWireless getContactAsp()
	{
		return m_oDTOSMSContact;
	}
	
	public DTOWireless getContactInfo()
	{
		return m_oDTOSMSContact;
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
	
	public string getProduct()
	{
		return m_sProduct;
	}
	
	public int getQuantity()
	{
		return m_iQuantity;
	}

	public string getSMSName()
	{
		return m_sSMSName;
	}

	public string getStatus()
	{
		return m_sStatus;
	}
	
	/// <summary>
	/// When oDTOWireless's checkMessage returns true, its code and text are copied into this
	/// object's message. The contact is still adopted and true returned.
	/// </summary>
	public bool setContactAsp()
	{
		if(oDTOWireless.checkMessage())
		{
			setMessage(oDTOWireless.getCode(),oDTOWireless.getMessage());
		}
		m_oDTOSMSContact = oDTOWireless;
		return true;
	}
	
	public bool setContactInfo(DTOWireless oSMSContact)
	{
		m_oDTOSMSContact = oSMSContact;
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
	/// Stores any int without a range check; setQuantity(int) does the same.
	/// </summary>
	public bool setPeriod(int iPeriod)
	{
		m_iPeriod = iPeriod;
		return true;
	}

	/// <summary>
	/// An empty string leaves m_iPeriod unchanged and still returns true. Other text goes to
	/// int.Parse, which throws FormatException for text such as 2y and OverflowException beyond the
	/// int range. setQuantity(string) behaves the same for m_iQuantity.
	/// </summary>
	public bool setPeriod(string sPeriod)
	{
		if(sPeriod != "") m_iPeriod = int.Parse(sPeriod);
		return true;
	}
	
	/// <summary>
	/// A failed length check records 5907, but the product is still stored; setSMSName does the
	/// same with 5906 and a 1 to 64 range.
	/// </summary>
	public bool setProduct(string sProduct)
	{
		if(!Function.checkLength(sProduct, 1, 20))
		{
			setMessage("5907","没有设置短信网址类型，长度为1-20");
		}
		m_sProduct = sProduct;
		return true;
	}
	
	public bool setQuantity(int iQuantity)
	{
		m_iQuantity = iQuantity;
		return true;
	}
	
	public bool setQuantity(string sQuan)
	{
		if(sQuan != "")
			m_iQuantity = int.Parse(sQuan);
		return true;
	}

	public bool setSMSName(string sSMSName)
	{
		if(!Function.checkLength(sSMSName, 1, 64))
		{
			setMessage("5906","没有设置短信网址名称,长度为1-64");
		}
		m_sSMSName = sSMSName;
		return true;
	}
	
	public bool setStatus(string sStatus)
	{
		m_sStatus = sStatus;
		return true;
	}

	/// <summary>
	/// On success only the name and product are read back, so quantity, period and the dates keep
	/// their local values.
	/// </summary>
	public bool smsCharge()
	{
		if(m_sProduct == "" || m_sSMSName == "" || m_iQuantity.ToString() == "")
		setMessage("5905" , "没有获取到短信网址充值必要参数");

		setXML("SMS_CHARGE", m_sProduct + m_sSMSName + m_iQuantity.ToString());
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.InnerText = m_sProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oSMSName = m_oXML.CreateElement("smsname");
		oSMSName.InnerText = m_sSMSName;
		oRequestNode.AppendChild(oSMSName);
		XmlElement oQuantity = m_oXML.CreateElement("quantity");
		oQuantity.InnerText = m_iQuantity.ToString();
		oRequestNode.AppendChild(oQuantity);
		if(sendServer())
		{
			m_sSMSName = getContent("/boot/result/smsname");
			m_sProduct = getContent("/boot/result/product");
			return true;
		}
		return false;
	}

	/// <summary>
	/// The name is overwritten from the reply before the status test. True comes back only when the
	/// status equals available exactly, with no trimming; any other status records 5902.
	/// </summary>
	public bool smsCheck()
	{
		if(m_sSMSName == "")
		setMessage("5901", "没有获取到检测短信网址必要参数");
		setXML("SMS_CHECK", m_sSMSName);
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oSMSName = m_oXML.CreateElement("smsname");
		oSMSName.InnerText = m_sSMSName;
		oRequestNode.AppendChild(oSMSName);
		if(sendServer())
		{
			m_sSMSName = getContent("/boot/result/smsname");
			if(getContent("/boot/result/status") == "available"){
				return true;
			}
			setMessage("5902", "短信网址不可以注册");
		}
	    return false;
	}
	
	//短信网址申请域名**********************************************
	public bool smsNew()
	{
		// Sends product, name, period and a contact of 20 elements, starting with register and
		// ending with duty. A missing period or product only records 5903, and the request is
		// still sent.
		if(m_sProduct == "" || m_sSMSName == "" || m_iPeriod.ToString() == "")
		setMessage("5903", "没有获取到短信网址注册必要参数");
		
		DTOWireless oSMSContact = getContactInfo();
		// The contact is read before the setXML key is built, because its paper number and
		// organization are part of that key.
		setXML("SMS_NEW", m_sProduct + m_sSMSName + m_iPeriod.ToString() + oSMSContact.getPapersNumber() + oSMSContact.getOrganization());
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.InnerText = m_sProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oSMSName = m_oXML.CreateElement("smsname");
		oSMSName.InnerText = m_sSMSName;
		oRequestNode.AppendChild(oSMSName);
		XmlElement oPeriod = m_oXML.CreateElement("period");
		oPeriod.InnerText = m_iPeriod.ToString();
		oRequestNode.AppendChild(oPeriod);

		XmlElement oContact = m_oXML.CreateElement("contact");
		XmlElement oChild = m_oXML.CreateElement("register");
		oChild.InnerText = oSMSContact.getRegister();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("organization");
		oChild.InnerText = oSMSContact.getOrganization();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("paperstype");
		oChild.InnerText = oSMSContact.getPapersType();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("papersnumber");
		oChild.InnerText = oSMSContact.getPapersNumber();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("street");
		oChild.InnerText = oSMSContact.getAddress();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("city");
		oChild.InnerText = oSMSContact.getCity();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("province");
		oChild.InnerText = oSMSContact.getProvince();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("postcode");
		oChild.InnerText = oSMSContact.getPostcode();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("name");
		oChild.InnerText = oSMSContact.getName();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("phone");
		oChild.InnerText = oSMSContact.getPhone();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("fax");
		oChild.InnerText = oSMSContact.getFax();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("email");
		oChild.InnerText = oSMSContact.getEmail();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("website");
		oChild.InnerText = oSMSContact.getWebsite();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("industry");
		oChild.InnerText = oSMSContact.getIndustry();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("mode");
		oChild.InnerText = oSMSContact.getMode();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("nature");
		oChild.InnerText = oSMSContact.getNature();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("capital");
		oChild.InnerText = oSMSContact.getCapital();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("keyword");
		oChild.InnerText = oSMSContact.getKeyword();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("mobile");
		oChild.InnerText = oSMSContact.getMobile();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("duty");
		oChild.InnerText = oSMSContact.getDuty();
		oContact.AppendChild(oChild);

		oRequestNode.AppendChild(oContact);
        if(sendServer())
		{
			m_sSMSName = getContent("/boot/result/smsname");
			m_sProduct = getContent("/boot/result/product");
			m_sCreationDate = getContent("/boot/result/creationdate");
			m_sExpirationDate = getContent("boot/result/expirationdate");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Nothing is read back on success, so the fields keep their values after removal.
	/// </summary>
	public bool smsRemove()
	{
		if(m_sProduct == "" || m_sSMSName == "")
		setMessage("5908" , "没有获取到删除短信网址必要参数");

		setXML("SMS_REMOVE", m_sProduct + m_sSMSName);

		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.InnerText = m_sProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oSMSName = m_oXML.CreateElement("smsname");
		oSMSName.InnerText = m_sSMSName;
		oRequestNode.AppendChild(oSMSName);

		if(sendServer())
		{
			return true;
		}
		return false;
	}

	//续费一个短信网址
	public bool smsRenew()
	{
		// On success the name, product and expiration date are read back, while the creation date
		// keeps its earlier value.
		if(m_sProduct == "" || m_sSMSName == "" || m_iPeriod.ToString() == "")
		setMessage("5904", "没有获取到短信网址续费必要参数");
		
		setXML("SMS_RENEW", m_sProduct + m_sSMSName + m_iPeriod.ToString());
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.InnerText = m_sProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oSMSName = m_oXML.CreateElement("smsname");
		oSMSName.InnerText = m_sSMSName;
		oRequestNode.AppendChild(oSMSName);
		XmlElement oPeriod = m_oXML.CreateElement("period");
		oPeriod.InnerText = m_iPeriod.ToString();
		oRequestNode.AppendChild(oPeriod);
		if(sendServer())
		{
			m_sSMSName = getContent("/boot/result/smsname");
			m_sProduct = getContent("/boot/result/product");
			m_sExpirationDate = getContent("/boot/result/expirationdate");
			return true;
		}
		return false;
	}
}
}
