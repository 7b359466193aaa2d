/*
 * Moves the object each frame toward targetSlot at moveSpeed units per second, keeping its own z,
 * and snaps exactly onto the slot once within arriveThreshold; with no slot it stays put.
 */
using UnityEngine;

public class Entrant : MonoBehaviour
{
    public Transform targetSlot;
    [SerializeField] private float moveSpeed = 2f;
    [SerializeField] private float arriveThreshold = 0.02f;

    void Update()
    {
        if (targetSlot == null) return;

        Vector3 myPos = transform.position;
        Vector3 targetPos = targetSlot.position;
        targetPos.z = myPos.z; // z 고정

        // Distance is measured in x and y only, since both points share the same z.
        float dist = Vector2.Distance(myPos, targetPos);
        if (dist > arriveThreshold)
        {
            transform.position = Vector3.MoveTowards(myPos, targetPos, moveSpeed * Time.deltaTime);
        }
        else
        {
            transform.position = targetPos;
        }
    }
}
