/*
 * Turns one virtual key plus an exact Ctrl, Shift, Alt and Windows combination into "1" or "0"
 * lines on stdout. A background thread stamps the shared lastPing on each stdin "PING", and any
 * other line or end of input sets stopped. The loop exits after 2 seconds without a ping and
 * writes a final "0".
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
static class RiceCallPtt {
  [DllImport("user32.dll")] static extern short GetAsyncKeyState(int key);
  static volatile bool stopped;
  static long lastPing;
  static bool Down(int key) { return (GetAsyncKeyState(key) & 0x8000) != 0; }
  static long Milliseconds() { return Stopwatch.GetTimestamp() * 1000 / Stopwatch.Frequency; }
  static int Main(string[] args) {
    int key, wanted;
    if (args.Length != 2 || !int.TryParse(args[0], out key) || !int.TryParse(args[1], out wanted) ||
        key < 8 || key > 254 || wanted < 0 || wanted > 15) return 2;
    Interlocked.Exchange(ref lastPing, Milliseconds());
    new Thread(() => { try { string line;
      while ((line = Console.ReadLine()) != null) {
        if (line != "PING") break;
        Interlocked.Exchange(ref lastPing, Milliseconds());
      }
    } finally { stopped = true; } }) { IsBackground = true }.Start();
    bool seenRelease = false, active = false;
    long lastEmit = -1000;
    try {
      while (!stopped && Milliseconds() - Interlocked.Read(ref lastPing) < 2000) {
        bool keyDown = Down(key);
        // A key already held at startup stays inactive until it is released once.
        if (!keyDown) seenRelease = true;
        bool now = false;
        if (seenRelease && keyDown) {
          int mods = (Down(17) ? 1 : 0) | (Down(16) ? 2 : 0) | (Down(18) ? 4 : 0) |
            (Down(0x5B) || Down(0x5C) ? 8 : 0);
          // Only an exact match counts: with wanted 1, Ctrl+Shift gives 3 and stays inactive.
          now = mods == wanted;
        }
        long t = Milliseconds();
        // Writes on each change and otherwise every 100 ms; lastEmit -1000 forces the first line
        // at once.
        if (now != active || t - lastEmit >= 100) {
          Console.WriteLine(now ? "1" : "0"); Console.Out.Flush();
          lastEmit = t; active = now;
        }
        Thread.Sleep(15);
      }
      Console.WriteLine("0"); Console.Out.Flush(); return 0;
    } catch { return 1; }
  }
}
