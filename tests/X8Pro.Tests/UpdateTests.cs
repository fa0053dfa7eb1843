namespace X8Pro.Tests
{
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using Xunit;

    public class UpdateTests
    {
        [Theory]
        [InlineData("1.0.0.1", true)]
        [InlineData("1.0.0.0", false)]
        [InlineData("1.0", false)]
        public void CheckForApplicationUpdateReadsVersionFile(string stringversion, bool boolnewer)
        {
            // Binding to port 0 lets the system pick a free port, which is then reused for the
            // HTTP listener.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string stringurl = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            using (HttpListener listener = new HttpListener())
            using (Form1 form = new Form1())
            {
                // HttpListener prefixes must end with "/".
                listener.Prefixes.Add(stringurl);
                listener.Start();
                // Serves one request with the version text and a CRLF, then closes the response.
                new Thread(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] body = Encoding.ASCII.GetBytes(stringversion + "\r\n");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }).Start();
                // Cleared first, so a date found afterwards must have been written by this check.
                form.SaveAppSetting("LastUpdateCheck", "");
                bool boolshutdownprogram = false;
                Assert.Equal(boolnewer, form.CheckForApplicationUpdate(true, stringurl + "x8pro-version.txt", "", ref boolshutdownprogram));
                Assert.False(boolshutdownprogram);
                Assert.True(form.IsDate(form.GetAppSetting("LastUpdateCheck", "")));
            }
        }
    }
}
