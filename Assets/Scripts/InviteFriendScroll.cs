/*
 * Calls RewardCenterScreen.ScrollUp whenever a drag on this object ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InviteFriendScroll : MonoBehaviour, IEndDragHandler, IEventSystemHandler
{
	public RewardCenterScreen rs;

	public void OnEndDrag(PointerEventData data)
	{
		this.rs.ScrollUp();
	}
}
