/*
 * Holds the hot-spot identity and the grouped direction data for one member. Each inner list of
 * DirectionAndTransferData becomes one chart.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GALDALOR.Sesam.Framework.TFV
{
  public class MemberHotSpotData
  {
    public MemberHotSpotData()
    {
      DirectionAndTransferData = new List<List<DirectionAndTransfer>>();
    }

    /// <summary>
    /// Reads fixed token positions: 1 member id, 3 position, 4 code, 6 hot-spot number. It throws
    /// on fewer than seven tokens or non-numeric numbers.
    /// </summary>
    public MemberHotSpotData(ref List<string> ls)
    {
      MemberId = ls[1];
      Position = Convert.ToInt32(ls[3], CultureInfo.InvariantCulture);
      Code = ls[4];
      HotSpotNumber = Convert.ToInt32(ls[6], CultureInfo.InvariantCulture);
      DirectionAndTransferData = new List<List<DirectionAndTransfer>>();
    }

    public string Code { get; private set; }

    public List<List<DirectionAndTransfer>> DirectionAndTransferData { get; set; }

    public int HotSpotNumber { get; private set; }

    public string MemberId { get; private set; }

    public int Position { get; private set; }
  }
}
