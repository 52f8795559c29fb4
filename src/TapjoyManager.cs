/*
 * Converts earned tap points into in-game money. It polls the balance one frame after start, on
 * resume and after a full-screen view closes. A positive balance is spent, credited at one money
 * per point, saved and announced in a queued dialog. While a full-screen view is open, polling is
 * suppressed and BootPopupManager holds back interstitials.
 */
using System.Collections;
using UnityEngine;

public class TapjoyManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<TapjoyManager> finder = new ComponentFinderWithTag<TapjoyManager>("Tapjoy");

    private bool _viewOpen;

    public bool isViewOpen
    {
        get { return _viewOpen; }
    }

    private void Awake()
    {
        TapjoyPlugin.getTapPointsSucceeded += OnGetTapPointsSucceeded;
        TapjoyPlugin.viewOpened += OnViewOpened;
        TapjoyPlugin.viewClosed += OnViewClosed;
    }

    private IEnumerator Start()
    {
        yield return null;

        GetTapPoints();
    }

    private void OnApplicationPause(bool pause)
    {
        if(!pause)
        {
            GetTapPoints();
        }
    }

    private void OnGetTapPointsSucceeded(int points)
    {
        if(points > 0)
        {
            Debug.Log(string.Format("The user has {0} tap points. Trying to exchange them for PP...", points), this);

            // For example, a balance of 250 spends all 250 points, adds 250 money and shows "You
            // have received 250 PP!".
            TapjoyPlugin.SpendTapPoints(points);

            var money = DataFinder.Cached<ICountableItemsData>().Money();
            money.Acquire(points);
            SaveManager.finder.cached.Save();

            DialogManager.finder.cached.QueueDialog<MessageDialog>(null, dialog =>
            {
                dialog.text = string.Format("You have received {0:N0} PP!", points);
            });
        }
        else
        {
            Debug.Log("The user has no tap points.", this);
        }
    }

    private void OnViewOpened(TapjoyViewType viewType)
    {
        if (viewType == TapjoyViewType.FULL_SCREEN_AD)
        {
            _viewOpen = true;
        }
    }

    private void OnViewClosed(TapjoyViewType viewType)
    {
        if (viewType == TapjoyViewType.FULL_SCREEN_AD)
        {
            // The flag is cleared before the poll below, because GetTapPoints does nothing while
            // it is set.
            _viewOpen = false;

            DialogManager.finder.cached.QueueDialog<MessageDialog>(null, dialog =>
            {
                dialog.text = Localization.Get("TAPJOY_VIEW_CLOSE_MESSAGE");
            });

            GetTapPoints();
        }
    }

    private void GetTapPoints()
    {
        if(!_viewOpen)
        {
            TapjoyPlugin.GetTapPoints();
        }
    }
}
