/*
 * Tests the request trace, the day's request log and the notification mail of APIDomain and
 * PostHttp. Each test builds its own APIDomain or PostHttp, so tests share no object state. The
 * log tests write to a uniquely prefixed temp file, capture Console.Out before anything runs and
 * restore it and delete the file in finally, even when an assertion fails. The mail test first
 * sends with no server listening, then starts a netDumbster server and parses what it received
 * with MimeKit.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Threading;
using DevKit.Core;
using MimeKit;
using netDumbster.smtp;
using Xunit;

namespace DevKit.Core.Tests
{
    // The debug trace, the request log and the notification mail.
    public class DebugTests
    {
        public DebugTests()
        {
            // xUnit creates a new instance for every test, so StandIn.Start runs before each one.
            StandIn.Start();
        }

        static APIDomain Checker()
        {
            APIDomain oDomain = new APIDomain();
            // A unique name keeps each test's domain apart, so a domain registered by one test
            // cannot make another test's check fail.
            oDomain.setDomainName(StandIn.Unique("debug") + ".com");
            oDomain.setEncode("ENG");
            return oDomain;
        }

        [Fact]
        public void PostDebugHoldsTheRequestAndTheReply()
        {
            APIDomain oDomain = Checker();
            Assert.True(oDomain.domainCheck());
            // Tracing is off until setPostDebug("true"), so the trace stays null even after a
            // completed check.
            Assert.Null(oDomain.getPostDebug());
            oDomain.setPostDebug("true");
            Assert.True(oDomain.domainCheck());
            Assert.Contains("PostHttp Debug", oDomain.getPostDebug());
            // The trace is HTML-escaped, with tags shown as &lt;...&gt; and line breaks as <br>,
            // so the raw request must be matched in that form.
            Assert.Contains("&lt;command&gt;<br>DOMAIN_CHECK", oDomain.getPostDebug());
            Assert.Contains("&lt;status&gt;available", oDomain.getPostDebug());
        }

        [Fact]
        public void SaveDebugAppendsEachRequestToTheDaysFile()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each run writes to its own
            // file.
            string sPrefix = Path.Combine(Path.GetTempPath(), "devkit-" + Guid.NewGuid().ToString("N") + "-");
            // setSaveDebug takes only a prefix, and the log is named prefix + yyyy-MM-dd + ".xml",
            // so the test rebuilds that name to read the file back.
            string sFile = sPrefix + DateTime.Now.ToString("yyyy-MM-dd") + ".xml";
            TextWriter oConsole = Console.Out;
            try
            {
                APIDomain oDomain = Checker();
                oDomain.setSaveDebug(sPrefix);
                Assert.True(oDomain.domainCheck());
                Assert.True(oDomain.domainCheck());
                string sLog = File.ReadAllText(sFile);
                // n matches split the text into n+1 pieces, so two checks give 3 pieces and 3-1 =
                // 2 entries; the CRLF shows that each element sits on its own line.
                Assert.Equal(2, sLog.Split(new[] { "<command>\r\nDOMAIN_CHECK" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("<message value=\"0000\">OK</message>", sLog);
            }
            finally
            {
                Console.SetOut(oConsole);
                File.Delete(sFile);
            }
        }

        [Fact]
        public void ConsoleAndEveryEntryStayWhileTwoThreadsLog()
        {
            string sPrefix = Path.Combine(Path.GetTempPath(), "devkit-" + Guid.NewGuid().ToString("N") + "-");
            string sFile = sPrefix + DateTime.Now.ToString("yyyy-MM-dd") + ".xml";
            TextWriter oConsole = Console.Out;
            StringWriter oCaught = new StringWriter();
            Console.SetOut(oCaught);
            try
            {
                ThreadStart oLogged = () =>
                {
                    for (int i = 0; i < 500; i++)
                    {
                        PostHttp oPost = new PostHttp();
                        oPost.m_bSaveDebug = sPrefix;
                        oPost.addFields("<boot><command>DOMAIN_CHECK</command></boot>");
                        oPost.saveDebug();
                    }
                };
                Thread[] aThread = { new Thread(oLogged), new Thread(oLogged) };
                foreach (Thread oThread in aThread) oThread.Start();
                int iWritten = 0;
                // The main thread writes to the console for as long as either worker is alive, so
                // console writes and log writes overlap.
                while (aThread.Any(oThread => oThread.IsAlive))
                {
                    Console.WriteLine("still here");
                    iWritten++;
                }
                // Every line written here must reach the captured writer, so saving the log may
                // neither replace Console.Out nor write extra lines to it.
                Assert.Equal(iWritten, oCaught.ToString().Split('\n').Length - 1);
                string sLog = File.ReadAllText(sFile);
                Assert.DoesNotContain("still here", sLog);
                // Two threads of 500 saves each give 1000 entries, so concurrent appends must not
                // lose any entry.
                Assert.Equal(1000, sLog.Split(new[] { "<command>\r\nDOMAIN_CHECK" }, StringSplitOptions.None).Length - 1);
            }
            finally
            {
                Console.SetOut(oConsole);
                File.Delete(sFile);
            }
        }

        [Fact]
        public void NotificationMailArrivesOrReportsFailure()
        {
            APIDomain oDomain = new APIDomain();
            string sSent = "邮件发送成功了.", sFailed = "邮件发送失败,请检查邮箱密码,防火墙及机房有没有限制25端口";
            // With nothing listening on localhost, SendSMTPEMail returns the failure text rather
            // than throwing.
            Assert.Equal(sFailed, oDomain.SendSMTPEMail("localhost", "agent@reseller.example", "secret",
                "owner@shop.example", "Domain registered", "<p>域名注册成功</p>", "域名代理"));

            // The server listens on SmtpClient's default port, which is where the test expects
            // SendSMTPEMail to connect.
            using (SimpleSmtpServer oServer = SimpleSmtpServer.Start(new SmtpClient().Port))
            {
                Assert.Equal(sSent, oDomain.SendSMTPEMail("localhost", "agent@reseller.example", "secret",
                    "owner@shop.example", "Domain registered", "<p>域名注册成功</p>", "域名代理"));
                SmtpMessage oMail = Assert.Single(oServer.ReceivedEmail);
                // ASCII decoding is enough only if the message arrives in 7-bit transfer encoding,
                // and the later Chinese body comparison holds only if it did.
                MimeMessage oMime = MimeMessage.Load(new MemoryStream(Encoding.ASCII.GetBytes(oMail.Data)));
                Assert.Equal("Domain registered", oMime.Subject);
                MailboxAddress oFrom = oMime.From.Mailboxes.Single();
                Assert.Equal("域名代理", oFrom.Name);
                Assert.Equal("agent@reseller.example", oFrom.Address);
                // The charset name is compared case-insensitively, so "GB2312" also passes.
                Assert.Equal("gb2312", oMime.BodyParts.OfType<TextPart>().Single().ContentType.Charset, StringComparer.OrdinalIgnoreCase);
                Assert.Equal("<p>域名注册成功</p>", oMime.HtmlBody.Trim());
            }
        }
    }
}
