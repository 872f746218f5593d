/*
 * Ranged chase state that reuses the base chase behaviour unchanged.
 */
using UnityEngine;

public class ZombieAIRangeChaseState : ZombieAIBaseChaseState 
{
}
