using UnityEngine;

public class Rotator : MonoBehaviour
{
    [SerializeField] private float Speed = 45;

    private float loop;

    private float Max = 100;

    private float interval = 2;

    // Start is called before the first frame update
    private void Start()
    {
        // The object spins for two seconds, about 90 degrees at speed 45, then is destroyed.
        Destroy(gameObject, interval);
    }

    // Update is called once per frame
    private void Update()
    {
        rotate();
    }

    private void rotate()
    {
        // Rotation is per frame at Speed degrees per second; every 101st frame skips one step
        // while loop resets.
        if (loop < Max)
        {
            transform.Rotate(0, 0, -1 * Speed * Time.deltaTime); //回転
            loop += 1;
        }
        else
        {
            loop = 0;
        }
    }
}
