/*
 * Sends a stored request body to a URL as a UTF-8, form-encoded HTTP POST and keeps the reply
 * text. Callers set the body with addFields, then call postPage, then read the reply with
 * getContent or getGBKContent. When tracing is on, showDebug appends HTML trace blocks to
 * m_sResult. A successful post also calls saveDebug, which appends the request and reply to a log
 * file for the day. Instance fields carry state between these calls, and one static lock makes log
 * writes from all instances take turns.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Web;

namespace DevKit.Core
{
    public class PostHttp
    {
        /// <summary>
        /// Path prefix for the daily log; any non-empty value turns logging on.
        /// </summary>
        public string m_bSaveDebug;
        /// <summary>
        /// Only the exact string "true" turns tracing on.
        /// </summary>
        public string m_bShowDebug;
        /// <summary>
        /// Collects every trace block; nothing here ever clears it.
        /// </summary>
        public string m_sResult;
        private string m_sServerUrl;
        private string m_sXmlContent;
        private string m_sXmlReturn;
        /// <summary>
        /// One save at a time in the process, so saves from several threads do not collide on the
        /// day's file.
        /// </summary>
        private static object m_oSaveLock = new object();

        public bool addFields(string sXmlContent)
        {
            m_sXmlContent = sXmlContent;

            return true;
        }

        public string getContent()
        {

            return m_sXmlReturn;
        }

        /// <summary>
        /// Returns the same string as getContent, with no re-encoding.
        /// </summary>
        public string getGBKContent()
        {

            return m_sXmlReturn;
        }

        /// <summary>
        /// 主程序用URL地址抓取XML文件
        /// </summary>
        /// <returns></returns>
        public bool postPage(string sServerUrl)
        {
            // addFields must be called first: the body is encoded before the try, so a null body
            // throws instead of returning false.
            m_sServerUrl = sServerUrl;
            Encoding encode = System.Text.Encoding.GetEncoding("UTF-8");
            byte[] bytes = encode.GetBytes(m_sXmlContent);
            HttpWebRequest _httpRequest = (HttpWebRequest)WebRequest.Create(m_sServerUrl);

            _httpRequest.Method = "POST";
            _httpRequest.ContentType = "application/x-www-form-urlencoded";
            // Uses the byte count, not the character count, because UTF-8 characters outside ASCII
            // take several bytes.
            _httpRequest.ContentLength = bytes.Length;
            showDebug("PostHttp::开始解析远程URL:" + m_sServerUrl, "0");
            try
            {
                System.IO.Stream stream = _httpRequest.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
                showDebug("PostHttp::成功向远程URL发送数据:", m_sXmlContent.Replace(">", ">\n"));
                System.IO.Stream responseStream = ((HttpWebResponse)_httpRequest.GetResponse()).GetResponseStream();
                StreamReader responseStreamReader = new StreamReader(responseStream, encode);
                StringBuilder strBuilder = new StringBuilder();

                // Peek returns -1 at the end of the stream. Each line gets "\r\n", so the result
                // always ends with one, even when the reply did not.
                while (-1 != responseStreamReader.Peek())
                    strBuilder.Append(responseStreamReader.ReadLine() + "\r\n");

                m_sXmlReturn = strBuilder.ToString();
                showDebug("PostHttp::成功从远程URL接收数据:", m_sXmlReturn);
                // The log is written only after a successful exchange.
                saveDebug();
                responseStream.Close();
                return true;
            }
            catch
            {
                // Any failure in sending, receiving or reading ends up here, and m_sXmlReturn
                // keeps its earlier value.
                showDebug("PostHttp::连接失败！", "1");
                return false;
            }
        }
      
        public void saveDebug()
        {
            if (!string.IsNullOrEmpty(m_bSaveDebug))
            {
                string sDate  = DateTime.Now.ToString("yyyy-MM-dd");
                string sDate2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                FileStream   fs = null;
                StreamWriter sw;
                // With no braces, the lock covers the whole try/catch/finally that follows.
                lock (m_oSaveLock)
                try
                {
                    // The file name is the prefix, then the day in yyyy-MM-dd form, then ".xml".
                    // FileMode.Append creates the file if it does not exist.
                    fs = new FileStream(m_bSaveDebug + sDate + ".xml", FileMode.Append);
                    sw = new StreamWriter(fs);
                    // Written to this file's own writer; the process-wide Console is not touched.
                    sw.WriteLine("--------time:" + sDate2 + "-----------------------------------------------");
                    sw.WriteLine("server:" + m_sServerUrl);
                    // Outside a web request, HttpContext.Current is null. The exception is
                    // swallowed and the local line is left out.
                    try
                    {
                        sw.WriteLine("local:" + HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToString() + System.Web.HttpContext.Current.Request.Url.PathAndQuery);
                    }
                    catch
                    {
                    }
                    sw.WriteLine("------");
                    // The logged copy gets line breaks; the stored request is left as it was.
                    sw.WriteLine(m_sXmlContent.Replace(">", ">\r\n"));
                    sw.WriteLine("------");
                    sw.WriteLine(m_sXmlReturn);
                    sw.WriteLine("------------------------------------------------------------------------------");
                    sw.WriteLine("");
                    sw.Close();
                }
                catch
                {
                    showDebug("PostHttp::无法写入日志文件！", "1");
                }
                finally
                {
                    // Closes the file when a write threw before the writer was closed.
                    if (fs != null) fs.Close();
                }
            }
        }

        public void showDebug(string sMessager, string sCode)
        {
            if (m_bShowDebug == "true")
            {
                // A code of "1" gives a red block, and any other code gives a green one.
                if (sCode == "1")
                    m_sResult += "<blockquote><font face=arial size=2 color=red>\n";
                else
                    m_sResult += "<blockquote><font face=arial size=2 color=green>\n";
                m_sResult += "<b>PostHttp Debug --</b>\n";
                m_sResult = m_sResult + "[<font color=000077>" + sMessager + "</font>]<br>\n";
                // Any code other than "0" or "1" is shown as text. For example, "a>b\nc" becomes
                // "a&gt;b<br>c" inside a table cell.
                if (sCode != "0" && sCode != "1")
                {
                    m_sResult += "<table cellpadding=5 cellspacing=1 bgcolor=555555><tr bgcolor=eeeeee><td nowrap valign=bottom>";
                    sCode = sCode.Replace(">", "&gt;");
                    sCode = sCode.Replace("<", "&lt;");
                    sCode = sCode.Replace("\n", "<br>");
                    m_sResult += sCode;
                    m_sResult += "</td></tr></table>";
                }
                m_sResult += "</font></blockquote>\n";
            }
        }
    }
}
