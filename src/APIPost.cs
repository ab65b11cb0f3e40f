/*
 * Wraps a set of mail-service requests for one domain on top of InitFactory. Setters store and
 * check product, quantity, domain, group, period and a contact record in fields. Each post method
 * calls setXML with an operation name, appends elements under /boot/request of m_oXML and calls
 * sendServer; when that returns true, most of them copy reply values read with getContent back
 * into the same fields. Callers therefore set the values a request needs before calling it and
 * read the getters afterwards.
 */
using System;
using DevKit.Interface;
using System.Xml;

namespace DevKit.Core
{
public class APIPost : InitFactory
{
	private int m_iPeriod;

	private int m_iQuantity;

	/// <summary>
	/// Contact record that postNew and postSetContact send and postGetContact replaces. The
	/// constructor makes it non-null, so those methods can call its getters before any contact has
	/// been set.
	/// </summary>
	private DTOPost m_oPostContact;

	private string m_sCipher;

	private string m_sCreationDate;

	private string m_sDomain;

	private string m_sExpirationDate;

	private string m_sGroup;

	private string m_sProduct;

	private string m_sStatus;

	/// <summary>
	/// Public contact record that callers fill in directly. It is separate from m_oPostContact
	/// until setContactAsp adopts it.
	/// </summary>
	public DTOPost oDTOPost;

	public APIPost()
	{
		m_oPostContact = new DTOPost();
		oDTOPost = new DTOPost();
	}
	
	public string getCipher()
	{
		return m_sCipher;
	}
	
	/// <summary>
	/// Returns the same field as getContactInfo, so both show whichever contact setContactAsp,
	/// setContactInfo or postGetContact stored last.
	/// </summary>
	public DTOPost getContactAsp()
	{
		return m_oPostContact;
	}
	
	public DTOPost getContactInfo()
	{
		return m_oPostContact;
	}
	
	public string getCreationDate()
	{
		return m_sCreationDate;
	}
	
	public string getDomain()
	{
		return m_sDomain;
	}
	
	public string getExpirationDate()
	{
		return m_sExpirationDate;
	}
	
