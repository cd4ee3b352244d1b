// Stand-in for the EV3 extension's Sensor: each reading gives the value that the field on standard input holds at the brick's travel.
using System;
using System.Collections.Generic;
using Microsoft.SmallBasic.Library;

namespace SmallBasicEV3Extension
{
    public static class Sensor
    {
        private static Dictionary<int, double[]> field;

        public static void SetMode(Primitive port, Primitive mode)
        {
        }

        public static Primitive ReadPercent(Primitive port)
        {
            return Read((int)port);
        }

        /// <summary>
        /// The index is ignored, so this gives the same as ReadPercent, unlike the EV3 extension,
        /// which returns the raw value at that index.
        /// </summary>
        public static Primitive ReadRawValue(Primitive port, Primitive index)
        {
            return Read((int)port);
        }

        private static double Read(int port)
        {
            if (field == null)
            {
                field = ReadField();
            }
            Motor.Tick();
            double[] line;
            if (!field.TryGetValue(port, out line))
            {
                return 0;
            }
            double length = 0;
            for (int pair = 1; pair < line.Length; pair += 2)
            {
                length += line[pair];
            }
            double position = Motor.Travel % length;
            for (int pair = 1; pair < line.Length; pair += 2)
            {
                if (position < line[pair])
                {
                    return line[pair - 1];
                }
                position -= line[pair];
            }
            return line[line.Length - 2];
        }

        private static Dictionary<int, double[]> ReadField()
        {
            Dictionary<int, double[]> lines = new Dictionary<int, double[]>();
            string text;
            while ((text = Console.ReadLine()) != null)
            {
                string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 0)
                {
                    lines[int.Parse(words[0])] = Array.ConvertAll(words[1..], double.Parse);
                }
            }
            return lines;
        }
    }
}
