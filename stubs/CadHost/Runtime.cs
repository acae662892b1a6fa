// Stand-in of the CAD host (not the real program): the host's runtime namespace — the command attribute, the
// extension-application interface and the host's own exception.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>Marks a method as a command; the stand-in's Main runs it when its name is typed.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    /// <summary>Implemented by a plug-in; the host calls Initialize after loading it and Terminate on exit.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public enum ErrorStatus { NullObjectId, UnknownHandle, WasErased, KeyNotFound, DuplicateRecordName, InvalidInput }

    /// <summary>What the host throws when a database call fails.</summary>
    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base(errorStatus.ToString()) { ErrorStatus = errorStatus; }
        public Exception(ErrorStatus errorStatus, string message) : base(errorStatus + ": " + message) { ErrorStatus = errorStatus; }
        public ErrorStatus ErrorStatus { get; }
    }
}
