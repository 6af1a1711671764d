/*
 * Moves a Text label straight up while fading its text and outline to transparent. The label is
 * destroyed one second after Start. Every branch moves along (0, 100); the counter only controls
 * the growth on every tenth frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FlyUpStraight : MonoBehaviour
{
    private int Direction;
    /// <summary>
    /// At speed 2 and a deltaTime of 0.02, one step moves the label 4 units up.
    /// </summary>
    private float PlayerMoveSpeed = 2;
    private float transparentRate;
    private float interval = 1;

    // Start is called before the first frame update
    private void Start()
    {
        Destroy(gameObject, interval);
    }

    // Update is called once per frame
    private void Update()
    {
        // A new run starts every frame, and its body runs before the yield, so the step applies
        // once per frame.
        StartCoroutine(movement());
    }

    private IEnumerator movement()
    {
        if (Direction < 2)
        {
            Direction += 1;
            Vector2 myDirect = new Vector2(0, 100);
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
            Vector2 myDirect = new Vector2(0, 100);
            transform.Translate(myDirect * (PlayerMoveSpeed * Time.deltaTime));
        }
        else
        {
            Direction = 0;
            Vector2 myDirect = new Vector2(0, 100);
            transform.Translate(myDirect * (PlayerMoveSpeed * Time.deltaTime));
            transform.localScale += new Vector3(0.02f, 0.02f, 0);
        }

        var mColor = transform.GetComponent<Text>().color;
        // Alpha drops by deltaTime / interval each frame. With an interval of 1 it reaches zero
        // after about one second, when the Destroy scheduled in Start fires.
        mColor.a -= Time.deltaTime / interval;
        transform.GetComponent<Text>().color = mColor;

        // Needs an Outline component next to the Text; the outline's alpha fades at the same rate
        // as the text.
        Color mOutline = transform.GetComponent<Outline>().effectColor;
        mOutline.a -= Time.deltaTime / interval;
        transform.GetComponent<Outline>().effectColor = mOutline;

        yield return new WaitForSeconds(1);
    }
}
