// Stand-in for the LeanTween asset-store plug-in: only moveLocal and alpha, which really move an
// object's local position or fade its Image's alpha over the given simulated time.
using System;
using System.Collections;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    public static void moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localPosition;
        Engine.StartRoutine(gameObject, Tween(time, t => gameObject.transform.localPosition = from + Scale(to - from, t)));
    }

    public static void alpha(RectTransform rectTransform, float to, float time)
    {
        Image image = rectTransform.GetComponent<Image>();
        if (image == null) return;
        float from = image.color.a;
        Color c = image.color;
        Engine.StartRoutine(rectTransform.gameObject, Tween(time, t => image.color = new Color(c.r, c.g, c.b, from + (to - from) * t)));
    }

    static Vector3 Scale(Vector3 v, float t) => new Vector3(v.x * t, v.y * t, v.z * t);

    static IEnumerator Tween(float time, Action<float> apply)
    {
        double start = Engine.Time;
        while (Engine.Time - start < time)
        {
            apply((float)((Engine.Time - start) / time));
            yield return null;
        }
        apply(1);
    }
}
