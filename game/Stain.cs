using UnityEngine;

// 로봇의 얼룩 (클릭으로 제거)
/// <summary>
/// Removes this object when the stain is clicked.
/// </summary>
public class Stain : MonoBehaviour
{
    // 템 클릭 시 호출 (자기 자신 제거)
    public void Clean()
    {
        Debug.Log("로봇의 얼룩을 제거했습니다.");
        // Destroy takes effect at the end of the frame, so the stain still exists until then.
        Destroy(gameObject); // 얼룩 제거
    }
}
