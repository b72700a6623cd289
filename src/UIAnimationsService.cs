/*
 * Animates a UILabel's integer text from one value to another over time on a coroutine, reporting
 * progress through an AsyncResult<int>. AnimateLabelFromToInt looks up any animation already
 * running on the same label in activeAnimations. It either refuses the new animation or stops the
 * old one, then starts the coroutine and records it. The coroutine removes its own entry when it
 * completes.
 */
using BridaFen.Common.Singleton;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAnimationsService : Singleton<UIAnimationsService> {
    /// <summary>
    /// Override stops the running animation and takes its place. Skip leaves it running and returns
    /// a result already marked done, with error set.
    /// </summary>
    public enum StopBehaviour {
        Override,
        Skip
    }

    public class ExtraParams {
        public StopBehaviour stopBehaviour = StopBehaviour.Override;
        public string textFormat = null;
        public List<object> extraTextList = null;
    }

    Dictionary<UIWidget, Coroutine> activeAnimations = new Dictionary<UIWidget, Coroutine>();

    public AsyncResult<int> AnimateLabelFromToInt(UILabel label, int from, int to, float time, ExtraParams extraParams = null) {
        var currentAnimation = activeAnimations.TryGetValue(label);
        if (extraParams == null) extraParams = new ExtraParams();
        var toReturn = new AsyncResult<int>();
        if (currentAnimation != null) {
            switch (extraParams.stopBehaviour) {
                case StopBehaviour.Skip:
                    toReturn.error = true;
                    toReturn.isDone = true;
                    return toReturn;
                case StopBehaviour.Override:
                    StopCoroutine(currentAnimation);
                    break;
            }
        }
        var coroutine = StartCoroutine(
            AnimateLabelFromToIntCoroutine(label, from, to, time, extraParams, toReturn));
        // StartCoroutine runs the coroutine up to its first yield, so a null label or equal values
        // finish at once. This check keeps those finished runs out of activeAnimations.
        if (!toReturn.isDone) activeAnimations[label] = coroutine;
        return toReturn;
    }

    IEnumerator AnimateLabelFromToIntCoroutine(
        UILabel     label,
        int         from,
        int         to,
        float       time,
        ExtraParams extraParams,
        AsyncResult<int> toReturn) {

        if (label == null || from == to) {
            activeAnimations.Remove(label);
            toReturn.value = to;
            toReturn.isDone = true;
            yield break;
        }

        object[] extraParamsArray = null;
        if (!string.IsNullOrEmpty(extraParams.textFormat)) {
            if (extraParams.extraTextList == null) extraParams.extraTextList = new List<object>();
            // The target goes at index 0, so {0} in textFormat receives the animated number and
            // the caller's items follow as {1}, {2} and so on. Each frame overwrites slot 0 of the
            // array.
            extraParams.extraTextList.Insert(0, to);
            extraParamsArray = extraParams.extraTextList.ToArray();
        }

        yield return null; //This is to skip the first frame

        // A zero duration would divide by zero in the Lerp, so the label jumps straight to the
        // target.
        if (time == 0) {
            label.text = to.ToString();
            activeAnimations.Remove(label);
            toReturn.value = to;
            toReturn.isDone = true;
            yield break;
        }

        // Example: animating from 0 to 100 over 2 seconds, the label shows (int)Lerp = 25 at t =
        // 0.5. The loop ends early if the label is destroyed (reported as error) or if the caller
        // sets canceled.
        for (float t = 0; t < time; t += Time.deltaTime) {
            if (label == null) {
                toReturn.error = true;
                break;
            }

            if (toReturn.canceled) {
                break;
            }

            toReturn.value = (int)Mathf.Lerp(from, to, t / time);
            if (!string.IsNullOrEmpty(extraParams.textFormat)) {
                extraParamsArray[0] = toReturn.value;
                label.text = string.Format(extraParams.textFormat, extraParamsArray);
            }
            else {
                label.text = toReturn.value.ToString();
            }
            yield return null;
        }

        // After the loop, even after an early exit, the reported value becomes the exact target.
        // The label text is also set to it when the label still exists, since the last frame of
        // the loop usually stops short.
        toReturn.value = to;

        if (label != null) {
            if (!string.IsNullOrEmpty(extraParams.textFormat)) {
                extraParamsArray[0] = toReturn.value;
                label.text = string.Format(extraParams.textFormat, extraParamsArray);
            }
            else {
                label.text = toReturn.value.ToString();
            }
        }

        activeAnimations.Remove(label);
        toReturn.isDone = true;
    }
}
