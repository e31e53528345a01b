/*
 * Turns a particle system's emission on while a Tobii GazeAware component reports gaze focus and
 * off when focus leaves. OnEnable disables this component when eye tracking is not in use, Start
 * finds a GazeAware on the same object if none is assigned, and Update compares HasGazeFocus with
 * the triggered flag so Trigger and DeTrigger run once per change. With triggerOn_hasGaze false or
 * no GazeAware, Update does nothing.
 */
using Tobii.Gaming;
using UnityEngine;

public class GazeTrigger : MonoBehaviour
{
    public GazeAware gazeAware;
    public ParticleSystem onTrigger_particle;
    public bool triggerOn_hasGaze = true;
    bool triggered;

    protected void OnEnable()
    {
        if (!EyeXCheck.UsingEyeTracking())
        {
            // Checked only on enable, so tracking that becomes available later leaves this
            // component off until it is enabled again.
            enabled = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (!gazeAware)
        {
            gazeAware = GetComponent<GazeAware>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (triggered)
        {
            if (triggerOn_hasGaze)
            {
                if (gazeAware)
                {
                    if (!gazeAware.HasGazeFocus)
                    {
                        DeTrigger();
                    }
                    return;
                }
            }
        }
        else
        {
            if (triggerOn_hasGaze)
            {
                if (gazeAware)
                {
                    if (gazeAware.HasGazeFocus)
                    {
                        Trigger();
                    }
                    return;
                }
            }
        }
    }

    void Trigger()
    {
        triggered = true;

        if (onTrigger_particle)
        {
            // The emission module is a struct that writes through to its particle system, so
            // setting enabled on this local copy takes effect.
            var em = onTrigger_particle.emission;
            em.enabled = true;
        }
    }

    void DeTrigger()
    {
        triggered = false;
        if (onTrigger_particle)
        {
            var em = onTrigger_particle.emission;
            // Stopping emission leaves particles already emitted to finish their lifetime.
            em.enabled = false;
        }
    }
}
