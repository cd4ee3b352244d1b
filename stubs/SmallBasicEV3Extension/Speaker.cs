// Stand-in for the EV3 extension's Speaker: each note is printed instead of played.
using System;
using Microsoft.SmallBasic.Library;

namespace SmallBasicEV3Extension
{
    public static class Speaker
    {
        public static void Note(Primitive volume, Primitive note, Primitive duration)
        {
            Console.WriteLine(string.Join(" ", "Speaker.Note", volume, note, duration));
        }
    }
}
