/*
 * Base class that holds the agent credentials and a last-error code and message, and builds and
 * posts XML requests to a fixed server URL through a PostHttp object. A request is made by calling
 * setXML to build m_oXML, then sendServer to post it and load the reply into m_oServerXML. After
 * that, getContent and getAttributes read values from the reply. Every failure goes through
 * setMessage, and any code other than "0000" counts as a pending error that makes sendServer
 * return false without posting until cleanMessage resets it.
 */
using System;
using System.Xml;
using System.Web;

namespace DevKit.Core
{
    public class InitFactory
    {
        private PostHttp m_oPost;
        /// <summary>
        /// Code "0000" with message "NO" is the no-error state. sendServer changes the message to
        /// "OK" on success but leaves the code as it is.
        /// </summary>
        private String m_sCode, m_sLinkPass, m_sMessage, m_sPostDebug, m_sServerUrl, m_sUserName;
        protected XmlDocument m_oServerXML, m_oXML;
       
        /// <summary>
        /// Credentials and debug settings are read from appSettings keys, with the user name under
        /// DEVKIT_USRENAME. setAgent can replace both credentials afterwards.
        /// </summary>
        public InitFactory()
        {
            this.m_oPost = new PostHttp();
            this.m_sServerUrl = "http://openapi.registrar.example/";
            this.m_sCode = "0000";
            this.m_sMessage = "NO";
            this.m_sUserName = System.Configuration.ConfigurationSettings.AppSettings["DEVKIT_USRENAME"];
            this.m_sLinkPass = System.Configuration.ConfigurationSettings.AppSettings["DEVKIT_LINKPASS"];
            this.m_oPost.m_bShowDebug = System.Configuration.ConfigurationSettings.AppSettings["DEVKIT_DEBUG"];
            this.m_oPost.m_bSaveDebug = System.Configuration.ConfigurationSettings.AppSettings["DEVKIT_DEBUG_DIR"];
        }
        
        /// <summary>
        /// True means an error is pending, not that the message is fine.
        /// </summary>
        public Boolean checkMessage()
        {
            if (this.m_sCode != "0000") return true;
            return false;
        }

        public void cleanMessage()
        {
            this.m_sCode = "0000";
            this.m_sMessage = "NO";
        }

        /// <summary>
        /// Concatenates command, user name, parameter and the MD5 of the link password, then hashes
        /// the whole. For example, command "c", user "u" and param "p" give MD5Encrypt("cup" +
        /// MD5Encrypt(pass)). Both credentials are read at call time, so setAgent must come before
        /// setXML to take effect.
        /// </summary>
        private String createChecksum(String sCommand,String sParam)
        {
           return Function.MD5Encrypt(sCommand + m_sUserName + sParam + Function.MD5Encrypt(m_sLinkPass));
        }

        protected String getAgentID()
        {
            return this.m_sUserName;
        }

        /// <summary>
        /// A missing node makes the as-cast yield null and the call throw, which is recorded as
        /// 1804 with "" returned. An existing node without the attribute returns "" with no error
        /// recorded.
        /// </summary>
        protected String getAttributes(String sNode,String sValue)
        {
            String sResult = "";
            try
            {
                sResult = (this.m_oServerXML.SelectSingleNode(sNode) as XmlElement).GetAttribute(sValue);
            }
            catch
            {
                this.setMessage("1804", ("XML解析错误：缺少属性" + sNode) + ":" + sValue);
            }
            return sResult;
        }
        
        /// <summary>
        /// Scans every attribute by name, so a missing attribute yields "" without an error. 1805
        /// is recorded only if the loop throws, as for a null node.
        /// </summary>
        protected String getAttributes(XmlNode oNode, String sValue)
        {
            String sResult = "";
            try
            {
                XmlAttributeCollection oAttributes = oNode.Attributes;
                for (int i = 0; i < oAttributes.Count; i++)
                {
                    if (oAttributes.Item(i).Name == sValue)
                    {
                        sResult = oAttributes.Item(i).Value;
                    }
                }
            }
            catch
            {
                this.setMessage("1805", "XML解析错误：缺少属性" + sValue);
            }
            return sResult;
        }
        
        public String getCode()
        {
            return this.m_sCode;
        }
        
