/*
 * Bobs three sprites up and down on one shared sine wave with a 10-unit amplitude, each later
 * sprite phase-shifted by a further tenth of pi.
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
    public UISprite main;
    public UISprite sub1;
    public UISprite sub2;
    public StateManager iconStateManager;

    private void Update()
    {
        // Pi radians per second gives one full bob every two seconds.
        float theta = Mathf.PI * Time.time;
        main.transform.localPosition = new Vector3(0, Mathf.Sin(theta) * 10.0f, 0);
        sub1.transform.localPosition = new Vector3(0, Mathf.Sin(theta + Mathf.PI * 0.1f) * 10.0f, 0);
        sub2.transform.localPosition = new Vector3(0, Mathf.Sin(theta + Mathf.PI * 0.2f) * 10.0f, 0);
    }
}
