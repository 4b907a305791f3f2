/*
 * Drives the SLA program's forms and helper classes against a local PRTG server process that is
 * started once and shared by every test in the "PRTG" collection. The fixture finds the solution
 * root by walking up from the build folder. It copies the server's data file with one extra nested
 * group, takes a free port, starts the server under mono and blocks until it reports that it is
 * listening. It then sets the static PrtgSession client, which every test and form call goes
 * through. Tests also share the settings folder, so the fixture keeps config.xml's text and writes
 * it back on disposal.
 */
using DocumentFormat.OpenXml.Packaging;
using Evbefen;
using PrtgAPI;
using QuestPDF.Fluent;
using SLA_Calculator.View;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// Starts the PRTG stand-in on 127.0.0.1 (its data plus one group named like another), points the session's client at
/// it, runs from the program's folder and puts its settings files back afterwards.
/// </summary>
public class PrtgStandIn : IDisposable
{
    /// <summary>
    /// Build folder of the test run; both settings paths below are built from it, and the fixture
    /// also makes it the working directory.
    /// </summary>
    public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
    public static readonly string Config = Path.Combine(Bin, "settings", "config.xml"), Session = Path.Combine(Bin, "settings", "sla.xml");
    readonly Process server;
    /// <summary>
    /// Snapshot taken before any test runs, because some tests delete or rewrite config.xml and
    /// Dispose must restore it.
    /// </summary>
    readonly string config = File.ReadAllText(Config);