        /// <summary>
        /// For a missing node, or before any reply has been loaded, it records 1803 and returns "".
        /// The result is trimmed in every case.
        /// </summary>
        protected String getContent(String sNode)
        {
            String sResult = "";
            try
            {
                sResult = this.m_oServerXML.SelectSingleNode(sNode).InnerText;
            }
            catch
            {
                this.setMessage("1803", "XML解析错误：缺少节点" + sNode);
            }
            return sResult.Trim();
        }
        
        protected String getDevKit()
        {
            return "DevKit V1.0";
        }
        
        public String getMessage()
        {
            return this.m_sMessage;
        }
        
        public String getPostDebug()
        {
            return this.m_sPostDebug;
        }
        
        /// <summary>
        /// Needs setXML to have built m_oXML first. The reply's /boot/message value attribute
        /// decides the result: "0000" returns true, and any other value becomes the stored code
        /// with the element text as the message. m_sPostDebug is taken before parsing, so the raw
        /// response stays available when parsing fails with 1902. A failed post records 1801.
        /// </summary>
        protected Boolean sendServer(){
           if (! this.checkMessage())
           {
		this.m_oPost.addFields(this.m_oXML.OuterXml); 
                if (this.m_oPost.postPage(this.m_sServerUrl))
                {
                    try
                    {
                        this.m_oServerXML = new XmlDocument();
                        this.m_sPostDebug = this.m_oPost.m_sResult;
                        this.m_oServerXML.LoadXml(this.m_oPost.getContent());

                        XmlElement oElement = this.m_oServerXML.SelectSingleNode("/boot/message") as XmlElement;
                        String sCode=oElement.GetAttribute("value");

                        if (sCode == "0000")
                        {
                            this.m_sMessage = "OK";
                            return true;
                        }
                        this.setMessage(sCode, oElement.InnerText);
                        return false;
                    }
                    catch (Exception exception)
                    {
                        this.setMessage("1902", "XML解析错误：" + exception.Message);
                        return false;
                    }
                }
                this.setMessage("1801", "网络忙，请稍候(net error)");
            }
            return false;
        }

        public Boolean setAgent(String sUserName,String sLinkPass)
        {
            this.m_sUserName = sUserName;
            this.m_sLinkPass = sLinkPass;
            return true;
        }

        protected void setMessage(String sCode,String sMessage)
        {
            this.m_sCode = sCode;
            this.m_sMessage = sMessage;
        }

        public Boolean setPostDebug(String sShowDebug)
        {
            this.m_oPost.m_bShowDebug = sShowDebug;
            return true;
        }

        public Boolean setSaveDebug(String sSaveDir)
        {
            this.m_oPost.m_bSaveDebug = sSaveDir;
            return true;
        }
        
        /// <summary>
        /// Builds boot with command, owner (epp and origin attributes, user name as text), an empty
        /// request element and checksum, in that order. sParam only feeds the checksum. Item(1) is
        /// boot because the declaration is item 0. It returns true even when building fails, so
        /// code 1800 is the only sign of failure.
        /// </summary>
        protected Boolean setXML(String sCommand,String sParam)
        {
            m_oXML = new XmlDocument();
            try
            {
                XmlDeclaration oNode = m_oXML.CreateXmlDeclaration("1.0","UTF-8",null);
                m_oXML.AppendChild(oNode);
                
                XmlElement oElement = m_oXML.CreateElement("","boot","");
                m_oXML.AppendChild(oElement);
                
                oElement = m_oXML.CreateElement("", "command", "");
                XmlText oText = m_oXML.CreateTextNode(sCommand);
                oElement.AppendChild(oText);
                m_oXML.ChildNodes.Item(1).AppendChild(oElement);

                oElement = m_oXML.CreateElement("", "owner", "");
                oElement.SetAttribute("epp", "3.0");
                oElement.SetAttribute("origin", "API");
                oText = m_oXML.CreateTextNode(m_sUserName);
                oElement.AppendChild(oText);
                m_oXML.ChildNodes.Item(1).AppendChild(oElement);

                oElement = m_oXML.CreateElement("", "request", "");
                m_oXML.ChildNodes.Item(1).AppendChild(oElement);
                
                oElement = m_oXML.CreateElement("", "checksum", "");
                oText = m_oXML.CreateTextNode(this.createChecksum(sCommand, sParam));
                oElement.AppendChild(oText);
                m_oXML.ChildNodes.Item(1).AppendChild(oElement);
            }
            catch
            {
                this.setMessage("1800", "请设置您的代理帐号和密码");
            }
          
            return true;
        }
    }
}
