// Each test runs a fresh game: a Unity game loads Main once per process and its statics live that
// long, so the test runs again in its own AssemblyLoadContext holding Stubs, Game, Host, LitJson
// and this assembly; xunit's own assemblies stay shared. Tests run one at a time, since the
// console and the settings (PREFS, AD_SERVER) belong to the process.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh
{
    static readonly string[] own = { "Stubs", "Game", "Host", "Tests", "LitJson" };

    class Context : AssemblyLoadContext
    {
        public Context() : base(true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(own, name.Name) < 0)
                return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }

    /// <summary>Outside a fresh game: runs the calling test in one and answers true.</summary>
    public static bool Outside(object test, [CallerMemberName] string method = null)
    {
        if (AssemblyLoadContext.GetLoadContext(test.GetType().Assembly) != AssemblyLoadContext.Default)
            return false;
        Run(test.GetType(), method);
        return true;
    }

    /// <summary>Runs that method of the test class in a new game.</summary>
    public static void Run(Type type, string method)
    {
        Context context = new Context();
        try
        {
            Type inner = context.LoadFromAssemblyName(type.Assembly.GetName()).GetType(type.FullName);
            inner.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(inner), null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            context.Unload();
        }
    }
}
