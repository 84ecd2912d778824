// Stand-in for the SOAP service host that the proxies call (the real host can't be had here).
using System;
using System.Threading;

namespace ServiceHostStub
{
    static class Program
    {
        /// <summary>Serves the stand-in on 127.0.0.1, on the port given (default 8080), until stopped.</summary>
        static void Main(string[] args)
        {
            var host = new SoapHost(SoapHost.LoadData(), args.Length > 0 ? int.Parse(args[0]) : 8080);
            host.Start();
            Console.WriteLine("Serving http://127.0.0.1:" + host.Port + SoapHost.Path);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
