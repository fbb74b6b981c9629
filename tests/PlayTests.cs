/*
 * Feeds a whole command script to the built Play program's standard input and checks what it
 * prints. Play returns the output split at each "DistanceValue:", so screens[n] runs from the n-th
 * such line to the next one, and screens[0] holds whatever came first. Shows requires each given
 * line to appear ending in a newline. The tests read results only from the printed screens.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Each test plays one session of the start in a process of its own, as the scripts keep their counts in statics.
public class PlayTests
{
    // The screens that the session printed; the first holds what came before them.
    static string[] Play(string commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Play.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        using (Process play = Process.Start(start))
        {
            // Standard error is read asynchronously and dropped, so the child never stalls on a
            // full error pipe while the test waits on standard output.
            play.BeginErrorReadLine();
            play.StandardInput.Write(commands);
            // Closing input makes Console.ReadLine in the child return null, which ends its loop
            // so ReadToEnd can finish.
            play.StandardInput.Close();
            return play.StandardOutput.ReadToEnd().Split("DistanceValue:");
        }
    }

    static void Shows(string screen, params string[] lines)
    {
        foreach (string line in lines)
        {
            // The newline pins the end of the value, so "OVERTAKES : 1" does not match a line
            // reading "OVERTAKES : 10".
            Assert.Contains(line + "\n", screen);
        }
    }

    [Fact]
    public void RidingScoresDistanceCashAndSpeed()
    {
        // screens[1] is printed after the 45 s run, and screens[2] after the further 10 s.
        string[] screens = Play("speed 120\nrun 45\nspeed 60\nrun 10\n");
        Shows(screens[1], "DISTANCE : 1.50", "AboveKM_One: 50", "+100KMH   : 1.25", "DistanceCashValue: 75", "TotalCashValueText: 75", "BikeKMHSpeed: 120", "InGamePlyScore: 45");
        Shows(screens[2], "DISTANCE : 1.67", "PlusHunderdCash: 1.25", "BikeKMHSpeed: 60");
    }

    [Fact]
    public void PassingVehiclesInTheNextLanesCountsOvertakes()
    {
        // Both cars sit 3 m to a side of the bike, within the 5 m across that lets them overlap
        // its wide trigger.
        string[] screens = Play("speed 120\ncar Car 3 20\ncar Bus -3 40\nrun 1.9\nrun 2.1\n");
        Shows(screens[1], "OVERTAKES : 1", "OverTakerValuText: ");
        Shows(screens[2], "OVERTAKES : 2", "OverTakesCash: 10", "InGamePlyScore: 103");
        Assert.DoesNotContain("OverTakerValuText", screens[2]);
    }

    [Fact]
    public void NoOvertakeBelowSeventyNorForAVehiclePullingAway()
    {
        Shows(Play("speed 69\ncar Bus 3 0\nrun 8\n")[1], "OVERTAKES : 0");
        Shows(Play("speed 75\ncar Sports 3 0\nrun 4\n")[1], "OVERTAKES : 0");
    }

    [Fact]
    public void RidingOnTheOppositeSideTimesAndPays()
    {
        // screens[1] to [3] follow run 1, then run 10.5 (525 frames) with the bike at x = -3, then
        // run 0.2 back at x = 0.
        string[] screens = Play("mode TwoWay\nspeed 120\nrun 1\nsteer -3\nrun 10.5\nsteer 0\nrun 0.2\n");
        Shows(screens[2], "OppisteTimeCount: 10.5", "OppisteCash: 1.05", "TotalCashValueText: 20", "shown: Musicon Soundon OppiseteImage");
        Shows(screens[3], "OPPOSITE DIRECTION : 10", "shown: Musicon Soundon");
        Assert.DoesNotContain("OppisteTimeCount", screens[3]);
    }

    [Fact]
    public void OppositeSideCountsOnlyInTwoWay()
    {
        string screen = Play("mode OneWay\nspeed 120\nrun 1\nsteer -3\nrun 10.5\n")[2];
        Shows(screen, "OppisteCash: 0.00", "TotalCashValueText: 19", "shown: Musicon Soundon");
        Assert.DoesNotContain("OppisteTimeCount", screen);
    }

    [Fact]
    public void TrafficDrivesAndAFastCrashEndsTheGame()
    {
        // The Bus starts 20 m ahead in the bike's lane; screens[2] checks that it has left Show's
        // list.
        string[] screens = Play("speed 120\ncar Car 3 0\ncar Bus 0 20\nrun 1\nrun 1\n");
        Shows(screens[1], "Car (3.00, 0.00, 22.00)", "GameOver: True");
        Assert.Contains("\nBus (", screens[1]);
        Assert.DoesNotContain("\nBus (", screens[2]);
    }

    [Theory]
    [InlineData("speed 80")]
    [InlineData("mode TimeTrial\nspeed 120")]
    [InlineData("mode DailyBonus\nspeed 120")]
    public void NoGameOverAtEightyOrInTimedModes(string session)
    {
        Shows(Play(session + "\ncar Bus 0 20\nrun 3\n")[1], "GameOver: False");
    }

    [Fact]
    public void OncomingVehicleEndsTheGameInTwoWayAtAnySpeed()
    {
        Shows(Play("mode TwoWay\nspeed 30\ncar Bus 0 40 oncoming\nrun 2\n")[1], "GameOver: True");
    }

    [Fact]
    public void VehiclesSlowBehindAnotherUntilItPullsAwayAndGoWhenTheyTouch()
    {
        Shows(Play("car Sports -3 20\ncar Police -3 30\nrun 3\n")[1], "Sports (-3.00, 0.00, 90.86)");
        string screen = Play("car Sports -3 20\ncar Bus -3 30\ncar Car 3 10\ncar Taxi 3 12\nrun 1\n")[1];
        Shows(screen, "Sports (-3.00, 0.00, 39.44)", "Bus (-3.00, 0.00, 50.00)");
        Assert.DoesNotContain("\nCar (", screen);
        Assert.DoesNotContain("\nTaxi (", screen);
    }

    [Fact]
    public void ButtonsSetIconsPrefsAndSound()
    {
        // Every press also prints a screen: screens[1] and [2] follow the first two presses, [3]
        // the run, and [4] and [5] the last two presses; volume prints nothing.
        string[] screens = Play("press Music_On\npress Sound_On\nvolume 0.5\nrun 0.1\npress Music_off\npress Music_On\n");
        Shows(screens[3], "shown: Musicoff Soundoff", "sound: False 0.5");
        Shows(screens[4], "shown: Musicon Soundoff");
        Shows(screens[5], "shown: Musicoff Soundoff");
    }

    [Fact]
    public void StartShowsIconsOfUnsetPrefsAndSoundOffUnmutes()
    {
        // Screens follow run, press, run, press, run in that order, so screens[5] comes after the
        // final run.
        string[] screens = Play("run 0.1\npress Sound_On\nrun 0.1\npress Sound_Off\nrun 0.1\n");
        Shows(screens[1], "shown: Musicon Soundon", "sound: True 0");
        Shows(screens[2], "shown: Musicon Soundoff");
        Shows(screens[3], "sound: False 0");
        Shows(screens[5], "shown: Musicon Soundon", "sound: True 0");
    }

    [Fact]
    public void UnknownCommandIsAnsweredAndPlayGoesOn()
    {
        // The unknown-command answer comes before any screen, so it lands in screens[0]; run 0.02
        // plays exactly one frame.
        string[] screens = Play("fly\nrun 0.02\n");
        Assert.Contains("unknown command: fly\n", screens[0]);
        Shows(screens[1], "GameOver: False");
    }
}
