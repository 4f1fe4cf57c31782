using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Game.Logic
{
	/// <summary>
	/// Reflection helpers: classes looked up by their full name, instances built by type, fields
	/// and static fields read and set by name, methods called by name, and the const fields of a
	/// class collected into a name-to-value table.
	/// </summary>
	public class ClassUtils
	{
		private const BindingFlags InstanceFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private const BindingFlags StaticFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

		/// <summary>The class of that full name, or null when there is none.</summary>
		public static Type GetClass(AssemblyType assemblyType, string className)
		{
			return typeof(ClassUtils).Assembly.GetType(className);
		}

		public static object CreateInstance(Type type)
		{
			return Activator.CreateInstance(type, true);
		}

		public static T CreateInstance<T>(Type type)
		{
			return (T)CreateInstance(type);
		}

		/// <summary>Builds an instance of type with the constructor that takes args.</summary>
		public static T CreateInstance<T>(Type type, object[] args)
		{
			return (T)Activator.CreateInstance(type, InstanceFlags, null, args, null);
		}

		public static T CreateInstance<T>(AssemblyType assemblyType, string className)
		{
			return CreateInstance<T>(GetClass(assemblyType, className));
		}

		public static void SetFieldValue(object obj, string fieldName, object value)
		{
			SetFieldValue(obj.GetType(), obj, fieldName, value);
		}

		/// <summary>Sets the field declared on T, also a private one of T when obj is of a class derived from T.</summary>
		public static void SetFieldValue<T>(object obj, string fieldName, object value)
		{
			SetFieldValue(typeof(T), obj, fieldName, value);
		}

		/// <summary>Sets the field of obj declared on type (or a base of it); an int sets an enum field.</summary>
		public static void SetFieldValue(Type type, object obj, string fieldName, object value)
		{
			FieldInfo field = type.GetField(fieldName, InstanceFlags);
			field.SetValue(obj, ConvertTo(value, field.FieldType));
		}

		public static bool HasStaticFieldValue(Type type, string fieldName)
		{
			return type.GetField(fieldName, StaticFlags) != null;
		}

		public static object GetStaticFieldValue(Type type, string fieldName)
		{
			return type.GetField(fieldName, StaticFlags).GetValue(null);
		}

		public static void SetStaticFieldValue(Type type, string fieldName, object value)
		{
			FieldInfo field = type.GetField(fieldName, StaticFlags);
			field.SetValue(null, ConvertTo(value, field.FieldType));
		}

		public static bool HasMethod(Type type, string methodName)
		{
			return type.GetMethods(InstanceFlags | BindingFlags.Static).Any(m => m.Name == methodName);
		}

		/// <summary>Calls the method of that name on obj, the overload that takes as many arguments as given.</summary>
		public static object InvokeMethod(AssemblyType assemblyType, object obj, string className, string methodName, params object[] args)
		{
			Type type = GetClass(assemblyType, className) ?? obj.GetType();
			return FindMethod(type, methodName, InstanceFlags, args).Invoke(obj, args);
		}

		public static object InvokeStaticMethod(Type type, string methodName, params object[] args)
		{
			return FindMethod(type, methodName, StaticFlags, args).Invoke(null, args);
		}

		/// <summary>Every const string of the class, by field name.</summary>
		public static Dictionary<string, string> GetAllConstString(Type type)
		{
			return GetAllConst<string>(type);
		}

		/// <summary>Every const int of the class, by field name.</summary>
		public static Dictionary<string, int> GetAllConstInt(Type type)
		{
			return GetAllConst<int>(type);
		}

		private static Dictionary<string, T> GetAllConst<T>(Type type)
		{
			var dict = new Dictionary<string, T>();
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (field.IsLiteral && field.FieldType == typeof(T))
				{
					dict[field.Name] = (T)field.GetRawConstantValue();
				}
			}
			return dict;
		}

		private static MethodInfo FindMethod(Type type, string methodName, BindingFlags flags, object[] args)
		{
			int count = args == null ? 0 : args.Length;
			MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == count);
			if (method == null)
			{
				throw new MissingMethodException(type.FullName, methodName);
			}
			return method;
		}

		private static object ConvertTo(object value, Type fieldType)
		{
			if (value == null || fieldType.IsInstanceOfType(value))
			{
				return value;
			}
			if (fieldType.IsEnum)
			{
				return Enum.ToObject(fieldType, value);
			}
			return Convert.ChangeType(value, fieldType);
		}
	}
}
