/*
 * Extension methods that find a named direct child of a transform and return a component of type T
 * from that child or, in GetComponentFromChildChild, from the child or its descendants; the
 * MonoBehaviour overload starts from the behaviour's transform.
 */
using UnityEngine;

namespace ChildComponentGetter
{
    public static class CChildComponentGetter
    {
        public static T GetComponentFromChildChild<T>(this Transform obj, string childName) where T : MonoBehaviour
        {
            return obj.FindChild(childName).GetComponentInChildren<T>();
        }

        public static T GetComponentFromChild<T>(this Transform obj, string childName) where T : MonoBehaviour
        {
            return obj.FindChild(childName).GetComponent<T>();
        }

        public static T GetComponentFromChild<T>(this MonoBehaviour obj, string childName) where T : MonoBehaviour
        {
            if (obj.transform != null)
                return obj.transform.FindChild(childName).GetComponent<T>();

            throw new System.Exception("CChildComponentGetter: No Transform");
        }
    }
}
