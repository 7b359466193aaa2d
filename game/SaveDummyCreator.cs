/*
 * Editor context-menu helpers that either write a save with stage index 1 or remove the existing
 * save.
 */
using UnityEngine;

public class SaveDummyCreator : MonoBehaviour
{
    [ContextMenu("Create Dummy Save")]
    public void CreateDummySave()
    {
        GameData data = new GameData();
        data.currentStageIndex = 1; // 테스트용 스테이지

        GameSaveSystem.Save(data);
    }

    [ContextMenu("Delete Save")]
    public void DeleteSave()
    {
        GameSaveSystem.DeleteSave();
    }
}
