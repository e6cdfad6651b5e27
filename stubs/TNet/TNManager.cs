// Stand-in for TNet's client (TNManager, Player, List, Target, RFC/RCC): an in-process connection to a server on this machine, with channels, players, server time and RFCs; replies arrive on the engine clock as a network's would.
using System;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using UnityEngine;
using SG = System.Collections.Generic;

namespace TNet
{
	public enum Target { All, Others, Host }

	[AttributeUsage(AttributeTargets.Method)] public sealed class RFC : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class RCC : Attribute { }

	public class Player
	{
		public int id;
		public string name;
	}

	/// <summary>TNet's own list: 'size' is its count.</summary>
	public class List<T>
	{
		readonly SG.List<T> items = new SG.List<T>();
		public int size => items.Count;
		public int Count => items.Count;
		public T this[int i] => items[i];
		public void Add(T item) => items.Add(item);
		public void Clear() => items.Clear();
	}

	/// <summary>A server's state: its channels and the players in each; a channel's first player is its host.</summary>
	internal sealed class Server
	{
		internal sealed class Channel { internal readonly SG.List<Player> players = new SG.List<Player>(); internal int limit = 65535; internal string password; internal bool persistent; }
		internal readonly SG.Dictionary<int, Channel> channels = new SG.Dictionary<int, Channel>();
		internal int port;

		internal Channel Join(Player p, int id)
		{
			if (!channels.TryGetValue(id, out Channel c)) channels[id] = c = new Channel();
			if (!c.players.Contains(p)) c.players.Add(p);
			return c;
		}
		internal void Leave(Player p, int id)
		{
			if (!channels.TryGetValue(id, out Channel c) || !c.players.Remove(p)) return;
			if (c.players.Count == 0 && !c.persistent) channels.Remove(id);
		}
		internal int PlayerCount(Player connected) => channels.Values.SelectMany(c => c.players).Append(connected).Where(p => p != null).Distinct().Count();
	}

	public static class TNManager
	{
		public delegate void OnConnect(bool success, string message);
		public delegate void OnDisconnect();
		public delegate void OnJoinChannel(int channelID, bool success, string message);
		public delegate void OnLeaveChannel(int channelID);
		public delegate void OnPlayerJoin(int channelID, Player p);
		public delegate void OnPlayerLeave(int channelID, Player p);
		public static OnConnect onConnect;
		public static OnDisconnect onDisconnect;
		public static OnJoinChannel onJoinChannel;
		public static OnLeaveChannel onLeaveChannel;
		public static OnPlayerJoin onPlayerJoin;
		public static OnPlayerLeave onPlayerLeave;

		// The server clock reads Unix milliseconds from a fixed moment, so runs repeat.
		const long ServerEpoch = 1_600_000_000_000;
		// The game's own server, played on this machine: what a local address reaches when no in-process server runs on that port.
		static Server remote = new Server();
		internal static Server server;
		internal static Player self = new Player { name = "Guest" };
		static int lastPlayerID;
		internal static readonly SG.List<(int objID, string name, Target? target, int playerID, object[] args)> sent = new SG.List<(int, string, Target?, int, object[])>();

		[ModuleInitializer]
		internal static void Init()
		{
			Engine.resets.Add(Reset);
		}
		static void Reset()
		{
			onConnect = null; onDisconnect = null; onJoinChannel = null; onLeaveChannel = null; onPlayerJoin = null; onPlayerLeave = null;
			remote = new Server();
			server = null;
			self = new Player { name = "Guest" };
			lastPlayerID = TNObject.lastID = 0;
			sent.Clear();
			TNServerInstance.Reset();
			TNLobbyClient.knownServers.list.Clear();
			TcpProtocol.defaultListenerInterface = IPAddress.Any;
		}

		/// <summary>Runs a reply in the next frame, after Update, as an answer from the network.</summary>
		internal static void Later(Action a) => Engine.Later(a);

		public static bool isConnected => server != null;
		public static int playerID => self.id;
		public static string playerName { get => self.name; set => self.name = value; }
		public static long serverTime => ServerEpoch + (long)Math.Round(Time.unscaledTimeD * 1000);
		public static double time => serverTime / 1000.0;

		/// <summary>Connects to the in-process server.</summary>
		public static void Connect() => Open(TNServerInstance.local, "No server is running on this machine");
		public static void Connect(string address) => Connect(address, 5127); // TNet's usual port when the address has none
		/// <summary>Only an address on this machine answers; a port in the address wins over the one given.</summary>
		public static void Connect(string address, int port)
		{
			Server target = null;
			string a = (address ?? "").Trim();
			if (a.StartsWith("localhost", StringComparison.OrdinalIgnoreCase)) a = "127.0.0.1" + a.Substring(9);
			if (IPEndPoint.TryParse(a, out IPEndPoint ep) && IPAddress.IsLoopback(ep.Address))
			{
				if (ep.Port != 0) port = ep.Port;
				Server local = TNServerInstance.local;
				target = local != null && local.port == port ? local : remote;
			}
			Open(target, "Unable to connect to " + address);
		}
		static void Open(Server target, string failure) => Later(() =>
		{
			if (target == null || target != remote && target != TNServerInstance.local) { onConnect?.Invoke(false, failure); return; }
			Drop();
			server = target;
			self = new Player { id = ++lastPlayerID, name = self.name };
			onConnect?.Invoke(true, null);
		});

