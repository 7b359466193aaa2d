using UnityEngine;
using TMPro;
using System.Collections;

/// <summary>
/// Drives the remote panel readouts for the entrant currently at the desk, read from EntrantManager
/// on each button press.
/// </summary>
public class RemoteControlManager : MonoBehaviour
{
    [Header("Main Panel")]
    public GameObject remoteMainPanel;

    [Header("Display UI")]
    public TextMeshProUGUI monitorDisplayText;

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

    // Serial Number 버튼 클릭 시 (장비 상단)
    public void OnClickSerialNumber()
    {
        // Stays 0 when no EntrantManager exists, so the monitor still shows a count.
        int humanCount = 0;
        if (EntrantManager.Instance != null)
            humanCount = EntrantManager.Instance.ApprovedHumanCount;

        if (monitorDisplayText != null)
        {
            monitorDisplayText.text = $"ID Count\nCurrent Human: {humanCount}";
        }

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
        if (EntrantManager.Instance.GetCurrentData() == null)
        {
            Debug.LogWarning("[RemoteControl] GetCurrentData() is NULL!");
            return;
        }

        float temp = EntrantManager.Instance.GetCurrentData().Temperature;

        // The three bands cover every reading: 37.0 and below yellow, above 37.0 up to under 37.4
        // orange, 37.4 and up red.
        temperYellowObj.SetActive(temp <= 37.0f);
        temperOrangeObj.SetActive(temp > 37.0f && temp < 37.4f);
        temperRedObj.SetActive(temp >= 37.4f);

        if (temperText != null)
        {
            temperText.text = temp.ToString("F1") + "°C";
        }

        if (SoundManager.I != null) SoundManager.I.Play("remote_select");
    }

    // 사운드 체크
    public void OnClickSoundCheck()
    {
        // Unlike the thermometer this does not check for null current data, so it must only be
        // pressed while an entrant is loaded.
        if (!EntrantManager.Instance) return;

        MachineSoundType sound = EntrantManager.Instance.GetCurrentData().Actual_Sound;

        soundNormalObj.SetActive(sound == MachineSoundType.Normal);
        soundNoisyObj.SetActive(sound == MachineSoundType.Noisy);
        soundHeartObj.SetActive(sound == MachineSoundType.Heartbeat);

        if (SoundManager.I != null) SoundManager.I.Play("remote_select");
    }

    // 캡차(영상) 
    public void OnClickCaptcha()
    {
        if (!EntrantManager.Instance) return;
        IdentificationData d = EntrantManager.Instance.GetCurrentData();

        StartCoroutine(CaptchaAnimation(d));
    }

    // 로봇: Timer -> Done -> 결과
    // 게스트: No Timer -> 결과  (+ No Timer 동안 monitorDisplayText를 N/A로)
    IEnumerator CaptchaAnimation(IdentificationData d)
    {
        // Only a None captcha skips the timer; RequestSpawn always sets Pass or Fail, so None
        // appears only in data built elsewhere.
        bool showTimer = (d.Actual_Captcha != CaptchaResult.None);

        // 이전 캡차 이미지 끄기
        captchaPassObj.SetActive(false);
        captchaFailedObj.SetActive(false);
        // Clears the previous run first, since a second press starts another coroutine over the
        // same objects.
        if (captchaTimerImages != null)
        {
            foreach (var img in captchaTimerImages)
                if (img != null) img.SetActive(false);
        }

        // ------------------------------
        // (게스트) Captcha None이면 "No Timer" 상태 표시
        // ------------------------------
        if (!showTimer && monitorDisplayText != null)
        {
            // An empty ID or PW is shown with the same placeholder text the data may already hold.
            string idStr = (d.Actual_ID == "" || d.Actual_ID == "없음") ? "없음" : d.Actual_ID;
            string pwStr = (d.Actual_PW == "" || d.Actual_PW == "없음") ? "없음" : d.Actual_PW;

            monitorDisplayText.text =
                "Complete\n" +
                $"ID: {idStr}\n" +
                $"PW: {pwStr}\n" +
                "CAPTCHA: N/A";
        }

        if (SoundManager.I != null) SoundManager.I.Play("remote_select");
        yield return new WaitForSeconds(0.5f);

        // ------------------------------
        // 캡차(로봇만) 타이머
        // ------------------------------
        if (showTimer)
        {
            if (captchaTimerImages != null)
            {
                foreach (var img in captchaTimerImages)
                    if (img != null) img.SetActive(true);
            }

            // With no timer array count falls back to 1, but the index reads below still need the
            // array, so it must be assigned when showTimer is true.
            int count = captchaTimerImages != null ? captchaTimerImages.Length : 1;
            float totalTime = d.CaptchaTime;
            // A zero or negative CaptchaTime would make every wait instant, so it is raised to one
            // second.
            if (totalTime <= 0f) totalTime = 1f;

            // Example: CaptchaTime 0.6 gives three 0.2 s steps that hide images 2, 1 and 0, then
            // 0.3 s with Done shown.
            float intervalThree = totalTime / 3f;
            float intervalTwo = totalTime / 2f;

            // 3개(또는 5개) -> 2개 -> 1개 -> Done
            if (count > 2 && captchaTimerImages[2] != null) captchaTimerImages[2].SetActive(false);
            yield return new WaitForSeconds(intervalThree);

            if (count > 1 && captchaTimerImages[1] != null) captchaTimerImages[1].SetActive(false);
            yield return new WaitForSeconds(intervalThree);

            if (count > 0 && captchaTimerImages[0] != null) captchaTimerImages[0].SetActive(false);
            yield return new WaitForSeconds(intervalThree);

            // The Done image is index 4, so it only appears when the array holds at least five
            // entries.
            if (captchaTimerImages != null && captchaTimerImages.Length > 4 && captchaTimerImages[4] != null)
                captchaTimerImages[4].SetActive(true); // Done

            yield return new WaitForSeconds(intervalTwo);
        }

        // ------------------------------
        // 캡차 결과 표시 (로봇만)
        // ------------------------------
        if (showTimer)
        {
            // Pass and Fail show their own object; any other value leaves both hidden.
            captchaPassObj.SetActive(d.Actual_Captcha == CaptchaResult.Pass);
            captchaFailedObj.SetActive(d.Actual_Captcha == CaptchaResult.Fail);

            if (SoundManager.I != null)
            {
                if (d.Actual_Captcha == CaptchaResult.Pass) SoundManager.I.Play("captcha_success");
                else SoundManager.I.Play("captcha_fail");
            }
        }
    }

    // 상태 UI 초기화
    public void ResetAllStatusUI()
    {
        if (captchaPassObj) captchaPassObj.SetActive(false);
        if (captchaFailedObj) captchaFailedObj.SetActive(false);
        if (captchaTimerImages != null)
        {
            foreach (var img in captchaTimerImages)
                if (img != null) img.SetActive(false);
        }
    }

    // 리모컨 패널 닫기
    public void OnExitRemoteMenu()
    {
        // Resets the captcha visuals only; thermometer and sound objects keep their last state.
        ResetAllStatusUI();
        monitorDisplayText.text = "Serial Number";
    }
}
