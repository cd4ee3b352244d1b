// Stand-in for Microsoft's Small Basic Program class.
using System.Threading;

namespace Microsoft.SmallBasic.Library
{
    public static class Program
    {
        public static void Delay(Primitive milliseconds)
        {
            Thread.Sleep((int)milliseconds);
        }
    }
}
