/*
 * Toggles the player between joined and split forms when its pieces enter this box. A joined
 * player splits at once; a split one joins only after numColors distinct pieces are inside
 * together. After each toggle, justTriggered holds how many player pieces overlap the box, and
 * later entries are ignored until exits count it back to zero.
 */
using System.Collections;
using UnityEngine;


public class PrismTrigger : MonoBehaviour {
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.transform.parent.tag == "Player")
        {
            if (justTriggered == 0)
            {
                PlayerState parent_state = other.gameObject.GetComponentInParent<PlayerState>();
                if (parent_state.GetState() == 0)
                {
                    parent_state.Split();
                    Collider2D[] objectsOnTrigger = Physics2D.OverlapBoxAll(gameObject.transform.position, gameObject.GetComponent<BoxCollider2D>().size, 0);
                    // E.g. three overlapping pieces give 3, so three exits are needed before the
                    // box reacts again.
                    justTriggered = System.Array.FindAll(objectsOnTrigger, each => each.transform.parent != null && each.transform.parent.tag == "Player").Length;
                }
                else
                {
                    if (!colorsOnTrigger.Contains(other.gameObject))
                    {
                        colorsOnTrigger.Add(other.gameObject);
                    }
                    if (colorsOnTrigger.Count == numColors)
                    {
                        // firstRun is true only for this box's first join, when Join leaves the
                        // white piece where it is instead of moving it to the pieces' average.
                        parent_state.Join(firstRun);
                        Collider2D[] objectsOnTrigger = Physics2D.OverlapBoxAll(gameObject.transform.position, gameObject.GetComponent<BoxCollider2D>().size, 0);
                        justTriggered = System.Array.FindAll(objectsOnTrigger, each => each.transform.parent != null && each.transform.parent.tag == "Player").Length;
                        colorsOnTrigger.Clear();
                        firstRun = false;
                    }
                }
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.transform.parent.tag == "Player")
        {
            justTriggered -= 1;
            colorsOnTrigger.Remove(other.gameObject);
        }
    }
    private int justTriggered = 0;
    private ArrayList colorsOnTrigger = new ArrayList();    
    private bool firstRun = true;
    public int numColors;

}
