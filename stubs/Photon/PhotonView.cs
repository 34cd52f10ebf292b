// Stand-in for PUN's PhotonView: a view id shared by every device, ownership, RPCs and the
// observed Transform or components sent with OnPhotonSerializeView.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class PhotonView : UnityEngine.MonoBehaviour
{
	internal static Queue<int> pendingIds;
	internal static int pendingOwner;

	public int viewID;
	/// <summary>The actor that instantiated it; 0 for a scene view, which the master client controls.</summary>
	internal int ownerActor;
	/// <summary>What the owner sends: this object's Transform and/or components with OnPhotonSerializeView.</summary>
	public List<Component> observed = new List<Component>();

	public bool isMine
	{
		get { return PhotonNetwork.offlineMode || (ownerActor == 0 ? PhotonNetwork.isMasterClient : ownerActor == PhotonNetwork.actor); }
	}

	internal override void EngineCreated()
	{
		if (pendingIds != null && pendingIds.Count > 0) { viewID = pendingIds.Dequeue(); ownerActor = pendingOwner; }
		else { viewID = PhotonNetwork.NextSceneViewId(); ownerActor = 0; }
		PhotonNetwork.views[viewID] = this;
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		// Sent before it runs here, so RPCs that it sends in turn reach the others after it.
		bool master = PhotonNetwork.isMasterClient;
		if (!PhotonNetwork.offlineMode && PhotonNetwork.client != null)
		{
			if (target != PhotonTargets.MasterClient) PhotonNetwork.client.Rpc(viewID, methodName, parameters, 0);
			else if (!master) PhotonNetwork.client.Rpc(viewID, methodName, parameters, 1);
		}
		if (target == PhotonTargets.All || (target == PhotonTargets.MasterClient && master)) Execute(methodName, parameters);
	}

	internal void Execute(string methodName, object[] parameters)
	{
		bool found = false;
		foreach (UnityEngine.MonoBehaviour b in gameObject.GetComponents().OfType<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = Engine.FindMethod(b.GetType(), methodName);
			if (m == null || !m.IsDefined(typeof(PunRPC), false)) continue;
			found = true;
			Engine.Call(b, m, parameters);
		}
		if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute!");
	}

	internal object[] Write()
	{
		var stream = new PhotonStream { isWriting = true };
		foreach (Component c in observed) Serialize(c, stream);
		return stream.data.ToArray();
	}

	internal void Read(object[] data)
	{
		var stream = new PhotonStream { isWriting = false };
		stream.data.AddRange(data);
		foreach (Component c in observed) Serialize(c, stream);
	}

	void Serialize(Component c, PhotonStream stream)
	{
		if (c is Transform t)
		{
			if (stream.isWriting)
			{
				stream.SendNext(t.position.x); stream.SendNext(t.position.y); stream.SendNext(t.position.z);
				stream.SendNext(t.rotation.eulerAngles.z);
			}
			else
			{
				t.position = new Vector3((float)stream.ReceiveNext(), (float)stream.ReceiveNext(), (float)stream.ReceiveNext());
				t.rotation = Quaternion.Euler(0, 0, (float)stream.ReceiveNext());
			}
			return;
		}
		MethodInfo m = Engine.FindMethod(c.GetType(), "OnPhotonSerializeView");
		if (m != null) Engine.Call(c, m, new object[] { stream, new PhotonMessageInfo() });
	}
}
