/*
 * Keeps a line of entrants on ordered queue slots and brings the front one to a desk on request.
 * The slots are the children of slotsRoot, sorted by the number at the end of their names. Start
 * fills the line and runs a shift that sends entrants to their slots one after another. CallNext
 * starts a routine that walks the front entrant to deskPos and raises OnEntrantEnteredDesk. Unless
 * stopAfterDeskEnter is set, the routine then sends the entrant out, closes the gap and refills
 * the line. The routines only set each Entrant's targetSlot and then wait on its position, and the
 * shifting and isCalling flags keep shifts and calls from overlapping.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineAnimation : MonoBehaviour
{
    [Header("Queue Slots Root")]
    [SerializeField] private Transform slotsRoot;     // World/QueueSlots
    private Transform[] slots;

    [Header("Start Fill")]
    [Tooltip("게임 시작 시 줄에 미리 채울 인원 수")]
    [SerializeField] private int startFillCount = 12;

    [Header("Entrant Prefab")]
    [SerializeField] private Entrant entrantPrefab;

    [Tooltip("비워두면 슬롯 위치에 바로 생성(추천). 넣으면 그 지점에서 생성 후 자리로 이동")]
    [SerializeField] private Transform prefillSpawnPoint;

    [Header("Call System")]
    [Tooltip("호출되면 맨 앞 사람이 이동할 검사대 위치")]
    [SerializeField] private Transform deskPos;

    [Tooltip("deskPos 도착 판정 거리")]
    [SerializeField] private float deskArriveThreshold = 0.08f;

    [Header("After Desk")]
    [Tooltip("desk 도착하면 이벤트만 쏘고 멈출지(씬 전환용). true면 줄 당김/퇴장/보충 안 함")]
    [SerializeField] private bool stopAfterDeskEnter = true;
    public event System.Action<Entrant> OnEntrantEnteredDesk;

    [Tooltip("stopAfterDeskEnter=false일 때만 사용: desk에서 자동으로 출구로 보낼지")]
    [SerializeField] private bool autoExitAfterDesk = true;

    [Tooltip("stopAfterDeskEnter=false일 때만 사용: desk 도착 후 대기 시간")]
    [SerializeField] private float deskWaitSeconds = 0.6f;

    [Tooltip("검사대에서 나갈 출구(씬 전환을 할 거면 안 써도 됨)")]
    [SerializeField] private Transform exitPoint;

    [Tooltip("exit 도착 판정 거리(자동 퇴장 사용 시)")]
    [SerializeField] private float exitArriveThreshold = 0.12f;

    [Header("Line Move Feel")]
    [Tooltip("앞사람이 자기 슬롯에 이 거리 안으로 들어오면 다음이 출발")]
    [SerializeField] private float followThreshold = 0.08f;

    [Tooltip("한 명 출발시키고 다음 체크까지의 텀")]
    [SerializeField] private float stepDelay = 0.08f;

    [Header("Destroy")]
    [SerializeField] private bool destroyAfterExit = true;
    [SerializeField] private float destroyDelayAfterArrive = 0.1f;

    [Header("Auto Refill")]
    [Tooltip("stopAfterDeskEnter=false일 때만 의미 있음. 한 명 나가면 startFillCount까지 자동 보충")]
    [SerializeField] private bool keepLineFilled = true;

    [Tooltip("보충 스폰 위치(없으면 맨 뒤 슬롯 근처)")]
    [SerializeField] private Transform refillSpawnPoint;

    [Tooltip("스폰 겹침 방지용 오프셋(가로 줄 기준 X). 줄이 세로면 SpawnAtBack에서 y로 바꿔도 됨")]
    [SerializeField] private float spawnOffsetX = 0.15f;

    private readonly List<Node> queue = new List<Node>();
    /// <summary>
    /// True while ShiftLineRoutine runs. A second shift started meanwhile returns at once, and
    /// CallNextRoutine waits for it to clear.
    /// </summary>
    private bool shifting;
    private bool isCalling;
    /// <summary>
    /// Set when the front entrant is taken off the queue and cleared only on the auto-exit path.
    /// With stopAfterDeskEnter true it stays set, so later CallNext calls return early.
    /// </summary>
    private Entrant currentAtDesk;

    private class Node
    {
        public Entrant e;
    }

    private void Awake()
    {
        LoadSlots();
    }

    private void Start()
    {
        PrefillLine();
        StartCoroutine(ShiftLineRoutine());
    }

    private void LoadSlots()
    {
        if (slotsRoot == null)
        {
            Debug.LogError("[LineAnimation] slotsRoot 비어있음 (World/QueueSlots 넣어줘)");
            return;
        }

        int count = slotsRoot.childCount;
        slots = new Transform[count];

        for (int i = 0; i < count; i++)
            slots[i] = slotsRoot.GetChild(i);

        // Sorts by number, not by text, so "Slot10" follows "Slot2". A name with no digits gets
        // int.MaxValue and sorts last. Index 0 is the front of the line.
        System.Array.Sort(slots, (a, b) => ExtractSlotIndex(a.name).CompareTo(ExtractSlotIndex(b.name)));
    }

    private int ExtractSlotIndex(string name)
    {
        int value = -1;
        int multiplier = 1;

        // Scans from the end and reads only the last run of digits. For "Slot_12" it reads '2'
        // (value 2, multiplier 10), then '1' (value 12), then stops at '_'. For "A1B" the trailing
        // 'B' is skipped, so the result is 1.
        for (int i = name.Length - 1; i >= 0; i--)
        {
            char c = name[i];
            if (c >= '0' && c <= '9')
            {
                if (value < 0)
                    value = 0;

                value += (c - '0') * multiplier;
                multiplier *= 10;
            }
            else if (value >= 0)
            {
                break;
            }
        }

        if (value < 0)
            return int.MaxValue;

        return value;
    }

    private void PrefillLine()
    {
        if (entrantPrefab == null)
        {
            Debug.LogError("[LineAnimation] entrantPrefab 비어있음");
            return;
        }

        if (slots == null || slots.Length == 0)
            return;

        // Keeps the line no longer than the number of slots, so every queue index has a slot.
        int count = Mathf.Clamp(startFillCount, 0, slots.Length);

        queue.Clear();

        for (int i = 0; i < count; i++)
        {
            Vector3 spawnPos = (prefillSpawnPoint != null) ? prefillSpawnPoint.position : slots[i].position;
            Entrant e = Instantiate(entrantPrefab, spawnPos, Quaternion.identity);
            if (prefillSpawnPoint == null)
                e.transform.position = slots[i].position;
            // Entrants wait without a target until the shift started in Start gives each one its
            // slot.
            e.targetSlot = null;
            queue.Add(new Node { e = e });
        }
    }

    public void CallNext()
    {
        if (deskPos == null)
        {
            Debug.LogError("[LineAnimation] deskPos 연결 필요");
            return;
        }

        if (isCalling)
            return;

        if (currentAtDesk != null)
            return;

        if (queue.Count == 0)
            return;

        StartCoroutine(CallNextRoutine());
    }

    private System.Collections.IEnumerator CallNextRoutine()
    {
        isCalling = true;
        // A shift still stepping through the queue finishes first, so the front is taken from a settled line.
        while (shifting) yield return null;
        // The entry can hold a destroyed entrant. Then the desk steps are skipped and only the
        // line is shifted.
        currentAtDesk = queue[0].e;
        queue.RemoveAt(0);

        if (currentAtDesk != null)
        {
            currentAtDesk.targetSlot = deskPos;

            while (currentAtDesk != null && Vector2.Distance(currentAtDesk.transform.position, deskPos.position) > deskArriveThreshold)
                yield return null;

            OnEntrantEnteredDesk?.Invoke(currentAtDesk);

            // Ends the call with the desk still taken and the line not shifted. Any further
            // movement has to come from the event handler.
            if (stopAfterDeskEnter)
            {
                isCalling = false;
                yield break;
            }

            if (deskWaitSeconds > 0f)
                yield return new WaitForSeconds(deskWaitSeconds);

            if (autoExitAfterDesk)
            {
                if (exitPoint == null)
                {
                    Debug.LogError("[LineAnimation] autoExitAfterDesk가 켜져있는데 exitPoint가 비어있음");
                }
                else
                {
                    currentAtDesk.targetSlot = exitPoint;

                    while (currentAtDesk != null && Vector2.Distance(currentAtDesk.transform.position, exitPoint.position) > exitArriveThreshold)
                        yield return null;

                    if (destroyAfterExit && currentAtDesk != null)
                    {
                        yield return new WaitForSeconds(destroyDelayAfterArrive);
                        Destroy(currentAtDesk.gameObject);
                    }
                }

                currentAtDesk = null;
            }
        }

        // Moves everyone forward one slot to fill the front position that was just freed.
        yield return ShiftLineRoutine();

        if (keepLineFilled)
        {
            yield return RefillToStartCount();
            yield return ShiftLineRoutine();
        }

        isCalling = false;
    }

    private System.Collections.IEnumerator RefillToStartCount()
    {
        if (entrantPrefab == null || slots == null) yield break;

        int targetCount = Mathf.Clamp(startFillCount, 0, slots.Length);

        while (queue.Count < targetCount)
        {
            Vector3 spawnPos;

            if (refillSpawnPoint != null)
                spawnPos = refillSpawnPoint.position;
            else
                spawnPos = slots[Mathf.Clamp(queue.Count, 0, slots.Length - 1)].position;

            // Staggers spawns to the left. For example, the 11th new entrant (queue.Count 10) with
            // an offset of 0.15 starts 1.5 units left of its spawn point.
            spawnPos.x -= queue.Count * spawnOffsetX;

            Entrant e = Instantiate(entrantPrefab, spawnPos, Quaternion.identity);
            e.targetSlot = null;
            queue.Add(new Node { e = e });
            // Spawns at most one entrant per frame.
            yield return null;
        }
    }

    private System.Collections.IEnumerator ShiftLineRoutine()
    {
        if (shifting) yield break;
        shifting = true;

        // Clears every target first, then waits one frame, so no entrant keeps heading to an old
        // slot while the new ones are handed out.
        for (int i = 0; i < queue.Count; i++)
        {
            if (queue[i].e != null)
                queue[i].e.targetSlot = null;
        }

        yield return null;

        for (int i = 0; i < queue.Count; i++)
        {
            // Entrant i starts only once entrant i-1 is within followThreshold of slot i-1, or has
            // been destroyed, plus stepDelay. With 0.08 s, twelve entrants start in a ripple over
            // at least 0.88 s, not all in the same frame.
            if (i > 0)
            {
                Entrant prev = queue[i - 1].e;
                Transform prevSlot = slots[i - 1];

                while (prev != null && Vector2.Distance(prev.transform.position, prevSlot.position) > followThreshold)
                    yield return null;

                if (stepDelay > 0f)
                    yield return new WaitForSeconds(stepDelay);
            }

            Entrant me = queue[i].e;
            if (me != null)
                me.targetSlot = slots[i];
        }

        shifting = false;
    }
}
