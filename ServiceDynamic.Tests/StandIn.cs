using System.Collections.Generic;
using System.Data;
using System.Net;
using ServiceHostStub;

namespace ServiceDynamic.Tests
{
    /// <summary>The service stand-in, started in this process on a free loopback port.</summary>
    static class StandIn
    {
        static SoapHost shared;

        /// <summary>A stand-in serving its own data file, shared by the tests that don't change its data.</summary>
        public static SoapHost Shared => shared ?? (shared = Start(SoapHost.LoadData()));

        public static SoapHost Start(DataSet data)
        {
            var host = new SoapHost(data, 0);
            host.Start();
            return host;
        }

        public static string Url(SoapHost host) => "http://127.0.0.1:" + host.Port + SoapHost.Path;

        /// <summary>Opens the window, its fixed URL led to host through the default proxy, and gives the captions of the boxes it showed.</summary>
        public static MainForm OpenWindow(SoapHost host, out List<string> captions)
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + host.Port);
            var form = new MainForm();
            captions = MessageBoxes.Run(form.Show);
            return form;
        }
    }
}
