using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// Each console button shows one check of the current entrant. Only the captcha check runs over
/// time, and it closes the panel when it ends.
/// Drives the remote panel readouts for the entrant currently at the desk, read from EntrantManager
/// on each button press.
/// </summary>
public class RemoteControlManager : MonoBehaviour
{
    [Header("Main Panel")]
    public GameObject remoteMainPanel; // 원격 조작판 전체 오브젝트

    [Header("Display UI")]
    public TextMeshProUGUI monitorDisplayText; // 모니터 화면의 공통 텍스트

    [Header("Thermometer UI")]
    public GameObject temperYellowObj;
    public GameObject temperOrangeObj;
    public GameObject temperRedObj;
    public TextMeshProUGUI temperText;

    [Header("Sound Check UI")]
    public GameObject soundNormalObj;
    public GameObject soundNoisyObj;
    public GameObject soundHeartObj;

    [Header("Captcha UI")]
    public GameObject captchaPassObj;
    public GameObject captchaFailedObj;
    public GameObject[] captchaTimerImages;

    // 동시 실행 방지용 변수
    private bool isCaptchaProcessing = false;

    // ================================================================
    // 1. 버튼 클릭 이벤트 (Button OnClick에 연결)
    // ================================================================

    // Serial Number 버튼 클릭 시 (장비 상단)
    public void OnClickSerialNumber()
    {
        // Every handler returns without touching the screen when no entrant is loaded.
        if (!EntrantManager.Instance) return;
        IdentificationData data = EntrantManager.Instance.GetCurrentData();
        if (data == null) return;

        // 코루틴이나 상태 UI 관련 로직 없이, 텍스트만 갱신하고 끝냅니다.
        monitorDisplayText.text = "SERIAL ID:\n" + data.Actual_ID;

        if (SoundManager.I != null) SoundManager.I.Play("remote_select");
    }

    // 온도 체크
    public void OnClickTemperature()
    {
        if (!EntrantManager.Instance)
        {
            Debug.LogWarning("[RemoteControl] EntrantManager.Instance is NULL!");
            return;
        }
        IdentificationData data = EntrantManager.Instance.GetCurrentData();
        if (data == null)
        {
            Debug.LogWarning("[RemoteControl] GetCurrentData() is NULL!");
            return;
        }

        // Clears the other layers so only one status layer is lit at a time.
        ResetAllStatusUI(); // 이전 UI 초기화

        float temp = data.Temperature;

        // 1. 모니터 텍스트에 TEMP 기록
        monitorDisplayText.text = $"TEMP: {temp:F1}C";

        if (temperText)
        {
            temperText.text = $"{temp:F1}C";
            temperText.gameObject.SetActive(true);
        }

        // 2. 온도계 색상 레이어 처리
        // 36도 미만 -> 노랑
        // 36도 이상 ~ 40도 미만 -> 주황
        // 40도 이상 -> 빨강
        if (temp >= 40.0f)
        {
            // Checks run from the highest threshold down, so exactly 40.0 shows red and exactly
            // 36.0 shows orange.
            temperRedObj.SetActive(true);
        }
        else if (temp >= 36.0f)
        {
            temperOrangeObj.SetActive(true);
        }
        else
        {
            temperYellowObj.SetActive(true);
        }

        if (SoundManager.I != null) SoundManager.I.Play("remote_select");
    }

    // 사운드 체크
    public void OnClickSoundCheck()
    {
        if (!EntrantManager.Instance) return;
        IdentificationData data = EntrantManager.Instance.GetCurrentData();
        if (data == null) return;

        ResetAllStatusUI();

        // A sound type with no case here leaves the monitor text unchanged and every sound layer
        // off.
        switch (data.Actual_Sound)
        {
            case MachineSoundType.Normal:
                monitorDisplayText.text = "SOUND:\n<color=cyan>STABLE</color>";
                if (soundNormalObj) soundNormalObj.SetActive(true);
                break;

            case MachineSoundType.Noisy:
                monitorDisplayText.text = "SOUND:\n<color=yellow>UNSTABLE NOISE</color>";
                if (soundNoisyObj) soundNoisyObj.SetActive(true);
                break;

            case MachineSoundType.Heartbeat:
                monitorDisplayText.text = "SOUND:\n<color=red>BIO-RESPONSE!!</color>";
                if (soundHeartObj) soundHeartObj.SetActive(true);
                break;
        }

        if (SoundManager.I != null) SoundManager.I.Play("remote_select");
    }

