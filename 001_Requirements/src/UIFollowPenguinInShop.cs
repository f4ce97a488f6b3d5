/*
 * Keeps this UI element horizontally aligned with a 3D target. Every LateUpdate, the target is
 * projected through Camera.main to viewport space and back out through the UI layer's camera, and
 * only the x coordinate is applied.
 */
using UnityEngine;

public class UIFollowPenguinInShop : MonoBehaviour {

    public Transform target;
    
    private Transform thisTransform;
    private Camera uiCamera;
    private Vector3 newPosition;

    void Start(){

        uiCamera = NGUITools.FindCameraForLayer(gameObject.transform.gameObject.layer);
        thisTransform = transform;
        // The starting position supplies the y and z that LateUpdate keeps.
        newPosition = thisTransform.position;
    }

    void LateUpdate()
    {

        newPosition.x = WorldToPointOnCamera(target.position, uiCamera).x ;
        thisTransform.position = newPosition;

    }

    Vector3 WorldToPointOnCamera(Vector3 position, Camera camera)
    {
        Vector3 viewPortPos = Camera.main.WorldToViewportPoint(position);
        viewPortPos.z = 0;
        viewPortPos = camera.ViewportToWorldPoint(viewPortPos);
        return viewPortPos;
    }
}
