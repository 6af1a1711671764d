/*
 * Runs a coroutine on its owner and stores each value it yields, so a caller can yield on
 * coroutine and then read result.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// コルーチンから返された値にアクセスするカスタム yield instruction. 
/// 参考 wiki.unity3d.com/index.php/Awaitable_Coroutine
/// </summary>
public class CoroutineWithData
{
    public Coroutine coroutine { get; private set; }
    public object result;
    private IEnumerator target;

    public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
    {
        this.target = target;
        this.coroutine = owner.StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        while (target.MoveNext())
        {
            // Yielding the value again keeps Unity's waits working; when the run ends, result
            // holds the last value.
            result = target.Current;
            yield return result;
        }
    }
}