    // 캡차(영상)
    public void OnClickCaptcha()
    {
        if (isCaptchaProcessing) return; // 중복 클릭 방지

        if (!EntrantManager.Instance) return;

        IdentificationData data = EntrantManager.Instance.GetCurrentData();
        if (data == null) return;

        StartCoroutine(CaptchaProcessRoutine(data));
    }

    private IEnumerator CaptchaProcessRoutine(IdentificationData d)
    {
        // Set before the first yield so clicks during the wait are ignored by OnClickCaptcha.
        isCaptchaProcessing = true;
        ResetAllStatusUI();

        monitorDisplayText.text = "ANALYZING...";
        if (SoundManager.I != null) SoundManager.I.Play("remote_select");

        // Captcha 배열 크기에 맞춰 시간을 분할하여 타이머 동작
        float totalWaitTime = d.CaptchaTime > 0 ? d.CaptchaTime : 5f;
        // A CaptchaTime of zero or less falls back to 5 seconds, split evenly across the timer
        // images. For example, 5 s over 5 images shows each for 1 s. With no images the loop is
        // skipped and the result shows at once.
        float stepTime = totalWaitTime / captchaTimerImages.Length;

        for (int i = 0; i < captchaTimerImages.Length; i++)
        {
            // Hides the previous frame so only one timer image is visible.
            if (i > 0) captchaTimerImages[i - 1].SetActive(false);

            if (captchaTimerImages[i] != null)
                captchaTimerImages[i].SetActive(true);

            yield return new WaitForSeconds(stepTime);
        }

        // 마지막 타이머 끄기
        if (captchaTimerImages.Length > 0)
            captchaTimerImages[captchaTimerImages.Length - 1].SetActive(false);

        // 판정 결과 레이어 켜기
        if (d.Actual_Captcha == CaptchaResult.Pass)
        {
            // Only Pass counts as verified. Unknown and every other result show DENIED.
            monitorDisplayText.text = "CAPTCHA:\n<color=cyan>VERIFIED</color>";
            if (captchaPassObj) captchaPassObj.SetActive(true);
        }
        else
        {
            monitorDisplayText.text = "CAPTCHA:\n<color=red>DENIED</color>";
            if (captchaFailedObj) captchaFailedObj.SetActive(true);
        }

        if (SoundManager.I != null)
        {
            if (d.Actual_Captcha == CaptchaResult.Pass) SoundManager.I.Play("captcha_success");
            else SoundManager.I.Play("captcha_fail");
        }

        yield return new WaitForSeconds(1f); // 판정 결과 1초간 노출 후 복귀
        ResetAllStatusUI();
        monitorDisplayText.text = "READY...";

        // The panel closes by itself after a captcha, which ends the console session.
        if (remoteMainPanel != null)
            remoteMainPanel.SetActive(false);


        isCaptchaProcessing = false;
    }



    // ================================================================
    // 3. 공통 유틸리티 함수
    // ================================================================

    /// <summary>
    /// 모든 상태 이미지 레이어와 타이머를 초기화하여 화면을 청소합니다.
    /// </summary>
    public void ResetAllStatusUI()
    {
        // Lists every layer the check handlers can turn on. A new layer must be added here or it
        // stays visible.
        GameObject[] allStatusLayers = {
            temperYellowObj, temperOrangeObj, temperRedObj,
            soundNormalObj, soundNoisyObj, soundHeartObj,
            captchaPassObj, captchaFailedObj
        };

        foreach (var obj in allStatusLayers)
        {
            if (obj) obj.SetActive(false);
        }

        if (temperText) temperText.gameObject.SetActive(false);

        foreach (var timer in captchaTimerImages)
        {
            if (timer) timer.SetActive(false);
        }
    }

    // 리모컨 패널 닫기
    public void OnExitRemoteMenu()
    {
        // Stopping the coroutine skips its own flag reset, so the flag is cleared here. Otherwise
        // the captcha button would stay locked.
        StopAllCoroutines();
        isCaptchaProcessing = false;
        ResetAllStatusUI();
        if (remoteMainPanel) remoteMainPanel.SetActive(false);
    }
}
