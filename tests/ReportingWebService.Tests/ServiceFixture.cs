/*
 * Runs the reporting web service as a separate process against a temporary copy of the application
 * folder, waits until its WSDL answers, and exposes Call, which posts a SOAP envelope and returns
 * the method's result element. The xUnit collection definition makes every test in the "service"
 * collection share one fixture instance. The Soap extension helpers read flags, numbers, rows,
 * column sums and messages from that element, and build the XML fragments passed as arguments.
 * Dispose stops the process and deletes the temporary copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace ReportingWebService.Tests
{
    // Starts the service as the README does (start.sh on a free port), serving a copy of the application folder
    // whose data map the tests may change; every SOAP test shares it, one after another.
    public class ServiceFixture : IDisposable
    {
        public static readonly XNamespace Ns = "http://reporting.example/";
        /// <summary>
        /// Five folders up from the test output folder, which is where start.sh and the src folder
        /// are expected to be.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        public readonly string WebRoot = Directory.CreateTempSubdirectory("reporting-web").FullName;
        public string MapPath => Path.Combine(WebRoot, "ServerValidate.map");
        private readonly Process _Process;
        private readonly HttpClient _Client = new HttpClient { Timeout = TimeSpan.FromSeconds(120) };
        private readonly string _Url;

        public ServiceFixture()
        {
            foreach (string name in new[] { "ReportingWebService.asmx", "Web.config", "ServerValidate.map" })
                File.Copy(Path.Combine(Root, "src", name), Path.Combine(WebRoot, name));
            // bin is linked rather than copied, so the service loads the built assemblies from
            // src/bin directly.
            Directory.CreateSymbolicLink(Path.Combine(WebRoot, "bin"), Path.Combine(Root, "src", "bin"));
            // Port 0 lets the operating system pick a free loopback port, and the listener is
            // stopped so the service can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _Url = $"http://127.0.0.1:{port}/ReportingWebService.asmx";
            ProcessStartInfo start = new ProcessStartInfo("bash", $"start.sh {port}") { WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment["WEB_ROOT"] = WebRoot;
            _Process = Process.Start(start);
            // The empty handlers, together with the asynchronous reads, keep draining the
            // redirected output so the child process does not block on full pipes.
            _Process.OutputDataReceived += (s, e) => { };
            _Process.ErrorDataReceived += (s, e) => { };
            _Process.BeginOutputReadLine();
            _Process.BeginErrorReadLine();
            // Polls every 500 ms for up to five minutes, and stops early if the process has
            // exited; refused connections surface from .Result as AggregateException and are
            // ignored.
            for (DateTime until = DateTime.Now.AddMinutes(5); ; Thread.Sleep(500))
            {
                try
                {
                    if (_Client.GetAsync(_Url + "?wsdl").Result.StatusCode == HttpStatusCode.OK)
                        break;
                }
                catch (AggregateException) { }
                if (_Process.HasExited || DateTime.Now > until)
                    throw new InvalidOperationException("the service did not start");
            }
        }

        // Calls a web method over SOAP; answers its <MethodResult> element, or null where the answer has none.
        public XElement Call(string method, string body)
        {
            // The body is inserted unescaped, so callers must pass well-formed XML, for example
            // built with Soap.E or Soap.Field.
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
                + $"<soap:Body><{method} xmlns=\"{Ns}\">{body}</{method}></soap:Body></soap:Envelope>";
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, _Url) { Content = new StringContent(envelope, Encoding.UTF8, "text/xml") };
            request.Headers.Add("SOAPAction", $"\"{Ns}{method}\"");
            HttpResponseMessage response = _Client.SendAsync(request).Result;
            string text = response.Content.ReadAsStringAsync().Result;
            // A non-success status, such as a SOAP fault, fails the test and reports the response
            // text.
            Assert.True(response.IsSuccessStatusCode, text);
            XElement result = XDocument.Parse(text).Descendants(Ns + method + "Result").FirstOrDefault();
            // An element carrying a nil attribute (xsi:nil) counts as no answer, just like a
            // missing element.
            return result == null || result.Attributes().Any(a => a.Name.LocalName == "nil") ? null : result;
        }

        public void Dispose()
        {
            // SIGTERM goes first so start.sh can stop the server itself; if it is still running
            // after 20 seconds, the whole process tree is killed.
            Process.Start("kill", $"-TERM {_Process.Id}").WaitForExit();
            if (!_Process.WaitForExit(20000))
                _Process.Kill(true);
            Directory.Delete(WebRoot, true);
        }
    }

    /// <summary>
    /// xUnit creates one ServiceFixture for all tests marked [Collection("service")] and runs them
    /// one after another.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture> { }

    // Reading the answers, and writing the arguments, of the web methods.
    public static class Soap
    {
        public static bool Result(this XElement result) => (bool)result.Element(ServiceFixture.Ns + "Result");

        public static long Number(this XElement result) => (long)result.Element(ServiceFixture.Ns + "Number");

        /// <summary>
        /// Collects the children of every DocumentElement under Data, each child being one table
        /// row; returns an empty list when Data is absent.
        /// </summary>
        public static List<XElement> Rows(this XElement result) =>
            result.Element(ServiceFixture.Ns + "Data")?.Descendants().Where(e => e.Name.LocalName == "DocumentElement").SelectMany(e => e.Elements()).ToList() ?? new List<XElement>();

        public static List<string> Column(this XElement result, string column) => result.Rows().Select(row => (string)row.Element(column)).ToList();

        /// <summary>
        /// Single throws unless exactly one ResultColumnSum has that column name.
        /// </summary>
        public static string Sum(this XElement result, string name) =>
            result.Descendants(ServiceFixture.Ns + "ResultColumnSum").Where(e => (string)e.Element(ServiceFixture.Ns + "ColumnName") == name).Select(e => (string)e.Element(ServiceFixture.Ns + "Value")).Single();

        /// <summary>
        /// Joins the text of the leaf elements whose name ends in "Message", separated by spaces.
        /// </summary>
        public static string Messages(this XElement result) => string.Join(" ", result.Descendants().Where(e => e.Name.LocalName.EndsWith("Message") && !e.HasElements).Select(e => e.Value));

        public static string E(string name, object value) => $"<{name}>{value}</{name}>";

        /// <summary>
        /// Each value is typed xsd:int if it is an int and xsd:string otherwise; for example,
        /// Field("Amount", 1, 2, 5) yields &lt;anyType xsi:type="xsd:int"&gt;5&lt;/anyType&gt;.
        /// </summary>
        public static string Field(string column, int operation, int dataType, params object[] values) =>
            "<ClassSearchField>" + E("ColumnName", column) + "<ColumnValues>" + string.Concat(values.Select(v => $"<anyType xsi:type=\"xsd:{(v is int ? "int" : "string")}\">{v}</anyType>")) + "</ColumnValues>"
            + E("ColumnDataType", dataType) + E("Operation", operation) + E("TextHeader", column) + "</ClassSearchField>";

        public static string Orderby(string column, string direction) => "<ClassOrderby>" + E("ColumnName", column) + E("OrderDirection", direction) + "</ClassOrderby>";
    }
}
