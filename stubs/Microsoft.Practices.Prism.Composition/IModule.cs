// Stand-in for Prism 5's IModule (Microsoft.Practices.Prism.Modularity): the start-up creates each module
// and calls Initialize, which registers the module's types and views.
namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
