/*
 * Holds a named table: column headings plus rows of numeric values.
 */
using System.Collections.Generic;

namespace GALDALOR.Sesam.Framework.TFV
{
  public class StressTransferFunctionData
  {
    public List<string> Heading { get; set; }

    public string Name { get; set; }

    public List<List<double>> Rows { get; set; }
  }
}
