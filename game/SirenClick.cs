using UnityEngine;

/// <summary>
/// Forwards mouse clicks on this object's collider to the day controller.
/// </summary>
public class SirenClick : MonoBehaviour
{
    [SerializeField] private DayStartAndSceneLoader dayController;
    [SerializeField] private float clickCooldown = 0.2f; // 연타 방지용
    /// <summary>
    /// Starts far in the past so the very first click always passes the cooldown.
    /// </summary>
    private float lastClickTime = -999f;

    private void Awake()
    {
        if (dayController == null)
            dayController = FindFirstObjectByType<DayStartAndSceneLoader>();
    }

    private void OnMouseDown() // 2D에서도 OnMouseDown 사용 가능 (Collider2D 필요)
    {
        // Clicks less than clickCooldown seconds apart are dropped; with 0.2, a second click at
        // +0.15s is ignored.
        if (Time.time - lastClickTime < clickCooldown) return; // 쿨다운 체크
        lastClickTime = Time.time; // 클릭 시간 갱신

        if (dayController != null)
            dayController.StartDayBySiren();
    }
}
