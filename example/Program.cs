/*
 * Prints the monitor count and handles, moves this process's main window to the secondary monitor,
 * and prints the signature fields of a new SignParm.
 */
using System;
using System.Diagnostics;
using GalsaDex;

IntPtr mainWindow = Process.GetCurrentProcess().MainWindowHandle;
Console.WriteLine($"monitors: {MonitorUtils.CountMonitors()}");
Console.WriteLine($"primary monitor: {MonitorUtils.GetPrimaryMonitorHandle()}");
Console.WriteLine($"secondary monitor: {MonitorUtils.GetSecondaryMonitorHandle()}");
Console.WriteLine($"main window {mainWindow} is on monitor {MonitorUtils.GetMainWindowMonitorHandle()}");
Console.WriteLine($"moved to the secondary monitor: {MonitorUtils.MoveWindowToSecondaryMonitor(mainWindow)}");
// Repeats the earlier query, so the two lines show whether the move changed the window's monitor.
Console.WriteLine($"main window is on monitor {MonitorUtils.GetMainWindowMonitorHandle()}");
SignParm sign = new SignParm();
Console.WriteLine($"signature: page {sign.numPage} at {sign.posX},{sign.posY}, signer '{sign.signerName}'");
