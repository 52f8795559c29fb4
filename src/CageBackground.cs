/*
 * Shows a cage background by loading a texture and a material from Resources under the stored
 * background name. Setting current writes the stored name and reloads at once. The view also
 * reloads whenever the screen state becomes Home and releases its texture on any other screen,
 * through a state-changed handler attached in Awake and detached in OnDestroy.
 */
using UnityEngine;

public class CageBackground : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<CageBackground> finder = new ComponentFinderWithTag<CageBackground>("CageBackground");

    public UITexture uiTexture;

    public string current
    {
        get
        {
            return cageItemsData.GetBackground().current;
        }
        set
        {
            cageItemsData.GetBackground().current = value;
            Refresh();
        }
    }

    private ICageItemsData cageItemsData
    {
        get
        {
            return DataFinder.Cached<ICageItemsData>();
        }
    }

    public void Clear()
    {
        uiTexture.mainTexture = null;
        uiTexture.material = null;
    }

    public void Refresh()
    {
        // Clearing first means an asset missing under the new name leaves an empty texture, not
        // the old one.
        Clear();
        uiTexture.mainTexture = (Texture2D)Resources.Load(string.Format("Cage Background Textures/{0}", current), typeof(Texture2D));
        uiTexture.material = (Material)Resources.Load(string.Format("Cage Background Textures/{0}", current), typeof(Material));
        uiTexture.CreatePanel();
    }

    private void Awake()
    {
        ScreenManager.finder.cached.stateManager.stateChanged += OnViewChanged;
    }

    private void Start()
    {
        Refresh();
    }

    private void OnDestroy()
    {
        ScreenManager.finder.cached.stateManager.stateChanged -= OnViewChanged;
    }

    private void OnViewChanged(object sender, StateChangedEventArgs e)
    {
        // Any screen other than Home drops both references.
        if (e.to == "Home")
        {
            Refresh();
        }
        else
        {
            Clear();
        }
    }
}
