/*
 * Startup screen. It fixes portrait orientation and single touch, logs a Firebase login event, and
 * registers push message handlers. After two seconds it loads character selection when no
 * character is active, and the home scene otherwise.
 */
using Firebase.Analytics;
using Firebase.Messaging;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour {
    private string app_Key = "YOUR_APP_KEY";
    private string hash_Key = "YOUR_HASH_KEY";
    void Start() {
        Input.multiTouchEnabled = false;        
        Screen.orientation = ScreenOrientation.Portrait;
        StartCoroutine(LoadSelectCharacterScreen());
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived; 
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
    }

    private IEnumerator LoadSelectCharacterScreen() {
        yield return new WaitForSeconds(2f);
        // Character.None is what Cheat's full reset stores, so after a reset this check sends the
        // player to SelectCharacter.
        if (GameManager.GetActiveCharacter() == (int)Character.None) {
            SceneManager.LoadScene("SelectCharacter");
        } else {
            SceneManager.LoadScene("HomeScene");
        }
    }

    public void OnTokenReceived(object sender, TokenReceivedEventArgs token) {
        Debug.Log("Received Registration Token: " + token.Token);
    }

    public void OnMessageReceived(object sender, MessageReceivedEventArgs e) {
        Debug.Log("Received a new message");
        // The sender and data are logged only when non-empty, and each data pair is logged on its
        // own line.
        if (e.Message.From.Length > 0)
            Debug.Log("from: " + e.Message.From);
        if (e.Message.Data.Count > 0) {
            Debug.Log("data:");
            foreach (KeyValuePair<string, string> iter in
                     e.Message.Data)  {
                Debug.Log("  " + iter.Key + ": " + iter.Value);
            }
        }
    }
}
