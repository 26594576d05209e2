// Stand-in for the Farseer Physics 2.x API that Strength In Arms calls (NOT the real library).
// The game imports these namespaces but uses nothing from them; a C# namespace only exists once
// it declares a type, so each gets one empty marker type.
namespace FarseerGames.FarseerPhysics.Mathematics
{
    /// <summary>Marker only: the game imports this namespace but uses none of it.</summary>
    public static class NamespaceMarker { }
}

namespace FarseerGames.FarseerPhysics.Controllers
{
    /// <summary>Marker only: the game imports this namespace but uses none of it.</summary>
    public static class NamespaceMarker { }
}

namespace FarseerGames.FarseerPhysics.Interfaces
{
    /// <summary>Marker only: the game imports this namespace but uses none of it.</summary>
    public static class NamespaceMarker { }
}
