/*
 * Plain data holder for one sensor's figures: a selection flag, id and name, the UT and DT values,
 * a Downfall count, a Start and End time, status text, parent group and device names, and
 * Coverage. Each is a get/set property over a private backing field, with no validation or derived
 * values.
 */
using System;

namespace Evbefen
{
  public class UtDtProfile
  {
    private bool selected;
    public bool Selected
    {
      get { return selected; }
      set { selected = value; }
    }
    private int sensorId;
    public int SensorId
    {
      get { return sensorId; }
      set { sensorId = value; }
    }
    private string name;
    public string Name
    {
      get { return name; }
      set { name = value; }
    }
    private double uT;
    public double UT
    {
      get { return uT; }
      set { uT = value; }
    }
    private double dT;
    public double DT
    {
      get { return dT; }
      set { dT = value; }
    }
    private int downfall;
    public int Downfall
    {
      get { return downfall; }
      set { downfall = value; }
    }
    /// <summary>
    /// Start and End are set independently, and nothing here checks that Start comes before End.
    /// </summary>
    private DateTime start;
    public DateTime Start
    {
      get { return start; }
      set { start = value; }
    }
    private DateTime end;
    public DateTime End
    {
      get { return end; }
      set { end = value; }
    }
    private string status;
    public string Status
    {
      get { return status; }
      set { status = value; }
    }
    private string groupParent;
    public string GroupParent
    {
      get { return groupParent; }
      set { groupParent = value; }
    }
    private string deviceParent;
    public string DeviceParent
    {
      get { return deviceParent; }
      set { deviceParent = value; }
    }
    /// <summary>
    /// Coverage is stored exactly as assigned, and no range is enforced on it.
    /// </summary>
    private double coverage;
    public double Coverage
    {
      get { return coverage; }
      set { coverage = value; }
    }
  }
}
