/*
 * Shows a comet's orbital elements in a list, reacts to taps on that list and on corners of the
 * form, and converts sky coordinates and times into display strings. All numbers are held as
 * strings in shared fields, parsed with cul, and an empty string counts as 0. showelements sets
 * isephem to "false" and fills the list. The orbit-size popup in lstephem_selectionchanged only
 * runs while isephem is not "true". The conversion methods return "" and hand back their results
 * through the shared fields raz, dez, eraz and edez, so callers read those fields after the call.
 * Every method catches any exception, reports it through ShowError with its own name, and returns
 * "".
 */
namespace Dbasic
{
	public partial class b4p
	{
		
		#region "Sub / Function :    Main  -  showelements"
		
		private string __main_showelements()
		{
			try
			{ 
				// Marking the list as showing elements lets taps on it open the orbit-size popup
				// in lstephem_selectionchanged.
				var__main_isephem = "false";
				__main_imgbuttephem.Text = var__main_cid;
				__main_imgbuttsubhead.Text = "Elements";
				__main_lstephem.Items.Clear();
				// The blank first row fixes the item indices: epoch is 1, perihelion passage 2 and
				// perihelion distance 3, which is the index the selection handler reacts to.
				__main_lstephem.Items.Add( "");
				__main_lstephem.Items.Add( " Epoch: " + var__main_epo + " (" + __main_jddatetime(var__main_epo, "0") + ")");
				__main_lstephem.Items.Add( " Perihelion passage: " + var__main_pas + "UT");
				// An eccentricity below 1 is a closed, elliptical orbit, so only then does the
				// distance line offer "more..." for the popup; an empty ecc parses as 0 and takes
				// this branch.
				if ((var__main_ecc==""?0:double.Parse(var__main_ecc, cul)) < 1)
				{
				__main_lstephem.Items.Add( " Perihelion distance: " + var__main_q + "AU  more...");
				}
					else
					{
					__main_lstephem.Items.Add( " Perihelion distance: " + var__main_q+ "AU");
					}
				
				__main_lstephem.Items.Add( " Eccentricity: " + var__main_ecc);
				__main_lstephem.Items.Add( " Visual Magnitude: " + var__main_mvh +" (1AU)");
				// The angle is multiplied by rad before formatting, so ma is held in the other
				// angular unit and converted here for display.
				__main_lstephem.Items.Add( " Mean anomaly: " + ((var__main_ma==""?0:double.Parse(var__main_ma, cul))*(var__main_rad==""?0:double.Parse(var__main_rad, cul))).ToString("n5", cul) + '°'.ToString(cul));
				__main_lstephem.Items.Add( " Orbit inclination " + var__main_ic0 + '°'.ToString(cul));
				__main_lstephem.Items.Add( " Ascending node: " + var__main_kn0 + '°'.ToString(cul));
				__main_lstephem.Items.Add( " Argument of perihelion: " + var__main_wn0 + '°'.ToString(cul));
				__main_lstephem.Items.Add( " Mean daily motion: " + ((var__main_nn==""?0:double.Parse(var__main_nn, cul))*(var__main_rad==""?0:double.Parse(var__main_rad, cul))).ToString("n8", cul) + '°'.ToString(cul));
				__main_lstephem.Items.Add( " Orbit: " + var__main_cometorbit);
				// Period and next passage are only listed for elliptical orbits; for ecc of 1 or
				// more these rows are left out.
				if ((var__main_ecc==""?0:double.Parse(var__main_ecc, cul)) < 1)
				{
					__main_lstephem.Items.Add( " Period: " + System.Math.Round(var__main_pu==""?0:double.Parse(var__main_pu, cul),5).ToString(cul) + " years");
					__main_lstephem.Items.Add( " Next Passage: " + var__main_np);
				}
				
					
				// While elements are shown, the toggle button offers to switch back to the
				// ephemerides.
				__main_butttoggledata.Text = "show ephemerides";
				return "";
			}
			catch (System.Exception _ex)
			{
				ShowError(_ex, "__main_showelements");
				return "";
			}
			
		}
		
		
		#endregion
		
		
		
		#region "Sub / Function :    Main  -  lstephem_selectionchanged"
		
