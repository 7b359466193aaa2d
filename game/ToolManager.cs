using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro; // 텍스트 프로 사용

/// <summary>
/// Handles the spray and scanner tools, both gated by inventory or state on other managers.
/// </summary>
public class ToolManager : MonoBehaviour
{
    public static ToolManager Instance;

    [Header("UI 연결")]
    public Button sprayButton; // 스프레이 버튼
    public TMP_Text sprayCountText; // 남은 횟수 텍스트 (예: 0 / 3)

    [Header("Scanner 감별칩")]
    public Button scannerButton;
    public TMP_Text scannerResultText; // 결과 텍스트 "인간입니다" / "기계입니다"
    public GameObject scannerResultPanel; // 그걸 보여줄 뒤판

    // 스프레이 버튼 클릭
    public void TryUseSpray()
    {
        Debug.Log("스프레이 시도!");

        // Spraying is refused outside Waiting, matching the window where
        // ConfirmDecision accepts input.
        if (EntrantManager.Instance == null || EntrantManager.Instance.currentState != EntrantState.Waiting)
        {
            Debug.LogError("심사 대기 중일 때만 스프레이를 사용할 수 있습니다");
            return;
        }

        var data = EntrantManager.Instance.currentData;

        if (data.HasStain)
        {
            // Each cleaning spends one bought spray; with none left the stain stays and nothing is paid.
            if (GlobalDataManager.Instance == null || !GlobalDataManager.Instance.UseItem(ShopItemType.Item_WashSpray))
                return;

            if (EconomyManager.Instance != null)
            {
                // Cleaning pays a 500 bonus.
                EconomyManager.Instance.AddMoney(500);
                Debug.Log("보넌스 500원");
            }

            EntrantManager.Instance.ClearStains();
            // Clearing the flag lets the following decision be judged normally instead of charging
            // the stain penalty.
            data.HasStain = false;
            Debug.Log("[청소 완료] 지저분함 초기화.");
            UpdateUI();
        }
    }

    // 스캐너 버튼 클릭
    public void TryUseScanner()
    {
        Debug.Log("Scanner 버튼 클릭됨!");

        if (GlobalDataManager.Instance == null || EntrantManager.Instance == null) return;

        // 정답 판정은 즉시 
        bool isHuman = EntrantManager.Instance.currentData.IsHumanMask;

        StartCoroutine(CoScannerFlow(isHuman));
    }

    // UI 갱신
    public void UpdateUI()
    {
        // 숫자 표시
        if (sprayCountText != null && GlobalDataManager.Instance != null)
        {
            int count;
            // A missing key leaves count at 0, so the label reads zero for items never bought.
            GlobalDataManager.Instance.inventory.TryGetValue(ShopItemType.Item_WashSpray, out count);
            sprayCountText.text = "Items : " + count;
        }
    }

    private IEnumerator CoScannerFlow(bool isHuman)
    {
        // 상점구매 확인
        int chipCount;
        GlobalDataManager.Instance.inventory.TryGetValue(ShopItemType.ScannerChip, out chipCount);
        // Without a chip the coroutine ends silently with no panel shown; chips are checked but
        // not spent.
        if (chipCount <= 0)
            yield break;

        if (scannerResultPanel != null) scannerResultPanel.SetActive(true);

        // Thinking... 상태
        if (scannerResultText != null)
        {
            scannerResultText.text = "Thinking...";
            scannerResultText.color = Color.cyan; // 지정 안하면 기본 값
        }

        // 1초 대기
        yield return new WaitForSeconds(1.0f);

        // 사운드 틀으면서 결과 표시
        if (scannerResultText != null)
        {
            if (isHuman)
            {
                scannerResultText.text = "인간입니다";
                scannerResultText.color = Color.blue;

                // SoundManager.I is used without a null check here, unlike the other callers.
                SoundManager.I.Play("scanner_human");
            }
            else
            {
                scannerResultText.text = "기계입니다";
                scannerResultText.color = Color.red;

                SoundManager.I.Play("scanner_machine");
            }
        }

        UpdateUI();
    }
}
