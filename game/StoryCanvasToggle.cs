using System.Collections;
using UnityEngine;

public class StoryCanvasToggle : MonoBehaviour
{
    public enum PauseMode
    {
        DisableGameRoot,      // gameRoot를 꺼버림 (코루틴도 정지됨)
        DisableScriptsOnly,   // 컴포넌트들만 끔 (코루틴도 정지됨)
        TimeScaleZero         // 시간 멈춤 (statsUpdateRoutine 같은 것도 멈춤)
    }

    [Header("Canvas")]
    [SerializeField] private GameObject storyCanvas;
    [SerializeField] private GameObject gameCanvas;

    [Header("Pause ONLY Game Side")]
    [SerializeField] private GameObject gameRoot;          // 끄고 싶으면 이것만 넣어도 됨
    [Tooltip("gameRoot를 끄기 싫다면, 멈출 스크립트들을 여기에 넣으세요.")]
    [SerializeField] private MonoBehaviour[] gameScriptsToDisable; // 끄고 싶을 때 이것만 사용

    [Header("Pause Mode")]
    [SerializeField] private PauseMode pauseMode = PauseMode.DisableScriptsOnly;

    [Header("Fade (Optional)")]
    [SerializeField] private CanvasGroup storyCanvasGroup; // storyCanvas에 CanvasGroup 붙이면 켜서 페이드
    [SerializeField] private float fadeOutDuration = 0.15f;

    [Header("Skip Inputs")]
    [SerializeField] private bool useSpacebar = true;
    [SerializeField] private bool useEnter = true;
    [SerializeField] private bool useLeftClick = true;


    [Header("Disable Story Scripts After End")]
    [SerializeField] private MonoBehaviour[] storyScriptsToDisable; // Story 쪽에서 끄고 싶은 스크립트들

    [Header("DEV RESET (REMOVE LATER)")]
    [SerializeField] private KeyCode resetKey = KeyCode.R;

    private bool finished = false;
    private float prevTimeScale = 1f;


    private void Start()
    {
        // ✅ 이미(1회라도) 스토리를 봤다면 "처음부터" 스토리 캔버스를 아예 안 띄움
        if (StoryProgress.HasSeenStory())
        {
            ForceStartGameImmediately();
            return;
        }

        // 처음에만 Story 보여주기
        if (storyCanvas != null) storyCanvas.SetActive(true);
        if (gameCanvas != null) gameCanvas.SetActive(false);

        // 게임 진행 멈추기
        PauseGameSide(true);

        // (선택) StoryCanvas는 클릭으로 스킵하고 싶으면 interactable 유지
        if (storyCanvasGroup != null)
        {
            storyCanvasGroup.alpha = 1f;
            storyCanvasGroup.interactable = true;
            storyCanvasGroup.blocksRaycasts = true;
        }
    }

    private void Update()
    {
        // ✅ 개발용: 리셋 키 누르면 초기화
        if (Input.GetKeyDown(resetKey))
        {
            StoryProgress.ResetStorySeen();
            Debug.Log("[STORY] ResetStorySeen()");
        }

        if (finished) return;

        // 스페이스바 또는 엔터 또는 왼쪽 클릭으로 스킵
        if (!IsSkipPressed()) return;

        SkipStory();
    }

    private bool IsSkipPressed()
    {
        if (useSpacebar && Input.GetKeyDown(KeyCode.Space)) return true;
        if (useEnter && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))) return true;
        if (useLeftClick && Input.GetMouseButtonDown(0)) return true;

        return false;
    }

    private void ForceStartGameImmediately()
    {
        finished = true;

        if (storyCanvas != null) storyCanvas.SetActive(false);
        if (gameCanvas != null) gameCanvas.SetActive(true);

        PauseGameSide(false);
    }

    /// <summary>
    /// 스토리 끝 (처음 상자 누름) 또는 다시 스킵 (첫 스페이스바 누름) 통합 처리
    /// GameCanvas 켜고 StoryCanvas를 숨기는 건 동일
    /// </summary>
    public void FinishStory() // 첫 스토리 종료 (상자 누름)
    {
        if (finished) return;
        finished = true;

        StartCoroutine(EndRoutine());
    }

    public void SkipStory() // 스킵 (옵션)
    {
        if (finished) return;
        finished = true;

        StartCoroutine(EndRoutine());
    }

    /// <summary>
    /// X 버튼 전용: 스토리를 봤다고 "처리하지 않고" 스토리 캔버스만 닫음.
    /// 결과: gameCanvas 켜짐 + 게임 재개 + HasSeenStory는 false 유지
    /// </summary>
    public void CloseStoryWithoutSaving()
    {
        if (finished) return;
        finished = true;

        StartCoroutine(EndRoutine(false));
    }

    private IEnumerator EndRoutine(bool markSeen = true)
    {
        if (markSeen)
            StoryProgress.MarkStorySeen();

        // ✅ 1) StoryCanvas를 끄기 전에 "페이드아웃" (없으면 스킵)
        if (storyCanvasGroup != null && fadeOutDuration > 0f)
        {
            float t = 0f;
            float startAlpha = storyCanvasGroup.alpha;

            // 페이드 중 스토리 클릭/레이캐스트 막기 (원하면)
            storyCanvasGroup.interactable = false;
            storyCanvasGroup.blocksRaycasts = false;

            while (t < fadeOutDuration)
            {
                t += Time.unscaledDeltaTime;
                storyCanvasGroup.alpha = Mathf.Lerp(startAlpha, 0f, t / fadeOutDuration);
                yield return null;
            }

            storyCanvasGroup.alpha = 0f;
        }

        // ✅ 2) 스토리 전용 스크립트 끄기 (원하는 것만)
        if (storyScriptsToDisable != null)
        {
            foreach (var s in storyScriptsToDisable)
            {
                if (s != null) s.enabled = false;
            }
        }

        // ✅ 3) Canvas 전환
        if (storyCanvas != null) storyCanvas.SetActive(false);
        if (gameCanvas != null) gameCanvas.SetActive(true);

        // ✅ 4) 게임 일시정지 해제
        PauseGameSide(false);
    }

    /// <summary>
    /// 핵심: 정지/복구를 여기 한 곳에서만 처리
    /// </summary>
    private void PauseGameSide(bool pause)
    {
        // ✅ 1) (원하면) 전체 멈춤
        if (pauseMode == PauseMode.TimeScaleZero)
        {
            if (pause)
            {
                prevTimeScale = Time.timeScale;
                Time.timeScale = 0f;
            }
            else
            {
                Time.timeScale = (prevTimeScale <= 0f) ? 1f : prevTimeScale;
            }
        }
        // ✅ 2) 게임 루트 통째로 끄기
        else if (pauseMode == PauseMode.DisableGameRoot)
        {
            if (gameRoot != null)
                gameRoot.SetActive(!pause);
        }

        // ✅ 3) 특정 스크립트만 끄기(리스트 지정)
        if (gameScriptsToDisable != null)
        {
            foreach (var s in gameScriptsToDisable)
            {
                if (s != null) s.enabled = !pause;
            }
        }
    }

}
