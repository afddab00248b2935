/*
 * Fills an ephemeris list, a rise and set panel and two chart forms from shared string fields that
 * hold the current comet and observer values. It also solves Kepler's equation by Newton
 * iteration. Every number is kept in a string field and parsed with the culture cul each time it
 * is used, with an empty string counting as 0. Methods therefore pass data by writing and reading
 * these fields; their return values are always "", except for the Kepler solver. Several methods
 * first call a helper such as __main_computecomet or __main_juliandate and then read the shared
 * fields. Each method catches any exception, passes it to ShowError with its own name, and returns
 * "".
 */
using System;
using System.Drawing;
namespace Dbasic
{
	public partial class b4p {
	
    /// <summary>
    /// Rebuilds the ephemeris list from the current shared fields, one line per quantity after a
    /// blank first item. Apart from the galactic call and the unit scaling, it only formats values
    /// that are already stored. It sets var__main_isephem to "true" before filling the list.
    /// </summary>
    private string __main_showephem()
    {
    	try{
        var__main_isephem = "true";
        __main_imgbuttephem.Text = var__main_cid;
        __main_imgbuttsubhead.Text = "Ephemerides";
        // Clearing the list first makes repeated calls replace the list instead of appending to
        // it. The empty item then gives a blank first row.
        __main_lstephem.Items.Clear();
        __main_lstephem.Items.Add("");
        // Each angle is parsed and multiplied by var__main_rad before it reaches a formatter.
        // Right ascension goes through __main_degreera and declination through __main_degreede,
        // while the other angles use __main_degreedhm.
        __main_lstephem.Items.Add(" Right Ascension: " + __main_degreera(((var__main_raz==""?0:double.Parse(var__main_raz, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul)));
        __main_lstephem.Items.Add(" Declination: " + __main_degreede(((var__main_dez==""?0:double.Parse(var__main_dez, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul)));
        __main_lstephem.Items.Add(" Heliocentric Longitude: " + __main_degreedhm(((var__main_l_p==""?0:double.Parse(var__main_l_p, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul)));
        __main_lstephem.Items.Add(" Heliocentric Latitude: " + __main_degreedhm(((var__main_b_p==""?0:double.Parse(var__main_b_p, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul)));
        __main_lstephem.Items.Add(" Ecliptic Longitude: " + __main_degreedhm(((var__main_l_c==""?0:double.Parse(var__main_l_c, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul)));
        __main_lstephem.Items.Add(" Ecliptic Latitude: " + __main_degreedhm(((var__main_b_c==""?0:double.Parse(var__main_b_c, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul)));
        // This call comes just before the two galactic lines, which read var__main_g_lon and
        // var__main_g_lat. Its return value is discarded.
        __main_galactic(var__main_raz, var__main_dez, var__main_jd);
        __main_lstephem.Items.Add(" Galactic Longitude: " + __main_degreedhm(((var__main_g_lon==""?0:double.Parse(var__main_g_lon, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul)));
        __main_lstephem.Items.Add(" Galactic Latitude: " + __main_degreedhm(((var__main_g_lat==""?0:double.Parse(var__main_g_lat, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul)));
        // Elongation is formatted here rather than by a helper: two decimals and a degree sign. A
        // scaled value of 28.6479 shows as 28.65° in a culture that uses a dot.
        __main_lstephem.Items.Add(" Elongation: " + ((var__main_el == "" ? 0 : double.Parse(var__main_el, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul))) .ToString("n2", cul) + '°' .ToString(cul));
        // The two distances are shown as stored, without var__main_rad scaling, rounded to five
        // decimals and followed by AU.
        __main_lstephem.Items.Add(" Distance Earth: " + Math.Round((var__main_re==""?0:double.Parse(var__main_re, cul)), 5) .ToString(cul) + " AU");
        __main_lstephem.Items.Add(" Distance Sun: " + Math.Round((var__main_r_p==""?0:double.Parse(var__main_r_p, cul)), 5) .ToString(cul) + " AU");
        // Light time is var__main_re divided by 173.14463348442 and multiplied by var__main_pi2,
        // then formatted by __main_degreetimemmss. For var__main_re = 2, the quotient before that
        // multiplication is about 0.011551.
        __main_lstephem.Items.Add(" Light time: " + __main_degreetimemmss((((var__main_re==""?0:double.Parse(var__main_re, cul)) / 173.14463348442) * (var__main_pi2==""?0:double.Parse(var__main_pi2, cul))) .ToString(cul)));
        // Magnitude is rounded to one decimal, so 7.46 shows as 7.5.
        __main_lstephem.Items.Add(" Visual Magnitude: " + Math.Round((var__main_mv==""?0:double.Parse(var__main_mv, cul)), 1) .ToString(cul));
        // The toggle button is labelled "show elements" to match the list just filled.
        __main_butttoggledata.Text = "show elements";
        return "";
   		} catch (Exception e) { ShowError(e, "__main_showephem"); return ""; }
    }
    /// <summary>
    /// Clicking the main header runs exactly the charts menu handler.
    /// </summary>
    private string __main_imgbuttmainhead_click()
    {
    	try{
        __main_mnucharts_click();
        return "";
      } catch (Exception e) { ShowError(e, "__main_imgbuttmainhead_click"); return ""; }
    }
    private string __main_imgbuttpa_click()
    {
    	try{
        // Flips var__main_panup between "true" and "false". Any value other than "true" (in any
        // letter case), including "", becomes "true".
        var__main_panup = (!(var__main_panup.ToLower(cul) == "true")).ToString(cul).ToLower(cul);
        // When the flag becomes "true", the panel is moved with "158", "270", "1" and the method
        // returns at once. The label text is therefore rebuilt only on the other path, just before
        // the move in the opposite direction.
        if (var__main_panup.ToLower(cul) == "true")
        {
            __main_panelmove("158", "270", "1");
            return "";
        }
        // The label text is built in a local string and assigned once at the end. Every line ends
        // in CR LF except the last one.
        string string__main_labriseset = "";
        string__main_labriseset = (string__main_labriseset + "Right ascension: " + __main_degreera((((var__main_raz==""?0:double.Parse(var__main_raz, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul))) + "\r\n");
        string__main_labriseset = (string__main_labriseset + "Declination: " + __main_degreede((((var__main_dez==""?0:double.Parse(var__main_dez, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul))) + "\r\n");
        // A rise time that LCompareEqual finds equal to "0" selects the "never rises or sets"
        // line. Otherwise rise and set times are formatted with __main_hours2hhmm, and their
        // azimuths are rounded to whole degrees.
        if (LCompareEqual(var__main_lrt, "0") == false)
        {
        	
            string__main_labriseset = (string__main_labriseset + "Rise: " + __main_hours2hhmm(var__main_lrt) + " at azimuth " + Math.Round((var__main_lra==""?0:double.Parse(var__main_lra, cul)), 0) .ToString(cul) + '°' .ToString(cul) + "\r\n");
            string__main_labriseset = (string__main_labriseset + "Set: " + __main_hours2hhmm(var__main_lst) + " at azimuth " + Math.Round((var__main_lsa==""?0:double.Parse(var__main_lsa, cul)), 0) .ToString(cul) + '°' .ToString(cul) + "\r\n");
        }
        else
        {
            string__main_labriseset = (string__main_labriseset + "Comet never rises or sets\r\n");
        }
        // Maximum elevation is rounded to one decimal and paired with the time stored in
        // var__main_ltt.
        string__main_labriseset = (string__main_labriseset + "Elevation: " + Math.Round((var__main_me==""?0:double.Parse(var__main_me, cul)), 1) .ToString(cul) + '°' .ToString(cul) + " max. at " + __main_hours2hhmm(var__main_ltt) + "\r\n");
        // var__main_ha is in degrees, and dividing by 15 turns it into hours. For example, ha = 45
        // shows as 3 hours in long form, followed by "(45°)". __main_nextriseset sets this field,
        // so the value shown can be from its last run.
        string__main_labriseset = (string__main_labriseset + "Current Hour Angle: " + __main_hours2hhmmlong((((var__main_ha==""?0:double.Parse(var__main_ha, cul))  / 15D) .ToString(cul))) + " (" + Math.Round((var__main_ha==""?0:double.Parse(var__main_ha, cul)), 2) .ToString(cul) + '°' .ToString(cul) + ")");
        __main_labriseset.Text = string__main_labriseset;
        __main_panelmove("270", "158", (-1D) .ToString(cul));
        return "";
      } catch (Exception e) { ShowError(e, "__main_imgbuttpa_click"); return ""; }
    }
    /// <summary>
    /// When the settings form closes, copies the text boxes into the shared observer fields and
    /// then redraws the compass. The redraw comes only after all five fields are set.
    /// </summary>
    private string __main_frmsetting_close()
    {
    	try{
        var__main_geo_lon = __main_txtlong.Text;
        var__main_geo_lat = __main_txtlat.Text;
        var__main_geo_alt = __main_txtalt.Text;
        var__main_zt = __main_txtzt.Text;
        // The index of the selected row in the city table is stored as a string, not the city
        // itself.
        var__main_lastcity = __main_tblcity.CurrentCell.RowNumber.ToString(cul);
        __main_drawcompass();
        return "";
      } catch (Exception e) { ShowError(e, "__main_frmsetting_close"); return ""; }
    }
    /// <summary>
    /// Solves Kepler's equation E - e*sin(E) = M for the eccentric anomaly E by Newton iteration,
    /// starting from E = M + e when sin(M) >= 0 and E = M - e otherwise. That start lies beyond the
    /// root within the same half turn, so the iteration converges for every e below 1 and every M.
    /// Angles are in radians. It returns the last E, not the final refined
    /// value d, so the result is one step behind, within 0.000001 of the converged value.
    /// </summary>
    private string __main_keplerorbitcomet(string var__main_mano,string var__main_ex) 
    {
    	try{
        string string__main_e1 = "", string__main_d = "", string__main_delta_e = "";
        // Start value: with M = 1 and e = 0.5, sin(1) is not negative, so E starts at 1.5. With M
        // = 4, sin(4) < 0, so E starts at 3.5. Empty arguments count as 0. With e = 0 the first
        // step gives d = M and a delta of 0, so M itself is returned.
        string__main_e1 = ((var__main_mano==""?0:double.Parse(var__main_mano, cul)) + (Math.Sin((var__main_mano==""?0:double.Parse(var__main_mano, cul))) >= 0 ? 1 : -1) * (var__main_ex==""?0:double.Parse(var__main_ex, cul))) .ToString(cul);
        // The loop condition compares delta_e with "10" and is not what ends the loop. The exit
        // comes only from the two breaks below, once a Newton step changes E by at most 0.000001
        // in either direction.
        while (LCompareEqual(string__main_delta_e, "10") == false)
        {
            // Newton step: E' = E + (M - E + e*sin(E)) / (1 - e*cos(E)). For example, with M = 1
            // and e = 0.5, the first step from E = 1.5 gives about 1.5 - 0.00125 / 0.9646 ≈ 1.4987.
            string__main_d = ((string__main_e1==""?0:double.Parse(string__main_e1, cul)) + ((var__main_mano==""?0:double.Parse(var__main_mano, cul)) - (string__main_e1==""?0:double.Parse(string__main_e1, cul)) + (var__main_ex==""?0:double.Parse(var__main_ex, cul)) * Math.Sin((string__main_e1==""?0:double.Parse(string__main_e1, cul)))) / (1 - (var__main_ex==""?0:double.Parse(var__main_ex, cul))  * Math.Cos((string__main_e1==""?0:double.Parse(string__main_e1, cul))))) .ToString(cul);
            // delta_e is the size of this Newton step. It is kept as a string and is read by the
            // loop condition as well as by the two tests below.
            string__main_delta_e = ((string__main_d==""?0:double.Parse(string__main_d, cul)) - (string__main_e1==""?0:double.Parse(string__main_e1, cul))) .ToString(cul);
            // Together the two tests stop the loop when delta_e lies between -0.000001 and
            // 0.000001. Any larger step, in either direction, falls through to the update.
            if ((string__main_delta_e==""?0:double.Parse(string__main_delta_e, cul)) >= 0)
            {
                if ((string__main_delta_e==""?0:double.Parse(string__main_delta_e, cul)) <= 0.000001)
                {
                    break;
                }
            }
            if ((string__main_delta_e==""?0:double.Parse(string__main_delta_e, cul)) < 0)
            {
                if ((string__main_delta_e==""?0:double.Parse(string__main_delta_e, cul)) >= -0.000001)
                {
                    break;
                }
            }
            string__main_e1 = string__main_d;
        }
        return string__main_e1;
      } catch (Exception e) { ShowError(e, "__main_keplerorbitcomet"); return ""; }
    }
    private string __main_mnuexit_click()
    {
    	try{
        // The exit menu only closes the main form.
        __main_frmmain.close();
        return "";
      } catch (Exception e) { ShowError(e, "__main_mnuexit_click"); return ""; }
    }
    private string __main_txtdesc_keypress(string var__main_key)
    {
    	try{
        // var__main_key is never read, so every key press on the description box is marked
        // handled, whatever the key.
        __main_txtdesc.handled = true;
        return "";
      } catch (Exception e) { ShowError(e, "__main_txtdesc_keypress"); return ""; }
    }
    /// <summary>
    /// Draws both panels of the sun-earth form. The upper panel is a world map with the comet's
    /// ground point and a red marker; the lower is a sky chart with a horizon curve, a green
    /// vertical line and the comet. __main_computecomet is called before any shared field is read
    /// here.
    /// </summary>
    private string __main_generateviews()
    {
    	try{
        string __main_i = "", __main_d = "", __main_g = "", __main_l = "", __main_b = "", __main_gha = "", __main_lastx = "", __main_lasty = "";
        double step0,limit0;
        // The backgrounds are drawn first so that every marker and line lands on top of them. The
        // map covers y 20 to 160, and the star chart starts at y 160.
        __main_frmsunearth.drawImage(__main_frmsunearth.graphics, this.Other.GetBitmapFromString(b4pdir + "\\images\\worldmap.bmp"), 0, 20, 240, 140);
        __main_frmsunearth.drawImage(__main_frmsunearth.graphics, this.Other.GetBitmapFromString(b4pdir + "\\images\\starbkg.bmp"), 0, 160, 240, 252);
        __main_computecomet();
        // l = sl - raz - gl is passed through __main_pai and scaled to give gha. __main_l is
        // reused further down for the N/S label.
        __main_l = (((var__main_sl==""?0:double.Parse(var__main_sl, cul)) - (var__main_raz==""?0:double.Parse(var__main_raz, cul))) - (var__main_gl==""?0:double.Parse(var__main_gl, cul))) .ToString(cul);
        __main_gha = (double.Parse(__main_pai(__main_l), cul) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul);
        // A single correction of 360 in either direction brings gha into -180..180 when it is at
        // most one turn outside. For example, 250 becomes -110.
        if ((__main_gha==""?0:double.Parse(__main_gha, cul)) > 180)
        {
            __main_gha = ((__main_gha==""?0:double.Parse(__main_gha, cul)) - 360) .ToString(cul);
        }
        if ((__main_gha==""?0:double.Parse(__main_gha, cul)) < -180)
        {
            __main_gha = ((__main_gha==""?0:double.Parse(__main_gha, cul)) + 360) .ToString(cul);
        }
        // The world map is 240x140 pixels for 360x180 degrees, so there are 0.6667 pixels per
        // degree, centred at (120, 80). For example, gha = -90° puts the point at x = 120 + 60 =
        // 180.
        __main_i = ((__main_gha==""?0:double.Parse(__main_gha, cul)) * 0.6667) .ToString(cul);
        // Declination uses the same 0.6667 pixels per degree. With y = 80 - d, positive values
        // plot above the map's middle row.
        __main_d = ((var__main_dez==""?0:double.Parse(var__main_dez, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul)) * 0.6667) .ToString(cul);
        // The hemisphere letters follow the signs: negative gha gets "E" and zero or positive gets
        // "W"; negative declination gets "S", otherwise "N". The coordinate text shows absolute
        // values after the letters.
        if ((__main_gha==""?0:double.Parse(__main_gha, cul)) < 0)
        {
            __main_g = "E ";
        }
        else
        {
            __main_g = "W ";
        }
        if ((var__main_dez==""?0:double.Parse(var__main_dez, cul)) < 0)
        {
            __main_l = "S ";
        }
        else
        {
            __main_l = "N ";
        }
        // Colors OR an RGB hex value with "FF000000". Parsed with NumberStyles.HexNumber into an
        // int, "FF000000" is the two's-complement value -16777216. That sets the alpha byte to
        // 255, so every such color is fully opaque.
        __main_frmsunearth.circle(__main_frmsunearth.graphics, (int)(120 - (__main_i==""?0:double.Parse(__main_i, cul))), (int)(80 - (__main_d==""?0:double.Parse(__main_d, cul))), 4, Color.FromArgb(int.Parse("FFD700", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)), true);
        // The red marker uses var__main_gl and var__main_gb and is placed at x = 120 + i. That is
        // the opposite sign from the comet point's 120 - i. Its radius is 2.
        __main_i = ((var__main_gl==""?0:double.Parse(var__main_gl, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul)) * 0.6667) .ToString(cul);
        __main_b = ((var__main_gb==""?0:double.Parse(var__main_gb, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul)) * 0.6667) .ToString(cul);
        __main_frmsunearth.circle(__main_frmsunearth.graphics, (int)(120 + (__main_i==""?0:double.Parse(__main_i, cul))), (int)(80 - (__main_b==""?0:double.Parse(__main_b, cul))), 2, Color.FromArgb(int.Parse("FF0000", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)), true);
        __main_imgbuttcoords.Text = __main_g + __main_degreedhm(System.Math.Abs((__main_gha==""?0:double.Parse(__main_gha, cul))) .ToString(cul)) + "   " + __main_l + __main_degreedhm(System.Math.Abs((var__main_dez==""?0:double.Parse(var__main_dez, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul));
        // sl scaled to degrees and divided by 15 gives hours, so 90 degrees shows as 6 hours.
        __main_imgbuttsid.Text = "Sidereal time: " + __main_hours2hhmmss((((var__main_sl==""?0:double.Parse(var__main_sl, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) / 15D) .ToString(cul));
        // The sky chart maps right ascension to x = 240 - 0.6667·ra, putting 0 at the right edge
        // and 360 at the left. Declination maps to y = 206 - 0.6571428571428571·dec. This call,
        // with both leading arguments "0", seeds the polyline start from var__main_eraz and
        // var__main_edez, which are used without var__main_rad scaling.
        __main_azimuth2equatorial("0", "0", var__main_sl);
        __main_lastx = (240 - (0.6667 * (var__main_eraz==""?0:double.Parse(var__main_eraz, cul)))) .ToString(cul);
        __main_lasty = (206 - (0.6571428571428571 * (var__main_edez==""?0:double.Parse(var__main_edez, cul)))) .ToString(cul);

        // The loop form would also count downward for a negative step. With step 10 and limit 360
        // it visits 0, 10, …, 360: 37 values, both ends included.
        step0 = 10;
        limit0 = 360;
        for (__main_d = "0"; ((Double.Parse(__main_d, cul) >= 0 && step0 < 0) || (Double.Parse(__main_d, cul) <= limit0 && step0 > 0)); __main_d = (Double.Parse(__main_d, cul) + step0).ToString(cul))
        {
            // Each azimuth d in degrees is divided by var__main_rad before the call, and the
            // second argument stays "0". Here __main_d is the loop counter, no longer the
            // declination offset used above.
            __main_azimuth2equatorial((((__main_d==""?0:double.Parse(__main_d, cul)) / (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString(cul)), "0", var__main_sl);
            __main_i = (240 - (0.6667 * (var__main_eraz==""?0:double.Parse(var__main_eraz, cul)))) .ToString(cul);
            __main_g = (206 - (0.6571428571428571 * (var__main_edez==""?0:double.Parse(var__main_edez, cul)))) .ToString(cul);
            // When the new x lies left of the previous one, the start x is moved to the new x.
            // That segment is then drawn vertically from the old y to the new y instead of
            // slanting left. Segments that go right are drawn unchanged.
            if ((__main_lastx==""?0:double.Parse(__main_lastx, cul)) > (__main_i==""?0:double.Parse(__main_i, cul)))
            {
                __main_lastx = __main_i;
            }
            __main_frmsunearth.line(__main_frmsunearth.graphics, (int)((__main_lastx==""?0:double.Parse(__main_lastx, cul))), (int)((__main_lasty==""?0:double.Parse(__main_lasty, cul))), (int)((__main_i==""?0:double.Parse(__main_i, cul))), (int)((__main_g==""?0:double.Parse(__main_g, cul))), Color.FromArgb(int.Parse("C6C3C6", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)), false, false);
            __main_lastx = __main_i;
            __main_lasty = __main_g;
        }
        // The green line spans the sky chart from y 160 to 253 at the x of sl. Unlike eraz, sl is
        // scaled by var__main_rad first, so a scaled sl of 90 degrees gives x = 180.
        __main_i = (240 - (0.6667 * (var__main_sl==""?0:double.Parse(var__main_sl, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul)) )) .ToString(cul);
        __main_frmsunearth.line(__main_frmsunearth.graphics, (int)((__main_i==""?0:double.Parse(__main_i, cul))), 160, (int)((__main_i==""?0:double.Parse(__main_i, cul))), 253, Color.FromArgb(0, 255, 0), false, false);
        __main_i = (240 - (0.6667 * (var__main_raz==""?0:double.Parse(var__main_raz, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul)) )) .ToString(cul);
        __main_g = (206 - (0.6571428571428571 * (var__main_dez==""?0:double.Parse(var__main_dez, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul)) )) .ToString(cul);
        // The comet is drawn last on the sky chart, using the same mapping as the horizon curve,
        // in gold with radius 4.
        __main_frmsunearth.circle(__main_frmsunearth.graphics, (int)((__main_i==""?0:double.Parse(__main_i, cul))), (int)((__main_g==""?0:double.Parse(__main_g, cul))), 4, Color.FromArgb(int.Parse("FFD700", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)), true);
        return "";
      } catch (Exception e) { ShowError(e, "__main_generateviews"); return ""; }
    }
    /// <summary>
    /// Works out the time left until the next set, rise and transit from the clock and the shared
    /// fields. __main_juliandate is called with the current ticks before any field is read.
    /// var__main_ha is written back to the shared state, where the rise and set panel reads it.
    /// </summary>
    private string __main_nextriseset()
    {
    	try{
        
        __main_juliandate(DateTime.Now.Ticks.ToString(cul));
        string __main_time = "", __main_nextset = "", __main_nextrise = "", __main_nexttransit = "";
        // The hour angle is sl - raz passed through __main_pai and then scaled to degrees.
        var__main_ha = (double.Parse(__main_pai((((var__main_sl==""?0:double.Parse(var__main_sl, cul)) - (var__main_raz==""?0:double.Parse(var__main_raz, cul)))) .ToString(cul)), cul) * (var__main_rad==""?0:double.Parse(var__main_rad, cul)) ) .ToString(cul);
        // Local clock time as decimal hours: 14:30:36 gives 14 + 0.5 + 0.01 = 14.51.
        __main_time = ((new DateTime(DateTime.Now.Ticks).Hour + new DateTime(DateTime.Now.Ticks).Minute / 60D + new DateTime(DateTime.Now.Ticks).Second / 3600D) ).ToString(cul);
        // The set time minus the clock time goes through __main_hrs before formatting. A set at
        // 20.0 with the clock at 14.51 gives 5.49 hours.
        __main_nextset = __main_hrs((((var__main_set==""?0:double.Parse(var__main_set, cul)) - (__main_time==""?0:double.Parse(__main_time, cul)))) .ToString(cul));
        __main_imgbuttnextset.Text = __main_hours2hhmmss(__main_nextset);
        __main_nextrise = __main_hrs((((var__main_rise==""?0:double.Parse(var__main_rise, cul)) - (__main_time==""?0:double.Parse(__main_time, cul)))) .ToString(cul));
        __main_imgbuttnextrise.Text = __main_hours2hhmmss(__main_nextrise);
        // The wait until transit is 24 - ha/15 hours before __main_hrs. For example, ha = 30
        // degrees gives 22 and ha = 0 gives 24.
        __main_nexttransit = __main_hrs(((24 - ((var__main_ha==""?0:double.Parse(var__main_ha, cul))  / 15D)) .ToString(cul)));
        __main_imgbuttnexttransit.Text = __main_hours2hhmmss(__main_nexttransit);
        return "";
      } catch (Exception e) { ShowError(e, "__main_nextriseset"); return ""; }
    }
    /// <summary>
    /// Draws a top-down view on the ecliptic plane with the Sun at (120, 135): a circle of radius
    /// r_sun plus two points placed by longitude and distance. Heliocentric latitude appears only
    /// in a label.
    /// </summary>
    private string __main_mnuplotorbit_click()
    {
    	try{
        string __main_multiplier = "", __main_d = "", __main_i = "";
        // Scales so that the larger of r_p and r_sun maps to 90 pixels, and equal values use
        // r_sun. For example, r_p = 3 and r_sun = 1 give a multiplier of 30: a blue circle of
        // radius 30 and a comet 90 pixels out.
        if ((var__main_r_p==""?0:double.Parse(var__main_r_p, cul))  > (var__main_r_sun==""?0:double.Parse(var__main_r_sun, cul)) )
        {
            __main_multiplier = (90 / (var__main_r_p==""?0:double.Parse(var__main_r_p, cul))) .ToString(cul);
        }
        else
        {
            __main_multiplier = (90 / (var__main_r_sun==""?0:double.Parse(var__main_r_sun, cul))) .ToString(cul);
        }
        // The first line call, with both flags true, covers the full 240 by 270 area in black
        // before anything else is drawn. The two dark red axes then cross at the Sun.
        __main_frmorbit.line(__main_frmorbit.graphics, 0, 0, 240, 270, Color.FromArgb(0, 0, 0), true, true);
        __main_frmorbit.line(__main_frmorbit.graphics, 120, 20, 120, 260, Color.FromArgb(128, 0, 0), false, false);
        __main_frmorbit.line(__main_frmorbit.graphics, 0, 135, 240, 135, Color.FromArgb(128, 0, 0), false, false);
        __main_frmorbit.circle(__main_frmorbit.graphics, 120, 135, 4, Color.FromArgb(int.Parse("FFFF00", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)), true);
        __main_frmorbit.circle(__main_frmorbit.graphics, 120, 135, (int)((var__main_r_sun==""?0:double.Parse(var__main_r_sun, cul)) * (__main_multiplier==""?0:double.Parse(__main_multiplier, cul))), Color.FromArgb(int.Parse("0000FF", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)), false);
        // The cyan point sits on the blue circle at angle var__main_l_sun plus var__main_pi. Its
        // position is x = 120 + r·cos and y = 135 - r·sin because screen y grows downward, so
        // angles run counter-clockwise from the right.
        __main_d = ((System.Math.Cos((var__main_l_sun==""?0:double.Parse(var__main_l_sun, cul)) + (var__main_pi==""?0:double.Parse(var__main_pi, cul))) * (var__main_r_sun==""?0:double.Parse(var__main_r_sun, cul)) * (__main_multiplier==""?0:double.Parse(__main_multiplier, cul)))) .ToString(cul);
        __main_i = ((System.Math.Sin((var__main_l_sun==""?0:double.Parse(var__main_l_sun, cul)) + (var__main_pi==""?0:double.Parse(var__main_pi, cul))) * (var__main_r_sun==""?0:double.Parse(var__main_r_sun, cul)) * (__main_multiplier==""?0:double.Parse(__main_multiplier, cul)))) .ToString(cul);
        __main_frmorbit.circle(__main_frmorbit.graphics, (int)(120 + (__main_d==""?0:double.Parse(__main_d, cul))), (int)(135 - (__main_i==""?0:double.Parse(__main_i, cul))), 2, Color.FromArgb(int.Parse("00FFFF", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)), true);
        // The orange comet point uses var__main_l_p and var__main_r_p only; var__main_b_p does not
        // move it.
        __main_d = ((System.Math.Cos((var__main_l_p==""?0:double.Parse(var__main_l_p, cul))) * (var__main_r_p==""?0:double.Parse(var__main_r_p, cul)) * (__main_multiplier==""?0:double.Parse(__main_multiplier, cul)))) .ToString(cul);
        __main_i = ((System.Math.Sin((var__main_l_p==""?0:double.Parse(var__main_l_p, cul))) * (var__main_r_p==""?0:double.Parse(var__main_r_p, cul)) * (__main_multiplier==""?0:double.Parse(__main_multiplier, cul)))) .ToString(cul);
        __main_frmorbit.circle(__main_frmorbit.graphics, (int)(120 + (__main_d==""?0:double.Parse(__main_d, cul))), (int)(135 - (__main_i==""?0:double.Parse(__main_i, cul))), 2, Color.FromArgb(int.Parse("FFA600", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)), true);
        // Label colors match the markers: orange for the comet's longitude and latitude, cyan for
        // the Earth distance (var__main_re) and yellow for the Sun distance (var__main_r_p). Both
        // distances use five decimals.
        __main_frmorbit.drawString(__main_frmorbit.graphics, "Heliocentric Ecliptic", 8, 5, 25, 400, 400, Color.FromArgb(int.Parse("FFFFFF", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)));
        __main_frmorbit.drawString(__main_frmorbit.graphics, "Lon: " + ((var__main_l_p==""?0:double.Parse(var__main_l_p, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString("n2", cul) + '°' .ToString(cul), 8, 110, 25, 400, 400, Color.FromArgb(int.Parse("FFA600", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)));
        __main_frmorbit.drawString(__main_frmorbit.graphics, "Lat: " + ((var__main_b_p==""?0:double.Parse(var__main_b_p, cul)) * (var__main_rad==""?0:double.Parse(var__main_rad, cul))) .ToString("n2", cul) + '°' .ToString(cul), 8, 180, 25, 400, 400, Color.FromArgb(int.Parse("FFA600", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)));
        __main_frmorbit.drawString(__main_frmorbit.graphics, "Distance", 8, 5, 238, 400, 400, Color.FromArgb(int.Parse("FFFFFF", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)));
        __main_frmorbit.drawString(__main_frmorbit.graphics, "Earth: " + (var__main_re==""?0:double.Parse(var__main_re, cul)) .ToString("n5", cul) + "AU", 8, 55, 238, 400, 400, Color.FromArgb(int.Parse("00FFFF", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)));
        __main_frmorbit.drawString(__main_frmorbit.graphics, "Sun: " + (var__main_r_p==""?0:double.Parse(var__main_r_p, cul)) .ToString("n5", cul) + "AU", 8, 153, 238, 400, 400, Color.FromArgb(int.Parse("FFFF00", System.Globalization.NumberStyles.HexNumber, cul) | int.Parse("FF000000", System.Globalization.NumberStyles.HexNumber, cul)));
        // The form's button shows the comet id, and the form is shown only after all drawing is
        // done.
        __main_buttcomorb.Text = var__main_cid;
        __main_frmorbit.show();
        return "";
      } catch (Exception e) { ShowError(e, "__main_mnuplotorbit_click"); return ""; }
    }
    }
}
