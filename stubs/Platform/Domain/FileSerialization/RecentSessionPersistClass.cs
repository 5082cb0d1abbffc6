// Stand-in for the platform back end: one entry of the recent-session list.
namespace Brimerel.MIP.Platform.Domain.FileSerialization
{
    public class RecentSessionPersistClass
    {
        public string FileName { get; set; }
    }
}
