/*
 * Swaps two behaviours while the pointer is over this UI element: behaviour is switched on and
 * altBehaviour off. Leaving the element or disabling this component restores the opposite state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnMouseEnterExit_SetEnable : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	public Behaviour behaviour;
	public Behaviour altBehaviour;
	public bool pointerInMenu;

	public void OnPointerEnter (PointerEventData data) {
		pointerInMenu = true;
		behaviour.enabled = true;
		altBehaviour.enabled = false;
	}

	public void OnPointerExit (PointerEventData data) {
		pointerInMenu = false;
		behaviour.enabled = false;
		altBehaviour.enabled = true;
	}

	void OnDisable () {
		pointerInMenu = false; // override last state when disabled.
		// Both references must be assigned, because every handler writes to them without a null
		// check.
		behaviour.enabled = false;
		altBehaviour.enabled = true;
	}
}
