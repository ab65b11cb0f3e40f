using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using DevKit.Stubs;
using Xunit;

// One stand-in server and one process-wide Console serve every test, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DevKit.Core.Tests
{
    // Starts the registrar stand-in once for the run, on the port that App.config's defaultProxy
    // names, with the agent of App.config's appSettings and a second one.
    public static class StandIn
    {
        static readonly Lazy<RegistrarServer> m_oServer = new Lazy<RegistrarServer>(() =>
        {
            int iPort = WebRequest.DefaultWebProxy.GetProxy(new Uri("http://openapi.registrar.example/")).Port;
            RegistrarServer oServer = new RegistrarServer(iPort,
                new Dictionary<string, string> { { "agent1", "pass1" }, { "agent2", "pass2" } });
            oServer.Start();
            return oServer;
        });
        static int m_iName;

        public static void Start()
        {
            m_oServer.Value.ToString();
        }

        // The date iYears from today, as the stand-in writes dates; Years(0) is today.
        public static string Years(int iYears)
        {
            return DateTime.Today.AddYears(iYears).ToString("yyyy-MM-dd");
        }

        // A name no other test of the run uses.
        public static string Unique(string sStem)
        {
            return sStem + Interlocked.Increment(ref m_iName);
        }
    }
}
