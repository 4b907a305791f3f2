/*
 * A mutable pair of a predicted value and the DateTime it applies to, set by the constructor and
 * changeable afterwards.
 */
using System;

namespace Evbefen
{
  public class InterpolationPredictionClass
  {
    private double _prediction;
    private DateTime _datetime;

    public InterpolationPredictionClass(double prediction, DateTime datetime)
    {
      Prediction = prediction;
      Datetime = datetime;
    }

    public double Prediction
    {
      get { return _prediction; }
      set { _prediction = value; }
    }

    public DateTime Datetime
    {
      get { return _datetime; }
      set { _datetime = value; }
    }
  }

}
