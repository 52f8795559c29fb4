/*
 * On entry, this state plays the wake-up animation, unsquashes the character, and schedules a
 * switch back to Idle after one second. It also spawns five hearts, grants 10 money, saves, shows
 * an effect and plays a sound. Its EventScheduler is added in Awake, so OnEnter and OnExit depend
 * on Awake having run first. Leaving the state early cancels whatever is still pending, which can
 * include the Idle switch and any remaining hearts.
 */
using System;
using System.Collections;
using UnityEngine;


public class CharacterWakeUpState : MonoBehaviour, IState {
    private EventScheduler _scheduler;

    public CharacterWakeUpState() {}

    /// <summary>
    /// Looked up on every access rather than stored, so it follows whatever character is currently
    /// cached.
    /// </summary>
    private static Character character {
        get { return Character.finder.cached; }
    }

    public void OnEnter(Hashtable parameters) {
        // 起床します
        character.animator.PlayAnimation("WakeUp", 1f);

        // 正面を向きます
        character.squasher.Unsquash(0.5f);

        // 一定時間経ったら通常状態に戻ります
        _scheduler.ScheduleEvent(() => {
            character.ai.stateManager.ChangeState("Idle", null);
        }, 1f);

        // ハートを出します
        for (var i = 0; i < 5; i++) {
            // The delay is computed when scheduling, so the hearts appear at 0, 0.1, 0.2, 0.3 and
            // 0.4 seconds.
            _scheduler.ScheduleEvent(() => {
                CreateHeart();
            }, 0.1f * i);
        }
        
        // ごほうびを与えます
        DataFinder.Cached<ICountableItemsData>().Money().Acquire(10);
        SaveManager.finder.cached.Save();
        character.GetComponent<PPEffectCreator>().CreateEffect(10);

        // 効果音を再生します
        var SE = (GameObject)Instantiate(Resources.Load("SE/Delighted Sound", typeof(GameObject)));
        Destroy(SE, SE.audio.clip.length);
    }

    public void OnExit() {
        // 待機中ならイベントをキャンセルします
        _scheduler.CancelAllEvents();
        
        // 正面を向きます
        character.squasher.Abort(true);

        // 立ち絵を戻します
        character.animator.PlayAnimation("Idle", 1f);
    }

    private void Awake() {
        // One scheduler per GameObject, shared by OnEnter for scheduling and OnExit for
        // cancelling.
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }

    private void CreateHeart() {
        GameObject heart = (GameObject)Instantiate(Resources.Load("Heart", typeof(GameObject)));
        var scale = UnityEngine.Random.Range(0.5f, 1f);
        heart.transform.parent = UIRoot.list[0].transform;
        heart.transform.position = character.transform.position + Vector3.up * 0.2f;
        heart.transform.localScale = new Vector3(scale, scale, 1f);
    }
}
