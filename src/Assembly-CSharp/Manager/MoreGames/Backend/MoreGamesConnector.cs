/*
 * Abstract base for more-games backends, adding DisplayMoreGames to the base lifecycle. Its enum
 * holds a single callback code, 0.
 */
using galrerel;

namespace miberen
{
	public abstract class MoreGamesConnector : AbstractBackendConnector
	{
		public enum CallbackMethods
		{
			CALLBACK_ON_PLAY_BUTTON_CLICKED,
		};
		
		public MoreGamesConnector(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
		}
		
		public abstract void DisplayMoreGames();
	}
}
