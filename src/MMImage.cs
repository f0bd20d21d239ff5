/*
 * Coroutine that flashes a renderer between white and a given color every flickerSpeed seconds
 * until flickerDuration has passed, then leaves it white. The loop checks the time only at the
 * start of each cycle, so a cycle that has started always finishes. For example, speed 0.05 with
 * duration 0.1 gives about one cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MMImage : MonoBehaviour {

    public static IEnumerator Flicker(Renderer renderer, Color flickerColor, float flickerSpeed, float flickerDuration) {
        Color initialColor = Color.white;
        float flickerStop = Time.time + flickerDuration;

        while (Time.time < flickerStop) {
            renderer.material.color = initialColor;
            yield return new WaitForSeconds(flickerSpeed);

            renderer.material.color = flickerColor;
            yield return new WaitForSeconds(flickerSpeed);
        }

        renderer.material.color = initialColor;
    }
}
