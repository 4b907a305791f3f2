/*
 * Builds the WinForms views for a PRTG uptime, downtime and forecast tool, and exports the
 * results. It shows fixed error message boxes, turns PrtgAPI sensors, groups and devices and
 * UtDtProfile records into DataTables, and binds those tables to combo boxes and grids. The caller
 * fetches the data and passes the lists in, so the class keeps no connection. Its only shared
 * state is the ForecastSensorTypes array, which isForecastSensorType checks. Each combo helper
 * builds a two-column table, "Display" and "Value", then sets DataSource, ValueMember and
 * DisplayMember in that order. saveFileDeviceSensorAVG writes the same uptime data to a
 * SpreadsheetLight workbook or an XML file.
 */
using PrtgAPI;
using SpreadsheetLight;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Evbefen
{
    public class Commands
    {
        #region message boxes
        /// <summary>
        /// Each method in this region only shows a modal error box with an OK button and returns
        /// nothing; errorParameters and errorParametersDevice show the same text and caption.
        /// </summary>
        public void errorLicense()
        {
            MessageBox.Show("There was an error validating your license, please login again", "Error License", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public void errorDateMessagebox()
        {
            MessageBox.Show("The START date can´t be bigger than the END date, please select a valid time period", "Error fecha", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public void errorChangingPassword()
        {
            MessageBox.Show("The passwords dooesn´t match, please verify it", "Error passwords matching", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public void errorServerConnection()
        {
            MessageBox.Show("Please check you filled the gaps with the correct data", "Error Server Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public void errorParameters()
        {
            MessageBox.Show("Please fill all the parameters before continuing...", "Error parameters incomplete", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public void errorNotSelectedValue()
        {
            MessageBox.Show("Please fill select a sensor before drawing a graphic", "Value is null", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public void errorParametersDevice()
        {
            MessageBox.Show("Please fill all the parameters before continuing...", "Error parameters incomplete", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public void errorException()
        {
            MessageBox.Show("An internal error has occurred, please try again", "Internal error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void errorParametersDevices()
        {
            MessageBox.Show("Please, before continuing, you must select a Group that has Devices", "Validate Selected Parameters", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public void ErrorParametersSensorType()
        {
            MessageBox.Show("Please, before continuing, you must select a Sensor Type", "Validate Selected Parameters", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        //The ForecastSensorTypes variable has the installed valids sensors of the PRTG

        public String[] ForecastSensorTypes = new String[] { "Ping", "SNMP Linux Load Average", "SNMP Linux Meminfo", "SNMP CPU Load", "SNMP Disk Free", "SNMP Memory", "SNMP Traffic 64bit", "Windows Network Card", "Windows CPU Load", "WMI Memory", "WMI Free Disk Space (Multi Disk)" };

        /// <summary>
        /// function that fills all the local fills comboboxes
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void fillComboIntersLocal(ComboBox comboBox, DateTime start = new DateTime(), DateTime end = new DateTime())
        {
            // Builds the choices for the sampling interval; each Value is a number of seconds, so
            // 300 means 5 minutes.
            DataTable dtIntervalos = new DataTable();
            dtIntervalos.Columns.Add("Display");
            dtIntervalos.Columns.Add("Value");

            // When both dates are left at their default, the span is zero and the first branch is
            // used, which offers all three intervals.
            TimeSpan difference = end - start;

            // The longer the period, the fewer and coarser the choices; for example, a 3-day span
            // gives TotalDays = 3, which skips this branch and offers only 30 and 60 minutes. A
            // negative span, where end is before start, also lands here.
            if (difference.TotalDays <= 1)
            {


                dtIntervalos.Rows.Add("5 min", 300);
                dtIntervalos.Rows.Add("30 min", 1800);
                dtIntervalos.Rows.Add("60 min", 3600);

            }
            else if (difference.TotalDays <= 7)
            {
                dtIntervalos.Rows.Add("30 min", 1800);
                dtIntervalos.Rows.Add("60 min", 3600);
            }

            else if (difference.TotalDays > 7)
            {
                // Periods longer than a week offer only the hourly interval.
                dtIntervalos.Rows.Add("60 min", 3600);
            }
            else
            {
                dtIntervalos.Rows.Add("5 min", 300);
                dtIntervalos.Rows.Add("30 min", 1800);
                dtIntervalos.Rows.Add("60 min", 3600);
            }


            // Columns added without a type hold strings, so SelectedValue gives back the seconds
            // as text, such as "300".
            comboBox.DataSource = dtIntervalos;
            comboBox.ValueMember = "Value";
            comboBox.DisplayMember = "Display";

        }

        /// <summary>
        /// function that returns the type of sensors, so the user can choose one to draw a graph or a trend able to forecast
        /// </summary>
        /// <param name="sensors"></param>
        /// <param name="comboBox"></param>
        public void fillComboBoxDevicesTypesLocal(List<Sensor> sensors, ComboBox comboBox)
        {
            // Keeps only the first sensor seen for each DisplayType, so the combo lists each type
            // once.
            List<Sensor> listSensors = new List<Sensor>();

            List<String> sensorsTypes = new List<string>();

            foreach (Sensor sensor in sensors)

            {
                // The check is an exact, case-sensitive string match against the types already
                // seen; for example, sensors of types "Ping", "Ping" and "SNMP CPU Load" give two
                // rows.
                if (sensorsTypes.Contains(sensor.DisplayType))
                {

                }

                else
                {
                    sensorsTypes.Add(sensor.DisplayType);
                    listSensors.Add(sensor);
                }

            }
     
            
            DataTable sensorsgroup = new DataTable();
            sensorsgroup.Columns.Add("Display");
            sensorsgroup.Columns.Add("Value");

            foreach (Sensor sensor in listSensors)
            {

                // The user sees the display type, while the bound value is the type string of the
                // first sensor found with that display type.
                sensorsgroup.Rows.Add(sensor.DisplayType, sensor.Type.StringValue);

            }

            comboBox.DataSource = sensorsgroup;
            comboBox.ValueMember = "Value";
            comboBox.DisplayMember = "Display";
        }
        /// <summary>
        /// Function that tells if a sensor type is able to forecast
        /// </summary>
        /// <param name="displayType"></param>
        /// <returns></returns>
        public Boolean isForecastSensorType(string displayType)
        {
            // Returns true on the first exact, case-sensitive match in ForecastSensorTypes; "Ping"
            // matches but "ping" does not, and a null displayType throws when Equals is called on
            // it.
            bool isSensorTypeOk = false;
            foreach (var type in ForecastSensorTypes)
            {
                if (displayType.Equals(type))
                {
                    return isSensorTypeOk = true;
                }
            }
            return isSensorTypeOk;
        }
        /// <summary>
        /// function to fill the grid that shows the downtime and uptime of every selected sensor;
        /// it shows a dashboard to see the sensors that showed success in the measurement process and which did not;
        /// it also shows general informaton about the devices, such as group belonging, device name and sensor name
        /// it also shows the average of downtime and uptime that occurred within the selected time period
        /// </summary>
        /// <param name="aDevices"></param>
        /// <param name="sensors"></param>
        /// <param name="dataGridView"></param>
        /// <param name="avgTotalDt"></param>
        /// <param name="avgTotalUt"></param>
        /// <param name="Dt"></param>
        /// <param name="Ut"></param>
        public void FillDevicesSenseorUtDtAVG(List<String> aDevices , List<UtDtProfile> sensors, DataGridView dataGridView, double avgTotalDt = 0, double avgTotalUt = 0,Label Dt = null, Label Ut = null)
        {

            // Every column is untyped and so holds text. "Sec" is a running row number that starts
            // at 1.
            DataTable dtAVGSensors = new DataTable();
            dtAVGSensors.Columns.Add("Sec");
            dtAVGSensors.Columns.Add("ID");
            dtAVGSensors.Columns.Add("Group");
            dtAVGSensors.Columns.Add("Device");
            dtAVGSensors.Columns.Add("Sensor");
            dtAVGSensors.Columns.Add("Uptime");
            dtAVGSensors.Columns.Add("Downtime");
            dtAVGSensors.Columns.Add("Downfall");
            dtAVGSensors.Columns.Add("Coverage");            
            int count = 1;

            foreach (UtDtProfile sensor in sensors)
            {
                // UT and DT are shown as given with a "%" suffix, but Coverage is first rounded to
                // 3 decimals; for example, 99.12345 becomes "99.123%".
                dtAVGSensors.Rows.Add(count, sensor.SensorId, sensor.GroupParent, sensor.DeviceParent, sensor.Name, String.Format("{0}%", sensor.UT), String.Format("{0}%", sensor.DT), sensor.Downfall, String.Format("{0}%", Math.Round(sensor.Coverage, 3)));
                count++;
            }

            if (aDevices.Count > 0) {


                foreach (var item in aDevices) {
                    count++;
                }
            
            }

            // Rebinding replaces whatever table the grid showed before.
            dataGridView.DataSource = dtAVGSensors;

            // Both totals are rounded to 3 decimals. A label passed as null is left untouched, so
            // callers can update only one of them.
            double dtavg = Math.Round(avgTotalDt, 3);
            double avgUt = Math.Round(avgTotalUt, 3);
            if (Dt != null)
                Dt.Text = string.Format("Total downtime AVG: {0}%", dtavg);
            if (Ut != null)
                Ut.Text = string.Format("Total uptime AVG: {0}%", avgUt);

        }
        /// <summary>
        /// function to fill the grid on the topic to forecast, in this grid it fills firt the grid with the sensors in general and then with 
        /// the child channels that represent the diferent variables on the topic        
        /// </summary>
        /// <param name="sensors"></param>
        /// <param name="dataGridView"></param>
        /// <param name="channels"></param>
        public void fillForecastGrid(List<UtDtProfile> sensors,DataGridView dataGridView, Dictionary<Sensor, List<Channel>> channels)
        {
            // "Selected" is typed as bool so the grid can show it as a check box, while the other
            // columns hold text.
            DataTable dtSensors = new DataTable();
            dtSensors.Columns.Add("Selected", typeof(bool));
            dtSensors.Columns.Add("Sec");
            dtSensors.Columns.Add("ID");
            dtSensors.Columns.Add("Group");
            dtSensors.Columns.Add("Device");
            dtSensors.Columns.Add("Sensor");
            dtSensors.Columns.Add("Channel");
            int count = 1;

            foreach (var sensor in sensors)
            {

                // Finds the first Sensor key whose Id equals the profile's SensorId and adds one
                // row per channel of that sensor. If no key matches, FirstOrDefault gives null and
                // the dictionary lookup throws instead of skipping the sensor.
                foreach (Channel channel in channels[channels.Keys.Where(sen => sen.Id == sensor.SensorId).FirstOrDefault()])
                {
                    dtSensors.Rows.Add(sensor.Selected, count, sensor.SensorId, sensor.GroupParent, sensor.DeviceParent, sensor.Name, channel.Name);

                }
               
                // The counter moves once per sensor, not per channel, so a sensor with three
                // channels gives three rows with the same "Sec" number.
                count++;
            }

            dataGridView.DataSource = dtSensors;

        }
        /// <summary>
        /// function to fille the combo where the user can choose the local groups
        /// </summary>
        /// <param name="groups"></param>
        /// <param name="combo"></param>
        public void fillComboServerGroups(List<Group> groups, ComboBox combo)
        {
            // Lists the groups in a combo box, showing each group's name.
            DataTable sensorsgroup = new DataTable();
            sensorsgroup.Columns.Add("Display");
            sensorsgroup.Columns.Add("Value");
            List<Group> validGroups = new List<Group>();

            foreach (Group group in groups)
            {

                // Groups whose Id is 0 are left out of the list.
                if (group.Id != 0)
                {
                    validGroups.Add(group);
                }
            }

            foreach (Group group in validGroups)
            {
                // The Value cell is filled from the Group object itself, not from its Id.
                sensorsgroup.Rows.Add(group.Name, group);

            }

            combo.DataSource = sensorsgroup;
            combo.ValueMember = "Value";
            combo.DisplayMember = "Display";

        }

        /// <summary>
        /// function to fille the combo is used after selecting a group, combo that fills with the local devices of that group
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="combo"></param>
        public void fillComboGroupDevices(List<PrtgAPI.Device> devices, ComboBox combo)
        {
            // Lists the devices of one group in a combo box, each device's name bound to its Id.
            DataTable sensorsgroup = new DataTable();
            sensorsgroup.Columns.Add("Display");
            sensorsgroup.Columns.Add("Value");
            // The first row is always "All" with the value "all", so a caller can tell that choice
            // from a numeric device Id.
            sensorsgroup.Rows.Add("All", "all");
            // When devices is null the combo is not rebound and keeps its previous data source.
            if (devices != null)
            {
                foreach (var device in devices)
                {

                    sensorsgroup.Rows.Add(device.Name, device.Id);
                }

                combo.DataSource = sensorsgroup;
                combo.ValueMember = "Value";
                combo.DisplayMember = "Display";
            }
        }
        /// <summary>
        /// Fills the graph's device combo with a "(Select device)" placeholder whose value is
        /// "select", then one row per sensor. Each row shows the sensor's device and binds to the
        /// sensor's ParentId.
        /// </summary>
        public void fillComboGraphDevices(List<Sensor> Sensors, ComboBox combo)
        {
            DataTable sensorsgroup = new DataTable();
            sensorsgroup.Columns.Add("Display");
            sensorsgroup.Columns.Add("Value");
            sensorsgroup.Rows.Add("(Select device)", "select");
            foreach (var sensor in Sensors)
            {

                // There is no de-duplication, so two sensors on the same device produce two
                // identical entries.
                sensorsgroup.Rows.Add(sensor.Device, sensor.ParentId);
            }

            combo.DataSource = sensorsgroup;
            combo.ValueMember = "Value";
            combo.DisplayMember = "Display";
        }
        /// <summary>
        /// Function that allows the user to save the information in two diferent ways
        /// 1: Excell, 2: XML
        /// </summary>
        /// <param name="savePath"></param>
        /// <param name="documenttype"></param>
        /// <param name="sensors"></param>
        /// <param name="dtavg"></param>
        /// <param name="utavg"></param>
        public void saveFileDeviceSensorAVG(string savePath, int documenttype, List<UtDtProfile> sensors, double dtavg, double utavg)
        {

            // A documenttype of 1 writes a spreadsheet and 2 writes XML; any other value writes
            // nothing and returns without an error.
            switch (documenttype)
            {

                case 1:

                    // The using block disposes the SpreadsheetLight document once it has been
                    // saved.
                    using (SLDocument sl = new SLDocument())
                    {

                        // All eleven columns are strings, so numbers and dates reach the sheet as
                        // text.
                        DataTable dtFile = new DataTable();
                        dtFile.Columns.Add("Id", typeof(System.String));
                        dtFile.Columns.Add("Group", typeof(System.String));
                        dtFile.Columns.Add("Device", typeof(System.String));
                        dtFile.Columns.Add("Sensors Name", typeof(System.String));
                        dtFile.Columns.Add("Uptime", typeof(System.String));
                        dtFile.Columns.Add("Uptime (raw)", typeof(System.String));
                        dtFile.Columns.Add("Downtime", typeof(System.String));
                        dtFile.Columns.Add("Downtime (raw)", typeof(System.String));
                        dtFile.Columns.Add("Downfall", typeof(System.String));
                        dtFile.Columns.Add("Start date", typeof(System.String));
                        dtFile.Columns.Add("End date", typeof(System.String));

                        foreach (UtDtProfile sensor in sensors)
                        {

                            // Uptime and downtime are each written twice, once with a "%" suffix
                            // and once as the raw value. Dates use the fixed "dd/MM/yyyy HH:mm:ss"
                            // pattern with the invariant culture, so the output does not depend on
                            // the machine's locale.
                            dtFile.Rows.Add(sensor.SensorId, sensor.GroupParent, sensor.DeviceParent, sensor.Name, String.Format("{0}%", sensor.UT), sensor.UT, String.Format("{0}%", sensor.DT), sensor.DT, sensor.Downfall, sensor.Start.ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), sensor.End.ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));

                        }

                        // This totals row fills only the first six of the eleven columns. The
                        // uptime average lands under "Device", the downtime label under "Sensors
                        // Name" and the downtime average under "Uptime". Both averages are rounded
                        // to 3 decimals, so 98.76543 becomes "98.765%".
                        dtFile.Rows.Add("", "Total Uptime AVG:", String.Format("{0}%", Math.Round(utavg, 3)), "Total Downtime AVG:", String.Format("{0}%", Math.Round(dtavg, 3)), "");



                        // Imports the table at row 1, column 1 with headers on, so the column
                        // names fill row 1 and the sensor rows start at row 2.
                        sl.ImportDataTable(1, 1, dtFile, true);
                        sl.SaveAs(savePath);
                    }

                    break;


                case 2:




                    // Builds a "Monitoreo" root with one "Sensor" element per profile, followed by
                    // a single "AVGTotals" element.
                    XmlDocument doc = new XmlDocument();
                    XmlElement root = doc.CreateElement("Monitoreo");

                    doc.AppendChild(root);

                    foreach (UtDtProfile sensor in sensors)
                    {

                        XmlElement nodeSensor = doc.CreateElement("Sensor");
                        root.AppendChild(nodeSensor);

                        XmlElement nodeID = doc.CreateElement("ID");
                        // The ID is written with Convert.ToString, as text.
                        nodeID.AppendChild(doc.CreateTextNode(Convert.ToString(sensor.SensorId)));
                        nodeSensor.AppendChild(nodeID);

                        XmlElement nodeSensorName = doc.CreateElement("Name");
                        nodeSensorName.AppendChild(doc.CreateTextNode(sensor.Name));
                        nodeSensor.AppendChild(nodeSensorName);

                        XmlElement nodeSensorUptime = doc.CreateElement("Uptime");
                        // As in the spreadsheet, each value is written once with a "%" suffix and
                        // once raw in the matching "_raw" element.
                        nodeSensorUptime.AppendChild(doc.CreateTextNode(String.Format("{0}%", sensor.UT)));
                        nodeSensor.AppendChild(nodeSensorUptime);

                        XmlElement nodeSensorUptime_raw = doc.CreateElement("Uptime_raw");
                        nodeSensorUptime_raw.AppendChild(doc.CreateTextNode(Convert.ToString(sensor.UT)));
                        nodeSensor.AppendChild(nodeSensorUptime_raw);

                        XmlElement nodeSensorDowntime = doc.CreateElement("Downtime");
                        nodeSensorDowntime.AppendChild(doc.CreateTextNode(String.Format("{0}%", sensor.DT)));
                        nodeSensor.AppendChild(nodeSensorDowntime);

                        XmlElement nodeSensorDowntime_raw = doc.CreateElement("Downtime_raw");
                        nodeSensorDowntime_raw.AppendChild(doc.CreateTextNode(Convert.ToString(sensor.DT)));
                        nodeSensor.AppendChild(nodeSensorDowntime_raw);

                        XmlElement nodeSensorDowntimeFall = doc.CreateElement("Downfall");
                        nodeSensorDowntimeFall.AppendChild(doc.CreateTextNode(Convert.ToString(sensor.Downfall)));
                        nodeSensor.AppendChild(nodeSensorDowntimeFall);

                        XmlElement nodeSensorStart = doc.CreateElement("Start_date");
                        // Start and end dates use Convert.ToString and so follow the current
                        // culture, unlike the fixed pattern used in the spreadsheet branch.
                        nodeSensorStart.AppendChild(doc.CreateTextNode(Convert.ToString(sensor.Start)));
                        nodeSensor.AppendChild(nodeSensorStart);

                        XmlElement nodeSensorEnd = doc.CreateElement("End_date");
                        nodeSensorEnd.AppendChild(doc.CreateTextNode(Convert.ToString(sensor.End)));
                        nodeSensor.AppendChild(nodeSensorEnd);
                    }



                    XmlElement nodeAVGTotals = doc.CreateElement("AVGTotals");
                    root.AppendChild(nodeAVGTotals);

                    XmlElement nodeTotalDowntime = doc.CreateElement("TotalDowntime");
                    // The totals are written unrounded here, while the spreadsheet rounds them to
                    // 3 decimals.
                    nodeTotalDowntime.AppendChild(doc.CreateTextNode(Convert.ToString(dtavg)));
                    nodeAVGTotals.AppendChild(nodeTotalDowntime);

                    XmlElement nodeTotalUptime = doc.CreateElement("TotalUptime");
                    nodeTotalUptime.AppendChild(doc.CreateTextNode(Convert.ToString(utavg)));
                    nodeAVGTotals.AppendChild(nodeTotalUptime);


                    // The whole document is built in memory and written to savePath in one call at
                    // the end.
                    doc.Save(savePath);

                    break;


            }
        }


    }
}
