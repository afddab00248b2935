// Jobs 1-4, 9 and 23: start and main screen, registration, about, exit, device-only handlers.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace Suisei.Tests
{
    /// <summary>
    /// Each test starts the program through Session.Run with an ini text and a list of steps, then
    /// checks the controls, the message texts collected in Boxes, and the files written under
    /// Session.Dir.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Ini text for a session at Tokyo. The first line is the longitude that the longitude box
        /// shows. The exit-with-No test expects suisei.ini to equal this text unchanged after the
        /// run.
        /// </summary>
        public const string Tokyo = "139.69\n35.69\n9\n3\n40\n0\n";

        [Fact]
        public void StartShowsTheFirstCometWithClockCompassAndCountdowns()
        {
            // Kept outside the lambda so both snapshots of the three countdowns can be checked
            // after Run returns.
            string[] before = null, after = null;
            Session s = Session.Run(Tokyo, x =>
            {
                string[] names = { "__main_imgbuttnextrise", "__main_imgbuttnextset", "__main_imgbuttnexttransit" };
                before = names.Select(n => x.Control<CEnhancedImageButton>(n).Text).ToArray();
                // 2.2 seconds spans at least one whole-second boundary, so countdowns shown as
                // hh:mm:ss must have changed by the second snapshot.
                x.Wait(2200);
                after = names.Select(n => x.Control<CEnhancedImageButton>(n).Text).ToArray();
                // Row 0 of suisei.csv is a header, so the first field of row 1 is the first
                // comet's name, which the main heading must show at start.
                string first = File.ReadAllLines(Path.Combine(Session.Dir, "suisei.csv"))[1].Split(',')[0];
                Assert.Equal(first, x.Control<CEnhancedImageButton>("__main_imgbuttmainhead").Text);
                // Azimuth and altitude are whole degrees or one decimal place, with an optional
                // minus sign.
                Assert.Matches(@"^Azm -?\d+(\.\d)?°$", x.Control<CEnhancedImageButton>("__main_imgbuttaz").Text);
                Assert.Matches(@"^Alt -?\d+(\.\d)?°$", x.Control<CEnhancedImageButton>("__main_imgbuttalt").Text);
                Assert.Equal("139.69", x.Control<CEnhancedTextBox>("__main_txtlong").Text);
                Assert.False(x.Control<CEnhancedForm>("__main_frmsetting").Visible);
                Assert.True(x.B.mainForm.Visible);
            });
            Assert.All(after, t => Assert.Matches(@"^\d\d:\d\d:\d\d$", t));
            Assert.NotEqual(before, after);
            // A normal start shows no message box at all.
            Assert.Empty(s.Boxes);
        }

        [Fact]
        public void FirstRunOpensTheSettingsWithDefaults()
        {
            // A null ini text stands for a first run, which must open the settings form with
            // latitude 50 and a loaded city table.
            Session.Run(null, x =>
            {
                Assert.True(x.Control<CEnhancedForm>("__main_frmsetting").Visible);
                Assert.Equal("50", x.Control<CEnhancedTextBox>("__main_txtlat").Text);
                Assert.True(x.Control<CEnhancedTable>("__main_tblcity").dataTable.Rows.Count > 1);
            });
        }

        [Fact]
        public void CountdownTextWrapsAtOneDay()
        {
            Session.Run(Tokyo, x =>
            {
                // 1.5 hours gives 01:30:00, and exactly 24 hours wraps to 00:00:00 rather than
                // 24:00:00.
                Assert.Equal("01:30:00", x.Call("__main_hours2hhmmss", "1.5"));
                Assert.Equal("00:00:00", x.Call("__main_hours2hhmmss", "24"));
            });
        }

        [Fact]
        public void UnregisteredProgramRemindsEachMinute()
        {
            Session s = Session.Run(Tokyo, x =>
            {
                var timer = x.Control<Timer>("__main_timerreg");
                Assert.True(timer.Enabled);
                Assert.Equal(60000, timer.Interval);
                // Firing the tick by hand shows the reminder and must leave the one-minute timer
                // enabled, so the reminder repeats.
                x.Call("__main_timerreg_tick");
                Assert.True(timer.Enabled);
            });
            Assert.Contains(s.Boxes, b => b.StartsWith("Please register Suisei."));
        }

        [Theory]
        [InlineData("not-the-key", true)]
        [InlineData("", false)]
        public void RegistrationRefusesAWrongKeyAndIgnoresAnEmptyOne(string typed, bool complains)
        {
            Session s = Session.Run(Tokyo, x =>
            {
                // Typed is the answer to the registration input, which is recorded in Boxes as
                // input:Registration before any other message.
                x.Typed = typed;
                x.Control<MenuItem>("__main_mnuregister").PerformClick();
                // After a wrong or empty key, both the menu item and the reminder timer stay
                // enabled, so the program is still unregistered.
                Assert.True(x.Control<MenuItem>("__main_mnuregister").Enabled);
                Assert.True(x.Control<Timer>("__main_timerreg").Enabled);
            });
            Assert.Equal("input:Registration", s.Boxes[0]);
            // Only the wrong key produces the complaint; the empty key is dropped without one.
            Assert.Equal(complains, s.Boxes.Contains("Wrong registration key!"));
        }

        [Fact]
        public void AboutShowsItsTextAndPicture()
        {
            Session.Run(Tokyo, x =>
            {
                x.Control<MenuItem>("__main_mnuabout").PerformClick();
                Assert.True(x.Control<CEnhancedForm>("__main_frmabout").Visible);
                Assert.StartsWith("Suisei for Windows", x.Control<CEnhancedLabel>("__main_lababout").Text);
                Assert.Contains(".NET Ver ", x.Control<CEnhancedLabel>("__main_lababout").Text);
            });
        }

        [Fact]
        public void ExitAsksAndNoKeepsTheProgramOpen()
        {
            Session s = Session.Run(Tokyo, x =>
            {
                // The queued No answers the close question, and the main form must stay visible.
                x.Answers.Enqueue(DialogResult.No);
                x.Control<MenuItem>("__main_mnuexit").PerformClick();
                Assert.True(x.B.mainForm.Visible);
            });
            // The question is the only box, and suisei.ini is left exactly as the session wrote
            // it.
            Assert.Equal(new[] { "Sure to close Suisei?" }, s.Boxes);
            Assert.Equal(Tokyo, File.ReadAllText(Path.Combine(Session.Dir, "suisei.ini")));
        }

        [Fact]
        public void ExitWithYesSavesSettingsAndPathAndEnds()
        {
            Session s = Session.Run(Tokyo, x =>
            {
                // The latitude is changed and the settings close handler is run first, so the
                // saved ini must carry 35.5.
                x.Control<CEnhancedTextBox>("__main_txtlat").Text = "35.5";
                x.Call("__main_frmsetting_close");
                // The Yes is queued before Close, so the close question is answered and the form
                // ends disposed.
                x.Answers.Enqueue(DialogResult.Yes);
                x.B.mainForm.Close();
                Assert.True(x.B.mainForm.IsDisposed);
            });
            string[] ini = File.ReadAllLines(Path.Combine(Session.Dir, "suisei.ini"));
            // The saved ini has 26 lines: the first three and the sixth are checked, holding the
            // longitude, the new latitude and the values 9 and 0 from the Tokyo text.
            Assert.Equal(26, ini.Length);
            Assert.Equal(new[] { "139.69", "35.5", "9", "0" }, ini.Take(3).Concat(ini.Skip(5).Take(1)));
            // Exiting also stores the path of suisei.exe in b4pdir under this current-user
            // registry key.
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\ZalroVia\Suisei"))
            {
                Assert.Equal(s.B.b4pdir + "\\suisei.exe", key.GetValue("Path"));
            }
        }

        [Fact]
        public void DeviceOnlyHandlersRunAgainstTheStandIn()
        {
            Session.Run(Tokyo, x =>
            {
                // The system menu is disabled here, but the backlight, minimize and notify-icon
                // handlers must still run. Each backlight call flips its check mark, and the icon
                // click leaves the main form visible.
                Assert.False(x.Control<MenuItem>("__main_mnusystem").Enabled);
                x.Call("__main_mnubacklight_click");
                Assert.True(x.Control<MenuItem>("__main_mnubacklight").Checked);
                x.Call("__main_mnubacklight_click");
                Assert.False(x.Control<MenuItem>("__main_mnubacklight").Checked);
                x.Call("__main_mnuminimize_click");
                x.Call("__main_ni_click");
                Assert.True(x.B.mainForm.Visible);
            });
        }
    }
}
