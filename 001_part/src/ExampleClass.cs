/*
 * Keeps this game object alive across scene loads.
 */
using UnityEngine;

public class ExampleClass : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
