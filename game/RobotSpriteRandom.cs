using UnityEngine;

/// <summary>
/// 로봇 머리와 몸통을 랜덤 스프라이트로 생성하는 스크립트입니다.
/// Robot 프리팹의 head, body에 각각 SpriteRenderer가 있다고 가정합니다.
/// </summary>
public class RobotSpriteRandom : MonoBehaviour
{
    [Header("Renderers")]
    [SerializeField] private SpriteRenderer bodyRenderer;
    [SerializeField] private SpriteRenderer headRenderer;

    [SerializeField] private SpriteRenderer dustRenderer;

    [Header("Sprite Pools")]
    [SerializeField] private Sprite[] bodySprites;
    [SerializeField] private Sprite[] headSprites;

    private void Awake()
    {
        // 인스펙터에 연결되지 않았다면 자식에서 찾아 연결
        if (bodyRenderer == null)
            bodyRenderer = transform.Find("body")?.GetComponent<SpriteRenderer>();

        if (headRenderer == null)
            headRenderer = transform.Find("head")?.GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        // 로봇 생성 직후 호출
        // Sprites are picked once here. Call Randomize again to reroll.
        Randomize();
    }

    /// <summary>
    /// 등록된 스프라이트 풀에서 무작위로 하나를 골라 할당합니다.
    /// </summary>
    public void Randomize()
    {
        // 몸통 랜덤 할당
        if (bodyRenderer != null && bodySprites != null && bodySprites.Length > 0)
        {
            // The integer Random.Range excludes its upper bound, so the index stays in range.
            bodyRenderer.sprite = bodySprites[Random.Range(0, bodySprites.Length)];
        }

        // 머리 랜덤 할당
        if (headRenderer != null && headSprites != null && headSprites.Length > 0)
        {
            headRenderer.sprite = headSprites[Random.Range(0, headSprites.Length)];
        }

        // Hands the current entrant, once EntrantManager holds one, to the EntrantVisual in its children.
        if (!EntrantManager.Instance || EntrantManager.Instance.GetCurrentData() == null) return;
        var data = EntrantManager.Instance.GetCurrentData();

        EntrantVisual v = GetComponentInChildren<EntrantVisual>(true);
        if (v != null) v.ApplyVisual(data);
    }

    // 얼룩 켜고 끄기
    public void SetDust(bool active)
    {
        if (dustRenderer != null)
        {
            dustRenderer.enabled = active;
            return;
        }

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
