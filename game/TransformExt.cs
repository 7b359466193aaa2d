/*
 * Builds a slash-separated name path from the root down to a transform, or "(null)" for none.
 */
using UnityEngine;

public static class TransformExt
{
    public static string GetHierarchyPath(this Transform t)
    {
        if (!t) return "(null)";
        string path = t.name;
        while (t.parent != null)
        {
            t = t.parent;
            path = t.name + "/" + path;
        }
        return path;
    }
}
