/*
 * A REST service, with a new instance per call, that maps its folders through HttpContext.Current.
 * GET with one segment streams that file from ~/Image, upload/{fileName} decodes the body as an
 * image and saves it there, and UploadFile writes the raw body as a .txt file under
 * ~/UploadDocument. Each file name taken from the URL passes through ResolveInFolder, which keeps
 * it inside the target folder or answers 400 Bad Request.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Drawing;
using System.Web;
using System.ServiceModel.Activation;
using System.ComponentModel;
using System.Net;

namespace WebHost
{
     [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, Namespace = "RawService"), AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract]
    public class RawService
    {
        [WebGet(UriTemplate = "/")]
        public string HelloRest()
        {
            return "Hello,Rest !";
        }
        [Description("获取图片")]
        [WebGet(UriTemplate = "{image}")]
        public Stream GetImage(string image)
        {
            string extension = Path.GetExtension(image);
            // For test.png the extension is .png and the content type becomes image/png; a name
            // with no extension gives just image/.
            string format = extension.TrimStart(new char[] { '.' });

            WebOperationContext.Current.OutgoingResponse.ContentType = "image/" + format;
            string sericePath = HttpContext.Current.Server.MapPath("~/Image");
            // No extension list is passed, so any file inside ~/Image can be served.
            return File.OpenRead(ResolveInFolder(sericePath, image));
        }
        [Description("保存图片")]
        [WebInvoke(UriTemplate = "upload/{fileName}")]
        public void SaveImage(string fileName, Stream fileStream)
        {
            // A body that is not a decodable image makes FromStream throw, so nothing is saved.
            using (Image image = Image.FromStream(fileStream))
            {
                string sericePath = HttpContext.Current.Server.MapPath("~/Image");
                image.Save(ResolveInFolder(sericePath, fileName, ".png", ".jpg", ".jpeg", ".gif", ".bmp"));
            }
        }

        private static string ResolveInFolder(string baseFolder, string name, params string[] extensions)
        {
            string root = Path.GetFullPath(baseFolder);
            // The trailing separator stops a sibling folder such as ImageOld from passing the
            // prefix test for Image.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(root, name));
            // A rooted name or one climbing with .. resolves outside root and fails StartsWith; a
            // name like . resolves to root itself and fails the length test; the extension check
            // lowercases first, so A.PNG passes.
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase) || fullPath.Length == root.Length
                || extensions.Length > 0 && Array.IndexOf(extensions, Path.GetExtension(fullPath).ToLowerInvariant()) < 0)
            {
                throw new WebFaultException(HttpStatusCode.BadRequest);
            }
            return fullPath;
        }

        #region 测试上传文件
        [OperationContract]
        [WebInvoke(UriTemplate = "UploadFile/{fileName}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool UploadFile(string fileName, Stream stream)
        {
            //服务器目录
            string path = ResolveInFolder(HttpContext.Current.Server.MapPath("~/UploadDocument"), fileName, ".txt");
            // The name is resolved before the try, so a bad name yields a 400 fault rather than
            // false.
            try
            {
                using (MemoryStream buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    byte[] temp = buffer.ToArray();
                    //创建文件流    FileStream (string path, FileMode mode)
                    using (FileStream fs = new FileStream(path, FileMode.Create))
                    {
                        //写入内容. 
                        fs.Write(temp, 0, temp.Length);
                    }
                }
                return true;
            }
            catch
            {
                // Any read or write failure is reported as a false result, not as an error status.
                return false;
            }
        }
        #endregion
      
    }
}
