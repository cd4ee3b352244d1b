// Stand-in for the EV3 extension's Motor: the brick's motors A to D, kept in memory; each move is printed.
using System;
using System.Collections.Generic;
using Microsoft.SmallBasic.Library;

namespace SmallBasicEV3Extension
{
    public static class Motor
    {
        private static readonly double[] powers = new double[4];
        private static readonly double[] counts = new double[4];

        internal static double Travel;

        /// <summary>
        /// Does nothing here, unlike the EV3 extension, which reverses the direction of the given
        /// motors.
        /// </summary>
        public static void Invert(Primitive ports)
        {
        }

        public static void StartPower(Primitive ports, Primitive power)
        {
            foreach (int motor in Motors(ports))
            {
                powers[motor] = power;
            }
        }

        public static void StartSync(Primitive ports, Primitive speed1, Primitive speed2)
        {
            List<int> motors = Motors(ports);
            powers[motors[0]] = speed1;
            powers[motors[1]] = speed2;
        }

        /// <summary>
        /// The brake flag is ignored here; the EV3 extension uses it to choose between braking and
        /// coasting.
        /// </summary>
        public static void Stop(Primitive ports, Primitive brake)
        {
            StartPower(ports, 0);
        }

        public static void Move(Primitive ports, Primitive speed, Primitive degrees, Primitive brake)
        {
            Console.WriteLine(string.Join(" ", "Motor.Move", ports, speed, degrees, brake));
            foreach (int motor in Motors(ports))
            {
                Turn(motor, Math.Sign(speed) * degrees);
                powers[motor] = 0;
            }
        }

        public static void MoveSync(Primitive ports, Primitive speed1, Primitive speed2, Primitive degrees, Primitive brake)
        {
            Console.WriteLine(string.Join(" ", "Motor.MoveSync", ports, speed1, speed2, degrees, brake));
            List<int> motors = Motors(ports);
            double faster = Math.Max(Math.Abs(speed1), Math.Abs(speed2));
            Turn(motors[0], degrees * speed1 / faster);
            Turn(motors[1], degrees * speed2 / faster);
            powers[motors[0]] = 0;
            powers[motors[1]] = 0;
        }

        public static void ResetCount(Primitive ports)
        {
            foreach (int motor in Motors(ports))
            {
                counts[motor] = 0;
            }
        }

        public static Primitive GetCount(Primitive port)
        {
            return Math.Truncate(counts[Motors(port)[0]]);
        }

        internal static void Tick()
        {
            for (int motor = 0; motor < 4; motor++)
            {
                Turn(motor, powers[motor] / 10);
            }
        }

        private static void Turn(int motor, double degrees)
        {
            counts[motor] += degrees;
            Travel += Math.Abs(degrees);
        }

        private static List<int> Motors(Primitive ports)
        {
            List<int> motors = new List<int>();
            foreach (char port in ports.ToString().ToUpperInvariant())
            {
                motors.Add(port - 'A');
            }
            return motors;
        }
    }
}
