// Stand-in for the Windows Script Host interop types (Interop.IWshRuntimeLibrary) that ShellLink calls.
// No interop assembly is available, so the members are passed late-bound to the "WScript.Shell" COM
// object. Creating WshShellClass fails where there is no such object (Windows without WSH:
// PlatformNotSupportedException; Mono: Type.GetTypeFromProgID throws NotImplementedException).
using System;
using System.Reflection;

namespace Interop.IWshRuntimeLibrary
{
    public interface WshShell
    {
        IWshCollection SpecialFolders { get; }

        object CreateShortcut(string pathLink);
    }

    public interface IWshCollection
    {
        object Item(ref object index);
    }

    /// <summary>
    /// Unlike the interop IWshShortcut, this interface has no Description, Hotkey or Load. Only the
    /// listed members reach the COM object.
    /// </summary>
    public interface IWshShortcut
    {
        string Arguments { get; set; }
        string FullName { get; }
        string IconLocation { get; set; }
        string TargetPath { get; set; }
        int WindowStyle { get; set; }
        string WorkingDirectory { get; set; }

        void Save();
    }

    internal class WshComObject
    {
        protected object com;

        protected object Call(string name, params object[] args)
        {
            return com.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, com, args);
        }

        protected object Get(string name)
        {
            return com.GetType().InvokeMember(name, BindingFlags.GetProperty, null, com, null);
        }

        protected void Set(string name, object value)
        {
            com.GetType().InvokeMember(name, BindingFlags.SetProperty, null, com, new object[] { value });
        }
    }

    public class WshShellClass : WshShell
    {
        private readonly Shell shell = new Shell();

        public IWshCollection SpecialFolders
        {
            get { return shell.SpecialFolders; }
        }

        public object CreateShortcut(string pathLink)
        {
            return shell.CreateShortcut(pathLink);
        }

        private class Shell : WshComObject
        {
            public Shell()
            {
                Type type = Type.GetTypeFromProgID("WScript.Shell");
                if (type == null)
                {
                    throw new PlatformNotSupportedException("Windows Script Host (WScript.Shell) is not available.");
                }
                com = Activator.CreateInstance(type);
            }

            public IWshCollection SpecialFolders
            {
                get { return new Collection(Get("SpecialFolders")); }
            }

            public object CreateShortcut(string pathLink)
            {
                return new Shortcut(Call("CreateShortcut", pathLink));
            }
        }

        private class Collection : WshComObject, IWshCollection
        {
            public Collection(object com)
            {
                this.com = com;
            }

            public object Item(ref object index)
            {
                return Call("Item", index);
            }
        }

        private class Shortcut : WshComObject, IWshShortcut
        {
            public Shortcut(object com)
            {
                this.com = com;
            }

            public string Arguments { get { return (string)Get("Arguments"); } set { Set("Arguments", value); } }
            public string FullName { get { return (string)Get("FullName"); } }
            public string IconLocation { get { return (string)Get("IconLocation"); } set { Set("IconLocation", value); } }
            public string TargetPath { get { return (string)Get("TargetPath"); } set { Set("TargetPath", value); } }
            public int WindowStyle { get { return (int)Get("WindowStyle"); } set { Set("WindowStyle", value); } }
            public string WorkingDirectory { get { return (string)Get("WorkingDirectory"); } set { Set("WorkingDirectory", value); } }

            public void Save()
            {
                Call("Save");
            }
        }
    }
}
