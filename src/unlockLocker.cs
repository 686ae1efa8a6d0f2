/*
 * When the player presses E inside the trigger and the goldenKey flag in PlayerPrefs is 1, sets
 * the itemName flag to 1 and refreshes the mask inventory.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class unlockLocker : MonoBehaviour
{
    private bool playerInside;
    [SerializeField] private string itemName;
    [SerializeField] private inventoryMasks inventoryMask;

    // Update is called once per frame
    void Update()
    {
        if (playerInside)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                // Nothing consumes goldenKey or checks itemName first, so repeated presses simply
                // write 1 again.
                if (PlayerPrefs.GetInt("goldenKey") == 1)
                {
                    PlayerPrefs.SetInt(itemName, 1);
                    inventoryMask.updateMasks();
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerInside = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerInside = false;
        }
    }
}
