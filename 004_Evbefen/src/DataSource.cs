/*
 * Static factories that wrap a profile list or a downtime/uptime pair into DataSection and Graphic
 * objects.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evbefen
{
  public static class DataSource
  {
    public static DataSection getDataSectionDetails(List<UtDtProfile> tableInfo)
    {
      return new DataSection()
      {
        list = tableInfo.ToList()
      };
    }

    /// <summary>
    /// Downtime comes first here, the reverse of the Graphic property order.
    /// </summary>
    public static Graphic getGraphicDetails(float DT, float UT)
    {
      return new Graphic()
      {
        uptime = UT,
        downtime = DT
      };
    }
  }
}
