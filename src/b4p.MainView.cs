/*
 * Drives the main comet view. Timers show the registration reminder and refresh the clocks and
 * next rise/set times. Choosing a table row loads a comet and redraws; the drawing routine
 * recomputes the comet, works out rates from the previous distances, and paints the compass,
 * horizon strip and meridian-altitude gauge. A second routine turns the same shared fields into an
 * English note on the orbit and the best observing latitudes, and small helpers wrap angles and
 * format right ascension. All numeric state is kept in shared string fields parsed with cul, where
 * an empty string reads as zero. Every handler returns an empty string and, on any exception,
 * passes it to ShowError with its own name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dbasic
{
	public partial class b4p
	{
		/// <summary>
		/// Shows the registration reminder each time the timer fires.
		/// </summary>
		private string __main_timerreg_tick() {
			try {
				// The timer is stopped while the modal message box is open, so further ticks
				// cannot queue more boxes behind it; it is restarted once the user closes the box.
				__main_timerreg.Enabled = false;
				MessageBox.Show("Please register Suisei.\r\nhttp://www.cometsoft.example/pocket/suisei.html", " Unregistered Software", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				__main_timerreg.Enabled = true;
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_timerreg_tick");
				return "";
			}
		}

		/// <summary>
		/// Runs on every clock tick: it redraws the analog clock and then refreshes the next rise
		/// and set times.
		/// </summary>
		private string __main_timerclocks_tick() {
			try {
				// The analog clock is drawn only while the odometer flag is off; when it is on,
				// the odometer is drawn by __main_drawcompass instead.
				if (!(var__main_odo.ToLower(cul) == "true")) {
					__main_analogclock();
				}
				
				__main_nextriseset();
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_timerclocks_tick");
				return "";
			}
		}

		/// <summary>
		/// Recomputes the comet and repaints every position view from the shared fields, then
		/// stores the new rise and set times.
		/// </summary>
		private string __main_drawcompass() {
			string var__main_needlex;
			string var__main_y;
			string var__main_clr;
			string var__main_x;

			try {
				// Observer longitude and latitude are divided by var__main_rad, turning degrees
				// into the radian units that the other angle fields use.
				var__main_gl = (((var__main_geo_lon == "" ? 0 : double.Parse(var__main_geo_lon, cul)) / (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
				var__main_gb = (((var__main_geo_lat == "" ? 0 : double.Parse(var__main_geo_lat, cul)) / (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
				__main_frmmain.drawImage(__main_frmmain.graphics, Other.GetBitmapFromString(b4pdir + "\\images\\lcdlevel.bmp"), 80, 25, 160, 105);
				__main_frmmain.drawImage(__main_frmmain.graphics, Other.GetBitmapFromString(b4pdir + "\\images\\lcdcomp.bmp"), 160, 25, 240, 105);
				// The Earth and Sun distances are saved before __main_computecomet overwrites
				// them, so the difference taken afterwards gives a rate of change.
				var__main_last_re = (((var__main_re == "" ? 0 : double.Parse(var__main_re, cul)) * (var__main_au == "" ? 0 : double.Parse(var__main_au, cul)))).ToString(cul);
				var__main_last_rp = (((var__main_r_p == "" ? 0 : double.Parse(var__main_r_p, cul)) * (var__main_au == "" ? 0 : double.Parse(var__main_au, cul)))).ToString(cul);
				__main_computecomet();
				// v_e is the change in Earth distance divided by the timer interval in seconds.
				// After a new selection re is "0", so last_re is 0 and this first value is the
				// whole distance divided by the interval.
				var__main_v_e = ((((((var__main_re == "" ? 0 : double.Parse(var__main_re, cul)) * (var__main_au == "" ? 0 : double.Parse(var__main_au, cul))) - (var__main_last_re == "" ? 0 : double.Parse(var__main_last_re, cul)))) / (__main_timercomp.Interval / 1000d))).ToString(cul);
				// x is the azimuth in degrees times two, used as the pixel scroll of the horizon
				// strip; for example, an azimuth of 90° gives x = 180 and draws the strip at 120 -
				// 180 = -60.
				var__main_x = (((var__main_az == "" ? 0 : double.Parse(var__main_az, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) * 2)).ToString(cul);
				// The horizon marker uses one colour when the comet is below the horizon and
				// another when it is above.
				if ((var__main_ho == "" ? 0 : double.Parse(var__main_ho, cul)) < 0) {
					var__main_clr = "-8093052";
				}
				else {
					var__main_clr = "-256";
				}
				
				// With the moon flag set, the compass face is handled by __main_getmoondata;
				// otherwise a needle of length 25 is drawn from the dial centre (200, 65) toward
				// the azimuth.
				if (var__main_moon.ToLower(cul) == "true") {
					__main_getmoondata();
				}
				else {
					__main_frmmain.drawImage(__main_frmmain.graphics, Other.GetBitmapFromString(b4pdir + "\\images\\lcdcomp.bmp"), 160, 25, 240, 105);
					// The needle tip: sine of the azimuth pushes it east of the centre and cosine
					// lifts it north.
					var__main_needlex = ((200 + Math.Sin(var__main_az == "" ? 0 : double.Parse(var__main_az, cul)) * 25)).ToString(cul);
					var__main_y = ((65 - Math.Cos(var__main_az == "" ? 0 : double.Parse(var__main_az, cul)) * 25)).ToString(cul);
					__main_frmmain.line(__main_frmmain.graphics, 200, 65, (int)(var__main_needlex == "" ? 0 : double.Parse(var__main_needlex, cul)), (int)(var__main_y == "" ? 0 : double.Parse(var__main_y, cul)), Color.FromArgb(-1), false, false);
					__main_frmmain.circle(__main_frmmain.graphics, (int)(var__main_needlex == "" ? 0 : double.Parse(var__main_needlex, cul)), (int)(var__main_y == "" ? 0 : double.Parse(var__main_y, cul)), 3, Color.FromArgb(-256), true);
				}
				// A positive latitude (north) uses the field.gif strip; south uses field-s.gif,
				// offset by half a turn (360 px).
				if ((var__main_gb == "" ? 0 : double.Parse(var__main_gb, cul)) > 0) {
					__main_frmmain.drawImage(__main_frmmain.graphics, Other.GetBitmapFromString(b4pdir + "\\images\\field.gif"), (int)(120 - (var__main_x == "" ? 0 : double.Parse(var__main_x, cul))), 155);
					// Extra copies shifted by 720 px (one full 360° turn at 2 px per degree) fill
					// the gap when the strip is scrolled near either end.
					if ((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) < 180) {
						__main_frmmain.drawImage(__main_frmmain.graphics, Other.GetBitmapFromString(b4pdir + "\\images\\field.gif"), (int)(120 - (var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) - 720), 155);
					}
					
					if ((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) > 540) {
						__main_frmmain.drawImage(__main_frmmain.graphics, Other.GetBitmapFromString(b4pdir + "\\images\\field.gif"), (int)(120 - (var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) + 720), 155);
					}
					
				}
				else {
					__main_frmmain.drawImage(__main_frmmain.graphics, Other.GetBitmapFromString(b4pdir + "\\images\\field-s.gif"), (int)(120 - (var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) - 360), 155);
					if ((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) > 270 || (var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) < 450) {
						__main_frmmain.drawImage(__main_frmmain.graphics, Other.GetBitmapFromString(b4pdir + "\\images\\field-s.gif"), (int)(120 - (var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) + 360), 155);
					}
					
				}
				
				// The altitude dot sits on the strip's column 120; each degree of altitude raises
				// it by 0.944 px from y = 240.
				__main_frmmain.circle(__main_frmmain.graphics, 120, (int)(240 - (var__main_ho == "" ? 0 : double.Parse(var__main_ho, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) * 0.944), 2, Color.FromArgb((int)(var__main_clr == "" ? 0 : double.Parse(var__main_clr, cul))), true);
				// me is the meridian altitude in degrees: 90 minus the latitude plus the
				// declination in the north, with the signs reversed in the south.
				if ((var__main_gb == "" ? 0 : double.Parse(var__main_gb, cul)) > 0) {
					var__main_me = ((90 - (var__main_geo_lat == "" ? 0 : double.Parse(var__main_geo_lat, cul)) + (var__main_dez == "" ? 0 : double.Parse(var__main_dez, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
				}
				else {
					var__main_me = ((90 + (var__main_geo_lat == "" ? 0 : double.Parse(var__main_geo_lat, cul)) - (var__main_dez == "" ? 0 : double.Parse(var__main_dez, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
				}
				
				// Values above 90 are folded back, for example 100 becomes 80, so the gauge never
				// goes beyond the zenith.
				if ((var__main_me == "" ? 0 : double.Parse(var__main_me, cul)) > 90) {
					var__main_me = ((180 - (var__main_me == "" ? 0 : double.Parse(var__main_me, cul)))).ToString(cul);
				}
				
				// The gauge bar takes one colour when the azimuth is at least pi (the western
				// half) and another for the eastern half.
				if ((var__main_az == "" ? 0 : double.Parse(var__main_az, cul)) >= (var__main_pi == "" ? 0 : double.Parse(var__main_pi, cul))) {
					var__main_clr = Color.FromArgb(172, 0, 0).ToArgb().ToString(cul);
				}
				else {
					var__main_clr = Color.FromArgb(0, 0, 172).ToArgb().ToString(cul);
				}
				
				// The bar rises 0.556 px per degree of meridian altitude from y = 84, and a short
				// white tick marks its top.
				__main_frmmain.line(__main_frmmain.graphics, 120, 84, 120, (int)(84 - (var__main_me == "" ? 0 : double.Parse(var__main_me, cul)) * 0.556), Color.FromArgb((int)(var__main_clr == "" ? 0 : double.Parse(var__main_clr, cul))), false, false);
				__main_frmmain.line(__main_frmmain.graphics, 110, (int)(85 - (var__main_me == "" ? 0 : double.Parse(var__main_me, cul)) * 0.556), 130, (int)(85 - (var__main_me == "" ? 0 : double.Parse(var__main_me, cul)) * 0.556), Color.FromArgb(-1), false, false);
				// The current altitude dot is drawn on the same scale, and only while the comet is
				// above the horizon.
				if ((var__main_ho == "" ? 0 : double.Parse(var__main_ho, cul)) > 0) {
					__main_frmmain.circle(__main_frmmain.graphics, 120, (int)(85 - (var__main_ho == "" ? 0 : double.Parse(var__main_ho, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) * 0.556), 4, Color.FromArgb(-256), true);
				}
				
				__main_imgbuttaz.Text = "Azm " + (Math.Round((var__main_az == "" ? 0 : double.Parse(var__main_az, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)), 1)).ToString(cul) + '°'.ToString(cul);
				__main_imgbuttalt.Text = "Alt " + (Math.Round((var__main_ho == "" ? 0 : double.Parse(var__main_ho, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)), 1)).ToString(cul) + '°'.ToString(cul);
				// Rise and set come back in var__main_lrt and var__main_lst and are copied at
				// once, since the next call to __main_riseset would overwrite them.
				__main_riseset(var__main_raz, var__main_dez, "0", var__main_geo_alt);
				var__main_rise = var__main_lrt;
				var__main_set = var__main_lst;
				// The odometer is drawn last so that it is painted over the compass area when the
				// flag is on.
				if (var__main_odo.ToLower(cul) == "true") {
					__main_odometer();
				}
				
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_drawcompass");
				return "";
			}
		}
		
		/// <summary>
		/// Brings the main form back into view.
		/// </summary>
		private string __main_ni_click() {
			try {
				__main_frmmain.show();
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_ni_click");
				return "";
			}
		}

		private string __main_mnuhelp_click() {
			try {
				// Opens the local help page with the configured browser program.
				Other.Shell(var__main_browser, b4pdir + "\\suisei.htm");
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_mnuhelp_click");
				return "";
			}
		}

		/// <summary>
		/// The elements are filled in before the form is shown, so it never appears empty.
		/// </summary>
		private string __main_mnuelements_click() {
			try {
				__main_showelements();
				__main_frmephem.show();
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_mnuelements_click");
				return "";
			}
		}

		/// <summary>
		/// The display switches according to var__main_isephem: elements are shown when it is
		/// "true", the ephemeris otherwise.
		/// </summary>
		private string __main_butttoggledata_click() {
			try {
				if (var__main_isephem.ToLower(cul) == "true") {
					__main_showelements();
				}
				else {
					__main_showephem();
				}
				
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_butttoggledata_click");
				return "";
			}
		}

		/// <summary>
		/// Builds the plain-language note from the fields left by the last __main_drawcompass and
		/// returns it.
		/// </summary>
		private string __main_composedescription() {
			string var__main_s;
			string var__main_sunmotion;
			string var__main_earthtrend;
			string var__main_timeword = "";
			string var__main_decdeg;
			string var__main_northlat;
				
			try {
				var__main_s = "Comet " + var__main_cid + " is a " + var__main_cometorbit + " comet with an orbit inclination of " + ((var__main_ic == "" ? 0 : double.Parse(var__main_ic, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul))).ToString("n1", cul) + '°'.ToString(cul) + " to the ecliptic. ";
				// Only an eccentricity below 1 gives a closed orbit, so only then are the period
				// (rounded to 3 decimals) and the next perihelion given.
				if ((var__main_ecc == "" ? 0 : double.Parse(var__main_ecc, cul)) < 1) {
					var__main_s = var__main_s + "It travels around the sun once in " + (Math.Round((var__main_pu == "" ? 0 : double.Parse(var__main_pu, cul)), 3)).ToString(cul) + " years and will reach its closest position (perihelion) again on " + var__main_np + ".\r\n\r\n";
				}
				else {
					var__main_s = var__main_s + "Since its orbit is not periodic it swings around the sun only once.\r\n\r\n";
				}
				
				// v_s is the change in Sun distance since last_rp was saved in __main_drawcompass,
				// divided by 5; its sign sets the "towards/away" wording.
				var__main_v_s = (((var__main_r_p == "" ? 0 : double.Parse(var__main_r_p, cul)) * (var__main_au == "" ? 0 : double.Parse(var__main_au, cul)) - (var__main_last_rp == "" ? 0 : double.Parse(var__main_last_rp, cul))) / 5).ToString(cul);
				var__main_tv = ((Math.Sin((var__main_nn == "" ? 0 : double.Parse(var__main_nn, cul)) / 86400) * (var__main_r_p == "" ? 0 : double.Parse(var__main_r_p, cul)) * (var__main_au == "" ? 0 : double.Parse(var__main_au, cul)))).ToString(cul);
				// The total speed ts is the square root of the sum of the squares of the radial
				// rate v_s and the transverse term tv.
				var__main_ts = (Math.Sqrt((var__main_v_s == "" ? 0 : double.Parse(var__main_v_s, cul)) * (var__main_v_s == "" ? 0 : double.Parse(var__main_v_s, cul)) + (var__main_tv == "" ? 0 : double.Parse(var__main_tv, cul)) * (var__main_tv == "" ? 0 : double.Parse(var__main_tv, cul)))).ToString(cul);
				if ((var__main_v_e == "" ? 0 : double.Parse(var__main_v_e, cul)) < 0) {
					var__main_earthtrend = "decreasing";
				}
				else {
					var__main_earthtrend = "increasing";
				}
				
				if ((var__main_v_s == "" ? 0 : double.Parse(var__main_v_s, cul)) < 0) {
					var__main_sunmotion = "moving towards";
				}
				else {
					var__main_sunmotion = "moving away from";
				}
				
				// The angular rate nn is turned to degrees and multiplied by 60 for arc minutes;
				// the light time is rounded to two decimals.
				var__main_s = var__main_s + "Currently moving " + ((var__main_nn == "" ? 0 : double.Parse(var__main_nn, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) * 60).ToString("n2", cul) + " angular minutes per day on the orbit at a true space velocity of " + (var__main_ts == "" ? 0 : double.Parse(var__main_ts, cul)).ToString("n1", cul) + " km/s, its distance to Earth is " + var__main_earthtrend + " by " + (Math.Abs(var__main_v_e == "" ? 0 : double.Parse(var__main_v_e, cul)).ToString("n2", cul)) + " km/s, " + "while, at the present distance, the light from " + var__main_cid + " travels " + (Math.Round((var__main_re == "" ? 0 : double.Parse(var__main_re, cul)) / 173.14463348442 * (var__main_pi2 == "" ? 0 : double.Parse(var__main_pi2, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) / 15 * 60, 2)).ToString(cul) + " minutes to Earth.\r\n\r\n";
				var__main_s = var__main_s + "The comet is " + var__main_sunmotion + " the sun at a rate of " + (Math.Abs(var__main_v_s == "" ? 0 : double.Parse(var__main_v_s, cul)).ToString("n2", cul)) + " km/s.\r\n\r\n";
				// The best latitudes run from the declination plus 70 to the declination minus 70,
				// clamped to ±90. For example, a declination of 35.4° floors to 35, giving 90 (105
				// capped) and -35.
				var__main_decdeg = (Math.Floor(((var__main_dez == "" ? 0 : double.Parse(var__main_dez, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul))))).ToString(cul);
				var__main_northlat = ((var__main_decdeg == "" ? 0 : double.Parse(var__main_decdeg, cul)) + 70).ToString(cul);
				if ((var__main_northlat == "" ? 0 : double.Parse(var__main_northlat, cul)) > 90) {
					var__main_northlat = "90";
				}
				
				// var__main_sunmotion is reused here for the lower latitude; its direction text
				// was already added to the note above.
				var__main_sunmotion = ((var__main_decdeg == "" ? 0 : double.Parse(var__main_decdeg, cul)) - 70).ToString(cul);
				if ((var__main_sunmotion == "" ? 0 : double.Parse(var__main_sunmotion, cul)) < -90) {
					var__main_sunmotion = (-90).ToString(cul);
				}
				
				// Below 45° elongation the comet is called an evening object when its longitude is
				// greater than the Sun's and a morning object when it is smaller; equal longitudes
				// leave the word empty.
				if ((var__main_el == "" ? 0 : double.Parse(var__main_el, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) < 45) {
					if ((var__main_l_c == "" ? 0 : double.Parse(var__main_l_c, cul)) > (var__main_l_sun == "" ? 0 : double.Parse(var__main_l_sun, cul))) {
						var__main_timeword = " early evening";
					}
					
					if ((var__main_l_c == "" ? 0 : double.Parse(var__main_l_c, cul)) < (var__main_l_sun == "" ? 0 : double.Parse(var__main_l_sun, cul))) {
						var__main_timeword = " early morning";
					}
					
				}
				else {
					var__main_timeword = " night time";
				}
				
				// Above 30° elongation the observing window is given; at 30° or below the note
				// says the comet is too close to the Sun, and the time word is not used.
				if ((var__main_el == "" ? 0 : double.Parse(var__main_el, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) > 30) {
					var__main_s = var__main_s + "The comet can be best observed between " + var__main_northlat + " and " + var__main_sunmotion + '°'.ToString(cul) + " latitudes during" + var__main_timeword + ". ";
				}
				else {
					var__main_s = var__main_s + "The comet is best positioned for observers between " + var__main_northlat + " and " + var__main_sunmotion + '°'.ToString(cul) + " latitudes but is currently too close to the Sun. ";
				}
				
				return var__main_s;
			}
			catch (Exception ex) {
				ShowError(ex, "__main_composedescription");
				return "";
			}
		}

		/// <summary>
		/// Loads the selected row's comet, updates both headings, clears the secondary table and
		/// redraws.
		/// </summary>
		private string __main_tblobj_selectionchanged(string var__main_colname, string var__main_row) {
			try {
				__main_getcometdata(var__main_row);
				var__main_lrow = var__main_row;
				__main_imgbuttselect.Text = var__main_cid;
				__main_imgbuttmainhead.Text = var__main_cid;
				// AcceptChanges after Clear commits the removal, so the emptied table has no
				// pending row changes.
				__main_tblf.dataTable.Clear();
				__main_tblf.dataTable.AcceptChanges();
				// Setting re to zero makes __main_drawcompass store last_re as 0 for the new
				// comet.
				var__main_re = "0";
				__main_drawcompass();
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_tblobj_selectionchanged");
				return "";
			}
		}

		private string __main_mnuodometer_click() {
			try {
				// The flag is kept as the lower-case string "true" or "false" and is flipped here;
				// the menu check mark follows it, and a redraw shows or hides the odometer.
				var__main_odo = ((!(var__main_odo.ToLower(cul) == "true")).ToString(cul)).ToLower(cul);
				__main_mnuodometer.Checked = bool.Parse(var__main_odo.ToLower(cul));
				__main_drawcompass();
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_mnuodometer_click");
				return "";
			}
		}
		
		/// <summary>
		/// Asks a sky survey image service for a 240×240 grayscale GIF centred on the comet and
		/// saves it as comet.gif.
		/// </summary>
		private string __main_butgetdss_click() {
			string var__main_epoch;
			string var__main_url;
			
			try {
				__main_hard.GCCollect();
				// The epoch is the current year plus day-of-year/365 with three decimals; for
				// example, day 73 adds 0.200.
				var__main_epoch = (new DateTime(DateTime.Now.Ticks).Year + new DateTime(DateTime.Now.Ticks).DayOfYear / 365d).ToString("f3", cul);
				// Right ascension and declination are sent in degrees, joined by a comma.
				var__main_url = "http://skyview.gsfc.nasa.gov/cgi-bin/images?Survey=DSS2IR&Equinox=" + var__main_epoch + "&Position=" + ((var__main_raz == "" ? 0 : double.Parse(var__main_raz, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul))).ToString(cul) + "," + ((var__main_dez == "" ? 0 : double.Parse(var__main_dez, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul))).ToString(cul) + "&Resolver=SIMBAD&Return=GIF&Size=3&Pixels=240,240&Scaling=linear&Rotation=0&Projection=Tan&lut=Grays";
				__main_downloadfile("comet.gif", var__main_url);
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_butgetdss_click");
				return "";
			}
		}

		/// <summary>
		/// Turns an angle in degrees into right ascension text: 15° equals one hour. For example,
		/// 45 gives 3 h, 0 m, 0 s and so "03h00m00s".
		/// </summary>
		private string __main_degreera(string var__main_x) {
			string var__main_rest;
			string var__main_dd;
			string var__main_h;
			string var__main_m;
			string var__main_ss;

			try {
				var__main_dd = ((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) / 15).ToString(cul);
				var__main_h = (Math.Floor((var__main_dd == "" ? 0 : double.Parse(var__main_dd, cul)))).ToString(cul);
				// Minutes and seconds come from the fractional part of the step before; the D2
				// branch casts to int, which truncates and pads each part to two digits.
				var__main_m = (((var__main_dd == "" ? 0 : double.Parse(var__main_dd, cul)) - (var__main_h == "" ? 0 : double.Parse(var__main_h, cul))) * 59.9999).ToString(cul);
				var__main_ss = (((var__main_m == "" ? 0 : double.Parse(var__main_m, cul)) - Math.Floor((var__main_m == "" ? 0 : double.Parse(var__main_m, cul)))) * 59.9999).ToString(cul);
				var__main_rest = ((int)(var__main_h == "" ? 0 : double.Parse(var__main_h, cul))).ToString("d2", cul) + "h" + ((int)(var__main_m == "" ? 0 : double.Parse(var__main_m, cul))).ToString("d2", cul) + "m" + ((int)(var__main_ss == "" ? 0 : double.Parse(var__main_ss, cul))).ToString("d2", cul) + "s";
				return var__main_rest;
			}
			catch (Exception ex) {
				ShowError(ex, "__main_degreera");
				return "";
			}
		}

		/// <summary>
		/// Wraps any angle into the range 0 to under 360 with floor division, so negatives wrap
		/// correctly: -30 becomes 330 and 725 becomes 5.
		/// </summary>
		private string __main_ang(string var__main_x) {
			try {
				return ((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) - Math.Floor(((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) / 360)) * 360).ToString(cul);
			}
			catch (Exception ex) {
				ShowError(ex, "__main_ang");
				return "";
			}
		}

		/// <summary>
		/// Wraps a value into the range 0 to under 24 hours in the same way: 25.5 becomes 1.5 and
		/// -2 becomes 22.
		/// </summary>
		private string __main_hrs(string var__main_x) {
			try {
				return ((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) - Math.Floor(((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) / 24)) * 24).ToString(cul);
			}
			catch (Exception ex) {
				ShowError(ex, "__main_hrs");
				return "";
			}
		}
	}
}
