/*
 * Moves this object to world position (0, -3, 0) when the player presses E inside its trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class carpetDetect : MonoBehaviour
{

    private bool playerInside;


    void Update()
    {
        if (playerInside)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                // The position is absolute, so repeated presses leave the object in the same
                // place.
                gameObject.transform.position = new Vector3(0, -3, 0);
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
