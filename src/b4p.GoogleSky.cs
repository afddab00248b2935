/*
 * Exports comet positions as KML for Google Earth's sky view, and converts ecliptic coordinates to
 * equatorial ones. Numbers move between steps as strings formatted and parsed with the shared
 * culture cul. Both methods work through shared fields rather than return values. For each row,
 * the export calls __main_getcometdata and __main_cometephem, then reads raz, dez, re and the
 * other results those calls leave behind. One stream under the key "_main_c1" in htStreams
 * receives a header, placemarks and a footer. The conversion leaves its answer in var__main_m_raz
 * and var__main_m_dez.
 */
using System;
using Dbasic.EnhancedControls;

namespace Dbasic
{
public partial class b4p
{

	/// <summary>
	/// Turns an empty string into 0 instead of letting double.Parse throw. Any other text is parsed
	/// with cul, the culture the fields were formatted with, so values round-trip through their
	/// string form.
	/// </summary>
	private static double parseNumber(string value)
	{
		return value == "" ? 0d : double.Parse(value, cul);
	}

	/// <summary>
	/// Builds the KML header, then writes the placemarks and footer to a file under b4pdir\gsky.
	/// When var__main_all equals "1", every row of the table's DefaultView goes to comets.kml.
	/// Otherwise only row var__main_lrow is written, to a file named after var__main_cid. Returns
	/// "" in both the success and the error path.
	/// </summary>
	string __main_generategsky(string var__main_all)
		{
		try
		{
			string var__main_lday = "";
			string var__main_loop_end = "";
			string var__main_comet_count = "";
			string var__main_str_kml = "";
			string var__main_str_time_clock = "";
			string var__main_lon = "";
			string var__main_lat = "";
			string var__main_loop_start = "";
			// Timers and the form stay disabled while exporting, so the DoEvents call in the loop
			// can't start other work on the shared state. They are enabled again at the end, or
			// when the export fails.
			__main_timercomp.Enabled = false;
			__main_timerclocks.Enabled = false;
			__main_frmmain.Enabled = false;
			// Holds the index of the last view row, not the row count. With 5 rows this is 4, and
			// the loop's <= test then visits rows 0 through 4.
			var__main_comet_count = (__main_tblobj.dataTable.DefaultView.Count - 1d).ToString(cul);
			// The current time in ticks is passed as a string. __main_juliandate's result is not
			// used here; the shared var__main_jd read on the next line is what gets formatted as
			// the ephemeris date.
			var__main_lday = System.DateTime.Now.Ticks.ToString(cul);
			__main_juliandate(var__main_lday);
			var__main_str_time_clock = __main_jddatetime(var__main_jd, "1") + " UT";
			var__main_str_kml = "";
			var__main_str_kml += "<?xml version=";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += "1.0";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += " encoding=";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += "UTF-8";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += "?>\r\n";
			var__main_str_kml += "<kml xmlns=";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += "http://earth.google.com/kml/2.2";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += " hint=";
			var__main_str_kml += '"'.ToString(cul);
			// The hint target=sky on the kml element makes Google Earth open the file in its sky
			// mode rather than on the globe.
			var__main_str_kml += "target=sky";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += ">\r\n";
			var__main_str_kml += "<Document>\r\n";
			var__main_str_kml += "\t<name>torvetro suisei</name>\r\n";
			// Both the normal and highlight pairs point at the same style, so a placemark looks
			// the same when highlighted. Every placemark refers to this map as #471.
			var__main_str_kml += "\t<StyleMap id=";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += "471";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += ">\r\n";
			var__main_str_kml += "\t\t<Pair>\r\n";
			var__main_str_kml += "\t\t\t<key>normal</key>\r\n";
			var__main_str_kml += "\t\t\t<styleUrl>#471:default Select all (site) (normal)</styleUrl>\r\n";
			var__main_str_kml += "\t\t</Pair>\r\n";
			var__main_str_kml += "\t\t<Pair>\r\n";
			var__main_str_kml += "\t\t\t<key>highlight</key>\r\n";
			var__main_str_kml += "\t\t\t<styleUrl>#471:default Select all (site) (normal)</styleUrl>\r\n";
			var__main_str_kml += "\t\t</Pair>\r\n";
			var__main_str_kml += "\t</StyleMap>\r\n";
			var__main_str_kml += "\t<Style id=";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += "471:default Select all (site) (normal)";
			var__main_str_kml += '"'.ToString(cul);
			var__main_str_kml += ">\r\n";
			var__main_str_kml += "\t\t<IconStyle>\r\n";
			var__main_str_kml += "\t\t\t<scale>2</scale>\r\n";
			var__main_str_kml += "\t\t\t<Icon>\r\n";
			// The relative href resolves against the KML file's own location, so shoot.png is
			// looked for in the gsky folder.
			var__main_str_kml += "\t\t\t\t<href>shoot.png</href>\r\n";
			var__main_str_kml += "\t\t\t</Icon>\r\n";
			var__main_str_kml += "\t\t</IconStyle>\r\n";
			var__main_str_kml += "\t</Style>\r\n";
			var__main_str_kml += "\t<Folder>\r\n";
			var__main_str_kml = var__main_str_kml + "\t\t<name>Comets " + var__main_str_time_clock + "</name>\r\n";
			var__main_str_kml += "\t\t<visibility>1</visibility>\r\n";
			var__main_str_kml += "\t\t<open>1</open>\r\n";
			if ((LCompareEqual(var__main_all,"1"))) {
				var__main_loop_start = "0";
				var__main_loop_end = var__main_comet_count;
				__main_prgbar.Width = 0;
				__main_prgbar.Visible = true;
				// The file is first opened with append false, which empties any earlier comets.kml
				// before the header is written. It is then closed and reopened with append true,
				// so each placemark written in the loop lands after the header.
				htStreams.Add("_main_c1", new CStreamWriter(System.IO.Path.Combine(b4pdir,"gsky\\comets.kml"), false, System.Text.Encoding.UTF8));
				((System.IO.StreamWriter) htStreams["_main_c1"]).WriteLine(var__main_str_kml);
				var__main_str_kml = "";
				if (htStreams.Contains("_main_c1"))
				{
					((IStream) htStreams["_main_c1"]).Close();
					htStreams.Remove("_main_c1");
					System.GC.Collect();
				}
				htStreams.Add("_main_c1", new CStreamWriter(System.IO.Path.Combine(b4pdir,"gsky\\comets.kml"), true, System.Text.Encoding.UTF8));
} else {
				// Start and end are the same row, so the loop runs at most once for the selected
				// comet.
				var__main_loop_start = var__main_lrow;
				var__main_loop_end = var__main_lrow;
				// Slashes are stripped from the comet id because they would otherwise be read as
				// directory separators in the file name.
				htStreams.Add("_main_c1", new CStreamWriter(System.IO.Path.Combine(b4pdir,"gsky\\" + (var__main_cid.Replace("/", "")) + ".kml"), false, System.Text.Encoding.UTF8));
				((System.IO.StreamWriter) htStreams["_main_c1"]).WriteLine(var__main_str_kml);
				if (htStreams.Contains("_main_c1"))
				{
					((IStream) htStreams["_main_c1"]).Close();
					htStreams.Remove("_main_c1");
					System.GC.Collect();
				}
				htStreams.Add("_main_c1", new CStreamWriter(System.IO.Path.Combine(b4pdir,"gsky\\" + (var__main_cid.Replace("/", "")) + ".kml"), true, System.Text.Encoding.UTF8));
			}
			while ((double.Parse(var__main_loop_start, cul) <= parseNumber(var__main_loop_end))) {
				// The order matters. __main_getcometdata loads the row's elements, then
				// __main_cometephem fills the shared position fields that every following line
				// reads.
				__main_getcometdata(var__main_loop_start);
				__main_cometephem();
				var__main_str_kml = "";
				// Sky-mode KML uses right ascension minus 180 as longitude. If raz scaled by rad
				// gives 270, the longitude is 90; 0 becomes -180.
				var__main_lon = ((parseNumber(var__main_raz) * parseNumber(var__main_rad)) - 180d).ToString(cul);
				var__main_lat = (parseNumber(var__main_dez) * parseNumber(var__main_rad)).ToString(cul);
				// Scales the bar to 240 pixels across the loop. With comet_count 9, row 3 gives
				// 240/9*3 = 80 and the last row gives 240.
				__main_prgbar.Width = ((int) (240d/(parseNumber(var__main_comet_count))*(parseNumber(var__main_loop_start))));
				// Lets the progress bar repaint during a long export. The disabled form and timers
				// keep user actions and timer ticks from running meanwhile.
				System.Windows.Forms.Application.DoEvents();
				var__main_str_kml += "\t\t<Placemark>\r\n";
				var__main_str_kml = var__main_str_kml + "\t    <name>" + var__main_cid + "</name>\r\n";
				var__main_str_kml += "\t\t   <description><![CDATA[<font face=";
				var__main_str_kml += '"'.ToString(cul);
				var__main_str_kml += "verdana";
				var__main_str_kml += '"'.ToString(cul);
				var__main_str_kml += ">\r\n";
				var__main_str_kml += "<table cellspacing=0 cellpadding=0 width=250><tr><td>";
				var__main_str_kml += "Comet Data<hr size=";
				var__main_str_kml += '"'.ToString(cul);
				var__main_str_kml += "1";
				var__main_str_kml += '"'.ToString(cul);
				var__main_str_kml += " noshade=";
				var__main_str_kml += '"'.ToString(cul);
				var__main_str_kml += "noshade";
				var__main_str_kml += '"'.ToString(cul);
				var__main_str_kml += ">\r\n";
				var__main_str_kml = var__main_str_kml + "Ephemeris Date: " + var__main_str_time_clock + "<br><br>\r\n";
				var__main_str_kml = var__main_str_kml + "Right ascension: " + __main_degreera((parseNumber(var__main_raz) * parseNumber(var__main_rad)).ToString(cul)) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Declination: " + __main_degreede((parseNumber(var__main_dez) * parseNumber(var__main_rad)).ToString(cul)) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Heliocentric Longitude: " + __main_degreedhm((parseNumber(var__main_l_p) * parseNumber(var__main_rad)).ToString(cul)) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Heliocentric Latitude: " + __main_degreedhm((parseNumber(var__main_b_p) * parseNumber(var__main_rad)).ToString(cul)) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Ecliptic Longitude: " + __main_degreedhm((parseNumber(var__main_l_c) * parseNumber(var__main_rad)).ToString(cul)) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Ecliptic Latitude: " + __main_degreedhm((parseNumber(var__main_b_c) * parseNumber(var__main_rad)).ToString(cul)) + "<br>\r\n";
				// __main_galactic leaves its results in var__main_g_lon and var__main_g_lat. It
				// must run before the two lines that print them.
				__main_galactic(var__main_raz, var__main_dez, var__main_jd);
				var__main_str_kml = var__main_str_kml + "Galactic Longitude: " + __main_degreedhm((parseNumber(var__main_g_lon) * parseNumber(var__main_rad)).ToString(cul)) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Galactic Latitude: " + __main_degreedhm((parseNumber(var__main_g_lat) * parseNumber(var__main_rad)).ToString(cul)) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Elongation: " + (parseNumber(var__main_el) * parseNumber(var__main_rad)).ToString("n2", cul) + '°'.ToString(cul) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Distance Earth: " + System.Math.Round(parseNumber(var__main_re), 5).ToString(cul) + " AU<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Distance Sun: " + System.Math.Round(parseNumber(var__main_r_p), 5).ToString(cul) + " AU<br>\r\n";
				// 173.14463348442 is the speed of light in AU per day, so dividing the Earth
				// distance by it gives the light time in days. That value is scaled by pi2 before
				// it is formatted.
				var__main_str_kml = var__main_str_kml + "Light time: " + __main_degreetimemmss((parseNumber(var__main_re) / 173.14463348442 * parseNumber(var__main_pi2)).ToString(cul)) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Visual Magnitude: " + System.Math.Round(parseNumber(var__main_mv), 1).ToString(cul) + "<br>\r\n";
				var__main_str_kml = var__main_str_kml + "Orbit: " + var__main_cometorbit;
				var__main_str_kml += "</td></tr></table>\r\n";
				var__main_str_kml += "<br><br><a href=";
				var__main_str_kml += '"'.ToString(cul);
				var__main_str_kml += "http://www.torvetro.example/pocket/suisei.html";
				var__main_str_kml += '"'.ToString(cul);
				var__main_str_kml += ">created with Suisei</a> \r\n";
				// When __main_timerreg is running, the word UNREGISTERED is added to every
				// placemark's description.
				if (__main_timerreg.Enabled) {
					var__main_str_kml += "UNREGISTERED";
				}
				var__main_str_kml += "\t\t</font>]]></description>\r\n";
				var__main_str_kml += "\t\t\t<visibility>1</visibility>\r\n";
				var__main_str_kml += "\t\t\t<LookAt>\r\n";
				var__main_str_kml = var__main_str_kml + "\t\t\t\t<longitude>" + var__main_lon + "</longitude>\r\n";
				var__main_str_kml = var__main_str_kml + "\t\t\t\t<latitude>" + var__main_lat + "</latitude>\r\n";
				var__main_str_kml += "\t\t\t\t<altitude>500000</altitude>\r\n";
				var__main_str_kml += "\t\t\t\t<range>500000</range>\r\n";
				var__main_str_kml += "\t\t\t\t<tilt>0</tilt>\r\n";
				var__main_str_kml += "\t\t\t\t<heading>0</heading>\r\n";
				var__main_str_kml += "\t\t\t\t<altitudeMode>absolute</altitudeMode>\r\n";
				var__main_str_kml += "\t\t\t</LookAt>\r\n";
				var__main_str_kml += "\t\t\t<styleUrl>#471</styleUrl>\r\n";
				var__main_str_kml += "\t\t\t<Point>\r\n";
				var__main_str_kml = var__main_str_kml + "\t\t\t\t<coordinates>" + var__main_lon + "," + var__main_lat + ",0</coordinates>\r\n";
				var__main_str_kml += "\t\t\t</Point>\r\n";
				var__main_str_kml += "\t\t</Placemark>\r\n";
				// In single mode the loop stops before writing. The placemark stays in
				// var__main_str_kml, and the footer is appended to it, so both go out in one
				// WriteLine after the loop.
				if (!(LCompareEqual(var__main_all,"1"))) {
					break;
				}
				((System.IO.StreamWriter) htStreams["_main_c1"]).WriteLine(var__main_str_kml);
				var__main_str_kml = "";
				// The row counter is stored as a string and parsed back on each pass, the same as
				// every other numeric value here.
				var__main_loop_start = (double.Parse(var__main_loop_start, cul) + 1d).ToString(cul);
			}
			// The footer closes the Folder, Document and kml elements opened in the header. It
			// must be written even when no placemark was written.
			var__main_str_kml += "\t</Folder>\r\n";
			var__main_str_kml += "</Document>\r\n";
			var__main_str_kml += "</kml>\r\n";
			((System.IO.StreamWriter) htStreams["_main_c1"]).WriteLine(var__main_str_kml);
			if (htStreams.Contains("_main_c1"))
			{
				((IStream) htStreams["_main_c1"]).Close();
				htStreams.Remove("_main_c1");
				System.GC.Collect();
			}
			if ((LCompareEqual(var__main_all,"1"))) {
				// Exporting all comets left the last row's values in the shared fields. Reloading
				// row var__main_lrow and recomputing it puts back the values of the comet that was
				// shown before the export.
				__main_getcometdata(var__main_lrow);
				__main_computecomet();
				System.Windows.Forms.MessageBox.Show("Google Sky overlay saved for all comets.", " Suisei", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
} else {
				System.Windows.Forms.MessageBox.Show("Google Sky KML file saved for " + var__main_cid + ".", " Suisei", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
			__main_prgbar.Visible = false;
			__main_prgbar.Width = 0;
			__main_frmmain.Enabled = true;
			__main_timerclocks.Enabled = true;
			__main_timercomp.Enabled = true;
			return "";
		}
		catch (Exception e)
		{
			// A failed export closes its file and gives the form and timers back, so the
			// next export can open the file again.
			if (htStreams.Contains("_main_c1"))
			{
				((IStream) htStreams["_main_c1"]).Close();
				htStreams.Remove("_main_c1");
			}
			__main_prgbar.Visible = false;
			__main_frmmain.Enabled = true;
			__main_timerclocks.Enabled = true;
			__main_timercomp.Enabled = true;
			ShowError(e,"__main_generategsky");
			return "";
		}
	}

	/// <summary>
	/// Takes ecliptic longitude var__main_elg and latitude var__main_ebg, in radians, with
	/// var__main_ep as the tilt. Nothing is returned except "". The right ascension goes to
	/// var__main_m_raz through __main_atnq, and the declination goes to var__main_m_dez.
	/// </summary>
	string __main_ecliptic2equatormoon(string var__main_elg, string var__main_ebg)
		{
		try
		{
			string var__main_si = "";
			string var__main_co = "";
			string var__main_kk = "";
			// co, kk and si are the x, y and z parts of the unit vector rotated about the x axis
			// by ep.
			var__main_co = (System.Math.Cos(parseNumber(var__main_ebg))*System.Math.Cos(parseNumber(var__main_elg))).ToString(cul);
			var__main_kk = (System.Math.Cos(parseNumber(var__main_ebg))*System.Math.Sin(parseNumber(var__main_elg))*System.Math.Cos(parseNumber(var__main_ep))-System.Math.Sin(parseNumber(var__main_ebg))*System.Math.Sin(parseNumber(var__main_ep))).ToString(cul);
			var__main_si = (System.Math.Cos(parseNumber(var__main_ebg))*System.Math.Sin(parseNumber(var__main_elg))*System.Math.Sin(parseNumber(var__main_ep))+System.Math.Sin(parseNumber(var__main_ebg))*System.Math.Cos(parseNumber(var__main_ep))).ToString(cul);
			var__main_m_raz = __main_atnq(var__main_kk, var__main_co);
			// The declination is the angle of z above the x-y plane. For example, elg = pi/2 and
			// ebg = 0 give co = 0, kk = cos ep and si = sin ep, so the declination comes out equal
			// to ep.
			var__main_m_dez = System.Math.Atan(parseNumber(var__main_si)/System.Math.Sqrt(parseNumber(var__main_co)*parseNumber(var__main_co)+parseNumber(var__main_kk)*parseNumber(var__main_kk))).ToString(cul);
			return "";
		}
		catch (Exception e)
		{
			ShowError(e,"__main_ecliptic2equatormoon");
			return "";
		}
	}
}
}
