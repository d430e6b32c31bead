// Stand-in for the barcode upload web service (serverX.svc), which cannot be reached here.
// GET {prefix}{barcode}/{gunId} appends "gunId<TAB>barcode" to uploads.txt in the working folder
// and answers the JSON string "OK"; every other path answers 404.
using System;
using System.IO;
using System.Net;
using System.Text;
namespace UploadServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/serverX.svc/";
            string root = new Uri(prefix).AbsolutePath;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = context.Request.Url.AbsolutePath;
                string[] parts = path.Length > root.Length ? path.Substring(root.Length).Split('/') : new string[0];
                byte[] body = new byte[0];
                if (context.Request.HttpMethod == "GET" && parts.Length == 2 && parts[0] != "" && parts[1] != "")
                {
                    string line = Uri.UnescapeDataString(parts[1]) + "\t" + Uri.UnescapeDataString(parts[0]);
                    File.AppendAllText("uploads.txt", line + Environment.NewLine);
                    Console.WriteLine(line);
                    context.Response.ContentType = "application/json";
                    body = Encoding.UTF8.GetBytes("\"OK\"");
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
