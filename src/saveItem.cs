/*
 * storeItem sets the itemName flag to 1 in PlayerPrefs and refreshes the mask inventory images.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class saveItem : MonoBehaviour
{
[SerializeField] private string itemName;
    [SerializeField] private inventoryMasks InventoryMask;

    public void storeItem()
    {
        PlayerPrefs.SetInt(itemName, 1);
        InventoryMask.updateMasks();    

    }
}
