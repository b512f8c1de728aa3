/*
 * Registers RawService with the ASP.NET routing table under the RawService prefix when the
 * application starts.
 */
using System;
using System.ServiceModel.Activation;
using System.Web;
using System.Web.Routing;

namespace WebHost
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            RouteTable.Routes.Add(new ServiceRoute("RawService", new WebServiceHostFactory(), typeof(RawService)));
        }
    }
}