		private string __main_lstephem_selectionchanged(string var__main_index, string var__main_value)
		{
			string var__main_l1 = "";
			string var__main_distperihel = "";
			string var__main_distaphel = "";
			string var__main_sma = "";
			try
			{
				// While the list holds ephemerides, the index no longer points at the
				// perihelion-distance row, so taps are ignored.
				if ((var__main_isephem.ToLower(cul)) == ("true"))
				{
					return "";
				}
				
				switch (var__main_index)
				{
					// Index 3 is the perihelion distance row added by showelements.
					case "3":
							// At ecc of 1 or more there is no aphelion, and at exactly 1 the
							// division by 1-ecc below would be by zero.
							if ((var__main_ecc==""?0:double.Parse(var__main_ecc, cul)) >= 1)
						{
							return "";
						}
						
						var__main_distperihel = var__main_q;
						// Semi-major axis a = q/(1-e) and aphelion Q = a(1+e); for q=0.5 and e=0.8
						// this gives a=2.5 and Q=4.5 AU.
						var__main_sma = ((var__main_q==""?0:double.Parse(var__main_q, cul))/(1-(var__main_ecc==""?0:double.Parse(var__main_ecc, cul)))).ToString(cul);
						var__main_distaphel = ((var__main_sma==""?0:double.Parse(var__main_sma, cul))*(1+(var__main_ecc==""?0:double.Parse(var__main_ecc, cul)))).ToString(cul);
						var__main_l1 = "Perihelion distance: " + (var__main_distperihel==""?0:double.Parse(var__main_distperihel, cul)).ToString("n6", cul) + "\r\n";
						var__main_l1 = var__main_l1 + "Aphelion distance: " + (var__main_distaphel==""?0:double.Parse(var__main_distaphel, cul)).ToString("n6", cul) + "\r\n";
						var__main_l1 = var__main_l1 + "Semi-major axis: " + (var__main_sma==""?0:double.Parse(var__main_sma, cul)).ToString("n6", cul) + "\r\n";
						// Uses the circumference of a circle with radius a. If pi holds π and au
						// holds 149597871, then a=2.5 gives about 2,349.88 mio km.
						var__main_l1 = var__main_l1 + "Orbit length: " +(2*(var__main_pi==""?0:double.Parse(var__main_pi, cul))*(var__main_sma==""?0:double.Parse(var__main_sma, cul))*(var__main_au==""?0:double.Parse(var__main_au, cul))/1000000).ToString("n2", cul) + " mio km" + "\r\n" + "\r\n";
						var__main_l1 = var__main_l1 + "Unit: AU = 149,597,871 km";
						System.Windows.Forms.MessageBox.Show(var__main_l1,  " Orbit size");
						break;
				}
				return "";
			}
			catch (System.Exception _ex)
			{
				ShowError(_ex, "__main_lstephem_selectionchanged");
				return "";
			}
			
		}
		
		
		#endregion
		
		
		
		#region "Sub / Function :    Main  -  frmmain_mousedown"
		
		private string __main_frmmain_mousedown(string var__main_x, string var__main_y)
		{
			try
			{
				// Taps in the top-left corner (x below 80, y below 100) open the odometer action;
				// empty coordinates parse as 0 and land here.
				if ((var__main_x==""?0:double.Parse(var__main_x, cul)) < 80)
				{
					if ((var__main_y==""?0:double.Parse(var__main_y, cul)) < 100)
					{
						__main_mnuodometer_click();
						return "";
					}
					
				}
				
				// Taps in the top-right area (x above 160, y below 100) open the moon action; taps
				// with x from 80 to 160 do nothing.
				if ((var__main_x==""?0:double.Parse(var__main_x, cul)) > 160)
				{
					if ((var__main_y==""?0:double.Parse(var__main_y, cul)) < 100)
					{
						__main_mnumoon_click();
					}
					
				}
				
				return "";
			}
			catch (System.Exception _ex)
			{
				ShowError(_ex, "__main_frmmain_mousedown");
				return "";
			}
			
		}
		
		
		#endregion
		
		
		#region "Sub / Function :    Main  -  degreetimemmss"
		
