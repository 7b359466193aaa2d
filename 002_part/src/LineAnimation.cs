using System;
using UnityEngine;

/// <summary>
/// Holds the desk entry event; CallNext does nothing.
/// </summary>
public class LineAnimation : MonoBehaviour
{
    public event Action<Entrant> OnEntrantEnteredDesk;

    private class Node { public Entrant e; }


    public void CallNext()
    {
    }
}
