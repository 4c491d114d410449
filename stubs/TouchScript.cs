// Stand-in for the TouchScript package's namespaces, which TaxiSelectionScript and TextAnimation
// name in using directives; nothing in them is called.
namespace TouchScript.Gestures.TransformGestures
{
	class TransformGesturesNamespace { }
}

namespace TouchScript.Behaviors
{
	class BehaviorsNamespace { }
}
