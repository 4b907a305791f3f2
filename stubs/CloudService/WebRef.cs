// Stand-in for the web reference to the maker's cloud service, which can't be had here.
// nflib only holds a field of this type and calls none of its members.
namespace CloudService
{
    public class WebRef
    {
    }
}
