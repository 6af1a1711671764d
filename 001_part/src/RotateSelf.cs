/*
 * Turns its object slowly clockwise. When showHeart is set, it spawns heart prefabs one by one at
 * random spots on the overlay canvas and keeps them in a list so they are removed along with it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RotateSelf : MonoBehaviour
{
    private const int flyHeartNum = 40;
	public bool showHeart;
	public string heartColor;
    private float PlayerMoveSpeed = 1.4f; 
    private List<GameObject> heartList = new List<GameObject>();

    void Start()
    {
		if (showHeart) {
			StartCoroutine (CreateHeart ());
		}
    }

    void Update()
    {
        // A negative z angle turns clockwise at 20 degrees per second whatever the frame rate.
        transform.Rotate(0, 0, -20 * Time.deltaTime);
    }

    IEnumerator CreateHeart()
    {
        for (int i = 1; i <= flyHeartNum; i++)
        {
            GameObject myHeart = Instantiate(Resources.Load("Prefabs/FlyHeart" + heartColor) as GameObject) as GameObject;
            // Half-width and half-height of the orthographic view times 100; size 5 with aspect
            // 0.5 gives x within ±250 and y within ±500.
            float xMax = Camera.main.aspect * Camera.main.orthographicSize * 100;
            float yMax = Camera.main.orthographicSize * 100;
            myHeart.transform.SetParent(GameObject.Find("OverlayCanvas").transform, false);
            myHeart.transform.SetAsLastSibling();
            myHeart.transform.localPosition = new Vector3(UnityEngine.Random.Range(-xMax, xMax), UnityEngine.Random.Range(-yMax, yMax), 0);
            myHeart.transform.Translate(Vector2.right * PlayerMoveSpeed * Time.deltaTime);
            heartList.Add(myHeart);
            // 40 hearts at 0.1 s intervals take about 4 seconds in all.
            yield return new WaitForSeconds(0.1f);
        }
    }

    void OnDestroy()
    {
        StopAllCoroutines();
        foreach (GameObject h in heartList)
        {
            // Unity's bool conversion skips hearts already destroyed elsewhere.
            if ((bool)h)
            {
                Destroy(h);
            }
        }
        heartList = new List<GameObject>();
    }
}
