/*
 * Plain containers for a UtDtProfile list and an uptime/downtime float pair.
 */
using System.Collections.Generic;

namespace Evbefen
{
  public class DataSection
  {
    public List<UtDtProfile> list { get; set; }
  }

  public class Graphic
  {
    public float uptime { get; set; }
    public float downtime { get; set; }

  }
}
