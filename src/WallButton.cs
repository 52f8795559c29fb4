/*
 * Opens an external web page in the browser when this object is clicked.
 */
using UnityEngine;

public class WallButton : MonoBehaviour {
    void OnClick() {
        Application.OpenURL("http://miveno.example/works.html");
    }
}
