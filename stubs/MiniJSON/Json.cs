// Stand-in for MiniJSON: the scripts import the namespace and call nothing in it.
namespace MiniJSON
{
    public static class Json { }
}