		private string __main_degreetimemmss(string var__main_x)
		{
			string var__main_h = "";
			string var__main_m = "";
			string var__main_m1 = "";
			string var__main_s = "";
			string var__main_s1 = "";
			try
			{
				// Multiplying by rad and dividing by 15 turns the angle into hours at 15 degrees
				// per hour; h is whole hours, m minutes and s seconds, each taken from the
				// fraction left over by the step before.
				var__main_m1 = ((var__main_x==""?0:double.Parse(var__main_x, cul))*(var__main_rad==""?0:double.Parse(var__main_rad, cul))/15).ToString(cul);
				var__main_h = System.Math.Floor((var__main_m1==""?0:double.Parse(var__main_m1, cul))).ToString(cul);
				var__main_m = (((var__main_m1==""?0:double.Parse(var__main_m1, cul))-(var__main_h==""?0:double.Parse(var__main_h, cul)))*60).ToString(cul);
				var__main_s = (((var__main_m==""?0:double.Parse(var__main_m, cul))-System.Math.Floor((var__main_m==""?0:double.Parse(var__main_m, cul))))*60).ToString(cul);
				var__main_s1 = ((var__main_s==""?0:double.Parse(var__main_s, cul))-System.Math.Floor((var__main_s==""?0:double.Parse(var__main_s, cul)))).ToString(cul);
				// The int casts truncate m and s to whole numbers. The rounded fraction s1 is then
				// added back onto the seconds, so the seconds show one decimal place.
				return (((int)(var__main_m==""?0:double.Parse(var__main_m, cul))).ToString("d1", cul) + "m" + (double.Parse(((int)(var__main_s==""?0:double.Parse(var__main_s, cul))).ToString("d2", cul), cul)
							+ System.Math.Round(var__main_s1==""?0:double.Parse(var__main_s1, cul),1)).ToString(cul) + "s");
			}
			catch (System.Exception _ex)
			{
				ShowError(_ex, "__main_degreetimemmss");
				return "";
			}
			
		}
		
		
		#endregion
		
		
		#region "Sub / Function :    Main  -  ecliptic2equator"
		
		private string __main_ecliptic2equator(string var__main_elg, string var__main_ebg)
		{
			string var__main_co = "";
			string var__main_si = "";
			string var__main_kk = "";
			try
			{ 
				// co, kk and si are the x, y and z parts of the unit direction vector, rotated
				// about the x axis by the obliquity ep; Math.Cos and Math.Sin take radians, so
				// elg, ebg and ep must be in radians.
				var__main_co = (System.Math.Cos(var__main_ebg==""?0:double.Parse(var__main_ebg, cul))*System.Math.Cos(var__main_elg==""?0:double.Parse(var__main_elg, cul))).ToString(cul);
				var__main_kk = (System.Math.Cos(var__main_ebg==""?0:double.Parse(var__main_ebg, cul))*System.Math.Sin(var__main_elg==""?0:double.Parse(var__main_elg, cul))*System.Math.Cos(var__main_ep==""?0:double.Parse(var__main_ep, cul))-System.Math.Sin(var__main_ebg==""?0:double.Parse(var__main_ebg, cul))*System.Math.Sin(var__main_ep==""?0:double.Parse(var__main_ep, cul))).ToString(cul);
				var__main_si = (System.Math.Cos(var__main_ebg==""?0:double.Parse(var__main_ebg, cul))*System.Math.Sin(var__main_elg==""?0:double.Parse(var__main_elg, cul))*System.Math.Sin(var__main_ep==""?0:double.Parse(var__main_ep, cul))+System.Math.Sin(var__main_ebg==""?0:double.Parse(var__main_ebg, cul))*System.Math.Cos(var__main_ep==""?0:double.Parse(var__main_ep, cul))).ToString(cul);
				var__main_raz = __main_atnq(var__main_kk, var__main_co);
				// atan(z/sqrt(x²+y²)) gives the declination from the vector parts.
				var__main_dez = System.Math.Atan((var__main_si==""?0:double.Parse(var__main_si, cul))/System.Math.Sqrt((var__main_co==""?0:double.Parse(var__main_co, cul))*(var__main_co==""?0:double.Parse(var__main_co, cul))+(var__main_kk==""?0:double.Parse(var__main_kk, cul))*(var__main_kk==""?0:double.Parse(var__main_kk, cul)))).ToString(cul);
				return "";
			}
			catch (System.Exception _ex)
			{
				ShowError(_ex, "__main_ecliptic2equator");
				return "";
			}
			
		}
		
		
		#endregion
		
		#region "Sub / Function :    Main  -  azimuth2equatorial"
		
