using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Every action reports disabled and enabling has no effect, so the toggle entries change nothing.
/// </summary>
public class CreditsAutoManualScroll : MonoBehaviour
{
    

    public bool IsEnabled(InputAction action)
    {
        return false;
    }

    public void SetEnabled(InputAction action, bool enabled)
    {
      
    }

    public enum InputAction
    {
        ExitToTitle,
        SpeedUpFast,
        SpeedUp,
        SlowDown
    }

    [Serializable]
    public class InputToggleEntry
    {
        public CreditsAutoManualScroll.InputAction action;

        /// <summary>
        /// Entries default to enabled when created in the inspector.
        /// </summary>
        public bool enabled = true;
    }

}
