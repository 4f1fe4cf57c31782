// Stand-in for the part of ToLua's delegate factory that wraps a Lua function as a C# delegate: uses the
// factory installed in DelegateTraits<T> when there is one, else builds a delegate from T's Invoke signature
// that calls the function and converts its first result.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace LuaInterface
{
    public static class LuaDelegateFactory
    {
        static readonly ConcurrentDictionary<Type, Func<LuaFunction, LuaTable, Delegate>> viaTraits =
            new ConcurrentDictionary<Type, Func<LuaFunction, LuaTable, Delegate>>();

        public static Delegate Create(Type t, LuaFunction func, LuaTable self)
        {
            Func<LuaFunction, LuaTable, Delegate> f = viaTraits.GetOrAdd(t, type =>
            {
                Type traits = typeof(DelegateTraits<>).MakeGenericType(type);
                MethodInfo one = traits.GetMethod("Create", new[] { typeof(LuaFunction) });
                MethodInfo two = traits.GetMethod("Create", new[] { typeof(LuaFunction), typeof(LuaTable) });
                return (fn, s) => (Delegate)(s == null ? one.Invoke(null, new object[] { fn }) : two.Invoke(null, new object[] { fn, s }));
            });
            try
            {
                return f(func, self);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        static readonly ConcurrentDictionary<Type, Func<Caller, Delegate>> builders =
            new ConcurrentDictionary<Type, Func<Caller, Delegate>>();

        public static Delegate Build(Type t, LuaFunction func, LuaTable self)
        {
            Caller caller = new Caller { func = func, self = self, ret = t.GetMethod("Invoke").ReturnType };
            return builders.GetOrAdd(t, Compile)(caller);
        }

        // Compiled once per delegate type: makes, for a caller, a delegate of type t that hands its arguments to caller.Run.
        static Func<Caller, Delegate> Compile(Type t)
        {
            MethodInfo invoke = t.GetMethod("Invoke");
            ParameterExpression caller = Expression.Parameter(typeof(Caller), "caller");
            ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression call = Expression.Call(caller, typeof(Caller).GetMethod(nameof(Caller.Run)),
                Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
            Expression body = invoke.ReturnType == typeof(void) ? (Expression)call : Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda<Func<Caller, Delegate>>(Expression.Lambda(t, body, ps), caller).Compile();
        }

        sealed class Caller
        {
            public LuaFunction func;
            public LuaTable self;
            public Type ret;

            public object Run(object[] args)
            {
                func.BeginPCall();
                if (self != null) func.Push(self);
                foreach (object a in args) func.Push(a);
                func.PCall();
                object r = ret == typeof(void) ? null : func.CheckValue(ret);
                func.EndPCall();
                return r;
            }
        }
    }
}
