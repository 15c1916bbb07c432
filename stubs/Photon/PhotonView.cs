// Stand-in for Photon (PUN classic): the PhotonView of a networked object. Nothing is networked;
// a view is this client's when the game is offline or this client instantiated its object.
using UnityEngine;

public class PhotonView : MonoBehaviour
{
	internal bool instantiatedHere;

	public bool isMine
	{
		get { return PhotonNetwork.offlineMode || instantiatedHere; }
	}
}
