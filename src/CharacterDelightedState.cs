/*
 * Celebration state. On entry it spawns five hearts one after another, pays 10 money, saves the
 * game and shows a +10 PP popup. Leaving the state cancels any hearts not yet spawned.
 */
using UnityEngine;
using System.Collections;

public class CharacterDelightedState : MonoBehaviour, IState
{
    private static Character character { get { return Character.finder.cached; } }

    private EventScheduler _scheduler;

    public void OnEnter(Hashtable parameters)
    {
        for (int i = 0; i < 5; i++)
        {
            // Delays are 0.1 × i, so the hearts appear at 0, 0.1, 0.2, 0.3 and 0.4 seconds.
            _scheduler.ScheduleEvent(() => CreateHeart(), 0.1f * i);
        }

        DataFinder.Cached<ICountableItemsData>().Money().Acquire(10);
        // Saves straight after the award, so the payment is kept even if the state is left early.
        SaveManager.finder.cached.Save();
        character.GetComponent<PPEffectCreator>().CreateEffect(10);
    }

    public void OnExit()
    {
        // Cancels hearts still pending, so none appear after the state has ended.
        _scheduler.CancelAllEvents();
    }

    void Awake()
    {
        // The scheduler is added in Awake, so it exists before any OnEnter call uses it.
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }

    private void CreateHeart()
    {
        var heart = (GameObject)Instantiate(Resources.Load("Heart", typeof(GameObject)));
        var scale = UnityEngine.Random.Range(0.5f, 1.0f);
        heart.transform.parent = UIRoot.list[0].transform;
        // The heart appears 0.2 world units above the character and gets a random uniform scale
        // between 0.5 and 1.
        heart.transform.position = character.transform.position + Vector3.up * 0.2f;
        heart.transform.localScale = new Vector3(scale, scale, 1);
    }
}
