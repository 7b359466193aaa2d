using UnityEngine;

/// <summary>
/// Holds the chance that a generated entrant carries a stain; StageManager reads it.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance { get; private set; }

    [SerializeField] private float stainProbability = 0.1f;

    void Awake()
    {
        Instance = this;
    }

    public float GetStainProbability()
    {
        return stainProbability;
    }
}
