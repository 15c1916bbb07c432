// Stand-in for the Unity engine (host program): the UnityEngine.EventSystems handler interfaces
// (the host sends no input events).
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public class PointerEventData
	{
	}
}
