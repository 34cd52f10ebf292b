// Stand-in for the Photon PUN classic client: offline mode, connecting through the PhotonCloud
// stand-in, the lobby, rooms and their properties, network Instantiate/Destroy, RPCs, serialized
// views and the callbacks sent by name to every MonoBehaviour.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PhotonCloud;
using UnityEngine;

public enum CloudRegionCode { eu, us, asia, jp, au }
public enum PhotonTargets { All, Others, MasterClient }
public class TypedLobby { }
[System.AttributeUsage(System.AttributeTargets.Method)] public class PunRPC : System.Attribute { }
public class PhotonMessageInfo { }
public class PhotonPlayer { public string name; }

public class PhotonStream
{
	internal readonly List<object> data = new List<object>();
	int read;
	public bool isWriting { get; internal set; }
	public void SendNext(object value) { data.Add(value); }
	public object ReceiveNext() { return data[read++]; }
}

public class RoomOptions
{
	public bool isVisible = true;
	public bool isOpen = true;
	public byte maxPlayers;
	public ExitGames.Client.Photon.Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
}

public class RoomInfo
{
	public string name { get; set; }
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
	public virtual int playerCount { get; internal set; }
	public int maxPlayers { get; set; }
}

public class Room : RoomInfo
{
	public override int playerCount
	{
		get { return PhotonNetwork.offlineMode ? 1 : PhotonNetwork.client.PlayerCount; }
		internal set { }
	}
	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable properties)
	{
		if (properties != customProperties) foreach (var p in properties) customProperties[p.Key] = p.Value;
		if (!PhotonNetwork.offlineMode) PhotonNetwork.client.SetProperties(PhotonNetwork.Plain(customProperties), name, maxPlayers);
	}
}

public class NetworkingPeer { public int RoundTripTime; }

public static class PhotonNetwork
{
	static Cloud cloud;
	internal static CloudClient client;
	static bool offline;
	static bool pausedByLoad;
	static int nextSceneViewId, nextViewId;
	static float pingSent = -1;
	internal static readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();

	public static string playerName = "";
	public static int sendRate, sendRateOnSerialize;
	public static bool isMessageQueueRunning = true;
	public static Room room;
	public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();

	/// <summary>Host: the game server every device of this process shares.</summary>
	public static void UseCloud(object sharedCloud) { cloud = (Cloud)sharedCloud; }

	public static bool offlineMode
	{
		get { return offline; }
		set { offline = value; if (value) { client?.Disconnect(); client = null; room = null; } }
	}
	public static bool connected { get { return offline || client != null; } }
	public static bool isMasterClient { get { return offline || (client != null && client.IsMaster); } }
	internal static int actor { get { return client == null ? 1 : client.actor; } }

	/// <summary>
	/// This stub ignores region and gameVersion, unlike PUN, which connects to that region's
	/// servers for that game version.
	/// </summary>
	public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
	{
		if (offline) return true;
		client = cloud.Connect();
		pingSent = -1;
		return true;
	}

	/// <summary>
	/// No OnDisconnectedFromPhoton callback is broadcast here, unlike PUN, which sends it when a
	/// disconnect completes.
	/// </summary>
	public static void Disconnect()
	{
		if (offline) { offline = false; room = null; return; }
		CleanUpInstantiated();
		client?.Disconnect();
		client = null;
		room = null;
	}