	public string getGroup()
	{
		return m_sGroup;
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
	
	public string getStatus()
	{
		return m_sStatus;
	}
	
	/// <summary>
	/// An empty domain only records 4907; the request is still built and sent. The replied domain
	/// is stored again through setDomain, which may record 4904. True comes back only when the
	/// trimmed status is exactly available; any other status records 4901. A failed sendServer
	/// returns false with no message set here.
	/// </summary>
	public bool postCheck()
	{
		if(m_sDomain == "") setMessage("4907", "没有获取到要绑定的域名");
		setXML("POST_CHECK", m_sDomain);
		// The elements are appended to the /boot/request node of m_oXML after setXML has run, and
		// sendServer is called only once the request is complete.
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oDomain = m_oXML.CreateElement("domainname");
		oDomain.InnerText = m_sDomain;
		oRequestNode.AppendChild(oDomain);
		if(sendServer())
		{
			setDomain(getContent("/boot/result/domainname"));
			if(getContent("/boot/result/status").Trim() == "available")
			{
				return true;
			}
			setMessage("4901","域名不可以绑定");
		}
		return false;
	}
	
	/// <summary>
	/// On success a fresh DTOPost is filled from /boot/result/contact, with street going into the
	/// address, and it replaces the held contact through setContactInfo. A later postSetContact or
	/// postNew sends this record unless the caller changes it. On failure the held contact stays as
	/// it was.
	/// </summary>
	public bool postGetContact()
	{		
		if(m_sProduct == "" || m_iQuantity.ToString() == "" || m_sDomain == "")
		setMessage("4912", "没有获取到获取邮局联系人信息必要的参数");
		// The second setXML argument is the request values joined without separators; for example,
		// product mail, quantity 5 and domain a.cn give mail5a.cn.
		setXML("POST_GET_CONTACT", m_sProduct + m_iQuantity.ToString() + m_sDomain);
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.InnerText = m_sProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oQuantity = m_oXML.CreateElement("quantity");
		oQuantity.InnerText = m_iQuantity.ToString();
		oRequestNode.AppendChild(oQuantity);
		XmlElement oDomain = m_oXML.CreateElement("domainname");
		oDomain.InnerText = m_sDomain;
		oRequestNode.AppendChild(oDomain);
		if(sendServer())
		{	
			DTOPost oPostContact = new DTOPost();
			oPostContact.setOrganization(getContent("/boot/result/contact/organization"));
			oPostContact.setAddress(getContent("/boot/result/contact/street"));
			oPostContact.setCity(getContent("/boot/result/contact/city"));
			oPostContact.setProvince(getContent("/boot/result/contact/province"));
			oPostContact.setCountry(getContent("/boot/result/contact/country"));
			oPostContact.setPostcode(getContent("/boot/result/contact/postcode"));
			oPostContact.setName(getContent("/boot/result/contact/name"));
			oPostContact.setPhone(getContent("/boot/result/contact/phone"));
			oPostContact.setFax(getContent("/boot/result/contact/fax"));
			oPostContact.setEmail(getContent("/boot/result/contact/email"));
			setContactInfo(oPostContact);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Refreshes every field except the period and the contact from the reply. int.Parse throws
	/// FormatException if the replied quantity is empty or not a whole number, and by then product
	/// has already been overwritten.
	/// </summary>
	public bool postGetStatus()
	{
		if(m_sProduct == "" || m_iQuantity.ToString() == "" || m_sDomain == "")
		setMessage("4911", "没有获取到获取邮局状态必要的参数");
		setXML("POST_GET_STATUS", m_sProduct + m_iQuantity.ToString() + m_sDomain);
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.InnerText = m_sProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oQuantity = m_oXML.CreateElement("quantity");
		oQuantity.InnerText = m_iQuantity.ToString();
		oRequestNode.AppendChild(oQuantity);
		XmlElement oDomain = m_oXML.CreateElement("domainname");
		oDomain.InnerText = m_sDomain;
		oRequestNode.AppendChild(oDomain);
		if(sendServer())
		{	
			m_sProduct = getContent("/boot/result/product");
			m_iQuantity = int.Parse(getContent("/boot/result/quantity"));
			m_sGroup = getContent("/boot/result/group");
			m_sCipher = getContent("/boot/result/cipher");
			m_sStatus = getContent("/boot/result/status");
			m_sDomain = getContent("/boot/result/domainname");
			m_sCreationDate = getContent("/boot/result/creationdate");
			m_sExpirationDate = getContent("/boot/result/expirationdate");
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Sends product, quantity, domain, group, period and then the full contact record, in that
	/// order. Group is sent although the parameter check does not test it and it is not part of the
	/// setXML key. On success m_sStatus and m_iPeriod keep the values set locally.
	/// </summary>
	public bool postNew()
	{
		if(m_sProduct == "" || m_iQuantity.ToString() == "" || m_sDomain == "" || m_iPeriod.ToString() == "")
		setMessage("4908", "没有获取到开通邮局必要的参数");
		setXML("POST_NEW", m_sProduct + m_iQuantity.ToString() + m_sDomain + m_iPeriod.ToString());
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.InnerText = m_sProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oQuantity = m_oXML.CreateElement("quantity");
		oQuantity.InnerText = m_iQuantity.ToString();
		oRequestNode.AppendChild(oQuantity);
		XmlElement oDomain = m_oXML.CreateElement("domainname");
		oDomain.InnerText = m_sDomain;
		oRequestNode.AppendChild(oDomain);
		XmlElement oGroup = m_oXML.CreateElement("group");
		oGroup.InnerText = m_sGroup;
		oRequestNode.AppendChild(oGroup);
		XmlElement oPeriod = m_oXML.CreateElement("period");
		oPeriod.InnerText = m_iPeriod.ToString();
		oRequestNode.AppendChild(oPeriod);
		// The contact's street element carries the DTO's address value, matching how
		// postGetContact reads street back into setAddress.
		DTOPost oPostContact = getContactInfo();
		XmlElement oContact = m_oXML.CreateElement("contact");
		XmlElement oChild = m_oXML.CreateElement("organization");
		oChild.InnerText = oPostContact.getOrganization();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("street");
		oChild.InnerText = oPostContact.getAddress();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("city");
		oChild.InnerText = oPostContact.getCity();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("province");
		oChild.InnerText = oPostContact.getProvince();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("country");
		oChild.InnerText = oPostContact.getCountry();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("postcode");
		oChild.InnerText = oPostContact.getPostcode();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("name");
		oChild.InnerText = oPostContact.getName();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("phone");
		oChild.InnerText = oPostContact.getPhone();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("fax");
		oChild.InnerText = oPostContact.getFax();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("email");
		oChild.InnerText = oPostContact.getEmail();
		oContact.AppendChild(oChild);
		oRequestNode.AppendChild(oContact);
		if(sendServer())
		{	
			m_sProduct = getContent("/boot/result/product");
			m_iQuantity = int.Parse(getContent("/boot/result/quantity"));
			m_sGroup = getContent("/boot/result/group");
			m_sCipher = getContent("/boot/result/cipher");
			m_sDomain = getContent("/boot/result/domainname");
			m_sCreationDate = getContent("/boot/result/creationdate");
			m_sExpirationDate = getContent("boot/result/expirationdate");
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// On success only product, quantity, domain and expiration date are read back, so group,
	/// cipher, status and creation date keep their earlier values.
	/// </summary>
	public bool postRenew()
	{
		if(m_sProduct == ""||m_iQuantity.ToString() == ""||m_sDomain == ""||m_iPeriod.ToString() == "")
		setMessage("4910", "没有获取到邮局续费必要的参数");
		setXML("POST_RENEW", m_sProduct + m_iQuantity.ToString() + m_sDomain + m_iPeriod.ToString());
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.InnerText = m_sProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oQuantity = m_oXML.CreateElement("quantity");
		oQuantity.InnerText = m_iQuantity.ToString();
		oRequestNode.AppendChild(oQuantity);
		XmlElement oDomain = m_oXML.CreateElement("domainname");
		oDomain.InnerText = m_sDomain;
		oRequestNode.AppendChild(oDomain);
		XmlElement oPeriod = m_oXML.CreateElement("period");
		oPeriod.InnerText = m_iPeriod.ToString();
		oRequestNode.AppendChild(oPeriod);
		if(sendServer())
		{	
			m_sProduct = getContent("/boot/result/product");
			m_iQuantity = int.Parse(getContent("/boot/result/quantity"));
			m_sDomain = getContent("/boot/result/domainname");
			m_sExpirationDate = getContent("boot/result/expirationdate");
			return true;
		}
		return false;
	}
		
	/// <summary>
	/// Sends the held contact with the same element order as postNew. Nothing is read back, and the
	/// result is sendServer's.
	/// </summary>
	public bool postSetContact()
	{
		if(m_sProduct == ""||m_iQuantity.ToString() == ""||m_sDomain == "")
		setMessage("4913", "没有获取到修改联系人信息必要的参数");
		setXML("POST_SET_CONTACT", m_sProduct + m_iQuantity.ToString() + m_sDomain);
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.InnerText = m_sProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oQuantity = m_oXML.CreateElement("quantity");
		oQuantity.InnerText = m_iQuantity.ToString();
		oRequestNode.AppendChild(oQuantity);
		XmlElement oDomain = m_oXML.CreateElement("domainname");
		oDomain.InnerText = m_sDomain;
		oRequestNode.AppendChild(oDomain);
		XmlElement oContact = m_oXML.CreateElement("contact");
		DTOPost oPostContact = getContactInfo();
		XmlElement oChild = m_oXML.CreateElement("organization");
		oChild.InnerText = oPostContact.getOrganization();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("street");
		oChild.InnerText = oPostContact.getAddress();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("city");
		oChild.InnerText = oPostContact.getCity();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("province");
		oChild.InnerText = oPostContact.getProvince();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("country");
		oChild.InnerText = oPostContact.getCountry();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("postcode");
		oChild.InnerText = oPostContact.getPostcode();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("name");
		oChild.InnerText = oPostContact.getName();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("phone");
		oChild.InnerText = oPostContact.getPhone();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("fax");
		oChild.InnerText = oPostContact.getFax();
		oContact.AppendChild(oChild);
		oChild = m_oXML.CreateElement("email");
		oChild.InnerText = oPostContact.getEmail();
		oContact.AppendChild(oChild);
		oRequestNode.AppendChild(oContact);
		if(sendServer())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The product element carries the current product in its exist attribute and the current
	/// quantity in its quantity attribute, with the new product as its text, and the quantity
	/// element holds the new quantity. For example, moving from A with 10 to B with 20 sends
	/// product exist=A quantity=10 text B, then quantity 20. The fields keep the old values until a
	/// successful reply overwrites them.
	/// </summary>
	public bool postUpdate(string sNewProduct, int iNewQuantity)
	{
		if (m_sProduct == "" || sNewProduct == "" || iNewQuantity.ToString() == "" || m_iQuantity.ToString() == "" || m_sDomain == "" || m_iPeriod.ToString() == "")
		setMessage("4909", "没有获取到邮局变更必要的参数");
		setXML("POST_UPDATE", sNewProduct + iNewQuantity.ToString() + m_sDomain + m_iPeriod.ToString());
		XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
		XmlElement oProduct = m_oXML.CreateElement("product");
		oProduct.SetAttribute("exist", m_sProduct);
		oProduct.SetAttribute("quantity", m_iQuantity.ToString());
		oProduct.InnerText = sNewProduct;
		oRequestNode.AppendChild(oProduct);
		XmlElement oQuantity = m_oXML.CreateElement("quantity");
		oQuantity.InnerText = iNewQuantity.ToString();
		oRequestNode.AppendChild(oQuantity);
		XmlElement oDomain = m_oXML.CreateElement("domainname");
		oDomain.InnerText = m_sDomain;
		oRequestNode.AppendChild(oDomain);
		XmlElement oGroup = m_oXML.CreateElement("group");
		oGroup.InnerText = m_sGroup;
		oRequestNode.AppendChild(oGroup);
		XmlElement oPeriod = m_oXML.CreateElement("period");
		oPeriod.InnerText = m_iPeriod.ToString();
		oRequestNode.AppendChild(oPeriod);
		if(sendServer())
		{
			m_sProduct = getContent("/boot/result/product");
			m_sGroup = getContent("/boot/result/group");
			m_sCipher = getContent("/boot/result/cipher");
			m_iQuantity = int.Parse(getContent("/boot/result/quantity"));
			m_sDomain = getContent("/boot/result/domainname");
			m_sCreationDate = getContent("/boot/result/creationdate");
			m_sExpirationDate = getContent("boot/result/expirationdate");
			return true;
		}
		return false;
	}
	
	public bool setCipher(string sCipher)
	{
		m_sCipher = sCipher;
		return true;
	}
  
	/// <summary>
	/// When oDTOPost's checkMessage returns true, its code and text are copied into this object's
	/// message. The contact is still adopted and true returned, so callers must read the message
	/// separately.
	/// </summary>
	public bool setContactAsp()
	{
		if(oDTOPost.checkMessage())
		{
			setMessage(oDTOPost.getCode(), oDTOPost.getMessage());
		}
		m_oPostContact = oDTOPost;
		return true;
	}
	
	public bool setContactInfo(DTOPost oPostContact)
	{
		m_oPostContact = oPostContact;
		return true;
	}
	
	public bool setCreationDate(string sCreationDate)
	{
		m_sCreationDate = sCreationDate;
		return true;
	}
	
	/// <summary>
	/// A failed Function.checkDomain records 4904, but the domain is still stored and true
	/// returned. setGroup, setProduct, setQuantity(int) and setPeriod(int) behave the same,
	/// recording 4905, 4902, 4903 and 4906.
	/// </summary>
	public bool setDomain(string sDomain)
	{
		if(!Function.checkDomain(sDomain))
		{
			setMessage("4904", "域名不合法");
		}
		m_sDomain = sDomain;
		return true;
	}
	
	public bool setExpirationDate(string sExpirationDate)
	{
		m_sExpirationDate = sExpirationDate;
		return true;
	}
	
	public bool setGroup(string sGroup)
	{
		if(!Function.checkLength(sGroup, 1, 10))
		{
			setMessage("4905","机房字符串不符合要求，长度范围为1-10");
		}
		m_sGroup = sGroup;
		return true;
	}
	
	public bool setPeriod(int iPeriod)
	{
		if(!Function.checkNumber(iPeriod.ToString(), 1, 11))
		{
			setMessage("4906","注册年限不符合要求，长度范围为1-11");
		}
		m_iPeriod = iPeriod;
		return true;	
	}

	/// <summary>
	/// Unlike the int overload, a failed check returns false and leaves m_iPeriod unchanged. Only a
	/// string that passes the check reaches int.Parse.
	/// </summary>
	public bool setPeriod(string sPeriod)
	{
		if(!Function.checkNumber(sPeriod, 1, 11))
		{
			setMessage("4906","注册年限不符合要求，长度范围为1-11");
			return false;
		}
		m_iPeriod = int.Parse(sPeriod);
		return true;
	}
	
	public bool setProduct(string sProduct)
	{
		if(!Function.checkLength(sProduct, 1, 20))
		{
			setMessage("4902","邮局名称字符串不符合要求，长度范围为1-20");
		}
		m_sProduct = sProduct;
		return true;
	}
	
	public bool setQuantity(int iQuantity)
	{
		if(!Function.checkNumber(iQuantity.ToString(),1,11))
		{
			setMessage("4903", "Quantity个数不符合要求，长度范围为1-11");
		}
		m_iQuantity = iQuantity;
		return true;
	}

	/// <summary>
	/// A string of 1 to 11 characters that is not an int, such as a word, a decimal or a value
	/// beyond the int range, records 4903 and returns false as well.
	/// </summary>
	public bool setQuantity(string sQuantity)
	{
		int iQuantity;
		if(!Function.checkLength(sQuantity, 1, 11) || !int.TryParse(sQuantity, out iQuantity))
		{
			setMessage("4903", "Quantity个数不符合要求，长度范围为1-11");
			return false;
		}
		m_iQuantity = iQuantity;
		return true;
	}

	public bool setStatus(string sStatus)
	{
		m_sStatus = sStatus;
		return true;
	}
}
}
