using UnityEngine;
using Tobii.Gaming;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Gaze-driven wrapper for a Unity button or EventTrigger. Update runs the gaze checks in order:
/// the Tobii-named script, then GazeAware, then CleanUI. An early return in one source skips the
/// sources after it for that frame.
/// </summary>
public class ActivatableButton : MonoBehaviour
{
	//Unity's button component
	public UnityEngine.UI.Button button;
	//Unity's triggers
	public UnityEngine.EventSystems.EventTrigger trigger; //manually assigned
	
	//other methods for gaze-aware selection
	public Tobii.Gaming.GazeAware gazeAware;
	public CleanUI cleanUi;
	public EyeTracking_GazeAware etgw; //basic gaze-aware support
	
	public bool allowDuringEyeLock = false;
		//does the button get actived/deactivated during eyelock?
	
	
	//seconds before button is activated once focused
	public float delay = 0.2f;
	//seconds before button is deactivated once unfocused
	public float deactivateDelay = 0.1f;
	
	public bool callEnter = true;
	public bool callExit = true;
	public bool callClick = true;
	
	public bool isBeingLookedAt = false;
	public ActivatableButtonControl abc;
	
	private float gazeTimer = 0.0f;
	private float dGazeTimer = 0.0f;
	
	public bool onlyShowWhenKeyIsDown = false;
	
	public bool ignoreDuringEvent = true;
	
	public bool autoGet_EventTrigger = false;
	
	public bool combatButton = false;				//ignored unless combat mode?
	
	protected void OnEnable()
	{
		//grab Eye-tracking GazeAware script if present
		if(!etgw)
		{
			etgw = this.gameObject.GetComponent<EyeTracking_GazeAware>();
		}
		if(autoGet_EventTrigger && !trigger)
		{
			trigger = this.gameObject.GetComponent<UnityEngine.EventSystems.EventTrigger>();
		}
	}
	
	public void GainFocus()
	{
		// The combat preference only blocks focus when the key exists and is not 1. A missing key
		// lets combat buttons take focus.
		if(combatButton && PlayerPrefs.HasKey("PREF_EYEX_combat") && PlayerPrefs.GetInt("PREF_EYEX_combat") != 1)
		{
			return;
		}
		
		this.gazeTimer = 0.0f;
		this.isBeingLookedAt = true;
		
		if(this.callEnter)
		{
			if(this.button)
			{
				// A null event data is passed because no real pointer exists. Receivers must
				// tolerate a null PointerEventData.
				this.button.OnPointerEnter(null);
			}
			if(this.trigger)
			{
				this.trigger.OnPointerEnter(null);
			}
		}
	}
	
	public void LoseFocus()
	{
		// Resetting the exit timer here means a later focus starts its deactivate countdown from
		// zero.
		this.dGazeTimer = 0.0f;
		this.isBeingLookedAt = false;
		
		if(this.callExit)
		{
			if(this.button)
			{
				this.button.OnPointerExit(null);
			}
			if(this.trigger)
			{
				this.trigger.OnPointerExit(null);
			}
		}
	}
	
	void TriggerInteraction()
	{
		if(this.callClick)
		{
			if(this.button && this.button.interactable)
			{
				// onClick is invoked directly, so the button's interactable flag is checked
				// here.
				this.button.onClick.Invoke();
			}
			if(this.trigger)
			{
				//note! this only calls the CLICK events, not pointer enter and exit!
				this.trigger.OnPointerClick(null);
			}
		}
	}
	
