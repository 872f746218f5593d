// Stand-in for Unity's Material: a shader and named properties (colours, floats, textures).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the shader, render queue and named colour and texture values in one dictionary, which
	/// starts with a white _Color and an empty _MainTex; the copy constructor duplicates those
	/// entries.
	/// </summary>
	public class Material : Object
	{
		public Shader shader;
		public int renderQueue = 2000;

		readonly Dictionary<string, object> _props = new Dictionary<string, object>();

		// A placeholder material has the main colour and texture every standard shader has.
		public Material()
		{
			_props["_Color"] = Color.white;
			_props["_MainTex"] = null;
		}

		public Material(Shader shader)
			: this()
		{
			this.shader = shader;
			if (shader != null)
				name = shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			foreach (KeyValuePair<string, object> p in source._props)
				_props[p.Key] = p.Value;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public bool HasProperty(string propertyName)
		{
			return _props.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color color)
		{
			_props[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			object v;
			return _props.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.clear;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			_props[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			object v;
			return _props.TryGetValue(propertyName, out v) ? v as Texture : null;
		}
	}
}
