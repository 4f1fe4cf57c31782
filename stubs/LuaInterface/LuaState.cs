// Stand-in for ToLua's LuaState: owns a real Lua 5.4 VM (KeraLua), builds the module/class/enum tables the
// wraps register, keeps the C# objects handed to Lua (userdata hold an index into an object list), and runs
// scripts from the repo's lua/ folder.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        // Lua-side helpers: a wrapper that turns the error marker returned by a C# function into a Lua error,
        // and the __index/__newindex dispatch of class tables (functions, then getters/setters, then base).
        const string Boot = @"
local rawget, rawset, rawequal, error, getmetatable, setmetatable, type, tostring, pairs =
      rawget, rawset, rawequal, error, getmetatable, setmetatable, type, tostring, pairs
local H = {}
local MARK = {}
H.MARK = MARK
local info = setmetatable({}, {__mode = 'k'})
H.info = info
H.ubox = setmetatable({}, {__mode = 'v'})
local function pass(a, ...)
  if rawequal(a, MARK) then error((...), 2) end
  return a, ...
end
function H.wrap(f) return function(...) return pass(f(...)) end end
local function lookup(cls, self, k)
  while cls ~= nil do
    local v = rawget(cls, k)
    if v ~= nil then return v end
    local i = info[cls]
    if i == nil then return nil end
    local g = i.get[k]
    if g ~= nil then return g(self) end
    cls = i.base
  end
  return nil
end
local function setter(cls, k)
  while cls ~= nil do
    local i = info[cls]
    if i == nil then return nil end
    local s = i.set[k]
    if s ~= nil then return s end
    cls = i.base
  end
  return nil
end
-- A key that names no member is an item of the object when its class gets and sets items (.geti / .seti).
local function index(self, k)
  local cls = getmetatable(self)
  local v = lookup(cls, self, k)
  local geti = v == nil and rawget(cls, '.geti')
  if geti then return geti(self, k) end
  return v
end
local function newindex(self, k, v)
  local cls = getmetatable(self)
  local s = setter(cls, k)
  if s == nil and rawget(cls, '.seti') then return rawget(cls, '.seti')(self, k, v) end
  if s == nil then error('field or property ' .. tostring(k) .. ' does not exist', 2) end
  s(self, v)
end
local smeta = {
  __index = function(t, k) return lookup(t, t, k) end,
  __newindex = function(t, k, v)
    local s = setter(t, k)
    if s == nil then rawset(t, k, v) else s(t, v) end
  end,
  __call = function(t, ...)
    local new = lookup(t, t, 'New')
    if new == nil then error('no constructor for ' .. tostring(rawget(t, '.name')), 2) end
    return new(...)
  end,
}
function H.newclass(name, gc)
  local cls = {}
  info[cls] = {get = {}, set = {}}
  rawset(cls, '.name', name)
  cls.__index = index
  cls.__newindex = newindex
  if gc ~= nil then cls.__gc = gc end
  return setmetatable(cls, smeta)
end
function H.setbase(cls, base) info[cls].base = base end
function H.regvar(cls, name, get, set)
  local i = info[cls]
  if get ~= nil then i.get[name] = get end
  if set ~= nil then i.set[name] = set end
end
function H.place(parent, name, t)
  local old = rawget(parent, name)
  if type(old) == 'table' and old ~= t then
    for k, v in pairs(old) do if rawget(t, k) == nil then rawset(t, k, v) end end
  end
  rawset(parent, name, t)
end
function H.module(parent, name)
  local t = rawget(parent, name)
  if type(t) ~= 'table' then t = {} rawset(parent, name, t) end
  return t
end
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
function H.path(name)
  local t = _G
  for part in string.gmatch(name, '[^%.]+') do
    if type(t) ~= 'table' and type(t) ~= 'userdata' then return nil end
    t = t[part]
  end
  return t
end
function H.setpath(name, v)
  local parent, key = _G, name
  local dot = string.find(name, '%.[^%.]*$')
  if dot then parent, key = H.path(string.sub(name, 1, dot - 1)), string.sub(name, dot + 1) end
  if type(parent) == 'table' or type(parent) == 'userdata' then parent[key] = v end
end
function H.msgh(e)
  if type(e) ~= 'string' then e = tostring(e) end
  return e
