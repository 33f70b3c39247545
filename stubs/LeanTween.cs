// Stand-in for LeanTween: moves and turns objects over time from a behaviour of its own.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    private class Tween
    {
        public GameObject go;
        public bool rotate;
        public Vector3 from, to;
        public float time, passed;
    }

    private static List<Tween> tweens = new List<Tween>();
    private static LeanTween runner;

    private static void Add(GameObject go, Vector3 to, float time, bool rotate)
    {
        if (runner == null) runner = new GameObject().AddComponent<LeanTween>();
        var from = rotate ? go.transform.localEulerAngles : go.transform.localPosition;
        tweens.Add(new Tween { go = go, rotate = rotate, from = from, to = to, time = time });
    }

    /// <summary>
    /// Unlike LeanTween, whose moveLocal and rotateLocal return a descriptor for chaining settings,
    /// these return nothing.
    /// </summary>
    public static void moveLocal(GameObject go, Vector3 to, float time)
    {
        Add(go, to, time, false);
    }

    public static void rotateLocal(GameObject go, Vector3 to, float time)
    {
        Add(go, to, time, true);
    }

    public static void cancel(GameObject go)
    {
        tweens.RemoveAll(t => t.go == go);
    }

    public static bool isTweening(GameObject go)
    {
        return tweens.Exists(t => t.go == go);
    }

    public void Update()
    {
        foreach (var tween in tweens.ToList())
        {
            tween.passed += Time.deltaTime;
            var value = Vector3.Lerp(tween.from, tween.to, tween.passed / tween.time);
            if (tween.rotate) tween.go.transform.localEulerAngles = value;
            else tween.go.transform.localPosition = value;
            if (tween.passed >= tween.time) tweens.Remove(tween);
        }
    }
}
