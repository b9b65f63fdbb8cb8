/*
 * Checks the static helpers in Methods with xUnit facts, one fact per area: dates, colour-coded
 * labels, car, track and layout-object tables, geometry, log and text-file editing, strings,
 * button values and the country table. Two further facts cover error paths and out-of-range input.
 * The file tests share only the scratch directory that the constructor creates, and each fact
 * writes its own file inside it, so no fact depends on the order in which the facts run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using InSimDotNet.EvlaVex;
using Xunit;

public class MethodsTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so each fact gets its own random directory under
    /// the temp path, and Dispose removes that directory with everything in it.
    /// </summary>
    private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    public void Dispose() => Directory.Delete(dir, true);

    // One test a job.

    [Fact]
    public void DateAndTimeStamps()
    {
        // A one-digit day and month show the zero padding and the order: the 5th of March gives
        // "05/03/2024", with the day before the month.
        DateTime dt = new DateTime(2024, 3, 5, 14, 7, 9);
        string s = Methods.DateTimeToString(dt);
        Assert.Equal("05/03/2024 14:07:09", s);
        Assert.Equal("05/03/2024", Methods.DateTimeDate(dt));
        Assert.Equal("14:07:09", Methods.DateTimeTime(dt));
        // Day and month come back as full English names, and the year comes back as text.
        Assert.Equal(("Tuesday", "March", "2024"), (Methods.DateTimeDay(dt), Methods.DateTimeMonth(dt), Methods.DateTimeYear(dt)));
        // The Date2 and Time2 forms split the formatted string back into its date and time halves.
        Assert.Equal(("05/03/2024", "14:07:09"), (Methods.DateTimeDate2(s), Methods.DateTimeTime2(s)));
        // The current date and time change between runs, so only their shape is checked.
        Assert.Matches(@"^\d\d/\d\d/\d{4}$", Methods.GetDate());
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Methods.GetTime());
        Assert.Contains(Methods.GetDay(), Enum.GetNames(typeof(DayOfWeek)));
    }

    [Fact]
    public void ColourCodesAndLabelTexts()
    {
        // Only the leading colour code is stripped, and "^x" stays in the result.
        Assert.Equal("ON^x", Methods.TrimColors("^2ON^x"));
        Assert.Equal(("^2ON", "^1OFF"), (Methods.OnOff(true), Methods.OnOff(false)));
        Assert.Equal(("^2yes", "^1no"), (Methods.YesNo(true), Methods.YesNo(false)));
        Assert.Equal(("yes", "no"), (Methods.YesNo2(true), Methods.YesNo2(false)));
        // YesNo3 reads its text without regard to case, so "YES" and "No" both match.
        Assert.Equal(("^2yes", "^1no"), (Methods.YesNo3("YES"), Methods.YesNo3("No")));
        // YesNo4 maps "yes" to "no" and "NO" to "yes", and any other text returns "ERROR".
        Assert.Equal(("no", "yes", "ERROR"), (Methods.YesNo4("yes"), Methods.YesNo4("NO"), Methods.YesNo4("maybe")));
        // YesNo5 accepts a coloured "^2yes" as well as a plain "no".
        Assert.Equal(("^2enabled", "^1disabled", "ERROR"), (Methods.YesNo5("^2yes"), Methods.YesNo5("no"), Methods.YesNo5("x")));
        Assert.Equal(("right", "left"), (Methods.LeftRight(true), Methods.LeftRight(false)));
        Assert.Equal(("^2Open", "^1Closed"), (Methods.OpenClosed(true), Methods.OpenClosed(false)));
        Assert.Equal(("^2^K¡î", "^1^K¡¿"), (Methods.CheckCross(true), Methods.CheckCross(false)));
        Assert.Equal(("^1Stop", "^2Start"), (Methods.StartStop(true), Methods.StartStop(false)));
        Assert.Equal((false, true), (Methods.InvertBool(true), Methods.InvertBool(false)));
    }

    [Fact]
    public void ColourNamesAndNumbers()
    {
        // Numbers 4 and 9 have names, and 10 falls outside the table and gives "Unknown".
        Assert.Equal(("Blue", "Grey", "Unknown"), (Methods.GetLfsColorName(4), Methods.GetLfsColorName(9), Methods.GetLfsColorName(10)));
        // Name lookup ignores case, so "purple" still gives 8.
        Assert.Equal((6, 8), (Methods.GetLfsColorNumber("Cyan"), Methods.GetLfsColorNumber("purple")));
    }

    [Fact]
    public void Cars()
    {
        // Codes match with case: lowercase "fzr" is not found.
        Assert.Equal((true, false, false), (Methods.IsRacecar("FZR"), Methods.IsRacecar("FZ5"), Methods.IsRacecar("fzr")));
        Assert.Equal((3, 1, 0), (Methods.Seats("UF1"), Methods.Seats("LX6"), Methods.Seats("BF1")));
        string[] cars = Methods.CarsToArray();
        // The array lists 20 codes in a fixed order, which indexes 0, 10 and 19 pin down.
        Assert.Equal((20, "UF1", "MRT", "BF1"), (cars.Length, cars[0], cars[10], cars[19]));
        Assert.Equal((3.0, "RWD", 450, 600), (Methods.GetCarEng("FO8"), Methods.GetCarDri("FO8"), Methods.GetCarPow("FO8"), Methods.GetCarWei("FO8")));
    }

    [Fact]
    public void Tracks()
    {
        // An unknown two-letter code gives an empty string rather than an error.
        Assert.Equal(("BL", "KYOTO", ""), (Methods.TrackNameShort("BL1R"), Methods.TrackNameLong("KY"), Methods.TrackNameLong("ZZ")));
        // A config counts as open when it ends in X or Y, in either case, and "BL1" has no such
        // suffix.
        Assert.Equal((true, true, false), (Methods.OpenConfig("bl1x"), Methods.OpenConfig("AU1Y"), Methods.OpenConfig("BL1")));
        Assert.Equal(("South City", ""), (Methods.GetTrackNameFull("SO4"), Methods.GetTrackNameFull("XX1")));
        // Lookup ignores case, and a known track with an unknown config number gives "?".
        Assert.Equal(("Grand Prix", "?"), (Methods.GetTrackPathNameFull("as5"), Methods.GetTrackPathNameFull("AS9")));
        // The expected lengths go through double.ToString, so they follow the current culture's
        // decimal separator; lowercase "bl1" gives "0".
        Assert.Equal(((3.1).ToString(), (3.3).ToString(), "0"), (Methods.GetTrackPathLength("AS2"), Methods.GetTrackPathLength("BL1R"), Methods.GetTrackPathLength("bl1")));
        // The first argument picks a weather slot, and a slot that the track lacks gives an empty
        // string.
        Assert.Equal(("Overcast Dusk", "Cloudy Afternoon", ""), (Methods.GetWeather(2, "FE1"), Methods.GetWeather(1, "BL1"), Methods.GetWeather(2, "AS1")));
        Assert.Equal(("weak", "strong", ""), (Methods.GetWind(1), Methods.GetWind(2), Methods.GetWind(3)));
    }

    [Fact]
    public void LayoutObjects()
    {
        Assert.Equal(("Cone Red", "Marshall Object"), (Methods.GetObjName(20), Methods.GetObjName(255)));
        // Object 4 measures 133 wide, 15 long and 1 high, while 255 has a name but 0 for all three
        // sizes.
        Assert.Equal(((short)133, (short)15, (short)1), (Methods.GetObjWidth(4), Methods.GetObjLength(4), Methods.GetObjHeight(4)));
        Assert.Equal(((short)0, (short)0, (short)0), (Methods.GetObjWidth(255), Methods.GetObjLength(255), Methods.GetObjHeight(255)));
    }

    [Fact]
    public void Geometry()
    {
        Point[] square = { new Point(0, 0), new Point(10, 0), new Point(10, 10), new Point(0, 10) };
        Assert.True(Methods.InsidePolygon(square, new Point(5, 5)));
        // The two outside points lie past x = 10 and past y = 10.
        Assert.False(Methods.InsidePolygon(square, new Point(15, 5)));
        Assert.False(Methods.InsidePolygon(square, new Point(5, 15)));
        Assert.Equal(-270.0, Methods.HeadingToDegrees(64));
        // With heading 64, moving 10 from (100, 100) with 'L' and 'R' changes Y by +10 and −10,
        // and 'U' and 'D' change X by +10 and −10.
        Assert.Equal(new KeyValuePair<short, short>(100, 110), Methods.GetNewXY(100, 100, 10, 64, 'L'));
        Assert.Equal(new KeyValuePair<short, short>(100, 90), Methods.GetNewXY(100, 100, 10, 64, 'R'));
        Assert.Equal(new KeyValuePair<short, short>(110, 100), Methods.GetNewXY(100, 100, 10, 64, 'U'));
        Assert.Equal(new KeyValuePair<short, short>(90, 100), Methods.GetNewXY(100, 100, 10, 64, 'D'));
    }

    [Fact]
    public void TextFilesAndLogs()
    {
        string path = Path.Combine(dir, "server.log");
        // WriteLog prefixes a "dd/MM/yyyy HH:mm:ss" stamp; the pattern check below covers only
        // this first line.
        Methods.WriteLog("started", path);
        Methods.AppendLine("x", path);
        Methods.AppendLine("keep", path);
        Methods.AppendLine("x", path);
        Methods.AppendLine("start y", path);
        Methods.AppendLine("has z inside", path);
        Assert.Matches(@"^\d\d/\d\d/\d{4} \d\d:\d\d:\d\d started$", File.ReadAllLines(path)[0]);
        // Six lines: the stamped line plus five appended ones.
        Assert.Equal(6, Methods.GetLinesCount(path));
        // Asking for the last two lines gives three entries, with the newest line between two
        // blanks.
        Assert.Equal(new[] { "", "has z inside", "" }, Methods.GetLastLines(path, 2));

        // Of the two "x" lines only the later one goes, so the expected tail still starts with
        // "x".
        Methods.DeleteLineEquals(path, "x");
        Assert.Equal(new[] { "x", "keep", "start y", "has z inside" }, File.ReadAllLines(path)[1..]);
        // These three calls remove "has z inside", then "start y", then the stamped first line,
        // which leaves "x" and "keep".
        Methods.DeleteLineContains(path, "z");
        Methods.DeleteLineStartsWith(path, "start");
        Methods.DeleteLineAt(path, 0);
        Assert.Equal(new[] { "x", "keep" }, File.ReadAllLines(path));
    }

    [Fact]
    public void StringsAndArrays()
    {
        // Turning "kitten" into "sitting" takes three edits, an empty side costs the other side's
        // length, and two nulls give 0.
        Assert.Equal((3, 3, 0), (Methods.LevenshteinDistance("kitten", "sitting"), Methods.LevenshteinDistance("", "abc"), Methods.LevenshteinDistance(null, null)));
        // The lookup is case-sensitive.
        Assert.Equal((true, false), (Methods.LookupStringArray(new[] { "a", "b" }, "b"), Methods.LookupStringArray(new[] { "a", "b" }, "B")));
        Assert.Equal("a b c", Methods.ReplaceChar("a_b_c", '_', ' '));
    }

    [Fact]
    public void ButtonValues()
    {
        Assert.Equal((100, 255), (Methods.BtnReturnByte(200, 128), Methods.BtnReturnByte(255, 255)));
    }

    [Fact]
    public void CountryTable()
    {
        // Index 0 holds "?", so real names start at 1, and the table reaches at least index 193.
        Assert.Equal(("?", "Luxembourg", "Yemen"), (Methods.COUNTRIES[0], Methods.COUNTRIES[101], Methods.COUNTRIES[193]));
    }

    // The branches and error paths the jobs rest on.

    [Fact]
    public void BadInputGivesTheDocumentedFallback()
    {
        // A string with no time part throws instead of returning a fallback, so callers pass the
        // full stamped form.
        Assert.Throws<IndexOutOfRangeException>(() => Methods.DateTimeTime2("05/03/2024"));
        // An unknown car code throws, so callers need a known code.
        Assert.Throws<KeyNotFoundException>(() => Methods.GetCarPow("ABC"));
        // A code shorter than two characters gives "?".
        Assert.Equal("?", Methods.TrackNameShort("B"));
        // Null and empty polygons report false rather than throwing.
        Assert.False(Methods.InsidePolygon(null, new Point(1, 1)));
        Assert.False(Methods.InsidePolygon(new Point[0], new Point(1, 1)));
        Assert.Equal("^1ERROR", Methods.YesNo3("maybe"));
        // A direction other than L, R, U or D gives (0, 0).
        Assert.Equal(new KeyValuePair<short, short>(0, 0), Methods.GetNewXY(100, 100, 10, 64, 'X'));
        // Object 1 has no name entry and returns null.
        Assert.Null(Methods.GetObjName(1));
        // A trailing R selects the reverse path name.
        Assert.Equal("GP Track Reverse", Methods.GetTrackPathNameFull("BL1R"));
    }

    [Fact]
    public void FilesOutOfRangeStayWhole()
    {
        string path = Path.Combine(dir, "file.txt");
        // The three lines end in a newline, so the text has a fourth, empty segment after the last
        // line.
        File.WriteAllText(path, "a\nb\nc\n");
        // Index 3 names no real line, so the file is left exactly as written.
        Methods.DeleteLineAt(path, 3);
        Assert.Equal("a\nb\nc\n", File.ReadAllText(path));
        // Asking for more lines than exist returns all of them plus the empty segment after the
        // trailing newline.
        Assert.Equal(new[] { "a", "b", "c", "" }, Methods.GetLastLines(path, 10));
    }
}
