/*
 * Creates a "+N PP" label under the first UI root, at a given position or just above this object.
 */
using UnityEngine;

public class PPEffectCreator : MonoBehaviour
{
    public void CreateEffect(int pp, Vector3? position = null)
    {
        var effect = (UILabel)Instantiate(Resources.Load("PP Effect", typeof(UILabel)));
        effect.transform.parent = UIRoot.list[0].transform;
        // With no position given, the label appears 0.28 world units above this object.
        effect.transform.position = position.HasValue ? position.Value : (transform.position + Vector3.up * 0.28f);
        // Reset after parenting, so the label isn't scaled by the UI root's transform.
        effect.transform.localScale = Vector3.one;
        effect.text = string.Format("+{0}PP", pp);
    }
}
