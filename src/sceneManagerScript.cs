/*
 * Two public methods that each load a fixed scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class sceneManagerScript : MonoBehaviour
{
    public void loadPast()
    {
        SceneManager.LoadScene(10);
    }

    public void loadFuture()
    {
        SceneManager.LoadScene(5);
    }

}
