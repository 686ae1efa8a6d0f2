/*
 * Lets the player pick up an item once: pressing E inside the trigger shows the panel, sets the
 * objectName flag to 1 in PlayerPrefs, hides this object and refreshes the mask inventory.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class collectibleItemDetect : MonoBehaviour
{
    private bool playerInside;
    public GameObject panel;
    [SerializeField] private inventoryMasks inventoryMask;
    [SerializeField] private string objectName;

    void Start()
    {
        panel.SetActive(false);

        // On scene load, an item already marked 1 is hidden so it cannot be collected again.
        if (PlayerPrefs.GetInt(objectName) == 1) // If you found an item already, just deactivate it
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInside)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                if (PlayerPrefs.GetInt(objectName) == 0)
                {
                    panel.SetActive(true);
                    PlayerPrefs.SetInt(objectName, 1);
                    // The remaining call still runs this frame after deactivation; later frames no
                    // longer poll input.
                    gameObject.SetActive(false);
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
