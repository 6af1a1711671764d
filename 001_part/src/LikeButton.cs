/*
 * Spawns floating heart effects. A tap on the LikeButton object, unless the game is ending, plays
 * a sound, reports the tap to GameManager and spawns one heart plus a "+N" number. Separately,
 * AutoDispHeart counts 0.2 s ticks and, once any item is bought, spawns heart bursts more often as
 * the bought-item count rises.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using GameAnalyticsSDK;

public class LikeButton : MonoBehaviour
{
  /// <summary>
  /// Ticks since the last automatic burst; reset to 0 after each burst.
  /// </summary>
  int count;

  [SerializeField]
  private float PlayerMoveSpeed = 1.4f;
  private float numberMoveSpeed = 0.1f;

// Use this for initialization
  void Start()
  {
    count = 0;
    // Clears any earlier repeats on this component before the 0.2 s timer starts.
    CancelInvoke ();
    InvokeRepeating("AutoDispHeart", 0f, 0.2f);
    var image = GameObject.Find("LikeButton").GetComponent<Button>();

    image.OnClickAsObservable().Subscribe(_ => {
      if (!GameManager.isEnding) {
        var soundEffect = GameObject.Find (Constants.OTHER_SE_OBJECT).GetComponent<SoundController>();
        if (soundEffect != null) {
            soundEffect.LikeEffect();
        }
        GameManager.TapLikeButton();
        StartCoroutine(CreateHeart(1));
        StartCoroutine(CreateText());
      }
    });
  }

  // Update is called once per frame
  void Update()
  {

  }

  public void AutoDispHeart()
  {
    if (GameManager.isEnding) {
      return;
    }
    if (GameManager.totalBoughtItems == 0) {
      return;
    }
    // One heart per burst below 5 bought items, two from 5 on.
    int heartNumberPerTouch = (GameManager.totalBoughtItems < 5) ? 1 : 2;
    // A burst fires every delta+1 ticks. With 3 items delta is 8, so a burst every 9 ticks (1.8
    // s); 10 items give delta 1, a burst every 0.4 s. From 11 items delta is 0 or less and every
    // tick fires.
    int delta = 11 - GameManager.totalBoughtItems;
    if (count >= delta) {
      StartCoroutine(CreateHeart(heartNumberPerTouch));
      count = 0;
    }
    else {
      count++;
    }
  }

  IEnumerator CreateHeart(int n)
  {
              
      for (int i = 0 ; i < n ; ++i) {
          GameObject myHeart = Instantiate(Resources.Load("Prefabs/BoxHeart") as GameObject);
          myHeart.transform.SetParent(GameObject.Find (Constants.HEART_LOCATION).transform ,  false);
          myHeart.transform.SetAsLastSibling();
          float PositionY = GameObject.Find (Constants.CHARACTER_OBJECT).transform.localPosition.y;
          float PositionX = GameObject.Find (Constants.CHARACTER_OBJECT).transform.localPosition.x;
          // A random spot within ±100 of the character's local x and 100–200 above its local y.
          myHeart.transform.localPosition = new Vector3(UnityEngine.Random.Range(PositionX-100, PositionX+100), UnityEngine.Random.Range(PositionY + 100, PositionY + 200) ,0);
          // A single rightward nudge of speed × frame time, applied once at spawn.
          myHeart.transform.Translate(Vector2.right * PlayerMoveSpeed * Time.deltaTime);
      }
      // All n hearts are created synchronously in the first frame; the coroutine ends after one
      // yield.
      yield return null;
  }

  IEnumerator CreateText()
  {
      GameObject myHeart = Instantiate(Resources.Load("Prefabs/NumberHeart") as GameObject);
      myHeart.GetComponent<Text>().text = "+" + GameManager.tapHeartNumber.ToString();
      myHeart.transform.SetParent(GameObject.Find (Constants.OBJ_HOME_CANVAS).transform,  false);
      myHeart.transform.SetAsLastSibling();
      float PositionY = GameObject.Find (Constants.NUM_HEART_OBJECT).transform.localPosition.y;
      float PositionX = GameObject.Find (Constants.NUM_HEART_OBJECT).transform.localPosition.x;
      myHeart.transform.localPosition = new Vector3(UnityEngine.Random.Range(PositionX-100, PositionX+100), UnityEngine.Random.Range(PositionY + 100, PositionY + 200) ,0);
      myHeart.transform.Translate(Vector2.right * numberMoveSpeed * Time.deltaTime);
      yield return null;
  }
} // end of LikeButton class
