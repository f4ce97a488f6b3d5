/*
 * Abstract MonoBehaviour base requiring subclasses to implement enter and exit scene callbacks.
 */
using UnityEngine;

public abstract class RootSceneBase : MonoBehaviour {
  public abstract void OnEnterScene();
  public abstract void OnExitScene();
}
