/*
 * Steers an EV3 robot along a line with motors B and C, using the difference between the percent
 * readings of sensors 2 and 3. _Main first visits ten spots, storing a raw sensor 4 code for each
 * in a, and shows them on the screen. It then drives past the spots turning by code, turns around,
 * retraces them in reverse with mirrored turns, and ends on a route chosen by a[1]. All helpers
 * share the static fields, so k, v and black must be set first.
 */
using Microsoft.SmallBasic.Library;

partial class _SmallBasicProgram
{
    internal static void _Main()
    {
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
        // Steering gain for line(): with v = 30 and sensor readings 60 and 40, u is 20, so B gets
        // 30 + 14 = 44 and C gets 16.
        k = 0.7;
        gray = 28;
        v = 30;
        // Sensors 2 and 3 are read as percents for steering and mark checks; sensor 4 is only read
        // as a raw code.
        SmallBasicEV3Extension.Sensor.SetMode(1, 0);
        SmallBasicEV3Extension.Sensor.SetMode(2, 0);
        SmallBasicEV3Extension.Motor.Invert("b");
        SmallBasicEV3Extension.Sensor.SetMode(4, 2);
        // A percent reading at or below this marks a dark mark; every stop loop and turn search
        // compares against it.
        black = 9;
        // Creeps forward at power 20 until sensor 2 reads 10 or less, then brakes.
        while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(2) > 10))
        {
            SmallBasicEV3Extension.Motor.StartPower("BC", 20);
        }
        SmallBasicEV3Extension.Motor.Stop("BC", "true");
        SmallBasicEV3Extension.Motor.ResetCount("BC");
        while (Primitive.ConvertToBoolean((SmallBasicEV3Extension.Motor.GetCount("B") + SmallBasicEV3Extension.Motor.GetCount("c")) / 2 < 32))
        {
            line();
        }
        SmallBasicEV3Extension.Motor.Stop("BC", "false");
        // First pass: for each spot, stores sensor 4's raw value in a[i], indexed from 1, then
        // moves on to the next spot.
        for (i = 1; Primitive.ConvertToBoolean(i <= 10); i = i + 1)
        {
            Microsoft.SmallBasic.Library.Program.Delay(300);
            a = Primitive.SetArrayValue(SmallBasicEV3Extension.Sensor.ReadRawValue(4, 0), a, i);
            SmallBasicEV3Extension.Motor.ResetCount("BC");
            // Counts reset once per spot, so 57.5 here and 87 below share one origin: line
            // following covers 57.5, and the crawl at most 29.5 more.
            while (Primitive.ConvertToBoolean((SmallBasicEV3Extension.Motor.GetCount("B") + SmallBasicEV3Extension.Motor.GetCount("c")) / 2 < 57.5))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "false");
            // Crawls straight until sensor 4 reports code 2, 4 or 5 or the average count reaches
            // 87, whichever comes first.
            while (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.op_And(SmallBasicEV3Extension.Sensor.ReadRawValue(4, 0) != 2, SmallBasicEV3Extension.Sensor.ReadRawValue(4, 0) != 4), SmallBasicEV3Extension.Sensor.ReadRawValue(4, 0) != 5), (SmallBasicEV3Extension.Motor.GetCount("B") + SmallBasicEV3Extension.Motor.GetCount("c")) / 2 < 87)))
            {
                SmallBasicEV3Extension.Motor.StartPower("BC", 20);
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "false");
        }
        // Prints a[1] to a[10] one per row, y from 10 to 100, then holds them for two seconds.
        SmallBasicEV3Extension.LCD.Clear();
        SmallBasicEV3Extension.LCD.Text(1, 10, 10, 1, Primitive.GetArrayValue(a, 1));
        SmallBasicEV3Extension.LCD.Text(1, 10, 20, 1, Primitive.GetArrayValue(a, 2));
        SmallBasicEV3Extension.LCD.Text(1, 10, 30, 1, Primitive.GetArrayValue(a, 3));
        SmallBasicEV3Extension.LCD.Text(1, 10, 40, 1, Primitive.GetArrayValue(a, 4));
        SmallBasicEV3Extension.LCD.Text(1, 10, 50, 1, Primitive.GetArrayValue(a, 5));
        SmallBasicEV3Extension.LCD.Text(1, 10, 60, 1, Primitive.GetArrayValue(a, 6));
        SmallBasicEV3Extension.LCD.Text(1, 10, 70, 1, Primitive.GetArrayValue(a, 7));
        SmallBasicEV3Extension.LCD.Text(1, 10, 80, 1, Primitive.GetArrayValue(a, 8));
        SmallBasicEV3Extension.LCD.Text(1, 10, 90, 1, Primitive.GetArrayValue(a, 9));
        SmallBasicEV3Extension.LCD.Text(1, 10, 100, 1, Primitive.GetArrayValue(a, 10));
        Microsoft.SmallBasic.Library.Program.Delay(2000);
        // At each mark under sensor 3 the stored code picks the move: 5 turns around, 4 steps
        // forward and turns left, 2 steps forward and turns right, and any other code just steps
        // across.
        for (i = 1; Primitive.ConvertToBoolean(i <= 10); i = i + 1)
        {
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
            if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, i) == 5))
            {
                around();
            }
            else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, i) == 4))
            {
                go();
                left();
            }
            else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, i) == 2))
            {
                go();
                right();
            }
            else
            {
                go();
            }
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
        }
        // Lowest index of the return pass: 3 when a[1] is 5, else 2, so the loop below runs eight
        // or nine times.
        if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, 1) == 5))
        {
            f = 3;
        }
        else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, 1) == 2))
        {
            f = 2;
        }
        else
        {
            f = 2;
        }
        around();
        SmallBasicEV3Extension.Speaker.Note(100, "c4", 30);
        // Walks a from 10 down to f after the turn-around; codes 4 and 2 now turn right and left,
        // mirroring the first pass.
        for (i = 10; Primitive.ConvertToBoolean(i >= f); i = i - 1)
        {
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
            if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, i) == 5))
            {
                around();
            }
            else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, i) == 4))
            {
                go();
                right();
            }
            else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, i) == 2))
            {
                go();
                left();
            }
            else
            {
                go();
            }
        }
        SmallBasicEV3Extension.Speaker.Note(100, "c4", 100);
        // A code of 5 only follows to the next mark; 2 takes the last branch; any other code takes
        // the middle route, backing up 50 degrees first when a[2] is 5.
        if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, 1) == 5))
        {
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
        }
        else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, 1) != 2))
        {
            if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, 2) == 5))
            {
                SmallBasicEV3Extension.Motor.Move("BC", -20, 50, "true");
            }
            left();
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
            go();
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
            go();
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
            go();
            left();
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
        }
        else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(a, 1) == 2))
        {
            right();
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
            go();
            left();
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
            go();
            left();
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
            go();
            while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
            {
                line();
            }
            SmallBasicEV3Extension.Motor.Stop("BC", "true");
        }
        // Final straight of 400 degrees at speed 20, braked.
        SmallBasicEV3Extension.Motor.Move("BC", 20, 400, "true");
        Microsoft.SmallBasic.Library.TextWindow.PauseIfVisible();
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
    }
    
    /// <summary>
    /// One proportional step: u, sensor 2 minus sensor 3, scaled by k, is added to B's power and
    /// taken from C's; equal readings give both v. It returns at once, so callers loop it until
    /// their own condition.
    /// </summary>
    internal static void line()
    {
        u = SmallBasicEV3Extension.Sensor.ReadPercent(2) - SmallBasicEV3Extension.Sensor.ReadPercent(3);
        SmallBasicEV3Extension.Motor.StartPower("C", v - u * k);
        SmallBasicEV3Extension.Motor.StartPower("B", v + u * k);
    }
    
    /// <summary>
    /// Spins a fixed 230 degrees before searching, so a mark already under sensor 3 cannot end the
    /// turn at once; then spins until sensor 3 reaches black, brakes, and turns back 60 degrees.
    /// </summary>
    internal static void left()
    {
        SmallBasicEV3Extension.Motor.MoveSync("BC", -20, 20, 230, "false");
        while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(3) > black))
        {
            SmallBasicEV3Extension.Motor.StartSync("BC", -20, 20);
        }
        SmallBasicEV3Extension.Motor.Stop("bc", "true");
        SmallBasicEV3Extension.Motor.MoveSync("BC", 20, -20, 60, "true");
    }
    
    /// <summary>
    /// Mirror of left(): opposite speeds, and sensor 2 ends the search.
    /// </summary>
    internal static void right()
    {
        SmallBasicEV3Extension.Motor.MoveSync("BC", 20, -20, 230, "false");
        while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(2) > black))
        {
            SmallBasicEV3Extension.Motor.StartSync("BC", 20, -20);
        }
        SmallBasicEV3Extension.Motor.Stop("bc", "true");
        SmallBasicEV3Extension.Motor.MoveSync("BC", -20, 20, 60, "true");
    }
    
    /// <summary>
    /// After 140 degrees it spins until sensor 2 reads 35 or more, then until black or below, so it
    /// must leave one dark area and reach the next.
    /// </summary>
    internal static void around()
    {
        SmallBasicEV3Extension.Motor.MoveSync("BC", 20, -20, 140, "false");
        while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(2) < 35))
        {
            SmallBasicEV3Extension.Motor.StartSync("BC", 20, -20);
        }
        while (Primitive.ConvertToBoolean(SmallBasicEV3Extension.Sensor.ReadPercent(2) > black))
        {
            SmallBasicEV3Extension.Motor.StartSync("BC", 20, -20);
        }
        SmallBasicEV3Extension.Motor.Stop("BC", "true");
        SmallBasicEV3Extension.Motor.MoveSync("BC", -20, 20, 60, "true");
    }
    
    /// <summary>
    /// Short braked forward step of 70 degrees at speed 40, used before turns and to cross a mark.
    /// </summary>
    internal static void go()
    {
        SmallBasicEV3Extension.Motor.Move("BC", 40, 70, "true");
    }
}
