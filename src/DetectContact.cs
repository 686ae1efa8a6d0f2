/*
 * Shows a panel when the player presses E while inside this object's 2D trigger; the trigger
 * callbacks set a flag that Update reads every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class DetectContact : MonoBehaviour
{
    private bool playerInside;
    public GameObject panel;

    void Start()
    {
        // The panel starts hidden so it only appears after an E press.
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
