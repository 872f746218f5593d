/*
 * Marks the escape goal and guides the player to it through its child waypoints in order. One
 * instructor sits on the next waypoint, then on the goal itself. The player entering this trigger
 * reports success to EscapeModeController.
 */
using UnityEngine;
using VelteLix;


public class DestinationTrigger : MonoBehaviour
{
    public float timeLimit;
    public Texture2D instructFrame;
    public Texture2D icon;
    private Transform instructionTrans;
    private WayPointTrigger[] wayPoints;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameObject.Find("BattleSceneManager").GetComponent<EscapeModeController>().OnReachDestination();
        }
    }

    /// <summary>
    /// Moves the single instructor: the previous target loses its instructor before the new target
    /// gets one.
    /// </summary>
    private Transform InstructionTrans
    {
        set
        {
            BattleSceneNGUI battleui = GameData.battleSceneNGUI;

            if (instructionTrans)
                battleui.RemoveInstructor(instructionTrans);
            instructionTrans = value;
            battleui.AddInstructor(instructionTrans, "bg_Zombie_instructions_targ");
        }
    }

    public void InitInstructor()
    {
        wayPoints = GetComponentsInChildren<WayPointTrigger>();
        if (wayPoints == null || wayPoints.Length == 0)
        {
            InstructionTrans = transform;
            return;
        }

        int index = 0;
        foreach (WayPointTrigger trigger in wayPoints)
        {
            // Each waypoint learns its place in the order and which destination it belongs to.
            trigger.index = index++;
            trigger.destination = this;
        }

        InstructionTrans = wayPoints[0].transform;
    }

    /// <summary>
    /// With 3 waypoints, index 0 moves the instructor to wayPoints[1], and index 2, the last, moves
    /// it to the goal.
    /// </summary>
    public void SetInstructionTransform(int currentIndex)
    {
        if (currentIndex + 1 < wayPoints.Length)
        {
            InstructionTrans = wayPoints[currentIndex + 1].transform;
            return;
        }

        InstructionTrans = transform;

    }

}
