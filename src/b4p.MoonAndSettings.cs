/*
 * Computes the Moon's position and phase, converts sky coordinates to galactic and horizon
 * coordinates, and handles the menu and button events around them: registration, backlight, city
 * selection, chart display, saving settings and exit. All numbers pass between methods as strings
 * formatted and parsed with cul, and an empty string always counts as 0. Results go into shared
 * var__main_ fields rather than return values, so callers read those fields after a call. Each
 * method catches any exception, reports it through ShowError with its own name, and returns an
 * empty string.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Dbasic.EnhancedControls;

namespace Dbasic{
	public partial class b4p
	{

		private  String __main_moonlongitude() {

			 String _main_s = "";
			 String _main_b = "";
			 String _main_c = "";

			try {
				// ts counts units of 36525 days from the fixed Julian-date offset. Every later
				// term in this method is a polynomial or cosine in ts, so it must be set first.
				var__main_ts = (((var__main_jd==""? 0:Double.Parse(var__main_jd,cul)  ) - 2451545.0+0.00074074) / 36525).ToString(cul);

				// The longitude sum starts from a term quadratic in ts. Each line below adds one
				// cosine term. Each argument is built in degrees and divided by var__main_rad
				// before Math.Cos.
				_main_s = (218.3166+(481267.8811*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  ))-(0.0015*((var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )))).ToString(cul);
				_main_s = ((_main_s==""? 0:Double.Parse(_main_s,cul)  ) + (6.2888*System.Math.Cos((477198.868*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+44.963)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_s = ((_main_s==""? 0:Double.Parse(_main_s,cul)  ) + (1.274*System.Math.Cos((413335.35*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+10.74)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_s = ((_main_s==""? 0:Double.Parse(_main_s,cul)  ) + (0.6583*System.Math.Cos((890534.22*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+145.7)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_s = ((_main_s==""? 0:Double.Parse(_main_s,cul)  ) + (0.2136*System.Math.Cos((954397.74*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+179.93)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_s = ((_main_s==""? 0:Double.Parse(_main_s,cul)  ) + (0.1851*System.Math.Cos((35999.05*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+87.53)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_s = ((_main_s==""? 0:Double.Parse(_main_s,cul)  ) + (0.1144*System.Math.Cos((966404.0*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+276.5)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_s = ((_main_s==""? 0:Double.Parse(_main_s,cul)  ) + (0.0588*System.Math.Cos((63863.5*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+124.2)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_s = ((_main_s==""? 0:Double.Parse(_main_s,cul)  ) + (0.0571*System.Math.Cos((377336.3*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+13.2)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				// The summed series is divided by var__main_rad, so it leaves in the same units as
				// the trig arguments, and is then passed through __main_pai.
				_main_s = __main_pai(((_main_s==""? 0:Double.Parse(_main_s,cul)  ) / (var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )).ToString(cul));

				// The second series is built the same way but never passes through __main_pai. It
				// goes to __main_ecliptic2equatormoon as the second coordinate.
				_main_c = (5.1281*System.Math.Cos((483202.019*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+3.273)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  ))).ToString(cul);
				_main_c = ((_main_c==""? 0:Double.Parse(_main_c,cul)  ) + (0.2806*System.Math.Cos((960400.89*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+138.24)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_c = ((_main_c==""? 0:Double.Parse(_main_c,cul)  ) + (0.2777*System.Math.Cos((6003.15*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+48.31)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_c = ((_main_c==""? 0:Double.Parse(_main_c,cul)  ) + (0.1733*System.Math.Cos((407332.2*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+52.43)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_c = ((_main_c==""? 0:Double.Parse(_main_c,cul)  ) + (0.0554*System.Math.Cos((896537.4*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+104.0)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_c = ((_main_c==""? 0:Double.Parse(_main_c,cul)  ) + (0.0463*System.Math.Cos((69866.7*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+82.5)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_c = ((_main_c==""? 0:Double.Parse(_main_c,cul)  ) + (0.0326*System.Math.Cos((1373736.2*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+239.0)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_c = ((_main_c==""? 0:Double.Parse(_main_c,cul)  ) + (0.0172*System.Math.Cos((1437599.8*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+273.2)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_c = ((_main_c==""? 0:Double.Parse(_main_c,cul)  ) / (var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )).ToString(cul);
	
				_main_b = "0.950725";
				_main_b = ((_main_b==""? 0:Double.Parse(_main_b,cul)  ) + (0.05182*System.Math.Cos((477198.868*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+134.963)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_b = ((_main_b==""? 0:Double.Parse(_main_b,cul)  ) + (0.00953*System.Math.Cos((413335.35*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+100.74)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_b = ((_main_b==""? 0:Double.Parse(_main_b,cul)  ) + (0.007842*System.Math.Cos((890534.22*(var__main_ts==""? 0:Double.Parse(var__main_ts,cul)  )+235.7)/(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )))).ToString(cul);
				_main_b = __main_pai(((_main_b==""? 0:Double.Parse(_main_b,cul)  ) / (var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )).ToString(cul));
				// Moon phase   Mean elongation of the Moon
				var__main_mage = __main_pai(((_main_s==""? 0:Double.Parse(_main_s,cul)  ) - (var__main_l_sun==""? 0:Double.Parse(var__main_l_sun,cul)  )).ToString(cul));
				// Acos(Cos(x)) folds the difference onto 0 to π before scaling by var__main_rad. A
				// difference and its negative therefore give the same value: whichever of two
				// differences 270 degrees apart is used, the result is 90.
				var__main_ph_moon = (System.Math.Acos(System.Math.Cos((var__main_mage==""? 0:Double.Parse(var__main_mage,cul)  )))*(var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )).ToString(cul);
				var__main_mage = ((var__main_mage==""? 0:Double.Parse(var__main_mage,cul)  )/0.21276871038558).ToString(cul);
				// The converted position is computed before the horizon step. __main_azimuthmoon
				// is then passed var__main_m_raz and var__main_m_dez as they stand after this
				// call.
				__main_ecliptic2equatormoon(_main_s,_main_c);
				__main_azimuthmoon(var__main_m_raz,var__main_m_dez);
				return "";
			}catch (Exception exc) {
				this.ShowError(exc,"__main_moonlongitude");
				return "";
			}
		}

		private  String __main_mnuregister_click() {
			 String key = "";

			try {
				 // The registration timer is stopped while the dialog is open. It is restarted
				 // below only when the key is not accepted.
				 __main_timerreg.Enabled = false;
				key = __main_input.Show("Please enter your registration key\r\nand press the [OK] button.","Registration","",-1,-1);
				// On a match, the key is stored as "Owner" under var__main_regkey in the
				// current-user root and the menu entry is disabled. Returning here leaves the
				// timer off.
				if (key == var__main_honyaku) {
					 __main_reg.RootKey(Registry.Registry.rtCurrentUser);
					 __main_reg.SetStringValue(var__main_regkey, "Owner", var__main_honyaku);
					 System.Windows.Forms.MessageBox.Show("The software is now registered. Thank you!", " Confirmation", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					 __main_mnuregister.Enabled = false;
					 return "";
				}
				// An empty key, as from an empty or cancelled entry, shows no error message and
				// simply restarts the timer.
				if (!(key == "")) {
					System.Windows.Forms.MessageBox.Show("Wrong registration key!", " Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				}
				 __main_timerreg.Enabled = true;
				 return "";

			}catch (Exception exc) {
				this.ShowError(exc,"__main_mnuregister_click");
				return "";
			}
		}

		/// <summary>
		/// Builds a full-circle angle from atan(x / y) by quadrant. If y is negative, var__main_pi
		/// is added. If y is positive and x is negative, var__main_pi2 is added. Example: x = 1, y
		/// = -1 gives atan(-1) = -π/4 plus var__main_pi. When y is 0, double division gives an
		/// infinity, or NaN if x is also 0, and neither adjustment applies.
		/// </summary>
		private  String __main_atnq( String var__main_x,  String var__main_y) {
			 String var__main_a = "";

			try {
				 var__main_a = (System.Math.Atan((var__main_x==""? 0:Double.Parse(var__main_x,cul)  ) / (var__main_y==""? 0:Double.Parse(var__main_y,cul)  ))).ToString(cul);
				if ((var__main_y==""? 0:Double.Parse(var__main_y,cul)  ) < 0.0) {
					var__main_a = ((var__main_a==""? 0:Double.Parse(var__main_a,cul)  ) + (var__main_pi==""? 0:Double.Parse(var__main_pi,cul)  )).ToString(cul);
				}
				if ((var__main_y==""? 0:Double.Parse(var__main_y,cul)  ) > 0.0) {
					if ((var__main_x==""? 0:Double.Parse(var__main_x,cul)  ) < 0.0) {
						var__main_a = ((var__main_a==""? 0:Double.Parse(var__main_a,cul)  ) + (var__main_pi2==""? 0:Double.Parse(var__main_pi2,cul)  )).ToString(cul);
					}
				}
				return var__main_a;
			}catch (Exception exc) {
				this.ShowError(exc,"__main_atnq");
				return "";
			}
		}

		private  String __main_timersid_tick() {
			try {
				 // Each tick rebuilds the views from the current state.
				 __main_generateviews();
				 return "";

			}catch (Exception exc) {
				this.ShowError(exc,"__main_timersid_tick");
				return "";
			}
		}

		private  String __main_mnubacklight_click() {
			try {
				 // bool.ToString yields "True" or "False", so the result is lowercased to keep the
				 // stored form "true"/"false". Any stored value other than "true", including an
				 // empty string, toggles to "true".
				 var__main_backlight = (!(var__main_backlight.ToLower(cul) == "true")).ToString(cul).ToLower(cul);
				if (var__main_backlight.ToLower(cul) == "true") {
					 __main_hard.BackLightOn();
				}else {
					 __main_hard.BackLightNormal();
				}
				 // The menu check mark mirrors the new stored state.
				 __main_mnubacklight.Checked = bool.Parse(var__main_backlight.ToLower(cul));
				 return "";

			}catch (Exception exc) {
				this.ShowError(exc,"__main_mnubacklight_click");
				return "";
			}
		}

		private  String __main_imgbuttselectcity_click() {
			try {
				 // Grid columns 2, 3 and 4 of the first table style, read from the selected row,
				 // fill longitude, latitude and zone. Reordering those columns changes which field
				 // gets which value.
				 __main_txtlong.Text = System.Convert.ToString(__main_tblcity.GetCell(__main_tblcity.TableStyles[0].GridColumnStyles[2].MappingName, __main_tblcity.CurrentCell.RowNumber, true));
				 __main_txtlat.Text = System.Convert.ToString(__main_tblcity.GetCell(__main_tblcity.TableStyles[0].GridColumnStyles[3].MappingName, __main_tblcity.CurrentCell.RowNumber, true));
				 __main_txtzt.Text = System.Convert.ToString(__main_tblcity.GetCell(__main_tblcity.TableStyles[0].GridColumnStyles[4].MappingName, __main_tblcity.CurrentCell.RowNumber, true));
				 return "";

			}catch (Exception exc) {
				this.ShowError(exc,"__main_imgbuttselectcity_click");
				return "";
			}
		}

		/// <summary>
		/// Rotates the coordinates rb and db, given in the units the trig functions take, into the
		/// frame whose reference angles b, c and s0 drift linearly with t1. The results are left in
		/// var__main_g_lon and var__main_g_lat.
		/// </summary>
		private  String __main_galactic( String var__main_rb,  String var__main_db,  String var__main_jh) {
			 String var__main_a = "";
			 String var__main_b = "";
			 String var__main_c = "";
			 String var__main_d = "";
			 String var__main_t1 = "";
			 String var__main_h = "";
			 String var__main_s0 = "";

			try {
				 // t1 counts units of 365.25 days from the Julian date 2433282.0. The three
				 // reference angles below grow or shrink linearly with it, then are divided by
				 // var__main_rad.
				 var__main_t1 = (((var__main_jh==""? 0:Double.Parse(var__main_jh,cul)  ) - 2433282.0) / 365.25).ToString(cul);
				 var__main_b = ((62.6 + 0.005438 * (var__main_t1==""? 0:Double.Parse(var__main_t1,cul)  )) / (var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )).ToString(cul);
				 var__main_c = ((282.25 + 0.012187 * (var__main_t1==""? 0:Double.Parse(var__main_t1,cul)  )) / (var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )).ToString(cul);
				 var__main_s0 = ((33.0 - 0.001344 * (var__main_t1==""? 0:Double.Parse(var__main_t1,cul)  )) / (var__main_rad==""? 0:Double.Parse(var__main_rad,cul)  )).ToString(cul);
				 // a, h and d are the rotated direction's components. a and h give the longitude
				 // through __main_atnq, and d over their combined length gives the latitude.
				 var__main_a = (System.Math.Cos((var__main_db==""? 0:Double.Parse(var__main_db,cul)  )) * System.Math.Cos((var__main_rb==""? 0:Double.Parse(var__main_rb,cul)  ) - (var__main_c==""? 0:Double.Parse(var__main_c,cul)  ))).ToString(cul);
				 var__main_h = (System.Math.Cos((var__main_db==""? 0:Double.Parse(var__main_db,cul)  )) * System.Math.Sin((var__main_rb==""? 0:Double.Parse(var__main_rb,cul)  ) - (var__main_c==""? 0:Double.Parse(var__main_c,cul)  )) * System.Math.Cos((var__main_b==""? 0:Double.Parse(var__main_b,cul)  )) + System.Math.Sin((var__main_db==""? 0:Double.Parse(var__main_db,cul)  )) * System.Math.Sin((var__main_b==""? 0:Double.Parse(var__main_b,cul)  ))).ToString(cul);
				 var__main_d = (System.Math.Sin((var__main_db==""? 0:Double.Parse(var__main_db,cul)  )) * System.Math.Cos((var__main_b==""? 0:Double.Parse(var__main_b,cul)  )) - System.Math.Cos((var__main_db==""? 0:Double.Parse(var__main_db,cul)  )) * System.Math.Sin((var__main_rb==""? 0:Double.Parse(var__main_rb,cul)  ) - (var__main_c==""? 0:Double.Parse(var__main_c,cul)  )) * System.Math.Sin((var__main_b==""? 0:Double.Parse(var__main_b,cul)  ))).ToString(cul);
				 // s0 is added to the angle from __main_atnq, and the sum passes through __main_pai.
				 // The angle is parsed without the empty-string check, so an empty result raises
				 // an error that ShowError reports.
				 var__main_g_lon = __main_pai((double.Parse(__main_atnq(var__main_h,var__main_a),cul) + (var__main_s0==""? 0:Double.Parse(var__main_s0,cul)  )).ToString(cul));
				 var__main_g_lat = (System.Math.Atan((var__main_d==""? 0:Double.Parse(var__main_d,cul)  ) / System.Math.Sqrt((var__main_a==""? 0:Double.Parse(var__main_a,cul)  ) * (var__main_a==""? 0:Double.Parse(var__main_a,cul)  )+(var__main_h==""? 0:Double.Parse(var__main_h,cul)  ) * (var__main_h==""? 0:Double.Parse(var__main_h,cul)  )))).ToString(cul);
				 return "";

			}catch (Exception exc) {
				this.ShowError(exc,"__main_galactic");
				return "";
			}
		}

		/// <summary>
		/// Writes suisei.ini in b4pdir as UTF-8. The file holds six setting lines (longitude,
		/// latitude, zone, last city, altitude, row) followed by twenty lines of "0", 26 lines in
		/// all.
		/// </summary>
		private  String __main_saveinifile() {
			 String var__main_i = "";
			 double var__main_e;

			try {

				// The writer is kept in htStreams under "_main_c1" for the duration of the writes.
				htStreams.Add("_main_c1",new CStreamWriter(System.IO.Path.Combine(b4pdir,"suisei.ini") ,false, System.Text.Encoding.UTF8)  );
				 ((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine(var__main_geo_lon);
				 ((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine(var__main_geo_lat);
				 ((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine(var__main_zt);
				 ((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine(var__main_lastcity);
				 ((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine(var__main_geo_alt);
				 ((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine(var__main_lrow);
				 // The counter runs from 1 through 20 inclusive, so exactly twenty "0" lines are
				 // written.
				 var__main_i = "1";
				 var__main_e = 20.0;
				while (double.Parse(var__main_i,cul)  <= var__main_e) {
				 ((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine("0");
				  var__main_i = ((double.Parse(var__main_i,cul) + 1.0)).ToString(cul);
				 }
				// Closing flushes the file. Removing the key afterwards keeps htStreams from
				// holding a closed writer under that name.
				if (htStreams.Contains("_main_c1")) {
				 ((IStream)htStreams["_main_c1"]).Close();
				 htStreams.Remove("_main_c1");
				 System.GC.Collect();
				 }
				 return "";

			}catch (Exception exc) {
				// A failed save closes the writer too, so the next save can open the file.
				if (htStreams.Contains("_main_c1")) {
				 ((IStream)htStreams["_main_c1"]).Close();
				 htStreams.Remove("_main_c1");
				 }
				this.ShowError(exc,"__main_saveinifile");
				return "";
			}
		}

		/// <summary>
		/// The button caption, layer colour and ForeLayer flag are set before __main_drawdsschart
		/// runs. The form is shown and refreshed only after drawing.
		/// </summary>
		private  String __main_mnudss_click() {
			try {
				 __main_buttcometpos.Text = var__main_cid + " Position";
				 System.Drawing.Color black = System.Drawing.Color.FromArgb(-16777216);
				transColor = black;
				 foreBrush.Color = black;
				 __main_frmimage.ForeLayer = true;
				 __main_drawdsschart();
				 __main_frmimage.show();
				 __main_frmimage.Refresh();
				 return "";

			}catch (Exception exc) {
				this.ShowError(exc,"__main_mnudss_click");
				return "";
			}
		}

		/// <summary>
		/// Splits decimal hours into a two-digit hour and a truncated two-digit minute. For
		/// example, 5.75 gives 5 and 45, hence "05h45m", and 5.999 gives "05h59m". Floor makes
		/// negatives round down: -1.5 gives -2 and 30, hence "-02h30m".
		/// </summary>
		private  String __main_hours2hhmmlong( String var__main_x) {
			 String var__main_h = "";
			 String var__main_m = "";

			try {
				 var__main_h = (System.Math.Floor(((var__main_x==""? 0:Double.Parse(var__main_x,cul)  )))).ToString(cul);
				 var__main_m = (((var__main_x==""? 0:Double.Parse(var__main_x,cul)  ) - (var__main_h==""? 0:Double.Parse(var__main_h,cul)  )) * 60.0).ToString(cul);
				 return ((int)(var__main_h==""? 0:Double.Parse(var__main_h,cul)  )).ToString("d2",cul) + "h" + ((int)(var__main_m==""? 0:Double.Parse(var__main_m,cul)  )).ToString("d2",cul) + "m";
			}catch (Exception exc) {
				this.ShowError(exc,"__main_hours2hhmmlong");
				return "";
			}
		}

		/// <summary>
		/// Converts r and d to horizon coordinates using var__main_sl minus r as the angle and
		/// var__main_gb as the fixed angle. The results are stored in var__main_az and
		/// var__main_ho, not returned.
		/// </summary>
		private  String __main_azimuth( String var__main_r,  String var__main_d) {
			 String var__main_a = "";
			 String var__main_f = "";
			 String var__main_g = "";

			try {
				 var__main_a = (-System.Math.Cos((var__main_d==""? 0:Double.Parse(var__main_d,cul)  )) * System.Math.Sin((var__main_sl==""? 0:Double.Parse(var__main_sl,cul)  ) - (var__main_r==""? 0:Double.Parse(var__main_r,cul)  ))).ToString(cul);
				 var__main_g = (System.Math.Sin((var__main_d==""? 0:Double.Parse(var__main_d,cul)  )) * System.Math.Cos((var__main_gb==""? 0:Double.Parse(var__main_gb,cul)  )) - System.Math.Cos((var__main_d==""? 0:Double.Parse(var__main_d,cul)  )) * System.Math.Cos((var__main_sl==""? 0:Double.Parse(var__main_sl,cul)  ) - (var__main_r==""? 0:Double.Parse(var__main_r,cul)  )) * System.Math.Sin((var__main_gb==""? 0:Double.Parse(var__main_gb,cul)  ))).ToString(cul);
				 var__main_f = (System.Math.Sin((var__main_d==""? 0:Double.Parse(var__main_d,cul)  )) * System.Math.Sin((var__main_gb==""? 0:Double.Parse(var__main_gb,cul)  )) + System.Math.Cos((var__main_d==""? 0:Double.Parse(var__main_d,cul)  )) * System.Math.Cos((var__main_sl==""? 0:Double.Parse(var__main_sl,cul)  ) - (var__main_r==""? 0:Double.Parse(var__main_r,cul)  )) * System.Math.Cos((var__main_gb==""? 0:Double.Parse(var__main_gb,cul)  ))).ToString(cul);
				 // The argument order (a, g) lets __main_atnq pick the quadrant from the signs of
				 // both components.
				 var__main_az = __main_atnq(var__main_a,var__main_g);
				 // The height is atan of the component f over the horizontal length sqrt(a² + g²).
				 var__main_ho = (System.Math.Atan((var__main_f==""? 0:Double.Parse(var__main_f,cul)  ) / System.Math.Sqrt((var__main_a==""? 0:Double.Parse(var__main_a,cul)  ) * (var__main_a==""? 0:Double.Parse(var__main_a,cul)  )+(var__main_g==""? 0:Double.Parse(var__main_g,cul)  ) * (var__main_g==""? 0:Double.Parse(var__main_g,cul)  )))).ToString(cul);
				 return "";

			}catch (Exception exc) {
				this.ShowError(exc,"__main_azimuth");
				return "";
			}
		}

		private  String __main_exitprogram() {
			 String var__main_i = "";

			try {
				 // The DialogResult is stored as its integer value.
				 var__main_i = ((int)System.Windows.Forms.MessageBox.Show("Sure to close Suisei?", " Confirmation", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1)).ToString(cul);
				if (LCompareEqual(var__main_i,((int)DialogResult.No).ToString(cul))) {
				 // Setting cancelClose keeps the main form open when the user answers No.
				 __main_frmmain.cancelClose = true;
				 return "";
				}
				 // The wait cursor shows while the timer stops, the settings are saved and
				 // __main_registerpath runs.
				 System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				 __main_timercomp.Enabled = false;
				 __main_saveinifile();
				 __main_registerpath();
				// Only when cPPC is "true" is the backlight returned to normal and a collection
				// run.
				if (cPPC == "true") {
					 __main_hard.BackLightNormal();
					 __main_hard.GCCollect();
				}
				 // The default cursor is restored.
				 System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				 return "";

			}catch (Exception exc) {
				this.ShowError(exc,"__main_exitprogram");
				return "";
			}
		}

		/// <summary>
		/// Slides __main_panriseset from top position von toward nach in steps of di. A positive di
		/// moves down while y stays at or below nach. Otherwise it moves while y stays at or above
		/// nach. Example: von = 0, nach = 50, di = 20 gives tops 0, 20 and 40, so the panel stops
		/// at the last step that does not pass nach.
		/// </summary>
		private  String __main_panelmove( String var__main_von,  String var__main_nach,  String var__main_di) {
			 String var__main_y = "";
			 double var__main_i;
			 double var__main_a;

			try {
				 // Unlike nach and di, von is parsed without the empty check, so it must be a
				 // number.
				 var__main_y = var__main_von;
				 var__main_i = (var__main_di==""? 0:Double.Parse(var__main_di,cul)  );
				 var__main_a = (var__main_nach==""? 0:Double.Parse(var__main_nach,cul)  );
				while (var__main_i>0.0 ? double.Parse(var__main_y,cul)  <= var__main_a : double.Parse(var__main_y,cul)  >= var__main_a) {
				 __main_panriseset.Top = (int)((var__main_y==""? 0:Double.Parse(var__main_y,cul)  ));
				 // DoEvents lets the panel repaint at each step, which makes the movement visible.
				 System.Windows.Forms.Application.DoEvents();
				  var__main_y = (double.Parse(var__main_y,cul) + var__main_i).ToString(cul);
				 }
				 return "";

			}catch (Exception exc) {
				this.ShowError(exc,"__main_panelmove");
				return "";
			}
		}

	}
}
