/*
 * Keeps a flag that is true while the pointer is over this UI element, set by the enter and exit
 * events. It is reset on Awake and again when the component is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseIsOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	public bool pointerInMenu;

	public void OnPointerEnter (PointerEventData data) {
		pointerInMenu = true;
	}

	public void OnPointerExit (PointerEventData data) {
		pointerInMenu = false;
	}

	void OnDisable () {
		pointerInMenu = false; // override last state when disabled.
	}
	void Awake () {
		
		pointerInMenu = false;
	}
}
