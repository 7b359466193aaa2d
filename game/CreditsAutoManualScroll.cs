/*
 * Scrolls a credits list upward through a masked viewport until its last line clears the top, then
 * holds it there. Each enable hides the list, waits two frames for layout, parks its top just
 * below the viewport and shows it again. Update then moves it by a speed scaled by held keys and
 * checks the end every frame. Escape returns to the title scene, even after the end. Each input
 * action can be switched off through a list that is folded into a dictionary, and actions absent
 * from it count as enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CreditsAutoManualScroll : MonoBehaviour
{
    public enum InputAction
    {
        ExitToTitle,
        SpeedUpFast,   // Space
        SpeedUp,       // Up
        SlowDown       // Down
    }

    [System.Serializable]
    public class InputToggleEntry
    {
        public InputAction action;

        /// <summary>
        /// Entries default to enabled when created in the inspector.
        /// </summary>
        public bool enabled = true;
    }

    [Header("Refs")]
    [SerializeField] private RectTransform viewport;        // Mask
    [SerializeField] private RectTransform content;         // Content (CreditList)
    [SerializeField] private CanvasGroup contentCanvasGroup; // 초기 위치 잡는 동안 숨김용
    [Header("Speed")]
    [SerializeField] private float baseSpeed = 30f;
    [SerializeField] private float spaceFastMultiplier = 3f;
    [SerializeField] private float upMultiplier = 2f;
    [SerializeField] private float downMultiplier = 0.5f;

    [Header("Start / End Padding")]
    [SerializeField] private float startPadding = 120f; // 하단 Mask "밖"에서 시작하도록
    [SerializeField] private float endPadding = 40f;    // 끝나면 임팩트 여백 (양수값)

    [Header("Exit")]
    [SerializeField] private string titleSceneName = "TitleScene";

    [Header("Optional")]
    [SerializeField] private bool resetOnEnable = true;
    [Header("Input Toggles (Expandable)")]
    [Tooltip("여기에 액션을 추가/ONOFF 하세요. 리스트에 없는 액션은 기본적으로 '활성' 처리됩니다.")]
    [SerializeField]
    private List<InputToggleEntry> inputToggles = new List<InputToggleEntry>
    {
        new InputToggleEntry{ action = InputAction.ExitToTitle, enabled = true },
        new InputToggleEntry{ action = InputAction.SpeedUpFast, enabled = true },
        new InputToggleEntry{ action = InputAction.SpeedUp, enabled = true },
        new InputToggleEntry{ action = InputAction.SlowDown, enabled = true },
    };

    private bool reachedEnd = false;
    private Coroutine resetRoutine;
    /// <summary>
    /// Built from inputToggles and rebuilt after each change to the list, which SetEnabled and
    /// NormalizeToggles both do.
    /// </summary>
    private Dictionary<InputAction, bool> toggleMap;

    private void Awake()
    {
        BuildToggleMap();
    }

    private void OnValidate()
    {
        NormalizeToggles();
    }

    private void OnEnable()
    {
        reachedEnd = false;
        if (!resetOnEnable) return;
        if (contentCanvasGroup != null) contentCanvasGroup.alpha = 0f;

        // Stops a reset still pending from an earlier enable, so two routines never move the
        // content.
        if (resetRoutine != null) StopCoroutine(resetRoutine);
        resetRoutine = StartCoroutine(ResetToBottomRoutine());
    }

    private System.Collections.IEnumerator ResetToBottomRoutine()
    {
        // 캔버스/레이아웃/메쉬가 한 프레임 정도는 안정화가 필요
        yield return null;
        yield return null;

        // With either reference missing the routine ends here and alpha stays at 0.
        if (viewport == null || content == null) yield break;

        Canvas.ForceUpdateCanvases();
        LayoutRebuilder.ForceRebuildLayoutImmediate(content);

        ResetToBottomOutside();

        if (contentCanvasGroup != null) contentCanvasGroup.alpha = 1f;
    }

    private void Update()
    {
        if (viewport == null || content == null) return;

        // Tested before the reachedEnd return, so Escape still works once scrolling has stopped.
        if (IsEnabled(InputAction.ExitToTitle) && Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(titleSceneName);
            return;
        }
        if (reachedEnd) return;

        float speed = baseSpeed;

        // Multipliers compound: with baseSpeed 30, holding Space and Up gives 30 × 3 × 2 = 180
        // units per second. Time.deltaTime is scaled, so a timeScale of 0 stops the scroll.
        if (IsEnabled(InputAction.SpeedUpFast) && Input.GetKey(KeyCode.Space)) speed *= spaceFastMultiplier;
        if (IsEnabled(InputAction.SpeedUp) && Input.GetKey(KeyCode.UpArrow)) speed *= upMultiplier;
        if (IsEnabled(InputAction.SlowDown) && Input.GetKey(KeyCode.DownArrow)) speed *= downMultiplier;

        content.localPosition += Vector3.up * speed * Time.deltaTime;

        CheckEndAndClamp();
    }

    private void ResetToBottomOutside()
    {
        Bounds b = RectTransformUtility.CalculateRelativeRectTransformBounds(viewport, content);
        // Bounds are in viewport space. With viewport height 600 and startPadding 120 this gives
        // -420; if the content's top is at 300, offsetY is -720 and the content moves down until
        // its top sits at -420.
        float bottomOutsideY = -(viewport.rect.height * 0.5f) - startPadding;
        float offsetY = bottomOutsideY - b.max.y;

        content.localPosition += new Vector3(0f, offsetY, 0f);
        reachedEnd = false;
    }

    private void CheckEndAndClamp()
    {
        Bounds b = RectTransformUtility.CalculateRelativeRectTransformBounds(viewport, content);

        float targetY = (viewport.rect.height * 0.5f) + endPadding;

        // Once the content's bottom passes targetY, diff is zero or negative and pulls it back to
        // exactly targetY, removing any overshoot from a long frame.
        if (b.min.y >= targetY)
        {
            float diff = targetY - b.min.y;
            content.localPosition += new Vector3(0f, diff, 0f);
            reachedEnd = true;
        }
    }


    private void BuildToggleMap()
    {
        if (toggleMap == null)
            toggleMap = new Dictionary<InputAction, bool>();

        toggleMap.Clear();

        if (inputToggles == null) return;

        for (int i = 0; i < inputToggles.Count; i++)
        {
            var entry = inputToggles[i];
            // A later entry for the same action overwrites an earlier one, matching
            // NormalizeToggles, which keeps the last.
            toggleMap[entry.action] = entry.enabled;
        }
    }

    public bool IsEnabled(InputAction action)
    {
        // Covers calls that arrive before Awake has built the map.
        if (toggleMap == null) BuildToggleMap();

        if (toggleMap.TryGetValue(action, out bool enabled))
            return enabled;

        // 리스트에 없는 액션은 기본 ON (확장 시 SetEnabled로 추가만 하면 됨)
        return true;
    }

    public void SetEnabled(InputAction action, bool enabled)
    {
        if (inputToggles == null) inputToggles = new List<InputToggleEntry>();

        bool found = false;
        for (int i = 0; i < inputToggles.Count; i++)
        {
            if (inputToggles[i].action == action)
            {
                inputToggles[i].enabled = enabled;
                found = true;
                break;
            }
        }

        if (!found)
        {
            inputToggles.Add(new InputToggleEntry { action = action, enabled = enabled });
        }

        BuildToggleMap();
    }

    private void NormalizeToggles()
    {
        if (inputToggles == null) inputToggles = new List<InputToggleEntry>();

        // 중복 액션이 있으면 마지막 항목을 우선
        HashSet<InputAction> seen = new HashSet<InputAction>();
        // Walking backward keeps the last entry for each action and lets RemoveAt run without
        // shifting indices still to be visited.
        for (int i = inputToggles.Count - 1; i >= 0; i--)
        {
            InputAction action = inputToggles[i].action;
            if (seen.Contains(action))
            {
                inputToggles.RemoveAt(i);
                continue;
            }
            seen.Add(action);
        }

        BuildToggleMap();
    }
}
