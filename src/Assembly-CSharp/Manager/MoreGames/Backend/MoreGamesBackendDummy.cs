/*
 * More-games backend with no Java side: Create always succeeds and the lifecycle calls do nothing.
 */
using galrerel;
using UnityEngine;

namespace miberen
{
	public class MoreGamesBackendDummy : MoreGamesConnector
    {
		public MoreGamesBackendDummy(string moduleIdentifier)
			: base(moduleIdentifier, "dummy", string.Empty)
		{
			
		}
		
	    public override bool Create()
	    {
			return true;
	    }
	    public override void Init()
	    {
	    }
	    public override void Dispose()
	    {
	    }
		
	    public override void DisplayMoreGames()
	    {
			// Posts a play-button-clicked callback at once, so delegates go on as if the button
			// had been pressed.
			NativeMessageHandler.CreateMessage(MoreGamesManager.Instance, (int)CallbackMethods.CALLBACK_ON_PLAY_BUTTON_CLICKED, ModuleIdentifier );
	    }
	}
}
