/*
 * Process-wide static holder for PRTG credentials, server and one shared PrtgClient.
 */
using PrtgAPI;


namespace Evbefen
{
  public static class PrtgSession
  {
    public static string Username { get; set; }

    public static string Password { get; set; }

    public static string Server { get; set; }
    public static PrtgClient prtgClient { get; set; }
  }

}
