/*
 * Holds one static AssetBundle that any code can read or replace.
 */
using VelteLix;
using UnityEngine;

public class SceneBundleManager {
	private static AssetBundle sceneBundle;
	public static AssetBundle SceneBundle {
		get {
			return sceneBundle;
		}
		set {
			sceneBundle = value;
		}
	}
}
