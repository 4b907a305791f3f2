// Replacement of the PrtgAPI client library, which is not served here. It holds only the members the SLA calculator
// (004_Evbefen) calls, written from those calls and from the public description of the PRTG HTTP API: each call is
// an HTTP GET of /api/table.xml or /api/historicdata.xml, its XML answer read into these objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using PrtgAPI.Parameters;

namespace PrtgAPI.Parameters
{
    /// <summary>Object property a table query filters on; sent as filter_&lt;name in lower case&gt;.</summary>
    public enum Property { ParentId, Group, Type }

    public class SearchFilter
    {
        public SearchFilter(Property property, object value) { Property = property; Value = value; }
        public Property Property { get; }
        public object Value { get; }
    }
}

namespace PrtgAPI
{
    public enum AuthMode { PassHash }

    public enum Status { Unknown, Up, Warning, Down, Paused }

    /// <summary>A sensor type: StringValue is its id on the server (e.g. "ping").</summary>
    public class SensorTypeName
    {
        public string StringValue { get; set; }
        public override string ToString() => StringValue;
    }

    public class Group
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public override string ToString() => Name;
    }

    public class Device
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Host { get; set; }
        public string Location { get; set; }
        public string Group { get; set; }
        public string Probe { get; set; }
        public bool Favorite { get; set; }
        public string Condition { get; set; }
        public override string ToString() => Name;
    }

    public class Sensor
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public SensorTypeName Type { get; set; }
        public string DisplayType { get; set; }
        public int ParentId { get; set; }
        public string Device { get; set; }
        public string Group { get; set; }
        public Status Status { get; set; }
        public override string ToString() => Name;
    }

    public class Channel
    {
        public string Name { get; set; }
        public string Unit { get; set; }
        public override string ToString() => Name;
    }

    /// <summary>One averaged interval of a sensor's history; DateTime is the interval's start.</summary>
    public class SensorHistoryRecord
    {
        public int SensorId { get; set; }
        public DateTime DateTime { get; set; }
        public double Coverage { get; set; }
        public List<ChannelHistoryRecord> ChannelRecords { get; set; } = new List<ChannelHistoryRecord>();
    }

    /// <summary>A channel's value in one interval; Name is the channel name without spaces ("PingTime").</summary>
    public class ChannelHistoryRecord
    {
        public string Name { get; set; }
        public double? Value { get; set; }
        public DateTime DateTime { get; set; }
    }

    public class PrtgClient
    {
        private readonly string server, username, passHash;

        /// <summary>A server given without a scheme is reached over https.</summary>
        public PrtgClient(string server, string username, string passHash, AuthMode authMode = AuthMode.PassHash)
        {
            this.server = (server.Contains("://") ? server : "https://" + server).TrimEnd('/');
            this.username = username;
            this.passHash = passHash;
        }

        /// <summary>How often a request that got no answer is tried again, RetryDelay seconds apart.</summary>
        public int RetryCount { get; set; } = 1;
        public int RetryDelay { get; set; } = 3;

        public List<Group> GetGroups(params SearchFilter[] filters) =>
            Table("groups", "objid,name", filters).Select(i => new Group { Id = Int(i, "objid"), Name = Text(i, "name") }).ToList();

        public List<Device> GetDevices(params SearchFilter[] filters) =>
            Table("devices", "objid,name,host,location,group,probe,favorite,condition", filters).Select(i => new Device
            {
                Id = Int(i, "objid"), Name = Text(i, "name"), Host = Text(i, "host"), Location = Text(i, "location"),
                Group = Text(i, "group"), Probe = Text(i, "probe"), Favorite = Text(i, "favorite_raw") == "1", Condition = Text(i, "condition")
            }).ToList();

        public List<Sensor> GetSensors(params SearchFilter[] filters) =>
            Table("sensors", "objid,name,type,parentid,device,group,status", filters).Select(i => new Sensor
            {
                Id = Int(i, "objid"), Name = Text(i, "name"), Type = new SensorTypeName { StringValue = Text(i, "type_raw") },
                DisplayType = Text(i, "type"), ParentId = Int(i, "parentid"), Device = Text(i, "device"), Group = Text(i, "group"),
                Status = Enum.TryParse(Text(i, "status"), true, out Status s) ? s : Status.Unknown
            }).ToList();

        public List<Channel> GetChannels(Sensor sensor) => GetChannels(sensor.Id);

        public List<Channel> GetChannels(int sensorId) =>
            Table("channels", "name,unit", new SearchFilter[0], "&id=" + sensorId).Select(i => new Channel { Name = Text(i, "name"), Unit = Text(i, "unit") }).ToList();

        /// <summary>
        /// History between the two dates (in either order), one record per averageSeconds, newest first, at most count.
        /// </summary>
        public List<SensorHistoryRecord> GetSensorHistory(int sensorId, int averageSeconds, DateTime startDate, DateTime endDate, int? count = null)
        {
            DateTime from = startDate < endDate ? startDate : endDate, to = startDate < endDate ? endDate : startDate;
            string query = FormattableString.Invariant($"id={sensorId}&avg={averageSeconds}&sdate={from:yyyy-MM-dd-HH-mm-ss}&edate={to:yyyy-MM-dd-HH-mm-ss}");
            return Get("/api/historicdata.xml", query).Elements("item").Select(i =>
            {
                DateTime at = DateTime.Parse(Text(i, "datetime"), CultureInfo.InvariantCulture);
                return new SensorHistoryRecord
                {
                    SensorId = sensorId, DateTime = at, Coverage = Number(Text(i, "coverage")) ?? 0,
                    ChannelRecords = i.Elements("value").Select(v => new ChannelHistoryRecord
                    { Name = ((string)v.Attribute("channel")).Replace(" ", ""), Value = Number(v.Value), DateTime = at }).ToList()
                };
            }).Take(count ?? int.MaxValue).ToList();
        }

        private IEnumerable<XElement> Table(string content, string columns, SearchFilter[] filters, string more = "")
        {
            string query = $"content={content}&columns={columns}{more}" + string.Concat(filters.Select(f =>
                $"&filter_{f.Property.ToString().ToLowerInvariant()}={Uri.EscapeDataString(Convert.ToString(f.Value, CultureInfo.InvariantCulture))}"));
            return Get("/api/table.xml", query).Elements("item");
        }

        /// <summary>A request the server never answered is retried; an HTTP error (e.g. 401, refused credentials) throws at once.</summary>
        private XElement Get(string path, string query)
        {
            string url = $"{server}{path}?{query}&username={Uri.EscapeDataString(username)}&passhash={Uri.EscapeDataString(passHash)}";
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (var web = new WebClient { Encoding = Encoding.UTF8 })
                        return XElement.Parse(web.DownloadString(url));
                }
                catch (WebException ex) when (ex.Status != WebExceptionStatus.ProtocolError && attempt < RetryCount)
                {
                    Thread.Sleep(RetryDelay * 1000);
                }
            }
        }

        private static string Text(XElement item, string name) => (string)item.Element(name) ?? "";

        private static int Int(XElement item, string name) => int.TryParse(Text(item, name), out int v) ? v : 0;

        private static double? Number(string text) =>
            double.TryParse(text.Replace("%", "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : (double?)null;
    }
}
