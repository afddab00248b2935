// Jobs 8 and 11-22: the settings, table, chart, list, gauge and sky-file jobs of the main window.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Dbasic.EnhancedControls;
using Xunit;

namespace Suisei.Tests
{
    /// <summary>
    /// Tests of the main-window views, all run with the Tokyo settings. The helpers read the comet
    /// table and the shared list box, reach private fields of the program object B, and temporarily
    /// add a comet to suisei.csv.
    /// </summary>
    public class ViewTests
    {
        private static string[] Comets()
        {
            // Comet names in file order, skipping the header and blank lines, so index i here
            // matches row i of the comet table.
            return File.ReadAllLines(Path.Combine(Session.Dir, "suisei.csv")).Skip(1).Where(l => l != "").Select(l => l.Split(',')[0]).ToArray();
        }

        private static string[] Lines(Session x)
        {
            // The ephemeris and the element views both fill this one list box.
            return x.Control<CEnhancedListBox>("__main_lstephem").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        private static System.Reflection.FieldInfo Field(Session x, string name)
        {
            // Private instance field of B by name. The tests read it as an invariant-culture
            // number string or set it to one.
            return x.B.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        }

        private static void Select(Session x, int row)
        {
            // The selection view is opened first, and moving its cursor makes that row's comet the
            // current one.
            x.Control<MenuItem>("__main_mnuselectcomet").PerformClick();
            x.Control<CEnhancedTable>("__main_tblobj").CurrentCell = new DataGridCell(row, 0);
        }

        /// <summary>
        /// Runs the steps with a far comet added to the table: 100 AU out, at perihelion now, 0.8°
        /// south of the ecliptic at longitude 270°, so it stands near the galactic centre all year.
        /// </summary>
        private static void WithFarComet(Action<Session> steps)
        {
            // The whole table text is kept so the finally block can restore it, even when a step
            // fails, and later tests see the original comets.
            string path = Path.Combine(Session.Dir, "suisei.csv"), table = File.ReadAllText(path);
            // OLE Automation dates count days from midnight of 30 Dec 1899, whose Julian date is
            // 2415018.5, so the sum is the Julian date of now.
            string now = (DateTime.UtcNow.ToOADate() + 2415018.5).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Appended as the last row, so Select below picks it at index Comets().Length - 1.
            File.AppendAllText(path, "99P/Far," + now + ",100.0,0.5,0.8,0.0,270.0,10.0,10.0,now," + now + ",test\r\n");
            try
            {
                Session.Run(StartTests.Tokyo, x =>
                {
                    Select(x, Comets().Length - 1);
                    steps(x);
                });
            }
            finally
            {
                File.WriteAllText(path, table);
            }
        }

        [Fact]
        public void SettingsPickACityAndApplyItOnClose()
        {
            Session.Run(StartTests.Tokyo, x =>
            {
                x.Control<MenuItem>("__main_mnusetting").PerformClick();
                var cities = x.Control<CEnhancedTable>("__main_tblcity");
                Assert.True(x.Control<CEnhancedForm>("__main_frmsetting").Visible);
                Assert.Equal(File.ReadAllLines(Path.Combine(Session.Dir, "citylist.csv")).Length - 1, cities.dataTable.Rows.Count);
                // Only the first two city columns are shown, 100 wide; the other three have width
                // 0.
                Assert.Equal(new[] { 100, 100, 0, 0, 0 }, cities.TableStyles[0].GridColumnStyles.Cast<DataGridColumnStyle>().Select(c => c.Width));
                int honolulu = cities.dataTable.Rows.Cast<System.Data.DataRow>().ToList().FindIndex(r => (string) r[0] == "Honolulu");
                cities.CurrentCell = new DataGridCell(honolulu, 0);
                // Raising OnClick on the select button copies Honolulu's longitude, latitude and
                // zone -10 into the boxes.
                x.Raise(x.Control<CEnhancedImageButton>("__main_imgbuttselectcity"), "OnClick", EventArgs.Empty);
                Assert.Equal("-157.858", x.Control<CEnhancedTextBox>("__main_txtlong").Text);
                Assert.Equal("21.307", x.Control<CEnhancedTextBox>("__main_txtlat").Text);
                Assert.Equal("-10", x.Control<CEnhancedTextBox>("__main_txtzt").Text);
                string azimuth = x.Control<CEnhancedImageButton>("__main_imgbuttaz").Text;
                x.Control<CEnhancedForm>("__main_frmsetting").Close();
                Assert.False(x.Control<CEnhancedForm>("__main_frmsetting").Visible);
                // Closing the settings applies the new place, so the azimuth text must differ from
                // the Tokyo one.
                Assert.NotEqual(azimuth, x.Control<CEnhancedImageButton>("__main_imgbuttaz").Text);
                string zone = Environment.GetEnvironmentVariable("TZ");
                // The zone button must read the local offset, set here through TZ to +5.5 hours.
                // The cached zone is cleared before and after, and TZ is restored in finally, so
                // later tests see the original zone.
                Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
                TimeZoneInfo.ClearCachedData();
                try
                {
                    x.Call("__main_buttgetzt_click");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("TZ", zone);
                    TimeZoneInfo.ClearCachedData();
                }
                Assert.Equal("5.5", x.Control<CEnhancedTextBox>("__main_txtzt").Text);
                x.Control<MenuItem>("__main_mnusetting").PerformClick();
                Assert.True(x.Control<CEnhancedForm>("__main_frmsetting").Visible);
            });
        }

        [Fact]
        public void SelectedCometBecomesCurrentEverywhere()
        {
            Session.Run(StartTests.Tokyo, x =>
            {
                // Row 3 must then be current in the main heading, the selection view, the
                // ephemeris and the forecast.
                Select(x, 3);
                string name = Comets()[3];
                Assert.Equal(Comets().Length, x.Control<CEnhancedTable>("__main_tblobj").dataTable.Rows.Count);
                Assert.Equal(name, x.Control<CEnhancedImageButton>("__main_imgbuttmainhead").Text);
                Assert.Equal(name, x.Control<CEnhancedImageButton>("__main_imgbuttselect").Text);
                x.Control<MenuItem>("__main_mnuephem").PerformClick();
                Assert.Equal(name, x.Control<CEnhancedImageButton>("__main_imgbuttephem").Text);
                x.Control<MenuItem>("__main_mnuforecast").PerformClick();
                Assert.Equal(name, x.Control<CEnhancedImageButton>("__main_imgbuttforecast").Text);
            });
        }

        [Fact]
        public void ChartsShowSiderealTimeAndClosingRestartsTheMainTimers()
        {
            Session.Run(StartTests.Tokyo, x =>
            {
                Select(x, Array.FindIndex(Comets(), c => c.StartsWith("C/1995 O1")));
                // Clicking the heading opens the sun-earth chart, which starts the sidereal timer
                // and stops the compass timer. Closing it reverses both and leaves the clock timer
                // on.
                x.Raise(x.Control<CEnhancedImageButton>("__main_imgbuttmainhead"), "OnClick", EventArgs.Empty);
                Assert.True(x.Control<CEnhancedForm>("__main_frmsunearth").Visible);
                Assert.True(x.Control<Timer>("__main_timersid").Enabled);
                Assert.False(x.Control<Timer>("__main_timercomp").Enabled);
                Assert.Matches(@"^Sidereal time: \d\d:\d\d:\d\d$", x.Control<CEnhancedImageButton>("__main_imgbuttsid").Text);
                // For this comet the coordinates read east or west, then a south value of 80 to 89
                // degrees.
                Assert.Matches(@"^[EW] \d+°\d\d'\d\d""   S 8\d°\d\d'\d\d""$", x.Control<CEnhancedImageButton>("__main_imgbuttcoords").Text);
                x.Control<CEnhancedForm>("__main_frmsunearth").Close();
                Assert.False(x.Control<Timer>("__main_timersid").Enabled);
                Assert.True(x.Control<Timer>("__main_timercomp").Enabled);
                Assert.True(x.Control<Timer>("__main_timerclocks").Enabled);
            });
        }

        [Fact]
        public void OrbitViewShowsTheComet()
        {
            Session.Run(StartTests.Tokyo, x =>
            {
                x.Control<MenuItem>("__main_mnuplotorbit").PerformClick();
                Assert.True(x.Control<CEnhancedForm>("__main_frmorbit").Visible);
                // Without a selection the orbit view shows the first comet.
                Assert.Equal(Comets()[0], x.Control<CEnhancedImageButton>("__main_buttcomorb").Text);
            });
        }

        [Fact]
        public void EphemeridesToggleWithTheElements()
        {
            Session.Run(StartTests.Tokyo, x =>
            {
                x.Control<MenuItem>("__main_mnuephem").PerformClick();
                string[] ephemeris = Lines(x);
                foreach (string label in new[] { "Right Ascension", "Declination", "Heliocentric Longitude", "Ecliptic Latitude", "Galactic Longitude", "Elongation", "Distance Earth", "Distance Sun", "Light time", "Visual Magnitude" })
                {
                    // Each label begins a line as a space, the label and a colon.
                    Assert.Contains(ephemeris, l => l.StartsWith(" " + label + ": "));
                }
                // The Sun, Earth and comet close a triangle: the Earth-Sun side it gives is 1 AU.
                Func<string, double> value = label => double.Parse(ephemeris.Single(l => l.StartsWith(" " + label)).Split(':')[1].Trim().Split(' ')[0].TrimEnd('°'));
                double earth = value("Distance Earth"), sun = value("Distance Sun"), elongation = value("Elongation") * Math.PI / 180;
                // With Earth distance d, Sun distance r and elongation E, the law of cosines r² =
                // R² + d² − 2Rd·cos E gives the Earth-Sun side R = d·cos E ± √(r² − d²·sin² E).
                // One root must lie within 0.02 of 1.
                double root = Math.Sqrt(sun * sun - Math.Pow(earth * Math.Sin(elongation), 2));
                Assert.Contains(new[] { earth * Math.Cos(elongation) + root, earth * Math.Cos(elongation) - root }, r => Math.Abs(r - 1) < 0.02);
                // The first press switches to the orbital elements; the second brings back an
                // ephemeris with the same number of lines.
                x.Raise(x.Control<CEnhancedImageButton>("__main_butttoggledata"), "OnClick", EventArgs.Empty);
                Assert.Contains(Lines(x), l => l.StartsWith(" Eccentricity: "));
                x.Raise(x.Control<CEnhancedImageButton>("__main_butttoggledata"), "OnClick", EventArgs.Empty);
                Assert.Equal(ephemeris.Length, Lines(x).Length);
            });
        }

        [Fact]
        public void GalacticLongitudeNearTheGalacticCentreLiesBelow360()
        {
            WithFarComet(x =>
            {
                x.Control<MenuItem>("__main_mnuephem").PerformClick();
                // The far comet lies near the galactic centre, so its galactic longitude is 0 to 9
                // degrees. A value at or past 360 does not match the two-digit pattern starting
                // with 0.
                Assert.Matches(@"^ Galactic Longitude: 0\d°", Lines(x).Single(l => l.StartsWith(" Galactic Longitude")));
            });
        }

        [Fact]
        public void KeplersEquationConvergesForAnEccentricityNearOne()
        {
            Session.Run(StartTests.Tokyo, x =>
            {
                // Mean anomaly 0.0059568 and eccentricity 0.99918 go in as strings. The returned E
                // must satisfy Kepler's equation M = E − e·sin E to within 1E-5.
                double anomaly = double.Parse(x.Call("__main_keplerorbitcomet", "0.0059568", "0.99918"), System.Globalization.CultureInfo.InvariantCulture);
                Assert.InRange(anomaly - 0.99918 * Math.Sin(anomaly), 0.0059568 - 1E-5, 0.0059568 + 1E-5);
            });
        }

        [Fact]
        public void ElementsOfAClosedOrbitGivePeriodAndOrbitSize()
        {
            Session s = Session.Run(StartTests.Tokyo, x =>
            {
                Select(x, Array.IndexOf(Comets(), "1P/Halley"));
                x.Control<MenuItem>("__main_mnuelements").PerformClick();
                string[] lines = Lines(x);
                Assert.Contains(" Orbit: Periodic", lines);
                // These agree by Kepler's third law: a = 75.30483^(2/3) ≈ 17.8327 AU, and the
                // aphelion 2a − q = 35.6653 − 0.585980 ≈ 35.0793.
                Assert.Contains(" Period: 75.30483 years", lines);
                Assert.Contains(" Next Passage: 2061/05/31", lines);
                // Selecting the line that ends in more... opens a box with the perihelion and
                // aphelion distances.
                x.Control<CEnhancedListBox>("__main_lstephem").SelectedIndex = Array.FindIndex(lines, l => l.EndsWith("more..."));
            });
            Assert.StartsWith("Perihelion distance: 0.585980\r\nAphelion distance: 35.079267", s.Boxes.Single());
        }

        [Fact]
        public void ElementsOfAHyperbolicCometHaveNoPeriod()
        {
            Session s = Session.Run(StartTests.Tokyo, x =>
            {
                Select(x, Array.FindIndex(Comets(), c => c.StartsWith("C/2023 A3")));
                x.Control<MenuItem>("__main_mnuelements").PerformClick();
                string[] lines = Lines(x);
                Assert.Contains(" Orbit: Hyperbolic", lines);
                Assert.DoesNotContain(lines, l => l.StartsWith(" Period") || l.EndsWith("more..."));
                // For a hyperbolic orbit, selecting a line opens no box.
                x.Control<CEnhancedListBox>("__main_lstephem").SelectedIndex = Array.FindIndex(lines, l => l.StartsWith(" Perihelion distance"));
            });
            Assert.Empty(s.Boxes);
        }

        [Fact]
        public void ForecastHas31DailyRows()
        {
            Session.Run(StartTests.Tokyo, x =>
            {
                // 13:00 UT is 22:00 in Tokyo, so the forecast starts on that day.
                Field(x, "var__main_jd").SetValue(x.B, (new DateTime(2026, 12, 18, 13, 0, 0).ToOADate() + 2415018.5).ToString(System.Globalization.CultureInfo.InvariantCulture));
                // The forecast is filled from the Julian date set above. Its first row is the
                // local date 12/18, and each row after it is the next day.
                x.Control<MenuItem>("__main_mnuforecast").PerformClick();
                var rows = x.Control<CEnhancedTable>("__main_tblf").dataTable.Rows.Cast<System.Data.DataRow>().ToArray();
                Assert.Equal(31, rows.Length);
                Assert.Equal("12/18", rows[0][0]);
                DateTime first = DateTime.ParseExact((string) rows[0][0], "MM/dd", null);
                for (int i = 0; i < 31; i++)
                {
                    Assert.Equal(first.AddDays(i).ToString("MM/dd"), rows[i][0]);
                    // Right ascension reads as hours, minutes and seconds, and declination carries
                    // a sign and degrees, minutes and seconds.
                    Assert.Matches(@"^\d\dh\d\dm\d\ds$", (string) rows[i][1]);
                    Assert.Matches(@"^[+-]\d\d°\d\d'\d\d""$", (string) rows[i][2]);
                }
                Assert.True(x.Control<Timer>("__main_timercomp").Enabled);
            });
        }

        [Fact]
        public void DescriptionAsksToWaitThenGivesAReadOnlyNote()
        {
            Session s = Session.Run(StartTests.Tokyo, x =>
            {
                x.Control<MenuItem>("__main_mnudescription").PerformClick();
                // The first click only shows the wait notice. After 6.5 seconds the second click
                // fills the note.
                x.Wait(6500);
                x.Control<MenuItem>("__main_mnudescription").PerformClick();
                var text = x.Control<CEnhancedTextBox>("__main_txtdesc");
                Assert.StartsWith("Comet " + Comets()[0] + " is a Periodic comet", text.Text);
                Assert.Contains("can be best observed between", text.Text);
                var key = new KeyPressEventArgs('x');
                // The key press is marked handled, so the note cannot be edited.
                x.Raise(text, "OnKeyPress", key);
                Assert.True(key.Handled);
            });
            Assert.StartsWith("Please allow 5 seconds", s.Boxes.Single());
        }

        [Fact]
        public void GaugesSwitchFromTheMenuAndFromAClick()
        {
            Session.Run(StartTests.Tokyo, x =>
            {
                var odometer = x.Control<MenuItem>("__main_mnuodometer");
                var moon = x.Control<MenuItem>("__main_mnumoon");
                odometer.PerformClick();
                moon.PerformClick();
                Assert.True(odometer.Checked && moon.Checked);
                // Clicks at x 20 and x 200 together clear both gauge checks. A click at x 120,
                // between them, then leaves both off.
                x.Raise(x.B.mainForm, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 50, 0));
                x.Raise(x.B.mainForm, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 200, 50, 0));
                Assert.False(odometer.Checked || moon.Checked);
                x.Raise(x.B.mainForm, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 120, 50, 0));
                Assert.False(odometer.Checked || moon.Checked);
            });
        }

        [Fact]
        public void RiseSetPanelSlidesUpWithItsTextAndDownAgain()
        {
            Session.Run(StartTests.Tokyo, x =>
            {
                var panel = x.Control<CEnhancedPanel>("__main_panriseset");
                // The first click slides the panel up to Top 158 with the rise time, azimuth and
                // current hour angle. A second click returns it to 270.
                x.Raise(x.Control<CEnhancedImageButton>("__main_imgbuttpa"), "OnClick", EventArgs.Empty);
                Assert.Equal(158, panel.Top);
                Assert.Matches(@"Rise: \d\d:\d\d at azimuth \d+°", x.Control<CEnhancedLabel>("__main_labriseset").Text);
                Assert.Contains("Current Hour Angle: ", x.Control<CEnhancedLabel>("__main_labriseset").Text);
                // On the celestial equator cos H = -sin h0 / cos(latitude), and set - rise is 2H - 24 sidereal hours.
                x.B.GetType().GetMethod("__main_riseset", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(x.B, new object[] { "0", "0", "0", "0" });
                // var__main_gb is used as a latitude in radians, and var__main_lst and
                // var__main_lrt as times in hours.
                Func<string, double> value = name => double.Parse((string) Field(x, name).GetValue(x.B), System.Globalization.CultureInfo.InvariantCulture);
                double hours = Math.Acos(-Math.Sin(0.585556 * Math.PI / 180) / Math.Cos(value("var__main_gb"))) * 12 / Math.PI;
                // The factor 0.9972695663 turns sidereal hours into solar hours, and adding 24
                // before % 24 keeps the difference between 0 and 24. The two are compared to four
                // decimal places.
                Assert.Equal((2 * hours - 24) * 0.9972695663 + 24, (value("var__main_lst") - value("var__main_lrt") + 24) % 24, 4);
                x.Raise(x.Control<CEnhancedImageButton>("__main_imgbuttpa"), "OnClick", EventArgs.Empty);
                Assert.Equal(270, panel.Top);
            });
        }

        [Fact]
        public void SkyFilesHoldOnePlacemarkForOneCometOrForEach()
        {
            string dir = Path.Combine(Session.Dir, "gsky");
            Session s = Session.Run(StartTests.Tokyo, x =>
            {
                // The first menu writes a KML file for the current comet, named without its
                // slashes, and the second writes one file for all comets. Afterwards the heading
                // still shows the first comet.
                x.Control<MenuItem>("__main_mnucurrent").PerformClick();
                x.Control<MenuItem>("__main_mnuoverlay").PerformClick();
                Assert.Equal(Comets()[0], x.Control<CEnhancedImageButton>("__main_imgbuttmainhead").Text);
            });
            XNamespace kml = "http://earth.google.com/kml/2.2";
            var one = XDocument.Load(Path.Combine(dir, Comets()[0].Replace("/", "") + ".kml")).Descendants(kml + "Placemark");
            Assert.Equal(new[] { Comets()[0] }, one.Select(p => (string) p.Element(kml + "name")));
            var all = XDocument.Load(Path.Combine(dir, "comets.kml")).Descendants(kml + "Placemark");
            // comets.kml has one placemark per comet, in table order.
            Assert.Equal(Comets(), all.Select(p => (string) p.Element(kml + "name")));
            Assert.Equal(new[] { "Google Sky KML file saved for " + Comets()[0] + ".", "Google Sky overlay saved for all comets." }, s.Boxes);
        }

        [Fact]
        public void SkyOverlayOfNoCometsOrIntoAMissingFolderLeavesTheWindowWorking()
        {
            string dir = Path.Combine(Session.Dir, "gsky"), away = dir + ".away";
            Session s = Session.Run(StartTests.Tokyo, x =>
            {
                // With no rows the overlay holds no placemarks. Moving gsky away then makes the
                // next write fail.
                x.Control<CEnhancedTable>("__main_tblobj").dataTable.Rows.Clear();
                x.Control<MenuItem>("__main_mnuoverlay").PerformClick();
                Assert.Empty(XDocument.Load(Path.Combine(dir, "comets.kml")).Descendants(XName.Get("Placemark", "http://earth.google.com/kml/2.2")));
                Directory.Move(dir, away);
                try
                {
                    x.Control<MenuItem>("__main_mnuoverlay").PerformClick();
                }
                finally
                {
                    Directory.Move(away, dir);
                }
                // After the failure the window stays usable: the form is enabled, both timers run
                // and the progress label is hidden. The error box names __main_generategsky.
                Assert.True(x.Control<CEnhancedForm>("__main_frmmain").Enabled);
                Assert.True(x.Control<Timer>("__main_timercomp").Enabled && x.Control<Timer>("__main_timerclocks").Enabled);
                Assert.False(x.Control<CEnhancedLabel>("__main_prgbar").Visible);
            });
            Assert.StartsWith("An error occurred on sub __main_generategsky", s.Boxes.Last());
        }

        [Fact]
        public void SkyFileKeepsTheMinusSignOfALatitudeJustBelowZero()
        {
            WithFarComet(x => x.Control<MenuItem>("__main_mnucurrent").PerformClick());
            // 0.8° south is -00°48'. Its whole-degree part is zero, yet the file must keep the
            // minus sign.
            Assert.Contains("Heliocentric Latitude: -00°4", File.ReadAllText(Path.Combine(Session.Dir, "gsky", "99PFar.kml")));
        }
    }
}
