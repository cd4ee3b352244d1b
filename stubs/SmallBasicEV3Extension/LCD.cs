// Stand-in for the EV3 extension's LCD: the brick's screen, printed a call a line.
using System;
using Microsoft.SmallBasic.Library;

namespace SmallBasicEV3Extension
{
    public static class LCD
    {
        public static void Clear()
        {
            Console.WriteLine("LCD.Clear");
        }

        public static void Text(Primitive color, Primitive x, Primitive y, Primitive font, Primitive text)
        {
            Console.WriteLine(string.Join(" ", "LCD.Text", color, x, y, font, text));
        }
    }
}
