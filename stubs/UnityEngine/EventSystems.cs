// Stand-in for Unity's UnityEngine.EventSystems: the pointer interfaces; the host delivers the events.
namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
