// Stand-in for Microsoft's Small Basic TextWindow: this program never shows it, so it never pauses.
namespace Microsoft.SmallBasic.Library
{
    public static class TextWindow
    {
        public static void PauseIfVisible()
        {
        }
    }
}
