// Jobs 5, 6, 7 and 10: help and setup download in the browser stand-in, the online update and
// the sky image through the web stand-in on a free loopback port, and both offline.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace Suisei.Tests
{
    public class HostTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the listener take any free loopback port. The test reads the actual number
        /// back through Port once the server has started.
        /// </summary>
        private readonly StandIn.WebServer server = new StandIn.WebServer(0);
        private readonly string table = File.ReadAllText(Path.Combine(Session.Dir, "suisei.csv"));

        public HostTests()
        {
            this.server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", this.server.Port);
            // This removes an image left by an earlier test, so SkyImageOfflineSaysSo can check
            // that no image gets written.
            File.Delete(Path.Combine(Session.Dir, "comet.gif"));
        }

        public void Dispose()
        {
            this.server.Stop();
            // The online-update test overwrites suisei.csv with the served comets.csv. Writing
            // back the text read by the field initializer keeps later tests on the original table.
            File.WriteAllText(Path.Combine(Session.Dir, "suisei.csv"), this.table);
        }

        [Fact]
        public void HelpAndSetupOpenInTheBrowser()
        {
            string log = Path.Combine(Session.Dir, "opened.log");
            File.Delete(log);
            Session.Run(StartTests.Tokyo, x =>
            {
                x.Control<MenuItem>("__main_mnuhelp").PerformClick();
                WaitForLines(x, log, 1);
                x.Control<MenuItem>("__main_mnuupdate").PerformClick();
                WaitForLines(x, log, 2);
            });
            // Help opens the local suisei.htm first and update opens the setup URL second, one log
            // line each. The local path is Dir with any trailing '/' trimmed, then a backslash.
            Assert.Equal(new[] { Session.Dir.TrimEnd('/') + "\\suisei.htm", "http://downloads.example/suisei/suisei_desktop_setup.exe" }, File.ReadAllLines(log));
        }

        [Fact]
        public void OnlineUpdateReplacesAndReloadsTheTable()
        {
            string[] served = File.ReadAllLines(Path.Combine(Session.Dir, "comets.csv"));
            Session s = Session.Run(StartTests.Tokyo, x =>
            {
                x.Control<MenuItem>("__main_mnudataupdate").PerformClick();
                // The served file starts with a header line, so N lines make N-1 rows; for
                // example, 5 lines give 4 rows.
                Assert.Equal(served.Length - 1, x.Control<CEnhancedTable>("__main_tblobj").dataTable.Rows.Count);
                Assert.Equal("update complete!", x.Control<CEnhancedLabel>("__main_labupdate").Text);
                Assert.False(x.Control<CEnhancedPanel>("__main_panupdate").Visible);
                // The heading button shows the first field of the first data row, served[1].
                Assert.Equal(served[1].Split(',')[0], x.Control<CEnhancedImageButton>("__main_imgbuttmainhead").Text);
            });
            Assert.Equal(served, File.ReadAllLines(Path.Combine(Session.Dir, "suisei.csv")));
            Assert.Empty(s.Boxes);
        }

        [Fact]
        public void OnlineUpdateOfflineFailsAndKeepsTheTable()
        {
            this.server.Stop();
            Session s = Session.Run(StartTests.Tokyo, x =>
            {
                int rows = x.Control<CEnhancedTable>("__main_tblobj").dataTable.Rows.Count;
                x.Control<MenuItem>("__main_mnudataupdate").PerformClick();
                Assert.Equal("Update failed.", x.Control<CEnhancedLabel>("__main_labupdate").Text);
                Assert.Equal(rows, x.Control<CEnhancedTable>("__main_tblobj").dataTable.Rows.Count);
                // After the failed update, choosing a comet must raise no further box, because
                // Boxes must then hold only the one connection error.
                x.Control<MenuItem>("__main_mnuselectcomet").PerformClick();
                x.Control<CEnhancedTable>("__main_tblobj").CurrentCell = new DataGridCell(1, 0);
            });
            Assert.Equal(new[] { "Connection error or device is offline." }, s.Boxes);
            Assert.Equal(this.table, File.ReadAllText(Path.Combine(Session.Dir, "suisei.csv")));
        }

        [Fact]
        public void SkyImageIsFetchedAndDrawnWithItsPosition()
        {
            string image = Path.Combine(Session.Dir, "comet.gif");
            // A 2000-pixel PNG saved under the name comet.gif plays an older image. The final
            // width of 240 then shows that the served GIF replaced it.
            using (var older = new System.Drawing.Bitmap(2000, 2000))
            {
                older.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            }
            Session s = Session.Run(StartTests.Tokyo, x =>
            {
                x.Control<MenuItem>("__main_mnudss").PerformClick();
                Assert.Equal(Comets0() + " Position", x.Control<CEnhancedImageButton>("__main_buttcometpos").Text);
                // Raise calls the button's protected OnClick, as a user's tap would.
                x.Raise(x.Control<CEnhancedImageButton>("__main_butgetdss"), "OnClick", EventArgs.Empty);
                Assert.Matches(@"^RA \d\dh\d\dm\d\ds  Dec [+-]\d\d°\d\d'\d\d""$", x.Control<CEnhancedImageButton>("__main_buttrade").Text);
            });
            using (var gif = System.Drawing.Image.FromFile(image))
            {
                Assert.Equal(240, gif.Width);
            }
            // A GIF ends with the trailer byte 0x3B, so this checks that the file was written out
            // to its end.
            Assert.Equal(0x3B, File.ReadAllBytes(image).Last());
            Assert.Empty(s.Boxes);
        }

        [Fact]
        public void SkyImageOfflineSaysSo()
        {
            this.server.Stop();
            Session s = Session.Run(StartTests.Tokyo, x =>
            {
                x.Control<MenuItem>("__main_mnudss").PerformClick();
                x.Raise(x.Control<CEnhancedImageButton>("__main_butgetdss"), "OnClick", EventArgs.Empty);
            });
            Assert.Equal(new[] { "Connection error or device is offline." }, s.Boxes);
            // The constructor deleted comet.gif, so its absence shows that the failed fetch wrote
            // nothing.
            Assert.False(File.Exists(Path.Combine(Session.Dir, "comet.gif")));
        }

        private static void WaitForLines(Session x, string log, int count)
        {
            // The loop waits at most 100 times 100 ms, about ten seconds, and stops once the log
            // has at least count lines. On timeout it returns quietly, and the caller's Assert
            // reports the failure.
            for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllLines(log).Length >= count); i++)
            {
                // Wait keeps pumping the message loop, so the program and the box watcher go on
                // running while the test polls.
                x.Wait(100);
            }
        }

        private static string Comets0()
        {
            // Index 1 skips the header line, giving the first comet's name from the current
            // suisei.csv.
            return File.ReadAllLines(Path.Combine(Session.Dir, "suisei.csv"))[1].Split(',')[0];
        }
    }
}
