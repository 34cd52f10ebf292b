// Stand-in for Photon's cloud (the game server): rooms, their players and properties, the lobby's
// room list, cached network instantiations, and message relay between the devices of one process.
// Only plain .NET types cross it, since every device loads its own copy of the PUN client.
using System.Collections.Generic;
using System.Linq;

namespace PhotonCloud
{
	public class Cloud
	{
		internal readonly List<CloudRoom> rooms = new List<CloudRoom>();
		internal readonly List<CloudClient> clients = new List<CloudClient>();
		int nextActor = 1;

		public CloudClient Connect()
		{
			var client = new CloudClient(this, nextActor++);
			clients.Add(client);
			client.Post("connected");
			client.EnterLobby();
			return client;
		}

		/// <summary>The visible rooms: name, lobby-listed properties, player count and maximum.</summary>
		public List<object[]> RoomList()
		{
			return rooms.Where(r => r.isVisible).Select(r => new object[] {
				r.name, r.props.Where(p => r.lobbyKeys.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value),
				r.players.Count, r.maxPlayers }).ToList();
		}

		internal void RoomListChanged()
		{
			foreach (CloudClient c in clients.Where(c => c.inLobby)) c.Post("roomList");
		}

		internal CloudRoom Find(string name) { return rooms.FirstOrDefault(r => r.name == name); }
	}

	public class CloudRoom
	{
		internal string name;
		internal int maxPlayers;
		internal bool isOpen, isVisible;
		internal Dictionary<string, object> props;
		internal string[] lobbyKeys;
		internal readonly List<CloudClient> players = new List<CloudClient>();
		/// <summary>Cached instantiations, replayed to players who join later.</summary>
		internal readonly List<object[]> instantiated = new List<object[]>();
		internal CloudClient master;

		internal object[] State(string kind)
		{
			return new object[] { kind, name, new Dictionary<string, object>(props), maxPlayers };
		}
	}

	public class CloudClient
	{
		readonly Cloud cloud;
		readonly Queue<object[]> inbox = new Queue<object[]>();
		CloudRoom room;
		public readonly int actor;
		public string name = "";
		internal bool inLobby;

		internal CloudClient(Cloud cloud, int actor) { this.cloud = cloud; this.actor = actor; }

		internal void Post(params object[] message) { inbox.Enqueue(message); }
		internal void EnterLobby() { inLobby = true; Post("lobby"); }

		public int Pending { get { return inbox.Count; } }
		public object[] Next() { return inbox.Dequeue(); }
		public bool InRoom { get { return room != null; } }
		public bool IsMaster { get { return room != null && room.master == this; } }
		public int PlayerCount { get { return room == null ? 0 : room.players.Count; } }
		/// <summary>
		/// The pong is queued at once, so the round trip measured from it contains no network
		/// delay, unlike the real service.
		/// </summary>
		public void Ping(float sent) { Post("pong", sent); }

		IEnumerable<CloudClient> Others { get { return room.players.Where(p => p != this); } }

		public void CreateRoom(string roomName, int maxPlayers, bool isOpen, bool isVisible,
			Dictionary<string, object> props, string[] lobbyKeys)
		{
			if (room != null || cloud.Find(roomName) != null) { Post("createFailed"); return; }
			var r = new CloudRoom { name = roomName, maxPlayers = maxPlayers, isOpen = isOpen, isVisible = isVisible,
				props = props, lobbyKeys = lobbyKeys ?? new string[0] };
			cloud.rooms.Add(r);
			Post("created");
			Enter(r);
		}

		public void JoinRoom(string roomName)
		{
			CloudRoom r = cloud.Find(roomName);
			if (room != null || r == null || !r.isOpen || (r.maxPlayers > 0 && r.players.Count >= r.maxPlayers)) { Post("joinFailed"); return; }
			Enter(r);
		}

		void Enter(CloudRoom r)
		{
			room = r;
			inLobby = false;
			r.master = r.master ?? this;
			r.players.Add(this);
			Post(r.State("joined"));
			foreach (object[] inst in r.instantiated) Post(inst);
			foreach (CloudClient other in Others) other.Post("playerJoined", name);
			cloud.RoomListChanged();
		}

		public void LeaveRoom(bool toLobby)
		{
			if (room == null) { inLobby = false; return; }
			CloudRoom r = room;
			room = null;
			r.players.Remove(this);
			r.instantiated.RemoveAll(i => (int)i[5] == actor);
			if (r.master == this) r.master = r.players.FirstOrDefault();
			foreach (CloudClient other in r.players) other.Post("playerLeft", actor, name);
			if (r.players.Count == 0) cloud.rooms.Remove(r);
			if (toLobby) EnterLobby();
			cloud.RoomListChanged();
		}

		public void Disconnect()
		{
			LeaveRoom(false);
			inLobby = false;
			cloud.clients.Remove(this);
		}

		public void SetProperties(Dictionary<string, object> props, string roomName, int maxPlayers)
		{
			if (room == null) return;
			room.props = props;
			room.name = roomName;
			room.maxPlayers = maxPlayers;
			foreach (CloudClient other in Others) other.Post(room.State("props"));
			cloud.RoomListChanged();
		}

		/// <summary>prefab, position (x, y, z), angle, owner actor, view ids.</summary>
		public void Instantiate(string prefab, float x, float y, float z, float angle, int[] viewIds)
		{
			if (room == null) return;
			object[] message = { "inst", prefab, x, y, z, actor, angle, viewIds };
			room.instantiated.Add(message);
			foreach (CloudClient other in Others) other.Post(message);
		}

		public void Destroy(int viewId)
		{
			if (room == null) return;
			room.instantiated.RemoveAll(i => ((int[])i[7]).Contains(viewId));
			foreach (CloudClient other in Others) other.Post("destroy", viewId);
		}

		/// <summary>target: 0 all others, 1 the master client only.</summary>
		public void Rpc(int viewId, string method, object[] args, int target)
		{
			if (room == null) return;
			foreach (CloudClient other in Others)
				if (target == 0 || other == room.master) other.Post("rpc", viewId, method, args);
		}

		public void Serialize(int viewId, object[] data)
		{
			if (room == null) return;
			foreach (CloudClient other in Others) other.Post("ser", viewId, data);
		}
	}
}
