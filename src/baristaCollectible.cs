/*
 * Grants a collectible once when the player presses E inside the trigger while wearing
 * securityMask: it shows the panel, sets the objectName flag to 1 in PlayerPrefs and refreshes the
 * mask inventory.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class baristaCollectible : MonoBehaviour
{
    private bool playerInside;
    public GameObject panel;
    [SerializeField] private inventoryMasks inventoryMask;
    [SerializeField] private string objectName;



    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        panel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInside)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                // A missing key reads as 0, so an item never saved counts as not yet collected;
                // once it is set to 1, further presses do nothing.
                if (PlayerPrefs.GetInt(objectName) == 0)
                {
                    if (PlayerPrefs.GetString("currentMask") == "securityMask")
                    {
                        panel.SetActive(true);
                        PlayerPrefs.SetInt(objectName, 1);
                        inventoryMask.updateMasks();
                    }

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
