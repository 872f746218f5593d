// Stand-in for NGUI's UIImageButton: a button that swaps its sprite while pressed. The game only
// looks it up on objects (its clicks come through UICamera) and sets nothing on it.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
