// Plain stand-in for the Awesome.Iiko.ViewSession view library, which no registry here serves:
// there are no screens to open or close here.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
