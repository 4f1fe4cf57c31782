/*
 * Exposes Spine's MeshGenerator to Lua through the ToLua binding. Register declares the class and
 * maps each Lua-visible name to a static callback. Each callback reads its arguments from the Lua
 * stack, calls the matching MeshGenerator member and pushes any result back. Instance members
 * expect the generator itself at stack index 1, as a colon call gives, while the static members
 * (GenerateSingleSubmeshInstruction, RequiresMultipleSubmeshesByDrawOrder,
 * GenerateSkeletonRendererInstruction, TryReplaceMaterials, FillMeshLocal) start their own
 * arguments at index 1. Where the C# method has several overloads the wrapper picks one by the
 * number of stack arguments, and exceptions raised inside a callback are passed to
 * toluaL_exception rather than left to escape into native Lua code.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

		public class Spine_Unity_MeshGeneratorWrap
		{
			/// <summary>
			/// BeginClass opens the class table and EndClass closes it, so every RegFunction and
			/// RegVar call has to stay between them. The base type is given as System.Object, so
			/// Lua sees no Spine parent class for MeshGenerator.
			/// </summary>
			public static void Register(LuaState L)
			{
				L.BeginClass(typeof(MeshGenerator), typeof(System.Object), null);
				L.RegFunction("SubmeshIndexCount", SubmeshIndexCount);
				L.RegFunction("GenerateSingleSubmeshInstruction", GenerateSingleSubmeshInstruction);
				L.RegFunction("RequiresMultipleSubmeshesByDrawOrder", RequiresMultipleSubmeshesByDrawOrder);
				L.RegFunction("GenerateSkeletonRendererInstruction", GenerateSkeletonRendererInstruction);
				L.RegFunction("TryReplaceMaterials", TryReplaceMaterials);
				L.RegFunction("Begin", Begin);
				L.RegFunction("AddSubmesh", AddSubmesh);
				L.RegFunction("BuildMesh", BuildMesh);
				L.RegFunction("BuildMeshWithArrays", BuildMeshWithArrays);
				L.RegFunction("ScaleVertexData", ScaleVertexData);
				L.RegFunction("GetMeshBounds", GetMeshBounds);
				L.RegFunction("FillVertexData", FillVertexData);
				L.RegFunction("FillLateVertexData", FillLateVertexData);
				L.RegFunction("FillTriangles", FillTriangles);
				L.RegFunction("EnsureVertexCapacity", EnsureVertexCapacity);
				L.RegFunction("TrimExcess", TrimExcess);
				L.RegFunction("FillMeshLocal", FillMeshLocal);
				// New is the Lua-side constructor. __tostring lets Lua's tostring go through
				// ToLua.op_ToString on the wrapped object.
				L.RegFunction("New", _CreateSpine_Unity_MeshGenerator);
				L.RegFunction("__tostring", ToLua.op_ToString);
				// settings gets both a getter and a setter. VertexCount and Buffers get a null
				// setter, so no handler exists for assigning them from Lua.
				L.RegVar("settings", get_settings, set_settings);
				L.RegVar("VertexCount", get_VertexCount, null);
				L.RegVar("Buffers", get_Buffers, null);
				L.EndClass();
			}

			/// <summary>
			/// The attribute lets this static method be handed to native Lua as a LuaCSFunction
			/// pointer on ahead-of-time compiled platforms. The int it returns is the number of
			/// values left on the Lua stack as results.
			/// </summary>
			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int _CreateSpine_Unity_MeshGenerator(IntPtr L)
			{
				try
				{
                                    // Only a zero-argument form exists. MeshGenerator.New() leaves
                                    // the stack empty, so count is 0. Any argument, such as
                                    // New(5), reaches the throw branch instead.
                                    int count = LuaDLL.lua_gettop(L);

                                    if (count == 0)
                                    {
                                        MeshGenerator obj = new MeshGenerator();
                                        // Returning 1 tells Lua that exactly one value, the newly
                                        // wrapped generator, is the result.
                                        ToLua.PushObject(L, obj);
                                        return 1;
                                    }
                                    else
                                    {
                                        return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Spine.Unity.MeshGenerator.New");
                                    }
				}
				catch(Exception e)
				{
					// An exception from the constructor is reported through toluaL_exception
					// instead of unwinding through native code.
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int SubmeshIndexCount(IntPtr L)
			{
				try
				{
                    // Exactly two stack slots are required: the generator and the submesh index.
                    // The Lua number is a double cast to Int32, which drops any fraction, so 2.9
                    // asks for submesh 2.
                    ToLua.CheckArgsCount(L, 2);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
                    System.Int32 o = obj.SubmeshIndexCount(arg0);
                    LuaDLL.lua_pushinteger(L, o);
                    return 1;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int GenerateSingleSubmeshInstruction(IntPtr L)
			{
				try
				{
                    // This is a static call with no self, so index 1 holds the instruction object.
                    // The method is void, so 0 values are returned.
                    ToLua.CheckArgsCount(L, 3);
                    SkeletonRendererInstruction arg0 = (SkeletonRendererInstruction)ToLua.CheckObject<SkeletonRendererInstruction>(L, 1);
                    Skeleton arg1 = (Skeleton)ToLua.CheckObject<Skeleton>(L, 2);
                    UnityEngine.Material arg2 = ToLua.CheckMaterial(L, 3);
                    MeshGenerator.GenerateSingleSubmeshInstruction(arg0, arg1, arg2);
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int RequiresMultipleSubmeshesByDrawOrder(IntPtr L)
			{
				try
				{
                    // The C# bool is pushed as a Lua boolean and counted as the one return value.
                    ToLua.CheckArgsCount(L, 1);
                    Skeleton arg0 = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
                    System.Boolean o = MeshGenerator.RequiresMultipleSubmeshesByDrawOrder(arg0);
                    LuaDLL.lua_pushboolean(L, o);
                    return 1;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int GenerateSkeletonRendererInstruction(IntPtr L)
			{
				try
				{
					// Five arguments select the overload without the trailing flag, and six select
					// the one with it. Any other count, for example four, raises the error below
					// rather than guessing which overload was meant.
					int count = LuaDLL.lua_gettop(L);

					if (count == 5)
					{
						SkeletonRendererInstruction arg0 = (SkeletonRendererInstruction)ToLua.CheckObject<SkeletonRendererInstruction>(L, 1);
						Skeleton arg1 = (Skeleton)ToLua.CheckObject<Skeleton>(L, 2);
						// The dictionary and the list are checked against a runtime Type instead
						// of through the generic CheckObject<T>. The stack values must therefore
						// already be wrapped C# objects of these exact generic types.
						Dictionary<Spine.Slot, Material> arg2 = (Dictionary<Spine.Slot, Material>)ToLua.CheckObject(L, 3, typeof(Dictionary<Spine.Slot, Material>));
						List<Spine.Slot> arg3 = (List<Spine.Slot>)ToLua.CheckObject(L, 4, typeof(List<Spine.Slot>));
						System.Boolean arg4 = LuaDLL.luaL_checkboolean(L, 5);
						MeshGenerator.GenerateSkeletonRendererInstruction(arg0, arg1, arg2, arg3, arg4);
						return 0;
					}
					else if (count == 6)
					{
						SkeletonRendererInstruction arg0 = (SkeletonRendererInstruction)ToLua.CheckObject<SkeletonRendererInstruction>(L, 1);
						Skeleton arg1 = (Skeleton)ToLua.CheckObject<Skeleton>(L, 2);
						Dictionary<Spine.Slot, Material> arg2 = (Dictionary<Spine.Slot, Material>)ToLua.CheckObject(L, 3, typeof(Dictionary<Spine.Slot, Material>));
						List<Spine.Slot> arg3 = (List<Spine.Slot>)ToLua.CheckObject(L, 4, typeof(List<Spine.Slot>));
						System.Boolean arg4 = LuaDLL.luaL_checkboolean(L, 5);
						System.Boolean arg5 = LuaDLL.luaL_checkboolean(L, 6);
						MeshGenerator.GenerateSkeletonRendererInstruction(arg0, arg1, arg2, arg3, arg4, arg5);
						return 0;
					}
					else
					{
						return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Unity.MeshGenerator.GenerateSkeletonRendererInstruction");
					}
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int TryReplaceMaterials(IntPtr L)
			{
				try
				{
                    ToLua.CheckArgsCount(L, 2);
                    // TryReplaceMaterials is static. Index 1 holds the submesh instruction list
                    // and index 2 the material-to-material dictionary.
                    ExposedList<SubmeshInstruction> arg0 = (ExposedList<SubmeshInstruction>)ToLua.CheckObject<ExposedList<SubmeshInstruction>>(L, 1);
                    Dictionary<Material, Material> arg1 = (Dictionary<Material, Material>)ToLua.CheckObject(L, 2, typeof(Dictionary<Material, Material>));
                    MeshGenerator.TryReplaceMaterials(arg0, arg1);
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int Begin(IntPtr L)
			{
				try
				{
                    // Only the generator itself is expected on the stack, and nothing is pushed
                    // back.
                    ToLua.CheckArgsCount(L, 1);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    obj.Begin();
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int AddSubmesh(IntPtr L)
			{
				try
				{
					int count = LuaDLL.lua_gettop(L);

					// With two arguments the wrapper supplies true for AddSubmesh's second
					// parameter. A third argument lets Lua pass that flag explicitly, e.g.
					// gen:AddSubmesh(instr, false) takes the count-3 branch.
					if (count == 2)
					{
						MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
						// SubmeshInstruction is read with StackTraits<SubmeshInstruction>.Check,
						// the same reader set_settings uses for MeshGenerator.Settings, instead of
						// CheckObject.
						SubmeshInstruction arg0 = StackTraits<SubmeshInstruction>.Check(L, 2);
						obj.AddSubmesh(arg0, true);
						return 0;
					}
					else if (count == 3)
					{
						MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
						SubmeshInstruction arg0 = StackTraits<SubmeshInstruction>.Check(L, 2);
						System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
						obj.AddSubmesh(arg0, arg1);
						return 0;
					}
					else
					{
						return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Unity.MeshGenerator.AddSubmesh");
					}
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int BuildMesh(IntPtr L)
			{
				try
				{
                    // Expects the generator, a SkeletonRendererInstruction and a boolean. A third
                    // value that is not a boolean is rejected by luaL_checkboolean.
                    ToLua.CheckArgsCount(L, 3);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    SkeletonRendererInstruction arg0 = (SkeletonRendererInstruction)ToLua.CheckObject<SkeletonRendererInstruction>(L, 2);
                    System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
                    obj.BuildMesh(arg0, arg1);
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int BuildMeshWithArrays(IntPtr L)
			{
				try
				{
                    // Same stack layout as BuildMesh; only the C# method that ends up being called
                    // differs.
                    ToLua.CheckArgsCount(L, 3);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    SkeletonRendererInstruction arg0 = (SkeletonRendererInstruction)ToLua.CheckObject<SkeletonRendererInstruction>(L, 2);
                    System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
                    obj.BuildMeshWithArrays(arg0, arg1);
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int ScaleVertexData(IntPtr L)
			{
				try
				{
                    ToLua.CheckArgsCount(L, 2);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    // The Lua double is narrowed to float before the call, so a scale factor with
                    // more precision than float holds loses its extra digits.
                    System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
                    obj.ScaleVertexData(arg0);
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int GetMeshBounds(IntPtr L)
			{
				try
				{
                    ToLua.CheckArgsCount(L, 1);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    // GetMeshBounds returns a Unity Bounds struct, which ToLua.Push places on the
                    // stack as the single result.
                    UnityEngine.Bounds o = obj.GetMeshBounds();
                    ToLua.Push(L, o);
                    return 1;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int FillVertexData(IntPtr L)
			{
				try
				{
                    ToLua.CheckArgsCount(L, 2);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    // CheckMesh requires a UnityEngine.Mesh at index 2. FillVertexData,
                    // FillLateVertexData and FillTriangles all share this generator-plus-mesh
                    // layout and return nothing.
                    UnityEngine.Mesh arg0 = ToLua.CheckMesh(L, 2);
                    obj.FillVertexData(arg0);
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int FillLateVertexData(IntPtr L)
			{
				try
				{
                    ToLua.CheckArgsCount(L, 2);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    UnityEngine.Mesh arg0 = ToLua.CheckMesh(L, 2);
                    obj.FillLateVertexData(arg0);
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int FillTriangles(IntPtr L)
			{
				try
				{
                    ToLua.CheckArgsCount(L, 2);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    UnityEngine.Mesh arg0 = ToLua.CheckMesh(L, 2);
                    obj.FillTriangles(arg0);
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int EnsureVertexCapacity(IntPtr L)
			{
				try
				{
					// The overload is chosen by argument count. Two passes only the vertex count,
					// and each further argument up to five adds one more boolean, e.g.
					// gen:EnsureVertexCapacity(64, true) takes the count-3 branch. The count is
					// truncated to Int32 in the same way as in SubmeshIndexCount.
					int count = LuaDLL.lua_gettop(L);

					if (count == 2)
					{
						MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
						System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
						obj.EnsureVertexCapacity(arg0);
						return 0;
					}
					else if (count == 3)
					{
						MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
						System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
						System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
						obj.EnsureVertexCapacity(arg0, arg1);
						return 0;
					}
					else if (count == 4)
					{
						MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
						System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
						System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
						System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 4);
						obj.EnsureVertexCapacity(arg0, arg1, arg2);
						return 0;
					}
					else if (count == 5)
					{
						MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
						System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
						System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
						System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 4);
						System.Boolean arg3 = LuaDLL.luaL_checkboolean(L, 5);
						obj.EnsureVertexCapacity(arg0, arg1, arg2, arg3);
						return 0;
					}
					else
					{
						return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Unity.MeshGenerator.EnsureVertexCapacity");
					}
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int TrimExcess(IntPtr L)
			{
				try
				{
                    // The generator is the only argument and nothing is returned.
                    ToLua.CheckArgsCount(L, 1);
                    MeshGenerator obj = (MeshGenerator)ToLua.CheckObject<MeshGenerator>(L, 1);
                    obj.TrimExcess();
                    return 0;
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int FillMeshLocal(IntPtr L)
			{
				try
				{
					// FillMeshLocal is static, and the argument count picks the attachment kind.
					// Two arguments mean a mesh plus a RegionAttachment; three mean a mesh, a
					// MeshAttachment and SkeletonData. Passing a MeshAttachment with only two
					// arguments therefore fails the RegionAttachment check.
					int count = LuaDLL.lua_gettop(L);

					if (count == 2)
					{
						UnityEngine.Mesh arg0 = ToLua.CheckMesh(L, 1);
						RegionAttachment arg1 = (RegionAttachment)ToLua.CheckObject<RegionAttachment>(L, 2);
						MeshGenerator.FillMeshLocal(arg0, arg1);
						return 0;
					}
					else if (count == 3)
					{
						UnityEngine.Mesh arg0 = ToLua.CheckMesh(L, 1);
						MeshAttachment arg1 = (MeshAttachment)ToLua.CheckObject<MeshAttachment>(L, 2);
						SkeletonData arg2 = (SkeletonData)ToLua.CheckObject<SkeletonData>(L, 3);
						MeshGenerator.FillMeshLocal(arg0, arg1, arg2);
						return 0;
					}
					else
					{
						return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Unity.MeshGenerator.FillMeshLocal");
					}
				}
				catch (Exception e)
				{
					return LuaDLL.toluaL_exception(L, e);
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int get_settings(IntPtr L)
			{
				// o is declared before the try so the catch can hand it to toluaL_exception along
				// with the message. ToObject does no type check. With a nil self the cast yields
				// null, so reading settings throws, and that throw lands in this catch.
				object o = null;

				try
				{
					o = ToLua.ToObject(L, 1);
					MeshGenerator.Settings ret = ((MeshGenerator)o).settings;
					ToLua.PushValue(L, ret);
					return 1;
				}
				catch(Exception e)
				{
					return LuaDLL.toluaL_exception(L, e, o, "attempt to index settings on a nil value");
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int get_VertexCount(IntPtr L)
			{
				object o = null;

				try
				{
					o = ToLua.ToObject(L, 1);
					// VertexCount is a read-only property and is pushed as a Lua integer.
					int ret = ((MeshGenerator)o).VertexCount;
					LuaDLL.lua_pushinteger(L, ret);
					return 1;
				}
				catch(Exception e)
				{
					return LuaDLL.toluaL_exception(L, e, o, "attempt to index VertexCount on a nil value");
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int get_Buffers(IntPtr L)
			{
				object o = null;

				try
				{
					o = ToLua.ToObject(L, 1);
					// Buffers is readable only, because Register gave it no setter.
					MeshGeneratorBuffers ret = ((MeshGenerator)o).Buffers;
					ToLua.PushValue(L, ret);
					return 1;
				}
				catch(Exception e)
				{
					return LuaDLL.toluaL_exception(L, e, o, "attempt to index Buffers on a nil value");
				}
			}

			[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
			static int set_settings(IntPtr L)
			{
				object o = null;

				try
				{
					// Index 1 is the generator and index 2 the new Settings value. A nil self is
					// handled the same way as in the getters, so the error message names settings.
					o = ToLua.ToObject(L, 1);
					MeshGenerator obj = (MeshGenerator)o;
					MeshGenerator.Settings arg0 = StackTraits<MeshGenerator.Settings>.Check(L, 2);
					obj.settings = arg0;
					return 0;
				}
				catch(Exception e)
				{
					return LuaDLL.toluaL_exception(L, e, o, "attempt to index settings on a nil value");
				}
			}
		}
