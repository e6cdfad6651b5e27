// Stand-in for the scene's collider settings: the host side of the physics stand-in.
namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>Sets a collider's box (in the object's local units, unit by default) and whether it is a trigger, as the scene would.</summary>
		public static void Box(Collider collider, Vector3 size, bool isTrigger = false) { collider.size = size; collider.isTrigger = isTrigger; }
	}
}
