using System;
using System.Collections;
using UnityEngine;

public static class LerpAction
{
    /// <summary>
    /// Calls action each frame on owner with the time passed, from 0 to 1 over duration; the last
    /// call is always with 1.
    /// </summary>
    public static void Lerp(MonoBehaviour owner, Action<float> action, float duration)
    {
        owner.StartCoroutine(LerpRoutine(action, duration));
    }

    static IEnumerator LerpRoutine(Action<float> action, float duration)
    {
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            action(time / duration);
            yield return null;
        }

        action(1f);
    }
}
