/*
 * Chase state that uses ZombieAIBaseChaseState behaviour unchanged.
 */
using UnityEngine;
using VelteLix;
using Pathfinding;

public class ZombieAIChaseState : ZombieAIBaseChaseState {
}
