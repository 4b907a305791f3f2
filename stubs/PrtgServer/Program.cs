// Stand-in for a PRTG server, which can't be had here: NOT a PRTG server. It serves the two PRTG HTTP API endpoints the
// PrtgAPI replacement (stubs/PrtgAPI) calls, /api/table.xml and /api/historicdata.xml, over plain http from a data file
// (prtg-data.xml beside it, which describes its content).
// Usage: PrtgServer.exe <ip> <port> [datafile]. Prints "listening on http://<ip>:<port>/" when ready; runs until its
// standard input closes or it is killed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

/// <summary>
/// Answers the two PRTG HTTP API queries from one XML data file loaded at start, handling one
/// request at a time in the listener loop, where any exception becomes a 400. Serve checks username
/// and passhash against the file's root attributes, then sends the request to Table or History by
/// path. A real PRTG server reports measured data; History instead makes up each interval. Coverage
/// is the file's from/to span minus the sensor's gaps. Each channel's value is its base plus perday
/// times the days since from. Downtime is the share of the interval inside the sensor's down
/// periods.
/// </summary>
static class PrtgServer
{
    static XElement data;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static void Main(string[] args)
    {
        data = XElement.Load(args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "prtg-data.xml"));
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://{args[0]}:{args[1]}/");
        listener.Start();
        Console.WriteLine($"listening on http://{args[0]}:{args[1]}/");
        Console.Out.Flush();
        new Thread(() => { Console.In.ReadToEnd(); Environment.Exit(0); }) { IsBackground = true }.Start();
        while (true)
        {
            var context = listener.GetContext();
            try { Serve(context); }
            catch (Exception ex) { context.Response.StatusCode = 400; Console.Error.WriteLine(ex.Message); }
            finally { context.Response.Close(); }
        }
    }

    static void Serve(HttpListenerContext context)
    {
        NameValueCollection q = context.Request.QueryString;
        if (q["username"] != (string)data.Attribute("user") || q["passhash"] != (string)data.Attribute("passhash"))
        { context.Response.StatusCode = 401; return; }
        string path = context.Request.Url.AbsolutePath;
        XElement answer = path == "/api/table.xml" ? Table(q) : path == "/api/historicdata.xml" ? History(q) : null;
        if (answer == null) { context.Response.StatusCode = 404; return; }
        byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
        context.Response.ContentType = "text/xml; charset=utf-8";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>content=groups|devices|sensors|channels (channels of sensor id=..), the columns asked for, filter_&lt;column&gt;=value.</summary>
    static XElement Table(NameValueCollection q)
    {
        IEnumerable<XElement> rows;
        switch (q["content"])
        {
            case "groups":
                rows = data.Descendants("group").Select(g => Item("objid", g.Attribute("id"), "name", g.Attribute("name"),
                    "group", g.Parent.Attribute("name"), "parentid", g.Parent.Attribute("id"), "probe", data.Attribute("probe")));
                break;
            case "devices":
                rows = data.Descendants("device").Select(d => Item("objid", d.Attribute("id"), "name", d.Attribute("name"),
                    "host", d.Attribute("host"), "location", d.Attribute("location"), "group", d.Parent.Attribute("name"),
                    "parentid", d.Parent.Attribute("id"), "probe", data.Attribute("probe"),
                    "favorite", (string)d.Attribute("favorite") == "1" ? "Yes" : "No", "favorite_raw", (string)d.Attribute("favorite") ?? "0",
                    "condition", d.Elements("sensor").Any(s => Status(s) == "Down") ? "Down" : "Up"));
                break;
            case "sensors":
                rows = data.Descendants("sensor").Select(s => Item("objid", s.Attribute("id"), "name", s.Attribute("name"),
                    "type", Type(s).Attribute("name"), "type_raw", s.Attribute("type"), "parentid", s.Parent.Attribute("id"),
                    "device", s.Parent.Attribute("name"), "group", s.Parent.Parent.Attribute("name"), "probe", data.Attribute("probe"),
                    "status", Status(s)));
                break;
            case "channels":
                rows = Type(Sensor(q["id"])).Elements("channel").Select((c, i) => Item("objid", i, "name", c.Attribute("name"), "unit", c.Attribute("unit")))
                    .Concat(new[] { Item("objid", -4, "name", "Downtime", "unit", "%") });
                break;
            default: throw new ArgumentException("unknown content " + q["content"]);
        }
        string[] columns = (q["columns"] ?? "").Split(',');
        var filters = q.AllKeys.Where(k => k != null && k.StartsWith("filter_")).ToList();
        var items = rows.Where(i => filters.All(f => Matches(i, f.Substring(7), q[f])))
            .Select(i => new XElement("item", i.Elements().Where(e => columns.Contains(e.Name.LocalName.Replace("_raw", ""))))).ToList();
        return new XElement(q["content"], new XAttribute("totalcount", items.Count), new XAttribute("listend", 1), items);
    }

    /// <summary>A filter matches a column's text or its _raw text.</summary>
    static bool Matches(XElement item, string column, string value) =>
        new[] { column, column + "_raw" }.Any(c => string.Equals((string)item.Element(c), value, StringComparison.OrdinalIgnoreCase));

    /// <summary>id, avg (seconds), sdate, edate (yyyy-MM-dd-HH-mm-ss): one item per avg seconds from sdate to edate, newest first.</summary>
    static XElement History(NameValueCollection q)
    {
        XElement sensor = Sensor(q["id"]);
        int avg = int.Parse(q["avg"]);
        if (avg <= 0) throw new ArgumentException("avg must be positive");
        DateTime sdate = DateTime.ParseExact(q["sdate"], "yyyy-MM-dd-HH-mm-ss", Inv), edate = DateTime.ParseExact(q["edate"], "yyyy-MM-dd-HH-mm-ss", Inv);
        DateTime from = Date(data.Attribute("from")), to = Date(data.Attribute("to"));
        var items = new List<XElement>();
        for (DateTime start = sdate; start < edate; start = start.AddSeconds(avg))
        {
            DateTime end = start.AddSeconds(avg);
            double covered = Overlap(start, end, from, to) - sensor.Elements("gap").Sum(g => Overlap(start, end, Date(g.Attribute("from")), Date(g.Attribute("to"))));
            double coverage = 100 * covered / avg, days = (start.AddSeconds(avg / 2.0) - from).TotalDays;
            double down = 100 * sensor.Elements("down").Sum(d => Overlap(start, end, Date(d.Attribute("from")), Date(d.Attribute("to")))) / avg;
            var values = Type(sensor).Elements("channel").Select(c => Value((string)c.Attribute("name"), coverage,
                (double)c.Attribute("value") + (double)c.Attribute("perday") * days)).Append(Value("Downtime", coverage, down));
            items.Insert(0, new XElement("item", new XElement("datetime", start.ToString("yyyy-MM-dd HH:mm:ss", Inv)), values,
                new XElement("coverage", Math.Round(coverage, 4).ToString(Inv) + " %")));
        }
        return new XElement("histdata", new XAttribute("totalcount", items.Count), new XAttribute("listend", 1), items);
    }

    static XElement Value(string channel, double coverage, double value) =>
        new XElement("value", new XAttribute("channel", channel), coverage > 0 ? Math.Round(value, 4).ToString(Inv) : "");

    static double Overlap(DateTime start, DateTime end, DateTime from, DateTime to) =>
        Math.Max(0, ((end < to ? end : to) - (start > from ? start : from)).TotalSeconds);

    static DateTime Date(XAttribute a) => DateTime.Parse((string)a, Inv);

    static XElement Sensor(string id) => data.Descendants("sensor").Single(s => (string)s.Attribute("id") == id);

    static XElement Type(XElement sensor) => data.Elements("type").Single(t => (string)t.Attribute("id") == (string)sensor.Attribute("type"));

    static string Status(XElement sensor) => (string)sensor.Attribute("status") ?? "Up";

    static XElement Item(params object[] pairs) =>
        new XElement("item", Enumerable.Range(0, pairs.Length / 2).Select(i => new XElement((string)pairs[2 * i], pairs[2 * i + 1] is XAttribute a ? a.Value : pairs[2 * i + 1])));
}
