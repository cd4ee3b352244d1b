/*
 * Runs the built LorviTra program as a child process, feeds it a sensor field on standard input,
 * and checks what the stubs print. Run returns the printed lines, Route turns the known Motor and
 * Speaker lines into route words, and Field builds a small field around given cards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Keys must match a printed line exactly, including numbers and the case of true or false. A
    /// call that differs in any argument leaves no route word.
    /// </summary>
    private static readonly Dictionary<string, string> Moves = new Dictionary<string, string>
    {
        { "Motor.MoveSync BC 20 -20 140 false", "around" },
        { "Motor.Move BC 40 70 true", "go" },
        { "Motor.MoveSync BC -20 20 230 false", "left" },
        { "Motor.MoveSync BC 20 -20 230 false", "right" },
        { "Speaker.Note 100 c4 30", "beep" },
        { "Speaker.Note 100 c4 100", "beep" },
        { "Motor.Move BC -20 50 true", "back" },
        { "Motor.Move BC 20 400 true", "park" },
    };

    private static string[] Run(string field)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "LorviTra.dll"));
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        using (Process program = Process.Start(start))
        {
            // Closing standard input ends the field reader's ReadLine loop. Reading all output
            // before WaitForExit keeps the child from blocking on a full pipe.
            program.StandardInput.Write(field);
            program.StandardInput.Close();
            string output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }
    }

    private static string Route(string[] lines)
    {
        // Keeps only lines that are keys, in printed order, so LCD output and unknown moves drop
        // out of the route.
        return string.Join(" ", lines.Where(Moves.ContainsKey).Select(line => Moves[line]));
    }

    private static string Field(string cards)
    {
        // Each line is a port followed by value and length pairs. Port 4 puts the given card pairs
        // between a value 6 of length 300 and a value 6 of length 5000.
        return "2 60 260 5 40\n3 60 460 5 40\n4 6 300 " + cards + " 6 5000\n";
    }

    [Fact]
    public void ScansTheCardsAndDrivesOutBackAndHome()
    {
        string[] lines = Run(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "field.txt")));

        // Field 5 of "LCD.Text color x y font text" is the shown text.
        Assert.Equal("5 4 2 3 4 2 5 6 2 4", string.Join(" ", lines.Where(line => line.StartsWith("LCD.Text")).Select(line => line.Split(' ')[5])));
        Assert.Equal("around go left go right go go left go right around go go right go left"
            + " around beep go right go left go around go left go right go go left beep park", Route(lines));
    }

    [Fact]
    public void FinishesOnTheRightWhenCardOneIsBlue()
    {
        Assert.Equal("go right go go go go go go go go go around beep go go go go go go go go go beep"
            + " right go left go left go park", Route(Run(Field("2 100"))));
    }

    [Fact]
    public void BacksUpFirstWhenCardTwoIsRed()
    {
        Assert.Equal("go around go go go go go go go go around beep go go go go go go go go around beep"
            + " back left go go go left park", Route(Run(Field("3 100 6 90 5 60"))));
    }
}
