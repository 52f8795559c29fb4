/*
 * Switches a state manager from Idle to Lonely after a random wait of 10 to 30 seconds. The timer
 * starts in Start. Update checks each frame and passes the configured animation name, when there
 * is one, as a parameter.
 */
using UnityEngine;
using System.Collections;

public class LonelyTimer : MonoBehaviour
{
    #region Public variables

    public StateManager stateManager;
    public string animationName;

    #endregion

    private CountDownTimer _timer = new CountDownTimer();

    #region Accessors

    public bool isLonely
    {
        get { return _timer.isZero; }
    }

    #endregion

    #region Methods

    public void Restart()
    {
        // Callers use this to restart the wait, for example after an interaction.
        _timer.Restart(UnityEngine.Random.Range(10f, 30f));
    }

    #endregion

    #region Unity interface

    void Start()
    {
        Restart();
    }

    void Update()
    {
        // Only Idle can lead to Lonely. The timer stays at zero until Restart is called, so
        // returning to Idle without a restart goes straight back to Lonely.
        if (stateManager.currentStateName == "Idle" && isLonely)
        {
            var parameters = new Hashtable();
            // The key is left out when no name is set, so the Lonely state uses its own default
            // animation.
            if (!string.IsNullOrEmpty(animationName))
            {
                parameters.Add("animation", animationName);
            }

            stateManager.ChangeState("Lonely", parameters);
        }
    }

    #endregion
}
