// Stand-in for Microsoft's Small Basic application host: a console program has nothing to set up or wait for.
namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        public static void BeginProgram()
        {
        }

        public static void EndProgram()
        {
        }
    }
}
