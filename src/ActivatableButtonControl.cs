using UnityEngine;

/// <summary>
/// Keeps at most one focused child button at a time. It can also clear focus in other controls
/// listed in stealFocusFrom.
/// </summary>
public class ActivatableButtonControl : MonoBehaviour
{
	private ActivatableButton[] myButtons;
	
	private ActivatableButton target;
		//think of this as the collider*. if no targe is present,
		//buttons cannot be targeted. one target at most is present
		//at a time
		//*(note, every button still needs to be rendered
		//but their update() is turned off by their control)
	
	public bool stealFocusOnEnable = true;
	public bool clearFocusOnDisable = true;
	
	public ActivatableButtonControl[] stealFocusFrom;
	
	public bool disableIfUnused = false;
		//if not using eye-tracking, disable this object
	
	public bool isCombat = false;					//ignored unless combat mode?
	
	private void Awake()
	{
		GetButtons();
	}
	
	public bool HasTarget()
	{
		if(this.target == null)
		{
			return false;
		}
		return true;
	}
	
	private void GetButtons()
	{
		//find button components of all child buttons.
		myButtons = this.GetComponentsInChildren<ActivatableButton>(true);
		
		//give them a pointer to this control script
		for(int i = 0; i < myButtons.Length; i++)
		{
			if(myButtons[i])
			{
				// Children are linked to this control on every enable, so buttons added later are
				// picked up too.
				myButtons[i].abc = this;
			}
		}
	}
	
	public void OnEnable()
	{
		if(!EyeXCheck.UsingEyeTracking() && this.disableIfUnused)
		{
			// Deactivating inside OnEnable triggers OnDisable. That can clear an existing target
			// first.
			this.gameObject.SetActive(false);
			return;
		}
		
		GetButtons();
		
		//inform other control centers to release focus
		if(this.stealFocusOnEnable && this.stealFocusFrom != null && this.stealFocusFrom.Length > 0)
		{
			for(int i = 0; i < stealFocusFrom.Length; i++)
			{
				if(stealFocusFrom[i])
				{
					stealFocusFrom[i].StealFocus();
				}
			}
		}
	}
	
	private void OnDisable()
	{
		if(this.clearFocusOnDisable && target)
		{
			target.LoseFocus();
			target = null;
		}
	}
	
	public void StealFocus()
	{
		if(target)
		{
			target.LoseFocus();
			target = null;
		}
	}
	
	public void NewTarget(ActivatableButton newTarget)
	{
		// Like the per-button check, this applies to combat controls only.
		if(isCombat && PlayerPrefs.HasKey("PREF_EYEX_combat") && PlayerPrefs.GetInt("PREF_EYEX_combat") != 1)
		{
			return;
		}
		
		if(target)
		{
			// The old target loses focus before the new one gains it, so two buttons are never
			// focused together.
			target.LoseFocus();
		}
		target = newTarget;
		target.GainFocus();
		
		//inform other control centers to release focus
		if(this.stealFocusFrom != null && this.stealFocusFrom.Length > 0)
		{
			for(int i = 0; i < stealFocusFrom.Length; i++)
			{
				if(stealFocusFrom[i])
				{
					stealFocusFrom[i].StealFocus();
				}
			}
		}
	}
}
