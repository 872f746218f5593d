using UnityEngine;
using VelteLix;

/// <summary>
/// Builds hero models. A model is named after the hero and the type of gun it holds
/// ("name-type"), and comes from the pool under CharModelBasePath; a gun of the same type but
/// another look is shown by giving the gun meshes that gun's texture.
/// </summary>
public static class CharacterModelManager
{
	public const string CharModelBasePath = "Character/";
	public const string GunTexturePath = "Weapons/Textures/";

	public static GameObject CreateNewCharacter(string modelName, WeaponData gun)
	{
		GameObject model = GamePool.spawn(CharModelBasePath + modelName, true);
		if (model == null)
		{
			Debug.Log("no character model: " + CharModelBasePath + modelName);
			return null;
		}
		model.name = modelName;
		return ChangeSameTypeGun(model, gun);
	}

	/// <summary>
	/// Shows the look of gun on the model's gun meshes; the model is returned.
	/// </summary>
	public static GameObject ChangeSameTypeGun(GameObject model, WeaponData gun)
	{
		if (model == null || gun == null)
		{
			return model;
		}
		Weapon weapon = model.GetComponent<Weapon>();
		if (weapon == null || weapon.gunTransforms == null)
		{
			return model;
		}
		Texture texture = SceneTools.LoadResources(GunTexturePath + gun.modelName) as Texture;
		if (texture == null)
		{
			return model;
		}
		foreach (Transform gunTransform in weapon.gunTransforms)
		{
			if (gunTransform == null)
			{
				continue;
			}
			foreach (Renderer ren in gunTransform.GetComponentsInChildren<Renderer>())
			{
				if (ren.name != "MuzzleFlash" && ren.material != null)
				{
					ren.material.mainTexture = texture;
				}
			}
		}
		return model;
	}
}
