using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SetNormal has no effect on the money display.
/// </summary>
public class MoneyUIColorOnBankruptcy : MonoBehaviour
{
    public void SetNormal()
    {
      
    }

}
