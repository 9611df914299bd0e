/*
 * Checks MonitorUtils against monitor layouts written into the USER32_MONITORS environment
 * variable, then checks a new SignParm's defaults. A layout lists monitors separated by
 * semicolons, each as four comma-separated numbers with an optional second group after a colon.
 * The asserted handles match each monitor's 1-based position in that list.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Xunit;

namespace GalsaDex.Tests
{
    // One class, so that no two tests change USER32_MONITORS at once.
    public class MonitorUtilsTests
    {
        const string TwoMonitors = "0,0,1920,1080:0,0,1920,1040;1920,0,3200,1024:1920,30,3200,1024";
        const string OneMonitor = "0,0,1920,1080";

        // The runtime's Environment.SetEnvironmentVariable does not reach the stand-in's getenv.
        [DllImport("libc", EntryPoint = "setenv")]
        static extern int SetEnv(string name, string value, int overwrite);

        /// <summary>
        /// Passing 1 overwrites any earlier layout, so each test sets its own before calling
        /// MonitorUtils.
        /// </summary>
        static void UseMonitors(string monitors) => SetEnv("USER32_MONITORS", monitors, 1);

        [Fact]
        public void CountsTheMonitors()
        {
            UseMonitors(TwoMonitors);
            Assert.Equal(2, MonitorUtils.CountMonitors());
        }

        [Fact]
        public void FindsThePrimaryWhenItIsNotListedFirst()
        {
            // The second entry starts at 0,0, and the expected primary is handle 2 rather than the
            // first one listed.
            UseMonitors("1920,0,3200,1024;0,0,1920,1080");
            Assert.Equal((IntPtr)2, MonitorUtils.GetPrimaryMonitorHandle());
        }

        [Fact]
        public void SecondaryIsTheFirstNonPrimary()
        {
            UseMonitors(TwoMonitors);
            Assert.Equal((IntPtr)2, MonitorUtils.GetSecondaryMonitorHandle());
            // The primary is the second entry here, so the expected secondary is handle 1, the
            // earliest non-primary, not handle 3.
            UseMonitors("1920,0,3200,1024;0,0,1920,1080;-1280,0,0,1024");
            Assert.Equal((IntPtr)1, MonitorUtils.GetSecondaryMonitorHandle());
        }

        [Fact]
        public void NoSecondaryAndNoMoveWithOneMonitor()
        {
            // Two monitors are set first, so the later zero result comes only from switching to a
            // single monitor.
            UseMonitors(TwoMonitors);
            Assert.NotEqual(IntPtr.Zero, MonitorUtils.GetSecondaryMonitorHandle());
            UseMonitors(OneMonitor);
            Assert.Equal(IntPtr.Zero, MonitorUtils.GetSecondaryMonitorHandle());
            Assert.False(MonitorUtils.MoveWindowToSecondaryMonitor(Process.GetCurrentProcess().MainWindowHandle));
        }

        [Fact]
        public void MainWindowIsOnTheMonitorItWasMovedTo()
        {
            UseMonitors("-1280,0,0,1024;0,0,1920,1080");
            Assert.True(MonitorUtils.MoveWindowToSecondaryMonitor(Process.GetCurrentProcess().MainWindowHandle));
            // Handle 1 is the non-primary monitor left of the origin, where the move put the
            // window.
            Assert.Equal((IntPtr)1, MonitorUtils.GetMainWindowMonitorHandle());
            UseMonitors(TwoMonitors);
            Assert.True(MonitorUtils.MoveWindowToSecondaryMonitor(Process.GetCurrentProcess().MainWindowHandle));
            Assert.Equal((IntPtr)2, MonitorUtils.GetMainWindowMonitorHandle());
        }

        [Fact]
        public void NewSignParmPlacesTheSignatureAtTheStart()
        {
            SignParm sign = new SignParm();
            Assert.Equal((0, 0, 0, ""), (sign.numPage, sign.posX, sign.posY, sign.signerName));
        }
    }
}
