/*
 * Deactivates this object once it has been active longer than timeLimit seconds, then resets the
 * timer so re-enabling starts a fresh count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class lifeExpectancy : MonoBehaviour
{
    private float timePassed;
    [SerializeField] private float timeLimit;

    // Update is called once per frame
    void Update()
    {
        timePassed += Time.deltaTime;
        if (timePassed > timeLimit)
        {
            gameObject.SetActive(false);
            timePassed = 0;
        }
    }
}
