using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serves a fixed list of scripted entrants, indexed by how many humans have been approved so far.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance { get; private set; }
    public List<IdentificationData> tutorialEntrants;

    void Awake()
    {
        Instance = this;
    }

    public IdentificationData GetNextTutorialData()
    {
        if (EntrantManager.Instance == null) return null;

        // The index only advances when a human is approved, so rejections replay the same tutorial
        // entrant.
        int index = EntrantManager.Instance.ApprovedHumanCount; 

        if (index < tutorialEntrants.Count)
            return tutorialEntrants[index];

        return null; // 튜토리얼 종료

    }

    public bool IsTutorialFinished()
    {
        if (EntrantManager.Instance == null) return false;
        // Returns false rather than true when no EntrantManager exists.
        return EntrantManager.Instance.ApprovedHumanCount >= tutorialEntrants.Count;
    }

}
