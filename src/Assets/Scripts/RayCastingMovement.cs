/*
 * Slides every active child of this object toward the nearest wall in the pressed direction.
 * Update takes one arrow or WASD key only while no move is running and starts a MoveTo coroutine
 * per active child; each coroutine steps its child until a short probe ahead reports a block,
 * while the moving counter and movers list track which children are still travelling. PlayerState
 * sets the probe length through SetUnitCheck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RayCastingMovement : MonoBehaviour
{
    public int speed;
    public int maxDistance;
    /// <summary>
    /// Read by every running MoveTo probe; Update rewrites it only while moving is zero, so it
    /// stays fixed during a move.
    /// </summary>
    Vector2 direction = new Vector2(0f, 0f);
    int wallsMask;
    int wallsAndDefaultMask;
    void Start()
    {
        wallsMask = LayerMask.GetMask("Walls");
        // Destinations are raycast against Walls only, while step probes also see Default.
        wallsAndDefaultMask = LayerMask.GetMask("Walls") | LayerMask.GetMask("Default");
    }

    /// <summary>
    /// Children started on the current move and not yet finished; Update accepts input only while
    /// this is zero.
    /// </summary>
    int moving = 0;
    List<GameObject> movers = new List<GameObject>();
    public float unitCheckWhite;
    public float unitCheckColors;
    float unitCheck;
    public float waitTime;
    /// <summary>
    /// State 0 picks the white probe length, anything else the colored one; a running MoveTo keeps
    /// the length it started with.
    /// </summary>
    public void SetUnitCheck(int state) {
        if (state == 0) {
            unitCheck = unitCheckWhite;
        } else {
            unitCheck = unitCheckColors;
        }
    }

    IEnumerator MoveTo(GameObject mover, RaycastHit2D hitpt, Vector2 direct, float unitMax = -1)
    {
        if (unitMax == -1) {
            unitMax = unitCheck;
        }
        Vector2 destination = hitpt.point;
        movers.Add(mover);

        while (mover.activeSelf)
        {
            int state = 0; // 0 -> unblocked                 1 -> player               2 -> block
            Vector2 curr = new Vector2(mover.transform.position.x, mover.transform.position.y);
            // Casts from unitMax ahead back to the mover, 0.01 longer, so it covers the stretch
            // just in front; the mover's own collider is skipped below.
            RaycastHit2D[] hits = Physics2D.RaycastAll(curr + direction * unitMax, -direction, unitMax + .01f, wallsAndDefaultMask);
            foreach (RaycastHit2D hit in hits)
            {
                if (hit.collider.gameObject != mover)
                {
                    // A Player-tagged hit marks the path as shared and scanning goes on; any other
                    // hit blocks at once.
                    if (hit.collider.gameObject.tag == "Player")
                    {
                        state = 1;
                    }
                    else
                    {
                        state = 2;
                        break;
                    }
                }
            }
            int totalWaits = 0;
            if (state == 1)
            {
                int distance = 1;
                float boxsize = mover.GetComponent<BoxCollider2D>().size.x;
                ArrayList playersIn = new ArrayList();
                bool direct_check = false;
                // Each pass lengthens the probe by one collider width: an unseen non-player
                // blocks, an unseen player adds to totalWaits, and a player already counted ends
                // the check as unblocked.
                while (!direct_check)
                {

                    float checkDis = unitMax + distance * boxsize;
                    RaycastHit2D[] direct_hits = Physics2D.RaycastAll(curr + direction * checkDis, -direction, checkDis + .01f, wallsAndDefaultMask);
                    foreach (RaycastHit2D hit in direct_hits)
                    {
                        if (hit.collider.gameObject != mover)
                        {
                            if (!playersIn.Contains(hit.collider.gameObject))
                            {
                                if (hit.collider.gameObject.tag != "Player")
                                {
                                    state = 2;
                                    direct_check = true;
                                    break;
                                }
                                else
                                {
                                    playersIn.Add(hit.collider.gameObject);
                                    totalWaits += 1;
                                }
                            }
                            else
                            {
                                state = 0;
                                direct_check = true;
                                break;
                            }
                        }
                    }

                    distance += 1;
                }
            }
            if (state == 2)
            {
                // A block ends this child's move; otherwise the loop only stops once the mover is
                // deactivated.
                break;
            }
            else if (state == 0)
            {
                mover.transform.position = Vector2.MoveTowards(mover.transform.position, destination, speed * Time.deltaTime);
                // Each counted player lengthens the pause per step, e.g. waitTime 0.1 with two
                // players ahead gives 0.2 seconds.
                yield return new WaitForSeconds(waitTime*totalWaits);
            }
        }
        Debug.Log(mover.name + " end");
        moving -= 1;
        movers.Remove(mover);
        // If the mover was deactivated mid-move, every active child not still in movers is counted
        // again and re-raycast along the same direction to move once more.
        if (!mover.activeSelf) {
            Debug.Log("inactive");
            foreach (Transform childTr in gameObject.transform) {
                GameObject child = childTr.gameObject;
                if (child.activeSelf && !movers.Contains(child)) {
                    moving += 1;
                
                    RaycastHit2D hit2 = Physics2D.Raycast(child.transform.position, direct, maxDistance, wallsMask);
                    if (hit2) {
                        StartCoroutine(MoveTo(child, hit2, direct));
                    }
                }
            }
        }

    }

    void Update()
    {
        if (moving == 0)
        {
            direction = new Vector2(0, 0);
            int direction_check = 0;
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                direction = Vector2.up;
                direction_check += 1;
            }
            if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                direction = Vector2.down;
                direction_check += 1;
            }
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                direction = Vector2.left;
                direction_check += 1;
            }
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                direction = Vector2.right;
                direction_check += 1;
            }
            // Two or more direction keys in one frame cancel the input.
            if (direction_check > 1)
            {
                direction = new Vector2(0, 0);
            }
            if (direction.x != 0 || direction.y != 0)
            {
                Debug.Log("direction");
                foreach (Transform childTr in gameObject.transform) {
                    GameObject child = childTr.gameObject;
                    if (child.activeSelf) {
                        moving += 1;
                        RaycastHit2D hit2 = Physics2D.Raycast(child.transform.position, direction, maxDistance, wallsMask);
                        if (hit2) {
                        StartCoroutine(MoveTo(child, hit2, direction));
                        } 
                    }
                }
            }
        }
    }
}
