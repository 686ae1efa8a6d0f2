/*
 * Loads the scene at build index doorPath when the player presses E inside this object's trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class doorDetector : MonoBehaviour
{
    
    private bool playerInside;
    [SerializeField] private int doorPath;

    void Update()
    {
        if (playerInside) {
            if (Input.GetKeyDown(KeyCode.E))
            {
                
                // LoadScene in its default single mode replaces the current scene, so this object
                // and its flag are discarded.
                SceneManager.LoadScene(doorPath);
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
