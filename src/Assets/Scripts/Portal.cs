/*
 * Removes a player piece when it enters the portal at the same index in portals as its own index
 * in players, and loads the next scene in build order once every piece in players is inactive.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Portal : MonoBehaviour
{
    public GameObject[] players;
    public GameObject[] portals;
    public bool levelContinue;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        int activatedPlayer = -1;
        // A collider not in players keeps -1, which never equals portalNumber, since that starts
        // at 0 and only takes array indexes.
        int portalNumber = 0;
        for (int i = 0; i < players.Length; i++)
        {
            if (collision.gameObject == players[i])
            { 
                activatedPlayer = i;
            }
        }

        for (int i = 0; i < portals.Length; i++)
        {
            if (gameObject == portals[i])
            {
                portalNumber = i;
            }
        }

        if (activatedPlayer == portalNumber)
        {
            collision.gameObject.SetActive(false);
            bool changeMap = true;
            for (int i = 0; i < players.Length; i++)
            {
                
                if(players[i].activeSelf == true)
                {
                    changeMap = false;
                }
            }
            if (changeMap == true)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
    }
}
