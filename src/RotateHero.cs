using UnityEngine;
using VelteLix;

/// <summary>
/// Sits on the select screen's main camera and turns the stand the four heroes stand on: a
/// one-finger drag turns it while the input events are attached, and showSelectHero turns the
/// selected hero to face the camera.
/// </summary>
public class RotateHero : MonoBehaviour
{
    //每像素旋转的角度
    public float rotateSpeed = 0.3f;

    private bool listening = false;
    private bool dragging = false;
    private float lastX;

    /// <summary>
    /// The stand is the select window's roleRotationContainer; the heroes stand on its "Cube" + id
    /// children.
    /// </summary>
    private GameObject Stand
    {
        get { return SelectHeroModule.instance.roleRotationContainer; }
    }

    public void addEvent()
    {
        listening = true;
        dragging = false;
    }

    public void removeEvent()
    {
        listening = false;
        dragging = false;
    }

    void Start()
    {
        addEvent();
    }

    void Update()
    {
        if (!listening || Input.touchCount != 1)
        {
            dragging = false;
            return;
        }
        Touch touch = Input.touches[0];
        if (touch.phase == TouchPhase.Began || !dragging)
        {
            dragging = true;
            lastX = touch.position.x;
            return;
        }
        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            dragging = false;
        }
        float deltaX = touch.position.x - lastX;
        lastX = touch.position.x;
        GameObject stand = Stand;
        if (stand != null && deltaX != 0)
        {
            // Dragging right turns the stand to the left as seen from the camera.
            stand.transform.Rotate(0, -deltaX * rotateSpeed, 0, Space.Self);
        }
    }

    /// <summary>
    /// Turns the stand about its up axis so the selected hero's place points at the camera.
    /// </summary>
    public void showSelectHero()
    {
        GameObject stand = Stand;
        if (stand == null)
        {
            return;
        }
        GameObject place = GameObjectUtil.findChild(stand, "Cube" + PlayerStoreData.Instance.selectedCharID);
        if (place == null)
        {
            return;
        }
        Vector3 local = place.transform.localPosition;
        Vector3 toCamera = transform.position - stand.transform.position;
        if ((local.x == 0 && local.z == 0) || (toCamera.x == 0 && toCamera.z == 0))
        {
            return;
        }
        // Angles are measured about y from +z: the place's angle on the stand and the camera's
        // angle from the stand's centre. The stand is turned by their difference.
        float placeAngle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
        float cameraAngle = Mathf.Atan2(toCamera.x, toCamera.z) * Mathf.Rad2Deg;
        stand.transform.rotation = Quaternion.Euler(0, cameraAngle - placeAngle, 0);
    }
}
