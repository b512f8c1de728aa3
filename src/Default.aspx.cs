/*
 * Three button handlers act as clients of the REST service: one posts a local image to its upload
 * route, one posts a text file to UploadFile and reads the reply, and one fetches an image into
 * the site's Image folder. Each handler builds its own HttpClient and shares no state.
 * EnsureStatusIsSuccessful throws on a non-success status, so no later step runs after a failed
 * call.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Http;
using System.IO;
using System.Net.NetworkInformation;
using System.Net;


namespace WebHost
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                HttpContent httpContent = HttpContent.Create(File.OpenRead(@"C:\Documents and Settings\Administrator\桌面\2011-11-18_165714.png"));
                // The segment after upload/ becomes SaveImage's fileName, and .png is one of the
                // extensions that method accepts.
                HttpResponseMessage response = httpClient.Post("http://localhost:23957/RawService/upload/test.png", httpContent);

                response.EnsureStatusIsSuccessful();
            }
            catch (WebException ex)
            {
                throw ex;
            }

        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            //1.创建要发送的内容
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = HttpContent.Create(File.OpenRead(@"C:\Documents and Settings\Administrator\桌面\Rest.txt"));
            HttpResponseMessage response = httpClient.Post("http://localhost:23957/RawService/UploadFile/RestUploaded.txt", httpContent);
            response.EnsureStatusIsSuccessful();
            // UploadFile replies in JSON, so on success the body is the text true or false.
            string result = response.Content.ReadAsString();

           
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            HttpClient httpClient = new HttpClient();
            HttpResponseMessage response = httpClient.Get("http://localhost:23957/RawService/test.png");
            response.EnsureStatusIsSuccessful();

            HttpContent httpContent = response.Content;
            string physicsPath = Server.MapPath("Image");
            // FileMode.Create overwrites an earlier downLoad.jpg; the bytes are written as
            // received, whatever format the server sent.
            using (FileStream filestream = new FileStream(Path.Combine(physicsPath, "downLoad.jpg"), FileMode.Create))
            {
                httpContent.WriteTo(filestream);
            }
        }
    }
}
