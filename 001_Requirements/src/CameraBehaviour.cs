/*
 * Makes the camera behaviours on one GameObject mutually exclusive. Each one caches its sibling
 * CameraBehaviour components and starts disabled. Enabling one disables all the others.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{
    private CameraBehaviour[] cameraBehaviours;

    public virtual void Awake()
    {
        // Subclass overrides of Awake call this first, which fills the array that OnEnable
        // iterates.
        cameraBehaviours = GetComponents<CameraBehaviour>();
        // Every camera starts off, and one is switched on later by setting enabled.
        enabled = false;
    }

    public virtual void OnEnable()
    {
        foreach (CameraBehaviour cameraBehaviour in cameraBehaviours)
        {
            if (cameraBehaviour != this)
            {
                cameraBehaviour.enabled = false;
            }
        }
    }
}
