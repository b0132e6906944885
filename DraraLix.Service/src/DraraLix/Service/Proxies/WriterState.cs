/*
 * Enumerates writer states numbered 0 to 5 in declaration order, with Active as 0.
 */
namespace DraraLix.Service.Proxies
{
	public enum WriterState
	{
		Active,
		Starting,
		Running,
		Fault,
		Deactivated,
		Stopping
	}
}
