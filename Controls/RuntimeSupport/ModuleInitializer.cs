/*
 * The control library's own module initializer hook, called from the ButtonCell and
 * MetroButtonRenderer constructors. Like the program's (TORTEZA/WriterManager/WriterManager.cs),
 * it is internal to its assembly and does nothing.
 */
namespace RuntimeSupport {
    using System.Runtime.CompilerServices;

    internal class ModuleInitializer {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize() {
        }
    }
}
