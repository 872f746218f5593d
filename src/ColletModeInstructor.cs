/*
 * Creates a radar effect under the battle UI panel and keeps moving it to a world point converted
 * from screen coordinates. Start builds the holder object through CreateIns and removes it again
 * by name when the map is not in Collect mode. GetCurrPoint stores the converted point, and Update
 * applies it each frame.
 */
using UnityEngine;
using VelteLix;

public class ColletModeInstructor : BattleSceneManager
{

    private GameObject parentNgui;
    private BattleSceneNGUI battleSceneNGUI;
    private float NGUIx;
    private float NGUIy;
    private float NGUIz;

	// Use this for initialization
	void Start () {

        CreateIns();
        if (mapType != GamePlayMode.Collect)
        {
            CloseSpc();
        }
        
	}
	
	// Update is called once per frame
    void Update()
    {
        Debug.Log(NGUIx + "," + NGUIy);
        // Half the screen width is added to the y coordinate, in the holder's local space under
        // the main panel.
        parentNgui.transform.localPosition = (new Vector3(NGUIx, NGUIy + Screen.width / 2f, NGUIz));
    }

    
    public void GetCurrPoint(float x,float y)
    {
        // The screen point is taken at the camera's near clip plane, so x and y follow the
        // screen.
        Vector3 Point = Camera.mainCamera.ScreenToWorldPoint(new Vector3(x, y, Camera.mainCamera.nearClipPlane));
        NGUIx = Point.x;
        NGUIy = Point.y;
        NGUIz = Point.z;
    }

    public void CreateIns()
    {
        
        // The pooled effect is parented under a new holder, so the position Update sets on the
        // holder moves the effect. CloseSpc finds the holder by the name set below.
        GameObject leidaPrefab = GamePool.spawn("Battle/Other/fx_leida", true);
        parentNgui = new GameObject();
        parentNgui.name = "BattleLeidaPre";
        BattleSceneNGUI battleSceneNGUI = GameData.battleSceneNGUI;
        parentNgui.transform.parent = battleSceneNGUI.mainPanel.transform;
        parentNgui.transform.localRotation = new Quaternion(0, 0, 0, 0);
        // The holder gets TimeControlToInstructor and the effect gets TimeIntervalForInstructor;
        // their behaviour is defined in those components.
        parentNgui.AddComponent(typeof(TimeControlToInstructor));
        leidaPrefab.transform.parent = parentNgui.transform;
        leidaPrefab.transform.localPosition = new Vector3(0, 0, 0);
        leidaPrefab.transform.localRotation = new Quaternion(0, 0, 0, 0);
        leidaPrefab.AddComponent(typeof(TimeIntervalForInstructor));
    }

    

    public void CloseSpc()
    {
        // Looks up the holder by the name given in CreateIns and hands it back to the pool.
        GamePool.despawn(GameObject.Find("BattleLeidaPre"));
        
    }
}
