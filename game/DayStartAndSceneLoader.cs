/*
 * Starts a day when StartDayBySiren is called. It shows a day message built from the global stage
 * index for messageSeconds, hides it, and asks the LineAnimation to call the next entrant. When
 * LineAnimation reports an entrant reaching the desk, the inspection scene is loaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class DayStartAndSceneLoader : MonoBehaviour
{
    [Header("Day")]
    [SerializeField] private int dayNumber = 1;

    [Header("Refs")]
    [SerializeField] private LineAnimation line;
    [SerializeField] private TMP_Text dayText;

    [SerializeField] private string messageFormat = "{0}일차 시작하겠습니다";
    [Header("UI Timing")]
    [SerializeField] private float messageSeconds = 1.2f;

    [Header("Scene")]
    [SerializeField] private string inspectionSceneName = "InspectionScene";

    /// <summary>
    /// Set on the first call and never cleared here, so repeated calls start the day only once.
    /// </summary>
    private bool busy = false;

    /// <summary>
    /// Awake runs before OnEnable, so a reference found here is the one OnEnable subscribes to.
    /// </summary>
    private void Awake()
    {
        // 씬에서 못 넣었을 때 안전장치
        if (line == null)
            line = FindFirstObjectByType<LineAnimation>();

        // DayText는 시작 시 숨김 (처음 화면: TEXT + 마우스 이미지)
        if (dayText != null)
            dayText.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // 입국자가 검문 진입점(Desk Slot0) 도착하면 InspectionScene으로 이동
        if (line != null)
            line.OnEntrantEnteredDesk += HandleEntrantEnteredDesk;
    }

    private void OnDisable()
    {
        if (line != null)
            line.OnEntrantEnteredDesk -= HandleEntrantEnteredDesk;
    }

    // SirenClick에서 호출할 함수
    public void StartDayBySiren()
    {
        if (busy) return;
        busy = true;
        StartCoroutine(StartDayRoutine());
    }

    private IEnumerator StartDayRoutine()
    {
        // "N일차 시작하겠습니다" 표시
        if (GlobalDataManager.Instance != null)
            dayNumber = GlobalDataManager.Instance.currentStageIndex + 1;
        if (dayText != null)
        {
            dayText.text = string.Format(messageFormat, dayNumber);
            dayText.gameObject.SetActive(true);
        }

        // Scaled-time wait, unlike the real-time waits in the ending directors.
        yield return new WaitForSeconds(messageSeconds);

        // DayText 숨김
        if (dayText != null)
            dayText.gameObject.SetActive(false);

        // 입국자 1명 호출
        if (line != null)
            line.CallNext();
    }

    private void HandleEntrantEnteredDesk(Entrant entrant)
    {
        SceneManager.LoadScene(inspectionSceneName);
    }
}
