/*
 * Turns Unity EventSystem pointer down and up events on this object into two parameterless events.
 * PlayerGarageScreenView uses these to know when the scroll area is held.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Project.Scripts.Views.PageViews
{
    public class TapEventsHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public event Action OnPointerDownEvent;
        public event Action OnPointerUpEvent;

        public TapEventsHandler()
        {
            // Empty delegates let the raises below run without a null check when nothing is
            // subscribed.
            OnPointerDownEvent = delegate { };
            OnPointerUpEvent = delegate { };
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            OnPointerDownEvent();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            OnPointerUpEvent();
        }
    }
}
