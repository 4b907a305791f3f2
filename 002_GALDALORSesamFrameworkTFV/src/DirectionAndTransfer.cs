/*
 * Holds one wave direction with its frequencies and the stress amplitudes matched to them by
 * index.
 */
using System.Collections.Generic;

namespace GALDALOR.Sesam.Framework.TFV
{
  public class DirectionAndTransfer
  {
    public double Direction { get; set; }

    public List<double> Frequencies { get; set; }

    public List<double> StressAmplitudes { get; set; }
  }
}
