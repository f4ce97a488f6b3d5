/*
 * Each time the object is enabled, it scales up from 0.1 to its current scale over time using
 * easeType. On disable, iTween.Stop ends every tween on the object, so an unfinished scale does
 * not continue.
 */
using UnityEngine;

public class EnableScaleEffect : MonoBehaviour 
{
    public float time = 0.75f;
    public iTween.EaseType easeType = iTween.EaseType.easeOutElastic;

    void OnEnable()
    {
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.1f, 0.1f, 0.1f), "time", time, "easetype", easeType));
    }

    void OnDisable()
    {
        iTween.Stop(gameObject);
    }
}
