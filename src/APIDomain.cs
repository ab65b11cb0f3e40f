/*
 * Runs domain-registration commands as XML request and reply exchanges, and also offers a
 * standalone helper that sends an HTML mail over SMTP. Callers first load the domain's state
 * through the set* methods or through the public oDTODomain staging contact, then call one domain*
 * operation. Each operation follows the same steps: call setXML with a command name and a key
 * string, append child elements under /boot/request of m_oXML, call sendServer(), and only when
 * that returns true read values back from m_oServerXML into the fields. The name-server, host,
 * status and contact lists persist across calls, so replies merged into them are sent again by
 * later operations.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Xml;

namespace DevKit.Core 
{
	/// <summary>
	/// Holds one domain's working state between calls. The host, status and contact lists hold
	/// Hashtable entries keyed "ip"/"name", "tag"/"value" and "tag"/"contact". The name-server list
	/// holds plain strings.
	/// </summary>
	public class APIDomain : InitFactory 
  {
    /// <summary>
    /// Each item is a Hashtable with "tag" and "contact" (a DTODomain). The single-contact setters
    /// check the tag against ORG, ADM, BILL and TECH, and lookups by tag return the first matching
    /// item.
    /// </summary>
    private ArrayList m_aDomainContact;
		/// <summary>
		/// Items are Hashtables with "ip" and "name". The ip may be an empty string, which is what
		/// setHost(string) stores.
		/// </summary>
		private ArrayList m_aHost;
		/// <summary>
		/// Plain name-server strings. The single-string setter skips values already present, while
		/// the list setter replaces the whole list.
		/// </summary>
		private ArrayList m_aNameServer;
		/// <summary>
		/// Items are Hashtables with "tag" and "value". setStatus(string, string) keeps each pair
		/// at most once.
		/// </summary>
		private ArrayList m_aStatus;
		/// <summary>
		/// Registration term, in years according to the setPeriod messages. It stays 0 until a
		/// setPeriod overload stores a value, and it is always sent as its decimal text.
		/// </summary>
		private int m_iPeriod;
		/// <summary>
		/// Current cipher. setCipher, domainNew or domainGetStatus fill it. domainSetCipher sends
		/// it as oldcipher and domainTransferSubmit sends it as cipher.
		/// </summary>
		private string m_sCipher;
		/// <summary>
		/// Both dates are kept as the server's raw text. domainNew and domainGetStatus fill both,
		/// while domainRenew refreshes only the expiration date.
		/// </summary>
		private string m_sCreationDate;
		/// <summary>
		/// Sent by domainCheck and domainNew, and refreshed from the domaincomplex reply element by
		/// domainCheck and domainGetStatus.
		/// </summary>
		private string m_sDomainComplex;
		/// <summary>
		/// Key of every operation except domainDnsDeclare: it is passed to setXML, alone or with
		/// extra text appended, and sent as domainname.
		/// </summary>
		private string m_sDomainName;
		/// <summary>
		/// Encoding code that setEncode checks against ENG and CHI. Every domain operation except
		/// domainDnsDeclare sends it as encode.
		/// </summary>
		private string m_sEncode;
		private string m_sExpirationDate;
		/// <summary>
		/// Read as request input only by domainDnsDeclare. setRegistrar limits it to CNNIC, ICANN
		/// or PIR, but domainTransferCheck assigns it directly.
		/// </summary>
		private string m_sRegistrar;
    //联系人信息类
    public DTODomain oDTODomain;
    
    /// <summary>
    /// Allocates all four lists up front so the single-item setters can append right away. Also
    /// creates the first staging contact that setContactAsp consumes.
    /// </summary>
    public APIDomain() 
    {
      // NameServer集
	    m_aNameServer = new ArrayList();
      // Host集
		  m_aHost = new ArrayList();
      // 状态集
		  m_aStatus = new ArrayList();
      // Domain联系人集
		  m_aDomainContact = new ArrayList();
		  //联系人信息类
      oDTODomain = new DTODomain();
     }

		/// <summary>
		/// Sends one HTML mail and reports the outcome as a text string instead of throwing. Any
		/// exception from building or sending the message is caught, and the failure text is
		/// returned. The sender address doubles as the SMTP user name, with strFromPass as its
		/// password, and fname becomes the sender's display name.
		/// </summary>
		public string SendSMTPEMail(string strSmtpServer, string strFrom, string strFromPass, string strto, string strSubject, string strBody ,string fname)
		{
		  try
			{
				SmtpClient smtpClient = new SmtpClient(strSmtpServer);
				// Turns off the default credentials so that the NetworkCredential set next is the
				// one offered to the server.
				smtpClient.UseDefaultCredentials = false;
				smtpClient.Credentials = new NetworkCredential(strFrom, strFromPass);
				// SmtpClient(host) uses the default port, 25, which is why the failure text
				// mentions that port.
				smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
				MailMessage message = new MailMessage(strFrom, strto, strSubject, strBody);
				// The body and the sender display name are both encoded as GB2312, so Chinese text
				// in strBody or fname can be carried.
				message.BodyEncoding = Encoding.GetEncoding("GB2312");
				message.IsBodyHtml = true;
			    // Replaces the From address set by the constructor with the same address plus the
			    // display name fname.
			    message.From=new MailAddress(strFrom,fname,System.Text.Encoding.GetEncoding("GB2312"));				
							
				// Send is synchronous: it returns once the server accepts the message, or it
				// throws, and the catch turns that into the failure text.
				smtpClient.Send(message);
			}
			catch	
			{				
				// The failure text asks the user to check the mailbox password, the firewall and
				// whether port 25 is blocked. The exception itself is discarded.
				return "邮件发送失败,请检查邮箱密码,防火墙及机房有没有限制25端口";
			}
			return "邮件发送成功了.";  
		}

    /*
     * 功能：域名注册查询
     * 输入：域名、域名复合对象、编码
     * 输出：布尔
     */
    public bool domainCheck() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "")
      setMessage("2921", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_CHECK", m_sDomainName);
      // Elements go under the /boot/request node of the document prepared by setXML. domainname,
      // domaincomplex and encode are appended in that order.
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("domaincomplex");
      oElementE.InnerText = m_sDomainComplex;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer()) 
      {
        // 数据解析
        m_sDomainName = getContent("/boot/result/domainname");
        // When a reply arrives, the three request fields are overwritten with the server's values
        // before the status is tested, so they change even when the domain is taken.
        m_sDomainComplex = getContent("/boot/result/domaincomplex");
        m_sEncode = getContent("/boot/result/encode");
        // The status is trimmed before the comparison, so "available" with surrounding spaces or a
        // newline still counts. Any other text leads to message 2901 and false.
        if (getContent("/boot/result/status").Trim() == "available") 
        return true;
        setMessage("2901", "域名不可以注册");
      }
			// False covers both a failed exchange and a domain that cannot be registered.
			return false;
		}

    /*
     * 功能：域名DNS声明
     * 输入：NameServer、注册商
     * 输出：布尔
     */
    public bool domainDnsDeclare() 
    {
      // 前置条件检查
      if (m_aNameServer.Count == 0 || m_sRegistrar == "") 
      setMessage("2930", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_DNS_DECLARE", m_aNameServer[0].ToString());
      // Unlike the other operations, the setXML key here is the first name server rather than the
      // domain name, and no domainname or encode element is sent.
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("registrar");
      oElementE.InnerText = m_sRegistrar;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("nameserver");
      // Only m_aNameServer[0] is declared, as in the setXML key above, and further entries are
      // ignored. An empty list reaching these lines raises ArgumentOutOfRangeException.
      oElementE.InnerText = m_aNameServer[0].ToString();
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
        return false;
      // 数据解析
      setRegistrar(getContent("/boot/result/registrar"));
      // setRegistrar checks the returned registrar against CNNIC, ICANN and PIR. setNameServer
      // adds the returned server only if it is not already listed.
      setNameServer(getContent("/boot/result/nameserver"));
      return true;
		}

    /*
     * 功能：域名DNS更新
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainDnsUpdate() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "" || m_aNameServer.Count == 0) 
      setMessage("2929", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_DNS_UPDATE", m_sDomainName);
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // All name servers are sent as item children of one nameserver element, in list order. An
      // empty list gives an empty nameserver element.
      oElementE = m_oXML.CreateElement("nameserver");
      foreach (string sNameServer in m_aNameServer) 
      {
        XmlElement oElementS = m_oXML.CreateElement("item");
        oElementS.InnerText = sNameServer;
        oElementE.AppendChild(oElementS);
      }
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
      return false;
      // 数据解析
      m_sDomainName = getContent("/boot/result/domainname");
      m_sEncode = getContent("/boot/result/encode");
      // Returned items are merged rather than substituted: setNameServer(string) appends each one
      // that is missing. For example, sending ns1 and ns2 and getting back ns3 leaves ns1, ns2 and
      // ns3 in the list.
      XmlNodeList oXMLList = m_oServerXML.SelectNodes("//boot/result/nameserver/item");
      foreach (XmlNode oXMLNode in oXMLList) 
      {
        setNameServer(oXMLNode.InnerText);
      }
      return true;
		}

    /*
     * 功能：域名联系人取得
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainGetContact() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "") 
      setMessage("2927", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_GET_CONTACT", m_sDomainName);
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
        return false;
      // 数据解析
      XmlNodeList oXMLList = m_oServerXML.SelectNodes("/boot/result/contact");
      // One DTODomain is built per contact element of the reply. Each of its 23 child elements
      // must be present: SelectSingleNode returns null for a missing one, and reading InnerText
      // then throws NullReferenceException.
      foreach (XmlNode oXMLNode in oXMLList) 
      {
        DTODomain oContact =  new DTODomain();
	      // The tag attribute becomes the list tag through setDomainContact, which checks it
	      // against ORG, ADM, BILL and TECH.
	      string sTag=getAttributes(oXMLNode,"tag");
        // Every value is trimmed before it is stored on the contact.
        oContact.setOrganizationZH(oXMLNode.SelectSingleNode("organizationzh").InnerText.Trim());
				oContact.setOrganizationEN(oXMLNode.SelectSingleNode("organizationen").InnerText.Trim());
				oContact.setStreetZH(oXMLNode.SelectSingleNode("streetzh").InnerText.Trim());
				oContact.setStreetEN(oXMLNode.SelectSingleNode("streeten").InnerText.Trim());
				oContact.setCityZH(oXMLNode.SelectSingleNode("cityzh").InnerText.Trim());
				oContact.setCityEN(oXMLNode.SelectSingleNode("cityen").InnerText.Trim());
				oContact.setProvince(oXMLNode.SelectSingleNode("province").InnerText.Trim());
				oContact.setCountry(oXMLNode.SelectSingleNode("country").InnerText.Trim());
				oContact.setPostcode(oXMLNode.SelectSingleNode("postcode").InnerText.Trim());
				oContact.setNameZH(oXMLNode.SelectSingleNode("namezh").InnerText.Trim());
				oContact.setNameEN(oXMLNode.SelectSingleNode("nameen").InnerText.Trim());
				oContact.setPhoneRegionCode(oXMLNode.SelectSingleNode("phoneregioncode").InnerText.Trim());
				oContact.setPhoneAreaCode(oXMLNode.SelectSingleNode("phoneareacode").InnerText.Trim());
				oContact.setPhoneNumber(oXMLNode.SelectSingleNode("phonenumber").InnerText.Trim());
				oContact.setPhoneExt(oXMLNode.SelectSingleNode("phoneext").InnerText.Trim());
				oContact.setFaxRegionCode(oXMLNode.SelectSingleNode("faxregioncode").InnerText.Trim());
				oContact.setFaxAreaCode(oXMLNode.SelectSingleNode("faxareacode").InnerText.Trim());
				oContact.setFaxNumber(oXMLNode.SelectSingleNode("faxnumber").InnerText.Trim());
				oContact.setFaxExt(oXMLNode.SelectSingleNode("faxext").InnerText.Trim());
				oContact.setEmail(oXMLNode.SelectSingleNode("email").InnerText.Trim());
				oContact.setManager(oXMLNode.SelectSingleNode("manager").InnerText.Trim());
				oContact.setTrade(oXMLNode.SelectSingleNode("trade").InnerText.Trim());
				oContact.setAdditional(oXMLNode.SelectSingleNode("additional").InnerText.Trim());
				// Contacts are appended to whatever m_aDomainContact already holds. A second call
				// adds a second set, and getDomainContact(tag) keeps returning the earlier entry
				// for each tag.
				setDomainContact(oContact,sTag);
      }
      // No scalar field is refreshed by this operation; only the contact list grows.
      return true;
		}

    /*
     * 功能：域名状态取得
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainGetStatus() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "") 
      setMessage("2925", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_GET_STATUS", m_sDomainName);
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
      return false;
      // 数据解析
      m_sDomainName = getContent("/boot/result/domainname");
      // Scalar fields are overwritten from the reply. This includes the cipher and both dates,
      // which domainSetCipher and domainTransferSubmit later send.
      m_sDomainComplex = getContent("/boot/result/domaincomplex");
      m_sEncode = getContent("/boot/result/encode");
      m_sCipher = getContent("/boot/result/cipher");
      m_sCreationDate = getContent("/boot/result/creationdate");
      m_sExpirationDate = getContent("/boot/result/expirationdate");
      // Name Server集
      XmlNodeList oXMLList = m_oServerXML.SelectNodes("//boot/result/nameserver/item");
      // The three lists are merged through the deduplicating setters rather than cleared first.
      // Entries from earlier calls or setters remain alongside the reply's.
      foreach (XmlNode oXMLNode in oXMLList) 
      {
        setNameServer(oXMLNode.InnerText);
      }
      // Host集
      oXMLList = m_oServerXML.SelectNodes("//boot/result/host/item");
      foreach (XmlNode oXMLNode in oXMLList) 
      {
        // Each host item gives its ip attribute and its text as the name. setHost(ip, name) skips
        // an exact duplicate pair but keeps the same name with another ip as a second entry.
        setHost(getAttributes(oXMLNode, "ip"), oXMLNode.InnerText);
      }
      // 状态集
      oXMLList = m_oServerXML.SelectNodes("//boot/result/status/item");
      foreach (XmlNode oXMLNode in oXMLList) 
      {
      // Statuses arrive as item text with a tag attribute and are stored as a tag/value pair.
      setStatus(getAttributes(oXMLNode, "tag"), oXMLNode.InnerText);
      }
      return true;
		}

    /*
     * 功能：域名Host新建
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainHostNew() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "" || m_aHost.Count == 0) 
      setMessage("2931", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_HOST_NEW", m_sDomainName);
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // Only the first host entry is sent, as name and ip child elements. Its ip is an empty
      // string when it came from setHost(string).
      oElementE = m_oXML.CreateElement("host");
      // The cast expects a Hashtable holding both "name" and "ip". A missing key yields null, and
      // the ToString call then throws NullReferenceException.
      Hashtable oHost = (Hashtable)m_aHost[0];
      XmlElement oElementD = m_oXML.CreateElement("name");
      oElementD.InnerText = oHost["name"].ToString();
      oElementE.AppendChild(oElementD);
      oElementD = m_oXML.CreateElement("ip");
      oElementD.InnerText = oHost["ip"].ToString();
      oElementE.AppendChild(oElementD);
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
      return false;
      // 数据解析
      m_sDomainName = getContent("/boot/result/domainname");
      m_sEncode = getContent("/boot/result/encode");
      // The host echoed back is merged with setHost(ip, name), which adds nothing when that exact
      // pair is already listed.
      setHost(getContent("/boot/result/host/ip"), getContent("/boot/result/host/name"));
      return true;
		}

    /*
     * 功能：域名Host删除
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainHostRemove() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "" || m_aHost.Count == 0) 
      setMessage("2932", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_HOST_REMOVE", m_sDomainName);
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // Here the host element holds only the name as text, with no ip, unlike domainHostNew and
      // domainHostUpdate.
      oElementE = m_oXML.CreateElement("host");
      Hashtable oHost = (Hashtable)m_aHost[0];
      oElementE.InnerText = oHost["name"].ToString();
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
      return false;
      // 数据解析
      m_sDomainName = getContent("/boot/result/domainname");
      m_sEncode = getContent("/boot/result/encode");
      // The ip attribute and the element text, in the order of setHost(sIP, sName).
      setHost(getAttributes("/boot/result/host", "ip"), getContent("/boot/result/host"));
      // No entry is taken out of m_aHost, so the host stays listed locally until the list is
      // replaced with setHost(ArrayList).
      return true;
		}

    /*
     * 功能：域名Host更新
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainHostUpdate() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "" || m_aHost.Count == 0) 
      setMessage("2933", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_HOST_UPDATE", m_sDomainName);
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // Same layout as domainHostNew, sending the first host's name and ip; only the command name
      // differs.
      oElementE = m_oXML.CreateElement("host");
      Hashtable oHost = (Hashtable)m_aHost[0];
      XmlElement oElementD = m_oXML.CreateElement("name");
      oElementD.InnerText = oHost["name"].ToString();
      oElementE.AppendChild(oElementD);
      oElementD = m_oXML.CreateElement("ip");
      oElementD.InnerText = oHost["ip"].ToString();
      oElementE.AppendChild(oElementD);
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
      return false;
      // 数据解析
      m_sDomainName = getContent("/boot/result/domainname");
      m_sEncode = getContent("/boot/result/encode");
      // If the reply carries a new ip for the same name, setHost appends a second entry rather
      // than changing the first, so m_aHost[0] still holds the pair that was sent.
      setHost(getContent("/boot/result/host/ip"), getContent("/boot/result/host/name"));
      return true;
		}

    /*
     * 功能：域名新建
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainNew() 
    {

      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "" || m_iPeriod.ToString() == "") 
        setMessage("2922", "缺少域名相关信息");
      // 检查ORG和ADM
      String inTag = "";
      // iTag counts contact entries tagged ORG or ADM, not distinct tags, so two ORG entries and
      // no ADM also reach 2.
      int iTag = 0;
      // inTag gathers the ORG entry's Chinese and English organization names followed by the ADM
      // email. It then becomes part of the setXML key.
      foreach(Hashtable oDomainContact in m_aDomainContact) 
      {
        if (oDomainContact["tag"].ToString() == "ORG")
        {
          DTODomain oOrgContact = (DTODomain)oDomainContact["contact"];
          // The ORG branch assigns rather than appends. The ADM email therefore survives only when
          // the ADM entry comes after the ORG entry, and with several ORG entries the last one's
          // names are used.
          inTag = oOrgContact.getOrganizationZH()+oOrgContact.getOrganizationEN();
          iTag++;
        }
        if(oDomainContact["tag"].ToString() == "ADM")
        {
          DTODomain oAdmContact = (DTODomain)oDomainContact["contact"];
          inTag = inTag + oAdmContact.getEmail();
          iTag++;
        }
      }    
      // Fewer than two ORG/ADM entries raises message 2922, the same code used by the field check
      // above.
      if (iTag < 2)
        setMessage("2922", "缺少域名联系人信息");
      // 设置请求XML
      setXML("DOMAIN_NEW", m_sDomainName + m_iPeriod.ToString()+inTag);
       
      // The key joins the domain name, the period's digits and inTag without separators. For
      // domain x.cn, period 2 and organization names A and B, the key starts x.cn2AB and ends with
      // the ADM email.
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("domaincomplex");
      oElementE.InnerText = m_sDomainComplex;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // The period goes out as decimal text; 0 is sent when no setPeriod call stored a value.
      oElementE = m_oXML.CreateElement("period");
      oElementE.InnerText = m_iPeriod.ToString();
      oRequest.AppendChild(oElementE);
      // Every name server is listed as an item, and the number of servers is not checked here.
      oElementE = m_oXML.CreateElement("nameserver");
      foreach (string sNameServer in m_aNameServer) {
        XmlElement oElementS = m_oXML.CreateElement("item");
        oElementS.InnerText = sNameServer;
        oElementE.AppendChild(oElementS);
      }
      oRequest.AppendChild(oElementE);
      // Every contact entry is sent in list order with its tag as an attribute, including BILL and
      // TECH. Its 23 child elements mirror the ones domainGetContact reads back.
      foreach (Hashtable oDomainContact in m_aDomainContact) 
      {
        oElementE = m_oXML.CreateElement("contact");
        oElementE.SetAttribute("tag", oDomainContact["tag"].ToString());
        DTODomain oContact = (DTODomain)oDomainContact["contact"];
        XmlElement oElementD = m_oXML.CreateElement("organizationzh");
        oElementD.InnerText = oContact.getOrganizationZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("organizationen");
        oElementD.InnerText = oContact.getOrganizationEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("streetzh");
        oElementD.InnerText = oContact.getStreetZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("streeten");
        oElementD.InnerText = oContact.getStreetEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("cityzh");
        oElementD.InnerText = oContact.getCityZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("cityen");
        oElementD.InnerText = oContact.getCityEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("province");
        oElementD.InnerText = oContact.getProvince();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("country");
        oElementD.InnerText = oContact.getCountry();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("postcode");
        oElementD.InnerText = oContact.getPostcode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("namezh");
        oElementD.InnerText = oContact.getNameZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("nameen");
        oElementD.InnerText = oContact.getNameEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phoneregioncode");
        oElementD.InnerText = oContact.getPhoneRegionCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phoneareacode");
        oElementD.InnerText = oContact.getPhoneAreaCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phonenumber");
        oElementD.InnerText = oContact.getPhoneNumber().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phoneext");
        oElementD.InnerText = oContact.getPhoneExt().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxregioncode");
        oElementD.InnerText = oContact.getFaxRegionCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxareacode");
        oElementD.InnerText = oContact.getFaxAreaCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxnumber");
        oElementD.InnerText = oContact.getFaxNumber().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxext");
        oElementD.InnerText = oContact.getFaxExt().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("email");
        oElementD.InnerText = oContact.getEmail();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("manager");
        oElementD.InnerText = oContact.getManager();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("trade");
        oElementD.InnerText = oContact.getTrade();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("additional");
        oElementD.InnerText = oContact.getAdditional();
        oElementE.AppendChild(oElementD);
        oRequest.AppendChild(oElementE);
      }

      // 数据发送
      if (sendServer() == false)
      return false;
      // 数据解析
      m_sCipher = getContent("/boot/result/cipher");
      m_sCreationDate = getContent("/boot/result/creationdate");
      m_sExpirationDate = getContent("/boot/result/expirationdate");
      return true;
    }

    /*
     * 功能：域名删除
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainRemove() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "") 
      setMessage("2923", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_REMOVE", m_sDomainName);
      // Only domainname and encode are sent. On success those two are refreshed, and nothing else
      // is cleared, so the lists, cipher and dates still describe the removed domain.
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
      return false;
      // 数据解析
      m_sDomainName = getContent("/boot/result/domainname");
      m_sEncode = getContent("/boot/result/encode");
      return true;
		}

    /*
     * 功能：域名续订
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainRenew() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "" || m_iPeriod.ToString() == "") 
      setMessage("2924", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_RENEW", m_sDomainName + m_iPeriod.ToString());
      // The setXML key is the domain name with the period appended; for example, x.cn and 3 give
      // x.cn3.
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // The requested period is sent, and of the two dates the reply updates only the expiration
      // date.
      oElementE = m_oXML.CreateElement("period");
      oElementE.InnerText = m_iPeriod.ToString();
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
      return false;
      // 数据解析
      m_sDomainName = getContent("/boot/result/domainname");
      m_sEncode = getContent("/boot/result/encode");
      m_sExpirationDate = getContent("/boot/result/expirationdate");
      return true;
		}

    /*
     * 功能：域名Cipher变更
     * 输入：域名、编码、密码
     * 输出：布尔
     */
    public bool domainSetCipher(string sNewCipher) 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "" || m_sCipher == "" || sNewCipher == "") 
      setMessage("2936", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_SET_CIPHER", m_sDomainName);
      // The field check includes the current cipher, so setCipher, domainNew or domainGetStatus
      // has to fill it before this call.
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // The current m_sCipher is sent as the old value. After success, m_sCipher becomes sNewCipher.
      oElementE = m_oXML.CreateElement("oldcipher");
      oElementE.InnerText = m_sCipher;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("newcipher");
      oElementE.InnerText = sNewCipher;
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
      return false;
      m_sCipher = sNewCipher;
      return true;
		}

    /*
     * 功能：域名设置联系人
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainSetContact() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "") 
      setMessage("2928", "缺少域名相关信息");
      // 检查ADM和ORG
      string inTag = "";
      // Here the email of every ADM entry is appended to inTag, while ORG entries only raise the
      // count. Two ADM entries give a key of the domain name followed by both emails.
      int iTag = 0;
      foreach (Hashtable oDomainContact in m_aDomainContact)
       {
        if (oDomainContact["tag"].ToString() == "ADM")
        {
        DTODomain oContact = (DTODomain)oDomainContact["contact"];
        inTag = inTag + oContact.getEmail();
        iTag++;
        }
        if (oDomainContact["tag"].ToString() == "ORG")
        {
        iTag++;
        }
      }
      // Code 2922 is shared with domainNew, while this method's own field check uses 2928.
      if (iTag < 2)
      setMessage("2922", "缺少域名联系人信息");
      // 设置请求XML
      setXML("DOMAIN_SET_CONTACT", m_sDomainName + inTag);
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // The whole contact list is sent, so entries appended earlier by domainGetContact or
      // domainTransferCheck go out too.
      foreach (Hashtable oDomainContact in m_aDomainContact) 
      {
        oElementE = m_oXML.CreateElement("contact");
        oElementE.SetAttribute("tag", oDomainContact["tag"].ToString());
        DTODomain oContact = (DTODomain)oDomainContact["contact"];
        XmlElement oElementD = m_oXML.CreateElement("organizationzh");
        oElementD.InnerText = oContact.getOrganizationZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("organizationen");
        oElementD.InnerText = oContact.getOrganizationEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("streetzh");
        oElementD.InnerText = oContact.getStreetZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("streeten");
        oElementD.InnerText = oContact.getStreetEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("cityzh");
        oElementD.InnerText = oContact.getCityZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("cityen");
        oElementD.InnerText = oContact.getCityEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("province");
        oElementD.InnerText = oContact.getProvince();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("country");
        oElementD.InnerText = oContact.getCountry();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("postcode");
        oElementD.InnerText = oContact.getPostcode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("namezh");
        oElementD.InnerText = oContact.getNameZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("nameen");
        oElementD.InnerText = oContact.getNameEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phoneregioncode");
        oElementD.InnerText = oContact.getPhoneRegionCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phoneareacode");
        oElementD.InnerText = oContact.getPhoneAreaCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phonenumber");
        oElementD.InnerText = oContact.getPhoneNumber().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phoneext");
        oElementD.InnerText = oContact.getPhoneExt().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxregioncode");
        oElementD.InnerText = oContact.getFaxRegionCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxareacode");
        oElementD.InnerText = oContact.getFaxAreaCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxnumber");
        oElementD.InnerText = oContact.getFaxNumber().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxext");
        oElementD.InnerText = oContact.getFaxExt().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("email");
        oElementD.InnerText = oContact.getEmail();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("manager");
        oElementD.InnerText = oContact.getManager();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("trade");
        oElementD.InnerText = oContact.getTrade();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("additional");
        oElementD.InnerText = oContact.getAdditional();
        oElementE.AppendChild(oElementD);
        oRequest.AppendChild(oElementE);
      }

      // 数据发送
      if (sendServer() == false)
      return false;
      // Success returns true without reading anything back; the local contact list stays exactly
      // as it was sent.
      return true;
    }

    /*
     * 功能：域名设置状态
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainSetStatus() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "" || m_aStatus.Count == 0) 
      setMessage("2926", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_SET_STATUS", m_sDomainName);
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // Each status pair becomes an item whose text is the value and whose tag attribute is the
      // tag.
      oElementE = m_oXML.CreateElement("status");
      foreach (Hashtable oStatus in m_aStatus) {
        XmlElement oElementD = m_oXML.CreateElement("item");
        oElementD.InnerText = oStatus["value"].ToString();
        oElementD.SetAttribute("tag", oStatus["tag"].ToString());
        oElementE.AppendChild(oElementD);
      }
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer() == false)
      return false;
      // 数据解析
      m_sDomainName = getContent("/boot/result/domainname");
      m_sEncode = getContent("/boot/result/encode");
      // Reply items are merged into m_aStatus by tag/value pair, so a status that was sent but not
      // echoed stays in the list.
      XmlNodeList oXMLList = m_oServerXML.SelectNodes("//boot/result/status/item");
      foreach (XmlNode oXMLNode in oXMLList) {
      setStatus(getAttributes(oXMLNode, "tag"), oXMLNode.InnerText);
      }
      return true;
		}

    /*
     * 功能：域名转移询问
     * 输入：域名、编码
     * 输出：布尔
     */
    public bool domainTransferCheck() 
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "") 
      setMessage("2934", "缺少域名相关信息");

      // 设置请求XML
      setXML("DOMAIN_TRANSFER_CHECK", m_sDomainName);
      // Only domainname and encode are sent to ask whether the domain can be transferred.
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);

      // 数据发送
      if (sendServer()) {
        // 数据解析
        if (getContent("/boot/result/status") == "available") {
          // Unlike domainCheck, the status here is compared without trimming, so only the exact
          // text available passes.
          string sRegistrar = getContent("/boot/result/registrar");
          m_sDomainName = getContent("/boot/result/domainname");
          m_sEncode = getContent("/boot/result/encode");
          // The registrar is assigned directly, without the CNNIC/ICANN/PIR check that
          // setRegistrar applies.
          m_sRegistrar = sRegistrar;
          XmlNodeList oXMLList = m_oServerXML.SelectNodes("//boot/result/nameserver/item");
          foreach (XmlNode oXMLNode in oXMLList) {
            setNameServer(oXMLNode.InnerText);
          }
          // An ADM contact is built from the reply. The registrar name fills the Chinese
          // organization field for CNNIC and the English one otherwise, and the reply's email
          // becomes its address.
          DTODomain oContact = new DTODomain();
          if (sRegistrar == "CNNIC") {
            oContact.setOrganizationZH(sRegistrar);
          } else {
            oContact.setOrganizationEN(sRegistrar);
          }
          oContact.setEmail(getContent("/boot/result/email"));
          // The contact is appended rather than substituted. An ADM entry already in the list
          // stays first, and getDomainContact("ADM") keeps returning it.
          setDomainContact(oContact, "ADM");
          return true;
        }
        // Code 2901 is the same code domainCheck uses for a domain that cannot be registered.
        setMessage("2901", "域名不可以转移");
      }
      return false;
		}
    
    /*
     * 功能：域名转移提交
     * 输入：域名、编码、URL
     * 输出：布尔
     */
    public bool domainTransferSubmit(string sUrl)
    {
      // 前置条件检查
      if (m_sDomainName == "" || m_sEncode == "" || m_sCipher == "") 
        setMessage("2935", "缺少域名相关信息");
      // 检查ORG和ADM
      int iTag = 0;
      // The ORG/ADM count works as in domainNew: any two entries tagged ORG or ADM pass. Both the
      // field check and the count use code 2935.
      foreach (Hashtable oDomainContact in m_aDomainContact) 
      {
        if (oDomainContact["tag"].ToString() == "ORG") iTag++;
        if (oDomainContact["tag"].ToString() == "ADM") iTag++;
      }
      if (iTag < 2) setMessage("2935", "缺少域名联系人信息");

      // 设置请求XML
      setXML("DOMAIN_TRANSFER_SUBMIT", m_sDomainName + sUrl);
      // The setXML key is the domain name with sUrl appended directly. The request then carries
      // domainname, url, encode, cipher, period, the name servers and every contact.
      XmlNode oRequest = m_oXML.SelectSingleNode("/boot/request");
      XmlElement oElementE = m_oXML.CreateElement("domainname");
      oElementE.InnerText = m_sDomainName;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("url");
      oElementE.InnerText = sUrl;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("encode");
      oElementE.InnerText = m_sEncode;
      oRequest.AppendChild(oElementE);
      // The cipher sent is the current m_sCipher, as stored by setCipher, domainNew or
      // domainGetStatus.
      oElementE = m_oXML.CreateElement("cipher");
      oElementE.InnerText = m_sCipher;
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("period");
      // The period is sent as well, and it is 0 if never set.
      oElementE.InnerText = m_iPeriod.ToString();
      oRequest.AppendChild(oElementE);
      oElementE = m_oXML.CreateElement("nameserver");
      foreach (string sNameServer in m_aNameServer) 
      {
        XmlElement oElementS = m_oXML.CreateElement("item");
        oElementS.InnerText = sNameServer;
        oElementE.AppendChild(oElementS);
      }
      oRequest.AppendChild(oElementE);
      foreach (Hashtable oDomainContact in m_aDomainContact) 
      {
        oElementE = m_oXML.CreateElement("contact");
        oElementE.SetAttribute("tag", oDomainContact["tag"].ToString());
        DTODomain oContact = (DTODomain)oDomainContact["contact"];
        XmlElement oElementD = m_oXML.CreateElement("organizationzh");
        oElementD.InnerText = oContact.getOrganizationZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("organizationen");
        oElementD.InnerText = oContact.getOrganizationEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("streetzh");
        oElementD.InnerText = oContact.getStreetZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("streeten");
        oElementD.InnerText = oContact.getStreetEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("cityzh");
        oElementD.InnerText = oContact.getCityZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("cityen");
        oElementD.InnerText = oContact.getCityEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("province");
        oElementD.InnerText = oContact.getProvince();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("country");
        oElementD.InnerText = oContact.getCountry();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("postcode");
        oElementD.InnerText = oContact.getPostcode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("namezh");
        oElementD.InnerText = oContact.getNameZH();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("nameen");
        oElementD.InnerText = oContact.getNameEN();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phoneregioncode");
        oElementD.InnerText = oContact.getPhoneRegionCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phoneareacode");
        oElementD.InnerText = oContact.getPhoneAreaCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phonenumber");
        oElementD.InnerText = oContact.getPhoneNumber().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("phoneext");
        oElementD.InnerText = oContact.getPhoneExt().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxregioncode");
        oElementD.InnerText = oContact.getFaxRegionCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxareacode");
        oElementD.InnerText = oContact.getFaxAreaCode().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxnumber");
        oElementD.InnerText = oContact.getFaxNumber().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("faxext");
        oElementD.InnerText = oContact.getFaxExt().ToString();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("email");
        oElementD.InnerText = oContact.getEmail();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("manager");
        oElementD.InnerText = oContact.getManager();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("trade");
        oElementD.InnerText = oContact.getTrade();
        oElementE.AppendChild(oElementD);
        oElementD = m_oXML.CreateElement("additional");
        oElementD.InnerText = oContact.getAdditional();
        oElementE.AppendChild(oElementD);
		 oRequest.AppendChild(oElementE);
      }

      // 数据发送
      if (sendServer() == false)
      return false;
      // Nothing is read back from a successful reply.
      return true;
		}

    /*
     * 功能：获取Cipher
     * 输入：
     * 输出：字符串
     */
    public string getCipher()
    {
      // Null until setCipher, domainNew or domainGetStatus stores a value.
      return m_sCipher; 
    }

    /*
     * 功能：获取联系人
     * 输入：
     * 输出：复合对象DTODomain
     */
    public DTODomain getContactAsp(string sTag)
    {
      // Applies the same tag rule as getDomainContact(string) and then delegates the lookup to it.
      if (sTag != "ORG" && sTag != "ADM" && sTag != "BILL" && sTag != "TECH")
      setMessage("2911", "联系人类型必须为ORG、ADM、BILL、TECH");
      return getDomainContact(sTag);
    }

    /*
     * 功能：获取CreationDate
     * 输入：
     * 输出：字符串
     */
    public string getCreationDate()
    {
      return m_sCreationDate;
    }
    
    /*
     * 功能：获取DomainComplex
     * 输入：
     * 输出：字符串
     */
    public string getDomainComplex()
    {
      return m_sDomainComplex;
    }
    
    /*
     * 功能：获取联系人集
     * 输入：
     * 输出：集合对象
     */
    public ArrayList getDomainContact()
    {
      // Returns the live list, not a copy, so changes the caller makes alter what the next domain*
      // call sends.
      return m_aDomainContact;
    }

    /*
     * 功能：获取联系人
     * 输入：
     * 输出：复合对象DTODomain
     */
    public DTODomain getDomainContact(string sTag)
    {
      // The tag is checked against the four contact types, with code 2911.
      if (sTag != "ORG" && sTag != "ADM" && sTag != "BILL" && sTag != "TECH") 
      setMessage("2911", "联系人类型必须为ORG、ADM、BILL、TECH");
      // Linear scan in list order: the first entry whose tag matches wins, and null is returned
      // when none matches.
      foreach (Hashtable oDomainContact in m_aDomainContact) 
      {
        if (oDomainContact["tag"].ToString() == sTag) 
        return (DTODomain)oDomainContact["contact"];
      }
      return null;
    }

    /*
     * 功能：获取DomainName
     * 输入：
     * 输出：字符串
     */
    public string getDomainName()
    {
      return m_sDomainName; 
    }

    /*
     * 功能：获取Encode
     * 输入：
     * 输出：字符串
     */
    public string getEncode()
    {
          return m_sEncode; 
    }
      
    /*
     * 功能：获取ExpirationDate
     * 输入：
     * 输出：字符串
     */
    public string getExpirationDate()
    {
      return m_sExpirationDate; 
    }

    /*
     * 功能：获取Host集
     * 输入：
     * 输出：集合对象
     */
    public ArrayList getHost()
    {
      // Live list of "ip"/"name" Hashtables; edits made through this reference reach the next host
      // operation.
      return m_aHost;
    }
    
    /*
     * 功能：获取NameServer集
     * 输入：
     * 输出：集合对象
     */
    public ArrayList getNameServer()
    {
      // Live list; domainDnsUpdate, domainNew and domainTransferSubmit send it as it stands.
      return m_aNameServer; 
    }
        
    /*
     * 功能：获取Period
     * 输入：
     * 输出：整数
     */
    public int getPeriod()
    {
      // 0 until a setPeriod overload stores a value.
      return m_iPeriod; 
    }
    
    /*
     * 功能：获取Registrar
     * 输入：
     * 输出：字符串
     */
    public string getRegistrar()
    {
      return m_sRegistrar; 
    }
        
    /*
     * 功能：获取状态集
     * 输入：
     * 输出：集合对象
     */
    public ArrayList getStatus()
    {
            // Live list of "tag"/"value" Hashtables, which domainSetStatus sends in full.
            return m_aStatus; 
    }
    
    /**
     * 设置域名Cipher
     * @param string sCipher 
     * @return boolean 
     * */
    public bool setCipher(string sCipher)
    {
      // Stored without any check; domainSetCipher sends this value as the old cipher.
      m_sCipher = sCipher; 
      return true;
    }

    /*
     * 功能：设置域名联系人
     * 输入：联系人类型
     * 输出：布尔
     */
    public bool setContactAsp(string sTag)
    { 
      if (sTag != "ORG" && sTag != "ADM" && sTag != "BILL" && sTag != "TECH") 
      setMessage("2910", "联系人类型必须为ORG、ADM、BILL、TECH");
      // Any message pending on the staging contact is passed on with that contact's own code.
      if (oDTODomain.checkMessage()) 
      setMessage(oDTODomain.getCode(), oDTODomain.getMessage());
      // The staging object itself goes into the list and is then replaced by a fresh DTODomain, so
      // later edits to oDTODomain do not touch the stored contact. Usage: fill oDTODomain, call
      // setContactAsp with a tag, and repeat for the next contact.
      Hashtable oDomainContact = new Hashtable();
      oDomainContact.Add("tag", sTag);
      oDomainContact.Add("contact", oDTODomain);
      m_aDomainContact.Add(oDomainContact);
      oDTODomain = new DTODomain();
      return true;
    }

    /**
     * 设置域名CreationDate
     * @param string sCreationDate 
     * @return boolean 
     * */
    public bool setCreationDate(string sCreationDate)
    {
            m_sCreationDate = sCreationDate;
            return true;
    }
    
    /**
     * 设置域名DomainComplex
     * @param string sDomainComplex 
     * @return boolean 
     * */
    public bool setDomainComplex(string sDomainComplex)
    {
            m_sDomainComplex = sDomainComplex;
            return true;
    }
        
    /**
     * 设置域名DomainContact
     * @param ArrayList aDomainContact
     * @return boolean 
     * */
    public bool setDomainContact(ArrayList aDomainContact)
    {
      // The caller's list is kept by reference, so later changes to it show up here. Its items are
      // Hashtable entries with "tag" and "contact", as every other method reads them.
      m_aDomainContact = aDomainContact;
      // Each contact whose checkMessage is true passes its code and text on through setMessage, in
      // list order. Tags are not checked in this overload.
      foreach(Hashtable oDomainContact in aDomainContact) 
      {
        DTODomain oContact = (DTODomain)oDomainContact["contact"];
        if(oContact.checkMessage())
					setMessage(oContact.getCode(),oContact.getMessage());
      }
      return true;
     }

    /*
     * 功能：设置域名联系人
     * 输入：联系人、联系人类型
     * 输出：布尔
     */
    public bool setDomainContact(DTODomain oContact, string sTag)
    {
      // Unlike setContactAsp, the caller's contact object is stored as is. No duplicate check is
      // made, so the same tag can appear more than once.
      if (sTag != "ORG" && sTag != "ADM" && sTag != "BILL" && sTag != "TECH") 
      setMessage("2910", "联系人类型必须为ORG、ADM、BILL、TECH");
      if (oContact.checkMessage()) 
      setMessage(oContact.getCode(), oContact.getMessage());
      Hashtable oDomainContact = new Hashtable();
      oDomainContact.Add("tag", sTag);
      oDomainContact.Add("contact", oContact);
      m_aDomainContact.Add(oDomainContact);
      return true;
    }

    /**
     * 设置域名DomainName
     * @param string sDomainName 
     * @return boolean 
     * */
    public bool setDomainName(string sDomainName)
    {
      // The length rule is checked through Function.checkLength with bounds 1 and 67, under code
      // 2901.
      if (!Function.checkLength(sDomainName, 1, 67)) setMessage("2901","域名长度不符合要求");
            m_sDomainName = sDomainName;
            return true;
        }
        
      /**
      * 设置域名Encode
	    * @param string sEncode 
	    * @return boolean 
      * */
    public bool setEncode(string sEncode)
    {
      // Only the exact upper-case codes ENG and CHI pass, since the comparison is case-sensitive.
      if (sEncode != "ENG" && sEncode != "CHI") 
      setMessage("2903", "域名编码必须为ENG或CHI");
	    m_sEncode = sEncode;
	    return true;
    }
        
    /**
     * 设置域名ExpirationDate
     * @param string sExpirationDate 
     * @return boolean 
     * */
     public bool setExpirationDate(string sExpirationDate)
     {
      m_sExpirationDate = sExpirationDate;
      return true;
		 }
        
    /*
     * 功能：设置域名Host集
     * 输入：Host集
     * 输出：布尔
     */
    public bool setHost(ArrayList aHost)
    {
      // Every entry must carry both "name" and "ip" keys. Names go through Function.checkDomain,
      // and a non-empty ip goes through Function.checkIP, while an empty ip skips that check.
      foreach(Hashtable oHost in aHost)
      {
        if (!Function.checkDomain(oHost["name"].ToString())) 
        setMessage("2908", "Host的name必须为英文域名格式");
		  if (oHost["ip"].ToString() != "" && !Function.checkIP(oHost["ip"].ToString())) 
        setMessage("2908", "Host的ip必须为标准ip格式");
         }
	    // The caller's list replaces the current one by reference, with no merging or
	    // deduplication.
	    m_aHost = aHost;
      return true;
    }

    /*
     * 功能：设置HOST
     * 输入：域名
     * 输出：布尔
     */
    public bool setHost(string sName)
    {
    	// Adds the name with an empty ip, without any format or duplicate check, so two calls with
    	// the same name add two entries.
    	Hashtable oHost = new Hashtable();
    	oHost.Add("ip", "");
    	oHost.Add("name", sName);
    	m_aHost.Add(oHost);
    	return true;
    }

    /*
     * 功能：设置HOST
     * 输入：ip、域名
     * 输出：布尔
     */
    public bool setHost(string sIP, string sName)
    {
      // An empty ip is allowed and skips the IP format check; the name is not checked in this
      // overload.
      if (sIP != "" && !Function.checkIP(sIP))
      setMessage("2908", "Host的ip必须为标准ip格式");
      // Duplicates are decided on the exact pair. With an entry (A, N) present, adding (A, N)
      // changes nothing, while adding (B, N) appends a second entry.
      foreach (Hashtable oHost in m_aHost)
      {
        if (oHost["ip"].ToString() == sIP && oHost["name"].ToString() == sName) 
        return true;
      }
      Hashtable oNewHost = new Hashtable();
      oNewHost.Add("ip", sIP);
      oNewHost.Add("name", sName);
      m_aHost.Add(oNewHost);
      return true;
    }

    /*
     * 功能：设置域名NameServer集
     * 输入：NameServer集
     * 输出：布尔
     */
    public bool setNameServer(ArrayList aNameServer) 
    {
      // Each name goes through Function.checkDomain. The list is then adopted by reference,
      // keeping any duplicates it holds.
      foreach(string sNameServer in aNameServer) 
      {
          if (!Function.checkDomain(sNameServer)) 
            setMessage("2907", "NameServer必须为英文域名格式");
      }
			m_aNameServer = aNameServer;      
      return true;
		}

    /*
     * 功能：设置域名NameServer
     * 输入：域名
     * 输出：布尔
     */
    public bool setNameServer(string sNameServer)
    {
      if (!Function.checkDomain(sNameServer)) setMessage("2907", "NameServer必须为英文域名格式");
      // Contains compares strings with case-sensitive equality, so NS1.x.cn and ns1.x.cn count as
      // different and both are kept.
      if (!m_aNameServer.Contains(sNameServer)) m_aNameServer.Add(sNameServer);
      return true;
    }

    /*
     * 功能：设置域名NameServer
     * 输入：域名
     * 输出：布尔
     */
    public bool setNameServer_bravivel_com(string sNameServer)
    {
      // The body matches setNameServer(string): the same check, the same code 2907 and the same
      // skip of values already listed.
      if (!Function.checkDomain(sNameServer)) setMessage("2907", "NameServer必须为英文域名格式");
      if (!m_aNameServer.Contains(sNameServer)) m_aNameServer.Add(sNameServer);
      return true;
    }

    /*
     * 功能：设置域名Period
     * 输入：年限
     * 输出：布尔
     */
    public bool setPeriod(int iPeriod)
    {
      // The integer's decimal text goes through Function.checkNumber with bounds 1 and 4, which
      // the message describes as 1-4 characters. The assignment follows the check.
      if (!Function.checkNumber(iPeriod.ToString(), 1, 4)) setMessage("2905", "注册年限为1-4个字符");
      m_iPeriod = iPeriod;
      return true;
    }
      
    /*
     * 功能：设置域名Period
     * 输入：年限
     * 输出：布尔
     */
    public bool setPeriod(string sPeriod)
    {
    	// Unlike the int overload, a failed check returns false with code 29055 and leaves
    	// m_iPeriod unchanged.
    	if (!Function.checkNumber(sPeriod, 1, 4)) 
      {
        setMessage("29055", "注册年限为1-4个字符"); 
        return false;
      }
      // int.Parse runs only after checkNumber has accepted the text.
      m_iPeriod = int.Parse(sPeriod);
      return true;
    }
    
    /*
     * 功能：设置域名Registrar
     * 输入：注册商
     * 输出：布尔
     */
    public bool setRegistrar(string sRegistrar)
    {
      // Exact, case-sensitive match against CNNIC, ICANN and PIR, under code 2906.
      if (sRegistrar != "CNNIC" && sRegistrar != "ICANN" && sRegistrar != "PIR") 
      setMessage("2906", "注册商必须为CNNIC、ICANN或PIR");
			m_sRegistrar = sRegistrar;
			return true;
		}
      
    /*
     * 功能：设置状态集
     * 输入：状态集
     * 输出：布尔
     */
    public bool setStatus(ArrayList aStatus)
    {
			// Adopts the caller's list by reference with no checks. Items must be Hashtables with
			// "tag" and "value", since every reader casts them that way.
			m_aStatus = aStatus;
			return true;
		}

    /*
     * 功能：设置状态
     * 输入：类型、值
     * 输出：布尔
     */
    public bool setStatus(string sTag, string sValue)
    {
      // The foreach governs only the if that follows it. The scan returns early on a matching
      // tag/value pair, and a new entry is added only when none matched.
      foreach(Hashtable oStatus in m_aStatus)
      if (oStatus["tag"].ToString() == sTag && oStatus["value"].ToString() == sValue) 
      return true;
      Hashtable oNewStatus = new Hashtable();
      oNewStatus.Add("tag", sTag);
      oNewStatus.Add("value", sValue);
      m_aStatus.Add(oNewStatus);
      return true;
    }
  }
}
