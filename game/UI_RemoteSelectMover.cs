/*
 * Pressing an option button shifts that option's images by their own offsets and slides the panel
 * down, and OpenRemote brings the panel back. Awake saves the starting anchored position of the
 * panel and of every target image, and later moves are computed from those saved positions rather
 * than the current ones. Only one option's images are offset at a time, tracked by currentIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_RemoteSelectMover : MonoBehaviour
{
    [Header("Remote Panel (리모컨 패널)")]
    public RectTransform remotePanel;

    public Vector2 remoteDownOffset = new Vector2(0, -300);

    // ✅ 카테고리 버튼마다
    // - "버튼을 누르면 올라갈 이미지 여러개(targets)"
    [System.Serializable]
    public class MoveTarget
    {
        public RectTransform image;
        public Vector2 offset = new Vector2(0, 300);
    }

    [System.Serializable]
    public class Option
    {
        public Button button;
        public MoveTarget[] targets;
    }

    [Header("Options (버튼 -> 여러 이미지 매핑)")]
    public Option[] options;

    [Header("Optional: Remote Open Button")]
    // 리모컨 여는 버튼(원하면 연결)
    public Button openRemoteButton;

    Vector2 remoteStartPos;
    bool remoteIsDown;

    // ✅ 옵션별 각 이미지 시작 위치 저장
    Vector2[][] startPosByOption;
    /// <summary>
    /// Index of the option whose images are currently shifted; -1 means none, which makes
    /// ResetCurrentOptionTargets do nothing.
    /// </summary>
    int currentIndex = -1;

    void Awake()
    {
        if (remotePanel == null)
            remotePanel = GetComponent<RectTransform>();

        remoteStartPos = remotePanel.anchoredPosition;

        // ✅ 옵션별 타겟 개수만큼 시작위치 저장
        startPosByOption = new Vector2[options != null ? options.Length : 0][];

        for (int i = 0; i < options.Length; i++)
        {
            // The listener captures a per-iteration copy, so each button passes its own option
            // index.
            int idx = i;

            int n = (options[idx].targets != null) ? options[idx].targets.Length : 0;
            startPosByOption[idx] = new Vector2[n];

            for (int t = 0; t < n; t++)
            {
                var mt = options[idx].targets[t];
                // Null targets keep a zero start position, but every move and reset skips them, so
                // that value is never applied.
                if (mt != null && mt.image != null)
                    startPosByOption[idx][t] = mt.image.anchoredPosition;
            }

            if (options[idx].button != null)
            {
                // 람다에서 idx를 안전하게 쓰려고 그대로 사용
                options[idx].button.onClick.AddListener(() => OnRemoteButtonClicked(idx));
            }
        }

        if (openRemoteButton != null)
            openRemoteButton.onClick.AddListener(OpenRemote);
    }

    void OnRemoteButtonClicked(int index)
    {
        // ✅ 이전 상태가 남아있으면 원위치로 돌림 (카테고리 전환 안정화)
        ResetCurrentOptionTargets();

        // ✅ 해당 카테고리 이미지 여러개를 모두 오프셋만큼 이동
        var opt = options[index];
        if (opt.targets != null)
        {
            for (int t = 0; t < opt.targets.Length; t++)
            {
                var mt = opt.targets[t];
                if (mt == null || mt.image == null) continue;

                // Position is start plus offset, not current plus offset, so pressing the same
                // option twice leaves the images in place; start (0,-100) with offset (0,300)
                // gives (0,200).
                mt.image.anchoredPosition = startPosByOption[index][t] + mt.offset;
            }
        }

        currentIndex = index;

        // ✅ 리모컨 패널 하강
        MoveRemoteDown();
    }

    void MoveRemoteDown()
    {
        // Like the images, the panel moves relative to its saved start, so it lands at the same
        // spot however often it is sent down.
        remotePanel.anchoredPosition = remoteStartPos + remoteDownOffset;
        remoteIsDown = true;
    }

    // -------------------------
    // ✅ 리모컨 열기 (올라오기)
    // -------------------------
    public void OpenRemote()
    {
        remotePanel.anchoredPosition = remoteStartPos;
        remoteIsDown = false;

        // ✅ (선택) 리모컨 열 때 이미지도 원위치로 돌림
        if (resetImageWhenOpenRemote)
            ResetCurrentOptionTargets();
    }

    /// <summary>
    /// Returns only the last pressed option's images to their saved positions and clears the
    /// selection.
    /// </summary>
    void ResetCurrentOptionTargets()
    {
        if (currentIndex < 0) return;

        var opt = options[currentIndex];
        if (opt.targets != null)
        {
            for (int t = 0; t < opt.targets.Length; t++)
            {
                var mt = opt.targets[t];
                if (mt == null || mt.image == null) continue;

                mt.image.anchoredPosition = startPosByOption[currentIndex][t];
            }
        }

        currentIndex = -1;
    }

    /// <summary>
    /// Unlike ResetCurrentOptionTargets, restores every option's images whichever was pressed last,
    /// and returns the panel to its start.
    /// </summary>
    public void ResetAll()
    {
        remotePanel.anchoredPosition = remoteStartPos;
        remoteIsDown = false;

        for (int i = 0; i < options.Length; i++)
        {
            var opt = options[i];
            if (opt.targets != null)
            {
                for (int t = 0; t < opt.targets.Length; t++)
                {
                    var mt = opt.targets[t];
                    if (mt == null || mt.image == null) continue;

                    mt.image.anchoredPosition = startPosByOption[i][t];
                }
            }
        }

        currentIndex = -1;
    }

    // 리모컨 열 때 메인 이미지 원복할지
    public bool resetImageWhenOpenRemote = true;
}
