/*
 * Builds and sends hosting management requests: opening a site, renewing it or its space or
 * database, adding space or database capacity, changing product, binding, unbinding and checking
 * domains, and reading or writing contact details and status. Request values live in private
 * fields filled through the set methods. Each host method calls setXML with a command name and a
 * concatenation of fields, appends child elements under /boot/request of m_oXML, then calls
 * sendServer. When sendServer returns true, most methods copy reply values read through
 * getContent, getAttributes and m_oServerXML back into the same fields, so one instance carries
 * state from one call to the next. The bound-domain list is used by the bind, check, new, renew,
 * update and contact commands and grows through setBindDomain, which skips duplicates.
 */
namespace DevKit.Core
{
	using System.Xml;
	using System;
	using System.Collections;
	using System.Text.RegularExpressions;


	/// <summary>
	/// None of the request helpers used below (setXML, m_oXML, sendServer, getContent,
	/// getAttributes, m_oServerXML, setMessage) is declared in this class, so they come from the
	/// InitFactory base chain.
	/// </summary>
	public class APIHost:InitFactory {
	
		/// <summary>
		/// Domains to send as "bind" elements; element 0 is treated as the primary domain by
		/// hostBindAdd, hostBindDelete and hostCheck, so those methods need at least one entry or
		/// the ArrayList indexer throws ArgumentOutOfRangeException.
		/// </summary>
		private ArrayList m_aBindDomain  ;
		private int m_iDbspace  ;
		/// <summary>
		/// Extra database capacity sent by hostAddDataBase, and read back by hostGetStatus from the
		/// "add" attribute of the dbspace result element.
		/// </summary>
		private int m_iDbspaceEx  ;
		private int m_iPeriod  ;
		private int m_iSpace  ;
		/// <summary>
		/// Extra site capacity sent by hostAddSpace, and read back by hostGetStatus from the "add"
		/// attribute of the space result element.
		/// </summary>
		private int m_iSpaceEx  ;
		/// <summary>
		/// Contact written into requests by hostNew and hostSetContact and replaced by
		/// hostGetContact; both getContactAsp and getContactInfo return this same reference.
		/// </summary>
		private DTOHost m_oHostContact  ;
		private string m_sCipher  ;
		private string m_sCreationDate  ;
		private string m_sDbname  ;
		private string m_sExpirationDate  ;
		private string m_sGroup  ;
		private string m_sHost  ;
		private string m_sProduct  ;
		private string m_sStatus  ;
		private string m_sUserName  ;
		/// <summary>
		/// Public input contact; setContactAsp validates it and then makes m_oHostContact point at
		/// the same object.
		/// </summary>
		public DTOHost oDTOHost  ;
    
		/// <summary>
		/// The list and both contact objects start non-null, while every string field starts null;
		/// a null string is not equal to "", so the empty-string checks in the host methods only
		/// catch a field explicitly set to "".
		/// </summary>
		public APIHost(){
			m_oHostContact = new DTOHost();
			m_aBindDomain = new ArrayList();
			oDTOHost = new DTOHost();
		}
      
		public ArrayList getBindDomain(){
			return m_aBindDomain;
		}
		public string getCipher(){
			return m_sCipher;
		}
		/// <summary>
		/// Returns the same object as getContactInfo, not a copy, so changes made through either
		/// reach the next request.
		/// </summary>
		public DTOHost getContactAsp(){
			return m_oHostContact;
		}
		public DTOHost getContactInfo(){
			return m_oHostContact;
		}
		public string getCreationDate(){
			return m_sCreationDate;
		}
		public string getDbname(){
			return m_sDbname;
		}
		public int getDbspace(){
			return m_iDbspace;
		}
		public int getDbspaceEx(){
			return m_iDbspaceEx;
		}
		public string getExpirationDate(){
			return m_sExpirationDate;
		}
		public string getGroup(){
			return m_sGroup;
		}
		public string getHost(){
			return m_sHost;
		}
		public int getPeriod(){
			return m_iPeriod;
		}
		public string getProduct(){
			return m_sProduct;
		}
		public int getSpace(){
			return m_iSpace;
		}
		public int getSpaceEx(){
			return m_iSpaceEx;
		}
		public string getStatus(){
			return m_sStatus;
		}
		public string getUserName(){
			return m_sUserName;
		}
      

		/// <summary>主机管理 数据库增容接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostAddDataBase(){
			// Input checks run before the request is built; whether setMessage stops the method is
			// decided outside this class, since the code here goes on to build the request either
			// way.
			if((m_sProduct=="") || (m_sUserName=="") ||(m_iDbspaceEx.ToString()==""))
				setMessage("3917","增加数据库空间没有获取到必要参数");

			// The second argument is the plain concatenation of the fields, e.g. product "site1",
			// username "web01" and dbspaceEx 50 give "site1web0150".
			setXML("HOST_ADD_DATABASE",m_sProduct+m_sUserName+m_iDbspaceEx.ToString());
        
