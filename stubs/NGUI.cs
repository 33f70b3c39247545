// Stand-in for the NGUI widgets the game uses.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UIToggle : MonoBehaviour
{
    public bool value;

    public void OnClick()
    {
        value = !value;
    }
}

public class UIEventListener : MonoBehaviour
{
    public Action<GameObject> onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    public void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

public class ActiveAnimation
{
    /// <summary>
    /// Ignores direction and just plays; NGUI's ActiveAnimation.Play honours the direction.
    /// </summary>
    public static void Play(Animation animation, string clipName, AnimationOrTween.Direction direction)
    {
        animation.Play(clipName);
    }
}

namespace AnimationOrTween
{
    public enum Direction
    {
        Forward = 1
    }
}
