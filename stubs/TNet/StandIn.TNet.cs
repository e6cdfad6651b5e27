// Host side of the TNet stand-in: the other players' devices, played by the example or a test.
using System.Collections.Generic;
using TNet;

namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>RFCs this device sent to other players, oldest first (target null: sent to playerID).</summary>
		public static IReadOnlyList<(int objID, string name, Target? target, int playerID, object[] args)> TNetSent => TNManager.sent;
		/// <summary>An RFC from another player arrives for the TNObject with that id.</summary>
		public static void TNetReceive(int objID, string rfcName, params object[] args) => TNManager.Receive(objID, rfcName, args);
		/// <summary>Another player (the same one for the same name) joins a channel of the server this device is connected to.</summary>
		public static Player TNetJoin(int channelID, string name) => TNManager.OtherJoins(channelID, name);
		public static void TNetLeave(int channelID, Player player) => TNManager.OtherLeaves(channelID, player);
	}
}
