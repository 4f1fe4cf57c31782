/*
 * Builds a text dump of an object in one StringBuilder and writes it with a single Debug.Log call.
 * LogData picks a starting shape by type. The UnPack methods, GetData, PrintObject and
 * UnpackSubObj then call one another recursively, and each nested container or object gets a
 * tabNum one higher, so it is indented one more tab. ClassifyCondition does most of the type
 * routing, and because its kinds overlap, the order of checks in each caller decides which printer
 * runs. Errors from property getters are logged separately and do not stop the dump.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Game.Bussiness
{
	//Prints the contents of an object to the log as an indented table
	public class TablePrinter
	{
		/// <summary>
		/// Kinds tested by ClassifyCondition. They overlap: a Vector3 is both SpecialStruct and
		/// Struct, while a string is neither Class nor Value, so callers test them in a fixed
		/// order.
		/// </summary>
		enum dataType
		{
			Array,
			List,
			Dictionary,
			String,
			Class,
			Value,
			SpecialStruct, //struct printed through ToString(format)
			Struct, //struct printed field by field unless it overrides ToString
			DictionaryEntry,
		}
		const bool isShowFunc = false;
		/// <summary>
		/// List, Dictionary and Array are tested before Class because arrays, List&lt;T&gt; and
		/// Dictionary&lt;,&gt; are classes too. Strings, primitives, enums and
		/// UnityEngine-namespace classes fall to the ToString branch, so LogData("hp", 5) logs "hp
		/// = 5".
		/// </summary>
		public static void LogData<T>(string name, T data)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(name + " =");

			//list
			if (ClassifyCondition(data, dataType.List))
			{
				UnPackList(sb, data as ICollection, 0);
			}
			//dictionary
			else if (ClassifyCondition(data, dataType.Dictionary))
			{
				UnPackDictionary(sb, data as IDictionary, 0);
			}
			//array
			else if (ClassifyCondition(data, dataType.Array))
			{
				UnPackArray(sb, data as IList, 0);
			}
			//struct
			else if (ClassifyCondition(data, dataType.Struct))
			{
				UnPackStruct(sb, data, 0);
			}
			//class
			else if (ClassifyCondition(data, dataType.Class))
			{
				UnPackObject(sb, data, 0);
			}
			else //anything else
			{
				sb.Append(" " + data.ToString());
			}
			Debug.Log(sb.ToString());
		}

		/// <summary>
		/// Only rank 1 and rank 2 arrays print contents; any other rank yields just the braces.
		/// Each rank 1 element gets its own line as "[i] = " followed by the value, with isTab
		/// false so a scalar stays on that line.
		/// </summary>
		static void UnPackArray(StringBuilder stringBuilder, IList data, int tabNum = 0)
		{
			MakeFrontBrace(stringBuilder, tabNum);
			var array = data as Array;
			if (array != null)
			{
				//one dimension array
				if (array.Rank == 1)
				{
					for (int i = 0; i < data.Count; i++)
					{
						stringBuilder.Append("\n");
						for (int j = 0; j < tabNum + 1; j++)
						{
							stringBuilder.Append('\t');
						}
						stringBuilder.AppendFormat("[{0}] = ", i);
						GetData(data[i], stringBuilder, tabNum, false);
					}
				}
				else if (array.Rank == 2) //two dimension array
				{
					// Each row is one line with tab-prefixed, comma-terminated cells, so an int
					// array {{1,2},{3,4}} gives rows "\t1,\t2," and "\t3,\t4,". Cells that are not
					// primitives, enums or strings show only their type name and are never
					// expanded.
					int row = array.GetLength(0);
					int col = array.GetLength(1);
					for (int i = 0; i < row; i++)
					{
						stringBuilder.Append("\n");
						for (int j = 0; j < tabNum; j++)
						{
							stringBuilder.Append('\t');
						}
						for (int j = 0; j < col; j++)
						{
							var item = array.GetValue(i, j);
							if (ClassifyCondition(item, dataType.Value) || ClassifyCondition(item, dataType.String))
							{
								stringBuilder.AppendFormat("\t{0},", item.ToString());
							}
							else
							{
								stringBuilder.AppendFormat("\t{0},", item.GetType().Name);
							}
						}
					}
				}
			}
			MakeBackBrace(stringBuilder, tabNum);
		}
		/// <summary>
		/// Each element goes through GetData with isTab true, so scalars start a fresh indented
		/// line and nested containers or classes open their own braces one level deeper. No index
		/// is printed.
		/// </summary>
		static void UnPackList(StringBuilder stringBuilder, ICollection data, int tabNum = 0)
		{
			MakeFrontBrace(stringBuilder, tabNum);
			foreach (var item in data)
			{
				GetData(item, stringBuilder, tabNum);
			}
			MakeBackBrace(stringBuilder, tabNum);
		}

		static void UnPackDictionary(StringBuilder stringBuilder, IDictionary data, int tabNum = 0)
		{
			MakeFrontBrace(stringBuilder, tabNum);
			foreach (var item in data)
			{
				// Key and Value are read by reflection, so the code works with whichever entry
				// struct the non-generic enumerator yields.
				var key = item.GetType().GetProperty("Key").GetValue(item);
				var value = item.GetType().GetProperty("Value").GetValue(item);
				// Generic or class-typed values, strings included, print as "[key] = " with the
				// value expanded after it. Other values pass the whole entry to GetData, which for
				// a DictionaryEntry prints "[key] = value," on one line.
				if (value.GetType().IsGenericType || value.GetType().IsClass)
				{
					stringBuilder.Append("\n");
					for (int j = 0; j < tabNum + 1; j++)
					{
						stringBuilder.Append('\t');
					}
					stringBuilder.AppendFormat("[{0}] = ", key);
					GetData(value, stringBuilder, tabNum);
				}
				else
				{
					GetData(item, stringBuilder, tabNum);
				}
			}
			MakeBackBrace(stringBuilder, tabNum);
		}
		static void UnPackObject(StringBuilder stringBuilder, object obj, int tabNum = 0)
		{
			MakeFrontBrace(stringBuilder, tabNum);
			PrintObject(stringBuilder, obj, tabNum);
			MakeBackBrace(stringBuilder, tabNum);
		}
		static void UnPackStruct<T>(StringBuilder stringBuilder, T data, int tabNum = 0)
		{
			// Vector2, Vector3 and Quaternion are printed through ToString("G10") to show up to
			// ten significant digits instead of dumping their fields; DictionaryEntry has no such
			// overload and goes on to the paths below.
			if (ClassifyCondition(data, dataType.SpecialStruct))
			{
				var method = data.GetType().GetMethod("ToString", new[] { typeof(string) });
				if (method != null)
				{
					stringBuilder.AppendFormat(" {0},", method.Invoke(data, new[] { "G10" }));
					return;
				}
			}
			// GetMethod returns the most derived parameterless ToString. A DeclaringType of
			// ValueType therefore means the struct does not override it, and its members are
			// dumped; an overriding struct prints its own text.
			if (data.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType == typeof(ValueType))
			{
				UnPackObject(stringBuilder, data, tabNum);
			}
			else
			{
				stringBuilder.Append(" " + data.ToString());
			}
		}

		/// <summary>
		/// Containers and classes recurse one level deeper. Structs are not tested here, so a
		/// struct element reaches PrintObject, which lists its fields and properties without
		/// braces.
		/// </summary>
		static void GetData(object item, StringBuilder stringBuilder, int tabNum, bool isTab = true)
		{
			if (ClassifyCondition(item, dataType.List))
			{
				UnPackList(stringBuilder, item as ICollection, tabNum + 1);
				return;
			}
			if (ClassifyCondition(item, dataType.Dictionary))
			{
				UnPackDictionary(stringBuilder, item as IDictionary, tabNum + 1);
				return;
			}
			if (ClassifyCondition(item, dataType.Array))
			{
				UnPackArray(stringBuilder, item as IList, tabNum + 1);
				return;
			}
			if (ClassifyCondition(item, dataType.Class))
			{
				UnPackObject(stringBuilder, item, tabNum + 1);
				return;
			}
			if (isTab)
			{
				stringBuilder.Append("\n");
				for (int j = 0; j < tabNum + 1; j++)
				{
					stringBuilder.Append("\t");
				}
			}
			PrintObject(stringBuilder, item, tabNum);
		}

		/// <summary>
		/// Null prints "null,", and primitives, enums and strings print bare with no trailing
		/// comma. Classes and structs list their fields first, then their properties.
		/// </summary>
		static void PrintObject<T>(StringBuilder stringBuilder, T t, int tabNum)
		{
			if (t == null)
			{
				stringBuilder.Append("null,");
				return;
			}

			if (ClassifyCondition(t, dataType.Value) || ClassifyCondition(t, dataType.String))
			{
				stringBuilder.Append(t.ToString());
				return;
			}
			if (ClassifyCondition(t, dataType.DictionaryEntry))
			{
				var key = t.GetType().GetProperty("Key").GetValue(t);
				var value = t.GetType().GetProperty("Value").GetValue(t);
				stringBuilder.AppendFormat("[{0}] = {1},", key, value);
				return;
			}
			if (ClassifyCondition(t, dataType.Class) || ClassifyCondition(t, dataType.Struct))
			{
				// Static fields are included, so static state of a type is repeated in every
				// instance dump; a static field holding an instance of its own type is skipped.
				var fields = t.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
				foreach (FieldInfo info in fields)
				{
					// Auto-property backing fields are skipped because the property loop below
					// prints those values. Fields whose value is null are left out entirely.
					if (info != null && !info.Name.EndsWith("k__BackingField"))
					{
						var value = info.GetValue(t);
						if (value != null && !(info.IsStatic && info.DeclaringType.IsInstanceOfType(value)))
						{
							UnpackSubObj(info, value, stringBuilder, tabNum);
						}
					}
				}

				// Properties are printed through their own ToString without recursing into them,
				// and static and non-public ones are included. Each property gets a new indented
				// line before its getter runs.
				var propertys = t.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
				foreach (PropertyInfo pro in propertys)
				{
					stringBuilder.Append("\n");
					for (int j = 0; j < tabNum + 1; j++)
					{
						stringBuilder.Append('\t');
					}
					try
					{
						var value = pro.GetValue(t);
						if (value != null)
						{
							stringBuilder.AppendFormat("Property<{0}> = {1},", pro.Name, value);
						}
						else
						{
							// A null property value goes to a separate log call and is not written
							// into the dump.
							PrintUtils.LogColorFormat("Property<{0}> = null", pro.Name);
						}
					}
					catch (Exception e)
					{
						// A getter that throws, including an indexer read without an index, is
						// logged as an error and the loop moves on to the next property.
						PrintUtils.LogErrorFormat("Property<{0}> = {1}", pro.Name, e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Each field starts a new line at tabNum+1 as "name = ". Containers, classes and structs
		/// expand one level deeper. Anything else, such as primitives, enums, strings or
		/// UnityEngine classes, prints inline as "name = value,".
		/// </summary>
		static void UnpackSubObj(FieldInfo info, object subObj, StringBuilder stringBuilder, int tabNum)
		{
			stringBuilder.Append("\n");
			for (int j = 0; j < tabNum + 1; j++)
			{
				stringBuilder.Append('\t');
			}
			if (ClassifyCondition(subObj, dataType.List))
			{
				stringBuilder.AppendFormat("{0} = ", info.Name);
				UnPackList(stringBuilder, subObj as ICollection, tabNum + 1);
			}
			else if (ClassifyCondition(subObj, dataType.Dictionary))
			{
				stringBuilder.AppendFormat("{0} = ", info.Name);
				UnPackDictionary(stringBuilder, subObj as IDictionary, tabNum + 1);
			}
			else if (ClassifyCondition(subObj, dataType.Array))
			{
				stringBuilder.AppendFormat("{0} = ", info.Name);
				UnPackArray(stringBuilder, subObj as IList, tabNum + 1);
			}
			else if (ClassifyCondition(subObj, dataType.Class))
			{
				stringBuilder.AppendFormat("{0} = ", info.Name);
				UnPackObject(stringBuilder, subObj, tabNum + 1);
			}
			else if (ClassifyCondition(subObj, dataType.Struct))
			{
				stringBuilder.AppendFormat("{0} = ", info.Name);
				UnPackStruct(stringBuilder, subObj, tabNum + 1);
			}
			else
			{
				stringBuilder.AppendFormat("{0} = {1},", info.Name, subObj.ToString());
			}
		}

		static bool ClassifyCondition(object item, dataType type)
		{
			// Null matches no kind, so every caller's checks fall through for a null item.
			if (item == null)
				return false;

			Type thisType = item.GetType();
			if (type == dataType.Array)
			{
				return thisType.IsArray;
			}
			if (type == dataType.List)
			{
				if (thisType.IsGenericType)
				{
					return thisType.GetGenericTypeDefinition() == typeof(List<>) ||
					thisType.GetGenericTypeDefinition() == typeof(LinkedList<>) ||
					thisType.GetGenericTypeDefinition() == typeof(Stack<>) ||
					thisType.GetGenericTypeDefinition() == typeof(Queue<>);
				}
				else
				{
					return thisType == typeof(ArrayList) || thisType == typeof(Stack) || thisType == typeof(Queue);
				}
			}
			// Only the generic Dictionary<,> matches, so a Hashtable or SortedDictionary is
			// treated as a Class. Likewise, List matches only the listed collection types, so a
			// HashSet<T> also counts as a Class.
			if (type == dataType.Dictionary)
			{
				if (thisType.IsGenericType)
				{
					return thisType.GetGenericTypeDefinition() == typeof(Dictionary<,>);
				}
			}
			else if (type == dataType.String)
			{
				return thisType == typeof(string);
			}
			else if (type == dataType.Class)
			{
				// Only the exact UnityEngine namespace is excluded, so types in UnityEngine.UI
				// still count as classes.
				return thisType.IsClass && thisType != typeof(string) && thisType.Namespace != "UnityEngine";
			}
			else if (type == dataType.Value)
			{
				return thisType.IsValueType && (thisType.IsPrimitive || thisType.IsEnum);
			}
			else if (type == dataType.SpecialStruct)
			{
				return thisType == typeof(Vector2) || thisType == typeof(Vector3) || thisType == typeof(Quaternion) || thisType == typeof(DictionaryEntry);
			}
			else if (type == dataType.Struct)
			{
				// Matches any non-primitive, non-enum value type, so decimal, Vector3 and
				// DictionaryEntry all match here as well as SpecialStruct.
				return thisType.IsValueType && !thisType.IsPrimitive && !thisType.IsEnum;
			}
			else if (type == dataType.DictionaryEntry)
			{
				return thisType == typeof(DictionaryEntry);
			}
			return false;
		}

		/// <summary>
		/// Opens a block on a new line indented by tabNum tabs, so tabNum 2 gives "\n\t\t{".
		/// </summary>
		static void MakeFrontBrace(StringBuilder stringBuilder, int tabNum)
		{
			stringBuilder.Append("\n");
			for (int i = 0; i < tabNum; i++)
			{
				stringBuilder.Append('\t');
			}
			stringBuilder.Append("{");
		}
		/// <summary>
		/// Closes with "}," at the same indent as MakeFrontBrace, so each UnPack call leaves a
		/// balanced block at its own tabNum.
		/// </summary>
		static void MakeBackBrace(StringBuilder stringBuilder, int tabNum)
		{
			stringBuilder.Append("\n");
			for (int i = 0; i < tabNum; i++)
			{
				stringBuilder.Append('\t');
			}
			stringBuilder.Append("},");
		}
	}
}
