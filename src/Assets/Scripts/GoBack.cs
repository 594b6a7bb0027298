/*
 * Back loads the scene named "Opening" and holds no state.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GoBack : MonoBehaviour
{
    public void Back()
    {
        SceneManager.LoadScene("Opening");
    }
}
