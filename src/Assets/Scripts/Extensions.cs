/*
 * Lets a component, or every entry of an array of objects or components, be shown or hidden in one
 * call by setting the active flag of its GameObject.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public static class Extensions
    {
        public static void SetActive(this Component component, bool value)
        {
            component.gameObject.SetActive(value);
        }

        public static void SetActive(this GameObject[] objects, bool value)
        {
            foreach (var obj in objects) obj.SetActive(value);
        }

        public static void SetActive(this Component[] components, bool value)
        {
            foreach (var component in components) component.SetActive(value);
        }
    }
}
