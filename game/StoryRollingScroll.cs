/*
 * Scrolls a content RectTransform upward through a viewport in unscaled time, then fires the
 * story's finish once it has scrolled fully past. On enable or ResetRoll, the content is hidden
 * and two frames pass before layout is forced. The content is then placed below the viewport, and
 * only after that is it shown, so its first jump is never seen. Update moves the content each
 * frame and CheckEndAndClamp sets reachedEnd. Update then starts AutoStartRoutine once, and that
 * routine calls StoryCanvasToggle.FinishStory.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StoryRollingScroll : MonoBehaviour
{
    [Header("Refs")]
    [SerializeField] private RectTransform viewport;      // Mask/Viewport RectTransform
    [SerializeField] private RectTransform content;       // 롤링되는 RectTransform (보통 롤링 텍스트 오브젝트)
    [SerializeField] private CanvasGroup contentCanvasGroup; // 처음 한번 alpha=0으로 숨길 때 사용
    [Tooltip("비워두면 씬에서 자동으로 찾음")]
    [SerializeField] private StoryCanvasToggle storyToggle;

    [Header("Speed")]
    [SerializeField] private float baseSpeed = 30f;

    [Header("Start / End Padding")]
    [SerializeField] private float startPadding = 120f;
    [SerializeField] private float endPadding = 40f;

    [Header("Optional")]
    [SerializeField] private bool resetOnEnable = true;
    [Tooltip("끝까지 도달하면 자동으로 멈춤")]
    [SerializeField] private bool stopAtEnd = true;


    [Header("Auto Start Game On End")]
    [Tooltip("끝나면 StoryCanvasToggle.FinishStory() 호출")]
    [SerializeField] private bool autoStartGameOnEnd = true;

    [Tooltip("끝 도달 후 자동 시작까지 딜레이(연출용)")]
    [SerializeField] private float autoStartDelay = 0.3f;

    /// <summary>
    /// reachedEnd and autoStarted are both reset together in OnEnable and ResetRoll. autoStarted
    /// makes sure FinishStory is scheduled at most once per roll.
    /// </summary>
    private bool reachedEnd = false;
    private bool autoStarted = false;
    /// <summary>
    /// Holds the pending reset so that a new reset can stop it first. This keeps two placement
    /// routines from running at once.
    /// </summary>
    private Coroutine resetRoutine;

    void OnEnable()
    {
        reachedEnd = false;
        autoStarted = false;

        // ✅ 레이아웃 계산 끝나기 전엔 숨김 (처음 점프 안 보임)
        if (contentCanvasGroup != null)
            contentCanvasGroup.alpha = 0f;

        if (!resetOnEnable) return;

        if (resetRoutine != null)
            StopCoroutine(resetRoutine);

        resetRoutine = StartCoroutine(ResetToBottomRoutine());
    }

    private IEnumerator ResetToBottomRoutine()
    {
        // ✅ 2프레임 기다려서 Content 크기/레이아웃 계산을 확정시킴
        yield return null;
        yield return null;

        // Bounds are measured only after layout is forced. Otherwise the content's size could
        // still be stale and the start position would be wrong.
        if (viewport == null || content == null) yield break;

        // 레이아웃 강제 갱신
        Canvas.ForceUpdateCanvases();
        LayoutRebuilder.ForceRebuildLayoutImmediate(content);

        // 계산 끝난 상태에서 시작 위치 세팅
        ResetToBottomOutside();

        // 완전히 준비된 뒤에 보여주기
        if (contentCanvasGroup != null)
            contentCanvasGroup.alpha = 1f;
    }

    void Update()
    {
        if (viewport == null || content == null) return;

        if (reachedEnd)
        {
            // 끝에 도달했으면: (1) 자동 시작 (2) 더 이상 움직이지 않음
            if (autoStartGameOnEnd && !autoStarted)
            {
                autoStarted = true;
                StartCoroutine(AutoStartRoutine());
            }

            // With stopAtEnd off, movement continues, but each step is pulled back again by
            // CheckEndAndClamp, so the content stays at the end line.
            if (stopAtEnd) return;
        }

        // The content moves up by baseSpeed units per second of unscaled time, so the scroll keeps
        // going even when timeScale is 0.
        content.localPosition += Vector3.up * baseSpeed * Time.unscaledDeltaTime;

        CheckEndAndClamp();
    }
    private IEnumerator AutoStartRoutine()
    {
        // The wait uses real time, so it still elapses while the game is paused.
        if (autoStartDelay > 0f)
            yield return new WaitForSecondsRealtime(autoStartDelay);

        // toggle 참조가 비어있으면 씬에서 찾기
        if (storyToggle == null)
            storyToggle = FindFirstObjectByType<StoryCanvasToggle>();

        if (storyToggle != null)
        {
            storyToggle.FinishStory();
        }
        else
        {
            Debug.LogWarning("[StoryRollingScroll] StoryCanvasToggle not found. Can't auto start game.");
        }
    }
    /// <summary>
    /// Public restart that takes the same hide, place and show path as OnEnable, even when
    /// resetOnEnable is off.
    /// </summary>
    public void ResetRoll()
    {
        reachedEnd = false;
        autoStarted = false;

        if (resetRoutine != null)
            StopCoroutine(resetRoutine);

        resetRoutine = StartCoroutine(ResetToBottomRoutine());
    }
    public bool IsReachedEnd() => reachedEnd;
    private void ResetToBottomOutside()
    {
        Bounds b = RectTransformUtility.CalculateRelativeRectTransformBounds(viewport, content);

        float viewportTopLocalY = viewport.rect.height * 0.5f;

        // The content's top edge is moved to half the viewport height below the viewport origin,
        // then startPadding further down. For example, with height 600, padding 120 and content
        // top at 200, deltaY is -300 - 120 - 200 = -620, so the top ends at -420.
        float deltaY = (-viewportTopLocalY - startPadding) - b.max.y;
        content.localPosition += new Vector3(0f, deltaY, 0f);
    }

    private void CheckEndAndClamp()
    {
        Bounds b = RectTransformUtility.CalculateRelativeRectTransformBounds(viewport, content);
        // The end line is half the viewport height above the viewport origin, plus endPadding.
        // With height 600 and padding 40, the line is at 340.
        float viewportBottomLocalY = viewport.rect.height * 0.5f + endPadding;

        if (b.min.y >= viewportBottomLocalY)
        {
            // Any overshoot is pulled back so the content's bottom sits exactly on the line. For
            // example, a bottom at 343 against a line at 340 moves the content down by 3.
            float clampDelta = viewportBottomLocalY - b.min.y;
            content.localPosition += new Vector3(0f, clampDelta, 0f);
            reachedEnd = true;
        }
    }
}