end
return H
";
        const int Magic = 0x7C5A1D3B;

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        static readonly Dictionary<IntPtr, Lua> threads = new Dictionary<IntPtr, Lua>();

        public Lua Lua { get; private set; }
        public IntPtr L { get; private set; }

        internal int helperRef, wrapRef, uboxRef, markRef, msghRef, getRef, setRef, pathRef, setPathRef;
        int moduleRef, newClassRef, setBaseRef, placeRef, regVarRef;
        // Delegates handed to native code, kept so the GC does not free them.
        readonly List<object> keep = new List<object>();
        readonly List<object> objects = new List<object> { null };
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> objectSlots = new Dictionary<object, int>(new ObjectComparer());
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();
        readonly Stack<int> modules = new Stack<int>();
        readonly Stack<bool> globalModules = new Stack<bool>();
        readonly ConcurrentQueue<int> deadRefs = new ConcurrentQueue<int>();
        int currentClass = -1;
        int gcFuncRef, enumToStringRef;
        internal string pendingError;
        public string LuaPath { get; set; }

        public LuaState()
        {
            Lua = new Lua(true);
            Lua.Encoding = Encoding.UTF8;
            L = Lua.Handle;
            lock (states) states[L] = this;
            // In this stub the script folder is found by walking up from the working and base
            // directories to a lua folder; ToLua instead takes its script roots from LuaConst and
            // AddSearchPath.
            LuaPath = FindLuaFolder();

            if (Lua.LoadString(Boot, "=tolua") != LuaStatus.OK || Lua.PCall(0, 1, 0) != LuaStatus.OK)
                throw new LuaException(Lua.ToString(-1, false));
            helperRef = Lua.Ref(LuaRegistry.Index);
            wrapRef = HelperRef("wrap");
            uboxRef = HelperRef("ubox");
            markRef = HelperRef("MARK");
            msghRef = HelperRef("msgh");
            getRef = HelperRef("get");
            setRef = HelperRef("set");
            pathRef = HelperRef("path");
            setPathRef = HelperRef("setpath");
            moduleRef = HelperRef("module");
            newClassRef = HelperRef("newclass");
            setBaseRef = HelperRef("setbase");
            placeRef = HelperRef("place");
            regVarRef = HelperRef("regvar");
            gcFuncRef = RawFunctionRef(CollectObject);
            enumToStringRef = FunctionRef(EnumToString);

            BeginClass(typeof(EventObject), null);
            RegFunction("__add", EventAdd);
            RegFunction("__sub", EventSub);
            EndClass();
            BaseTypes.Register(this);

            // print goes to the engine's log, as ToLua's print does, not to the native stdout.
            PushFunction(Print);
            Lua.SetGlobal("print");
            // typeof(Class) gives the System.Type a wrap registered as that class table, as ToLua's typeof does.
            PushFunction(TypeOf);
            Lua.SetGlobal("typeof");

            if (LuaPath != null)
            {
                string dir = LuaPath.Replace('\\', '/');
                DoString("package.path = '" + dir + "/?.lua;" + dir + "/?/init.lua;' .. package.path", "LuaState.cs");
            }
        }

        static string FindLuaFolder()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, "lua");
                    if (Directory.Exists(p) && (File.Exists(Path.Combine(d.FullName, "Game.sln")) || Directory.GetFiles(p, "*.lua").Length > 0))
                        return p;
                }
            }
            return null;
        }

        // ---- state lookup from the IntPtr the wraps get ----
        public static LuaState Get(IntPtr L)
        {
            lock (states)
            {
                if (states.TryGetValue(L, out LuaState s)) return s;
                Lua t = LuaOf(L);
                states.TryGetValue(t.MainThread.Handle, out s);
                return s;
            }
        }

        internal static Lua LuaOf(IntPtr L)
        {
            lock (states)
            {
                if (states.TryGetValue(L, out LuaState s)) return s.Lua;
                if (!threads.TryGetValue(L, out Lua t))
                {
                    t = Lua.FromIntPtr(L);
                    t.Encoding = Encoding.UTF8;
                    threads[L] = t;
                }
                return t;
            }
        }

        int HelperRef(string name)
        {
            Lua.RawGetInteger(LuaRegistry.Index, helperRef);
            Lua.PushString(name);
            Lua.RawGet(-2);
            int r = Lua.Ref(LuaRegistry.Index);
            Lua.Pop(1);
            return r;
        }

        internal void PushRef(int r) => Lua.RawGetInteger(LuaRegistry.Index, r);

        // Pushes a native function that runs fn; keeps its delegate alive.
        void PushRawFunction(LuaCSFunction fn)
        {
            KeraLua.LuaFunction kf = (IntPtr l) => Invoke(fn, l);
            keep.Add(kf);
            Lua.PushCFunction(kf);
        }

        int RawFunctionRef(LuaCSFunction fn)
        {
            PushRawFunction(fn);
            return Lua.Ref(LuaRegistry.Index);
        }

        int FunctionRef(LuaCSFunction fn)
        {
            PushFunction(fn);
            return Lua.Ref(LuaRegistry.Index);
        }

        // Pushes fn wrapped so that an error it reports (luaL_throw / toluaL_exception) becomes a Lua error.
        internal void PushFunction(LuaCSFunction fn)
        {
            PushRef(wrapRef);
            PushRawFunction(fn);
            Lua.PCall(1, 1, 0);
        }

        int Invoke(LuaCSFunction fn, IntPtr l)
        {
            int n;
            try
            {
                n = fn(l);
            }
            catch (Exception e)
            {
                pendingError = e.Message;
                n = 0;
            }
            if (pendingError != null)
            {
                string msg = pendingError;
                pendingError = null;
                Lua lua = LuaOf(l);
                lua.SetTop(0);
                PushRefOn(lua, markRef);
                lua.PushString(msg);
                return 2;
            }
            return n;
        }

        void PushRefOn(Lua lua, int r) => lua.RawGetInteger(LuaRegistry.Index, r);

        // ---- registration (what the wraps and the binder call) ----
        // BeginModule(null) opens the global table; a name opens (or makes) that table inside the open module.
        public void BeginModule(string name)
        {
            if (name == null || modules.Count == 0)
            {
                Lua.PushGlobalTable();
                modules.Push(Lua.Ref(LuaRegistry.Index));
                globalModules.Push(true);
                if (name == null) return;
            }
            modules.Push(ModuleIn(modules.Peek(), name));
            globalModules.Push(false);
        }

        int ModuleIn(int parent, string name)
        {
            CallHelper(moduleRef, () => { PushRef(parent); Lua.PushString(name); }, 1);
            return Lua.Ref(LuaRegistry.Index);
        }

        public void EndModule()
        {
            if (modules.Count == 0) return;
            Lua.Unref(LuaRegistry.Index, modules.Pop());
            globalModules.Pop();
        }

        void CallHelper(int helper, Action pushArgs, int results)
        {
            int top = Lua.GetTop();
            PushRef(helper);
            pushArgs();
            if (Lua.PCall(Lua.GetTop() - top - 1, results, 0) != LuaStatus.OK)
            {
                string msg = Lua.ToString(-1, false);
                Lua.SetTop(top);
                throw new LuaException(msg);
            }
        }

        // The class table of t, made on first use (a base type may be used before its own wrap registers it).
        internal int ClassRef(Type t)
        {
            if (classRefs.TryGetValue(t, out int r)) return r;
            CallHelper(newClassRef, () => { Lua.PushString(t.FullName ?? t.Name); PushRef(gcFuncRef); }, 1);
            r = Lua.Ref(LuaRegistry.Index);
            classRefs[t] = r;
            metaCache.Clear();
            return r;
        }

        public int BeginClass(Type t, Type baseType, string name = null)
        {
            int cls = ClassRef(t);
            if (baseType != null)
            {
                int b = ClassRef(baseType);
                CallHelper(setBaseRef, () => { PushRef(cls); PushRef(b); }, 0);
            }
            Place(cls, t, name ?? TypeName(t));
            currentClass = cls;
            return cls;
        }

        public void EndClass() { currentClass = -1; }

        public int BeginEnum(Type t)
        {
            int cls = BeginClass(t, null);
            PushRef(cls);
            Lua.PushString("__tostring");
            PushRef(enumToStringRef);
            Lua.RawSet(-3);
            Lua.Pop(1);
            return cls;
        }

        public void EndEnum() { currentClass = -1; }

        public int BeginStaticLibs(string name)
        {
            CallHelper(newClassRef, () => { Lua.PushString(name); Lua.PushNil(); }, 1);
            int cls = Lua.Ref(LuaRegistry.Index);
            int parent = CurrentModule();
            CallHelper(placeRef, () => { PushRef(parent); Lua.PushString(name); PushRef(cls); }, 0);
            currentClass = cls;
            return cls;
        }

        public void EndStaticLibs() { currentClass = -1; }

        int CurrentModule()
        {
            if (modules.Count == 0) BeginModule(null);
            return modules.Peek();
        }

        static string TypeName(Type t)
        {
            string n = t.Name;
            int i = n.IndexOf('`');
            return i > 0 ? n.Substring(0, i) : n;
        }

        // Inside an open module (other than the global table) a class goes into it; otherwise under its namespace
        // (and its declaring types), made from the global table.
        void Place(int cls, Type t, string name)
        {
            int parent;
            bool owned = false;
            if (modules.Count > 0 && !globalModules.Peek())
                parent = modules.Peek();
            else
            {
                Lua.PushGlobalTable();
                parent = Lua.Ref(LuaRegistry.Index);
                owned = true;
                List<string> path = new List<string>();
                for (Type d = t.DeclaringType; d != null; d = d.DeclaringType) path.Insert(0, TypeName(d));
                if (!string.IsNullOrEmpty(t.Namespace)) path.InsertRange(0, t.Namespace.Split('.'));
                foreach (string part in path)
                {
                    int next = ModuleIn(parent, part);
                    Lua.Unref(LuaRegistry.Index, parent);
                    parent = next;
                }
            }
            CallHelper(placeRef, () => { PushRef(parent); Lua.PushString(name); PushRef(cls); }, 0);
            if (owned) Lua.Unref(LuaRegistry.Index, parent);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            PushRef(currentClass);
            Lua.PushString(name);
            PushFunction(func);
            Lua.RawSet(-3);
            Lua.Pop(1);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            int cls = currentClass;
            CallHelper(regVarRef, () =>
            {
                PushRef(cls);
                Lua.PushString(name);
                if (get != null) PushFunction(get); else Lua.PushNil();
                if (set != null) PushFunction(set); else Lua.PushNil();
            }, 0);
        }

        public void RegConstant(string name, double d)
        {
            PushRef(currentClass);
            Lua.PushString(name);
            Lua.PushNumber(d);
            Lua.RawSet(-3);
            Lua.Pop(1);
        }

        // ---- C# objects as userdata ----
        sealed class ObjectComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) => a is Enum ? a.Equals(b) : ReferenceEquals(a, b);
            public int GetHashCode(object o) => o is Enum ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
        }

        int MetaRef(Type t)
        {
            if (metaCache.TryGetValue(t, out int r)) return r;
            // A constructed List<T> / Dictionary<K, V> takes its generic type's class; an enumerator IEnumerator's.
            Type k = t;
            while (k != null && !classRefs.ContainsKey(k))
                k = k.IsGenericType && classRefs.ContainsKey(k.GetGenericTypeDefinition()) ? k.GetGenericTypeDefinition() : k.BaseType;
            if ((k == null || k == typeof(object)) && typeof(System.Collections.IEnumerator).IsAssignableFrom(t)) k = typeof(System.Collections.IEnumerator);
            r = ClassRef(k ?? typeof(object));
            metaCache[t] = r;
            return r;
        }

        internal void PushObject(Lua lua, object o)
        {
            bool cache = !o.GetType().IsValueType || o is Enum;
            if (cache && objectSlots.TryGetValue(o, out int slot))
            {
                PushRefOn(lua, uboxRef);
                if (lua.RawGetInteger(-1, slot) == LuaType.UserData)
                {
                    lua.Remove(-2);
                    return;
                }
                lua.Pop(2);
            }
            slot = freeSlots.Count > 0 ? freeSlots.Pop() : objects.Count;
            if (slot == objects.Count) objects.Add(o); else objects[slot] = o;
            if (cache) objectSlots[o] = slot;
            IntPtr p = lua.NewUserData(8);
            Marshal.WriteInt32(p, slot);
            Marshal.WriteInt32(p, 4, Magic);
            PushRefOn(lua, MetaRef(o.GetType()));
            lua.SetMetaTable(-2);
            PushRefOn(lua, uboxRef);
            lua.PushCopy(-2);
            lua.RawSetInteger(-2, slot);
            lua.Pop(1);
        }

        internal static int SlotOf(Lua lua, int idx)
        {
            if (lua.Type(idx) != LuaType.UserData || lua.RawLen(idx) != 8) return -1;
            IntPtr p = lua.ToUserData(idx);
            return Marshal.ReadInt32(p, 4) == Magic ? Marshal.ReadInt32(p) : -1;
        }

        internal bool TryGetObject(Lua lua, int idx, out object o)
        {
            int slot = SlotOf(lua, idx);
            o = slot > 0 && slot < objects.Count ? objects[slot] : null;
            return slot > 0;
        }

        internal void SetObject(Lua lua, int idx, object o)
        {
            int slot = SlotOf(lua, idx);
            if (slot > 0) objects[slot] = o;
        }

        int CollectObject(IntPtr l)
        {
            int slot = SlotOf(LuaOf(l), 1);
            if (slot <= 0) return 0;
            object o = objects[slot];
            objects[slot] = null;
            freeSlots.Push(slot);
            if (o != null && objectSlots.TryGetValue(o, out int s) && s == slot) objectSlots.Remove(o);
            return 0;
        }

        int EnumToString(IntPtr l)
        {
            TryGetObject(LuaOf(l), 1, out object o);
            LuaOf(l).PushString(o?.ToString() ?? "nil");
            return 1;
        }

        static int Print(IntPtr l)
        {
            Lua lua = LuaOf(l);
            StringBuilder sb = new StringBuilder();
            for (int i = 1, n = lua.GetTop(); i <= n; i++)
            {
                if (i > 1) sb.Append('\t');
                sb.Append(lua.ToString(i, true));
            }
            UnityEngine.Debug.Log(sb.ToString());
            return 0;
        }

        int TypeOf(IntPtr l)
        {
            Lua lua = LuaOf(l);
            foreach (var kv in classRefs)
            {
                PushRefOn(lua, kv.Value);
                bool same = lua.RawEqual(1, -1);
                lua.Pop(1);
                if (same)
                {
                    ToLua.Push(l, kv.Key);
                    return 1;
                }
            }
            throw new LuaException("typeof: not a registered class");
        }

        int EventAdd(IntPtr l) => EventChange(l, EventOp.Add);

        int EventSub(IntPtr l) => EventChange(l, EventOp.Sub);

        // obj.ev + func / obj.ev - func: the handler becomes a delegate of the event's type.
        int EventChange(IntPtr l, EventOp op)
        {
            EventObject ev = (EventObject)ToLua.CheckObject(l, 1, typeof(EventObject));
            ev.op = op;
            ev.func = (Delegate)ToLua.CheckObject(l, 2, ev.type);
            ToLua.Push(l, ev);
            return 1;
        }

        // ---- references (LuaTable / LuaFunction) ----
        internal int MakeRef(Lua lua, int idx)
        {
            lua.PushCopy(idx);
            if (lua.Handle != L) lua.XMove(Lua, 1);
            return Lua.Ref(LuaRegistry.Index);
        }

        internal void ReleaseRef(int r) => deadRefs.Enqueue(r);

        void ReleaseDeadRefs()
        {
            while (deadRefs.TryDequeue(out int r)) Lua.Unref(LuaRegistry.Index, r);
        }

        // ---- running Lua from C# ----
        // Calls the function under nargs arguments on top of the stack; on error restores the stack and throws.
        internal void PCall(int nargs, int nresults)
        {
            int fidx = Lua.GetTop() - nargs;
            PushRef(msghRef);
            Lua.Insert(fidx);
            LuaStatus st = Lua.PCall(nargs, nresults, fidx);
            Lua.Remove(fidx);
            if (st != LuaStatus.OK) ThrowTop(fidx - 1);
        }

        internal void ThrowTop(int oldTop)
        {
            string msg = Lua.ToString(-1, false);
            Lua.SetTop(oldTop);
            throw new LuaException(msg);
        }

        public object[] DoString(string chunk, string chunkName = "LuaState.DoString")
        {
            ReleaseDeadRefs();
            int top = Lua.GetTop();
            if (Lua.LoadString(chunk, chunkName) != LuaStatus.OK) ThrowTop(top);
            PCall(0, -1);
            return PopResults(top);
        }

        public T DoString<T>(string chunk, string chunkName = "LuaState.DoString")
        {
            int top = Lua.GetTop();
            if (Lua.LoadString(chunk, chunkName) != LuaStatus.OK) ThrowTop(top);
            PCall(0, 1);
            T ret = ToLua.CheckValue<T>(L, -1);
            Lua.SetTop(top);
            return ret;
        }

        object[] PopResults(int top)
        {
            int n = Lua.GetTop() - top;
            object[] r = new object[n];
            for (int i = 0; i < n; i++) r[i] = ToLua.ToVarObject(L, top + 1 + i);
            Lua.SetTop(top);
            return r;
        }

        internal string FindFile(string fileName)
        {
            if (File.Exists(fileName)) return fileName;
            if (LuaPath == null) return null;
            string rel = fileName.Replace('\\', '/');
            foreach (string c in new[] { rel, rel + ".lua", rel.Replace('.', '/') + ".lua" })
            {
                string p = Path.Combine(LuaPath, c);
                if (File.Exists(p)) return p;
            }
            return null;
        }

        public object[] DoFile(string fileName)
        {
            string path = FindFile(fileName) ?? throw new LuaException("cannot open " + fileName);
            return DoString(File.ReadAllText(path), "@" + path);
        }

        // ---- globals ----
        // Globals by dotted path ("Facade", "UnityEngine.GameObject"); indexing runs protected, so a Lua error is a LuaException.
        public object this[string fullPath]
        {
            get
            {
                int top = Lua.GetTop();
                PushRef(pathRef);
                Lua.PushString(fullPath);
                PCall(1, 1);
                object o = ToLua.ToVarObject(L, -1);
                Lua.SetTop(top);
                return o;
            }
            set
            {
                int top = Lua.GetTop();
                PushRef(setPathRef);
                Lua.PushString(fullPath);
                ToLua.Push(L, value);
                PCall(2, 0);
                Lua.SetTop(top);
            }
        }

        /// <summary>
        /// beLogMiss is ignored in this stub, so a missing table just gives null; ToLua logs the
        /// miss when beLogMiss is true.
        /// </summary>
        public LuaTable GetTable(string fullPath, bool beLogMiss = true) => this[fullPath] as LuaTable;

        /// <summary>
        /// beLogMiss is ignored here too: a missing function gives null with no log, unlike ToLua.
        /// </summary>
        public LuaFunction GetFunction(string fullPath, bool beLogMiss = true) => this[fullPath] as LuaFunction;

        public LuaTable NewTable(int narr = 0, int nrec = 0)
        {
            Lua.CreateTable(narr, nrec);
            return new LuaTable(Lua.Ref(LuaRegistry.Index), this);
        }

        // The C# object a userdata of this state holds, by its index in the object list.
        public T GetObject<T>(int udata) where T : class => udata > 0 && udata < objects.Count ? objects[udata] as T : null;

        /// <summary>How many C# objects Lua holds now.</summary>
        public int ObjectCount => objects.Count - 1 - freeSlots.Count;

        public void Collect()
        {
            ReleaseDeadRefs();
            Lua.GarbageCollector(LuaGC.Collect, 0);
        }

        public void CheckTop()
        {
            // In this stub CheckTop only frees references released since the last call; ToLua's
            // CheckTop also warns when the Lua stack top is not zero.
            ReleaseDeadRefs();
        }

        public void Dispose()
        {
            if (Lua == null) return;
            // Close first: the __gc of the objects still in Lua runs while this state is still found by its handle.
            Lua.Close();
            lock (states)
            {
                states.Remove(L);
                List<IntPtr> dead = new List<IntPtr>();
                foreach (var kv in threads) if (kv.Value.MainThread == Lua) dead.Add(kv.Key);
                foreach (IntPtr d in dead) threads.Remove(d);
            }
            Lua = null;
        }
    }
}
