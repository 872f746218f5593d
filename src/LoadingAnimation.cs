/*
 * Sets the loading caption from the main-menu script table, using the wait text when isPay is set.
 * It also spins two images in opposite directions every frame.
 */
using UnityEngine;

public class LoadingAnimation : MonoBehaviour
{

	public GameObject bigTu;
	public GameObject samllTu;

	public float speed = 45f;
	public bool isPay = false;

	void Start ()
	{
		if (isPay) {
			GameObject.Find ("LabLoading").GetComponent<UILabel> ().text = StaticGameScripts.GetSceneScript ("MainMenu").GetScript ("WaitOne");
		} else {
			GameObject.Find ("LabLoading").GetComponent<UILabel> ().text = StaticGameScripts.GetSceneScript ("MainMenu").GetScript ("Loading");
		}
	}

	void Update ()
	{
		// The small image turns at twice the speed, in degrees per second.
		samllTu.transform.RotateAround (samllTu.transform.position, Vector3.back, Time.deltaTime * speed * 2);
		bigTu.transform.RotateAround (bigTu.transform.position, Vector3.forward, Time.deltaTime * speed);
	}

}
