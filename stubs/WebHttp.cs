// Stand-in for WCF's web hosting (System.ServiceModel.Web and Activation), which Mono cannot host in ASP.NET:
// ServiceRoute serves a service's [WebGet]/[WebInvoke] methods within the ASP.NET request.
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Routing;

namespace System.ServiceModel.Web
{
    public enum WebMessageFormat { Xml, Json }

    public class WebGetAttribute : Attribute
    {
        public string UriTemplate { get; set; }
    }

    /// <summary>
    /// Here WebInvoke extends WebGet and only WebInvoke has ResponseFormat, so GET replies are
    /// always XML; in WCF they are separate attributes, both with ResponseFormat.
    /// </summary>
    public class WebInvokeAttribute : WebGetAttribute
    {
        public string Method { get; set; } = "POST";
        public WebMessageFormat ResponseFormat { get; set; }
    }

    public class WebOperationContext
    {
        /// <summary>
        /// One shared instance exposing the ASP.NET response, unlike WCF, where Current is per
        /// operation and OutgoingResponse is an OutgoingWebResponseContext.
        /// </summary>
        public static readonly WebOperationContext Current = new WebOperationContext();
        public HttpResponse OutgoingResponse => HttpContext.Current.Response;
    }

    public class WebFaultException : Exception
    {
        public WebFaultException(HttpStatusCode statusCode) { StatusCode = statusCode; }
        public HttpStatusCode StatusCode { get; }
    }
}

namespace System.ServiceModel.Activation
{
    public class WebServiceHostFactory { }

    public class ServiceRoute : Route, IRouteHandler, IHttpHandler
    {
        private readonly Type serviceType;

        /// <summary>
        /// The factory is ignored here; WCF uses it to build the host.
        /// </summary>
        public ServiceRoute(string routePrefix, WebServiceHostFactory serviceHostFactory, Type serviceType)
            : base(routePrefix + "/{*path}", null)
        {
            this.serviceType = serviceType;
            RouteHandler = this;
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext) => this;
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;
            Uri baseAddress = new Uri(request.Url, VirtualPathUtility.ToAbsolute("~/" + Url.Replace("{*path}", "")));
            foreach (MethodInfo method in serviceType.GetMethods())
            {
                WebGetAttribute web = method.GetCustomAttribute<WebGetAttribute>();
                WebInvokeAttribute invoke = web as WebInvokeAttribute;
                UriTemplateMatch match = web == null || (invoke?.Method ?? "GET") != request.HttpMethod
                    ? null : new UriTemplate(web.UriTemplate).Match(baseAddress, request.Url);
                if (match == null) continue;
                object[] args = Array.ConvertAll(method.GetParameters(), p => p.ParameterType == typeof(Stream)
                    ? request.InputStream : (object)match.BoundVariables[p.Name]);
                try
                {
                    object result = method.Invoke(Activator.CreateInstance(serviceType), args);
                    if (result is Stream stream)
                        using (stream) stream.CopyTo(response.OutputStream);
                    else if (method.ReturnType != typeof(void))
                    {
                        bool json = invoke?.ResponseFormat == WebMessageFormat.Json;
                        response.ContentType = json ? "application/json" : "application/xml";
                        (json ? new DataContractJsonSerializer(method.ReturnType) : (XmlObjectSerializer)new DataContractSerializer(method.ReturnType))
                            .WriteObject(response.OutputStream, result);
                    }
                }
                catch (TargetInvocationException e) when (e.InnerException is WebFaultException fault)
                {
                    response.StatusCode = (int)fault.StatusCode;
                }
                return;
            }
            response.StatusCode = 404;
        }
    }
}
