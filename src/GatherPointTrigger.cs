/*
 * Controls one collect point. ActivateCollectPoint spawns a box named collectBox at the point, and
 * the Activate setter adds or removes the on-screen instructor for that box. When the player
 * enters while the point is active, the point hides its instructor and despawns the box. It then
 * puts a 2-second effect on the player, deactivates itself and reports to its gather area.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class GatherPointTrigger : MonoBehaviour
{
	
	
	public GameObject collectBoxPrefab;
	private GameObject collectBox;

	public Texture2D texInstruction;
	public Texture2D texIcon;
	
	//所在集合点管理类
	public GatherAreaTrigger gatherArea;
	
	//指示位置  方便计算
	Vector3 screenPos;
	
	//采集buff
	private GameObject buffFXObj;
	
	
	//激活状态修改指示器
	bool activate;
	public bool Activate
	{
		get
		{
			return activate;
		}
		set
		{
			activate = value;
			
			// collectBox must be spawned before Activate is set, because both branches read its
			// transform.
			if(activate){
                GameData.battleSceneNGUI.AddInstructor(collectBox.transform, "bg_Zombie_instructions_targ");
			}else{
				
				Debug.Log("Active  false  else");
                GameData.battleSceneNGUI.RemoveInstructor(collectBox.transform);
			}
		}
	}
	
	public void ActivateCollectPoint() {
		Debug.Log("CollectPointTrigger Create Box start" + collectBoxPrefab.name);
		collectBox = GamePool.spawn(collectBoxPrefab,transform.position,collectBoxPrefab.transform.rotation, true);
		collectBox.name = "collectBox";
		
		gameObject.SetActive(true);
		Debug.Log("CollectPointTrigger Create Box End");
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag != "Player" || !activate){
			return;
		}
		Debug.Log("OnTriggerEnter   Collect");
		// Activate is cleared before the despawn because its setter still reads the box's
		// transform.
		Activate = false;
		
		GamePool.despawn(collectBox);

		CharacterStatus charState = other.gameObject.GetComponent<CharacterStatus>();
		OnCollectionBuffBegin(charState);
		// Run on the player, because Unity stops coroutines on inactive objects and this object
		// is deactivated next.
		charState.StartCoroutine(WaitForCD());
		gameObject.SetActive(false);
		//朝collectArea报告
		gatherArea.OnCollect();
	}
	void OnCollectionBuffBegin(CharacterStatus charState){
		Debug.Log("Load Resources Buff/Buff_Collection_1");
		buffFXObj = GamePool.spawn("Buff/Buff_Collection_1",true);
		
		if(buffFXObj){
			// The effect is placed 0.2 above the road position under the player and parented to
			// the player so it follows them.
			Vector3 pos = CommonFunction.getRoadPosition(charState.transform.position);
			pos.y += 0.2f;
			buffFXObj.transform.parent = charState.transform;
			buffFXObj.transform.position=pos;
		}
	}
	private IEnumerator WaitForCD()
    {
        yield return new WaitForSeconds(2);
		if(buffFXObj){
			GamePool.despawn(buffFXObj);
		}
    }

}
