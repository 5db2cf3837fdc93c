/*
 * Static helpers for 2D rectangle overlap, range checks, depth-first walks of a GameObject
 * hierarchy and moving objects in the XY plane. Each hierarchy walk handles a node before
 * recursing into its children through transform.GetChild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Utils
{
    public static Rect Intersects(Rect r1, Rect r2)
    {
        float l = Mathf.Max(r1.xMin, r2.xMin);
        float r = Mathf.Min(r1.xMax, r2.xMax);
        float t = Mathf.Max(r1.yMin, r2.yMin);
        float b = Mathf.Min(r1.yMax, r2.yMax);

        // Touching edges count as overlap: for (0,0,10,10) and (10,0,5,5), l equals r at 10, so a
        // zero-width rect is returned; only disjoint inputs give Rect(0,0,0,0).
        if (l > r || t > b) return new Rect(0, 0, 0, 0);
        else return Rect.MinMaxRect(l, t, r, b);
    }


    public static bool isIntersects(Rect r1, Rect r2)
    {
        float l = Mathf.Max(r1.xMin, r2.xMin);
        float r = Mathf.Min(r1.xMax, r2.xMax);
        float t = Mathf.Max(r1.yMin, r2.yMin);
        float b = Mathf.Min(r1.yMax, r2.yMax);

        // Same comparison as Intersects, so rectangles that share only an edge return true.
        if (l > r || t > b)
            return false;
        else
            return true;
    }


    /// <summary>
    /// Appends parents before children to the caller's list without clearing it; GetComponent
    /// yields at most one T per object.
    /// </summary>
    public static void GetComponentsInChildren<T>(GameObject obj, List< T > ret) where T : UnityEngine.Component 
    {
        if (obj == null)
        {
            Debug.Log("error!");
            return;
        }
        UnityEngine.Component target = obj.GetComponent<T>();
        if(target != null)
        {
            ret.Add((T)target);
        }
        for(int i = 0; i < obj.transform.childCount; ++i)
        {
            GetComponentsInChildren<T>(obj.transform.GetChild(i).gameObject, ret);
        }
    }


    /// <summary>
    /// Both bounds are inclusive; if min is greater than max, every value returns false.
    /// </summary>
    public static bool Between(float value, float min, float max)
    {
        if (value < min)
            return false;
        if (value > max)
            return false;
        return true;
    }

    /// <summary>
    /// Invoke with a zero delay schedules the method by name rather than calling it directly, and
    /// only components that are MonoBehaviours are used.
    /// </summary>
    public static void Traversal(this GameObject obj, Type type, string functionName,bool includeSelf = true)
    {
        if(includeSelf)
        {
            var comp = obj.GetComponent(type) as MonoBehaviour;
            if (comp != null)
                comp.Invoke(functionName, 0);
        }
        for (int i = 0; i < obj.transform.GetChildCount(); ++i)
        {
            Traversal(obj.transform.GetChild(i).gameObject, type, functionName, true);
        }
    }

    /// <summary>
    /// includeSelf only skips the root; every descendant is always visited.
    /// </summary>
    public static void Traversal(this Transform root, Action<Transform> action, bool includeSelf = true)
    {
        if(includeSelf)
        {
            action(root);
        }
        for (int i = 0; i < root.GetChildCount(); ++i)
        {
            Traversal(root.GetChild(i), action, true);
        }
    }


    public static void Move(this GameObject obj, float dx, float dy)
    {
        obj.transform.position += new Vector3(dx, dy, 0);
    }

    public static void SetPosition(this GameObject obj, Vector2 pos)
    {
        // Keeps the current z so depth is unchanged.
        obj.transform.position = new Vector3(pos.x, pos.y, obj.transform.position.z);
    }

    public static void SetLocalPosition(this GameObject obj, Vector2 pos)
    {
        obj.transform.localPosition = new Vector3(pos.x, pos.y, obj.transform.localPosition.z);
    }
}
