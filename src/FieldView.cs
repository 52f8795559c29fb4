/*
 * On Awake, instantiates the Field Background prefab as a child at unit local scale.
 */
using UnityEngine;

public class FieldView : MonoBehaviour
{
    private void Awake()
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("Field Background", typeof(GameObject)));
        go.transform.parent = transform;
        go.transform.localScale = Vector3.one;
    }
}
