// Stand-in for Prism 5's IRegionMemberLifetime: a view says whether its region keeps it once deactivated.
namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionMemberLifetime
    {
        bool KeepAlive { get; }
    }
}
