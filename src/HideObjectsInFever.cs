/*
 * Listens to the fever manager. When a fever starts, it deactivates every listed object and the
 * object found for each tag, and records the tagged ones. When the fever finishes, it reactivates
 * the listed objects and the recorded ones.
 */
using UnityEngine;

/// <summary>
/// フィーバー中にオブジェクトを非表示にします。
/// </summary>
public class HideObjectsInFever : MonoBehaviour
{
  public FeverManager feverManager;

  public GameObject[] objects;

  public string[] tags;

  System.Collections.Generic.List<GameObject> _hiddenByTag = new System.Collections.Generic.List<GameObject>();

  void Awake()
  {
    feverManager.feverStarted += OnFeverStarted;
    feverManager.feverFinished += OnFeverFinished;
  }

  void OnFeverStarted(object sender, System.EventArgs e)
  {
    // The listed objects are switched off here and switched back on at fever end, whatever their
    // state was before.
    foreach (var go in objects)
      go.SetActive(false);
    foreach (var tag in tags)
    {
      // FindWithTag does not find inactive objects, so those hidden here are kept for fever end.
      var go = GameObject.FindWithTag(tag);
      if (go)
      {
        go.SetActive(false);
        _hiddenByTag.Add(go);
      }
    }
  }

  void OnFeverFinished(object sender, System.EventArgs e)
  {
    foreach (var go in objects)
      go.SetActive(true);
    foreach (var go in _hiddenByTag)
      go.SetActive(true);
    // Cleared so the next fever records its own tagged objects and none of them is reactivated
    // twice.
    _hiddenByTag.Clear();
  }
}
