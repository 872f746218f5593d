// Stand-in for NGUI's UIAtlas: the sprite sheet that UISprites name their sprites in. Nothing is
// drawn, so it keeps only the names of its sprites.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
}
