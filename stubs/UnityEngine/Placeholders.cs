// Stand-in for the namespaces UnityEngine.UI, UnityEngine.EventSystems and UnityEditor (Unity engine): one empty type each so that their `using` compiles; the game uses nothing from them.
namespace UnityEngine.UI
{
	public sealed class LayoutRebuilder { }
}

namespace UnityEngine.EventSystems
{
	public sealed class EventSystem { }
}

namespace UnityEditor
{
	public sealed class EditorApplication { }
}
