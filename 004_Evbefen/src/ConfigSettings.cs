namespace Evbefen
{
  /// <summary>
  /// The report settings kept in settings/config.xml: logo route, title, header and footer.
  /// </summary>
  public class ConfigSettings
  {
    public ConfigSettings(string routeImage, string reportTitle, string reportHeader, string reportFooter)
    {
      RouteImage = routeImage;
      ReportTitle = reportTitle;
      ReportHeader = reportHeader;
      ReportFooter = reportFooter;
    }

    public string RouteImage { get; }
    public string ReportTitle { get; }
    public string ReportHeader { get; }
    public string ReportFooter { get; }
  }
}
