using System;
using System.Reflection;

namespace VelteLix
{
	/// <summary>
	/// 反射工具: makes objects from class names and reads or writes fields by name.
	/// </summary>
	public class ClassUtil
	{
		private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// A new instance of the game's class with that name, in any namespace; null when there is
		/// no such class.
		/// </summary>
		public static object getClass(string className)
		{
			if (string.IsNullOrEmpty(className))
			{
				return null;
			}
			Assembly assembly = typeof(ClassUtil).Assembly;
			Type type = assembly.GetType(className);
			if (type == null)
			{
				Type[] types = assembly.GetTypes();
				for (int i = 0; i < types.Length; ++i)
				{
					if (types[i].Name == className)
					{
						type = types[i];
						break;
					}
				}
			}
			if (type == null || type.IsAbstract)
			{
				return null;
			}
			return Activator.CreateInstance(type);
		}

		/// <summary>
		/// The value of the field of that name, or null when target has none.
		/// </summary>
		public static object getFieldValue(object target, string name)
		{
			if (target == null || string.IsNullOrEmpty(name))
			{
				return null;
			}
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, FieldFlags | BindingFlags.DeclaredOnly);
				if (field != null)
				{
					return field.GetValue(target);
				}
			}
			return null;
		}

		/// <summary>
		/// Sets the field of that name when its type takes the value; otherwise nothing changes.
		/// </summary>
		public static void setFieldValue(object target, string name, object value)
		{
			if (target == null || string.IsNullOrEmpty(name))
			{
				return;
			}
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, FieldFlags | BindingFlags.DeclaredOnly);
				if (field == null)
				{
					continue;
				}
				if (value == null ? !field.FieldType.IsValueType : field.FieldType.IsInstanceOfType(value))
				{
					field.SetValue(target, value);
				}
				return;
			}
		}
	}
}