    public PrtgStandIn()
    {
        string root = Bin;
        while (!File.Exists(Path.Combine(root, "Solution.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        string exe = Path.Combine(root, "stubs", "PrtgServer", "bin", "Debug", "net48", "PrtgServer.exe"), data = Path.GetTempFileName();
        XElement prtg = XElement.Load(Path.Combine(Path.GetDirectoryName(exe), "prtg-data.xml"));
        // The group is added to a temp copy of the data, so the server's own prtg-data.xml beside
        // the executable is never changed.
        prtg.Element("group").Add(new XElement("group", new XAttribute("id", 40), new XAttribute("name", "Servers")));
        prtg.Save(data);
        // Binding to port 0 lets the OS choose a free port; the listener is stopped straight away
        // so the server can bind that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        server = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" 127.0.0.1 {port} \"{data}\"")
        { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        // ReadLine blocks until the server prints its first line, so no client call is made before
        // the socket is open.
        Assert.StartsWith("listening", server.StandardOutput.ReadLine());
        // Static client: every test, and every form the tests open, talks to this server through
        // it.
        PrtgSession.prtgClient = new PrtgClient($"http://127.0.0.1:{port}", "prtgadmin", "1234567890", AuthMode.PassHash);
        Environment.CurrentDirectory = Bin;
        // Each run starts with no saved session file.
        File.Delete(Session);
    }

    public void Dispose()
    {
        File.WriteAllText(Config, config);
        File.Delete(Session);
        // Settings are restored before the server is killed, so the restore runs even if Kill
        // throws.
        server.Kill();
    }
}

/// <summary>
/// xUnit builds one PrtgStandIn for all classes in this collection and runs them one after another,
/// so they never race on the server or the settings files.
/// </summary>
[CollectionDefinition("PRTG")]
public class PrtgCollection : ICollectionFixture<PrtgStandIn> { }

[Collection("PRTG")]
public class EvbefenTests
{
    /// <summary>
    /// One week; the code widens it to whole days, from Monday 00:00 to the midnight after Sunday,
    /// which is 168 hours.
    /// </summary>
    static readonly DateTime Monday = new DateTime(2025, 3, 10), Sunday = new DateTime(2025, 3, 16);
    readonly PrtgActions actions = new PrtgActions();
    readonly Commands commands = new Commands();
    readonly SystemConf conf = new SystemConf();

    /// <summary>
    /// Shown so the form's controls are created and bound before the tests set combo values; the
    /// caller disposes it.
    /// </summary>
    static MainForm OpenMain()
    {
        var form = new MainForm();
        form.Show();
        return form;
    }

    /// <summary>
    /// ChooseGroup fills the device, type and graph-device combos from the server for the selected
    /// group.
    /// </summary>
    static async Task ChooseServers(MainForm form)
    {
        form.comboGroups.SelectedValue = "Servers";
        await form.ChooseGroup();
    }

    /// <summary>
    /// Reads one column of the grid's bound DataTable in row order; Convert.ToString turns DBNull
    /// into an empty string.
    /// </summary>
    static List<string> Column(DataGridView grid, string column) =>
        ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).ToList();

    static string PdfText(string pdf)
    {
        // With "-" pdftotext writes to stdout; the output is read to the end before WaitForExit,
        // so a full pipe cannot stall the child.
        var p = Process.Start(new ProcessStartInfo("pdftotext", $"\"{pdf}\" -") { UseShellExecute = false, RedirectStandardOutput = true });
        string text = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        // Collapses runs of spaces and newlines into one space but keeps the form feeds that
        // pdftotext writes between pages, which the report test splits on.
        return Regex.Replace(text, "[ \\n]+", " ");
    }

    static List<List<string>> Rows(string xlsx)
    {
        // Opened read-only; Single below requires the book to have exactly one worksheet.
        using (var book = SpreadsheetDocument.Open(xlsx, false))
        {
            var strings = book.WorkbookPart.SharedStringTablePart?.SharedStringTable.Elements<DocumentFormat.OpenXml.Spreadsheet.SharedStringItem>().Select(s => s.InnerText).ToList();
            // Shared-string cells hold an index into the string table, so 3 maps to the fourth
            // string; every other cell yields its raw text.
            return book.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>()
                .Select(r => r.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.DataType?.Value == DocumentFormat.OpenXml.Spreadsheet.CellValues.SharedString ? strings[int.Parse(c.InnerText)] : c.InnerText).ToList()).ToList();
        }
    }

    /// <summary>
    /// Uptime is the complement of downtime and a fall is counted only when there is downtime: dt
    /// 25 gives UT 75 and Downfall 1, dt 0 gives UT 100 and Downfall 0.
    /// </summary>
    static UtDtProfile Profile(int id, string device, double dt) =>
        new UtDtProfile { SensorId = id, GroupParent = "Servers", DeviceParent = device, Name = "Ping", UT = 100 - dt, DT = dt, Downfall = dt > 0 ? 1 : 0, Coverage = 100 };

    [Fact]
    public async Task MainWindowComputesTheSlaOfAGroupAndExportsAndReportsIt()
    {
        using (var form = OpenMain())
        {
            await ChooseServers(form);
            Assert.Equal(new[] { "All", "web01", "db01", "app01" }, ((DataTable)form.comboDevices.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["Display"]));
            Assert.Contains("Ping", ((DataTable)form.comboTypes.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["Display"]));
            form.comboTypes.SelectedValue = "ping";
            form.dateStart.Value = Monday;
            form.dateEnd.Value = Sunday;
            form.comboInterval.SelectedValue = "3600";
            // The hourly interval over the seven days gives the 168 samples behind the percentages
            // below.
            await form.Calculate();
            // web01 is down 30 of the week's 168 hours in two falls, db01 48 hours in one.
            Assert.Equal(new[] { "web01", "db01" }, Column(form.gridSla, "Device"));
            // 30/168 = 17.857% and 48/168 = 28.571%.
            Assert.Equal(new[] { "17.857%", "28.571%" }, Column(form.gridSla, "Downtime"));
            Assert.Equal(new[] { "82.143%", "71.429%" }, Column(form.gridSla, "Uptime"));
            Assert.Equal(new[] { "2", "1" }, Column(form.gridSla, "Downfall"));
            // The totals are plain means of the rows: (17.857 + 28.571) / 2 = 23.214, and uptime
            // is 100 - 23.214 = 76.786.
            Assert.Equal("Total downtime AVG: 23.214%", form.labelDt.Text);
            Assert.Equal("Total uptime AVG: 76.786%", form.labelUt.Text);

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The second argument selects the format: 1 writes the workbook and 2 writes the XML,
            // as the files read back below show.
            await form.Export(Path.Combine(folder, "sla.xlsx"), 1);
            await form.Export(Path.Combine(folder, "sla.xml"), 2);
            await form.Report(Path.Combine(folder, "sla.pdf"));

            var rows = Rows(Path.Combine(folder, "sla.xlsx"));
            // Header, one row per sensor, then the totals row.
            Assert.Equal(4, rows.Count);
            Assert.Equal(new[] { "Id", "Group", "Device", "Sensors Name", "Uptime", "Uptime (raw)", "Downtime", "Downtime (raw)", "Downfall", "Start date", "End date" }, rows[0]);
            // Dates are written as dd/MM/yyyy HH:mm:ss, and the end is the midnight after Sunday.
            Assert.Equal(new[] { "1001", "Servers", "web01", "Ping", "82.143%", "82.143", "17.857%", "17.857", "2", "10/03/2025 00:00:00", "17/03/2025 00:00:00" }, rows[1]);
            // The totals row is checked with its empty cells dropped.
            Assert.Equal(new[] { "Total Uptime AVG:", "76.786%", "Total Downtime AVG:", "23.214%" }, rows[3].Where(c => c != "").ToArray());
            var xml = new XmlDocument();
            xml.Load(Path.Combine(folder, "sla.xml"));
            Assert.Equal(new[] { "1001", "1011" }, xml.SelectNodes("/Monitoreo/Sensor/ID").Cast<XmlNode>().Select(n => n.InnerText));
            Assert.Equal("28.571%", xml.SelectSingleNode("/Monitoreo/Sensor[2]/Downtime").InnerText);
            Assert.Equal(23.214, double.Parse(xml.SelectSingleNode("/Monitoreo/AVGTotals/TotalDowntime").InnerText), 3);
            Assert.Contains("SLA Report for Group: Servers", PdfText(Path.Combine(folder, "sla.pdf")));
        }
    }

    [Fact]
    public async Task MainWindowDrawsTheForecastOfATickedChannel()
    {
        using (var form = OpenMain())
        {
            await ChooseServers(form);
            // The list starts with a placeholder, so index 1 is web01.
            Assert.Equal(new[] { "(Select device)", "web01", "db01", "app01" }, ((DataTable)form.comboGraphDevices.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["Display"]));
            form.comboGraphDevices.SelectedIndex = 1;
            form.dateForecastStart.Value = Monday;
            form.dateForecastEnd.Value = Sunday;
            await form.ChooseGraphDevice();
            // web01's HTTP sensor does not forecast.
            Assert.Equal(new[] { "Ping", "Disk Free", "Network Card" }, Column(form.gridForecast, "Sensor").Distinct());
            Assert.Contains("Ping Time", Column(form.gridForecast, "Channel"));
            ((DataTable)form.gridForecast.DataSource).Rows.Cast<DataRow>().First(r => (string)r["Channel"] == "Ping Time")["Selected"] = true;
            await form.Draw();
            // The panel must hold exactly one control, the plot.
            var plot = Assert.IsType<OxyPlot.WindowsForms.PlotView>(Assert.Single(form.panelPlot.Controls.Cast<Control>()));
            Assert.Equal("web01 Ping: Ping Time", plot.Model.Title);
            // The last line series is expected to have seven points, one per day of the chosen
            // week.
            Assert.Equal(7, plot.Model.Series.OfType<OxyPlot.Series.LineSeries>().Last().Points.Count);
        }
    }

    [Fact]
    public async Task MainWindowSavesReportSettingsAndTheChangedSession()
    {
        // A session is written first, so the form opens already filled with that user.
        conf.writePRTGSession(new TextBox { Text = "127.0.0.1" }, new TextBox { Text = "prtgadmin" }, new TextBox { Text = "1234567890" });
        using (var form = OpenMain())
        {
            Assert.Equal("prtgadmin", form.textUser.Text);
            form.textTitle.Text = "Monthly SLA";
            form.textHeader.Text = "For the board";
            form.textFooter.Text = "Confidential";
            await form.SaveReportSettings();
            form.textUser.Text = "operator";
            form.textTenant.Text = "acme";
            form.textPass.Text = form.textPass2.Text = "abc";
            await form.SaveSession();
        }
        ConfigSettings settings = conf.GetConfigSettings();
        Assert.Equal(new[] { "Monthly SLA", "For the board", "Confidential" }, new[] { settings.ReportTitle, settings.ReportHeader, settings.ReportFooter });
        // After SaveSession, the stored server is an https address built from the tenant, and the
        // server written at the start is replaced.
        Assert.Equal(("https://acme.fenvoza.com", "operator", "abc", "acme"), conf.getPRTGSession());
    }

    [Fact]
    public void LoginChecksThatEveryFieldIsFilled()
    {
        using (var login = new LoginForm())
        {
            login.textServer.Text = "127.0.0.1";
            login.textUser.Text = "prtgadmin";
            // With any field empty the check fails; it passes once the password is set too.
            Assert.False(login.FieldsFilled());
            login.textPass.Text = "1234567890";
            Assert.True(login.FieldsFilled());
        }
    }

    [Fact]
    public void SessionAndReportSettingsFiles()
    {
        File.Delete(PrtgStandIn.Session);
        // No session file means no usable session.
        Assert.False(actions.checkConfigfile());
        conf.writePRTGSession(new TextBox { Text = "prtg.local" }, new TextBox { Text = "admin" }, new TextBox { Text = "" });
        // A session with an empty password still counts as missing.
        Assert.False(actions.checkConfigfile());
        conf.writePRTGSession(new TextBox { Text = "prtg.local" }, new TextBox { Text = "admin" }, new TextBox { Text = "42" });
        Assert.Equal(("https://prtg.local", "admin", "42", "prtg.local"), conf.getPRTGSession());
        Assert.True(actions.checkConfigfile());
        File.Delete(PrtgStandIn.Session);

        File.Delete(PrtgStandIn.Config);
        // The first read after the file is deleted returns null, but it writes a default file, so
        // the next read returns settings with an existing image path and an empty title.
        Assert.Null(conf.GetConfigSettings());
        ConfigSettings written = conf.GetConfigSettings();
        Assert.True(File.Exists(written.RouteImage));
        Assert.Equal("", written.ReportTitle);
    }

    [Fact]
    public async Task GroupsDevicesAndSensorsOfAllOrOneDevice()
    {
        // Group names come back in alphabetical order.
        Assert.Equal(new[] { "Linux", "Network", "Root", "Servers", "Spare" }, actions.getServerGroups().Select(g => g.Name));
        using (var form = OpenMain())
        {
            form.comboGroups.SelectedValue = "Servers";
            List<Device> devices = actions.GetDevicesAndGroups(form.comboGroups);
            Assert.Equal(new[] { "web01", "db01", "app01" }, devices.Select(d => d.Name));
            commands.fillComboGroupDevices(devices, form.comboDevices);
            // With index 0 ("All") selected, the type list covers the sensors of every device in
            // the group.
            Assert.Equal(8, actions.getDeviceSensorsTypes(form.comboDevices, form.comboGroups).Count);
            Assert.Equal(0, form.comboDevices.SelectedIndex);
            commands.fillComboBoxDevicesTypesLocal(actions.getDeviceSensorsTypes(form.comboDevices, form.comboGroups), form.comboTypes);
            form.comboTypes.SelectedValue = "ping";
            // The group's own devices carry its pings; app01 sits in the nested group Linux.
            Assert.Equal(new[] { 1001, 1011 }, (await actions.GetAllDevicesSensorsTypes(form.comboTypes, form.comboDevices, "Servers")).Select(s => s.Id));
            // Index 3 is app01, because the list is All, web01, db01, app01.
            form.comboDevices.SelectedIndex = 3;
            Assert.Equal(new[] { "Ping", "Network Card" }, actions.getDeviceSensorsTypes(form.comboDevices, form.comboGroups).Select(s => s.Name));
            Assert.Equal(new[] { 1101 }, (await actions.getDevicesSensorsTypes(form.comboTypes, form.comboDevices)).Select(s => s.Id));
        }
    }

    [Fact]
    public async Task UptimeDowntimeAndDownfallsOverKnownDownPeriods()
    {
        var sensors = PrtgSession.prtgClient.GetSensors().Where(s => new[] { 1001, 1002, 2001 }.Contains(s.Id)).ToList();
        // A daily interval, with start and end times inside their days, which the code widens to
        // whole days.
        List<UtDtProfile> profiles = await actions.CalculateSensorUtDtAVG(sensors, Monday.AddHours(15), Sunday.AddHours(8), 86400, false);
        // Daily: web01's ping is down all Monday and a quarter of Wednesday; the disk's half-covered Friday is left out;
        // the router is down all week.
        Assert.Equal(new[] { 17.857, 0, 100 }, profiles.Select(p => p.DT));
        Assert.Equal(new[] { 82.143, 100, 0 }, profiles.Select(p => p.UT));
        Assert.Equal(new[] { 1, 0, 1 }, profiles.Select(p => p.Downfall));
        Assert.All(profiles, p => Assert.Equal((Monday, Sunday.AddDays(1), 100.0), (p.Start, p.End, p.Coverage)));
        var (ut, dt) = await actions.calculateSensorsDtTotalAVG(profiles);
        // Means over the three sensors: (82.143 + 100 + 0) / 3 = 60.714 and (17.857 + 0 + 100) / 3
        // = 39.286.
        Assert.Equal((60.714, 39.286), (Math.Round(ut, 3), Math.Round(dt, 3)));
    }

    [Fact]
    public void DatesSamplesAndIntervalsOfAPeriod()
    {
        // Start is cut back to its midnight and end is pushed to the next midnight.
        Assert.Equal((Monday, Sunday.AddDays(1)), actions.newDates(Monday.AddHours(15), Sunday.AddHours(8)));
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Under German culture the widened dates must not change, and the dates in the workbook
        // must keep the dd/MM/yyyy form.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal((Monday, Sunday.AddDays(1)), actions.newDates(Monday.AddHours(15), Sunday.AddHours(8)));
            string book = Path.GetTempFileName() + ".xlsx";
            UtDtProfile profile = Profile(1001, "web01", 25);
            profile.Start = Monday;
            commands.saveFileDeviceSensorAVG(book, 1, new List<UtDtProfile> { profile }, 25, 75);
            Assert.Equal("10/03/2025 00:00:00", Rows(book)[1][9]);
        }
        finally { CultureInfo.CurrentCulture = culture; }
        // Seven days of hourly samples: 7 × 24 = 168.
        Assert.Equal(168, actions.cantResults(Monday, Sunday.AddDays(1), 3600));
        // Two days less a minute is 47 h 59 min, and the partial hour is dropped, giving 47.
        Assert.Equal(47, actions.cantResults(Monday, Monday.AddDays(2).AddMinutes(-1), 3600));
        var combo = new ComboBox { BindingContext = new BindingContext() };
        // Shorter intervals are offered only for short periods: one day allows 300, 1800 and 3600
        // s, five days drops 300, ten days leaves 3600.
        foreach (var (days, values) in new[] { (1.0, "300 1800 3600"), (5.0, "1800 3600"), (10.0, "3600") })
        {
            commands.fillComboIntersLocal(combo, Monday, Monday.AddDays(days));
            Assert.Equal(values, string.Join(" ", ((DataTable)combo.DataSource).Rows.Cast<DataRow>().Select(r => r["Value"])));
        }
    }

    [Fact]
    public void InterpolationAndTooShortForecastHistory()
    {
        double[] x = { 0, 1, 2 }, y = { 10, 20, 40 };
        // Linear: 1.5 lies between (1,20) and (2,40), giving 30; 3 extends the last segment to 40
        // + 20 = 60; -1 extends the first segment to 10 - 10 = 0.
        Assert.Equal(new[] { 30.0, 60, 0 }, new[] { 1.5, 3, -1 }.Select(x0 => actions.Interpolate(x0, x, y)));
        // x and y of different lengths are rejected.
        Assert.Throws<ArgumentException>(() => actions.Interpolate(1, x, new double[] { 1, 2 }));
        var history = PrtgSession.prtgClient.GetSensorHistory(1001, 86400, Sunday, Monday, 1);
        // A single daily record is too little history, so no plot is made.
        Assert.Null(actions.GenerateForecastPlot(history, 1001, "web01", "Ping", "Ping Time"));

        // A server that has only three daily records (newest first) of the week: Monday 20, Tuesday 21, Wednesday 22.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "api"));
        new XElement("histdata", Enumerable.Range(0, 3).Select(d => new XElement("item", new XElement("datetime", Monday.AddDays(2 - d).ToString("yyyy-MM-dd HH:mm:ss")),
            new XElement("value", new XAttribute("channel", "Ping Time"), 22 - d), new XElement("coverage", "100 %")))).Save(Path.Combine(folder, "api", "historicdata.xml"));
        PrtgClient server = PrtgSession.prtgClient;
        // The client's server is the folder's file URI, so history is read from the
        // api/historicdata.xml written above; the real client is put back in finally.
        PrtgSession.prtgClient = new PrtgClient(new Uri(folder).AbsoluteUri, "prtgadmin", "1234567890");
        try
        {
            ForescastObjectClass forecast = actions.calculateForecast(1001, Monday, Sunday.AddDays(1), "ping", 7);
            // Predictions repeat the known 20, 21 and 22, then continue at one per day: 27, 28 and
            // 29 lie seven days after them.
            Assert.Equal(new[] { 20.0, 21, 22, 27, 28, 29 }, forecast.InterpolationPredictionsList.Select(p => Math.Round(p.Prediction, 6)));
        }
        finally { PrtgSession.prtgClient = server; }
    }

    [Fact]
    public void SlaGridFillsWithoutTheTotalsLabels()
    {
        var grid = new DataGridView { BindingContext = new BindingContext() };
        commands.FillDevicesSenseorUtDtAVG(new List<string> { "web01" }, new List<UtDtProfile> { Profile(1001, "web01", 25) }, grid);
        // A whole downtime value is shown without decimals, as 25%.
        Assert.Equal(new[] { "25%" }, Column(grid, "Downtime"));
    }

    [Fact]
    public void ReportOverTwoPagesRepeatsItsHeader()
    {
        conf.changeReportTitle("Monthly SLA");
        conf.changeReportHeader("For the board");
        conf.changeFooter("Confidential");
        // Thirty rows with downtimes cycling from 0 to 6, enough to spill onto a second page.
        var rows = Enumerable.Range(1, 30).Select(i => Profile(5000 + i, "dev" + i, i % 7)).ToList();
        string pdf = Path.GetTempFileName();
        new ReportLayout(DataSource.getDataSectionDetails(rows), DataSource.getGraphicDetails(3, 97), "Servers", "Ping").GeneratePdf(pdf);
        // Pages are split on the form feeds pdftotext writes, and empty pieces such as the
        // trailing one are dropped.
        string[] pages = PdfText(pdf).Split('\f').Where(p => p.Trim() != "").ToArray();
        Assert.Equal(2, pages.Length);
        foreach (var (page, number) in pages.Select((p, i) => (p, i + 1)))
        {
            Assert.Contains("Monthly SLA", page);
            Assert.Contains("For the board", page);
            // Spaces are removed, because the extracted page number may come out spaced.
            Assert.Contains($"{number}/2", page.Replace(" ", ""));
            Assert.Contains("Coverage", page);
        }
        Assert.Contains("SLA Report for Group: Servers", pages[0]);
        // The trailing space keeps "dev1" from matching dev10 to dev19.
        Assert.Contains("dev1 ", pages[0]);
        Assert.Contains("dev30", pages[1]);
        Assert.Contains("Confidential", pages[1]);
    }
}
