/*
 * Reports whether the first touch is over a UI object; needs at least one active touch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZaltaRex.UI {
    public static class TouchUGUI {
        public static bool IsTouch() {
            return EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
        }
    }
}