		static void Drop()
		{
			foreach (int id in Channels()) server.Leave(self, id);
			server = null;
		}
		public static void Disconnect()
		{
			if (server == null) return;
			Drop();
			Later(() => onDisconnect?.Invoke());
		}

		static int[] Channels() => server == null ? new int[0] : server.channels.Where(c => c.Value.players.Contains(self)).Select(c => c.Key).ToArray();
		public static bool IsInChannel(int channelID) => Channels().Contains(channelID);

		public static void JoinChannel(int channelID, bool persistent, bool leaveCurrentChannel) => JoinChannel(channelID, null, persistent, 65535, null, leaveCurrentChannel);
		/// <summary>The first to join creates the channel with its limit and password (levelName: no level is loaded here).</summary>
		public static void JoinChannel(int channelID, string levelName, bool persistent, int playerLimit, string password, bool leaveCurrentChannel) => Later(() =>
		{
			if (server == null) { onJoinChannel?.Invoke(channelID, false, "Not connected"); return; }
			server.channels.TryGetValue(channelID, out Server.Channel c);
			string error = c == null || c.players.Contains(self) ? null : c.players.Count >= c.limit ? "The channel is full"
				: !string.IsNullOrEmpty(c.password) && c.password != password ? "Wrong password" : null;
			if (error != null) { onJoinChannel?.Invoke(channelID, false, error); return; }
			if (leaveCurrentChannel) foreach (int id in Channels()) { server.Leave(self, id); onLeaveChannel?.Invoke(id); }
			if (server == null) return;
			c = server.Join(self, channelID);
			if (c.players.Count == 1) { c.persistent = persistent; c.limit = playerLimit; c.password = password; }
			onJoinChannel?.Invoke(channelID, true, null);
		});
		public static void LeaveAllChannels() => Later(() =>
		{
			foreach (int id in Channels()) { server.Leave(self, id); onLeaveChannel?.Invoke(id); }
		});
		public static void SetPlayerLimit(int max) { foreach (int id in Channels()) server.channels[id].limit = max; }

		/// <summary>The other players in that channel.</summary>
		public static List<Player> GetPlayers(int channelID) => Listed(IsInChannel(channelID) ? server.channels[channelID].players : new SG.List<Player>());
		/// <summary>The other players in this player's channels.</summary>
		public static List<Player> players => Listed(Channels().SelectMany(id => server.channels[id].players).Distinct());
		static List<Player> Listed(SG.IEnumerable<Player> from)
		{
			var l = new List<Player>();
			foreach (Player p in from) if (p != self) l.Add(p);
			return l;
		}

		/// <summary>An RFC from object objID to the other players.</summary>
		public static void RFC(int objID, string rfcName, object[] args) => Send(objID, rfcName, Target.Others, 0, args);

		// Delivered here when this player is a receiver; recorded as sent when others are (only while connected).
		internal static void Send(int objID, string name, Target? target, int playerID, object[] args)
		{
			Player host = Channels().Select(id => server.channels[id].players[0]).FirstOrDefault() ?? self;
			bool here = target == Target.All || (target == Target.Host ? host == self : target == null && server != null && playerID == self.id);
			if (server != null && (target == Target.All || target == Target.Others || !here)) sent.Add((objID, name, target, playerID, args));
			if (here) Receive(objID, name, args);
		}

		internal static void Receive(int objID, string name, object[] args)
		{
			TNObject o = Engine.behaviours.OfType<TNObject>().FirstOrDefault(t => t.id == objID);
			if (o == null || !o.Deliver(name, args)) Debug.LogError($"[TNet] Unable to execute function '{name}' on object {objID}");
		}

		// Another player (played by the host) joins or leaves a channel of the server this device uses; the same name is the same player.
		internal static Player OtherJoins(int channelID, string name)
		{
			Server s = server ?? remote;
			Player p = s.channels.Values.SelectMany(c => c.players).FirstOrDefault(q => q != self && q.name == name) ?? new Player { id = ++lastPlayerID, name = name };
			s.Join(p, channelID);
			if (IsInChannel(channelID)) Later(() => onPlayerJoin?.Invoke(channelID, p));
			return p;
		}
		internal static void OtherLeaves(int channelID, Player p)
		{
			bool shared = IsInChannel(channelID);
			(server ?? remote).Leave(p, channelID);
			if (shared) Later(() => onPlayerLeave?.Invoke(channelID, p));
		}
	}
}
