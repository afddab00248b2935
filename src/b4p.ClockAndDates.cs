/*
 * Computes and draws the clock, the time zone offset, Julian date and sidereal time, moon and
 * comet data, and handles several menu clicks on the main form. Numbers are kept as strings in
 * shared fields, formatted and parsed with cul, and an empty string is read as 0. Most methods
 * return an empty string and leave their results in fields such as jd, t, ep, sl, m_az and m_ho.
 * The order of calls matters: gettimezone sets zt, juliandate reads zt and sv to produce jd and
 * sl, and azimuthmoon reads sl. Each method catches any exception, passes it with its own name to
 * ShowError, and returns an empty string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
namespace Dbasic
{
	public partial class b4p
	{
		//---------------------------------------------------------------------------
		private string __main_azimuthmoon(string var__main_r, string var__main_d)
		{
			// x, b and y are the components of one unit direction vector, so x²+b²+y² is 1 before
			// rounding through strings.
			string var__main_x = "";
			string var__main_y = "";
			string var__main_b = "";
			string retval;
			
			try
			{
				// sl - r is the angle fed to sin and cos here, so sl must be current, as left by
				// juliandate, before this runs.
				var__main_x = ((-(Math.Cos((var__main_d==""?0:Double.Parse(var__main_d,cul))) * Math.Sin((var__main_sl==""?0:Double.Parse(var__main_sl,cul)) - (var__main_r==""?0:Double.Parse(var__main_r,cul)))))).ToString(cul);
				var__main_b = ((Math.Sin((var__main_d==""?0:Double.Parse(var__main_d,cul))) * Math.Cos((var__main_gb==""?0:Double.Parse(var__main_gb,cul))) - Math.Cos((var__main_d==""?0:Double.Parse(var__main_d,cul))) * Math.Cos((var__main_sl==""?0:Double.Parse(var__main_sl,cul)) - (var__main_r==""?0:Double.Parse(var__main_r,cul))) * Math.Sin((var__main_gb==""?0:Double.Parse(var__main_gb,cul))))).ToString(cul);
				var__main_y = ((Math.Sin((var__main_d==""?0:Double.Parse(var__main_d,cul))) * Math.Sin((var__main_gb==""?0:Double.Parse(var__main_gb,cul))) + Math.Cos((var__main_d==""?0:Double.Parse(var__main_d,cul))) * Math.Cos((var__main_sl==""?0:Double.Parse(var__main_sl,cul)) - (var__main_r==""?0:Double.Parse(var__main_r,cul))) * Math.Cos((var__main_gb==""?0:Double.Parse(var__main_gb,cul))))).ToString(cul);
				// The azimuth comes from atnq of x and b. The result goes into the shared field
				// m_az, and the method itself returns an empty string.
				var__main_m_az = __main_atnq(var__main_x,var__main_b);
				// The altitude is atan(y / horizontal length). If x and b are both 0, y is ±1, the
				// division gives ±infinity, and Atan returns ±π/2, a point straight overhead or
				// straight below. getmoondata later draws its marker from m_ho.
				var__main_m_ho = ((Math.Atan((var__main_y==""?0:Double.Parse(var__main_y,cul)) / Math.Sqrt((var__main_x==""?0:Double.Parse(var__main_x,cul)) * (var__main_x==""?0:Double.Parse(var__main_x,cul)) + (var__main_b==""?0:Double.Parse(var__main_b,cul)) * (var__main_b==""?0:Double.Parse(var__main_b,cul)))))).ToString(cul);
				retval = "";
				return retval;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_azimuthmoon");retval = "";
				return retval;
			}
		}
		
		//---------------------------------------------------------------------------
		private string __main_analogclock()
		{
			string var__main_winkelstunde = "";
			string var__main_winkelminute = "";
			string var__main_winkelsekunde = "";
			string retval;
			
			try
			{
				// The dial image fills 0,25 to 80,105. The hands below all start at 41,65, near
				// its centre.
				this.__main_frmmain.drawImage(this.__main_frmmain.graphics,this.Other.GetBitmapFromString(b4pdir + "\\images\\lcduhr.bmp"),0,25,80,105);
				// Seconds and minutes each turn 6 degrees per unit. Dividing by rad brings the
				// degree angle into the unit Math.Sin and Math.Cos take.
				var__main_winkelsekunde = (Convert.ToDouble(System.DateTime.Now.Second) * 6 / (var__main_rad==""?0:Double.Parse(var__main_rad,cul))).ToString(cul);
				var__main_winkelminute = (Convert.ToDouble(System.DateTime.Now.Minute) * 6 / (var__main_rad==""?0:Double.Parse(var__main_rad,cul))).ToString(cul);
				// The hour hand turns 30 degrees per hour and also moves with the minutes. At 3:30
				// the angle is (3 + 30/60) × 30 = 105 degrees. Hour runs 0 to 23, so 15:00 gives
				// 450 degrees, which points the same way as 90 because sine and cosine repeat.
				var__main_winkelstunde = ((Convert.ToDouble(System.DateTime.Now.Hour) + Convert.ToDouble(System.DateTime.Now.Minute) / 60) * 30 / (var__main_rad==""?0:Double.Parse(var__main_rad,cul))).ToString(cul);
				// The end point is centre + (sin × length, -cos × length). Screen y grows
				// downward, so 0 degrees points up and angles grow clockwise. The second hand is
				// 29 pixels long, the minute hand 22 and the hour hand 15.
				this.__main_frmmain.line(this.__main_frmmain.graphics,41,65,(int)(41 + Math.Sin((var__main_winkelsekunde==""?0:Double.Parse(var__main_winkelsekunde,cul))) * 29),(int)(65 - Math.Cos((var__main_winkelsekunde==""?0:Double.Parse(var__main_winkelsekunde,cul))) * 29),Color.FromArgb(-3750970),false,false);
				this.__main_frmmain.line(this.__main_frmmain.graphics,41,65,(int)(41 + Math.Sin((var__main_winkelminute==""?0:Double.Parse(var__main_winkelminute,cul))) * 22),(int)(65 - Math.Cos((var__main_winkelminute==""?0:Double.Parse(var__main_winkelminute,cul))) * 22),Color.FromArgb(-1),false,false);
				this.__main_frmmain.line(this.__main_frmmain.graphics,41,65,(int)(41 + Math.Sin((var__main_winkelstunde==""?0:Double.Parse(var__main_winkelstunde,cul))) * 15),(int)(65 - Math.Cos((var__main_winkelstunde==""?0:Double.Parse(var__main_winkelstunde,cul))) * 15),Color.FromArgb(-1),false,false);
				
				
				// The button text uses the shared dateFormat and timeFormat fields, so it depends
				// on gettimezone having restored timeFormat.
				this.__main_imgbuttclock.Text = new DateTime(System.DateTime.Now.Ticks).ToString(dateFormat,cul) + "    " + new DateTime(System.DateTime.Now.Ticks).ToString(timeFormat,cul);
				retval = "";
				return retval;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_analogclock");retval = "";
				return retval;
			}
		}
		//---------------------------------------------------------------------------
		private string __main_gettimezone()
		{
			string retval;
			
			try
			{
				// The "zzz" format yields an offset such as "+05:30". It is read as a time span, so
				// zt holds the offset in hours, 5.5 here.
				timeFormat = "zzz";
				// TimeSpan.Parse accepts a leading minus sign but not a plus, so only the plus is
				// trimmed. An offset of "-03:00" therefore gives -3.
				var__main_zt = TimeSpan.Parse(new DateTime(System.DateTime.Now.Ticks).ToString(timeFormat,cul).TrimStart('+'), cul).TotalHours.ToString(cul);
				// timeFormat is shared with analogclock's button text, so it is set back to the
				// time pattern right after being borrowed for the offset.
				timeFormat = "HH:mm:ss";
				retval = var__main_zt;
				return retval;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_gettimezone");retval = "";
				return retval;
			}
		}
		//---------------------------------------------------------------------------
		private string __main_timercomp_tick()
		{
			try
			{
				// Each tick only redraws the compass. frmsunearth_close switches this timer back
				// on.
				__main_drawcompass();
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_timercomp_tick");
				return "";
			}
		}
		//---------------------------------------------------------------------------
		private string __main_mnucurrent_click()
		{
			try
			{
				__main_generategsky("0");
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_mnucurrent_click");
				return "";
			}
		}
		//---------------------------------------------------------------------------
		private string __main_getmoondata()
		{
			string retval;
			
			try
			{
				// The drawing below reads mage, ph_moon and m_ho as they stand after this call.
				this.__main_moonlongitude();
				this.__main_frmmain.drawImage(this.__main_frmmain.graphics,this.Other.GetBitmapFromString(b4pdir + "\\images\\moon.bmp"),160,25,240,105);
				// The phase picture is chosen by the whole days of the age, so an age of 12.4
				// picks entry 12 of ilphases. An index outside the list throws, and the catch
				// reports it.
				this.__main_frmmain.drawImage(this.__main_frmmain.graphics,this.Other.GetBitmapFromString(this.__main_ilphases[(int)Math.Floor((var__main_mage==""?0:Double.Parse(var__main_mage,cul)))]),186,49);
				
				// The age is printed with one decimal place, for example 12.4d.
				this.__main_frmmain.drawString(this.__main_frmmain.graphics,(var__main_mage==""?0:Double.Parse(var__main_mage,cul)).ToString("n1",cul) + "d",7,192,37,400,400,Color.FromArgb(-1));
				this.__main_frmmain.drawString(this.__main_frmmain.graphics,(var__main_ph_moon==""?0:Double.Parse(var__main_ph_moon,cul)).ToString("n1",cul) + '°'.ToString(cul),7,190,85,400,400,Color.FromArgb(-1));
				
				// The age marker moves up 50 pixels over 29.5 days: age 0 sits at y 90, and age
				// 14.75 sits at y 65.
				this.__main_frmmain.line(this.__main_frmmain.graphics,220,(int)(90 - (var__main_mage==""?0:Double.Parse(var__main_mage,cul)) * 50 / 29.5),230,(int)(90 - (var__main_mage==""?0:Double.Parse(var__main_mage,cul)) * 50 / 29.5),Color.FromArgb(-1),false,false);
				// m_ho × rad turns the altitude back into degrees, and 90 degrees maps to 28
				// pixels. So +90 draws at y 38, 0 at y 66 and -90 at y 94. The int cast drops the
				// fraction.
				this.__main_frmmain.line(this.__main_frmmain.graphics,168,(int)(66 - (var__main_m_ho==""?0:Double.Parse(var__main_m_ho,cul)) * (var__main_rad==""?0:Double.Parse(var__main_rad,cul)) * 28 / 90),175,(int)(66 - (var__main_m_ho==""?0:Double.Parse(var__main_m_ho,cul)) * (var__main_rad==""?0:Double.Parse(var__main_rad,cul)) * 28 / 90),Color.FromArgb(-256),false,false);
				retval = "";
				return retval;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_getmoondata");retval = "";
				return retval;
			}
		}
		//---------------------------------------------------------------------------
		private string __main_mnusetting_click()
		{
			try
			{
				// The city list is loaded from CSV only while the table view is empty, so later
				// clicks reuse the rows already loaded.
				if (__main_tblcity.dataTable.DefaultView.Count < 1)
				{
					__main_tblcity.LoadCSV("citylist.csv", ',',true,true);
					// The first two columns share the grid width, less 10 pixels each. Columns 2
					// to 4 get width 0, so they stay in the table but are not seen.
					__main_tblcity.TableStyles[0].GridColumnStyles[__main_tblcity.TableStyles[0].GridColumnStyles[0].MappingName].Width = (int)(this.__main_tblcity.Width / 2d - 10);
					__main_tblcity.TableStyles[0].GridColumnStyles[__main_tblcity.TableStyles[0].GridColumnStyles[1].MappingName].Width = (int)(this.__main_tblcity.Width / 2d - 10);
					__main_tblcity.TableStyles[0].GridColumnStyles[__main_tblcity.TableStyles[0].GridColumnStyles[2].MappingName].Width = 0;
					__main_tblcity.TableStyles[0].GridColumnStyles[__main_tblcity.TableStyles[0].GridColumnStyles[3].MappingName].Width = 0;
					__main_tblcity.TableStyles[0].GridColumnStyles[__main_tblcity.TableStyles[0].GridColumnStyles[4].MappingName].Width = 0;
				}
				// The form is shown before the current cell is set. The cell selects row lastcity
				// in the first styled column, with an empty lastcity giving row 0.
				this.__main_frmsetting.show();
				__main_tblcity.CurrentCell = new DataGridCell((int)(var__main_lastcity==""?0:Double.Parse(var__main_lastcity,cul)),__main_tblcity.dataTable.Columns[__main_tblcity.TableStyles[0].GridColumnStyles[0].MappingName].Ordinal);return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_mnusetting_click");
				return "";
			}
		}
		//---------------------------------------------------------------------------
		private string __main_mnumoon_click()
		{
			string retval;
			
			try
			{
				// Any value other than "true" (in any case) becomes "true", and "true" becomes
				// "false". The field is stored lower-case, so bool.Parse on the next line accepts
				// it.
				var__main_moon = (!(var__main_moon.ToLower(cul) == "true")).ToString(cul).ToLower(cul);
				this.__main_mnumoon.Checked = bool.Parse(var__main_moon.ToLower(cul));
				__main_drawcompass();
				retval = "";
				return retval;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_mnumoon_click");retval = "";
				return retval;
			}
		}
		//---------------------------------------------------------------------------
		private string __main_getcometdata(string var__main_r)
		{
			string retval;
			
			try
			{
				// Row r of tblobj supplies twelve values, read by position through the first
				// twelve column styles of its table style. Each value is kept as the string the
				// table returns.
				var__main_cid = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[0].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				// Every "P " in the id becomes "/P ", so "12P X" becomes "12/P X".
				var__main_cid = var__main_cid.Replace("P ","/P ");
				var__main_jda = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[1].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_q = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[2].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_ecc = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[3].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_ic0 = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[4].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_kn0 = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[5].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_wn0 = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[6].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_mvh = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[7].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_mvk = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[8].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_pas = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[9].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_epo = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[10].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				var__main_mpc = (string)__main_tblobj.GetCell(__main_tblobj.TableStyles[0].GridColumnStyles[11].MappingName,(int)(var__main_r==""?0:Double.Parse(var__main_r,cul)),true);
				// Only these three angle values are divided by rad for later trigonometry. The raw
				// column values stay in ic0, kn0 and wn0.
				var__main_ic = ((var__main_ic0==""?0:Double.Parse(var__main_ic0,cul)) / (var__main_rad==""?0:Double.Parse(var__main_rad,cul))).ToString(cul);
				var__main_kn = ((var__main_kn0==""?0:Double.Parse(var__main_kn0,cul)) / (var__main_rad==""?0:Double.Parse(var__main_rad,cul))).ToString(cul);
				var__main_wn = ((var__main_wn0==""?0:Double.Parse(var__main_wn0,cul)) / (var__main_rad==""?0:Double.Parse(var__main_rad,cul))).ToString(cul);
				// The three tests run in turn, and a later match overwrites an earlier one. An
				// empty ecc is read as 0 and gives "Periodic". When ecc parses to exactly 1, the
				// first and last tests both fail, so cometorbit changes only if LCompareEqual
				// matches. Otherwise it keeps its previous value.
				if ((var__main_ecc==""?0:Double.Parse(var__main_ecc,cul)) < 1)
				{
					var__main_cometorbit = "Periodic";
				}
				if (LCompareEqual(var__main_ecc,"1"))
				{
					var__main_cometorbit = "Parabolic";
				}
				if ((var__main_ecc==""?0:Double.Parse(var__main_ecc,cul)) > 1)
				{
					var__main_cometorbit = "Hyperbolic";
				}
				retval = "";
				return retval;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_getcometdata");retval = "";
				return retval;
			}
		}
		//---------------------------------------------------------------------------
		private string __main_mnuephem_click()
		{
			try
			{
				// The ephemeris is computed before its form is shown, so the form opens with
				// current content.
				__main_showephem();
				this.__main_frmephem.show();
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_mnuephem_click");
				return "";
			}
		}
		//---------------------------------------------------------------------------
		private string __main_juliandate(string var__main_x)
		{
			string var__main_sjd = "";
			string var__main_t0 = "";
			string var__main_jdt0 = "";
			string retval;
			
			try
			{
				// x is a DateTime tick count as a string. The local hour minus (zt + sv), plus
				// minutes and seconds, gives the UT time of day, and × 15 gives degrees, 15 per
				// hour. Local hour 2 with zt 5.5 and sv 0 gives -52.5 before ang is applied.
				var__main_sjd = __main_ang(((((new DateTime((long)(var__main_x==""?0:Double.Parse(var__main_x,cul)))).Hour - ((var__main_zt==""?0:Double.Parse(var__main_zt,cul)) + (var__main_sv==""?0:Double.Parse(var__main_sv,cul)))) + (new DateTime((long)(var__main_x==""?0:Double.Parse(var__main_x,cul)))).Minute / 60d + (new DateTime((long)(var__main_x==""?0:Double.Parse(var__main_x,cul)))).Second / 3600d) * 15).ToString(cul));
				// DateTime ticks count from 0001-01-01 00:00, which has Julian date 1721425.5. For
				// 2000-01-01 12:00 with zt + sv = 0, the ticks give 730119.5 days, and jd comes
				// out as 2451545.0.
				var__main_jd = ((var__main_x==""?0:Double.Parse(var__main_x,cul)) / TimeSpan.TicksPerDay + 1721425.5 - ((var__main_zt==""?0:Double.Parse(var__main_zt,cul)) + (var__main_sv==""?0:Double.Parse(var__main_sv,cul))) / 24).ToString(cul);
				// t is measured in Julian centuries of 36525 days from Julian date 2451545.
				var__main_t = (((var__main_jd==""?0:Double.Parse(var__main_jd,cul)) - 2451545 + 0.00074074) / 36525).ToString(cul);
				// Finds the Julian date of the preceding midnight, which always ends in .5. For jd
				// 2451545.3: floor(2451544.8) + 0.5 = 2451544.5.
				var__main_jdt0 = (Math.Floor((var__main_jd==""?0:Double.Parse(var__main_jd,cul)) - 0.5) + 0.5).ToString(cul);
				var__main_t0 = (((var__main_jdt0==""?0:Double.Parse(var__main_jdt0,cul)) - 2451545) / 36525).ToString(cul);
				// ep is the mean obliquity of the ecliptic, a polynomial in t in degrees, then
				// divided by rad.
				var__main_ep = ((23.4392911 - 0.0130041 * (var__main_t==""?0:Double.Parse(var__main_t,cul)) - 1.63888e-07 * (var__main_t==""?0:Double.Parse(var__main_t,cul)) * (var__main_t==""?0:Double.Parse(var__main_t,cul)) + 5.03611e-07 * (var__main_t==""?0:Double.Parse(var__main_t,cul)) * (var__main_t==""?0:Double.Parse(var__main_t,cul)) * (var__main_t==""?0:Double.Parse(var__main_t,cul))) / (var__main_rad==""?0:Double.Parse(var__main_rad,cul))).ToString(cul);
				// sl starts as sidereal time at that midnight, in degrees, from t0. Adding the
				// day's UT angle × 1.00273790935, the ratio of sidereal to solar time, brings it
				// to the given instant. It is then divided by rad, offset by gl, and passed
				// through pai. azimuthmoon reads the result.
				var__main_sl = (100.46061837 + 36000.770053608 * (var__main_t0==""?0:Double.Parse(var__main_t0,cul)) + 0.000387933 * (var__main_t0==""?0:Double.Parse(var__main_t0,cul)) * (var__main_t0==""?0:Double.Parse(var__main_t0,cul)) - (var__main_t0==""?0:Double.Parse(var__main_t0,cul)) * (var__main_t0==""?0:Double.Parse(var__main_t0,cul)) * (var__main_t0==""?0:Double.Parse(var__main_t0,cul)) / 38710000).ToString(cul);
				var__main_sl = __main_ang(((var__main_sl==""?0:Double.Parse(var__main_sl,cul)) + (var__main_sjd==""?0:Double.Parse(var__main_sjd,cul)) * 1.00273790935).ToString(cul));
				var__main_sl = __main_pai((((var__main_sl==""?0:Double.Parse(var__main_sl,cul)) / (var__main_rad==""?0:Double.Parse(var__main_rad,cul)) + (var__main_gl==""?0:Double.Parse(var__main_gl,cul)))).ToString(cul));
				retval = "";
				return retval;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_juliandate");retval = "";
				return retval;
			}
		}
		//---------------------------------------------------------------------------
		private string __main_mnuupdate_click()
		{
			try
			{
				// cPPC is compared with the string "true". The result picks which of two download
				// addresses the browser is started on.
				if (cPPC == "true")
				{
					this.Other.Shell(var__main_browser,"http://downloads.example/suisei/suisei.cab");
				}
				else
				{
					this.Other.Shell(var__main_browser,"http://downloads.example/suisei/suisei_desktop_setup.exe");
				}
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_mnuupdate_click");
				return "";
			}
		}
		//---------------------------------------------------------------------------
		private string __main_frmsunearth_close()
		{
			try
			{
				// Closing this form stops timersid and restarts the compass and clock timers.
				__main_timersid.Enabled = false;
				__main_timercomp.Enabled = true;
				__main_timerclocks.Enabled = true;
				return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_frmsunearth_close");
				return "";
			}
		}
		//---------------------------------------------------------------------------
		private string __main_mnudescription_click()
		{
			string retval;
			
			try
			{
				// A last_re of "0" only shows a notice. Otherwise the description text is composed
				// before its form is shown.
				if (LCompareEqual(var__main_last_re,"0"))
				{
					MessageBox.Show("Please allow 5 seconds to compute the relevant data."," Suisei",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
					retval = "";
				}
				else {
				this.__main_txtdesc.Text = __main_composedescription();
				this.__main_frmdescription.show();
				__main_buttdum.Focus();retval = "";}
				return retval;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_mnudescription_click");retval = "";
				return retval;
			}
		}
		//---------------------------------------------------------------------------
		private string __main_jddatetime(string var__main_jdt,string var__main_modus)
		{
			string var__main_a = "";
			string var__main_b = "";
			string var__main_c = "";
			string var__main_d = "";
			string var__main_f = "";
			string var__main_g = "";
			string var__main_j = "";
			string var__main_l = "";
			string var__main_year = "";
			string var__main_day = "";
			string var__main_month = "";
			string var__main_s = "";
			string var__main_t = "";
			string retval;
			
			try
			{
				// Julian days begin at noon, so 0.5 is added to make the day start at midnight. l
				// is the day number and s is the fraction of the day.
				var__main_f = ((var__main_jdt==""?0:Double.Parse(var__main_jdt,cul)) + 0.5).ToString(cul);
				var__main_l = (Math.Floor((var__main_f==""?0:Double.Parse(var__main_f,cul)))).ToString(cul);
				var__main_s = ((var__main_f==""?0:Double.Parse(var__main_f,cul)) - (var__main_l==""?0:Double.Parse(var__main_l,cul))).ToString(cul);
				// The two tests are complementary, so b is set on every path. From day 2299161 on,
				// the Gregorian century correction is added; before it, b is l unchanged.
				if ((var__main_l==""?0:Double.Parse(var__main_l,cul)) >= 2299161)
				{
					// For jd 2451545.0: l = 2451545, g = floor(584328.75 / 36524.25) = 15, and b =
					// 2451545 + 1 + 15 - 3 = 2451558.
					var__main_g = (Math.Floor(((var__main_l==""?0:Double.Parse(var__main_l,cul)) - 1867216.25) / 36524.25)).ToString(cul);
					var__main_b = ((var__main_l==""?0:Double.Parse(var__main_l,cul)) + 1 + (var__main_g==""?0:Double.Parse(var__main_g,cul)) - Math.Floor((var__main_g==""?0:Double.Parse(var__main_g,cul)) / 4)).ToString(cul);
				}
				if ((var__main_l==""?0:Double.Parse(var__main_l,cul)) < 2299161)
				{
					var__main_b = var__main_l;
				}
				// Continuing the example: a = 2453082, t = 6715, d = 2452653, c = floor(429 /
				// 30.6001) = 14, and j = 429 - 428 + 0.5 = 1.5.
				var__main_a = ((var__main_b==""?0:Double.Parse(var__main_b,cul)) + 1524).ToString(cul);
				var__main_t = (Math.Floor(((var__main_a==""?0:Double.Parse(var__main_a,cul)) - 122.1) / 365.25)).ToString(cul);
				var__main_d = (Math.Floor(365.25 * (var__main_t==""?0:Double.Parse(var__main_t,cul)))).ToString(cul);
				var__main_c = (Math.Floor(((var__main_a==""?0:Double.Parse(var__main_a,cul)) - (var__main_d==""?0:Double.Parse(var__main_d,cul))) / 30.6001)).ToString(cul);
				var__main_j = ((var__main_a==""?0:Double.Parse(var__main_a,cul)) - (var__main_d==""?0:Double.Parse(var__main_d,cul)) - Math.Floor(30.6001 * (var__main_c==""?0:Double.Parse(var__main_c,cul))) + (var__main_s==""?0:Double.Parse(var__main_s,cul))).ToString(cul);
				// c counts months from March, so 14 and 15 map to January and February of the next
				// year. In the example, c = 14 gives month 1 and year 6715 - 4715 = 2000.
				if ((var__main_c==""?0:Double.Parse(var__main_c,cul)) <= 13)
				{
					var__main_month = ((var__main_c==""?0:Double.Parse(var__main_c,cul)) - 1).ToString(cul);
					var__main_year = ((var__main_t==""?0:Double.Parse(var__main_t,cul)) - 4716).ToString(cul);
				}
				if ((var__main_c==""?0:Double.Parse(var__main_c,cul)) > 13)
				{
					var__main_month = ((var__main_c==""?0:Double.Parse(var__main_c,cul)) - 13).ToString(cul);
					var__main_year = ((var__main_t==""?0:Double.Parse(var__main_t,cul)) - 4715).ToString(cul);
				}
				// The whole part of j is the day, and its fraction × 24 is the hour. In the
				// example, day 1 and j = 12.
				var__main_day = (Math.Floor((var__main_j==""?0:Double.Parse(var__main_j,cul)))).ToString(cul);
				var__main_j = (((var__main_j==""?0:Double.Parse(var__main_j,cul)) - (var__main_day==""?0:Double.Parse(var__main_day,cul))) * 24).ToString(cul);
				// An empty modus or "0" gives year/month/day, "1" adds " - " and the time, "2"
				// gives month/day only, and "3" the time only. Any other modus returns an empty
				// string. jd 2451545.0 with "1" gives "2000/01/01 - " followed by hours2hhmm of
				// 12. The year is not padded.
				switch(var__main_modus)
				{
					case "" :
					case "0" : 
						// Month and day are padded to two digits, so 7 prints as "07".
						retval = var__main_year + "/" + ((int)(var__main_month==""?0:Double.Parse(var__main_month,cul))).ToString("d2",cul) + "/" + ((int)(var__main_day==""?0:Double.Parse(var__main_day,cul))).ToString("d2",cul);
						break;
					case "1" : 
						retval = var__main_year + "/" + ((int)(var__main_month==""?0:Double.Parse(var__main_month,cul))).ToString("d2",cul) + "/" + ((int)(var__main_day==""?0:Double.Parse(var__main_day,cul))).ToString("d2",cul) + " - " + __main_hours2hhmm(var__main_j);
						break;
					case "2" : 
						retval = ((int)(var__main_month==""?0:Double.Parse(var__main_month,cul))).ToString("d2",cul) + "/" + ((int)(var__main_day==""?0:Double.Parse(var__main_day,cul))).ToString("d2",cul);
						break;
					case "3" : 
						retval = __main_hours2hhmm(var__main_j);
						break;
					default:
						retval = "";
						break;
				}
				return retval;
			}
			catch(Exception ex)
			{
				ShowError(ex, "__main_jddatetime");retval = "";
				return retval;
			}
		}
	}
	//---------------------------------------------------------------------------
}
