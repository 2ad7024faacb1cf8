// Stand-in for Internet Explorer's SHDocVw COM interop: only the member FinalReportForm names.
namespace SHDocVw
{
    public interface IWebBrowser2
    {
        object GetProperty(string Property);
    }
}
