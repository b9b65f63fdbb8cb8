/*
 * Calls the static helpers in Methods as a top-level script: car and track lookups, a
 * point-in-zone check with a plain-text label, then a temporary log that is written, read back and
 * deleted.
 */
using System;
using System.Drawing;
using System.IO;
using InSimDotNet.EvlaVex;

// A caller's view of the helpers: a car, a track, a point in a zone, and a log file.
string car = "XRT";
Console.WriteLine($"{car}: race car {Methods.IsRacecar(car)}, {Methods.Seats(car)} seats, "
    + $"{Methods.GetCarPow(car)} hp, {Methods.GetCarWei(car)} kg, {Methods.GetCarDri(car)}");

string track = "BL1R";
Console.WriteLine($"{track}: {Methods.GetTrackNameFull(track)} {Methods.GetTrackPathNameFull(track)}, "
    + $"{Methods.GetTrackPathLength(track)} km, weather {Methods.GetWeather(1, track)}");

Point[] pitLane = { new Point(0, 0), new Point(100, 0), new Point(100, 50), new Point(0, 50) };
Point car1 = new Point(40, 20);
bool inPits = Methods.InsidePolygon(pitLane, car1);
Console.WriteLine($"({car1.X}, {car1.Y}) in the pit lane: {inPits}, label {Methods.TrimColors(Methods.YesNo(inPits))}");

string log = Path.Combine(Path.GetTempPath(), "evlavex-example.log");
// Deleting first means the count covers only the two lines written here.
File.Delete(log);
Methods.WriteLog("server started", log);
Methods.WriteLog($"{car} joined on {track}", log);
// Index 1 holds the newest line, because the tests show this array with a blank entry on each side
// of it.
Console.WriteLine($"{log} holds {Methods.GetLinesCount(log)} lines; last: {Methods.GetLastLines(log, 2)[1]}");
File.Delete(log);
