/*
 * Keeps sets of GameObjects and Behaviours in step with whether eye tracking is in use, as
 * reported by EyeXCheck.UsingEyeTracking. Update compares that answer with the private enabled
 * flag and calls Enable or Disable only when the two differ, so each list is applied once per
 * change rather than every frame. Entries that are null or destroyed fail Unity's object check and
 * are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class EyeTrackingSetter : MonoBehaviour
{
    public bool destroyObjects;
    public List<GameObject> disableList = new List<GameObject>();
    public List<GameObject> enableList = new List<GameObject>();
    public List<Behaviour> behaviourDisableList = new List<Behaviour>();
    public List<Behaviour> behaviourEnableList = new List<Behaviour>();
    /// <summary>
    /// Starts false, so the first frame with eye tracking active runs Enable; if tracking is off
    /// from the start, Disable never runs and disableList objects keep their authored state.
    /// </summary>
    bool enabled = false;
    // Update is called once per frame
    void Update()
    {
        if (EyeXCheck.UsingEyeTracking())
        {
            if (!enabled)
            {
                Enable();
            }
        }
        else if (enabled)
        {
            Disable();
        }
    }

    void Enable()
    {
        enabled = true;
        for (int i = 0; i < enableList.Count; i++)
        {
            if (enableList[i])
            {
                enableList[i].SetActive(true);
            }
        }

        for (int i = 0; i < behaviourEnableList.Count; i++)
        {
            if (behaviourEnableList[i])
            {
                behaviourEnableList[i].enabled = true;
            }
        }
    }

    void Disable()
    {
        enabled = false;
        for (int i = 0; i < disableList.Count; i++)
        {
            if (disableList[i])
            {
                if (destroyObjects)
                {
                    // With destroyObjects set, objects are destroyed instead of hidden; destroyed
                    // entries then fail the null check on later passes and are skipped, so they
                    // cannot be brought back.
                    Destroy(disableList[i]);
                }
                else
                {
                    disableList[i].SetActive(false);
                }
            }
        }

        for (int i = 0; i < behaviourDisableList.Count; i++)
        {
            if (behaviourDisableList[i])
            {
                behaviourDisableList[i].enabled = false;
            }
        }
    }
}
