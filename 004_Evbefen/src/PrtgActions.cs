using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.WindowsForms;
using PrtgAPI;
using PrtgAPI.Parameters;
using SLA_Calculator.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Evbefen
{
    public class PrtgActions
    {
        
        private const int MAX_RETRIES = 3;
        private const int RETRY_INTERVAL = 5000;

        private SearchFilter[] filter;
        private SearchFilter[] filter2;
        private SearchFilter[] filter3;
        private SearchFilter[] filter4;
        private SearchFilter[] filter5;
        private SearchFilter[] filter6;

        private SystemConf SystemConf = new SystemConf();   
        public PrtgActions()
        {

        }

        public void retryConnectionifFailed()
        {
            // Sets the client to retry once, with a delay of 3 between tries.
            PrtgSession.prtgClient.RetryCount = 1; // Set the number of retries
            PrtgSession.prtgClient.RetryDelay = 3; // Set the delay between retries
        }
        /// <summary>
        /// Succeeds only when server URL, user name and pass hash are all non-empty.
        /// </summary>
        public bool checkConfigfile()
        {
            bool success;

            var (userName, passHash, serverUrl, isGroup) = SystemConf.getPRTGSession(); //retrieve prtg session parameters from xml file
            if (serverUrl != "" && userName != "" && passHash != "") //checks the username, passHash and URL from the xml config file 
            {
                success = true;
            }
            else
            {
                success = false;
            }
            return success;
        }

        //Retrieves a list of sensors on the PRTG server based on the specified device and group type.
        public List<Sensor> getDeviceSensorsTypes(ComboBox comboDevice, ComboBox comboGroup)
        {
            List<Sensor> listSensors = new List<Sensor>();
            try
            {
                if (comboDevice.SelectedIndex == 0)
                {
                    for (int i = 1; i < comboDevice.Items.Count; i++)
                    {
                        comboDevice.SelectedIndex = i;
                        filter = new SearchFilter[] { new SearchFilter(Property.ParentId, comboDevice.SelectedValue) };
                        List<Sensor> sensors = PrtgSession.prtgClient.GetSensors(filter);
                        if (sensors.Count > 0)
                        {
                            foreach (Sensor sensor in sensors)
                            {

                                listSensors.Add(sensor);
                            }
                        }
                    }
                    comboDevice.SelectedIndex = 0;
                    return listSensors;
                }
                filter = new SearchFilter[] { new SearchFilter(Property.ParentId, comboDevice.SelectedValue) };
                return PrtgSession.prtgClient.GetSensors(filter);
            }

            catch
            {
                // On any error the sensors gathered so far are returned, possibly an empty list.
                return listSensors;
            }
        }

        
        /// <summary>
        /// Collects every device under the selected group, descending through subgroups. Returns
        /// null if the top level throws.
        /// </summary>
        public List<Device> GetDevicesAndGroups( ComboBox comboGroup)
        {
            try
            {
                object selectedValue = comboGroup.SelectedValue;
                List<Device> devicesList = new List<Device>();
 
                // Crear un filtro de búsqueda inicial
                SearchFilter[] filter = new SearchFilter[] { new SearchFilter(Property.Group, selectedValue) };
                
                // Llamar a la función recursiva para obtener dispositivos
                GetDevicesAndGroupsRecursive(filter, devicesList);
           
                // The same device can be reached through more than one path. Devices equal on
                // these six properties are merged and only the first is kept.
                List<Device> uniqueDevices = devicesList.GroupBy(o => new { o.Location, o.Host, o.Group, o.Probe, o.Favorite, o.Condition }).Select(g => g.First()).ToList();
            

                return uniqueDevices;     
            }
            catch
            {
                return null;
            }
        }
       
        /// <summary>
        /// Each level queries groups and devices with the same filter and then recurses by parent
        /// id. A failure in one branch is logged and that branch is skipped, so the list may be
        /// partial.
        /// </summary>
        private void GetDevicesAndGroupsRecursive(SearchFilter[] filter, List<Device> devicesList)
        {
            try
            {
                // Obtener los grupos y dispositivos con el filtro proporcionado
                List<Group> groups = PrtgSession.prtgClient.GetGroups(filter);
                List<Device> devices = PrtgSession.prtgClient.GetDevices(filter);

                // Agregar los dispositivos encontrados a la lista de dispositivos
                devicesList.AddRange(devices);

                // Iterar sobre cada grupo encontrado
                foreach (Group group in groups)
                {
                    // Crear un nuevo filtro con el ID del grupo actual
                    SearchFilter[] newFilter = new SearchFilter[] { new SearchFilter(Property.ParentId, group.Id) };

                    // Llamar a la función recursiva con el nuevo filtro para obtener los dispositivos del grupo actual
                    GetDevicesAndGroupsRecursive(newFilter, devicesList);
                }
            }
            catch (Exception ex)
            {
                Logs.Debug(ex.Message);
            }
        }
     
        public async Task<List<Sensor>> getDevicesSensorsTypes(ComboBox comboType, ComboBox device)
        {
            try
            {
                string sType = Convert.ToString(comboType.SelectedValue);
                filter = new SearchFilter[] { new SearchFilter(Property.ParentId, device.SelectedValue),  new SearchFilter(Property.Type, sType) };
                List<Sensor> listSensors = PrtgSession.prtgClient.GetSensors(filter);
                return listSensors;
            }
            catch(Exception ex)
            {
                Logs.Debug(ex.Message);
                return null;
            }

        }
        /// <summary>
        /// One channel query per sensor. A duplicate sensor object would make Add throw.
        /// </summary>
        public async Task<Dictionary<Sensor, List<Channel>>> getChannels(List<Sensor> sensors)
        {
            Dictionary<Sensor, List<Channel>> result = new Dictionary<Sensor, List<Channel>>();

            foreach (Sensor sensor in sensors)
            {
                List<Channel> channels=PrtgSession.prtgClient.GetChannels(sensor);
                result.Add(sensor,channels);
            }

                return result;

        }
        /// <summary>
        /// Tries one query for the whole group first and falls back to one query per device only
        /// when that returns nothing.
        /// </summary>
        public async Task<List<Sensor>>  GetAllDevicesSensorsTypes(ComboBox comboType, ComboBox device, object groupParent)
        {
            string sType = Convert.ToString(comboType.SelectedValue);
            List<Sensor> sensors = new List<Sensor>();
            try
            {
                
                filter = new SearchFilter[] { new SearchFilter(Property.Group, groupParent),  new SearchFilter(Property.Type, sType) };//retrieves all sensors of a specific type in a group
                sensors = PrtgSession.prtgClient.GetSensors(filter);
                Logs.Debug($" For the Group {groupParent} and sensor type {sType},  was retrieved {sensors.Count} sensors from the PRTG Server");

                if (sensors.Count() == 0)
                {
                    for (int i = 1; i < device.Items.Count; i++)
                    {
                        device.SelectedIndex = i;
                        filter = new SearchFilter[] { new SearchFilter(Property.ParentId, device.SelectedValue), new SearchFilter(Property.Type, sType) }; //if there arent related sensors in the group, retrieves individually to avoid 500 timeout error from PRTG SERVER
                        List<Sensor> listSensors = PrtgSession.prtgClient.GetSensors(filter);
                        Logs.Debug($" For the device {device.SelectedValue} and sensor type {sType},  was retrieved {listSensors.Count} sensors from the PRTG Server");

                        if (listSensors.Count > 0)
                        {
                            foreach (Sensor sensor in listSensors)
                            {
                                sensors.Add(sensor);
                            }
                        }
                    }
                }
            
                // The selection goes back to the "all" entry even when the group query succeeded.
                device.SelectedIndex = 0;
                return sensors;
            }
            catch
            {
                // The selection goes back to the "all" entry too, and the caller gets the error
                // instead of a partial list.
                device.SelectedIndex = 0;
                throw;
            }
        }

        /// <summary>
        /// Tries up to four times in total: the filter lets three failures be retried with a
        /// 5-second pause each. After the fourth failure the outer catch logs it and returns the
        /// empty list.
        /// </summary>
        public List<Group> getServerGroups()
        {
            List<Group> Result = new List<Group>();
            List<Group> UniqueGroups = new List<Group>();
            try
            {
                var attempt = 0;
                while (true)
                {
                    try
                    {
                        Result = PrtgSession.prtgClient.GetGroups();
                        // Sorting before the name check means that, among groups sharing a name,
                        // the first one in sorted order is kept.
                        Result = Result.OrderBy(x => x.Name).ToList();//Order alphabetically
                        UniqueGroups = new List<Group>();
                        var uniqueGroupNames = new HashSet<string>();

                        foreach (var group in Result)//Delete Duplicated Groups
                        {
                            if (!uniqueGroupNames.Contains(group.Name))
                            {
                                uniqueGroupNames.Add(group.Name);
                                UniqueGroups.Add(group);
                            }
                        }
                        return UniqueGroups;
                    }
                    catch (Exception ex) when (attempt < MAX_RETRIES)
                    {
                        Logs.Emit(ex, false);

                        attempt++;

                        System.Threading.Thread.Sleep(RETRY_INTERVAL);
                    }
                }
            }
            catch (Exception ex)
            {
                Logs.Emit(ex, false);
                return UniqueGroups;
                
            }
        }
        public List<Device> getAnalyzableDevices()
        {
            List<Sensor> sensors = PrtgSession.prtgClient.GetSensors(filter);

            return null;
        }

        /// <summary>
        /// Number of samples between the two dates at the given interval in seconds. Integer
        /// division truncates. Example: a two-day span at 3600 gives 172800/3600 = 48.
        /// </summary>
        public int cantResults(DateTime start, DateTime end, int inter)
        {
            int canR = 0;
            TimeSpan timeSpan = end - start;
            double totalSeconds = timeSpan.TotalSeconds; //compute the totalseconds between start and end dates
            canR = Convert.ToInt32(totalSeconds) / inter; //cantidad de examples to be taken.
            return canR;
        }

        
        /// <summary>
        /// Normalizes both dates to midnight using the invariant culture. The end is moved to the
        /// following midnight so the whole last day is inside the range.
        /// </summary>
        public (DateTime, DateTime) newDates(DateTime start, DateTime end)
        {
            
            DateTime newStart, newEnd;
            string dateStringStart = start.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + " 00:00:00"; //retrieves the start date with the hour in 00:00:00
            string dateStringEnd = end.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + " 00:00:00";
            
            if (DateTime.TryParseExact(dateStringStart, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
                                        System.Globalization.DateTimeStyles.None, out DateTime result))
            {
                newStart= result;
            }
            else
            {
                throw new Exception("Invalid start date.");
            }

            if (DateTime.TryParseExact(dateStringEnd, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
                                        System.Globalization.DateTimeStyles.None, out result))
            {

                // Example: an end date anywhere on a day becomes 00:00:00 of the next day.
                newEnd = result.AddDays(1); //add one day in order to get the last day in the sensor historial query (in PRTG the last day of the sensor history is 0,
            }
            else
            {
                throw new Exception("Invalid end date.");
            }

            return (newStart, newEnd);          //retorno de multiples valores en forma de tupla
        }

        //calculo de promedio de sensores medidos, los que conforman el datagridview1 de la ventana principal
        public async Task<(double uTAVG, double dTAVG)> calculateSensorsDtTotalAVG(List<UtDtProfile> uts)
        {
            double uTAVG = 0;
            double dTAVG = 0;
            int count = 0;
            foreach (UtDtProfile record in uts)
            {      
                   uTAVG += record.UT; 
                   dTAVG += record.DT;
                    count++;
            }          
            dTAVG = dTAVG / count;
            uTAVG = uTAVG / count;
            return (uTAVG, dTAVG);
        }

        public async Task<List<UtDtProfile>> CalculateSensorUtDtAVG(List<Sensor> sensors, DateTime start, DateTime  end, int inter, bool forecast) //Calcula el UT y DT de un sensor dado, en un periodo de tiempo.
        {
            List<UtDtProfile> results = new List<UtDtProfile>();
            
            var (periodStart, periodEnd) = newDates(start, end); // dates compute and adjust

            int prevIndex = 0;//Guarda el index previo al valor que se esta tomando
            
            int amount = cantResults(periodStart, periodEnd, inter); // compute total amount of registries to be taken 
            int downfall = 0; //variable to count the failures in the sensor results

            foreach (Sensor sensor in sensors)
            {

                try
                {
                    Logs.Debug($" GetSensorHistory for {sensor.Id} period: {periodEnd}-{periodStart}");
                    // The later date is passed first because PrtgAPI reads history backwards from
                    // its start date to its end date.
                    List<SensorHistoryRecord> historyRecords = PrtgSession.prtgClient.GetSensorHistory(sensor.Id, inter, periodEnd, periodStart, amount);
                    if ((historyRecords != null && historyRecords.Count > 0)|| forecast)
                    {
                        //calculation Utilization downtime of the historical data
                        double uT = 0;
                        double dT = 0;
                        double coverage = 0;
                        UtDtProfile profile = new UtDtProfile();
                        int count = 0;
                        int index = 0;
                        double? previousDowntime = 0;

                        foreach (var records in historyRecords) //For each point of the sensor history data in time
                        {
                            foreach (var info in records.ChannelRecords) //Iterate over the channel value, there are multiple channel per sensor in PRTG SERVER (ping, speed, TRAFFIC: TOTAL, NEW)

                            {
                                Logs.Debug($" Historical data for the sensor {sensor.Id} within the desired date range: {periodEnd}-{periodStart}. Downtime value: {info.Value}");
                                // Only records with full coverage and only the Downtime channel
                                // count toward UT, DT and coverage, so a partially covered
                                // interval is left out entirely rather than counted as up.
                                if (info.Name == "Downtime" && records.Coverage==100)
                                {
                                    dT += Convert.ToDouble(info.Value); //computes the Dt: Downtime
                                    uT += 1- Convert.ToDouble(info.Value); //Computes the Ut: uptime

                                    count++;
                                    coverage += records.Coverage;
                                    index++;
                                    prevIndex = index-2; //Guarda el index previo al valor que se esta tomando
                                    if(index == 0 && info.Value == 100)
                                    {
                                        downfall++;
                                    }else
                                    {
                                        if (prevIndex< 0) { prevIndex *= -1; }
                                        // A downfall is counted on each change from below 100 into
                                        // 100. previousDowntime starts at 0, so a sensor already
                                        // fully down on its first counted record still counts one
                                        // downfall.
                                        if (info.Value == 100 && previousDowntime < 100)
                                        { 
                                            downfall++; //add a fault to the downfall evaluation
                                        }
                                    }

                                    previousDowntime = info.Value;
                                    
                                }
                            }
                        }
                        
                        if (count > 0 || forecast)
                        {
                            // Example: two records with downtime 0 and 100 give dT=100 and
                            // uT=1+(-99)=-98, so nDt=50 and nUt=100-(1-(-49))=50.
                            double nDt = dT / Convert.ToDouble(count);
                            double nUt = uT / Convert.ToDouble(count);
                            nUt = 1 - nUt; // chage the UT value to (1 - 'UT value')
                            nUt = 100 - nUt;
                            nDt = Math.Round(nDt, 3);
                            nUt = Math.Round(nUt, 3);
                            // Every record added to coverage had Coverage 100, and index grows
                            // with count, so this average is 100 whenever any record was counted.
                            coverage /=  index ;
                            profile.Selected = false;
                            profile.Coverage = Math.Round(coverage, 3);
                            profile.DeviceParent = sensor.Device;
                            profile.GroupParent = sensor.Group;
                            profile.DT = nDt;
                            profile.UT = nUt;
                            profile.Downfall = downfall;
                            // A sensor down for the whole period is reported with exactly one
                            // downfall, whatever the counter held.
                            if (profile.DT == 100) //if in the sensor id the dt==100, at least there ir a downfall
                            { profile.Downfall = 1; }
                            profile.Status = Convert.ToString(sensor.Status);
                            profile.SensorId = sensor.Id;
                            profile.Start = periodStart;
                            profile.End = periodEnd;
                            profile.Name = sensor.Name;
                            downfall = 0;
                            results.Add(profile);
                        }
                    }


                }
                catch (Exception ex)
                {
                    Logs.Debug($"Exception processing sensor:  {sensor.Id}. Message: {ex.Message}");
                    continue;
                }
            }

            Logs.Debug($"For the {sensors.Count} preprocessed sensors, the following were obtained: {results.Count } UtDtProfile");
            
            return results;
        }

        /// <summary>
        /// Piecewise linear interpolation. x must be sorted ascending and both arrays need at least
        /// two points. Outside the range it extends the first or last segment. Example: x=[0,1,2],
        /// y=[10,20,40]: x0=1.5 gives 30, x0=3 gives 60.
        /// </summary>
        public double Interpolate(double x0, double[] x, double[] y)
        {
            if (x.Length != y.Length)
            {
                throw new ArgumentException("Los arreglos x e y deben tener la misma longitud");
            }

            int n = x.Length;

            int index = 0;
            for (; index < n; index++)
            {
                if (x[index] > x0)
                {
                    break;
                }
            }

            // x0 is below the first x, so the first segment is extended backwards.
            if (index == 0)
            {
                return y[0] + (y[1] - y[0]) / (x[1] - x[0]) * (x0 - x[0]);
            }

            // x0 is at or past the last x, so the last segment is extended forwards.
            if (index == n)
            {
                return y[n - 1] + (y[n - 1] - y[n - 2]) / (x[n - 1] - x[n - 2]) * (x0 - x[n - 1]);
            }

            return y[index - 1] + (y[index] - y[index - 1]) / (x[index] - x[index - 1]) * (x0 - x[index - 1]);
        }

        public ForescastObjectClass calculateForecast(int sensorId, DateTime startDate, DateTime endDate, string sensorType, int PredictionDays)
        {

            int amount = cantResults(startDate, endDate, 86400); // compute total amount of registries to be taken 
       
            // 86400 seconds asks for one averaged record per day. The arrays below are sized by the
            // records the server returned, which can be fewer than amount.
            List<SensorHistoryRecord> Hist = PrtgSession.prtgClient.GetSensorHistory(sensorId, 86400, endDate, startDate, amount); //Retrieves the historial data of the sensor
            double[] historyValue = new double[Hist.Count]; //var to store the history data 

            double[] x = new double[Hist.Count];
            DateTime[] historyX = new DateTime[Hist.Count];
            // History comes newest first. Reversing it makes x ascending, which Interpolate needs.
            Hist.Reverse(); // reverse the order of the list to work in the correct order
            int i = 0;

            List<InterpolationPredictionClass> interpolationPredictionClasses = new List<InterpolationPredictionClass>();
            if (sensorType == "ping")
            { 
                foreach (var records in Hist) //For each point of the sensor history data in time
                {
                    foreach (var info in records.ChannelRecords) //Iterate over the channel value (ping, speed, Traffic: TOTAL, NEW)

                    {
                        // Records without full coverage leave 0 in historyValue at that position,
                        // and the date is still recorded.
                        if (info.Name == "PingTime" && records.Coverage == 100)
                        {
                            historyValue[i] = Convert.ToDouble(info.Value); //stores the channel value

                        }
                    }
                    historyX[i] = records.DateTime;
                    i++;
                }
            }
            else if(sensorType == "wmidiskspace")
            {
                foreach (var records in Hist) //For each point of the sensor history data in time
                {
                    foreach (var info in records.ChannelRecords) //Iterate over the channel value (ping, speed, Traffic: TOTAL, NEW)

                    {
                        if (info.Name == "Total" && records.Coverage == 100)
                        {
                            historyValue[i] = Convert.ToDouble(info.Value); //stores the channel value

                        }
                    }
                    historyX[i] = records.DateTime;
                    i++;
                }
            }
            else if(sensorType=="wminetwork")
            {
                foreach (var records in Hist) //For each point of the sensor history data in time
                {
                    foreach (var info in records.ChannelRecords) //Iterate over the channel value (ping, speed, Traffic: TOTAL, NEW)

                    {
                        if (info.Name == "Total" && records.Coverage == 100)
                        {
                            historyValue[i] = Convert.ToDouble(info.Value); //stores the channel value

                        }
                    }
                    historyX[i] = records.DateTime;
                    i++;
                }
            }
            // x is days since 1970-01-01, so adding PredictionDays below shifts a point by whole
            // days.
            x = Hist.Select(record => (record.DateTime - new DateTime(1970, 1, 1)).TotalDays).ToArray(); //the X is the days
           
            i = 0;
            foreach (double yx in x)
            {   double y0 = Interpolate(x[i], x, historyValue);
                InterpolationPredictionClass interpolationPredictionClass = new InterpolationPredictionClass(y0, historyX[i]);
                interpolationPredictionClasses.Add(interpolationPredictionClass);
                i++;
            }

            i = 0;
            foreach (double yx in x)
            { // Each history point is projected PredictionDays ahead, which usually lands past the
              // last x and so uses the last segment's extension.
              double PrediY = Interpolate(x[i] + PredictionDays, x, historyValue);
                InterpolationPredictionClass interpolationPredictionClass = new InterpolationPredictionClass(PrediY, historyX[i].AddDays(PredictionDays));
                interpolationPredictionClasses.Add(interpolationPredictionClass);
                i++;

            }


            return new ForescastObjectClass(sensorId,Hist,interpolationPredictionClasses,x,historyValue);
        }

        private class ChannelInfo
        {
            public int Index { get; set; }
            public DateTime Day { get; set; }
            public double Value { get; set; }

        }

        /// <summary>
        /// Returns null when the chosen channel has fewer than two values, since no line can be
        /// fitted. Spaces are removed from channelName to match the channel record names.
        /// </summary>
        internal PlotView GenerateForecastPlot(List<SensorHistoryRecord> history, int idSensor, string deviceName, string sensorType, string channelName)
        {

            PlotView result = null;
            // history must not be empty, because its first record supplies the sensor id.
            List<Channel> channels = PrtgSession.prtgClient.GetChannels(history[0].SensorId);
            Channel channel = channels.Find(c => c.Name.Equals(channelName));

            List<ChannelInfo> channelHistory = new List<ChannelInfo>();
            
            foreach (SensorHistoryRecord record in history)
            {
                var historystats = record.ChannelRecords
                .Where(c => c.Name == channelName.Replace(" ", "") && c.Value.HasValue)
                .OrderBy(c => c.DateTime) //ordenar por fecha de forma ascendente
                .Select((c, i) => new ChannelInfo
                {
                    Index = i + 1,
                    Day = c.DateTime,
                    Value = (double)c.Value
                })                
                .ToList();

                channelHistory.AddRange(historystats);
            }
            
            if (channelHistory.Count > 1)
            {
                var plotModel = new PlotModel { Title = deviceName + " " + sensorType + ": " + channelName };

                var linearPrediction = Stadistics(channelHistory);
                List <string> dates= new List<string>();
                var Prediction = new LineSeries { Title = "Forecast", Color = OxyColor.Parse("#477ec0"), MarkerType = MarkerType.Circle, MarkerSize = 4, MarkerFill = OxyColor.Parse("#477ec0") };
                for (int i = 0; i < linearPrediction.Count; i++)

                {

                    Prediction.Points.Add(new DataPoint(DateTimeAxis.ToDouble(linearPrediction[i].Day), linearPrediction[i].Value));
                    dates.Add(linearPrediction[i].Day.ToString());
                }
                plotModel.Series.Add(Prediction);             

                var History = new LineSeries { Title = "History", Color = OxyColors.Black, MarkerType = MarkerType.Circle, MarkerSize = 4, MarkerFill = OxyColors.Black };


                DateTime last = channelHistory.OrderBy(c => c.Day).Last().Day;


                for (int i = 0; i < channelHistory.Count; i++)
                {
                    History.Points.Add(new DataPoint(DateTimeAxis.ToDouble(channelHistory[i].Day), channelHistory[i].Value));
                }
                plotModel.Series.Add(History);
                // The axis is padded by one day on each side of the forecast span, which starts at
                // the first history day.
                var dateTimeAxis = new DateTimeAxis
                {
                    Position = AxisPosition.Bottom,
                    Title = "Dates",
                    StringFormat = "yyyy-MM-dd",
                    Angle = 45,
                    MinorIntervalType = DateTimeIntervalType.Days,
                    Minimum = DateTimeAxis.ToDouble(linearPrediction.Min(p => p.Day.AddDays(-1))),
                    Maximum = DateTimeAxis.ToDouble(linearPrediction.Max(p => p.Day.AddDays(1)))

                };
                // The top leaves 10 units above the larger of the forecast and history maxima. The
                // bottom is fixed at 0.
                var linearAxis = new LinearAxis
                {
                    Position = AxisPosition.Left,
                    Title = string.Format(" Avg values ({0})", channel.Unit),
                    Minimum = 0,
                    Maximum = Convert.ToDouble(linearPrediction.Max(p => p.Value) > channelHistory.Max(p => p.Value) ? linearPrediction.Max(p => p.Value) : channelHistory.Max(p => p.Value)) + 10
                };

                plotModel.Axes.Add(dateTimeAxis);
                plotModel.Axes.Add(linearAxis);

                result = new PlotView { Model = plotModel, Width = 800, Height = 600 };
            }
            return result;

        }

        /// <summary>
        /// Straight line through the first and last values, with slope taken per position over
        /// count-1 steps, producing 2n points. Example: values 10 and 30 give slope 20 and outputs
        /// 10, 30, 50, 70.
        /// </summary>
        private static List<ChannelInfo> InterpolateLinear(List<ChannelInfo> channelHistory)
        {
            List<ChannelInfo> historialStatistic = new List<ChannelInfo>();
            double slope = (channelHistory.OrderBy(c => c.Day).Last().Value - channelHistory.OrderBy(c => c.Day).First().Value) / (channelHistory.Count - 1);
            DateTime last = channelHistory.OrderBy(c => c.Day).Last().Day;
            DateTime first = channelHistory.OrderBy(c => c.Day).First().Day;

            for (int next = 0, i = 0; i < (channelHistory.Count) * 2; i++)
            {

                last = last.AddDays(1);
                next++;
                historialStatistic.Add(new ChannelInfo
                {
                    Index = next,
                    Day = first,
                    Value = channelHistory.OrderBy(c => c.Day).Last().Value + (slope * (next - channelHistory.Count))
                });
                first = first.AddDays(1);
            }
            return historialStatistic;
        }
        
        /// <summary>
        /// Least-squares line over the history, using position 1..n after sorting by day as x
        /// instead of the real timestamps, so gaps between days do not affect the slope. Returns 2n
        /// points, one per day from the first history day onward, so the line covers the history
        /// span and the same number of days after it.
        /// </summary>
        private static List<ChannelInfo> Stadistics(List<ChannelInfo> channelHistory)
        {
            // Sorting by day and renumbering here is what makes Index match the 1..n range used in
            // sumx and sumx2.
            channelHistory = channelHistory.OrderBy(c => c.Day).Select((c, i) => { c.Index = i+1; return c; }).ToList();
            List<ChannelInfo> historialStatisticsU = channelHistory.Select(channelInfo => new ChannelInfo { Index = channelInfo.Index, Day = channelInfo.Day, Value = channelInfo.Value * 2 }).ToList(); //Crea una nueva list con la misma fecha e index del original pero con los valores dependientes que eran los registros
            List<ChannelInfo> historialStatistics = new List<ChannelInfo>();
            int Pow = 2;
            int n = channelHistory.Count;

            // Because x is always 1..n, sum x is n(n+1)/2. Example: values 10, 20, 30 give n=3,
            // sumx=6, sumy=60, sumxy=140, sumx2=14, so m=(420-360)/(42-36)=10 and
            // intercept=(60-60)/3=0.
            int sumx = Enumerable.Range(1, n).Sum();
            double sumy = channelHistory.Sum(channelInfo => channelInfo.Value);
            double sumxy = channelHistory.Sum(channelInfo => channelInfo.Index * channelInfo.Value);
            double sumx2 = channelHistory.Sum(channelInfo => Math.Pow(channelInfo.Index, Pow));
            double m = ((n * sumxy) - (sumx * sumy)) / ((n * sumx2) - (Math.Pow(sumx, Pow)));
            double m1 = sumx * m;
            double intercept = (sumy - m1) / n;
            double slope = m;
            DateTime first = channelHistory.OrderBy(c => c.Day).First().Day;

            // Continuing the example, next runs 1..6 and gives 10, 20, ... 60 on six consecutive
            // days starting at the first history day.
            for (int next = 0, i = 0; i < (channelHistory.Count) * 2; i++)
            {

                
                next++;
                historialStatistics.Add(new ChannelInfo
                {
                    Index = next,
                    Day = first,
                   Value = slope * next+intercept
                });
                first = first.AddDays(1);
            }

            return historialStatistics;
        }
        
        /// <summary>
        /// Values are rounded to whole numbers before being stored.
        /// </summary>
        private static List<ChannelInfo> ForecastUsingANOVA(List<ChannelInfo> channelHistory)
        {
            List<ChannelInfo> arimaPrediction = new List<ChannelInfo>();
            
            // Recopilar los datos históricos del sensor
            double[] data = channelHistory.Select(c=> c.Value).ToArray();

            // Calcular la media y la suma de cuadrados totales
            int n = data.Length;
            double mean = data.Average();
            double ssq = data.Sum(v => Math.Pow(v - mean, 2));

            // Calcular la suma de cuadrados de los errores
            double ssres = 0;
            // Average number of days between consecutive points. With a single point n-1 is 0, so
            // this division gives NaN or infinity.
            double b1 = (channelHistory.Last().Day- channelHistory.First().Day).TotalDays/(n-1);
            int z = 0;
            foreach (ChannelInfo dataPoint in channelHistory)
            {
                double yActual = (dataPoint.Day - channelHistory.First().Day).TotalDays;
                double x = dataPoint.Value;
                double yPred = mean + (yActual - b1) * (ssq / (n * b1)); // Función de la línea de regresión
                ssres += Math.Pow(yPred - mean, 2);
                arimaPrediction.Add(new ChannelInfo {Index= ++z,Day=dataPoint.Day,Value= (int)Math.Round( yPred) });
            }

            // Calcular el coeficiente de determinación
            double r2 = ssres / ssq;

            Console.WriteLine("Coeficiente de determinación (R^2): " + r2.ToString());

            return arimaPrediction;

        }
    }
}
