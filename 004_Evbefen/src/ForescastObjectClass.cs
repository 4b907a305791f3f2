/*
 * Groups one sensor's history records with its interpolated predictions and two double arrays, as
 * forecast data. The constructor routes every argument through the properties. The properties
 * store and return the same list and array references they receive, so the caller and this object
 * share them and changes on either side are visible to both.
 */
using System.Collections.Generic;
using PrtgAPI;

namespace Evbefen
{
  public class ForescastObjectClass
  {
    private int _sensorID;
    private List<SensorHistoryRecord> _sensorHistoryRecords = new List<SensorHistoryRecord>();
    private List<InterpolationPredictionClass> _interpolationPredictionsList = new List<InterpolationPredictionClass>();
    private double[] _datetimeValues;
    private double[] _downtimeValues;

    /// <summary>
    /// The constructor overwrites the empty default lists with its arguments, so passing null
    /// leaves that property null.
    /// </summary>
    public ForescastObjectClass(int sensorID, List<SensorHistoryRecord> sensorHistoryRecords, List<InterpolationPredictionClass> interpolationPredictionsList, double[] datetimeValues, double[] downtimeValues)
    {
      SensorID = sensorID;
      SensorHistoryRecords = sensorHistoryRecords;
      InterpolationPredictionsList = interpolationPredictionsList;
      DatetimeValues = datetimeValues;
      DowntimeValues = downtimeValues;
    }

    public int SensorID
    {
      get { return _sensorID; }
      set { _sensorID = value; }
    }

    public List<SensorHistoryRecord> SensorHistoryRecords
    {
      get { return _sensorHistoryRecords; }
      set { _sensorHistoryRecords = value; }
    }
    public List<InterpolationPredictionClass> InterpolationPredictionsList
    {
      get { return _interpolationPredictionsList; }
      set { _interpolationPredictionsList = value; }
    }
    public double[] DatetimeValues
    {
      get { return _datetimeValues; }
      set { _datetimeValues = value; }
    }
    public double[] DowntimeValues
    {
      get { return _downtimeValues; }
      set { _downtimeValues = value; }
    }
  }

}
