// Stand-in for the Tapjoy ad plugin: nothing calls it; this empty type lets `using Tapjoy;` resolve.
namespace Tapjoy
{
    public static class Placeholder
    {
    }
}