			// setXML must leave a /boot/request node in m_oXML; if SelectSingleNode returns null,
			// the first AppendChild throws NullReferenceException.
			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);

			ele_product = m_oXML.CreateElement("database");
			ele_product.InnerText=m_iDbspaceEx.ToString();
			oRequestNode.AppendChild(ele_product);

			// A failed send returns false without touching any field.
			if(!this.sendServer())
				return false;
			//对返回信息的处理
			try
			{
				//网站
				m_sProduct=getContent("/boot/result/product");
				//用户名
				m_sUserName=getContent("/boot/result/username");
				//数据库容量
				m_iDbspace=Int32.Parse(getContent("/boot/result/database"));
			}
			catch{}
			// Returns true whenever the send succeeded, even if reading the reply threw; fields
			// assigned before the throw keep the new values, e.g. a non-numeric database value
			// leaves product and username updated but m_iDbspace unchanged.
			return true;
		}

		/// <summary>主机管理 扩展增容接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostAddSpace(){
			// Same flow as hostAddDataBase, with a "space" element carrying m_iSpaceEx in place of
			// the database element.
			if((m_sProduct=="") || (m_sUserName=="") ||(m_iSpaceEx.ToString()==""))
				setMessage("3916","扩容没有获取到必要参数");

			setXML("HOST_ADD_SPACE",m_sProduct+m_sUserName+m_iSpaceEx.ToString());
        
			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);

			ele_product = m_oXML.CreateElement("space");
			ele_product.InnerText=m_iSpaceEx.ToString();
			oRequestNode.AppendChild(ele_product);

			if(!this.sendServer())
				return false;
			//对返回信息的处理
			try
			{
				//网站
				m_sProduct=getContent("/boot/result/product");
				//用户名
				m_sUserName=getContent("/boot/result/username");
				//网站容量
				m_iSpace=Int32.Parse(getContent("/boot/result/space"));
			}
			catch{}
			// As in hostAddDataBase, a parse failure on the space value leaves m_iSpace unchanged
			// but still returns true.
			return true;
		}

		/// <summary>主机绑定域名</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostBindAdd(){
			// Only the first domain goes through Function.checkDomain and into the setXML key, yet
			// every entry of the list is sent as a "bind" element.
			string sDomain=m_aBindDomain[0].ToString();

			if(!Function.checkDomain(sDomain))
				setMessage("3918","网站域名绑定域名不合法");

			if((m_sProduct=="") || (m_sUserName==""))
				setMessage("3919","网站域名绑定域名没有获取到必要参数");

			// Example key: product "site1", username "web01", first domain "a.com" give
			// "site1web01a.com".
			setXML("HOST_BIND_ADD",m_sProduct+m_sUserName+sDomain);

			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);

			// One "bind" element for each domain in the list.
			foreach(string domain in m_aBindDomain)
			{
				ele_product = m_oXML.CreateElement("bind");
				ele_product.InnerText=domain;
				oRequestNode.AppendChild(ele_product);
			}
        
			if(!this.sendServer())
				return false;
			//对返回信息的处理
			try
			{
				XmlNodeList oBindList;
				// The reply's bind items are merged into the existing list rather than replacing
				// it, e.g. list [a.com] with items [a.com, b.com] becomes [a.com, b.com], the
				// duplicate being skipped by setBindDomain.
				m_sProduct=getContent("/boot/result/product");
				m_sUserName=getContent("/boot/result/username");
				m_sHost=getContent("/boot/result/host");
				oBindList=m_oServerXML.SelectNodes("//boot/result/bind/item");
				//绑定域名
				foreach(XmlNode oItem in oBindList)
					setBindDomain(oItem.InnerText);
			}
			catch{}
			return true;
		}

		/// <summary>主机解除绑定</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostBindDelete()
		{
			// As with binding, only element 0 is validated and used in the setXML key, while the
			// whole list is sent, so several domains can be named in one unbind request.
			string sDomain=m_aBindDomain[0].ToString();

			if(!Function.checkDomain(sDomain))
				setMessage("3920","解除域名绑定域名不合法");

			if((m_sProduct=="") || (m_sUserName==""))
				setMessage("3921","解除域名绑定没有获取到必要参数");

			setXML("HOST_BIND_DELETE",m_sProduct+m_sUserName+sDomain);

			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);

			foreach(string domain in m_aBindDomain)
			{
				ele_product = m_oXML.CreateElement("bind");
				ele_product.InnerText=domain;
				oRequestNode.AppendChild(ele_product);
			}
        
			if(!this.sendServer())
				return false;
			//对返回信息的处理
			try
			{
				// The local list is replaced by the result items, the domains still bound.
				XmlNodeList oBindList;
				m_sProduct=getContent("/boot/result/product");
				m_sUserName=getContent("/boot/result/username");
				m_sHost=getContent("/boot/result/host");
				oBindList=this.m_oServerXML.SelectNodes("//boot/result/bind/item");
				//绑定域名
				m_aBindDomain = new ArrayList();
				foreach(XmlNode oItem in oBindList)
					setBindDomain(oItem.InnerText);
			}
			catch{}

			return true;
		}
      
		/// <summary>检查域名是否可以绑定</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostCheck(){
			// Requires a non-empty list; element 0 is compared with "" and used alone as the
			// setXML key, and no product or username element is sent.
			string sDomain = m_aBindDomain[0].ToString();
			if(sDomain=="")
				setMessage("3901","域名不合法,可能为空");

			// Unlike the other commands, this request carries only "bind" elements, one for each
			// domain in the list.
			setXML("HOST_CHECK",sDomain);

			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			foreach(string domain in m_aBindDomain)
			{
				XmlElement  ele_product = m_oXML.CreateElement("bind");
				ele_product.InnerText=domain;
				oRequestNode.AppendChild(ele_product);
			}
     
			//处理执行操作
			if(this.sendServer())
			{

				// The reply's single bind value is added to the list unless it is already there.
				setBindDomain(getContent("/boot/result/bind"));
				// Success means the reply status, with surrounding whitespace trimmed, is exactly
				// "available"; any other status calls setMessage with 3904 and falls through to
				// return false.
				if (getContent("/boot/result/status").Trim()=="available")
					return true;
				setMessage("3904","域名不可以绑定");
			}
			//没有操作成功的情况
			return false;
		}

		/// <summary>主机管理 数据库续费接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostDataBaseRenew(){
			// Renews the database for m_iPeriod; the flow matches hostRenew without bind elements.
			if((m_sProduct=="") || (m_sUserName=="")||(m_iPeriod.ToString()==""))
				setMessage("3913","网站续费没有获取到必要参数");
        
			setXML("HOST_RENEW_DATABASE",m_sProduct+m_sUserName+m_iPeriod.ToString());

			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			//处理用户名
			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);
        
			//处理网站周期
			ele_product= m_oXML.CreateElement("period");
			ele_product.InnerText=m_iPeriod.ToString();
			oRequestNode.AppendChild(ele_product);

			if(!this.sendServer())
				return false;
			//对返回信息的处理
			m_sProduct=getContent("/boot/result/product");
			// These reads are not wrapped in try, so any exception from getContent reaches the
			// caller instead of being swallowed; the expiration path has no leading slash, so it
			// is resolved relative to whatever context node getContent uses.
			m_sUserName=getContent("/boot/result/username");
			m_sExpirationDate=getContent("boot/result/expirationdate");
			return true;
		}

		/// <summary>主机管理获取联系人信息接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostGetContact(){
			if((m_sProduct=="") || (m_sUserName==""))
				setMessage("3923","没有获取到获取网站联系人信息的必要参数");

			setXML("HOST_GET_CONTACT",m_sProduct+m_sUserName);

			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);

			if(!this.sendServer())
				return false;
			//对返回信息的处理
			try
			{

				// A fresh DTOHost is filled so that a failure part-way leaves the stored contact
				// untouched: setContactInfo runs only after all ten fields were read.
				DTOHost oHostContact;
				oHostContact=new DTOHost();
				// The reply's "street" element fills the Address property, matching the mapping
				// used when contacts are sent.
				oHostContact.setOrganization(getContent("/boot/result/contact/organization"));
				oHostContact.setAddress(getContent("/boot/result/contact/street"));
				oHostContact.setCity(getContent("/boot/result/contact/city"));
				oHostContact.setProvince(getContent("/boot/result/contact/province"));
				oHostContact.setCountry(getContent("/boot/result/contact/country"));
				oHostContact.setPostcode(getContent("/boot/result/contact/postcode"));
				oHostContact.setName(getContent("/boot/result/contact/name"));
				oHostContact.setPhone(getContent("/boot/result/contact/phone"));
				oHostContact.setFax(getContent("/boot/result/contact/fax"));
				oHostContact.setEmail(getContent("/boot/result/contact/email"));
				//设置联系人
				setContactInfo(oHostContact);
			}
			catch{}
			// Returns true once the send succeeded, whether or not the contact could be read.
			return true;
		}


		/// <summary>主机管理获取网站状态接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostGetStatus(){
			if((m_sProduct=="") || (m_sUserName==""))
				setMessage("3922","没有获取到获取网站状态的必要参数");

			setXML("HOST_GET_STATUS",m_sProduct+m_sUserName);

			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);

			if(!this.sendServer())
				return false;
			//对返回信息的处理
			try
			{
				// Reads the full site record; fields are assigned in order, so a failing
				// Int32.Parse stops the rest of the block.
				XmlNodeList oBindList;
				//网站
				m_sProduct=getContent("/boot/result/product");
				//WEB号
				m_sUserName=getContent("/boot/result/username");
				//机房
				m_sGroup=getContent("/boot/result/group");
				//加密
				m_sCipher=getContent("/boot/result/cipher");
				//状态
				m_sStatus=getContent("/boot/result/status");
				//域名
				m_sHost=getContent("/boot/result/host");
				//创建时间
				m_sCreationDate=getContent("/boot/result/creationdate");
				//失效时间
				m_sExpirationDate=getContent("/boot/result/expirationdate");
				//绑定域名
				oBindList=m_oServerXML.SelectNodes("//boot/result/bind/item");
				// Bind items are merged into the existing list without clearing it first, so
				// domains already listed stay even if the reply no longer names them.
				foreach(XmlNode oItem in oBindList)
					setBindDomain(oItem.InnerText);
				//网站容量
				m_iSpace=Int32.Parse(getContent("/boot/result/space"));
				//网站增加容量
				m_iSpaceEx=Int32.Parse(getAttributes("/boot/result/space","add"));
				//数据库
				m_sDbname=getContent("/boot/result/dbname");
				//数据库容量
				m_iDbspace=Int32.Parse(getContent("/boot/result/dbspace"));
				//数据库增加容量
				m_iDbspaceEx=Int32.Parse(getAttributes("/boot/result/dbspace","add"));
			}
			catch{}
			// Returns true after a successful send even if the block threw, e.g. a missing or
			// non-numeric "add" attribute on space leaves m_iSpaceEx and every field after it
			// (dbname, dbspace, dbspace add) at their earlier values.
			return true;
		}
	
		/// <summary>主机管理添加网站接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostNew(){
			// Opening a site needs no username; the setXML key is product plus period, e.g. "PK_A"
			// and 1 give "PK_A1".
			if((m_sProduct=="") || (m_iPeriod.ToString()==""))
				setMessage("3907","没有获取到开通网站的必要参数");

			setXML("HOST_NEW",m_sProduct+m_iPeriod.ToString());

			//处理网站
			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);
			//如果是打包产品,需要判断一下域名的合法性
			try
			{
				// Products whose name starts with "PK_" must come with domains, e.g. "PK_BASIC"
				// matches while "XPK_BASIC" does not; each listed domain must pass
				// Function.checkDomain.
				if(Regex.IsMatch(m_sProduct,"^PK_"))
				{
					// An empty domain list is refused as well.
					if(m_aBindDomain.Count==0)
						setMessage("3908","你买的是打包产品,必须要有域名");
					foreach(string domain in m_aBindDomain)
					{
						if(!Function.checkDomain(domain))
							setMessage("3908","你买的是打包产品,必须要有域名");
					}
				}
			}
			catch
			{
				// Any exception raised in the package check, such as an InvalidCastException from
				// the foreach when a list entry is not a string, is turned into message 3909.
				setMessage("3909","开通网站输入数据的非法，可能为空");
			}
			//处理绑定域名
			foreach(string domain in m_aBindDomain)
			{
				ele_product = m_oXML.CreateElement("bind");
				ele_product.InnerText=domain;
				oRequestNode.AppendChild(ele_product);
			}
        
			//处理机房,机房可能没有
			ele_product = m_oXML.CreateElement("group");
			// The group element is always sent; if m_sGroup was never set it is null, and
			// assigning null InnerText yields an empty element.
			ele_product.InnerText=m_sGroup;
			oRequestNode.AppendChild(ele_product);

			//处理网站周期
			ele_product= m_oXML.CreateElement("period");
			ele_product.InnerText=m_iPeriod.ToString();
			oRequestNode.AppendChild(ele_product);

			//处理联系人,现在是一个结点
			DTOHost oHostContact;
			// The contact comes from m_oHostContact; its ten children are built in a fixed order
			// and the whole contact element is appended to the request only after all of them
			// exist.
			oHostContact=this.getContactInfo();
			XmlElement  ele_contact = m_oXML.CreateElement("contact");
			//机构
			ele_product = m_oXML.CreateElement("organization");
			ele_product.InnerText=oHostContact.getOrganization();
			ele_contact.AppendChild(ele_product);
			//地址
			ele_product = m_oXML.CreateElement("street");
			ele_product.InnerText=oHostContact.getAddress();
			ele_contact.AppendChild(ele_product);
			//城市
			ele_product = m_oXML.CreateElement("city");
			ele_product.InnerText=oHostContact.getCity();
			ele_contact.AppendChild(ele_product);
			//省份
			ele_product = m_oXML.CreateElement("province");
			ele_product.InnerText=oHostContact.getProvince();
			ele_contact.AppendChild(ele_product);
			//国家
			ele_product = m_oXML.CreateElement("country");
			ele_product.InnerText=oHostContact.getCountry();
			ele_contact.AppendChild(ele_product);
			//邮编
			ele_product = m_oXML.CreateElement("postcode");
			ele_product.InnerText=oHostContact.getPostcode();
			ele_contact.AppendChild(ele_product);
			//姓名
			ele_product = m_oXML.CreateElement("name");
			ele_product.InnerText=oHostContact.getName();
			ele_contact.AppendChild(ele_product);
			//电话
			ele_product = m_oXML.CreateElement("phone");
			ele_product.InnerText=oHostContact.getPhone();
			ele_contact.AppendChild(ele_product);
			//传真
			ele_product = m_oXML.CreateElement("fax");
			ele_product.InnerText=oHostContact.getFax();
			ele_contact.AppendChild(ele_product);
			//电子邮件
			ele_product = m_oXML.CreateElement("email");
			ele_product.InnerText=oHostContact.getEmail();
			ele_contact.AppendChild(ele_product);
			//把联系人结点加入
			oRequestNode.AppendChild(ele_contact);

			// On failure nothing from the reply is applied and the entered fields are kept.
			if(!this.sendServer())
				return false;
			//对返回信息的处理
			try
			{
				XmlNodeList oBindList;
				// The server assigns the username, so after a successful open it is taken from the
				// reply and later commands can use it.
				m_sProduct=getContent("/boot/result/product");
				m_sUserName=getContent("/boot/result/username");
				m_sGroup=getContent("/boot/result/group");
				m_sCipher=getContent("/boot/result/cipher");
				m_sHost=getContent("/boot/result/host");
				m_sCreationDate=getContent("/boot/result/creationdate");
				m_sExpirationDate=getContent("boot/result/expirationdate");
				// 设置绑定接口
				oBindList=m_oServerXML.SelectNodes("//boot/result/bind/item");
				foreach(XmlNode oItem in oBindList)
					setBindDomain(oItem.InnerText);
				//设置数据库名
				m_sDbname=getContent("/boot/result/dbname");
				//设置数据库空间
				m_iDbspace=Int32.Parse(getContent("/boot/result/dbspace"));
				//设置空间
				m_iSpace=Int32.Parse(getContent("/boot/result/space"));
			}
			catch{}
			// True after a successful send even if a dbspace or space value could not be parsed;
			// m_iSpace is read last, so it stays unchanged whenever dbspace fails.
			return true;
		}
      
		/// <summary>主机管理 主机续费接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostRenew(){
			if((m_sProduct=="") || (m_sUserName=="")||(m_iPeriod.ToString()==""))
				setMessage("3913","网站续费没有获取到必要参数");
        
			setXML("HOST_RENEW",m_sProduct+m_sUserName+m_iPeriod.ToString());

			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			//处理用户名
			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);
        

			//处理绑定域名
			try
			{
				// For "PK_" products every listed domain must pass Function.checkDomain; an empty
				// list passes, since the loop body never runs.
				if(Regex.IsMatch(m_sProduct,"^PK_")){
					foreach(string domain in m_aBindDomain){
						if(!Function.checkDomain(domain))
							setMessage("3914","你买的是打包产品,必须要有域名");
					}
				}
			}
			catch
			{
				// Exceptions from the package check, such as a non-string list entry, become
				// message 3915 and the request is still built.
				setMessage("3915","输入数据的非法，可能为空");
			}

			// The full domain list is sent with the renewal after the check.
			foreach(string domain in m_aBindDomain)
			{
				ele_product = m_oXML.CreateElement("bind");
				ele_product.InnerText=domain;
				oRequestNode.AppendChild(ele_product);
			}
        
			//处理网站周期
			ele_product= m_oXML.CreateElement("period");
			ele_product.InnerText=m_iPeriod.ToString();
			oRequestNode.AppendChild(ele_product);

			if(!this.sendServer())
				return false;
			//对返回信息的处理
			try
			{
				XmlNodeList oBindList;
				m_sProduct=getContent("/boot/result/product");
				m_sUserName=getContent("/boot/result/username");
				// Reply bind items are merged into the list with duplicates skipped, as in
				// hostBindAdd.
				m_sExpirationDate=getContent("boot/result/expirationdate");
				oBindList=m_oServerXML.SelectNodes("//boot/result/bind/item");
				//绑定域名
				foreach(XmlNode oItem in oBindList)
					setBindDomain(oItem.InnerText);
			}
			catch{}
			return true;
		}

		/// <summary>主机管理设置联系人信息接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostSetContact(){
			if((m_sProduct=="") || (m_sUserName==""))
				setMessage("3924","没有获取到修改网站联系人信息必要参数");

			setXML("HOST_SET_CONTACT",m_sProduct+m_sUserName);

			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);

			// The current domain list is sent alongside the contact, each entry as a "bind"
			// element.
			foreach(string domain in m_aBindDomain)
			{
				ele_product = m_oXML.CreateElement("bind");
				ele_product.InnerText=domain;
				oRequestNode.AppendChild(ele_product);
			}

			DTOHost oHostContact;
			oHostContact=this.getContactInfo();
			XmlElement  ele_contact = m_oXML.CreateElement("contact");
			//机构
			ele_product = m_oXML.CreateElement("organization");
			ele_product.InnerText=oHostContact.getOrganization();
			ele_contact.AppendChild(ele_product);
			//地址
			ele_product = m_oXML.CreateElement("street");
			ele_product.InnerText=oHostContact.getAddress();
			ele_contact.AppendChild(ele_product);
			//城市
			ele_product = m_oXML.CreateElement("city");
			ele_product.InnerText=oHostContact.getCity();
			ele_contact.AppendChild(ele_product);
			//省份
			ele_product = m_oXML.CreateElement("province");
			ele_product.InnerText=oHostContact.getProvince();
			ele_contact.AppendChild(ele_product);
			//国家
			ele_product = m_oXML.CreateElement("country");
			ele_product.InnerText=oHostContact.getCountry();
			ele_contact.AppendChild(ele_product);
			//邮编
			ele_product = m_oXML.CreateElement("postcode");
			ele_product.InnerText=oHostContact.getPostcode();
			ele_contact.AppendChild(ele_product);
			//姓名
			ele_product = m_oXML.CreateElement("name");
			ele_product.InnerText=oHostContact.getName();
			ele_contact.AppendChild(ele_product);
			//电话
			ele_product = m_oXML.CreateElement("phone");
			ele_product.InnerText=oHostContact.getPhone();
			ele_contact.AppendChild(ele_product);
			//传真
			ele_product = m_oXML.CreateElement("fax");
			ele_product.InnerText=oHostContact.getFax();
			ele_contact.AppendChild(ele_product);
			//电子邮件
			ele_product = m_oXML.CreateElement("email");
			ele_product.InnerText=oHostContact.getEmail();
			ele_contact.AppendChild(ele_product);
			oRequestNode.AppendChild(ele_contact);

			if(!this.sendServer())
				return false;

			// The reply is not read here; the stored contact stays as the caller set it, and the
			// result only reflects sendServer.
			return true;
		}

		/// <summary>主机管理 空间续费接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostSpaceRenew(){
			if((m_sProduct=="") || (m_sUserName=="")||(m_iPeriod.ToString()==""))
				setMessage("3913","网站续费没有获取到必要参数");
        
			setXML("HOST_RENEW_SPACE",m_sProduct+m_sUserName+m_iPeriod.ToString());

			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			ele_product.InnerText=m_sProduct;
			oRequestNode.AppendChild(ele_product);

			//处理用户名
			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);
        
			//处理网站周期
			ele_product= m_oXML.CreateElement("period");
			ele_product.InnerText=m_iPeriod.ToString();
			oRequestNode.AppendChild(ele_product);

			if(!this.sendServer())
				return false;
			//对返回信息的处理
			m_sProduct=getContent("/boot/result/product");
			// Same reply handling as hostDataBaseRenew, with no try block around the reads.
			m_sUserName=getContent("/boot/result/username");
			m_sExpirationDate=getContent("boot/result/expirationdate");
			return true;
		}

		/// <summary>主机管理 变更主机接口</summary>
		/// <returns>核心执行成功与否标志</returns>
		public bool hostUpdate(string sNewProduct){
			// sNewProduct replaces m_sProduct in the check and in the setXML key, e.g. "PK_B",
			// "web01" and 2 give "PK_Bweb012".
			if(( sNewProduct=="") || (m_sUserName=="") ||(m_iPeriod.ToString()=="") )
				setMessage("3910","没有获取到网站变更必要参数");

			setXML("HOST_UPDATE",sNewProduct+m_sUserName+m_iPeriod.ToString());

			//处理网站
			XmlNode oRequestNode = m_oXML.SelectSingleNode("/boot/request");
			XmlElement  ele_product = m_oXML.CreateElement("product");
			// The product element carries the current product in its "exist" attribute and the new
			// product as its text, so both travel in one element.
			ele_product.SetAttribute("exist",m_sProduct);
			ele_product.InnerText=sNewProduct;
			oRequestNode.AppendChild(ele_product);
			//如果是打包产品,需要判断一下域名的合法性
			try
			{
				// The package-product check looks at the new product, sNewProduct.
				if(Regex.IsMatch(sNewProduct,"^PK_"))
				{
					// Domains are checked only when the new product starts with "PK_"; an empty
					// list passes.
					foreach(string domain in m_aBindDomain)
					{
						if(!Function.checkDomain(domain))
							setMessage("3911","你买的是打包产品,必须要有域名");
					}
				}
			}
			catch
			{
				setMessage("3912","输入数据的非法，可能为空");
			}
			//处理用户名
			ele_product = m_oXML.CreateElement("username");
			ele_product.InnerText=m_sUserName;
			oRequestNode.AppendChild(ele_product);
        
			//处理绑定域名
			foreach(string domain in m_aBindDomain)
			{
				ele_product = m_oXML.CreateElement("bind");
				ele_product.InnerText=domain;
				oRequestNode.AppendChild(ele_product);
			}
        
			//处理机房,机房可能没有
			ele_product = m_oXML.CreateElement("group");
			ele_product.InnerText=m_sGroup;
			oRequestNode.AppendChild(ele_product);

			//处理网站周期
			ele_product= m_oXML.CreateElement("period");
			ele_product.InnerText=m_iPeriod.ToString();
			oRequestNode.AppendChild(ele_product);

			if(!this.sendServer())
				return false;
			//对返回信息的处理
			try
			{
				// Reply values go through the set methods, so they are validated: setProduct
				// leaves m_sProduct at the old value if the reply's product fails the 1 to 20
				// length check, while setGroup and setUserName assign even after a failed check.
				XmlNodeList oBindList;
				//设置网站
				setProduct(getContent("/boot/result/product"));
				//设置用户名
				setUserName(getContent("/boot/result/username"));
				//设置机房
				setGroup(getContent("/boot/result/group"));
				//设置加密
				setCipher(getContent("/boot/result/cipher"));
				//设置域名
				setHost(getContent("/boot/result/host"));
				//创建时间
				m_sCreationDate=getContent("/boot/result/creationdate");
				//失效时间
				m_sExpirationDate=getContent("boot/result/expirationdate");
				// 设置绑定接口
				oBindList = m_oServerXML.SelectNodes("//boot/result/bind/item");
				foreach(XmlNode oItem in oBindList)
					setBindDomain(oItem.InnerText);
				//数据库名
				m_sDbname=getContent("/boot/result/dbname");
				//数据库容量
				m_iDbspace=Int32.Parse(getContent("/boot/result/dbspace"));
				//设置空间
				m_iSpace=Int32.Parse(getContent("/boot/result/space"));
			}
			catch{}
			// As elsewhere, true after a successful send even if the dbspace or space parse
			// failed.
			return true;
		}
      

		/// <summary>设置域名</summary>
		/// <param name="aDomain">域名数组</param>
		/// <returns>各项填充是否成功</returns>
		public bool setBindDomain(ArrayList aDomain){
			// Stores the caller's list itself, so later setBindDomain(string) calls and reply
			// merges change the caller's ArrayList too; a null list would make the later Contains
			// and foreach calls throw.
			m_aBindDomain=aDomain; 
			return true;
		}
		/// <summary>设置域名</summary>
		/// <param name="sDomain">域名,只能有一个域名</param>
		/// <returns>各项填充是否成功</returns>
		public bool setBindDomain(string sDomain){
			// Adds only values not already present, using ArrayList.Contains, which compares with
			// Equals, so "a.com" and "A.com" both stay.
			if(!m_aBindDomain.Contains(sDomain))
			m_aBindDomain.Add(sDomain); 
			return true;
		}
		/// <summary>设置加密</summary>
		/// <param name="sCipher">加密串</param>
		/// <returns>各项填充是否成功</returns>
		public bool setCipher(string sCipher){
			m_sCipher=sCipher; 
			return true;
		}
		/// <summary>设置联系人和对象</summary>
		/// <returns>各项填充是否成功</returns>
		public bool setContactAsp(){
		
			// 检查联系人信息
			if(oDTOHost.checkMessage())
				setMessage(oDTOHost.getCode(),oDTOHost.getMessage());
			
			// Assigned whatever checkMessage reported, so m_oHostContact and oDTOHost end up as
			// one shared object.
			m_oHostContact=oDTOHost; 
			return true;
		}
		/// <summary>设置联系人信息DTO对象</summary>
		/// <param name="oDTOHostContact">联系人DTO对象</param>
		/// <returns>各项填充是否成功</returns>
		public bool setContactInfo(DTOHost oDTOHostContact){
			m_oHostContact=oDTOHostContact; 
			return true;
		}
      
		/// <summary>设置创建日期</summary>
		/// <param name="sCreationDate">创建日期</param>
		/// <returns>各项填充是否成功</returns>
		public bool setCreationDate(string sCreationDate){
			m_sCreationDate=sCreationDate; 
			return true;
		}
		/// <summary>设置数据库名称</summary>
		/// <param name="sDbname">数据库名称</param>
		/// <returns>各项填充是否成功</returns>
		public bool setDbname(string sDbname){
			m_sDbname=sDbname; 
			return true;
		}
		/// <summary>设置数据库空间</summary>
		/// <param name="iDbspace">数据库空间</param>
		/// <returns>各项填充是否成功</returns>
		public bool setDbspace(int iDbspace){
			m_iDbspace=iDbspace; 
			return true;
		}
		/// <summary>设置数据库空间</summary>
		/// <param name="sDbspace">数据库空间</param>
		/// <returns>各项填充是否成功</returns>
		public bool setDbspace(string sDbspace){
			// "" leaves the field unchanged; anything else goes to Int32.Parse, which throws for
			// null, non-numeric text or values beyond int range.
			if(sDbspace != "")
				m_iDbspace=Int32.Parse(sDbspace); 
			return true;
		}
		/// <summary>设置扩展空间</summary>
		/// <param name="iDbspaceEx">扩展空间</param>
		/// <returns>各项填充是否成功</returns>
		public bool setDbspaceEx(int iDbspaceEx){
			m_iDbspaceEx=iDbspaceEx; 
			return true;
		}
		/// <summary>设置扩展空间</summary>
		/// <param name="sDbspaceEx">扩展空间</param>
		/// <returns>各项填充是否成功</returns>
		public bool setDbspaceEx(string sDbspaceEx){
			if(sDbspaceEx!="") 
				m_iDbspaceEx=Int32.Parse(sDbspaceEx); 
			return true;
		}
		/// <summary>设置失效日期</summary>
		/// <param name="sExpirationDate">失效日期</param>
		/// <returns>各项填充是否成功</returns>
		public bool setExpirationDate(string sExpirationDate){
			m_sExpirationDate=sExpirationDate; 
			return true;
		}
		/// <summary>设置服务器机房</summary>
		/// <param name="sGroup">服务器机房</param>
		/// <returns>各项填充是否成功</returns>
		public bool setGroup(string sGroup){
			// The 1 and 10 bounds go to Function.checkLength; the value is stored even when the
			// check fails.
			if(!Function.checkLength(sGroup,1,10))
				setMessage("3905","机房字符串不符合要求，长度范围为1-10");
			m_sGroup=sGroup; 
			return true;
		}
		/// <summary>设置域名</summary>
		/// <param name="sHost">域名</param>
		/// <returns>各项填充是否成功</returns>
		public bool setHost(string sHost){
			m_sHost=sHost; 
			return true;
		}
		/// <summary>设置年限</summary>
		/// <param name="iPeriod">年限</param>
		/// <returns>各项填充是否成功</returns>
		public bool setPeriod(int iPeriod){
			// The int is turned into text for Function.checkNumber with bounds 1 and 11, and is
			// stored even when the check fails, unlike the string overload.
			if(!Function.checkNumber(iPeriod.ToString(),1,11))
				setMessage("3906","年限不符合要求，长度范围为1-11");
			m_iPeriod=iPeriod; 
			return true;
		}
		/// <summary>设置年限</summary>
		/// <param name="sPeriod">年限</param>
		/// <returns>各项填充是否成功</returns>
		public bool setPeriod(string sPeriod){
			// A failed check returns false and keeps the earlier period; only text that passed is
			// parsed, so Int32.Parse can still throw only for values the check let through.
			if(!Function.checkNumber(sPeriod,1,11)){
				setMessage("3906","年限不符合要求，长度范围为1-11");
				return false;
			}
			m_iPeriod=Int32.Parse(sPeriod); 
			return true;
		}
		/// <summary>设置网站名称</summary>
		/// <param name="sProduct">网站名称</param>
		/// <returns>各项填充是否成功</returns>
		public bool setProduct(string sProduct){
			// Failing the 1 to 20 length check returns false without storing, so the previous
			// product stays in place for the next request.
			if(!Function.checkLength(sProduct,1,20)){
				setMessage("3902","网站名称字符串不符合要求，长度范围为1-20");
				return false;
			}
			m_sProduct=sProduct; 
			return true;
		}
		/// <summary>设置空间</summary>
		/// <param name="iSpace">空间</param>
		/// <returns>各项填充是否成功</returns>
		public bool setSpace(int iSpace){
			m_iSpace=iSpace; 
			return true;
		}
		/// <summary>设置空间</summary>
		/// <param name="sSpace">空间</param>
		/// <returns>各项填充是否成功</returns>
		public bool setSpace(string sSpace){
			// Same rule as setDbspace(string): "" is ignored and other text must parse as an int.
			if(sSpace!="")
				m_iSpace=Int32.Parse(sSpace); 
			return true;
		}
		/// <summary>设置扩展空间</summary>
		/// <param name="iSpaceEx">扩展空间</param>
		/// <returns>各项填充是否成功</returns>
		public bool setSpaceEx(int iSpaceEx){
			m_iSpaceEx=iSpaceEx; 
			return true;
		}
		/// <summary>设置扩展空间</summary>
		/// <param name="sSpaceEx">扩展空间</param>
		/// <returns>各项填充是否成功</returns>
		public bool setSpaceEx(string sSpaceEx){
			if(sSpaceEx!="")
				m_iSpaceEx=Int32.Parse(sSpaceEx); 
			return true;
		}
		/// <summary>设置网站状态</summary>
		/// <param name="sStatus">网站状态</param>
		/// <returns>各项填充是否成功</returns>
		public bool setStatus(string sStatus){
			m_sStatus=sStatus;
			return true;
		}
		/// <summary>设置web号</summary>
		/// <param name="sUsername">web号</param>
		/// <returns>各项填充是否成功</returns>
		public bool setUserName(string sUsername){
			// The value is stored even when Function.checkLength rejects it, and the method still
			// returns true.
			if(!Function.checkLength(sUsername,1,20))
				setMessage("3903","网站web号字符串不符合要求，长度范围为1-20");
			m_sUserName=sUsername; 
			return true;
		}
    }
}
