/*
 * Runs the built Player assembly as a separate dotnet process, with commands on standard input and
 * a prefs file path in PLAYER_PREFS, then reads what it prints. The second run uses the same prefs
 * file, so it shows what the first run saved.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests {
    /// <summary>
    /// Runs the player as a program, with these lines on its standard input.
    /// </summary>
    private static string play(string prefs, string input) {
        // Closing standard input marks the end of the commands. Standard error is drained
        // asynchronously, so a full error pipe cannot block the child while standard output is
        // read to the end.
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(Player).Assembly.Location + "\"") {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        };
        info.Environment["PLAYER_PREFS"] = prefs;
        using (Process p = Process.Start(info)) {
            p.StandardInput.Write(input);
            p.StandardInput.Close();
            p.BeginErrorReadLine();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void firstStartSetsUpANewGameAndASecondStartRestoresIt() {
        string prefs = Path.GetTempFileName();
        // Only the name is kept, so the first run starts without a save.
        File.Delete(prefs);

        string first = play(prefs, "show energyLbl\nshow item0Lbl\nshow heroBarAllValueLbl\ntap heroBarIcon\nwait 1\nshow detailHeroName\ntap item0\nwait 1\n");
        Assert.Contains("energyLbl text: 6", first);
        Assert.Contains("item0Lbl text: 10/100", first);
        Assert.Contains("heroBarAllValueLbl text: 0/9", first);
        Assert.Contains("detailHeroName text: Tari", first);

        // The meat spent by the first run stays spent, and its food is restored on the field.
        string second = play(prefs, "show item0Lbl\nshow foodPrefab(Clone)\n");
        Assert.Contains("item0Lbl text: 9/100", second);
        Assert.Contains("foodPrefab(Clone) renderer: meet", second);
    }
}