		private string __main_azimuth2equatorial(string var__main_a, string var__main_h, string var__main_st)
		{
			string var__main_co = "";
			string var__main_kk = "";
			string var__main_si = "";
			try
			{ 
				// co, kk and si are the direction vector in the equatorial frame, built from
				// azimuth a, altitude h and latitude gb, all taken by Math.Cos and Math.Sin as
				// radians.
				var__main_co = (0-System.Math.Cos( var__main_h==""?0:double.Parse(var__main_h, cul))*System.Math.Sin( var__main_a==""?0:double.Parse(var__main_a, cul))).ToString(cul);
				var__main_kk = (System.Math.Sin( var__main_h==""?0:double.Parse(var__main_h, cul))*System.Math.Cos( var__main_gb==""?0:double.Parse(var__main_gb, cul))-System.Math.Cos( var__main_h==""?0:double.Parse(var__main_h, cul))*System.Math.Cos( var__main_a==""?0:double.Parse(var__main_a, cul))*System.Math.Sin( var__main_gb==""?0:double.Parse(var__main_gb, cul))).ToString(cul);
				var__main_si = (System.Math.Sin( var__main_h==""?0:double.Parse(var__main_h, cul))*System.Math.Sin( var__main_gb==""?0:double.Parse(var__main_gb, cul))+System.Math.Cos( var__main_h==""?0:double.Parse(var__main_h, cul))*System.Math.Cos( var__main_a==""?0:double.Parse(var__main_a, cul))*System.Math.Cos( var__main_gb==""?0:double.Parse(var__main_gb, cul))).ToString(cul);
				// Right ascension is st minus the hour angle from atnq(co, kk), passed through
				// pai. Unlike ecliptic2equator, both results here are multiplied by rad before
				// they are stored.
				var__main_eraz = (double.Parse( __main_pai(((var__main_st==""?0:double.Parse(var__main_st, cul))-double.Parse(__main_atnq(var__main_co, var__main_kk), cul)).ToString(cul)), cul)*( var__main_rad==""?0:double.Parse(var__main_rad, cul))).ToString(cul);
				var__main_edez = (System.Math.Atan(( var__main_si==""?0:double.Parse(var__main_si, cul))/System.Math.Sqrt(( var__main_co==""?0:double.Parse(var__main_co, cul))*( var__main_co==""?0:double.Parse(var__main_co, cul))+( var__main_kk==""?0:double.Parse(var__main_kk, cul))*( var__main_kk==""?0:double.Parse(var__main_kk, cul))))*( var__main_rad==""?0:double.Parse(var__main_rad, cul))).ToString(cul);
				return "";
			}
			catch (System.Exception _ex)
			{
				ShowError(_ex, "__main_azimuth2equatorial");
				return "";
			}
			
		}
		
		
		#endregion
		
		#region "Sub / Function :    Main  -  hours2hhmmss"
		
		private string __main_hours2hhmmss(string var__main_x)
		{
			try
			{ 
				// timeFormat is a shared field, and this overwrite stays in place after the call
				// returns.
				timeFormat = "HH:mm:ss";
				// Hours become ticks and are wrapped modulo one day, so 25.5 hours becomes 1.5
				// hours and prints as "01:30:00". A negative input keeps its sign under %, and
				// DateTime then rejects the negative tick count, so the catch returns "".
				var__main_x = (( var__main_x==""?0:double.Parse(var__main_x, cul)) * System.TimeSpan.TicksPerHour).ToString(cul);
				var__main_x = ((var__main_x==""?0:double.Parse(var__main_x, cul)) % System.TimeSpan.TicksPerDay).ToString(cul);
				return (new System.DateTime((long)(var__main_x==""?0:double.Parse(var__main_x, cul)))).ToString(timeFormat, cul);
			}
			catch (System.Exception _ex)
			{
				ShowError(_ex, "__main_hours2hhmmss");
				return "";
			}
			
		}
		
		
		#endregion
		
		#region "Sub / Function :    Main  -  frmmain_close"
		
		private string __main_frmmain_close()
		{
			try
			{
				// Closing the form runs the same exit routine as the program's own exit path.
				__main_exitprogram();
				return "";
			}
			catch (System.Exception _ex)
			{
				ShowError(_ex, "__main_frmmain_close");
				return "";
			}
			
		}
		
		
		#endregion
	}
}