	/// <summary>
	/// typedLobby is ignored in this stub, whereas PUN lists the new room in that lobby.
	/// </summary>
	public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby typedLobby)
	{
		if (offline)
		{
			room = new Room { name = roomName, maxPlayers = options.maxPlayers };
			room.SetCustomProperties(options.customRoomProperties);
			Engine.Broadcast("OnCreatedRoom");
			Engine.Broadcast("OnJoinedRoom");
			return true;
		}
		client.name = playerName;
		client.CreateRoom(roomName, options.maxPlayers, options.isOpen, options.isVisible,
			Plain(options.customRoomProperties), options.customRoomPropertiesForLobby);
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (offline) { Engine.Broadcast("OnPhotonJoinRoomFailed"); return false; }
		client.name = playerName;
		client.JoinRoom(roomName);
		return true;
	}

	public static bool LeaveRoom()
	{
		if (!offline) { CleanUpInstantiated(); client?.LeaveRoom(true); }
		room = null;
		Engine.Broadcast("OnLeftRoom");
		return true;
	}

	/// <summary>Leaving an online room removes, on this device, every object made with Instantiate.</summary>
	static void CleanUpInstantiated()
	{
		foreach (PhotonView v in views.Values.Where(v => v && v.ownerActor != 0).ToArray()) Object.Destroy(v.gameObject);
	}

	public static RoomInfo[] GetRoomList()
	{
		return client == null ? new RoomInfo[0] : cloud.RoomList().Select(r => {
			var info = new RoomInfo { name = (string)r[0], playerCount = (int)r[2], maxPlayers = (int)r[3] };
			foreach (var p in (Dictionary<string, object>)r[1]) info.customProperties[p.Key] = p.Value;
			return info;
		}).ToArray();
	}

	public static void LoadLevel(string levelName)
	{
		isMessageQueueRunning = false;
		pausedByLoad = true;
		Application.LoadLevel(levelName);
	}

	/// <summary>
	/// This stub ignores group, unlike PUN, which puts the new views in that interest group. A
	/// prefab missing from Resources throws here, where PUN logs an error and returns null.
	/// </summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		GameObject prefab = (GameObject)Resources.Load(prefabName);
		int count = CountViews(prefab.transform);
		int[] ids = Enumerable.Range(0, count).Select(i => actor * 1000 + ++nextViewId).ToArray();
		GameObject go = Spawn(prefab, position, rotation.eulerAngles.z, ids, actor);
		if (!offline) client.Instantiate(prefabName, position.x, position.y, position.z, rotation.eulerAngles.z, ids);
		return go;
	}

	static int CountViews(Transform t)
	{
		return t.gameObject.GetComponents().OfType<PhotonView>().Count() + t.children.Sum(CountViews);
	}

	static GameObject Spawn(GameObject prefab, Vector3 position, float angle, int[] ids, int owner)
	{
		PhotonView.pendingIds = new Queue<int>(ids);
		PhotonView.pendingOwner = owner;
		try { return (GameObject)Object.Instantiate(prefab, position, Quaternion.Euler(0, 0, angle)); }
		finally { PhotonView.pendingIds = null; }
	}

	public static void Destroy(GameObject target)
	{
		if (target == null) { Debug.LogError("Failed to 'network-remove' GameObject because it's null."); return; }
		// A target with no PhotonView is still destroyed locally here, whereas PUN logs an error
		// and does not remove it.
		PhotonView view = target.GetComponent<PhotonView>();
		if (view != null && !offline) client?.Destroy(view.viewID);
		Object.Destroy(target);
	}

	internal static Dictionary<string, object> Plain(ExitGames.Client.Photon.Hashtable table)
	{
		return table == null ? new Dictionary<string, object>() : table.ToDictionary(p => p.Key.ToString(), p => p.Value);
	}

	internal static void SceneLoading()
	{
		nextSceneViewId = 0;
		foreach (var v in views.Where(v => !v.Value).ToArray()) views.Remove(v.Key);
	}
	internal static int NextSceneViewId() { return ++nextSceneViewId; }
	internal static void SceneLoaded()
	{
		if (pausedByLoad) { pausedByLoad = false; isMessageQueueRunning = true; }
	}

	/// <summary>The network step of a frame: callbacks and messages from the cloud.</summary>
	internal static void ReceiveMessages()
	{
		if (client == null) return;
		int pending = client.Pending;
		if (pingSent < 0) { pingSent = Time.time; client.Ping(pingSent); }
		for (int n = pending; n > 0 && isMessageQueueRunning && client != null; n--) Handle(client.Next());
	}

	static void Handle(object[] m)
	{
		switch ((string)m[0])
		{
			case "pong": networkingPeer.RoundTripTime = (int)((Time.time - (float)m[1]) * 1000); pingSent = -1; break;
			case "connected": Engine.Broadcast("OnConnectedToMaster"); break;
			case "lobby": Engine.Broadcast("OnJoinedLobby"); Engine.Broadcast("OnReceivedRoomListUpdate"); break;
			case "roomList": if (!client.InRoom) Engine.Broadcast("OnReceivedRoomListUpdate"); break;
			case "created": Engine.Broadcast("OnCreatedRoom"); break;
			case "createFailed": Engine.Broadcast("OnPhotonCreateRoomFailed"); break;
			case "joinFailed": Engine.Broadcast("OnPhotonJoinRoomFailed"); break;
			case "joined":
				room = new Room();
				UpdateRoom(m);
				Engine.Broadcast("OnJoinedRoom");
				break;
			case "props": if (room != null) UpdateRoom(m); break;
			case "playerJoined": Engine.Broadcast("OnPhotonPlayerConnected"); break;
			case "playerLeft":
				foreach (PhotonView v in views.Values.Where(v => v.ownerActor == (int)m[1]).ToArray()) Object.Destroy(v.gameObject);
				Engine.Broadcast("OnPhotonPlayerDisconnected", new PhotonPlayer { name = (string)m[2] });
				break;
			case "inst":
				GameObject prefab = (GameObject)Resources.Load((string)m[1]);
				Spawn(prefab, new Vector3((float)m[2], (float)m[3], (float)m[4]), (float)m[6], (int[])m[7], (int)m[5]);
				break;
			case "destroy": if (views.TryGetValue((int)m[1], out PhotonView gone) && gone) Object.Destroy(gone.gameObject); break;
			case "rpc":
				if (views.TryGetValue((int)m[1], out PhotonView target) && target) target.Execute((string)m[2], (object[])m[3]);
				else Debug.LogWarning("Received RPC \"" + m[2] + "\" for viewID " + m[1] + " but this PhotonView does not exist!");
				break;
			case "ser": if (views.TryGetValue((int)m[1], out PhotonView seen) && seen) seen.Read((object[])m[2]); break;
		}
	}

	static void UpdateRoom(object[] m)
	{
		room.name = (string)m[1];
		room.maxPlayers = (int)m[3];
		room.customProperties.Clear();
		foreach (var p in (Dictionary<string, object>)m[2]) room.customProperties[p.Key] = p.Value;
	}

	/// <summary>After Update: each owned view that observes something sends its state.</summary>
	internal static void SendSerialized()
	{
		if (client == null || !client.InRoom) return;
		foreach (PhotonView v in views.Values.ToArray())
			if (v && v.observed.Count > 0 && v.isMine && v.gameObject.activeInHierarchy) client.Serialize(v.viewID, v.Write());
	}
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

namespace ExitGames.Client.Photon
{
	/// <summary>Photon's Hashtable: a missing key reads as null.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { return TryGetValue(key, out object v) ? v : null; }
			set { base[key] = value; }
		}
	}
}
