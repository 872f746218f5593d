// Stand-in for Unity's Shader: a named shader; Find gives one for any name (the stand-in has all of them).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> _known = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			Shader s;
			if (!_known.TryGetValue(name, out s) || s == null)
			{
				s = new Shader();
				s.name = name;
				_known[name] = s;
			}
			return s;
		}
	}
}
