// Stand-in for TNet's server side and tools (TNServerInstance, TcpProtocol, lobby clients, ServerList, Tools, UnityTools): the server runs in process.
using System.Net;
using System.Net.Sockets;
using TNet;
using UnityEngine;

public class TNServerInstance : MonoBehaviour
{
	public enum Type { Tcp, Udp }
	internal static Server local;
	public static bool isActive => local != null;
	public static string serverName { get; set; } = "Game Server";

	public static bool Start(int tcpPort, int udpPort, string fileName, bool openPort) => Start(tcpPort, udpPort, 0, fileName, Type.Udp, openPort);
	/// <summary>Starts the in-process server listening on tcpPort; false when one is already running (the port is taken).</summary>
	public static bool Start(int tcpPort, int udpPort, int lobbyPort, string fileName, Type type, bool openPort)
	{
		if (local != null) return false;
		local = new Server { port = tcpPort };
		return true;
	}
	/// <summary>Stops the server, dropping this machine's connection to it.</summary>
	public static void Stop()
	{
		if (TNManager.server == local) TNManager.Disconnect();
		local = null;
	}
	internal static void Reset() { local = null; serverName = "Game Server"; }
}

namespace TNet
{
	public static class TcpProtocol
	{
		public static IPAddress defaultListenerInterface = IPAddress.Any;
	}

	public class ServerList
	{
		public class Entry
		{
			public string name;
			public IPEndPoint internalAddress;
			public int playerCount;
		}
		public List<Entry> list = new List<Entry>();
	}

	/// <summary>While active, lists the servers it finds: the in-process one when it runs.</summary>
	public class TNLobbyClient : MonoBehaviour
	{
		public int remotePort = 5129;
		public static ServerList knownServers = new ServerList();

		void Update()
		{
			knownServers.list.Clear();
			Server s = TNServerInstance.local;
			if (s == null) return;
			IPAddress ip = TcpProtocol.defaultListenerInterface.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Loopback : IPAddress.Loopback;
			knownServers.list.Add(new ServerList.Entry { name = TNServerInstance.serverName, internalAddress = new IPEndPoint(ip, s.port), playerCount = s.PlayerCount(TNManager.server == s ? TNManager.self : null) });
		}
		void OnDisable() => knownServers.list.Clear();
	}

	public class TNUdpLobbyClient : TNLobbyClient { }

	public static class Tools
	{
		public delegate void OnResolvedIPs(IPAddress local, IPAddress ext);
		/// <summary>Answers next frame: this machine's address, and no external one (there is no internet).</summary>
		public static void ResolveIPs(OnResolvedIPs del) { if (del != null) TNManager.Later(() => del(IPAddress.Loopback, null)); }
	}

	public static class UnityTools
	{
		/// <summary>The first descendant of that name, depth first.</summary>
		public static GameObject GetChild(GameObject go, string name)
		{
			foreach (Transform t in go.transform)
			{
				if (t.name == name) return t.gameObject;
				GameObject g = GetChild(t.gameObject, name);
				if (g != null) return g;
			}
			return null;
		}
		public static GameObject Instantiate(GameObject go) => Object.Instantiate(go);
	}
}
