// Stand-in for MotionDesk's type library XDeskFrameLib2: the host application's interface, and the namespace
// torneTec.Common.ToolsIntegration that two of the add-in's files import.
using System.Collections;

namespace torneTec.XDeskFrameLib2
{
    public interface _Application
    {
        /// <summary>
        /// The host's components by name; null for a name it doesn't hold.
        /// </summary>
        IDictionary Components { get; }
    }
}

namespace torneTec.Common.ToolsIntegration
{
    internal static class NamespaceAnchor
    {
    }
}
