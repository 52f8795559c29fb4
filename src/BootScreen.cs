/*
 * Sets up timing at startup. It fixes the target frame rate at 60 and attaches an EventScheduler
 * whose clock reads the frame count, and then starts the tutorial in Start.
 */
using UnityEngine;

public class BootScreen : MonoBehaviour
{
    private EventScheduler _scheduler;

    private void Awake()
    {
        // 60 FPS に固定する。
        // ※初回起動時でなおかつ FPS の高いガチャを引いたときにカクカクするから。
        Application.targetFrameRate = 60;

        _scheduler = this.gameObject.AddComponent<EventScheduler>();

        // フレームカウントを時間に使う。
        _scheduler.time = () => Time.frameCount;
    }

    private void Start()
    {
        GameObject.Find("Tutorial Manager").GetComponent<TutorialManager>().StartTutorial();
    }
}
