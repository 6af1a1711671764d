/*
 * Moves the object upward in a repeating ten-frame zigzag at speed 60, without growing it. The
 * object is destroyed three seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyHeart : MonoBehaviour
{
    /// <summary>
    /// Counter from 0 to 9: frames 0-1 move up-right, 2-5 straight up and 6-8 up-left; at 9 it
    /// resets to 0.
    /// </summary>
    private int Direction;

    [SerializeField] private float PlayerMoveSpeed = 60;
    private float interval = 3;

    // Start is called before the first frame update
    private void Start()
    {
        Destroy(gameObject, interval);
    }

    // Update is called once per frame
    private void Update()
    {
        // Each frame starts a new run whose step runs before its first yield, so the movement
        // applies once per frame.
        StartCoroutine(movement());
    }

    private IEnumerator movement()
    {
        if (Direction < 2)
        {
            Direction += 1;
            Vector2 myDirect = new Vector2(100, 100);
            // At speed 60 and a deltaTime of 0.02, this moves the object (120, 120) units.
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
        }

        yield return new WaitForSeconds(1);
    }
}
