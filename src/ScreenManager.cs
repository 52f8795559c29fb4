/*
 * Switches screens as states of a StateManager that Awake adds to this object. Awake builds one
 * empty child per prefab under Resources/Screens and then starts at Boot. The GoTo helpers name
 * fixed screens, and GoTo returns that screen's ScreenState, or null when ChangeState gives no
 * object. Every state change unloads unused assets.
 */
using System.Linq;
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<ScreenManager> finder = new ComponentFinderWithTag<ScreenManager>("ScreenManager");

    private StateManager _stateManager;

    public StateManager stateManager
    {
        get
        {
            return _stateManager;
        }
    }

    public ScreenState GetState(string screenName)
    {
        return _stateManager.GetState(screenName).GetComponent<ScreenState>();
    }

    public ScreenState GoTo(string view)
    {
        GameObject screenObject = _stateManager.ChangeState(view);
        if (screenObject)
        {
            return screenObject.GetComponent<ScreenState>();
        }
        return null;
    }

    public void GoToLastView()
    {
        GoTo(_stateManager.lastStateName);
    }

    public void GoToCage()
    {
        GoTo("Home");
    }

    public void GoToField()
    {
        GoTo("Field");
    }

    public void GoToShop()
    {
        GoTo("Shop");
    }

    public void GoToCageItems()
    {
        GoTo("CageItems");
    }

    public void GoToCageBackgrounds()
    {
        GoTo("CageBackgrounds");
    }

    public void GoToFlowerFoods()
    {
        GoTo("PurchasableItems");
    }

    public void GoToHamsterCollectionView()
    {
        GoTo("CharacterCollection");
    }

    public void GoToHamsterDetail()
    {
        GoTo("CharacterDetail");
    }

    public void GoToConfig()
    {
        GoTo("Config");
    }

    private void Awake()
    {
        _stateManager = gameObject.AddComponent<StateManager>();
        // Children only take the prefab names and get a ScreenState; the prefabs themselves are
        // not instantiated here.
        _stateManager.states = Resources.LoadAll("Screens", typeof(GameObject)).Select(delegate(Object scr)
        {
            GameObject go = new GameObject(scr.name);
            go.AddComponent<ScreenState>();
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            return go;
        }).ToArray();
        // Subscribed before changing to Boot, so that first change also triggers the unload.
        _stateManager.stateChanged += OnStateChanged;
        _stateManager.ChangeState("Boot");
    }

    private void OnStateChanged(object sender, StateChangedEventArgs e)
    {
        Resources.UnloadUnusedAssets();
    }
}
