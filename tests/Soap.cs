using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Npgsql;

namespace Tests
{
    /// <summary>
    /// Calls the running service as a Silverlight client does (SOAP 1.1, basicHttpBinding), and reaches
    /// its PostgreSQL databases for the rows that no operation writes.
    /// </summary>
    public static class Soap
    {
        public const string Url = "http://127.0.0.1:8080/TorrarelService.svc";
        static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Dc = "http://schemas.datacontract.org/2004/07/FenviTo";
        static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };

        /// <summary>
        /// Calls an operation with its arguments in order (a data contract argument as an anonymous object,
        /// whose members must be written in the contract's order: base class first, then by name, ordinal).
        /// Returns the operation's result element; a fault throws SoapFault.
        /// </summary>
        public static XElement Call(string operation, params (string Name, object Value)[] args)
        {
            var body = new XElement(operation, args.Select(a => ToXml(a.Name, a.Value, XNamespace.None)));
            var envelope = new XElement(Env + "Envelope", new XElement(Env + "Body", body));
            var request = new HttpRequestMessage(HttpMethod.Post, Url)
            {
                Content = new StringContent(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml")
            };
            request.Headers.Add("SOAPAction", "\"urn:TorrarelService/" + operation + "\"");
            var response = Http.Send(request);
            var text = response.Content.ReadAsStringAsync().Result;
            var reply = XDocument.Parse(text).Root.Element(Env + "Body").Elements().First();
            if (reply.Name == Env + "Fault")
                throw new SoapFault(response.StatusCode, reply.Element("faultstring")?.Value ?? text);
            return reply.Elements().FirstOrDefault(e => e.Name.LocalName == operation + "Result");
        }

        static XElement ToXml(string name, object value, XNamespace ns)
        {
            var el = new XElement(ns + name);
            if (value == null)
                el.Add(new XAttribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "nil", true));
            else if (value is DateTime d)
                el.Value = d.ToString("yyyy-MM-ddTHH:mm:ss");
            else if (value is bool b)
                el.Value = b ? "true" : "false";
            else if (value is string || value.GetType().IsPrimitive || value is decimal)
                el.Value = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            else if (value is System.Collections.IEnumerable list)
                foreach (var item in list) el.Add(ToXml(item.GetType().Name.StartsWith("<") ? ItemName(item) : item.GetType().Name, item, Dc));
            else
                foreach (var p in value.GetType().GetProperties().Where(p => p.Name != "__type"))
                    el.Add(ToXml(p.Name, p.GetValue(value), Dc));
            return el;
        }

        /// <summary>An anonymous list item names its contract in a member __type.</summary>
        static string ItemName(object item) => (string)item.GetType().GetProperty("__type").GetValue(item);

        /// <summary>The text of a member of a data contract element, null when it is nil or missing.</summary>
        public static string V(this XElement el, string member)
        {
            var m = el.Elements().FirstOrDefault(e => e.Name.LocalName == member);
            return m == null || m.Attributes().Any(a => a.Name.LocalName == "nil" && a.Value == "true") ? null : m.Value;
        }

        public static int I(this XElement el, string member) => int.Parse(el.V(member));

        /// <summary>The items of a list result.</summary>
        public static XElement[] Items(this XElement el) => el.Elements().ToArray();

        public static int Int(this XElement result) => int.Parse(result.Value);

        /// <summary>Runs SQL on a catalog's PostgreSQL database (name in lower case); returns the first value.</summary>
        public static object Sql(string database, string sql, params object[] values)
        {
            using var cn = new NpgsqlConnection("Host=/var/run/postgresql;Username=root;Database=" + database);
            cn.Open();
            using var cmd = new NpgsqlCommand(sql, cn);
            foreach (var v in values) cmd.Parameters.Add(new NpgsqlParameter { Value = v });
            return cmd.ExecuteScalar();
        }

        static int nextOrg = (int)(DateTime.UtcNow.Ticks % 100000) * 10;
        /// <summary>An organisation id of its own for each test, so that tests do not see each other's rows.</summary>
        public static int NewOrg() => System.Threading.Interlocked.Increment(ref nextOrg);
    }

    public class SoapFault : Exception
    {
        public HttpStatusCode Status { get; }
        public SoapFault(HttpStatusCode status, string message) : base(message) { Status = status; }
    }
}
