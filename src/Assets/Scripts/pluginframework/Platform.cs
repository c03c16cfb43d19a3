/*
 * Platform choices; ALL is 0, so an unset field defaults to it.
 */
namespace galrerel
{
	public enum Platform
	{
		ALL,
		ANDROID
	}
}
