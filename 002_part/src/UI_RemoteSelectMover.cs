using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the remote panel by a fixed offset to open it and back to reset.
/// </summary>
public class UI_RemoteSelectMover : MonoBehaviour
{
    [System.Serializable]
    public class MoveTarget
    {
        public RectTransform image;
        public Vector2 offset;
    }

    [System.Serializable]
    public class Option
    {
        public Button button;
        public MoveTarget[] targets;
    }

    [Header("Remote Panel (리모컨 패널)")]
    public RectTransform remotePanel;
    public Vector2 remoteDownOffset = new Vector2(0f, -50f);

    [Header("Options (버튼 -> 여러 이미지 매핑)")]
    public Option[] options;

    [Header("Optional: Remote Open Button")]
    public Button openRemoteButton;          // 리모컨 여는 버튼(원하면 연결)
    public bool resetImageWhenOpenRemote = false; // 리모컨 열 때 메인 이미지 원복할지

    public void OpenRemote()
    {
        // Open and reset are relative moves, so they must alternate; two opens in a row shift the
        // panel twice.
        remotePanel.anchoredPosition += remoteDownOffset;
    }

    public void ResetAll()
    {
        // Subtracts the same offset OpenRemote adds, returning to the start only after one
        // matching open.
        remotePanel.anchoredPosition -= remoteDownOffset;
    }
}
