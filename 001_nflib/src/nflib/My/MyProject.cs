using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace nflib.My
{
    /// <summary>My.Computer</summary>
    internal sealed class MyComputer : Computer
    {
    }

    /// <summary>My.Application</summary>
    internal sealed class MyApplication : ApplicationBase
    {
    }

    /// <summary>My.WebServices: the holder of the library's web services.</summary>
    internal sealed class MyWebServices
    {
    }
}
