using UnityEngine;

/// <summary>
/// Applies the current entrant's look to a spawned figure and toggles its dust sprite.
/// </summary>
public class RobotSpriteRandom : MonoBehaviour
{
    // 로봇 생성 직후 호출
    public void Randomize()
    {
        // Does nothing until EntrantManager holds current data.
        if (!EntrantManager.Instance || EntrantManager.Instance.GetCurrentData() == null) return;
        var data = EntrantManager.Instance.GetCurrentData();

        EntrantVisual v = GetComponentInChildren<EntrantVisual>(true);
        if (v != null) v.ApplyVisual(data);
    }

    public void SetDust(bool active)
    {
        // Dust may sit directly under this object or under Sprite_Body; both places are tried.
        Transform dust = transform.Find("Sprite_Dust");
        if (dust == null)
        {
            Transform b = transform.Find("Sprite_Body");
            if (b != null) dust = b.Find("Sprite_Dust");
        }

        if (dust != null) dust.gameObject.SetActive(active);
    }
}
