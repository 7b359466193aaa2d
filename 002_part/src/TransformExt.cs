using UnityEngine;
using System.Collections.Generic;

public static class TransformExt
{
    public static string GetHierarchyPath(this Transform t)
    {
        // Unity's overloaded bool check also treats destroyed transforms as null.
        if (!t) return "(null)";
        var stack = new Stack<string>();
        // Pushing child-to-root then joining pops root first, giving "Root/Parent/Child".
        while (t != null) { stack.Push(t.name); t = t.parent; }
        return string.Join("/", stack);
    }
}
