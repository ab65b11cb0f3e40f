// Stand-in for the registrar's reseller API server, so that DevKit.Core can be run and tested on a
// machine that can't reach the real one. This file only parses the arguments and starts it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace DevKit.Stubs
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: RegistrarServer.exe PORT AGENT:PASSWORD [AGENT:PASSWORD ...]");
                return 2;
            }
            Dictionary<string, string> oAgents = new Dictionary<string, string>();
            for (int i = 1; i < args.Length; i++)
            {
                string[] aPair = args[i].Split(new[] { ':' }, 2);
                oAgents[aPair[0]] = aPair.Length > 1 ? aPair[1] : "";
            }
            new RegistrarServer(int.Parse(args[0]), oAgents).Start();
            Console.WriteLine("registrar stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
