/*
 * Holds slot machine and boutique helper references plus a flag, with no behavior of its own.
 */
using UnityEngine;

public class SlotMachineEventHandle : MonoBehaviour
{
	private SlotMachineController slotMachine;
	private BoutiqueChecker checker;
	private BoutiqueSettlement settlement;
	private BoutiqueStoreHouseManager houseManager;
	public bool IsSheild;
}
