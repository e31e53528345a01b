/*
 * On press-down, sends this object's id to its parent as SM_Choice, without error if no receiver.
 */
using UnityEngine;

public class ClickChoiceEvent : MonoBehaviour
{

    public int id;

    void OnPress( bool isDown )
    {
        if ( isDown )
        {
            transform.parent.gameObject.SendMessage( "SM_Choice", id, SendMessageOptions.DontRequireReceiver );
        }
    }	
}
