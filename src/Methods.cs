/*
 * Static helpers. One group formats the current time or any DateTime through the en-GB culture.
 * Another turns booleans and yes/no strings into short labels that carry caret-digit prefixes,
 * which TrimColors strips. Lookup helpers map car codes, track codes, weather and wind numbers,
 * colour numbers, country indexes and object indexes to names or figures through enums, switches
 * and static dictionaries. Every track helper first takes the two-character prefix from
 * TrackNameShort to pick a group, then matches the full code inside it. File helpers work on a
 * path: they append log lines, read the tail of a file, count lines, or rewrite a file with one
 * line removed, and the geometry helpers test a point against a polygon or move a point along a
 * heading byte that HeadingToDegrees turns into degrees.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace InSimDotNet.EvlaVex
{
    /// <summary>
    /// Every member is static or a nested enum, so the class is used without an instance, and the
    /// public tables it holds are shared by all callers.
    /// </summary>
    public class Methods
    {
        /// <summary>
        /// These are compile-time constants, so code in other assemblies that reads them keeps the
        /// values it was built with until it is rebuilt.
        /// </summary>
        public const string NAME = "ClaViLib";
        public const string VERSION = "V2.0";
        public const string BUILD = "2.0.2";
        public const string STATUS = "Alpha";
        public const string AUTHOR = "devuser";

        /// <summary>
        /// Formats the current local time with en-GB's default date-and-time pattern, which puts
        /// the day/month/year date before a single space and the time after it, and keeps the part
        /// before that space.
        /// </summary>
        public static string GetDate()
        {
            return DateTime.Now.ToString(new CultureInfo("en-GB")).Split(' ')[0];
        }

        /// <summary>
        /// Same formatting as GetDate but keeps the part after the first space, which en-GB gives
        /// as a 24-hour time with seconds.
        /// </summary>
        public static string GetTime()
        {
            return DateTime.Now.ToString(new CultureInfo("en-GB")).Split(' ')[1];
        }

        /// <summary>
        /// The "dddd" pattern yields the full weekday name of the current local date, fixed to
        /// en-GB so the result does not follow the machine's culture.
        /// </summary>
        public static string GetDay()
        {
            return (DateTime.Now.ToString("dddd", new CultureInfo("en-GB")));
        }

        /// <summary>
        /// Uses the same en-GB default pattern as GetDate and GetTime, so DateTimeDate2 and
        /// DateTimeTime2 can split this result back into its date and time parts.
        /// </summary>
        public static string DateTimeToString(DateTime dt)
        {
            return dt.ToString(new CultureInfo("en-GB"));
        }

        /// <summary>
        /// Same split as GetDate, applied to the given value instead of the clock; the default
        /// pattern has no zone part, so the DateTime is formatted as it stands with no conversion.
        /// </summary>
        public static string DateTimeDate(DateTime dt)
        {
            return (dt.ToString(new CultureInfo("en-GB")).Split(' ')[0]);
        }

        public static string DateTimeTime(DateTime dt)
        {
            return (dt.ToString(new CultureInfo("en-GB")).Split(' ')[1]);
        }

        public static string DateTimeDay(DateTime dt)
        {
            return (dt.ToString("dddd", new CultureInfo("en-GB")));
        }

        /// <summary>
        /// "MMMM" on its own yields the full month name in the en-GB culture.
        /// </summary>
        public static string DateTimeMonth(DateTime dt)
        {
            return (dt.ToString("MMMM", new CultureInfo("en-GB")));
        }

        /// <summary>
        /// "yyyy" gives a four-digit year, padded with leading zeros for years below 1000.
        /// </summary>
        public static string DateTimeYear(DateTime dt)
        {
            return (dt.ToString("yyyy", new CultureInfo("en-GB")));
        }

        /// <summary>
        /// Works on any string, typically one made by DateTimeToString; it returns the text before
        /// the first space, the whole string when there is no space, and throws on null.
        /// </summary>
        public static string DateTimeDate2(string s)
        {
            return s.Split(' ')[0];
        }

        /// <summary>
        /// Returns the text between the first and second space; a string with no space throws
        /// IndexOutOfRangeException, because the split then has only one element.
        /// </summary>
        public static string DateTimeTime2(string s)
        {
            return s.Split(' ')[1];
        }

        /// <summary>
        /// Removes every caret followed by a single digit, which are the prefixes that OnOff, YesNo
        /// and the other label helpers add, so "^1Red ^7car" becomes "Red car". A caret followed by
        /// a non-digit, such as "^K", is left in place.
        /// </summary>
        public static string TrimColors(string value)
        {
            Regex regex = new Regex(@"\^[0-9]");
            return regex.Replace(value, string.Empty);
        }

        /// <summary>
        /// Returns true only when carname exactly matches one of the RACECARS names, case included;
        /// road-car names, unknown strings and null all give false.
        /// </summary>
        public static bool IsRacecar(string carname)
        {
            bool ret = false;
            foreach (ROADCARS r in Enum.GetValues(typeof(ROADCARS)))
            {
                if (r.ToString() == carname)
                {
                    ret = false;
                }
            }
            foreach (RACECARS r in Enum.GetValues(typeof(RACECARS)))
            {
                if (r.ToString() == carname)
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// The ten road-car codes; CARS repeats them in the same order as its first ten names.
        /// </summary>
        public enum ROADCARS
        {
            UF1,
            XFG,
            XRG,
            FXO,
            RB4,
            XRT,
            LX4,
            LX6,
            RAC,
            FZ5
        }

        /// <summary>
        /// The ten race-car codes, repeated in the same order at the end of CARS. Because CARS
        /// lists both groups, a value converts between these enums only by name, not by cast:
        /// RACECARS.MRT is 0 while CARS.MRT is 10.
        /// </summary>
        public enum RACECARS
        {
            MRT,
            UFR,
            XFR,
            XRR,
            FXR,
            FZR,
            FBM,
            FOX,
            FO8,
            BF1
        }

        /// <summary>
        /// All twenty car codes, road cars first. CarsToArray returns these names in this order,
        /// and the four car dictionaries below use the same twenty strings as keys.
        /// </summary>
        public enum CARS
        {
            UF1,
            XFG,
            XRG,
            FXO,
            RB4,
            XRT,
            LX4,
            LX6,
            RAC,
            FZ5,
            MRT,
            UFR,
            XFR,
            XRR,
            FXR,
            FZR,
            FBM,
            FOX,
            FO8,
            BF1
        }

        /// <summary>
        /// TrackNameLong matches these names by prefix against a short code, so "FE" resolves to
        /// FERN_BAY; the underscore is part of the returned name.
        /// </summary>
        public enum TRACKS
        {
            ASTON,
            AUTOCROSS,
            BLACKWOOD,
            FERN_BAY,
            KYOTO,
            SOUTH_CITY,
            WESTHILL,
        }

        /// <summary>
        /// Decides whether P lies inside the polygon by casting a vertical ray and counting the
        /// edges it crosses at P's X, where an edge counts when its Y there is at least P.Y; an odd
        /// count means inside. Example with the square (0,0),(10,0),(10,10),(0,10) and P=(5,5): the
        /// bottom edge fails the Y pre-check, the two vertical edges fail the X test, and the top
        /// edge gives A=10 with 5&lt;=10. That is one crossing, so the result is true.
        /// </summary>
        public static bool InsidePolygon(Point[] POLY, Point P)
        {
            try
            {
                float Ax; // smaller X of the edge
                float Bx; // larger X of the edge
                float largest_int = float.PositiveInfinity;

                int i;                                  // used to loop
                int crossings = 0;                       // stores number of crossings

                // Each pass checks the edge from vertex i to vertex i+1, and the modulo wraps the
                // last vertex back to vertex 0. The X test that follows is half open (P.X > Ax and
                // P.X <= Bx), so where P.X equals a vertex shared by two edges only one of them
                // can count, and an edge whose ends share one X never passes.
                for (i = 0; i < POLY.Length; i++)
                {
                    // group the x's together
                    if (POLY[i].X < POLY[(i + 1) % POLY.Length].X)
                    {
                        Ax = POLY[i].X;
                        Bx = POLY[(i + 1) % POLY.Length].X;
                    }
                    else
                    {
                        Ax = POLY[(i + 1) % POLY.Length].X;
                        Bx = POLY[i].X;
                    }
                    // Checks if P.X is between the X values of the edge
                    // and if P.Y is lower than one of the edge's Y values
                    if (P.X > Ax && P.X <= Bx && (P.Y < POLY[i].Y || P.Y <= POLY[(i + 1) % POLY.Length].Y))
                    {
                        float vx; // horizontal difference
                        float vy; // vertical difference
                        float inclination; // inclination

                        // vx and vy give the edge direction from vertex i to the next vertex, and
                        // their ratio is the slope used to find the edge's Y at P.X.
                        vx = POLY[(i + 1) % POLY.Length].X - POLY[i].X;
                        vy = POLY[(i + 1) % POLY.Length].Y - POLY[i].Y;

                        // Avoid dividing by 0
                        if (Math.Abs(vx) < 0.000001)
                        {
                            inclination = largest_int;
                        }
                        else
                            inclination = vy / vx;

                        // Offset of the edge line
                        float b = POLY[i].Y - inclination * POLY[i].X;

                        // Y of the edge line at P.X
                        float A = inclination * P.X + b;

                        // Counts when P.Y is at most the edge's Y at P.X, so a point lying exactly
                        // on an edge also adds a crossing.
                        if (P.Y <= A)
                        {
                            ++crossings;
                        }
                    }
                }
                // if the number of crossings is uneven then P is inside of the polygon
                if (crossings % 2 == 1)
                    return (true);

            }
            catch
            {
                // A null POLY throws at POLY.Length inside the try and lands here, so it reads as
                // outside. An empty array never enters the loop and also ends up returning false.
                return (false);
            }
            // Reached when the crossing count is even, zero included.
            return (false);
        }


        /// <summary>
        /// Only the ten road-car codes have a count: 3 for UF1 and XFG, 4 for XRG, FXO, RB4 and
        /// XRT, and 1 for LX4, LX6, RAC and FZ5. Race-car codes, other strings and differently
        /// cased codes give 0, and a null string also takes the default branch rather than
        /// throwing.
        /// </summary>
        public static byte Seats(string car)
        {
            byte seats = 0;
            switch (car)
            {
                default: 
                    seats = 0;
                    break;
                case "UF1": 
                    seats = 3;
                    break;
                case "XFG": 
                    seats = 3;
                    break;
                case "XRG": 
                    seats = 4;
                    break;
                case "FXO": 
                    seats = 4;
                    break;
                case "RB4": 
                    seats = 4;
                    break;
                case "XRT": 
                    seats = 4;
                    break;
                case "LX4": 
                    seats = 1;
                    break;
                case "LX6": 
                    seats = 1;
                    break;
                case "RAC": 
                    seats = 1;
                    break;
                case "FZ5": 
                    seats = 1;
                    break;
            }
            return seats;
        }

        /// <summary>
        /// True when the track string ends in X or Y, compared after ToUpper so lower case counts
        /// too; a null track throws.
        /// </summary>
        public static bool OpenConfig(string track)
        {
            bool OpenConfig = false;
            if (track.ToUpper().EndsWith("X") || track.ToUpper().EndsWith("Y"))
            {
                OpenConfig = true;
            }
            return OpenConfig;
        }

        /// <summary>
        /// Enum.GetNames returns the names in the order of their values, which for CARS is
        /// declaration order: the road cars, then the race cars.
        /// </summary>
        public static string[] CarsToArray()
        {
            return Enum.GetNames(typeof(CARS));
        }

        /// <summary>
        /// Computes the edit distance, the fewest single-character inserts, deletes and
        /// substitutions that turn s into t, keeping only two rows of the usual table. v0 holds the
        /// row for the first i characters of s; v1 is filled for i+1, then the two swap, so after
        /// the loop the answer sits in v0. Characters are compared exactly, case included. Example
        /// "ab" to "b": v0 starts as [0,1], the row for "a" becomes [1,1], and the row for "ab"
        /// becomes [2,1], giving 1.
        /// </summary>
        public static int LevenshteinDistance(string s, string t)
        {
            // Equal strings, two nulls included, return 0 at once; if exactly one of them is null,
            // a Length check below throws.
            if (s == t) return 0;
            if (s.Length == 0) return t.Length;
            if (t.Length == 0) return s.Length;

            int[] v0 = new int[t.Length + 1];
            int[] v1 = new int[t.Length + 1];
            int[] tempv;

            // First row: turning an empty prefix of s into the first i characters of t takes i
            // inserts.
            for (int i = 0; i < v0.Length; i++)
                v0[i] = i;

            for (int i = 0; i < s.Length; i++)
            {
                // First column: turning the first i+1 characters of s into an empty string takes
                // i+1 deletes.
                v1[0] = i + 1;
                for (int j = 0; j < t.Length; j++)
                {
                    int cost = s[i] == t[j] ? 0 : 1;
                    // Takes the cheapest of three moves: an insert (left cell plus one), a delete
                    // (cell above plus one), or a substitution or match (diagonal plus cost).
                    v1[j + 1] = Math.Min(Math.Min(v1[j] + 1, v0[j + 1] + 1), v0[j] + cost);
                }

                // The arrays are swapped rather than copied; the old v0 becomes the scratch row,
                // and the next pass overwrites every cell of it before reading.
                tempv = v0;
                v0 = v1;
                v1 = tempv;
            }
            return v0[t.Length];
        }
        /// <summary>
        /// Returns the tail of the file at path dir. It seeks to the end of the raw stream and
        /// steps back one byte at a time, counting '\n' bytes, until amount of them are found or
        /// the start is reached. The reader then reads from that spot to the end, and the text is
        /// split on '\n' once every '\r' is removed. Because it counts single bytes, this only
        /// lines up with text where that byte always means a newline, such as ASCII or UTF-8.
        /// </summary>
        public static string[] GetLastLines(string dir, int amount)
        {
            StreamReader file = new StreamReader(dir);
            // Nothing has been read through the reader yet, so its buffer is empty and ReadToEnd
            // later starts wherever the base stream has been left.
            file.BaseStream.Seek(0, SeekOrigin.End);

            int count = 0;

            while (count < amount && file.BaseStream.Position > 0)
            {
                // Each pass moves back one byte, reads it (which moves forward again) and moves
                // back once more. The net step is one byte back, leaving the position on the byte
                // just examined.
                file.BaseStream.Position -= 1;
                int c = file.BaseStream.ReadByte();
                if (file.BaseStream.Position > 0)
                    file.BaseStream.Position -= 1;

                // The loop stops with the position on the newline that reached amount, so the text
                // read begins with it and the first array element is empty; a newline at the very
                // end of the file also counts toward amount. Example: "a\nb\nc\n" with amount 2
                // stops on the newline after b and returns "", "c", "".
                if (c == '\n')
                {
                    ++count;
                }
            }

            string output = file.ReadToEnd();
            // Stripping '\r' first makes CRLF and LF files split into the same elements.
            string[] array = output.Replace("\r", "").Split('\n');
            file.Close();
            return array;
        }

        /// <summary>
        /// The ^1 and ^2 prefixes on these labels are the caret-digit codes that TrimColors strips;
        /// false gives "^1OFF" and true gives "^2ON".
        /// </summary>
        public static string OnOff(bool onoff)
        {
            if (!onoff)
            {
                return ("^1OFF");
            }
            else
            {
                return ("^2ON");
            }
        }

        /// <summary>
        /// Same prefixes as OnOff with lower-case words; YesNo5 accepts this output back after
        /// stripping the codes.
        /// </summary>
        public static string YesNo(bool yesno)
        {
            if (!yesno)
            {
                return ("^1no");
            }
            else
            {
                return ("^2yes");
            }
        }

        /// <summary>
        /// Unprefixed form, and the exact lower-case words that YesNo3 and YesNo4 recognise.
        /// </summary>
        public static string YesNo2(bool yesno)
        {
            if (!yesno)
            {
                return ("no");
            }
            else
            {
                return ("yes");
            }
        }

        /// <summary>
        /// Reads a yes/no string case-insensitively and returns the prefixed label for it; any
        /// other text yields "^1ERROR", and null throws at ToLower.
        /// </summary>
        public static string YesNo3(string yesno)
        {
            if (yesno.ToLower() == "yes")
            {
                return ("^2yes");
            }
            else if (yesno.ToLower() == "no")
            {
                return ("^1no");
            }
            else
            {
                return ("^1ERROR");
            }
        }

        /// <summary>
        /// Flips a yes/no string: "yes" in any case gives "no" and the other way round, so feeding
        /// the result back in flips it again. Other text gives "ERROR", and null throws.
        /// </summary>
        public static string YesNo4(string yesno)
        {
            if (yesno.ToLower() == "yes")
            {
                return ("no");
            }
            else if (yesno.ToLower() == "no")
            {
                return ("yes");
            }
            else
            {
                return ("ERROR");
            }
        }

        /// <summary>
        /// Strips caret-digit codes before comparing, so prefixed input such as "^2yes" or "^1No"
        /// is accepted; when the first comparison fails, TrimColors runs a second time for the next
        /// one.
        /// </summary>
        public static string YesNo5(string yesno)
        {
            if (Methods.TrimColors(yesno).ToLower() == "yes")
            {
                return ("^2enabled");
            }
            else if (Methods.TrimColors(yesno).ToLower() == "no")
            {
                return ("^1disabled");
            }
            else
            {
                return ("ERROR");
            }
        }

        /// <summary>
        /// false gives "left" and true gives "right", both without prefixes.
        /// </summary>
        public static string LeftRight(bool leftright)
        {
            if (!leftright)
            {
                return ("left");
            }
            else
            {
                return ("right");
            }
        }

        /// <summary>
        /// Same ^1/^2 prefixing as OnOff: false gives "^1Closed" and true gives "^2Open".
        /// </summary>
        public static string OpenClosed(bool openclosed)
        {
            if (!openclosed)
            {
                return ("^1Closed");
            }
            else
            {
                return ("^2Open");
            }
        }

        /// <summary>
        /// Returns one of two fixed strings. TrimColors removes only the leading ^1 or ^2, and
        /// keeps the rest, which starts with ^K, because K is not a digit.
        /// </summary>
        public static string CheckCross(bool b)
        {
            if (!b)
            {
                return ("^1^K¡¿");
            }
            else
            {
                return ("^2^K¡î");
            }
        }

        /// <summary>
        /// Returns the same value as the ! operator.
        /// </summary>
        public static bool InvertBool(bool truefalse)
        {
            if (!truefalse)
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// The pairing runs the other way from OnOff: false gives the ^2 "Start" label and true
        /// gives the ^1 "Stop" label.
        /// </summary>
        public static string StartStop(bool startstop)
        {
            if (!startstop)
            {
                return ("^2Start");
            }
            else
            {
                return ("^1Stop");
            }
        }

        /// <summary>
        /// Numbers 0 to 7 each have their own name, both 8 and 9 read as "Grey", and any other byte
        /// gives "Unknown". Because GetLfsColorNumber maps "grey" to 8, a 9 passed through both
        /// methods comes back as 8.
        /// </summary>
        public static string GetLfsColorName(byte colornumber)
        {
            string colorname = "Unknown";
            switch (colornumber)
            {
                case 0:
                    colorname = "Black";
                    break;
                case 1:
                    colorname = "Red";
                    break;
                case 2:
                    colorname = "Green";
                    break;
                case 3:
                    colorname = "Yellow";
                    break;
                case 4:
                    colorname = "Blue";
                    break;
                case 5:
                    colorname = "Pink";
                    break;
                case 6:
                    colorname = "Cyan";
                    break;
                case 7:
                    colorname = "White";
                    break;
                case 8:
                case 9:
                    colorname = "Grey";
                    break;
            }
            return colorname;
        }

        /// <summary>
        /// Reverses GetLfsColorName for 0 to 8, comparing names case-insensitively. Unrecognised
        /// names, "Unknown" included, fall back to 8, the same value as "grey", and a null color
        /// throws at ToLower.
        /// </summary>
        public static byte GetLfsColorNumber(string color)
        {
            byte colornumber = 8;
            switch (color.ToLower())
            {
                case "black":
                    colornumber = 0;
                    break;
                case "red":
                    colornumber = 1;
                    break;
                case "green":
                    colornumber = 2;
                    break;
                case "yellow":
                    colornumber = 3;
                    break;
                case "blue":
                    colornumber = 4;
                    break;
                case "pink":
                    colornumber = 5;
                    break;
                case "cyan":
                    colornumber = 6;
                    break;
                case "white":
                    colornumber = 7;
                    break;
                case "grey":
                    colornumber = 8;
                    break;
            }
            return colornumber;
        }


        /// <summary>
        /// Returns the first two characters, the prefix that every track switch below keys on, so
        /// "SO4R" gives "SO". A null value or one shorter than two characters throws inside Remove
        /// and yields "?", which matches no case in those switches.
        /// </summary>
        public static string TrackNameShort(string trackname)
        {
            try
            {
                return trackname.Remove(2);
            }
            catch
            {
                return ("?");
            }
        }

        /// <summary>
        /// Maps a short code to a TRACKS name by prefix, compared against the upper-case names with
        /// case counting, so "KY" gives "KYOTO". Every name is checked and the last match wins;
        /// with no match the result is empty.
        /// </summary>
        public static string TrackNameLong(string trackname)
        {
            string str = "";
            foreach (TRACKS r in Enum.GetValues(typeof(TRACKS)))
            {
                if (r.ToString().StartsWith(trackname))
                {
                    str = r.ToString();
                }
            }
            return (str);
        }

        /// <summary>
        /// Exact, case-sensitive membership test that scans the whole array even after a match; a
        /// null array throws.
        /// </summary>
        public static bool LookupStringArray(string[] array, string s)
        {
            bool found = false;
            foreach (string str in array)
            {
                if (str == s)
                {
                    found = true;
                }
            }
            return found;
        }

        public static short[] AUT_MULTIPLIER = new short[] { 1, 2, 4, 8, 32, 64 };

        public const byte AUT_MAX_LAYOUTS = 43;
        public const byte AUT_MAX_PATTERNS = 27;
        public const short AUT_OBJECTS_MAX = 900;
        public const short AUT_CONTROL_OBJECTS_MAX = 120;
        public const byte AUT_PACKET_MAX = 30;

        /// <summary>
        /// Scales idx1 by idx2/255 and truncates, so the two steps reduce to idx1 * idx2 / 255.
        /// Example idx1=200, idx2=128: 128/255*100 is about 50.196, and 200*50.196/100 is about
        /// 100.39, which casts to 100. The result never exceeds idx1; idx2=255 returns idx1 exactly
        /// and idx2=0 returns 0.
        /// </summary>
        public static byte BtnReturnByte(byte idx1, byte idx2)
        {
            double one = idx1;
            double two = idx2;

            double tt = (two / 255) * 100;
            tt = (one * tt) / 100;

            return (byte)tt;
        }


        /// <summary>
        /// Appends one line made of GetDate, GetTime and the message, separated by spaces.
        /// File.AppendText creates the file if it is missing, and the using block flushes and
        /// closes it on every call.
        /// </summary>
        public static void WriteLog(string log, string dir)
        {
            using (StreamWriter w = File.AppendText(dir))
            {
                w.WriteLine(GetDate() + " " + GetTime() + " " + log);
            }
        }

        /// <summary>
        /// Same append-and-close as WriteLog, without the date and time prefix.
        /// </summary>
        public static void AppendLine(string line, string dir)
        {
            using (StreamWriter w = File.AppendText(dir))
            {
                w.WriteLine(line);
            }
        }

        /// <summary>
        /// Replaces every occurrence of X with Y and returns the new string; the input is left as
        /// it is.
        /// </summary>
        public static string ReplaceChar(string s, char X, char Y)
        {
            return ( s.Replace(X, Y));
        }

        /// <summary>
        /// Removes at most one line: the scan keeps the index of the last line equal to subject,
        /// and only that line is deleted. ToList reads the whole file before WriteAllLines
        /// overwrites the same path, and when nothing matches the file is not touched.
        /// </summary>
        public static void DeleteLineEquals(string dir, string subject)
        {
            bool found = false;
            int row = 0;
            List<string> file = File.ReadLines(dir).ToList();
            for (int i = 0; i < file.Count; i++)
            {
                if (file[i] == subject)
                {
                    row = i;
                    found = true;
                }
            }
            if(found)
            {
                file.RemoveAt(row);
                // File.WriteAllLines ends every line, the last one included, with
                // Environment.NewLine, so the rewritten file uses that terminator throughout.
                File.WriteAllLines(dir, file.ToArray());
            }
        }

        /// <summary>
        /// Same single-removal rule as DeleteLineEquals with a substring test, so the last line
        /// containing subject is the one removed.
        /// </summary>
        public static void DeleteLineContains(string dir, string subject)
        {
            bool found = false;
            int row = 0;
            List<string> file = File.ReadLines(dir).ToList();
            for (int i = 0; i < file.Count; i++)
            {
                if (file[i].Contains(subject))
                {
                    row = i;
                    found = true;
                }
            }
            if (found)
            {
                file.RemoveAt(row);
                File.WriteAllLines(dir, file.ToArray());
            }
        }

        /// <summary>
        /// Same rule with a prefix test; StartsWith(string) compares using the current culture.
        /// </summary>
        public static void DeleteLineStartsWith(string dir, string subject)
        {
            bool found = false;
            int row = 0;
            List<string> file = File.ReadLines(dir).ToList();
            for (int i = 0; i < file.Count; i++)
            {
                if (file[i].StartsWith(subject))
                {
                    row = i;
                    found = true;
                }
            }
            if (found)
            {
                file.RemoveAt(row);
                File.WriteAllLines(dir, file.ToArray());
            }
        }

        /// <summary>
        /// Deletes the line at a zero-based index. An index below 0, or at or past the line count,
        /// matches no row, so the file is not rewritten.
        /// </summary>
        public static void DeleteLineAt(string dir, int line_to_delete)
        {
            bool found = false;
            int row = 0;
            List<string> file = File.ReadLines(dir).ToList();
            for (int i = 0; i < file.Count; i++)
            {
                if (i == line_to_delete)
                {
                    row = i;
                    found = true;
                }
            }
            if (found)
            {
                file.RemoveAt(row);
                File.WriteAllLines(dir, file.ToArray());
            }
        }

        /// <summary>
        /// Indexes CarEng directly, so the key must be one of the twenty upper-case codes. An
        /// unknown or differently cased key throws KeyNotFoundException, and null throws
        /// ArgumentNullException.
        /// </summary>
        public static double GetCarEng(string car)
        {
            return CarEng[car];
        }

        /// <summary>
        /// Same lookup rules as GetCarEng, against CarDri.
        /// </summary>
        public static string GetCarDri(string car)
        {
            return CarDri[car];
        }

        /// <summary>
        /// Same lookup rules as GetCarEng, against CarPow.
        /// </summary>
        public static int GetCarPow(string car)
        {
            return CarPow[car];
        }

        /// <summary>
        /// Same lookup rules as GetCarEng, against CarWei.
        /// </summary>
        public static int GetCarWei(string car)
        {
            return CarWei[car];
        }

        /// <summary>
        /// Counts lines as ReadLine sees them: an empty file gives 0, and a terminator after the
        /// last line does not add an extra empty line.
        /// </summary>
        public static long GetLinesCount(string dir)
        {
            long count = 0;
            using (StreamReader reader = new StreamReader(dir))
            {
                while (reader.ReadLine() != null)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Keyed by the same twenty codes as CARS. readonly fixes only the reference, so entries
        /// can still be changed, and any change is seen by every caller.
        /// </summary>
        public static readonly Dictionary<string, double> CarEng = new Dictionary<string, double>()
        {
            { "UF1" , 1 },
            { "XFG" , 1.3 },
            { "XRG" , 1.8 },
            { "FXO" , 1.9 },
            { "RB4" , 2.0 },
            { "XRT" , 2 },
            { "LX4" , 1.3 },
            { "LX6" , 1.8 },
            { "RAC" , 2.0 },
            { "FZ5" , 3.6 },
            { "MRT" , 0.6 },
            { "UFR" , 1.4 },
            { "XFR" , 2.0 },
            { "XRR" , 2.0 },
            { "FXR" , 2.0 },
            { "FZR" , 3.6 },
            { "FBM" , 1.2 },
            { "FOX" , 2.0 },
            { "FO8" , 3.0 },
            { "BF1" , 2.4 }
        };

        /// <summary>
        /// Same twenty keys; each value is one of "FWD", "RWD" or "4WD".
        /// </summary>
        public static readonly Dictionary<string, string> CarDri = new Dictionary<string, string>()
        {
            { "UF1" , "FWD" },
            { "XFG" , "FWD" },
            { "XRG" , "RWD" },
            { "FXO" , "FWD" },
            { "RB4" , "4WD" },
            { "XRT" , "RWD" },
            { "LX4" , "RWD" },
            { "LX6" , "RWD" },
            { "RAC" , "RWD" },
            { "FZ5" , "RWD" },
            { "MRT" , "RWD" },
            { "UFR" , "FWD" },
            { "XFR" , "FWD" },
            { "XRR" , "RWD" },
            { "FXR" , "4WD" },
            { "FZR" , "RWD" },
            { "FBM" , "RWD" },
            { "FOX" , "RWD" },
            { "FO8" , "RWD" },
            { "BF1" , "RWD" }
        };

        /// <summary>
        /// Same twenty keys with whole-number values, read through GetCarPow.
        /// </summary>
        public static readonly Dictionary<string, int> CarPow = new Dictionary<string, int>()
        {
            { "UF1" , 55 },
            { "XFG" , 115 },
            { "XRG" , 140 },
            { "FXO" , 234 },
            { "RB4" , 243 },
            { "XRT" , 247 },
            { "LX4" , 140 },
            { "LX6" , 190 },
            { "RAC" , 245 },
            { "FZ5" , 360 },
            { "MRT" , 64 },
            { "UFR" , 180 },
            { "XFR" , 230 },
            { "XRR" , 490 },
            { "FXR" , 490 },
            { "FZR" , 490 },
            { "FBM" , 140 },
            { "FOX" , 190 },
            { "FO8" , 450 },
            { "BF1" , 720 }
        };

        /// <summary>
        /// Same twenty keys with whole-number values, read through GetCarWei.
        /// </summary>
        public static readonly Dictionary<string, int> CarWei = new Dictionary<string, int>()
        {
            { "UF1" , 600 },
            { "XFG" , 942 },
            { "XRG" , 1150 },
            { "FXO" , 1136 },
            { "RB4" , 1210 },
            { "XRT" , 1223 },
            { "LX4" , 499 },
            { "LX6" , 539 },
            { "RAC" , 800 },
            { "FZ5" , 1380 },
            { "MRT" , 221 },
            { "UFR" , 600 },
            { "XFR" , 840 },
            { "XRR" , 1100 },
            { "FXR" , 1100 },
            { "FZR" , 1100 },
            { "FBM" , 465 },
            { "FOX" , 490 },
            { "FO8" , 600 },
            { "BF1" , 530 }
        };


        /// <summary>
        /// A number indexes this array directly: index 0 holds "?", each later index holds one
        /// name, and the trailing comments mark some of those positions. An index past the end
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string[] COUNTRIES = 
	    {  
            "?",//0
            "Afghanistan",
            "Albania",
            "Algeria",
            "Andorra",
            "Angola",
            "Antigua and Barbuda",
            "Argentina",
            "Armenia",
            "Australia",
            "Austria",
            "Azerbaijan",
            "Bahamas",
            "Bahrain",//13
            "Bangladesh",
            "Barbados",
            "Belarus",
            "Belgium",
            "Belize",
            "Benin",
            "Bhutan",
            "Bolivia",
            "Bosnia and Herzegovina",
            "Botswana",
            "Brazil",//24
            "Brunei Darussalam",
            "Bulgaria",
            "Burkina Faso",
            "Burundi",
            "Cambodia",
            "Cameroon",
            "Canada",
            "Cape Verde",
            "Central African Republic",
            "Chad",
            "Chile",
            "China",//36
            "Colombia",
            "Comoros",
            "Congo",
            "Republic of Congo",//40
            "Costa Rica",
            "Côte d'Ivoire",
            "Croatia",
            "Cuba",
            "Cyprus",
            "Czech Republic",
            "Denmark",
            "Djibouti",
            "Dominica",
            "Dominican Republic",
            "Ecuador",
            "Egypt", //52
            "El Salvador",
            "Equatorial Guinea",
            "Eritrea",
            "Estonia",
            "Ethiopia",
            "Fiji",
            "Finland",
            "France",
            "Gabon",//61
            "Gambia",
            "Georgia",
            "Germany",
            "Ghana",
            "Greece",
            "Grenada",
            "Guatemala",
            "Guinea",
            "Guinea-Bissau",
            "Guyana",
            "Haiti",
            "Honduras",//73
            "Hungary",
            "Iceland",
            "India",
            "Indonesia",
            "Iran",
            "Iraq",
            "Ireland",
            "Israel",
            "Italy",
            "Jamaica",
            "Japan",
            "Jordan", //85
            "Kazakhstan",
            "Kenya",
            "Kiribati",
            "Republic of Korea",
            "Korea", //90
            "Kuwait",
            "Kyrgyzstan",
            "Lao People's Republic",
            "Latvia",
            "Lebanon",
            "Lesotho",
            "Liberia",
            "Libyan Arab Jamahiriya",
            "Liechtenstein",
            "Lithuania",
            "Luxembourg",//101
            "Macedonia",
            "Madagascar",
            "Malawi",
            "Malaysia",
            "Maldives",
            "Mali",
            "Malta",
            "Marshall Islands",
            "Mauritania",
            "Mauritius",
            "Mexico",
            "Micronesia",
            "Moldova",
            "Monaco",
            "Mongolia",
            "Montenegro",
            "Morocco",
            "Mozambique",
            "Myanmar",
            "Namibia",
            "Nauru",
            "Nepal",
            "Netherlands",
            "New Zealand",
            "Nicaragua",
            "Niger",
            "Nigeria",
            "Norway",
            "Oman",
            "Pakistan",
            "Palau",
            "Panama",
            "Papua New Guinea",
            "Paraguay",
            "Peru",
            "Philippines",
            "Poland",
            "Portugal",
            "Qatar",
            "Romania",
            "Russian Federation",
            "Rwanda",
            "Saint Kitts and Nevis",
            "Saint Lucia",
            "Saint Vincent and the Grenadines",
            "Samoa",
            "San Marino",
            "Sao Tome and Principe",
            "Saudi Arabia",
            "Senegal",
            "Serbia",
            "Seychelles",
            "Sierra Leone",
            "Singapore",
            "Slovakia",
            "Slovenia",
            "Solomon Islands",
            "Somalia",
            "South Africa",
            "South Sudan",
            "Spain",
            "Sri Lanka",
            "Sudan",
            "Suriname",
            "Swaziland",
            "Sweden",
            "Switzerland",
            "Syrian Arab Republic",
            "Tajikistan",
            "Tanzania",
            "Thailand",
            "Timor-Leste",
            "Togo",
            "Tonga",
            "Trinidad and Tobago",
            "Tunisia",
            "Turkey",
            "Turkmenistan",
            "Tuvalu",
            "Uganda",
            "Ukraine",
            "United Arab Emirates",
            "United Kingdom",
            "United States of America",
            "Uruguay",
            "Uzbekistan",
            "Vanuatu",
            "Venezuela",
            "Viet Nam",
            "Zambia",
            "Zimbabwe",
            "Yemen"
        };

        /// <summary>
        /// Turns a heading byte, where 256 steps make a full turn, into degrees and then subtracts
        /// 360, so results run from -360 for 0 up to -1.4 for 255. Example h=64: 64 / (256/360) =
        /// 90, and 90 - 360 gives -270; h=128 gives -180. The angle is rounded to two places before
        /// the subtraction and to one after. Sine and cosine repeat every 360 degrees, so GetNewXY
        /// gets the same direction as from the unshifted angle.
        /// </summary>
        public static double HeadingToDegrees(byte Heading)
        {
            double Degrees = -360 + Math.Round(((Heading / AUT_HEADING_TO_DOUBLE)), 2, MidpointRounding.AwayFromZero);
            return Math.Round(Degrees, 1, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// Heading steps per degree; dividing by it converts steps to degrees. As a const it can be
        /// used above its declaration.
        /// </summary>
        public const double AUT_HEADING_TO_DOUBLE = (256.0 / 360.0);

        /// <summary>
        /// 0, 1 and 2 map to labels, and any other value returns an empty string.
        /// </summary>
        public static string GetWind(byte wind)
        {
            string w = "";
            switch (wind)
            {
                case 0:
                    w = "off";
                    break;
                case 1:
                    w = "weak";
                    break;
                case 2:
                    w = "strong";
                    break;
            }
            return w;
        }

        /// <summary>
        /// The first two characters of trackname choose a table and weather picks the entry, so
        /// GetWeather(2, "FE3") gives "Overcast Dusk". Prefixes are upper-case and compared
        /// exactly, and an unknown prefix or weather value returns empty. AS has only two entries,
        /// so weather 2 there also returns empty.
        /// </summary>
        public static string GetWeather(byte weather, string trackname)
        {
            string w = "";
            switch (TrackNameShort(trackname))
            {
                case "AU":
                    switch (weather)
                    {
                        case 0:
                            w = "Overcast Afternoon";
                            break;
                        case 1:
                            w = "Clear Morning";
                            break;
                        case 2:
                            w = "Cloudy Sunset";
                            break;
                    }
                    break;
                case "AS":
                    switch (weather)
                    {
                        case 0:
                            w = "Clear Day";
                            break;
                        case 1:
                            w = "Cloudy Afternoon";
                            break;
                    }
                    break;
                case "BL":
                    switch (weather)
                    {
                        case 0:
                            w = "Clear Day";
                            break;
                        case 1:
                            w = "Cloudy Afternoon";
                            break;
                        case 2:
                            w = "Cloudy Sunset";
                            break;
                    }
                    break;
                case "FE":
                    switch (weather)
                    {
                        case 0:
                            w = "Clear Day";
                            break;
                        case 1:
                            w = "Cloudy Sunset";
                            break;
                        case 2:
                            w = "Overcast Dusk";
                            break;
                    }
                    break;
                case "KY":
                    switch (weather)
                    {
                        case 0:
                            w = "Clear Day";
                            break;
                        case 1:
                            w = "Cloudy Afternoon";
                            break;
                        case 2:
                            w = "Cloudy Morning";
                            break;
                    }
                    break;
                case "SO":
                    switch (weather)
                    {
                        case 0:
                            w = "Clear Afternoon";
                            break;
                        case 1:
                            w = "Overcast Day";
                            break;
                        case 2:
                            w = "Cloudy Sunset";
                            break;
                    }
                    break;
                case "WE":
                    switch (weather)
                    {
                        case 0:
                            w = "Clear Day";
                            break;
                        case 1:
                            w = "Cloudy Afternoon";
                            break;
                        case 2:
                            w = "Cloudy Sunset";
                            break;
                    }
                    break;
            }
            return w;
        }

        /// <summary>
        /// Maps the two-character prefix to a display name; a lower-case or unknown prefix returns
        /// an empty string.
        /// </summary>
        public static string GetTrackNameFull(string trackname)
        {
            string w = "";
            switch (TrackNameShort(trackname))
            {
                case "AU":
                    w = "Autocross";
                    break;
                case "AS":
                    w = "Aston";
                    break;
                case "BL":
                    w = "Blackwood";
                    break;
                case "FE":
                    w = "Fern Bay";
                    break;
                case "KY":
                    w = "Kyoto Ring";
                    break;
                case "SO":
                    w = "South City";
                    break;
                case "WE":
                    w = "Westhill";
                    break;
            }
            return w;
        }

        /// <summary>
        /// Names a layout from a code such as "AS3" or "as3r". The input is upper-cased, and if it
        /// contains R anywhere, R characters are trimmed from both ends and " Reverse" is appended
        /// to whatever name is found. Example: "bl1r" becomes "BL1R", trimmed to "BL1", giving "GP
        /// Track Reverse". An unknown code leaves w as "?", so an unknown reversed code gives "?
        /// Reverse".
        /// </summary>
        public static string GetTrackPathNameFull(string tp)
        {
            string w = "?";
            string s = tp.ToUpper();
            bool r = false;
            if (tp.ToUpper().Contains("R"))
            {
                r = true;
            }
            if (r)
            {
                // Trim removes R only at the start and end, so an R elsewhere sets the reverse
                // flag but stays in the code, and the exact match below then fails.
                s = s.Trim('R');
            }
            // The outer switch picks the group from the first two characters, and the inner switch
            // needs the whole trimmed code, so extra characters after the digit match nothing.
            switch (TrackNameShort(s))
            {
                case "AU":
                    switch (s)
                    {
                        case "AU1":
                            w = "Autocross";
                            break;
                        case "AU2":
                            w = "Skid Pad";
                            break;
                        case "AU3":
                            w = "Drag Strip";
                            break;
                        case "AU4":
                            w = "8 Lane Drag";
                            break;
                    }
                    break;
                case "AS":
                    switch (s)
                    {
                        case "AS1":
                            w = "Cadet";
                            break;
                        case "AS2":
                            w = "Club";
                            break;
                        case "AS3":
                            w = "National";
                            break;
                        case "AS4":
                            w = "Historic";
                            break;
                        case "AS5":
                            w = "Grand Prix";
                            break;
                        case "AS6":
                            w = "Grand Touring";
                            break;
                        case "AS7":
                            w = "North";
                            break;
                    }
                    break;
                case "BL":
                    switch (s)
                    {
                        case "BL1":
                            w = "GP Track";
                            break;
                        case "BL2":
                            w = "Rallycross";
                            break;
                        case "BL3":
                            w = "Car Park";
                            break;
                    }
                    break;
                case "FE":
                    switch (s)
                    {
                        case "FE1":
                            w = "Club";
                            break;
                        case "FE2":
                            w = "Green";
                            break;
                        case "FE3":
                            w = "Gold";
                            break;
                        case "FE4":
                            w = "Black";
                            break;
                        case "FE5":
                            w = "Rallycross";
                            break;
                        case "FE6":
                            w = "Rallycross Green";
                            break;
                    }
                    break;
                case "KY":
                    switch (s)
                    {
                        case "KY1":
                            w = "Oval";
                            break;
                        case "KY2":
                            w = "National";
                            break;
                        case "KY3":
                            w = "GP Long";
                            break;
                    }
                    break;
                case "SO":
                    switch (s)
                    {
                        case "SO1":
                            w = "Classic";
                            break;
                        case "SO2":
                            w = "Sprint 1";
                            break;
                        case "SO3":
                            w = "Sprint 2";
                            break;
                        case "SO4":
                            w = "City Long";
                            break;
                        case "SO5":
                            w = "Town Course";
                            break;
                        case "SO6":
                            w = "Chicane Route";
                            break;
                    }
                    break;
                case "WE":
                    switch (s)
                    {
                        case "WE1":
                            w = "International";
                            break;
                    }
                    break;
            }
            if (r)
            {
                w += " Reverse";
            }
            return w;
        }

        /// <summary>
        /// Returns a layout length as text for the same codes as GetTrackPathNameFull, with "0" for
        /// unlisted codes, the AU layouts and BL3. Unlike that method the input is not upper-cased:
        /// only capital R is trimmed, and lower-case codes fall through to "0". Example: "KY2R" is
        /// trimmed to "KY2" and gives 5.1.
        /// </summary>
        public static string GetTrackPathLength(string temp)
        {
            double w = 0;
            string s = temp;
            if (s.Contains("R"))
            {
                s = s.Trim('R');
            }
            // The group comes from the untrimmed input, while the inner switches compare the
            // trimmed code.
            switch (TrackNameShort(temp))
            {
                case "AU":
                    switch (s)
                    {
                        case "AU1":
                            w = 0;
                            break;
                        case "AU2":
                            w = 0;
                            break;
                        case "AU3":
                            w = 0;
                            break;
                        case "AU4":
                            w = 0;
                            break;
                    }
                    break;
                case "AS":
                    switch (s)
                    {
                        case "AS1":
                            w = 1.9;
                            break;
                        case "AS2":
                            w = 3.1;
                            break;
                        case "AS3":
                            w = 5.6;
                            break;
                        case "AS4":
                            w = 8.1;
                            break;
                        case "AS5":
                            w = 8.8;
                            break;
                        case "AS6":
                            w = 8;
                            break;
                        case "AS7":
                            w = 5.2;
                            break;
                    }
                    break;
                case "BL":
                    switch (s)
                    {
                        case "BL1":
                            w = 3.3;
                            break;
                        case "BL2":
                            w = 1.8;
                            break;
                        case "BL3":
                            w = 0;
                            break;
                    }
                    break;
                case "FE":
                    switch (s)
                    {
                        case "FE1":
                            w = 1.6;
                            break;
                        case "FE2":
                            w = 3.1;
                            break;
                        case "FE3":
                            w = 3.5;
                            break;
                        case "FE4":
                            w = 6.6;
                            break;
                        case "FE5":
                            w = 2;
                            break;
                        case "FE6":
                            w = 0.7;
                            break;
                    }
                    break;
                case "KY":
                    switch (s)
                    {
                        case "KY1":
                            w = 3;
                            break;
                        case "KY2":
                            w = 5.1;
                            break;
                        case "KY3":
                            w = 7.4;
                            break;
                    }
                    break;
                case "SO":
                    switch (s)
                    {
                        case "SO1":
                            w = 2;
                            break;
                        case "SO2":
                            w = 2;
                            break;
                        case "SO3":
                            w = 1.3;
                            break;
                        case "SO4":
                            w = 4;
                            break;
                        case "SO5":
                            w = 3.1;
                            break;
                        case "SO6":
                            w = 2.9;
                            break;
                    }
                    break;
                case "WE":
                    switch (s)
                    {
                        case "WE1":
                            w = 5.2;
                            break;
                    }
                    break;
            }
            // Convert.ToString(double) follows the current culture, so 5.1 comes out as "5,1"
            // where the culture uses a decimal comma.
            return Convert.ToString(w);
        }

        /// <summary>
        /// Maps an object index byte to a pair: a category at position 0 (Chalk, Cone, Tyre,
        /// Marker, Object, Marshall, or Unknown for 0) and a display name at position 1. Unlisted
        /// indexes, such as 1 to 3 or 14 to 19, have no entry.
        /// </summary>
        public static readonly Dictionary<byte, string[]> ObjMap = new Dictionary<byte, string[]>()
        {
            {0 , new [] { "Unknown", "Unknown Object" }},
            {4 , new [] { "Chalk", "Chalk Line" }},
            {5 , new [] { "Chalk", "Chalk Line2" }},
            {6 , new [] { "Chalk", "Chalk Ahead" }},
            {7 , new [] { "Chalk", "Chalk Ahead2" }},
            {8 , new [] { "Chalk", "Chalk Left" }},
            {9 , new [] { "Chalk", "Chalk Left2" }},
            {10 , new [] { "Chalk", "Chalk Left3" }},
            {11 , new [] { "Chalk", "Chalk Right" }},
            {12 , new [] { "Chalk", "Chalk Right2" }},
            {13 , new [] { "Chalk", "Chalk Right3" }},

            {20 , new [] { "Cone", "Cone Red" }},
            {21 , new [] { "Cone", "Cone Red2" }},
            {22 , new [] { "Cone", "Cone Red3" }},
            {23 , new [] { "Cone", "Cone Blue" }},
            {24 , new [] { "Cone", "Cone Blue2" }},
            {25 , new [] { "Cone", "Cone Green" }},
            {26 , new [] { "Cone", "Cone Green2" }},
            {27 , new [] { "Cone", "Cone Orange" }},
            {28 , new [] { "Cone", "Cone White" }},
            {29 , new [] { "Cone", "Cone Yellow" }},
            {30 , new [] { "Cone", "Cone Yellow2" }},

            {40, new [] { "Cone", "Cone Red Ptr" }},
            {41, new [] { "Cone", "Cone Blue Ptr" }},
            {42, new [] { "Cone", "Cone Green Ptr" }},
            {43, new [] { "Cone", "Cone Yellow Ptr" }},

            {48, new [] { "Tyre", "Tyre Single" }},
            {49, new [] { "Tyre", "Tyre Stack2" }},
            {50, new [] { "Tyre", "Tyre Stack3" }},
            {51, new [] { "Tyre", "Tyre Stack4" }},
            {52, new [] { "Tyre", "Tyre Singe Big" }},
            {53, new [] { "Tyre", "Tyre Stack2 Big" }},
            {54, new [] { "Tyre", "Tyre Stack3 Big" }},
            {55, new [] { "Tyre", "Tyre Stack4 Big" }},

            {64, new [] { "Marker", "Marker Curve L" }},
            {65, new [] { "Marker", "Marker Curve R" }},
            {66, new [] { "Marker", "Marker L" }},
            {67, new [] { "Marker", "Marker R" }},
            {68, new [] { "Marker", "Marker Hard L" }},
            {69, new [] { "Marker", "Marker Hard R" }},
            {70, new [] { "Marker", "Marker L R" }},
            {71, new [] { "Marker", "Marker R L" }},
            {72, new [] { "Marker", "Marker S L" }},
            {73, new [] { "Marker", "Marker S R" }},
            {74, new [] { "Marker", "Marker S2 L" }},
            {75, new [] { "Marker", "Marker S2 R" }},
            {76, new [] { "Marker", "Marker U L" }},
            {77, new [] { "Marker", "Marker U R" }},

            {84, new [] { "Marker", "Marker 25" }},
            {85, new [] { "Marker", "Marker 50" }},
            {86, new [] { "Marker", "Marker 75" }},
            {87, new [] { "Marker", "Marker 100" }},
            {88, new [] { "Marker", "Marker 125" }},
            {89, new [] { "Marker", "Marker 150" }},
            {90, new [] { "Marker", "Marker 200" }},
            {91, new [] { "Marker", "Marker 250" }},

            {96, new [] { "Object", "Armco1" }},
            {97, new [] { "Object", "Armco3" }},
            {98, new [] { "Object", "Armco5" }},

            {104, new [] { "Object", "Barrier Long" }},
            {105, new [] { "Object", "Barrier Red" }},
            {106, new [] { "Object", "Barrier White" }},

            {112, new [] { "Object", "Banner1" }},
            {113, new [] { "Object", "Banner2" }},

            {120, new [] { "Object", "Ramp1" }},
            {121, new [] { "Object", "Ramp2" }},

            {128, new [] { "Object", "Speed Hump 10m" }},
            {129, new [] { "Object", "Speed Hump 6m" }},

            {136, new [] { "Object", "Post Green" }},
            {137, new [] { "Object", "Post Orange" }},
            {138, new [] { "Object", "Post Red" }},
            {139, new [] { "Object", "Post White" }},

            {144, new [] { "Object", "Bale" }},
            {148, new [] { "Object", "Railing" }},

            {160, new [] { "Object", "Sign Keep Left" }},
            {161, new [] { "Object", "Sign Keep Right" }},
            {168, new [] { "Object", "Sign Speed 80" }},
            {169, new [] { "Object", "Sign Speed 50" }},

            {255, new [] { "Marshall", "Marshall Object" }}
        };

        /// <summary>
        /// Three numbers per object index, which the getters below read as width, length and height
        /// in that order. The key set matches ObjMap except for 255, which has a name but no entry
        /// here, so its size getters return 0.
        /// </summary>
        public static readonly Dictionary<byte, short[]> ObjWL = new Dictionary<byte, short[]>
        {
            {0, new short[] {0,0,0 }},
            {4, new short[] {133,15,1 }},
            {5, new short[] {5,79,1 }},
            {6, new short[] {12,34,1 }},
            {7, new short[] {12,56,1 }},
            {8, new short[] {14,36,1 }},
            {9, new short[] {30,34,1 }},
            {10, new short[] {16,60,1 }},
            {11, new short[] {14,36,1 }},
            {12, new short[] {30,34,1 }},
            {13, new short[] {16,60,1 }},

            {20, new short[] {6,6,10 }},
            {21, new short[] {7,7,10 }},
            {22, new short[] {8,8,10 }},
            {23, new short[] {7,7,10 }},
            {24, new short[] {7,7,10 }},
            {25, new short[] {7,7,10 }},
            {26, new short[] {7,7,10 }},
            {27, new short[] {7,7,10 }},
            {28, new short[] {7,7,10 }},
            {29, new short[] {6,6,10 }},
            {30, new short[] {7,7,10 }},

            {40, new short[] {7,11,10}},
            {41, new short[] {7,11,10}},
            {42, new short[] {7,11,10}},
            {43, new short[] {7,11,10}},

            {48, new short[] {10,10,4}},
            {49, new short[] {10,10,4}},
            {50, new short[] {10,10,4}},
            {51, new short[] {10,10,4}},
            {52, new short[] {13,13,4}},
            {53, new short[] {13,13,4}},
            {54, new short[] {13,13,4}},
            {55, new short[] {13,13,4}},

            {64, new short[] {23,7,4}},
            {65, new short[] {23,7,4}},
            {66, new short[] {23,7,4}},
            {67, new short[] {23,7,4}},
            {68, new short[] {23,7,4}},
            {69, new short[] {23,7,4}},
            {70, new short[] {23,7,4}},
            {71, new short[] {23,7,4}},
            {72, new short[] {23,7,4}},
            {73, new short[] {23,7,4}},
            {74, new short[] {23,7,4}},
            {75, new short[] {23,7,4}},
            {76, new short[] {23,7,4}},
            {77, new short[] {23,7,4}},

            {84, new short[] {23,7,4}},
            {85, new short[] {23,7,4}},
            {86, new short[] {23,7,4}},
            {87, new short[] {23,7,4}},
            {88, new short[] {23,7,4}},
            {89, new short[] {23,7,4}},
            {90, new short[] {23,7,4}},
            {91, new short[] {23,7,4}},

            {96, new short[] {5,61,3}},
            {97, new short[] {5,163,3}},
            {98, new short[] {5,266,3}},

            {104, new short[] {6,133,20}},
            {105, new short[] {6,22,20}},
            {106, new short[] {6,22,20}},

            {112, new short[] {96,14,20}},
            {113, new short[] {96,14,20}},

            {120, new short[] {8,155,20}},
            {121, new short[] {44,155,3}},

            {128, new short[] {9,156,3}},
            {129, new short[] {9,92,3}},

            {136, new short[] {7,7,3}},
            {137, new short[] {7,7,20}},
            {138, new short[] {7,7,20}},
            {139, new short[] {7,7,20}},

            {144, new short[] {25,11,20}},
            {148, new short[] {38,14,25}},

            {160, new short[] {13,11,20}},
            {161, new short[] {13,11,20}},
            {168, new short[] {17,20,20}},
            {169, new short[] {17,20,20}}
        };

        /// <summary>
        /// Returns the display name at position 1, or null when the index has no entry in ObjMap.
        /// </summary>
        public static string GetObjName(byte Index)
        {
            string[] n;
            if (Methods.ObjMap.TryGetValue(Index, out n)) return n[1];
            return null;
        }

        /// <summary>
        /// Each size getter returns 0 for an index with no entry, the same value as the all-zero
        /// row stored for index 0.
        /// </summary>
        public static short GetObjWidth(byte Index)
        {
            short[] o;
            if (Methods.ObjWL.TryGetValue(Index, out o)) return o[0];
            return 0;
        }
        public static short GetObjLength(byte Index)
        {
            short[] o;
            if (Methods.ObjWL.TryGetValue(Index, out o)) return o[1];
            return 0;
        }
        public static short GetObjHeight(byte Index)
        {
            short[] o;
            if (Methods.ObjWL.TryGetValue(Index, out o)) return o[2];
            return 0;
        }

        /// <summary>
        /// Moves point (X, Y) by idx units along heading h. aX and aY are the rounded cosine and
        /// sine parts of that offset: L adds (aX, aY), R subtracts it, U adds (aY, -aX) and D adds
        /// (-aY, aX), the last two being the offset turned a quarter turn either way. Example h=64
        /// gives -270 degrees, so cosine is about 0 and sine is 1; with idx=10, aX=0 and aY=10, so
        /// L returns (X, Y+10) and U returns (X+10, Y).
        /// </summary>
        public static KeyValuePair<short, short> GetNewXY(short X, short Y, int idx, byte h, char action)
        {
            sbyte signX;
            sbyte signY;

            // Both start at 0, so an action other than R, L, U or D returns (0, 0), not the
            // original point.
            short newX = 0;
            short newY = 0;

            // The constant converts degrees to radians. The per-case signs are applied below.
            short aX = (short)Math.Round(idx * Math.Cos(0.01745329251994329576923690768489 * HeadingToDegrees(h)));
            short aY = (short)Math.Round(idx * Math.Sin(0.01745329251994329576923690768489 * HeadingToDegrees(h)));
            switch (action)
            {
                case 'R':
                    signX = -1;
                    signY = -1;

                    // The sum is computed as int and cast back to short, which in an unchecked
                    // context wraps if the result leaves the short range.
                    newX = (short)(X + aX * signX);
                    newY = (short)(Y + aY * signY);
                    break;

                case 'L':
                    signX = 1;
                    signY = 1;

                    newX = (short)(X + aX * signX);
                    newY = (short)(Y + aY * signY);
                    break;

                case 'U':
                    signX = 1;
                    signY = -1;

                    // U and D swap the roles of aX and aY, so the step runs at right angles to the
                    // heading.
                    newX = (short)(X + aY * signX);
                    newY = (short)(Y + aX * signY);
                    break;

                case 'D':
                    signX = -1;
                    signY = 1;

                    newX = (short)(X + aY * signX);
                    newY = (short)(Y + aX * signY);
                    break;
            }
            // Key carries the new X and Value the new Y.
            return new KeyValuePair<short, short>(newX, newY);
        }
    }
}
