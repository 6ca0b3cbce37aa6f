// Stand-in for the ASL data service and its sign-in server (the real service is not rebuilt here):
// an HttpListener on 127.0.0.1 that answers every request from one JSON object of records.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AslServer
{
    /// <summary>
    /// Serves the records of <see cref="Data"/>: each key is a route, its value the array of records.
    /// Every answer is {"ResponseInfo":{"IsSuccess","Message"},"Data"}; GET (and POST queries) give the
    /// records whose fields match every query argument that names a field. The constructor keeps the
    /// given object itself (no copy), so writes show in it.
    /// </summary>
    public class Server : IDisposable
    {
        private readonly object gate = new object();
        private HttpListener listener;
        private Thread loop;

        public Server(JObject data)
        {
            Data = data ?? new JObject();
        }

        public Server(string json) : this(ParseObject(json))
        {
        }

        /// <summary>The live records; writes change them. Lock <see cref="SyncRoot"/> to read them while requests run.</summary>
        public JObject Data { get; }
        public object SyncRoot => gate;
        public int Port { get; private set; }
        public string Url => "http://127.0.0.1:" + Port;
        /// <summary>When set, one line per request (method, path and query, status) is written to it.</summary>
        public TextWriter Log { get; set; }

        /// <summary>Starts listening on 127.0.0.1; port 0 picks a free port. Returns the port.</summary>
        public int Start(int port = 0)
        {
            if (listener != null) throw new InvalidOperationException("The server is already started.");
            for (var attempt = 1; ; attempt++)
            {
                var chosen = port != 0 ? port : FreePort();
                var candidate = new HttpListener();
                candidate.Prefixes.Add("http://127.0.0.1:" + chosen + "/");
                try
                {
                    candidate.Start();
                }
                catch (Exception ex) when ((ex is HttpListenerException || ex is SocketException) && port == 0 && attempt < 5)
                {
                    // Another process took the free port in between; try another one.
                    candidate.Close();
                    continue;
                }
                listener = candidate;
                Port = chosen;
                break;
            }
            loop = new Thread(Listen) { IsBackground = true, Name = "AslServer " + Port };
            loop.Start();
            return Port;
        }

        public void Stop()
        {
            var running = listener;
            listener = null;
            if (running == null) return;
            running.Stop();
            running.Close();
            loop?.Join(2000);
        }

        public void Dispose() => Stop();

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Listen()
        {
            var running = listener;
            while (running != null && running.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = running.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            int status;
            JToken answer;
            try
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var route = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');
                if (string.Equals(route, "connect/token", StringComparison.OrdinalIgnoreCase))
                    (status, answer) = Token(request.HttpMethod, Pairs(body));
                else
                    (status, answer) = Serve(request.HttpMethod, route, Pairs(request.Url.Query.TrimStart('?')), body);
            }
            catch (Exception ex) when (ex is JsonException || ex is ArgumentException || ex is FormatException || ex is InvalidCastException)
            {
                (status, answer) = Fail(400, "Bad request: " + ex.Message);
            }
            catch (Exception ex)
            {
                (status, answer) = Fail(500, "Server error: " + ex.Message);
            }
            Log?.WriteLine("{0} {1} -> {2}", request.HttpMethod, request.Url.PathAndQuery, status);
            try
            {
                var bytes = new UTF8Encoding(false).GetBytes(answer.ToString(Formatting.None));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is IOException || ex is ObjectDisposedException)
            {
                // The client went away; nothing to answer.
            }
        }

        /// <summary>Answers a data route: a write, a procedure or a selection of the route's records.</summary>
        private (int, JToken) Serve(string method, string route, List<KeyValuePair<string, string>> query, string body)
        {
            if (method != "GET" && method != "POST") return Fail(405, "Method " + method + " is not served.");
            var posted = string.IsNullOrWhiteSpace(body) ? null : ParseToken(body) as JObject;
            var arguments = query.Select(a => new KeyValuePair<string, List<string>>(a.Key, a.Value.Split(',').Select(v => v.Trim()).ToList()));
            lock (gate)
            {
                if (method == "POST")
                {
                    if (Is(route, "ArticlesBatchImport")) return ImportArticles(posted);
                    if (Is(route, "ArticlesIncreaseOrderCount")) return IncreaseOrderCount(arguments);
                    if (Is(route, "Andon")) return AddAndon(posted);
                    if (Is(route, "Proc")) return Procedure(posted);
                }
                var records = Records(route, false);
                if (records == null) return Fail(404, "Unknown route: /" + route);
                var selected = Select(records, arguments);
                if (posted != null) selected = Query(selected, posted);
                return Ok(new JArray(selected.Select(r => r.DeepClone())));
            }
        }

        /// <summary>POST /ArticlesBatchImport: updates the articles whose Id is stored, inserts the others.</summary>
        private (int, JToken) ImportArticles(JObject posted)
        {
            if (!(posted?["Articles"] is JArray articles)) return Fail(400, "ArticlesBatchImport needs a body with Articles.");
            var exact = (posted["Options"] as JObject)?["ExactFieldsToImportWhileUpdate"] as JArray;
            var onlyFields = exact != null && exact.Count > 0 ? exact.Select(f => Text(f)).ToList() : null;
            var stored = Records("ArticleGet", true);
            var results = new JArray();
            foreach (var article in articles.OfType<JObject>())
            {
                var id = Text(article["Id"]);
                var existing = Number(id) > 0
                    ? stored.OfType<JObject>().FirstOrDefault(r => Same(Text(r["Id"]), id))
                    : null;
                JObject record;
                int operation, rows;
                if (existing != null)
                {
                    foreach (var field in article.Properties())
                    {
                        if (field.Value.Type == JTokenType.Null || Is(field.Name, "Id")) continue;
                        if (onlyFields != null && !onlyFields.Any(f => Is(f, field.Name))) continue;
                        var old = existing.Property(field.Name, StringComparison.OrdinalIgnoreCase);
                        if (old != null) old.Value = field.Value.DeepClone();
                        else existing.Add(field.Name, field.Value.DeepClone());
                    }
                    record = existing;
                    operation = 2;
                    rows = 1;
                }
                else
                {
                    var next = (long)stored.OfType<JObject>().Select(r => Number(Text(r["Id"])) ?? 0).DefaultIfEmpty(0).Max() + 1;
                    record = (JObject)article.DeepClone();
                    var idField = record.Property("Id", StringComparison.OrdinalIgnoreCase);
                    if (idField != null) idField.Value = next;
                    else record.AddFirst(new JProperty("Id", next));
                    stored.Add(record);
                    operation = 1;
                    rows = 1;
                }
                results.Add(new JObject
                {
                    ["Article"] = record.DeepClone(),
                    ["ArticleFaultyFields"] = new JArray(),
                    ["ArticleSuccess"] = 1,
                    ["Operation"] = operation,
                    ["RowsAffected"] = rows,
                });
            }
            return Ok(results);
        }

        /// <summary>POST /ArticlesIncreaseOrderCount?Article_Id=7: adds one to OrderCount of the article(s) named.</summary>
        private (int, JToken) IncreaseOrderCount(IEnumerable<KeyValuePair<string, List<string>>> arguments)
        {
            var ids = arguments.Where(a => Is(a.Key, "Article_Id")).Select(a => a.Value).FirstOrDefault();
            if (ids == null) return Fail(400, "ArticlesIncreaseOrderCount needs the argument Article_Id.");
            var rows = 0;
            foreach (var article in Records("ArticleGet", true).OfType<JObject>().Where(r => Matches(ids, r["Id"])))
            {
                var count = article.Property("OrderCount", StringComparison.OrdinalIgnoreCase);
                var value = count == null || count.Value.Type == JTokenType.Null ? 0 : (long)count.Value;
                if (count != null) count.Value = value + 1;
                else article.Add("OrderCount", value + 1);
                rows++;
            }
            return Ok(new JObject { ["RowsAffected"] = rows });
        }

        /// <summary>POST /Andon: the posted andon record is appended to the Andon records.</summary>
        private (int, JToken) AddAndon(JObject posted)
        {
            if (posted == null) return Fail(400, "Andon needs the andon record as its body.");
            Records("Andon", true).Add(posted.DeepClone());
            return Ok(new JArray(posted.DeepClone()));
        }

        /// <summary>POST /Proc: the rows stored under the procedure's name, selected by its parameters.</summary>
        private (int, JToken) Procedure(JObject posted)
        {
            var name = Text(posted?["Procedure"]);
            if (string.IsNullOrEmpty(name)) return Fail(400, "Proc needs a body with Procedure.");
            var rows = Records(name, false);
            if (rows == null) return Fail(404, "Unknown procedure: " + name);
            var parameters = (posted["Parameters"] as JObject)?.Properties()
                .Where(p => p.Value.Type != JTokenType.Null)
                .Select(p => new KeyValuePair<string, List<string>>(p.Name, Items(p.Value).ToList()))
                ?? Enumerable.Empty<KeyValuePair<string, List<string>>>();
            return Ok(new JArray(Select(rows, parameters).Select(r => r.DeepClone())));
        }

        /// <summary>POST /connect/token with client credentials: a new token when an Identity record has them.</summary>
        private (int, JToken) Token(string method, List<KeyValuePair<string, string>> form)
        {
            // A repeated form field here yields its first value, whereas OAuth 2.0 forbids
            // repeating a parameter and a token endpoint answers that with invalid_request.
            string Field(string name) => form.Where(f => f.Key == name).Select(f => f.Value).FirstOrDefault();
            if (method != "POST") return (405, new JObject { ["error"] = "invalid_request" });
            if (Field("grant_type") != "client_credentials") return (400, new JObject { ["error"] = "unsupported_grant_type" });
            JObject known;
            var token = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            lock (gate)
            {
                // Client credentials are read only from the form body, while an OAuth 2.0 token
                // endpoint also accepts them as HTTP Basic in the Authorization header; this stub
                // ignores that header, so a client that sends its credentials there gets
                // invalid_client.
                known = (Records("Identity", false) ?? new JArray()).OfType<JObject>()
                    .FirstOrDefault(r => Text(r["ClientId"]) == Field("client_id") && Text(r["ClientSecret"]) == Field("client_secret"));
                // A record with a Scope grants only that scope; the issued token is kept on the record.
                if (known != null && known["Scope"] != null && Text(known["Scope"]) != Field("scope"))
                    return (400, new JObject { ["error"] = "invalid_scope" });
                if (known != null) known["AccessToken"] = token;
            }
            if (known == null) return (400, new JObject { ["error"] = "invalid_client" });
            return (200, new JObject
            {
                ["access_token"] = token,
                ["token_type"] = "Bearer",
                ["expires_in"] = 3600,
            });
        }

        /// <summary>Applies the posted Filters, then Sorting, then Pager (article queries).</summary>
        private static List<JObject> Query(List<JObject> records, JObject posted)
        {
            foreach (var filter in (posted["Filters"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var by = FieldName(filter["By"], "Filter");
                var condition = Text(filter["Condition"]);
                var value = filter["Value"];
                records = records.Where(r => Test(r.GetValue(by, StringComparison.OrdinalIgnoreCase), condition, value)).ToList();
            }
            if (posted["Sorting"] is JObject sorting)
            {
                var by = FieldName(sorting["By"], "Sorting");
                var comparer = Comparer<JToken>.Create(Compare);
                records = Text(sorting["Order"]).StartsWith("Desc", StringComparison.OrdinalIgnoreCase)
                    ? records.OrderByDescending(r => r.GetValue(by, StringComparison.OrdinalIgnoreCase), comparer).ToList()
                    : records.OrderBy(r => r.GetValue(by, StringComparison.OrdinalIgnoreCase), comparer).ToList();
            }
            if (posted["Pager"] is JObject pager)
            {
                var size = (int?)pager["ItemsPerPage"] ?? 0;
                var page = Math.Max(1, (int?)pager["PageNumber"] ?? 1);
                if (size > 0) records = records.Skip((page - 1) * size).Take(size).ToList();
            }
            return records;
        }

        private static string FieldName(JToken by, string what)
        {
            if (by == null || by.Type != JTokenType.String)
                throw new ArgumentException(what + " 'By' must name a record field as a string, not " + (by?.ToString(Formatting.None) ?? "nothing") + ".");
            return (string)by;
        }

        /// <summary>Whether a record field passes one filter condition.</summary>
        private static bool Test(JToken field, string condition, JToken value)
        {
            var present = field != null && field.Type != JTokenType.Null;
            var fieldText = Text(field);
            var valueText = Text(value);
            switch (condition)
            {
                case "IsTrue":
                    return present && Is(fieldText, "true");
                case "Equals":
                    return value == null || value.Type == JTokenType.Null ? !present : present && Same(fieldText, valueText);
                default:
                    throw new ArgumentException("Unknown filter condition: '" + condition + "'.");
            }
        }

        /// <summary>Orders two values: missing first, then as numbers or text, whichever both are.</summary>
        private static int Compare(JToken a, JToken b)
        {
            var aMissing = a == null || a.Type == JTokenType.Null;
            var bMissing = b == null || b.Type == JTokenType.Null;
            if (aMissing || bMissing) return aMissing.CompareTo(bMissing) * -1;
            string x = Text(a), y = Text(b);
            if (Number(x) is decimal xNumber && Number(y) is decimal yNumber)
                return xNumber.CompareTo(yNumber);
            return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The records that match every argument naming a field of the route's records, and no Exclude argument.</summary>
        private static List<JObject> Select(JArray records, IEnumerable<KeyValuePair<string, List<string>>> arguments)
        {
            var list = records.OfType<JObject>().ToList();
            foreach (var argument in arguments)
            {
                // "Exclude" + a field name drops the records whose field matches (e.g. ExcludeDTType_Id=3,5).
                var exclude = argument.Key.StartsWith("Exclude", StringComparison.OrdinalIgnoreCase) ? argument.Key.Substring(7) : null;
                if (exclude != null && records.OfType<JObject>().Any(r => r.GetValue(exclude, StringComparison.OrdinalIgnoreCase) != null))
                {
                    list = list.Where(r => !Matches(argument.Value, r.GetValue(exclude, StringComparison.OrdinalIgnoreCase))).ToList();
                    continue;
                }
                if (!records.OfType<JObject>().Any(r => r.GetValue(argument.Key, StringComparison.OrdinalIgnoreCase) != null))
                    continue;
                list = list.Where(r => Matches(argument.Value, r.GetValue(argument.Key, StringComparison.OrdinalIgnoreCase))).ToList();
            }
            return list;
        }

        /// <summary>Whether any wanted value equals the field or one of its items.</summary>
        private static bool Matches(List<string> wanted, JToken field)
        {
            if (field == null || field.Type == JTokenType.Null) return false;
            var items = Items(field).ToList();
            if (field.Type == JTokenType.String) items.Add((string)field);
            return wanted.Any(w => items.Any(i => Same(w, i)));
        }

        /// <summary>A value's items as text: arrays give their items, comma strings their parts.</summary>
        private static IEnumerable<string> Items(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null) return Enumerable.Empty<string>();
            if (token is JArray array) return array.SelectMany(Items);
            if (token.Type == JTokenType.String) return ((string)token).Split(',').Select(s => s.Trim());
            return new[] { Text(token) };
        }

        /// <summary>A value as invariant text (dates as yyyy-MM-ddTHH:mm:ss, booleans as true/false).</summary>
        private static string Text(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null) return "";
            switch (token.Type)
            {
                case JTokenType.String:
                    return (string)token;
                case JTokenType.Boolean:
                    return (bool)token ? "true" : "false";
                case JTokenType.Date:
                    return ((DateTime)token).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                case JTokenType.Integer:
                case JTokenType.Float:
                    return Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture);
                default:
                    return token.ToString(Formatting.None);
            }
        }

        private static bool Same(string a, string b)
        {
            if (string.Equals(a, b, StringComparison.OrdinalIgnoreCase)) return true;
            var number = Number(a);
            return number != null && number == Number(b);
        }

        private static decimal? Number(string text) =>
            decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : (decimal?)null;

        private static bool Is(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>The records of a route (name compared case-insensitively); a lone object counts as one record.</summary>
        private JArray Records(string route, bool create)
        {
            var property = Data.Property(route, StringComparison.OrdinalIgnoreCase);
            if (property == null)
            {
                if (!create) return null;
                property = new JProperty(route, new JArray());
                Data.Add(property);
            }
            return property.Value as JArray;
        }

        private static (int, JToken) Ok(JToken data) =>
            (200, new JObject { ["ResponseInfo"] = new JObject { ["IsSuccess"] = true, ["Message"] = null }, ["Data"] = data });

        private static (int, JToken) Fail(int status, string message) =>
            (status, new JObject { ["ResponseInfo"] = new JObject { ["IsSuccess"] = false, ["Message"] = message }, ["Data"] = null });

        /// <summary>Query strings and form bodies: name=value pairs in their order, unescaped.</summary>
        private static List<KeyValuePair<string, string>> Pairs(string text)
        {
            string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));
            return text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2))
                .Select(p => new KeyValuePair<string, string>(Unescape(p[0]), p.Length > 1 ? Unescape(p[1]) : ""))
                .ToList();
        }

        private static JToken ParseToken(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return JToken.ReadFrom(reader);
        }

        /// <summary>Reads a data file's text; dates stay text, as they were written.</summary>
        public static JObject ParseObject(string json) =>
            ParseToken(json) as JObject ?? throw new ArgumentException("The data must be one JSON object of routes.");
    }
}
