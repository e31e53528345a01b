/*
 * At Start, this optionally wipes the stored bindings, then registers the game's default action
 * bindings and builds the two mouse-look axes from them.
 */
using UnityEngine;

public class cInputStart : MonoBehaviour
{
    public bool Debug_Clear;
    void Start()
    {
        // Debug_Clear is an inspector toggle; when it is set, cInput.Clear runs before any
        // defaults are registered.
        if (Debug_Clear)
        {
            cInput.Clear();
        }
        // These two settings are applied before any SetKey call below.
        cInput.allowDuplicates = false;
        cInput.ForbidKey("Mouse0");
        cInput.SetKey("MoveForward", "W", "UpArrow");
        cInput.SetKey("MoveBack", "S", "DownArrow");
        cInput.SetKey("TurnLeft", "A", "LeftArrow");
        cInput.SetKey("TurnRight", "D", "RightArrow");
        cInput.SetKey("StrafeLeft", "Q");
        cInput.SetKey("StrafeRight", "E");
        cInput.SetKey("Wait", "P");
        cInput.SetKey("CharacterMenu", "C");
        cInput.SetKey("Center Camera", "Z");
        cInput.SetKey("InventoryMenu", "B");
        cInput.SetKey("AbilityMenu", "L");
        cInput.SetKey("InfoMenu", "I");
        cInput.SetKey("MiniMap", "M");
        cInput.SetKey("Flashlight", "F");
        cInput.SetKey("Free Look", "Mouse1");
        cInput.SetKey("EyeX", "Space");
        cInput.SetKey("ESC", "Escape");
        cInput.SetKey("Interact", "Mouse0");
        cInput.SetKey("MouselookUp", "Mouse Up");
        cInput.SetKey("MouselookDown", "Mouse Down");
        cInput.SetKey("MouselookLeft", "Mouse Left");
        cInput.SetKey("MouselookRight", "Mouse Right");
        // Mouse Y pairs MouselookDown with MouselookUp, and Mouse X pairs MouselookLeft with
        // MouselookRight; both axes get the same three numbers.
        cInput.SetAxis("Mouse Y", "MouselookDown", "MouselookUp", 5, .5f, 0.001f);
        cInput.SetAxis("Mouse X", "MouselookLeft", "MouselookRight", 5, .5f, 0.001f);
    }
}
