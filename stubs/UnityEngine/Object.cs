// The Unity engine stand-in: UnityEngine.Object.
namespace UnityEngine
{
    public class Object { }
}
