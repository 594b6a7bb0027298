/*
 * Switches the player between one white piece and a set of colored pieces, with state 0 meaning
 * joined and 1 split. Split and Join return early if already in that state, and both pass the new
 * state to the parent's RayCastingMovement. Start's Join(true) runs because state begins at 1, and
 * it leaves the white piece in place.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Join(true);
    }

    public GameObject parent;
    public GameObject whitePlayer;
    public GameObject[] coloredPlayers;
    private int state = 1;

    public int GetState() {
          return state;
    }

    public void Split() {
        if (state == 1) {
            return;
        }
        float whitePlayerX = whitePlayer.transform.position.x;
        float whitePlayerY = whitePlayer.transform.position.y;
        whitePlayer.SetActive(false);
        for (int i = 0; i < coloredPlayers.Length; i++) {
            coloredPlayers[i].SetActive(true);
            float spriteWidth = coloredPlayers[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x * coloredPlayers[i].transform.localScale.x;
            // Pieces sit 1.3 scaled sprite widths apart; (Length-1)/2 is integer division, so with
            // 3 pieces the offsets from the white x are -1.3w, 0 and +1.3w.
            float playerOffset = (float) (whitePlayerX - (spriteWidth * 1.3) * ((coloredPlayers.Length-1)/2 - i));
            coloredPlayers[i].transform.position = new Vector3(playerOffset, whitePlayerY, 0);
        }
        state = 1;
        parent.GetComponent<RayCastingMovement>().SetUnitCheck(state);
    }

    public void Join(bool firstRun=false) {
        if (state == 0) {
            return;
        }
        float avgX = 0;
        float avgY = 0;
        //Find average position of all available colored players
        for (int i = 0; i < coloredPlayers.Length; i++) {
            avgX += coloredPlayers[i].transform.position.x;
            avgY += coloredPlayers[i].transform.position.y;
            // Each position is read before hiding, and every entry counts toward the average,
            // active or not.
            coloredPlayers[i].SetActive(false);
        }

        avgX /= coloredPlayers.Length;
        avgY /= coloredPlayers.Length;
        whitePlayer.SetActive(true);
        //If the map is not starting then we move the white player to the average position of the colored players
        if (!firstRun) {
            whitePlayer.transform.position = new Vector3(avgX, avgY, 0);
        }

        state = 0;
        parent.GetComponent<RayCastingMovement>().SetUnitCheck(state);
    }
}
