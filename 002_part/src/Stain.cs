using UnityEngine;

/// <summary>
/// Removes this object when the stain is clicked.
/// </summary>
public class Stain : MonoBehaviour
{
    // 템 클릭 시 호출 (자기 자신 제거)
    public void Clean()
    {
        Destroy(gameObject);
    }
}
