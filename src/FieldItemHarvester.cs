/*
 * While the primary mouse button is held, raycasts each frame from the first UI camera against the
 * NGUI layer. It harvests any field item hit, crediting that item's product count to the countable
 * items data and then saving.
 */
using UnityEngine;

public class FieldItemHarvester : MonoBehaviour
{
    private static ICountableItemsData countableItemsData
    {
        get
        {
            return DataFinder.Cached<ICountableItemsData>();
        }
    }

    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Ray ray = UICamera.list[0].camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("NGUI")))
            {
                FieldItem fieldItem = hit.collider.GetComponentInParent<FieldItem>();
                // Products are granted only when the change to Harvest returns a state object, not
                // on every frame the item is under the pointer.
                if (fieldItem && fieldItem.stateManager.ChangeState("Harvest") != null)
                {
                    AcquireProducts(fieldItem);
                }
            }
        }
    }

    private void AcquireProducts(FieldItem item)
    {
        CountableItem acquiringItem = countableItemsData.GetItem(item.metadata.productItemType);
        acquiringItem.Acquire(item.metadata.productCount);
        SaveManager.finder.cached.Save();
    }
}
