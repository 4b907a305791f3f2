using System.Collections.Generic;
using System.Linq;

namespace Evbefen
{
  public static class DataSource
  {
    public static DataSection getDataSectionDetails(List<UtDtProfile> tableInfo)
    {
      // The list is copied with ToList, so later changes to the caller's list do not reach the
      // section; a null argument throws.
      var listOfDataSectionsDetails = new DataSection()
      {
        list = tableInfo.ToList()
      };

      return listOfDataSectionsDetails;
    }

    /// <summary>
    /// The downtime argument comes first, while the object sets uptime first.
    /// </summary>
    public static Graphic getGraphicDetails(float DT, float UT)
    {
      Graphic dataForGraphic = new Graphic()
      {
        uptime = UT,
        downtime = DT
      };

      return dataForGraphic;
    }
  }
}
