using Evbefen;
using PrtgAPI;
using QuestPDF.Fluent;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SLA_Calculator.View
{
  /// <summary>
  /// Main window, opened with PrtgSession.prtgClient set: SLA of a group's sensors with its exports and
  /// report, forecast of a sensor channel, and the report and session settings.
  /// </summary>
  public partial class MainForm : Form
  {
    readonly Commands commands = new Commands();
    readonly PrtgActions prtgActions = new PrtgActions();
    readonly SystemConf systemConf = new SystemConf();
    readonly LoadAspects loadAspects = new LoadAspects();
    List<UtDtProfile> profiles = new List<UtDtProfile>();
    List<Sensor> forecastSensors = new List<Sensor>();
    double utAvg, dtAvg;

    public MainForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Runs one job of the window; an exception is logged and reported.
    /// </summary>
    async void Run(Func<Task> job)
    {
      try
      {
        await job();
      }
      catch (Exception ex)
      {
        Logs.Emit(ex);
        commands.errorException();
      }
    }

    /// <summary>
    /// Asks where to save, then runs the job with that path.
    /// </summary>
    void RunSaving(string filter, Func<string, Task> job)
    {
      Run(async () =>
      {
        // A cancelled dialog runs nothing.
        using (var dialog = new SaveFileDialog { Filter = filter })
          if (dialog.ShowDialog(this) == DialogResult.OK)
            await job(dialog.FileName);
      });
    }

    private void MainForm_Load(object sender, EventArgs e) => Run(LoadJobs);
    private void comboGroups_SelectionChangeCommitted(object sender, EventArgs e) => Run(ChooseGroup);
    private void comboDevices_SelectionChangeCommitted(object sender, EventArgs e) => Run(ChooseDevice);
    /// <summary>
    /// The interval choices depend on the date range, so either date refills them.
    /// </summary>
    private void dates_ValueChanged(object sender, EventArgs e) => commands.fillComboIntersLocal(comboInterval, dateStart.Value, dateEnd.Value);
    private void buttonCalculate_Click(object sender, EventArgs e) => Run(Calculate);
    /// <summary>
    /// Document type 1 is Excel and 2 is XML.
    /// </summary>
    private void buttonExcel_Click(object sender, EventArgs e) => RunSaving("Excel|*.xlsx", path => Export(path, 1));
    private void buttonXml_Click(object sender, EventArgs e) => RunSaving("XML|*.xml", path => Export(path, 2));
    private void buttonReport_Click(object sender, EventArgs e) => RunSaving("PDF|*.pdf", Report);
    private void comboGraphDevices_SelectionChangeCommitted(object sender, EventArgs e) => Run(ChooseGraphDevice);
    private void buttonDraw_Click(object sender, EventArgs e) => Run(Draw);
    private void buttonSaveReport_Click(object sender, EventArgs e) => Run(SaveReportSettings);
    private void buttonSaveSession_Click(object sender, EventArgs e) => Run(SaveSession);

    private void buttonLogo_Click(object sender, EventArgs e)
    {
      Run(async () =>
      {
        using (var dialog = new OpenFileDialog { Filter = "Images|*.jpeg;*.jpg;*.png;*.bmp" })
          if (dialog.ShowDialog(this) == DialogResult.OK)
            systemConf.saveLogoRoute(dialog.FileName);
      });
    }

    internal async Task LoadJobs()
    {
      commands.fillComboServerGroups(prtgActions.getServerGroups(), comboGroups);
      commands.fillComboIntersLocal(comboInterval, dateStart.Value, dateEnd.Value);
      ConfigSettings config = systemConf.GetConfigSettings();
      if (config != null)
      {
        textTitle.Text = config.ReportTitle;
        textHeader.Text = config.ReportHeader;
        textFooter.Text = config.ReportFooter;
      }
      // Only user and tenant are shown; the pass hash boxes stay empty, and SaveSession treats an
      // empty one as no change.
      var (domain, user, passhash, tenant) = systemConf.getPRTGSession();
      textUser.Text = user;
      textTenant.Text = tenant;
    }

    /// <summary>
    /// A group fills the devices, the sensor types of all of them and the devices that can forecast.
    /// </summary>
    internal async Task ChooseGroup()
    {
      List<Device> devices = prtgActions.GetDevicesAndGroups(comboGroups);
      if (devices == null || devices.Count == 0)
      {
        commands.errorParametersDevices();
        return;
      }
      commands.fillComboGroupDevices(devices, comboDevices);
      List<Sensor> sensors = prtgActions.getDeviceSensorsTypes(comboDevices, comboGroups);
      commands.fillComboBoxDevicesTypesLocal(sensors, comboTypes);
      // One sensor per ParentId keeps each device once in the forecast list, taken from its first
      // forecastable sensor.
      commands.fillComboGraphDevices(sensors.Where(s => commands.isForecastSensorType(s.DisplayType)).GroupBy(s => s.ParentId).Select(g => g.First()).ToList(), comboGraphDevices);
    }

    internal async Task ChooseDevice()
    {
      commands.fillComboBoxDevicesTypesLocal(prtgActions.getDeviceSensorsTypes(comboDevices, comboGroups), comboTypes);
    }

    internal async Task Calculate()
    {
      // Checks run in this order, so each click reports only the first problem found.
      if (dateStart.Value > dateEnd.Value)
      {
        commands.errorDateMessagebox();
        return;
      }
      if (comboTypes.SelectedValue == null)
      {
        commands.ErrorParametersSensorType();
        return;
      }
      if (comboGroups.SelectedValue == null || comboDevices.SelectedValue == null || comboInterval.SelectedValue == null)
      {
        commands.errorParameters();
        return;
      }
      // The wait picture sits over the grid; finally stops its animation even when fetching or
      // calculating throws.
      var wait = new PictureBox { Location = gridSla.Location, Size = new System.Drawing.Size(64, 64) };
      tabSla.Controls.Add(wait);
      wait.BringToFront();
      loadAspects.StartWaitingAnimation(wait);
      try
      {
        // Index 0 of the devices combo fetches by group; any other index fetches by the chosen
        // device.
        List<Sensor> sensors = comboDevices.SelectedIndex == 0
          ? await prtgActions.GetAllDevicesSensorsTypes(comboTypes, comboDevices, comboGroups.SelectedValue)
          : await prtgActions.getDevicesSensorsTypes(comboTypes, comboDevices);
        // Export and Report reuse profiles, utAvg and dtAvg of the last Calculate; before one,
        // they get an empty list and zeros.
        profiles = await prtgActions.CalculateSensorUtDtAVG(sensors, dateStart.Value, dateEnd.Value, Convert.ToInt32(comboInterval.SelectedValue), false);
        (utAvg, dtAvg) = await prtgActions.calculateSensorsDtTotalAVG(profiles);
        commands.FillDevicesSenseorUtDtAVG(sensors.Select(s => s.Device).Distinct().ToList(), profiles, gridSla, dtAvg, utAvg, labelDt, labelUt);
      }
      finally
      {
        loadAspects.StopWaitingAnimation(wait);
      }
    }

    internal async Task Export(string path, int documentType)
    {
      commands.saveFileDeviceSensorAVG(path, documentType, profiles, dtAvg, utAvg);
    }

    internal async Task Report(string path)
    {
      new ReportLayout(DataSource.getDataSectionDetails(profiles), DataSource.getGraphicDetails((float)dtAvg, (float)utAvg), comboGroups.Text, comboTypes.Text).GeneratePdf(path);
    }

    /// <summary>
    /// A device lists its forecastable sensors, one row per channel.
    /// </summary>
    internal async Task ChooseGraphDevice()
    {
      // Below 1 covers both no selection (-1) and the first entry.
      if (comboGraphDevices.SelectedIndex < 1)
        return;
      forecastSensors = prtgActions.getDeviceSensorsTypes(comboGraphDevices, comboGroups).Where(s => commands.isForecastSensorType(s.DisplayType)).ToList();
      // 86400 seconds gives one value per day.
      List<UtDtProfile> found = await prtgActions.CalculateSensorUtDtAVG(forecastSensors, dateForecastStart.Value, dateForecastEnd.Value, 86400, true);
      commands.fillForecastGrid(found, gridForecast, await prtgActions.getChannels(forecastSensors));
    }

    internal async Task Draw()
    {
      // Commits a check box still in edit, otherwise a row just ticked would not read as Selected.
      gridForecast.EndEdit();
      // Only a boxed true matches, not DBNull or false; with several rows ticked, only the first
      // is drawn.
      DataRow row = (gridForecast.DataSource as DataTable)?.Rows.Cast<DataRow>().FirstOrDefault(r => true.Equals(r["Selected"]));
      if (row == null)
      {
        commands.errorNotSelectedValue();
        return;
      }
      int id = Convert.ToInt32(row["ID"]);
      // The ID must belong to forecastSensors of the last device choice; otherwise First throws
      // and Run reports it.
      Sensor sensor = forecastSensors.First(s => s.Id == id);
      var (start, end) = prtgActions.newDates(dateForecastStart.Value, dateForecastEnd.Value);
      // Whole days only: a span of 7 days 12 hours passes 7.
      ForescastObjectClass forecast = prtgActions.calculateForecast(id, start, end, sensor.Type.StringValue, (end - start).Days);
      var plot = prtgActions.GenerateForecastPlot(forecast.SensorHistoryRecords, id, Convert.ToString(row["Device"]), sensor.DisplayType, Convert.ToString(row["Channel"]));
      // The old plot goes even when none is made, so a null plot leaves the panel empty.
      panelPlot.Controls.Clear();
      if (plot != null)
      {
        plot.Dock = DockStyle.Fill;
        panelPlot.Controls.Add(plot);
      }
    }

    internal async Task SaveReportSettings()
    {
      systemConf.changeReportTitle(textTitle.Text);
      systemConf.changeReportHeader(textHeader.Text);
      systemConf.changeFooter(textFooter.Text);
    }

    internal async Task SaveSession()
    {
      // A mismatch stops the whole save, including user and tenant changes.
      if (textPass.Text != textPass2.Text)
      {
        commands.errorChangingPassword();
        return;
      }
      var (domain, user, passhash, tenant) = systemConf.getPRTGSession();
      // Only changed values are written; an empty pass hash keeps the current one.
      if (textUser.Text != user)
        systemConf.changeUser(textUser.Text);
      if (textTenant.Text != tenant)
        systemConf.changeTenant(textTenant.Text);
      if (textPass.Text != "")
        systemConf.changePass(textPass.Text);
    }
  }
}
