/*
 * Watches every frame for an end condition and loads the matching ending scene. Money at or below
 * zero has priority: it starts a coroutine that raises OnBankruptcyWarning, waits in real time and
 * then loads the bankruptcy scene. Only once StageManager reports the day as ended does
 * CheckEnding test bankruptcy, approved humans and the last day, in that order. endingTriggered is
 * the shared guard; both paths set it before loading a scene, so Update stops testing. The object
 * persists across scene loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingManager : MonoBehaviour
{
    public static EndingManager Instance { get; private set; }

    [Header("Refs")]
    [SerializeField] private EconomyManager economy;
    [SerializeField] private StageManager stage;
    [SerializeField] private EntrantManager entrant;

    [Header("Scene Names")]
    [SerializeField] private string endingBankruptcyScene = "Ending_Bankruptcy";
    [SerializeField] private string titleScene = "TitleScene";

    [Header("Timing")]
    [SerializeField] private float bankruptcyPreDelay = 0.3f;

    [Header("Human Approval")]
    [SerializeField] private int requiredHumanApproval = 10;

    /// <summary>
    /// While true, Update returns at once. This stops BankruptcySequence from being started again
    /// on every frame of its delay.
    /// </summary>
    private bool endingTriggered = false;

    // UI가 구독할 이벤트(파산 경고 띠)
    public static event System.Action OnBankruptcyWarning;

    void Awake()
    {
        // The next game's inspection scene brings a copy: it clears endingTriggered, so an ending can fire again.
        if (Instance != null) { Instance.endingTriggered = false; Destroy(gameObject); return; }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (endingTriggered) return;

        // Bankruptcy is tested on every frame, even in the middle of a day. The end-of-day checks
        // run only while money is above zero.
        if (EconomyManager.Instance != null && EconomyManager.Instance.CurrentMoney <= 0)
            StartCoroutine(BankruptcySequence()); // 코루틴으로 분리
        else if (StageManager.Instance != null && StageManager.Instance.isDayEnded)
            CheckEnding();
    }

    /// <summary>
    /// The first condition that matches wins. For example, with 10 approved humans on day 10,
    /// HumanApproval is chosen over DayClear. If none match, nothing is set, so Update calls this
    /// again on each frame while isDayEnded stays true.
    /// </summary>
    void CheckEnding()
    {
        // 다음 날 씬이 다시 로드되면 그 씬의 매니저를 쓴다
        if (stage == null) stage = StageManager.Instance;
        // The serialized references can point at objects from a scene that has since unloaded.
        // Falling back to the current singletons picks up the reloaded scene's managers.
        if (entrant == null) entrant = EntrantManager.Instance;

        // 1️⃣ 파산 체크
        if (economy.CurrentMoney <= 0)
        {
            TriggerEnding(EndingType.Bankruptcy);
            return;
        }

        // 2️⃣ 인간 구출 성공 체크
        if (entrant.ApprovedHumanCount >= requiredHumanApproval)
        {
            TriggerEnding(EndingType.HumanApproval);
            return;
        }

        // 3️⃣ 정상 마감 (10일 완료)
        if (stage.CurrentDay >= stage.MaxDay)
        {
            TriggerEnding(EndingType.DayClear);
        }
    }

    void TriggerEnding(EndingType type)
    {
        endingTriggered = true;

        Debug.Log($"엔딩 발생: {type}");

        switch (type)
        {
            case EndingType.Bankruptcy:
                SceneManager.LoadScene("Ending_Bankruptcy");
                break;

            case EndingType.HumanApproval:
                SceneManager.LoadScene("Ending_Human");
                break;

            case EndingType.DayClear:
                SceneManager.LoadScene("Ending_DayClear");
                break;
        }
    }

    private IEnumerator BankruptcySequence()
    {
        // This is set before the first yield, so the next frame's Update cannot start a second
        // sequence.
        endingTriggered = true;

        // 띠 표시
        OnBankruptcyWarning?.Invoke();

        // 띠가 뜰 틈을 주기
        yield return new WaitForSecondsRealtime(bankruptcyPreDelay);

        // 파산 엔딩 씬으로
        SceneManager.LoadScene(endingBankruptcyScene);
    }
}
