// Stand-in for UnityEngine.Assertions: the namespace is imported (GestureServer.cs) and none of its members is called.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
