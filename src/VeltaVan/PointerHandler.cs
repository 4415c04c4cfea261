using UnityEngine.EventSystems;

namespace VeltaVan
{
    /// <summary>
    /// A pointer event passed on from a UI slot.
    /// </summary>
    public delegate void PointerHandler(PointerEventData eventData);
}
