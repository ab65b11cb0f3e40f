// Stand-in for the registrar's reseller API server, so that DevKit.Core can be run and tested on a
// machine that can't reach the real one. It checks each request's agent and checksum, keeps its
// records in memory, each owned by the agent that made it, and answers the commands that the API
// classes' public methods send, with replies computed from the request and those records.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DevKit.Stubs
{
    public class RegistrarServer
    {
        // A refused request: its code and text go back in /boot/message.
        class Refusal : Exception
        {
            public readonly string Code;
            public Refusal(string sCode, string sText) : base(sText) { Code = sCode; }
        }

        // What each command signs between owner and password: these request values, joined in
        // this order, as the API method builds the second argument of setXML.
        static readonly Dictionary<string, string> m_oSigned = new Dictionary<string, string>
        {
            { "DOMAIN_CHECK", "domainname" }, { "DOMAIN_DNS_DECLARE", "nameserver" },
            { "DOMAIN_DNS_UPDATE", "domainname" }, { "DOMAIN_GET_CONTACT", "domainname" },
            { "DOMAIN_GET_STATUS", "domainname" }, { "DOMAIN_HOST_NEW", "domainname" },
            { "DOMAIN_HOST_REMOVE", "domainname" }, { "DOMAIN_HOST_UPDATE", "domainname" },
            { "DOMAIN_NEW", "domainname period" }, { "DOMAIN_REMOVE", "domainname" },
            { "DOMAIN_RENEW", "domainname period" }, { "DOMAIN_SET_CIPHER", "domainname" },
            { "DOMAIN_SET_CONTACT", "domainname" }, { "DOMAIN_SET_STATUS", "domainname" },
            { "DOMAIN_TRANSFER_CHECK", "domainname" }, { "DOMAIN_TRANSFER_SUBMIT", "domainname url" },
            { "HOST_ADD_DATABASE", "product username database" }, { "HOST_ADD_SPACE", "product username space" },
            { "HOST_BIND_ADD", "product username bind" }, { "HOST_BIND_DELETE", "product username bind" },
            { "HOST_CHECK", "bind" }, { "HOST_GET_CONTACT", "product username" },
            { "HOST_GET_STATUS", "product username" }, { "HOST_NEW", "product period" },
            { "HOST_RENEW", "product username period" }, { "HOST_RENEW_DATABASE", "product username period" },
            { "HOST_RENEW_SPACE", "product username period" }, { "HOST_SET_CONTACT", "product username" },
            { "HOST_UPDATE", "product username period" },
            { "POST_CHECK", "domainname" }, { "POST_GET_CONTACT", "product quantity domainname" },
            { "POST_GET_STATUS", "product quantity domainname" }, { "POST_NEW", "product quantity domainname period" },
            { "POST_RENEW", "product quantity domainname period" }, { "POST_SET_CONTACT", "product quantity domainname" },
            { "POST_UPDATE", "product quantity domainname period" },
            { "SMS_CHARGE", "product smsname quantity" }, { "SMS_CHECK", "smsname" },
            { "SMS_NEW", "product smsname period contact/papersnumber contact/organization" },
            { "SMS_REMOVE", "product smsname" }, { "SMS_RENEW", "product smsname period" },
            { "WAP_CHECK", "username" }, { "WAP_NEW", "username product period contact/organization" },
            { "WAP_PLUG_NEW", "username plugin period" }, { "WAP_PLUG_RENEW", "username plugin period" },
            { "WAP_RENEW", "username period" }, { "WAP_UPDATE", "username product period" },
            { "SYSTEM_IP_ADD", "ip" }, { "SYSTEM_IP_DELETE", "ip" }, { "SYSTEM_IP_LIST", "" },
        };

        // Hosting products: web space and database space, in MB.
        static readonly Dictionary<string, int[]> m_oProducts = new Dictionary<string, int[]>
        {
            { "HOST_A", new[] { 100, 20 } }, { "HOST_B", new[] { 300, 50 } }, { "PK_A", new[] { 500, 100 } },
        };

        readonly HttpListener m_oListener = new HttpListener();
        readonly Dictionary<string, string> m_oAgents;
        readonly Dictionary<string, XElement> m_oDomains = Table(), m_oNameServers = Table(), m_oHosts = Table(),
            m_oPosts = Table(), m_oSms = Table(), m_oWaps = Table(), m_oIPs = Table();
        readonly Random m_oRandom = new Random();
        int m_iWeb = 10000;

        public RegistrarServer(int iPort, IDictionary<string, string> oAgents)
        {
            m_oAgents = new Dictionary<string, string>(oAgents);
            // Any host name: requests reach it through a proxy under the registrar's server name.
            m_oListener.Prefixes.Add("http://*:" + iPort + "/");
        }

        public void Start()
        {
            m_oListener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_oListener.Close();
        }

        void Serve()
        {
            while (m_oListener.IsListening)
            {
                HttpListenerContext oContext;
                try { oContext = m_oListener.GetContext(); }
                catch { return; }
                string sRequest = new StreamReader(oContext.Request.InputStream, Encoding.UTF8).ReadToEnd();
                byte[] aReply = new UTF8Encoding(false).GetBytes(Answer(sRequest));
                oContext.Response.ContentType = "text/xml; charset=utf-8";
                oContext.Response.OutputStream.Write(aReply, 0, aReply.Length);
                oContext.Response.Close();
            }
        }

        /// <summary>
        /// The reply to one request: /boot/message with code 0000 and /boot/result, or a refusal's
        /// code and text.
        /// </summary>
        public string Answer(string sRequest)
        {
            string sCode = "0000", sText = "OK";
            XElement oResult = new XElement("result");
            try
            {
                XElement oBoot = XElement.Parse(sRequest, LoadOptions.PreserveWhitespace);
                string sCommand = V(oBoot, "command"), sOwner = V(oBoot, "owner"), sPassword;
                XElement oRequest = oBoot.Element("request") ?? new XElement("request");
                if (!m_oSigned.ContainsKey(sCommand)) throw new Refusal("1002", "unknown command " + sCommand);
                if (!m_oAgents.TryGetValue(sOwner, out sPassword)
                    || V(oBoot, "checksum") != MD5(sCommand + sOwner + Signed(sCommand, oRequest) + MD5(sPassword)))
                    throw new Refusal("1001", "agent or checksum refused");
                lock (m_oAgents) oResult = Run(sCommand, sOwner, oRequest);
            }
            catch (Refusal e) { sCode = e.Code; sText = e.Message; }
            catch (Exception e) { sCode = "1999"; sText = "bad request: " + e.Message; }
            return new XElement("boot", new XElement("message", new XAttribute("value", sCode), sText), oResult)
                .ToString(SaveOptions.DisableFormatting);
        }

        static string Signed(string sCommand, XElement oRequest)
        {
            string sParam = string.Concat(m_oSigned[sCommand].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(sPath => (string)oRequest.XPathSelectElement(sPath) ?? ""));
            // DOMAIN_NEW adds the ORG organization names and the ADM e-mail, DOMAIN_SET_CONTACT the
            // ADM e-mail, walking the contacts in the order they are sent.
            string sTag = "";
            foreach (XElement oContact in oRequest.Elements("contact"))
            {
                string sKind = (string)oContact.Attribute("tag");
                if (sKind == "ORG" && sCommand == "DOMAIN_NEW") sTag = V(oContact, "organizationzh") + V(oContact, "organizationen");
                if (sKind == "ADM" && (sCommand == "DOMAIN_NEW" || sCommand == "DOMAIN_SET_CONTACT")) sTag += V(oContact, "email");
            }
            return sParam + sTag;
        }

        XElement Run(string sCommand, string sOwner, XElement q)
        {
            XElement r;
            string sKey;
            switch (sCommand)
            {
                // ---- domains, keyed by domain name ----
                case "DOMAIN_CHECK":
                    return Result(q, "domainname domaincomplex encode",
                        new XElement("status", m_oDomains.ContainsKey(V(q, "domainname")) ? "registered" : "available"));
                case "DOMAIN_NEW":
                    sKey = V(q, "domainname");
                    if (m_oDomains.ContainsKey(sKey)) throw new Refusal("2004", sKey + " is registered already");
                    if (Contact(q, "ORG") == null || Contact(q, "ADM") == null) throw new Refusal("2006", "ORG and ADM contacts are needed");
                    r = m_oDomains[sKey] = Record("domain", sOwner, q, "domainname domaincomplex encode nameserver contact",
                        new XElement("cipher", Cipher()), new XElement("creationdate", Today()),
                        new XElement("expirationdate", Years(Today(), q)), new XElement("host"), new XElement("status"));
                    return Result(r, "domainname cipher creationdate expirationdate");
                case "DOMAIN_REMOVE":
                    r = Held(m_oDomains, V(q, "domainname"), sOwner);
                    m_oDomains.Remove(V(q, "domainname"));
                    return Result(r, "domainname encode");
                case "DOMAIN_RENEW":
                    r = Held(m_oDomains, V(q, "domainname"), sOwner);
                    r.SetElementValue("expirationdate", Years(V(r, "expirationdate"), q));
                    return Result(r, "domainname encode expirationdate");
                case "DOMAIN_GET_STATUS":
                    r = Held(m_oDomains, V(q, "domainname"), sOwner);
                    return Result(r, "domainname domaincomplex encode cipher creationdate expirationdate nameserver host status");
                case "DOMAIN_SET_STATUS":
                    r = Held(m_oDomains, V(q, "domainname"), sOwner);
                    Replace(r, q, "status");
                    return Result(r, "domainname encode status");
                case "DOMAIN_GET_CONTACT":
                    return Result(Held(m_oDomains, V(q, "domainname"), sOwner), "contact");
                case "DOMAIN_SET_CONTACT":
                    r = Held(m_oDomains, V(q, "domainname"), sOwner);
                    foreach (XElement oContact in q.Elements("contact"))
                    {
                        r.Elements("contact").Where(c => (string)c.Attribute("tag") == (string)oContact.Attribute("tag")).Remove();
                        r.Add(oContact);
                    }
                    return Result(r, "");
                case "DOMAIN_SET_CIPHER":
                    r = Held(m_oDomains, V(q, "domainname"), sOwner);
                    if (V(q, "oldcipher") != V(r, "cipher")) throw new Refusal("2005", "the old cipher does not match");
                    if (V(q, "newcipher") == "") throw new Refusal("2006", "a new cipher is needed");
                    r.SetElementValue("cipher", V(q, "newcipher"));
                    return Result(r, "");
                case "DOMAIN_DNS_UPDATE":
                    r = Held(m_oDomains, V(q, "domainname"), sOwner);
                    Replace(r, q, "nameserver");
                    return Result(r, "domainname encode nameserver");
                case "DOMAIN_DNS_DECLARE":
                    sKey = V(q, "nameserver");
                    if (m_oNameServers.TryGetValue(sKey, out r) && (string)r.Attribute("owner") != sOwner)
                        throw new Refusal("2003", sKey + " is declared by another agent");
                    r = m_oNameServers[sKey] = Record("declared", sOwner, q, "registrar nameserver");
                    return Result(r, "registrar nameserver");
                case "DOMAIN_HOST_NEW":
                case "DOMAIN_HOST_UPDATE":
                {
                    r = Held(m_oDomains, V(q, "domainname"), sOwner);
                    string sName = (string)q.XPathSelectElement("host/name") ?? "", sIP = (string)q.XPathSelectElement("host/ip") ?? "";
                    if (!sName.EndsWith("." + V(r, "domainname"), StringComparison.OrdinalIgnoreCase))
                        throw new Refusal("2006", sName + " is not under " + V(r, "domainname"));
                    XElement oHost = HostRecord(r, sName);
                    if (sCommand == "DOMAIN_HOST_NEW")
                    {
                        if (oHost != null) throw new Refusal("2004", sName + " exists already");
                        r.Element("host").Add(oHost = new XElement("item"));
                    }
                    else if (oHost == null) throw new Refusal("2002", sName + " not found");
                    oHost.ReplaceAll(new XAttribute("ip", sIP), sName);
                    return Result(r, "domainname encode", new XElement("host", new XElement("name", sName), new XElement("ip", sIP)));
                }
                case "DOMAIN_HOST_REMOVE":
                {
                    r = Held(m_oDomains, V(q, "domainname"), sOwner);
                    XElement oHost = HostRecord(r, V(q, "host"));
                    if (oHost == null) throw new Refusal("2002", V(q, "host") + " not found");
                    oHost.Remove();
                    return Result(r, "domainname encode", new XElement("host", oHost.Attribute("ip"), oHost.Value));
                }
                case "DOMAIN_TRANSFER_CHECK":
                    sKey = V(q, "domainname");
                    if (!m_oDomains.TryGetValue(sKey, out r) || (string)r.Attribute("owner") == sOwner)
                        return Result(q, "domainname encode", new XElement("status", "unavailable"));
                    return Result(r, "domainname encode nameserver", new XElement("status", "available"),
                        new XElement("registrar", sKey.EndsWith(".cn", StringComparison.OrdinalIgnoreCase) ? "CNNIC"
                            : sKey.EndsWith(".org", StringComparison.OrdinalIgnoreCase) ? "PIR" : "ICANN"),
                        new XElement("email", V(Contact(r, "ADM"), "email")));
                case "DOMAIN_TRANSFER_SUBMIT":
                    sKey = V(q, "domainname");
                    if (!m_oDomains.TryGetValue(sKey, out r)) throw new Refusal("2002", sKey + " not found");
                    if ((string)r.Attribute("owner") == sOwner) throw new Refusal("2004", sKey + " is yours already");
                    if (V(q, "cipher") != V(r, "cipher")) throw new Refusal("2005", "the cipher does not match");
                    r.SetAttributeValue("owner", sOwner);
                    r.SetElementValue("expirationdate", Years(V(r, "expirationdate"), q));
                    r.SetElementValue("cipher", Cipher());
                    Replace(r, q, "nameserver");
                    Replace(r, q, "contact");
                    return Result(r, "domainname");

                // ---- web hosting, keyed by the generated user name ----
                case "HOST_CHECK":
                    return Result(q, "", new XElement("bind", V(q, "bind")),
                        new XElement("status", q.Elements("bind").Any(b => Binder(b.Value) != null) ? "bound" : "available"));
                case "HOST_NEW":
                    sKey = "web" + (++m_iWeb);
                    r = Record("account", sOwner, q, "product contact",
                        new XElement("username", sKey), new XElement("group", V(q, "group") == "" ? "default" : V(q, "group")),
                        new XElement("cipher", Cipher()), new XElement("status", "active"),
                        new XElement("host", sKey + ".hosting.example"), new XElement("dbname", "db_" + sKey),
                        new XElement("creationdate", Today()), new XElement("expirationdate", Years(Today(), q)),
                        new XElement("space", new XAttribute("add", 0)), new XElement("dbspace", new XAttribute("add", 0)),
                        new XElement("bind"));
                    r.Add(new XElement("spaceexpiry", V(r, "expirationdate")), new XElement("dbexpiry", V(r, "expirationdate")));
                    Product(r, V(q, "product"));
                    Bind(r, q);
                    m_oHosts[sKey] = r;
                    return Result(r, "product username group cipher host creationdate expirationdate bind dbname dbspace space");
                case "HOST_RENEW":
                    r = Held(m_oHosts, V(q, "username"), sOwner);
                    r.SetElementValue("expirationdate", Years(V(r, "expirationdate"), q));
                    Bind(r, q);
                    return Result(r, "product username expirationdate bind");
                case "HOST_UPDATE":
                    r = Held(m_oHosts, V(q, "username"), sOwner);
                    if ((string)q.Element("product").Attribute("exist") != V(r, "product"))
                        throw new Refusal("2005", "the account's product is " + V(r, "product"));
                    Product(r, V(q, "product"));
                    r.SetElementValue("expirationdate", Years(Today(), q));
                    if (V(q, "group") != "") r.SetElementValue("group", V(q, "group"));
                    Bind(r, q);
                    return Result(r, "product username group cipher host creationdate expirationdate bind dbname dbspace space");
                case "HOST_GET_STATUS":
                    return Result(Held(m_oHosts, V(q, "username"), sOwner),
                        "product username group cipher status host creationdate expirationdate bind space dbname dbspace");
                case "HOST_GET_CONTACT":
                    return Result(Held(m_oHosts, V(q, "username"), sOwner), "contact");
                case "HOST_SET_CONTACT":
                    Replace(Held(m_oHosts, V(q, "username"), sOwner), q, "contact");
                    return Result(q, "");
                case "HOST_BIND_ADD":
                    r = Held(m_oHosts, V(q, "username"), sOwner);
                    Bind(r, q);
                    return Result(r, "product username host bind");
                case "HOST_BIND_DELETE":
                    r = Held(m_oHosts, V(q, "username"), sOwner);
                    r.Element("bind").Elements("item").Where(i => q.Elements("bind").Any(b => Same(b.Value, i.Value))).Remove();
                    return Result(r, "product username host bind");
                case "HOST_ADD_SPACE":
                case "HOST_ADD_DATABASE":
                {
                    r = Held(m_oHosts, V(q, "username"), sOwner);
                    string sPart = sCommand == "HOST_ADD_SPACE" ? "space" : "dbspace", sAsked = sPart == "space" ? "space" : "database";
                    XElement oSpace = r.Element(sPart);
                    oSpace.SetAttributeValue("add", (int)oSpace.Attribute("add") + Positive(V(q, sAsked)));
                    Product(r, V(r, "product"));
                    return Result(r, "product username", new XElement(sAsked, V(r, sPart)));
                }
                case "HOST_RENEW_SPACE":
                case "HOST_RENEW_DATABASE":
                {
                    r = Held(m_oHosts, V(q, "username"), sOwner);
                    string sPart = sCommand == "HOST_RENEW_SPACE" ? "spaceexpiry" : "dbexpiry";
                    r.SetElementValue(sPart, Years(V(r, sPart), q));
                    return Result(r, "product username", new XElement("expirationdate", V(r, sPart)));
                }

                // ---- mail, keyed by domain name ----
                case "POST_CHECK":
                    return Result(q, "domainname", new XElement("status", m_oPosts.ContainsKey(V(q, "domainname")) ? "opened" : "available"));
                case "POST_NEW":
                    sKey = V(q, "domainname");
                    if (m_oPosts.ContainsKey(sKey)) throw new Refusal("2004", sKey + " has a mail service already");
                    r = m_oPosts[sKey] = Record("post", sOwner, q, "product quantity domainname contact",
                        new XElement("group", V(q, "group") == "" ? "default" : V(q, "group")), new XElement("cipher", Cipher()),
                        new XElement("status", "active"), new XElement("creationdate", Today()),
                        new XElement("expirationdate", Years(Today(), q)));
                    return Result(r, "product quantity group cipher domainname creationdate expirationdate");
                case "POST_RENEW":
                    r = Held(m_oPosts, V(q, "domainname"), sOwner);
                    r.SetElementValue("expirationdate", Years(V(r, "expirationdate"), q));
                    return Result(r, "product quantity domainname expirationdate");
                case "POST_UPDATE":
                    r = Held(m_oPosts, V(q, "domainname"), sOwner);
                    if ((string)q.Element("product").Attribute("exist") != V(r, "product")
                        || (string)q.Element("product").Attribute("quantity") != V(r, "quantity"))
                        throw new Refusal("2005", "the service is " + V(r, "product") + " for " + V(r, "quantity"));
                    r.SetElementValue("product", V(q, "product"));
                    r.SetElementValue("quantity", Positive(V(q, "quantity")));
                    return Result(r, "product group cipher quantity domainname creationdate expirationdate");
                case "POST_GET_STATUS":
                    return Result(Held(m_oPosts, V(q, "domainname"), sOwner),
                        "product quantity group cipher status domainname creationdate expirationdate");
                case "POST_GET_CONTACT":
                    return Result(Held(m_oPosts, V(q, "domainname"), sOwner), "contact");
                case "POST_SET_CONTACT":
                    Replace(Held(m_oPosts, V(q, "domainname"), sOwner), q, "contact");
                    return Result(q, "");

                // ---- SMS web addresses, keyed by name ----
                case "SMS_CHECK":
                    return Result(q, "smsname", new XElement("status", m_oSms.ContainsKey(V(q, "smsname")) ? "registered" : "available"));
                case "SMS_NEW":
                    sKey = V(q, "smsname");
                    if (m_oSms.ContainsKey(sKey)) throw new Refusal("2004", sKey + " is registered already");
                    r = m_oSms[sKey] = Record("sms", sOwner, q, "product smsname contact", new XElement("balance", 0),
                        new XElement("creationdate", Today()), new XElement("expirationdate", Years(Today(), q)));
                    return Result(r, "smsname product creationdate expirationdate");
                case "SMS_RENEW":
                    r = Held(m_oSms, V(q, "smsname"), sOwner);
                    r.SetElementValue("expirationdate", Years(V(r, "expirationdate"), q));
                    return Result(r, "smsname product expirationdate");
                case "SMS_CHARGE":
                    r = Held(m_oSms, V(q, "smsname"), sOwner);
                    r.SetElementValue("balance", (int)r.Element("balance") + Positive(V(q, "quantity")));
                    return Result(r, "smsname product balance");
                case "SMS_REMOVE":
                    Held(m_oSms, V(q, "smsname"), sOwner);
                    m_oSms.Remove(V(q, "smsname"));
                    return Result(q, "smsname");

                // ---- WAP sites, keyed by user name ----
                case "WAP_CHECK":
                    if (m_oWaps.ContainsKey(V(q, "username"))) throw new Refusal("2004", V(q, "username") + " is taken");
                    return Result(q, "username");
                case "WAP_NEW":
                    sKey = V(q, "username");
                    if (m_oWaps.ContainsKey(sKey)) throw new Refusal("2004", sKey + " is taken");
                    r = m_oWaps[sKey] = Record("wap", sOwner, q, "username product contact", new XElement("password", Cipher()),
                        new XElement("creationdate", Today()), new XElement("expirationdate", Years(Today(), q)));
                    return Result(r, "username creationdate expirationdate password");
                case "WAP_RENEW":
                    r = Held(m_oWaps, V(q, "username"), sOwner);
                    r.SetElementValue("expirationdate", Years(V(r, "expirationdate"), q));
                    return Result(r, "username expirationdate");
                case "WAP_UPDATE":
                    r = Held(m_oWaps, V(q, "username"), sOwner);
                    r.SetElementValue("product", V(q, "product"));
                    return Result(r, "username product expirationdate");
                case "WAP_PLUG_NEW":
                case "WAP_PLUG_RENEW":
                {
                    r = Held(m_oWaps, V(q, "username"), sOwner);
                    XElement oPlug = r.Elements("plugin").FirstOrDefault(p => p.Value == V(q, "plugin"));
                    if (sCommand == "WAP_PLUG_NEW")
                    {
                        if (oPlug != null) throw new Refusal("2004", "the site has " + V(q, "plugin") + " already");
                        r.Add(oPlug = new XElement("plugin", new XAttribute("creationdate", Today()),
                            new XAttribute("expirationdate", Today()), V(q, "plugin")));
                    }
                    else if (oPlug == null) throw new Refusal("2002", V(q, "plugin") + " not found");
                    oPlug.SetAttributeValue("expirationdate", Years((string)oPlug.Attribute("expirationdate"), q));
                    return Result(r, "username", new XElement("plugin", oPlug.Value),
                        new XElement("creationdate", (string)oPlug.Attribute("creationdate")),
                        new XElement("expirationdate", (string)oPlug.Attribute("expirationdate")));
                }

                // ---- the agent's authorised IPs ----
                case "SYSTEM_IP_ADD":
                case "SYSTEM_IP_DELETE":
                case "SYSTEM_IP_LIST":
                {
                    if (!m_oIPs.TryGetValue(sOwner, out r)) r = m_oIPs[sOwner] = new XElement("ips");
                    XElement oIP = r.Elements("item").FirstOrDefault(i => i.Value == V(q, "ip"));
                    if (sCommand == "SYSTEM_IP_ADD")
                    {
                        if (oIP != null) throw new Refusal("2004", V(q, "ip") + " is in the list already");
                        r.Add(new XElement("item", new XAttribute("time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                            new XAttribute("url", V(q, "url")), V(q, "ip")));
                    }
                    if (sCommand == "SYSTEM_IP_DELETE")
                    {
                        if (oIP == null) throw new Refusal("2002", V(q, "ip") + " is not in the list");
                        oIP.Remove();
                    }
                    return Result(r, "item");
                }
            }
            throw new Refusal("1002", "unknown command " + sCommand);
        }

        static Dictionary<string, XElement> Table()
        {
            return new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);
        }

        static string V(XElement oElement, string sName)
        {
            return oElement == null ? "" : (string)oElement.Element(sName) ?? "";
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        static IEnumerable<XElement> Pick(XElement oFrom, string sNames)
        {
            return sNames.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).SelectMany(n => oFrom.Elements(n)).ToList();
        }

        static XElement Result(XElement oFrom, string sNames, params object[] aMore)
        {
            return new XElement("result", Pick(oFrom, sNames), aMore);
        }

        static XElement Record(string sKind, string sOwner, XElement oFrom, string sNames, params object[] aMore)
        {
            return new XElement(sKind, new XAttribute("owner", sOwner), Pick(oFrom, sNames), aMore);
        }

        static void Replace(XElement oRecord, XElement oFrom, string sName)
        {
            List<XElement> aNew = oFrom.Elements(sName).ToList();
            oRecord.Elements(sName).Remove();
            oRecord.Add(aNew);
        }

        static XElement Held(Dictionary<string, XElement> oTable, string sKey, string sOwner)
        {
            XElement oRecord;
            if (!oTable.TryGetValue(sKey, out oRecord)) throw new Refusal("2002", sKey + " not found");
            if ((string)oRecord.Attribute("owner") != sOwner) throw new Refusal("2003", sKey + " belongs to another agent");
            return oRecord;
        }

        static XElement Contact(XElement oFrom, string sTag)
        {
            return oFrom.Elements("contact").FirstOrDefault(c => (string)c.Attribute("tag") == sTag);
        }

        static XElement HostRecord(XElement oDomain, string sName)
        {
            return oDomain.Element("host").Elements("item").FirstOrDefault(h => Same(h.Value, sName));
        }

        // The hosting account that binds sDomain, or null.
        XElement Binder(string sDomain)
        {
            return m_oHosts.Values.FirstOrDefault(h => h.Element("bind").Elements("item").Any(i => Same(i.Value, sDomain)));
        }

        // Binds the request's bind domains to the account; one that another account binds is refused.
        void Bind(XElement oAccount, XElement oRequest)
        {
            foreach (string sDomain in oRequest.Elements("bind").Select(b => b.Value).Where(d => d != ""))
            {
                XElement oHolder = Binder(sDomain);
                if (oHolder == oAccount) continue;
                if (oHolder != null) throw new Refusal("2004", sDomain + " is bound to another account");
                oAccount.Element("bind").Add(new XElement("item", sDomain));
            }
        }

        // Gives the account a product's space and database space, with what it bought on top.
        static void Product(XElement oAccount, string sProduct)
        {
            int[] aSpace;
            if (!m_oProducts.TryGetValue(sProduct, out aSpace)) throw new Refusal("2005", "unknown product " + sProduct);
            oAccount.SetElementValue("product", sProduct);
            oAccount.Element("space").Value = (aSpace[0] + (int)oAccount.Element("space").Attribute("add")).ToString();
            oAccount.Element("dbspace").Value = (aSpace[1] + (int)oAccount.Element("dbspace").Attribute("add")).ToString();
        }

        static int Positive(string sValue)
        {
            int i;
            if (!int.TryParse(sValue, out i) || i < 1) throw new Refusal("2006", "'" + sValue + "' is not a positive number");
            return i;
        }

        static string Today()
        {
            return DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        // sDate moved on by the request's period in years.
        static string Years(string sDate, XElement oRequest)
        {
            return DateTime.ParseExact(sDate, "yyyy-MM-dd", CultureInfo.InvariantCulture)
                .AddYears(Positive(V(oRequest, "period"))).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        string Cipher()
        {
            const string sChars = "abcdefghijkmnpqrstuvwxyz23456789";
            return new string(Enumerable.Range(0, 10).Select(i => sChars[m_oRandom.Next(sChars.Length)]).ToArray());
        }

        static string MD5(string s)
        {
            using (var oMD5 = System.Security.Cryptography.MD5.Create())
                return string.Concat(oMD5.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
        }
    }
}
