/*
 * Lifecycle contract: Init sets an object up, and Dispose releases it.
 */
namespace miberen
{
	public interface IManager
	{
		void Init();
	
		void Dispose();
	}
}
