/*
 * Moves the object upward in a repeating ten-frame zigzag and grows it slightly on each cycle. The
 * object is destroyed three seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fly : MonoBehaviour
{
    /// <summary>
    /// Frame counter that cycles from 0 to 9 and selects the movement leg.
    /// </summary>
    private int Direction;

    [SerializeField] private float PlayerMoveSpeed = 6;

    private float interval = 3;

    // Start is called before the first frame update
    private void Start()
    {
        Destroy(gameObject, interval);
    }

    // Update is called once per frame
    private void Update()
    {
        // A new run starts every frame, and its step runs before the first yield, so the movement
        // applies once per frame.
        StartCoroutine(movement());
    }

    private IEnumerator movement()
    {
        // Frames 0-1 move up-right, frames 2-5 move straight up, frames 6-8 move up-left, and at 9
        // the counter resets to 0.
        if (Direction < 2)
        {
            Direction += 1;
            Vector2 myDirect = new Vector2(100, 100);
            // At speed 6 and a deltaTime of 0.02, this moves the object (12, 12) units.
            transform.Translate(myDirect * (PlayerMoveSpeed * Time.deltaTime));
        }
        else if (Direction < 6)
        {
            Direction += 1;
            Vector2 myDirect = new Vector2(0, 100);
            transform.Translate(myDirect * (PlayerMoveSpeed * Time.deltaTime));
        }
        else if (Direction < 9)
        {
            Direction += 1;
            Vector2 myDirect = new Vector2(-100, 100);
            transform.Translate(myDirect * (PlayerMoveSpeed * Time.deltaTime));
        }
        else
        {
            Direction = 0;
            Vector2 myDirect = new Vector2(100, 100);
            transform.Translate(myDirect * (PlayerMoveSpeed * Time.deltaTime));
            transform.localScale += new Vector3(0.02f, 0.02f, 0);
        }

        yield return new WaitForSeconds(1);
    }
}
