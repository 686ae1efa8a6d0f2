/*
 * When the player presses E inside the trigger, compares the saved currentMask in PlayerPrefs with
 * requiredMask and shows truePanel on a match or falsePanel otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class characterDetectContact : MonoBehaviour
{
    private bool playerInside;
    public GameObject truePanel;
    public GameObject falsePanel;
    [SerializeField] private string requiredMask;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // Only truePanel is hidden here; falsePanel keeps whatever active state it has in the
        // scene.
        truePanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInside)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {

                // This is an exact, case-sensitive string comparison, so requiredMask must match a
                // stored name such as chefMask.
                if (PlayerPrefs.GetString("currentMask") == requiredMask)
                {
                    truePanel.SetActive(true);
                }
                else
                {
                    falsePanel.SetActive(true);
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
