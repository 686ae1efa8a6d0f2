/*
 * Shows a panel when the player presses E while standing inside this object's 2D trigger; trigger
 * enter and exit keep playerInside current for Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class detectLocker: MonoBehaviour
{
    private bool playerInside;
    public GameObject panel;

    void Start()
    {
        // The panel is hidden at start, and nothing in this class hides it again once shown.
        panel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInside)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                panel.SetActive(true);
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
