/*
 * Builds request documents for system-level server operations and reads the replies. The
 * operations are package download and packing, account online status and top-up, and the
 * authorised IP list. Every method works in the same order on inherited state: setXML starts a
 * request, child elements are appended under /boot/request of m_oXML, and sendServer sends it.
 * Replies are then read with getContent or from m_oServerXML. A false from sendServer ends each
 * call with that method's failure value, and most methods return true after any successful send
 * without reading the reply.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Collections;

namespace DevKit.Core
{
	public class APISystem:InitFactory
	{
		public APISystem()
		{
		}

		/// <summary>
		/// 系统数据下载
		/// </summary>
		private bool dataGet(string sFile,string sToDir)
		{
			// The package name is the agent ID, a dot and the requested file, so agent A1 and file
			// data.zip give A1.data.zip. The same name is sent to the server and used for the
			// local file.
			string sPackageName = getAgentID() +"."+ sFile;
			
			setXML("DATA_GET",sPackageName);

			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");	
			XmlElement xTemp = m_oXML.CreateElement("package");
			xTemp.InnerText = sPackageName;
			xRequest.AppendChild(xTemp);
			
			if(!sendServer())return false;
			try
			{
				//Base64解码
				Encoding oEncoding = Encoding.GetEncoding("gb2312");				
				// The reply's data node is Base64 text, and the decoded bytes are written to disk
				// unchanged.
				byte[] bBase64 = Convert.FromBase64String(getContent("//boot/result/data"));
				oEncoding.GetString(bBase64);

				//生成文件
				FileStream fStream = new FileStream(sToDir + sPackageName,FileMode.Create);
				// The path is plain concatenation, so sToDir needs its trailing separator: /tmp/
				// and A1.data.zip give /tmp/A1.data.zip. FileMode.Create replaces an existing file
				// of that name.
				fStream.Write(bBase64,0,bBase64.Length);
				fStream.Close();
			}
			catch
			{
				// Any exception in the try block, a malformed Base64 payload included, ends here
				// with code 1909 and false.
				setMessage("1909","目录("+sToDir+")没有写入权限");
				return false;
			}

			return true;
			
		}
		
		/// <summary>
		/// 在线最大传数据数大小打包
		/// </summary>
		private int dataPack(string sProduct,string sBeginDate,string sEndDate,string sServiceKey)
		{

			setXML("DATA_PACK",sProduct);
			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("product");
			
			xTemp.InnerText = sProduct;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("servicekey");
			xTemp.InnerText = sServiceKey;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("begindate");
			xTemp.InnerText = sBeginDate;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("enddate");
			xTemp.InnerText = sEndDate;
			xRequest.AppendChild(xTemp);


			if(!sendServer())return 0;
			// Int32.Parse throws if packagesum is not an integer. A failed send returns 0, the
			// same value as a reply of zero packages.
			return Int32.Parse(getContent("/boot/result/packagesum"));
		}

		/// <summary>
		/// 查看当前帐户的Online状态
		/// </summary>
		private string onlineCheck(string sAccount)
		{
			// An empty account is replaced by a fixed default account, and the three other online
			// methods apply the same default.
			if (sAccount == "")sAccount = "6172";
			setXML("ONLINE_CHECK","");
			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("account");
			xTemp.InnerText = sAccount;
			xRequest.AppendChild(xTemp);

			// There are three outcomes: inexistence when the send fails, Open only when the
			// trimmed status is exactly Open (case-sensitive), and Close for any other status.
			if (!sendServer())return "inexistence";
			if ( getContent("/boot/result/status").Trim() == "Open" )
				return "Open";
			return "Close";
		}

		/// <summary>
		/// 关闭帐户的Online状态
		/// </summary>
		private bool onlineClose(string sAccount)
		{
			if (sAccount == "")sAccount = "6172";
			setXML("ONLINE_CLOSE","");
			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("account");
			xTemp.InnerText = sAccount;
			xRequest.AppendChild(xTemp);

			if (!sendServer())return false;
			return true;
		}

		/// <summary>
		/// 在线产品充值
		/// </summary>
		private bool onlineIncrease(string sBillno,string sAmount,string sAccount)
		{
			
			if (sAccount == "")sAccount = "6172";
			// The second setXML argument is the amount followed by the bill number, so 100 and B7
			// give 100B7.
			setXML("ONLINE_INCREASE",sAmount+sBillno);
			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("account");
			xTemp.InnerText = sAccount;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("billno");
			xTemp.InnerText = sBillno;
			xRequest.AppendChild(xTemp);

			xTemp = m_oXML.CreateElement("amount");
			xTemp.InnerText = sAmount;
			xRequest.AppendChild(xTemp);

			if (!sendServer())return false;
			return true;
		}

		/// <summary>
		/// 开放帐户的Online状态
		/// </summary>
		private bool onlineOpen(string sAccount)
		{
			if (sAccount == "")sAccount = "6172";
			setXML("ONLINE_OPEN","");
			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("account");
			xTemp.InnerText = sAccount;
			xRequest.AppendChild(xTemp);

			if (!sendServer())return false;
			return true;
		}

		/// <summary>
		/// 授权IP添加
		/// </summary>
		public bool systemIPAdd(string sIP,string sURL)
		{
			setXML("SYSTEM_IP_ADD",sIP);
			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("ip");
			xTemp.InnerText = sIP;
			xRequest.AppendChild(xTemp);
			xTemp = m_oXML.CreateElement("url");
			xTemp.InnerText = sURL;
			xRequest.AppendChild(xTemp);

			if (!sendServer())return false;
			return true;
		}


		/// <summary>
		/// 授权IP删除
		/// </summary>
		public bool systemIPDelete(string sIP)
		{
			setXML("SYSTEM_IP_DELETE",sIP);
			XmlNode xRequest = m_oXML.SelectSingleNode("/boot/request");
			XmlElement xTemp = m_oXML.CreateElement("ip");
			xTemp.InnerText = sIP;
			xRequest.AppendChild(xTemp);

			if (!sendServer())return false;
			return true;

		}

		/// <summary>
		/// 获取授权IP列表
		/// </summary>
		public ArrayList systemIPList()
		{
			setXML("SYSTEM_IP_LIST","");

			ArrayList vResult = new ArrayList();
			if(sendServer())
			{
				// Items are read from m_oServerXML, not m_oXML. Each item becomes a Hashtable with
				// keys time and url taken from its attributes and value taken from its text.
				XmlNodeList xResults = m_oServerXML.SelectNodes("//boot/result/item");
				
				foreach(XmlNode xTemp in xResults)
				{
					Hashtable hResult = new Hashtable();
					
					hResult.Add("time",getAttributes(xTemp,"time"));
					hResult.Add("url",getAttributes(xTemp,"url"));
					hResult.Add("value",xTemp.InnerText);

					vResult.Add(hResult);

				}

			}
			// A failed send returns an empty list, the same result as a reply with no items.
			return vResult;

		}



	}

}