	void Update()
	{
		//if not usingEyeTracking, can safely ignore everything
		if(!EyeXCheck.UsingEyeTracking())
		{
			if(this.isBeingLookedAt)
			{
				// Dropping focus when eye tracking turns off keeps hover visuals from sticking.
				this.LoseFocus();
			}
			return;
		}
		
		if(EyeXCheck.GetEyeXLock() && !allowDuringEyeLock)
		{
			//if looked at during eyelock, need to lose focus
			if(this.isBeingLookedAt)
			{
				this.LoseFocus();
			}
			
			//nothing past this point gets accomplished during an eyelock
			return;
		}
		
		//if this relies on button down to be accessed...
		if(this.onlyShowWhenKeyIsDown)
		{
			//not pressed and not just released, exit
			if(!cInput.GetKey("EyeX") && !cInput.GetKeyUp("EyeX"))
			{
				return;
			}
			if(cInput.GetKeyUp("EyeX"))
			{
				//key is up, and every thing else has passed.
				if(abc)
				{
					// With a control, releasing the key clears its focused button rather than just
					// this one.
					abc.StealFocus();
				}
				else
				{
					this.LoseFocus();
				}
				
				return;
			}
			else
			{
				// While the key is held, one existing target blocks new gaze targeting for the
				// whole group.
				if(abc && abc.HasTarget())
				{
					//there is already a target, and it was not canceled.
					return;
				}
			}
		}
		
		//basic EyeTracking_GazeAware
		if(this.etgw)
		{
			//Already being looked at
			if(this.isBeingLookedAt)
			{
				// Under a control, gaze loss never unfocuses this button. Focus only moves when
				// the control picks another target or steals focus.
				if(!abc)
				{
					if(!this.etgw.hasGaze)
					{
						//button is not being gazed at
						if(this.dGazeTimer < this.deactivateDelay)
						{
							// With the 0.1 s default at 60 fps, about 6 frames without gaze pass
							// before LoseFocus runs.
							this.dGazeTimer += Time.deltaTime;
							return;
						}
						else
						{
							this.LoseFocus();
						}
						return;
					}
					else
					{
						//button is still being looked at
						this.dGazeTimer = 0.0f;
					}
				}
				
				if(cInput.GetKeyUp("EyeX"))
				{
					// The press is swallowed during a player event when ignoreDuringEvent is set.
					// It does not fire later.
					if(this.ignoreDuringEvent && PlayerStatus.IsInEvent())
					{
						return;
					}
					else
					{
						this.TriggerInteraction();
					}
				}
			}
			else
			{
				//new focus?
				if(this.etgw.hasGaze)
				{
					//has the gaze on this long enough to count?
					if(this.gazeTimer < this.delay)
					{
						// With the 0.2 s default at 60 fps, gaze must hold for about 12 frames
						// before the button focuses.
						this.gazeTimer += Time.deltaTime;
						return;
					}
					else
					{	
						//Activate this button if allowed, otherwise tell the control to update it's target
						if(abc)
						{
							// The control decides whether this button gets focus. It calls
							// GainFocus itself and may refuse.
							abc.NewTarget(this);
							return;
						}
						else
						{
							this.GainFocus();
						}
					}
				}
				else //no gaze on this, no focus
				{
					this.gazeTimer = 0.0f;
				}
			}
		}
		
		//Gaze-Aware
		if(this.gazeAware)
		{
			//Already being looked at
			if(this.isBeingLookedAt)
			{
				
				if(!abc)
				{
					if(!this.gazeAware.HasGazeFocus)
					{
						//button is not being gazed at
						if(this.dGazeTimer < this.deactivateDelay)
						{
							this.dGazeTimer += Time.deltaTime;
							return;
						}
						else
						{
							this.LoseFocus();
						}
						return;
					}
					else
					{
						//button is still being looked at
						this.dGazeTimer = 0.0f;
					}
				}
				
				if(cInput.GetKeyUp("EyeX"))
				{
					if(this.ignoreDuringEvent && PlayerStatus.IsInEvent())
					{
						return;
					}
					else
					{
						this.TriggerInteraction();
					}
				}
			}
			else
			{
				//new focus?
				if(this.gazeAware.HasGazeFocus)
				{
					//has the gaze on this long enough to count?
					if(this.gazeTimer < this.delay)
					{
						this.gazeTimer += Time.deltaTime;
						return;
					}
					else
					{	
						//Activate this button if allowed, otherwise tell the control to update it's target
						if(abc)
						{
							abc.NewTarget(this);
							return;
						}
						else
						{
							this.GainFocus();
						}
					}
				}
				else //no gaze on this, no focus
				{
					this.gazeTimer = 0.0f;
				}
			}
		}
		
		//CleanUI
		if(this.cleanUi)
		{
			//Already being looked at
			if(this.isBeingLookedAt)
			{
				if(!abc)
				{
					if(!this.cleanUi.HasFocus)
					{
						//button is not being gazed at
						if(this.dGazeTimer < this.deactivateDelay)
						{
							this.dGazeTimer += Time.deltaTime;
							return;
						}
						else
						{
							this.LoseFocus();
						}
						return;
					}
					else
					{
						//button is still being looked at
						this.dGazeTimer = 0.0f;
					}
				}
				
				if(cInput.GetKeyUp("EyeX"))
				{
					if(this.ignoreDuringEvent && PlayerStatus.IsInEvent())
					{
						return;
					}
					else
					{
						this.TriggerInteraction();
					}
				}
			}
			else
			{
				//new focus?
				if(this.cleanUi.HasFocus)
				{
					//has the gaze on this long enough to count?
					if(this.gazeTimer < this.delay)
					{
						this.gazeTimer += Time.deltaTime;
						return;
					}
					else
					{	
						//Activate this button if allowed, otherwise tell the control to update it's target
						if(abc)
						{
							abc.NewTarget(this);
							return;
						}
						else
						{
							this.GainFocus();
						}
					}
				}
				else //no gaze on this, no focus
				{
					this.gazeTimer = 0.0f;
				}
			}
		}
	}
}
