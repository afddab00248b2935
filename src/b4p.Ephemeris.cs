/*
 * Computes a comet's sky position, distances, elongation and brightness from its orbital elements
 * and the Sun's position, and uses them to fill a day-by-day forecast table. Every working value
 * lives in a shared string field. Each read parses it with cul, reading an empty string as 0, and
 * each step writes its result back as a string. For each day, the forecast handler sets
 * var__main_jd and then calls __main_sunposition before __main_cometephem, because the comet's
 * geocentric vector is built from the Sun's longitude and distance that the first call writes.
 * Each method returns an empty string and passes any exception to ShowError with its own name, so
 * a failed parse stops that method part way through its updates.
 */
using System;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
 
namespace Dbasic {
  public partial class b4p {
    /// <summary>
    /// Shows the forecast form and fills its table only when the table's default view has no rows.
    /// Later clicks just show the rows already computed.
    /// </summary>
    private string __main_mnuforecast_click () {
      string __main_tmpstr = "";
      double __main_end;
      double __main_i;
      try {
      
      __main_imgbuttforecast.Text = var__main_cid;
      __main_frmforecast.show();
      if((__main_tblf.dataTable.DefaultView.Count.ToString(cul)) == "0") {
        // The timer stays off while the loop rewrites var__main_jd and the other shared fields,
        // and is turned back on only after the last row is added.
        __main_timercomp.Enabled = false;
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        // Julian days begin at noon, so floor(jd + deltat - 0.5) + 0.5 is 0h of the current local
        // day, from which var__main_deltat is subtracted again. For example, with deltat 0 both
        // 2460000.3 and 2459999.7 become 2459999.5.
        __main_tmpstr = ((Math.Floor(((var__main_jd == "") ? 0 : double.Parse(var__main_jd, cul)) + ((var__main_deltat == "") ? 0 : double.Parse(var__main_deltat, cul)) - 0.5) + 0.5) - ((var__main_deltat == "") ? 0 : double.Parse(var__main_deltat, cul))).ToString(cul);
        // Lets queued window messages run, such as painting the form just shown, before the loop
        // holds the UI thread.
        System.Windows.Forms.Application.DoEvents();
        var__main_jd = __main_tmpstr;
        // The loop runs while i ≤ start + 30, so it adds 31 rows, one per day. A start of
        // 2459999.5 gives rows up to 2460029.5.
        __main_end = (((__main_tmpstr == "") ? 0 : double.Parse(__main_tmpstr, cul)) + (30d));
        __main_i = double.Parse(var__main_jd, cul);
        while(__main_i <= __main_end) {
          __main_sunposition();
          __main_cometephem();
          // Each row shows jd + deltat through __main_jddatetime. It multiplies the radian RA,
          // declination and elongation by var__main_rad to get degrees, shows both distances to
          // five decimals, and shows the magnitude to one.
          __main_tblf.AddRow(new object[] {
            __main_jddatetime((((var__main_jd == "") ? 0 : double.Parse(var__main_jd, cul)) + ((var__main_deltat == "") ? 0 : double.Parse(var__main_deltat, cul))).ToString(cul), "2"),
            __main_degreera((((var__main_raz == "") ? 0 : double.Parse(var__main_raz, cul)) * ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul))).ToString(cul)),
            __main_degreede((((var__main_dez == "") ? 0 : double.Parse(var__main_dez, cul)) * ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul))).ToString(cul)),
            ((var__main_re == "") ? 0 : double.Parse(var__main_re, cul)).ToString("n5", cul),
            ((var__main_r_p == "") ? 0 : double.Parse(var__main_r_p, cul)).ToString("n5", cul),
            (((var__main_el == "") ? 0 : double.Parse(var__main_el, cul)) * ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul))).ToString("n2", cul),
            ((var__main_mv == "") ? 0 : double.Parse(var__main_mv, cul)).ToString("n1", cul)
          });
          // i is read back from var__main_jd before the field moves one day ahead. After the last
          // row, var__main_jd is start + 31 when __main_computecomet runs.
          __main_i = double.Parse(var__main_jd, cul);
          var__main_jd = ((__main_i = (__main_i + 1d))).ToString(cul);
        }
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        __main_timercomp.Enabled = true;
        __main_computecomet();
      }
      return "";
    
      }
      catch (Exception __main_error) {
        ShowError(__main_error, "__main_mnuforecast_click");
        return "";
      }
    }
    /// <summary>
    /// Reduces x into the range from 0 up to var__main_pi2 by subtracting whole multiples of it.
    /// With var__main_pi2 at 6.2832, x = −1 gives floor(−0.159) = −1 and a result of 5.2832, and x
    /// = 7 gives 0.7168.
    /// </summary>
    private string __main_pai (string var__main_x) {
      try {
      
      return ((((var__main_x == "") ? 0 : double.Parse(var__main_x, cul)) - ((Math.Floor((((((var__main_x == "") ? 0 : double.Parse(var__main_x, cul)) / ((var__main_pi2 == "") ? 0 : double.Parse(var__main_pi2, cul)))))))) * ((var__main_pi2 == "") ? 0 : double.Parse(var__main_pi2, cul)))).ToString(cul);
    
      }
      catch (Exception __main_error) {
        ShowError(__main_error, "__main_pai");
        return "";
      }
    }
    /// <summary>
    /// Moves from the orbit plane to heliocentric ecliptic coordinates, then to geocentric ones.
    /// var__main_kn, var__main_wn and var__main_ic go straight into Math.Sin and Math.Cos, so they
    /// must be in radians.
    /// </summary>
    private string __main_cometephem () {
      string __main_q = "";
      string __main_ece = "";
      string __main_r = "";
      string __main_ea = "";
      string __main_l = "";
      string __main_y = "";
      string __main_ny = "";
      string __main_sny = "";
      try {
      
      // An eccentricity of 1 or more is replaced by 0.9999 so that 1 − e never reaches zero and
      // the elliptic formulas below stay defined. For example, q = 0.5 then gives a = 0.5 / 0.0001
      // = 5000.
      if(((var__main_ecc == "") ? 0 : double.Parse(var__main_ecc, cul)) >= 1d) {
        __main_ece = "0.9999";
      } else {
        __main_ece = var__main_ecc;
      }
      // This local __main_q is not the field var__main_q. It holds var__main_q / (1 − e), the
      // semi-major axis when var__main_q is the perihelion distance. For example, 0.5 with e =
      // 0.75 gives 2.
      __main_q = (((var__main_q == "") ? 0 : double.Parse(var__main_q, cul)) / (1d - ((__main_ece == "") ? 0 : double.Parse(__main_ece, cul)))).ToString(cul);
      var__main_pu = (((__main_q == "") ? 0 : double.Parse(__main_q, cul)) * new DDouble(1.5)).ToString(cul);
      // Mean motion per day is sqrt(0.000295912208 / a³). a = 1 gives about 0.0172, and a = 4
      // gives about 0.00215.
      var__main_nn = (Math.Sqrt(0.000295912208 / (((__main_q == "") ? 0 : double.Parse(__main_q, cul)) * ((__main_q == "") ? 0 : double.Parse(__main_q, cul)) * ((__main_q == "") ? 0 : double.Parse(__main_q, cul))))).ToString(cul);
      // Mean anomaly is the mean motion times the days elapsed since var__main_jda.
      var__main_ma = (((var__main_nn == "") ? 0 : double.Parse(var__main_nn, cul)) * (((var__main_jd == "") ? 0 : double.Parse(var__main_jd, cul)) - ((var__main_jda == "") ? 0 : double.Parse(var__main_jda, cul)))).ToString(cul);
      // The result is used as the eccentric anomaly E in the next two lines.
      __main_ea = (__main_keplerorbitcomet(var__main_ma,__main_ece));
      // __main_r and __main_l are not radii. They are in-plane coordinates along the perihelion
      // direction and across it: a(cos E − e) and a√(1−e²)·sin E. At E = 0 they are a(1 − e) and
      // 0.
      __main_r = (((__main_q == "") ? 0 : double.Parse(__main_q, cul)) * (Math.Cos(((__main_ea == "") ? 0 : double.Parse(__main_ea, cul))) - ((__main_ece == "") ? 0 : double.Parse(__main_ece, cul)))).ToString(cul);
      __main_l = (((__main_q == "") ? 0 : double.Parse(__main_q, cul)) * Math.Sqrt(1d - ((__main_ece == "") ? 0 : double.Parse(__main_ece, cul)) * ((__main_ece == "") ? 0 : double.Parse(__main_ece, cul))) * Math.Sin(((__main_ea == "") ? 0 : double.Parse(__main_ea, cul)))).ToString(cul);
      // __main_y, __main_ny and __main_sny become the heliocentric ecliptic x, y and z. They come
      // from rotating the in-plane pair by var__main_wn, tilting it by var__main_ic, and turning
      // it by var__main_kn.
      __main_y = (((__main_r == "") ? 0 : double.Parse(__main_r, cul)) * (Math.Cos(((var__main_kn == "") ? 0 : double.Parse(var__main_kn, cul))) * Math.Cos(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul))) - Math.Sin(((var__main_kn == "") ? 0 : double.Parse(var__main_kn, cul))) * Math.Cos(((var__main_ic == "") ? 0 : double.Parse(var__main_ic, cul))) * Math.Sin(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul)))) - ((__main_l == "") ? 0 : double.Parse(__main_l, cul)) * (Math.Cos(((var__main_kn == "") ? 0 : double.Parse(var__main_kn, cul))) * Math.Sin(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul))) + Math.Sin(((var__main_kn == "") ? 0 : double.Parse(var__main_kn, cul))) * Math.Cos(((var__main_ic == "") ? 0 : double.Parse(var__main_ic, cul))) * Math.Cos(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul))))).ToString(cul);
      __main_ny = (((__main_r == "") ? 0 : double.Parse(__main_r, cul)) * (Math.Sin(((var__main_kn == "") ? 0 : double.Parse(var__main_kn, cul))) * Math.Cos(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul))) + Math.Cos(((var__main_kn == "") ? 0 : double.Parse(var__main_kn, cul))) * Math.Cos(((var__main_ic == "") ? 0 : double.Parse(var__main_ic, cul))) * Math.Sin(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul)))) - ((__main_l == "") ? 0 : double.Parse(__main_l, cul)) * (Math.Sin(((var__main_kn == "") ? 0 : double.Parse(var__main_kn, cul))) * Math.Sin(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul))) - Math.Cos(((var__main_kn == "") ? 0 : double.Parse(var__main_kn, cul))) * Math.Cos(((var__main_ic == "") ? 0 : double.Parse(var__main_ic, cul))) * Math.Cos(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul))))).ToString(cul);
      __main_sny = (((__main_r == "") ? 0 : double.Parse(__main_r, cul)) * (Math.Sin(((var__main_ic == "") ? 0 : double.Parse(var__main_ic, cul))) * Math.Sin(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul)))) + ((__main_l == "") ? 0 : double.Parse(__main_l, cul)) * (Math.Sin(((var__main_ic == "") ? 0 : double.Parse(var__main_ic, cul))) * Math.Cos(((var__main_wn == "") ? 0 : double.Parse(var__main_wn, cul))))).ToString(cul);
      // Heliocentric distance is the vector length. Longitude comes from __main_atnq(y, x), and
      // latitude is asin(z / r).
      var__main_r_p = (Math.Sqrt((((__main_y == "") ? 0 : double.Parse(__main_y, cul)) * ((__main_y == "") ? 0 : double.Parse(__main_y, cul)) + ((__main_ny == "") ? 0 : double.Parse(__main_ny, cul)) * ((__main_ny == "") ? 0 : double.Parse(__main_ny, cul)) + ((__main_sny == "") ? 0 : double.Parse(__main_sny, cul)) * ((__main_sny == "") ? 0 : double.Parse(__main_sny, cul))))).ToString(cul);
      var__main_l_p = (__main_atnq(__main_ny,__main_y));
      var__main_b_p = (Math.Asin((((__main_sny == "") ? 0 : double.Parse(__main_sny, cul)) / ((var__main_r_p == "") ? 0 : double.Parse(var__main_r_p, cul))))).ToString(cul);
      // Adding the Sun's geocentric vector, with no z part, moves the origin from the Sun to the
      // Earth.
      __main_y = (((var__main_r_p == "") ? 0 : double.Parse(var__main_r_p, cul)) * Math.Cos(((var__main_b_p == "") ? 0 : double.Parse(var__main_b_p, cul))) * Math.Cos(((var__main_l_p == "") ? 0 : double.Parse(var__main_l_p, cul))) + ((var__main_r_sun == "") ? 0 : double.Parse(var__main_r_sun, cul)) * Math.Cos(((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)))).ToString(cul);
      __main_ny = (((var__main_r_p == "") ? 0 : double.Parse(var__main_r_p, cul)) * Math.Cos(((var__main_b_p == "") ? 0 : double.Parse(var__main_b_p, cul))) * Math.Sin(((var__main_l_p == "") ? 0 : double.Parse(var__main_l_p, cul))) + ((var__main_r_sun == "") ? 0 : double.Parse(var__main_r_sun, cul)) * Math.Sin(((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)))).ToString(cul);
      __main_sny = (((var__main_r_p == "") ? 0 : double.Parse(var__main_r_p, cul)) * Math.Sin(((var__main_b_p == "") ? 0 : double.Parse(var__main_b_p, cul)))).ToString(cul);
      // var__main_re is the comet's distance from Earth. Latitude divides z by it, so the comet
      // must not be at zero distance.
      var__main_re = (Math.Sqrt((((__main_y == "") ? 0 : double.Parse(__main_y, cul)) * ((__main_y == "") ? 0 : double.Parse(__main_y, cul)) + ((__main_ny == "") ? 0 : double.Parse(__main_ny, cul)) * ((__main_ny == "") ? 0 : double.Parse(__main_ny, cul)) + ((__main_sny == "") ? 0 : double.Parse(__main_sny, cul)) * ((__main_sny == "") ? 0 : double.Parse(__main_sny, cul))))).ToString(cul);
      var__main_l_c = (__main_atnq(__main_ny,__main_y));
      var__main_b_c = (Math.Asin((((__main_sny == "") ? 0 : double.Parse(__main_sny, cul)) / ((var__main_re == "") ? 0 : double.Parse(var__main_re, cul))))).ToString(cul);
      __main_ecliptic2equator(var__main_l_c,var__main_b_c);
      // Elongation is acos(cos b · cos(l − l_sun)). b_c = 0 with a longitude gap of 90° gives
      // acos(0), that is 90°.
      var__main_el = (Math.Acos(Math.Cos(((var__main_b_c == "") ? 0 : double.Parse(var__main_b_c, cul))) * Math.Cos(((var__main_l_c == "") ? 0 : double.Parse(var__main_l_c, cul)) - ((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul))))).ToString(cul);
      // Magnitude is var__main_mvh + 5·log10(Earth distance) + var__main_mvk·log10(Sun distance).
      // With 5, re = 1, r_p = 2 and a factor of 10, it is 5 + 0 + 10·0.301 = 8.0.
      var__main_mv = (((var__main_mvh == "") ? 0 : double.Parse(var__main_mvh, cul)) + 5d * Math.Log10(((var__main_re == "") ? 0 : double.Parse(var__main_re, cul))) + ((var__main_mvk == "") ? 0 : double.Parse(var__main_mvk, cul)) * Math.Log10(((var__main_r_p == "") ? 0 : double.Parse(var__main_r_p, cul)))).ToString(cul);
      return "";
    
      }
      catch (Exception __main_error) {
        ShowError(__main_error, "__main_cometephem");
        return "";
      }
    }
    private string __main_mnuoverlay_click () {
      try {
      
      __main_generategsky("1");
      return "";
    
      }
      catch (Exception __main_error) {
        ShowError(__main_error, "__main_mnuoverlay_click");
        return "";
      }
    }
    /// <summary>
    /// Turns decimal hours into "hh:mm". The fraction is multiplied by 60 and truncated. For
    /// example, 2.5 gives 0.5 × 60 = 30, which becomes "02:30".
    /// </summary>
    private string __main_hours2hhmm (string var__main_x) {
      string __main_a = "";
      string __main_minutes = "";
      try {
      
      __main_a = (Math.Floor((((var__main_x == "") ? 0 : double.Parse(var__main_x, cul))))).ToString(cul);
      // Both parts are truncated, not rounded. 1.999 gives 59.94 minutes and "01:59". A negative
      // value floors the hour downward, so −0.5 gives hour −1, 30 minutes and "-01:30".
      __main_minutes = ((((var__main_x == "") ? 0 : double.Parse(var__main_x, cul)) - ((__main_a == "") ? 0 : double.Parse(__main_a, cul))) * 60).ToString(cul);
      return ((int)((__main_a == "") ? 0 : double.Parse(__main_a, cul))).ToString("d2", cul) + ":" + ((int)((__main_minutes == "") ? 0 : double.Parse(__main_minutes, cul))).ToString("d2", cul);
    
      }
      catch (Exception __main_error) {
        ShowError(__main_error, "__main_hours2hhmm");
        return "";
      }
    }
    /// <summary>
    /// Builds the Sun's ecliptic longitude in var__main_l_sun and its distance in var__main_r_sun
    /// from var__main_jd. Both use sums of sine terms whose arguments are in degrees.
    /// </summary>
    private string __main_sunposition () {
      try {
      
      // ts counts years of 365.25 days from JD 2451545, after adding a fixed 0.00074074 days to
      // var__main_jd.
      var__main_ts = ((((var__main_jd == "") ? 0 : double.Parse(var__main_jd, cul)) - 2451545d + 0.00074074) / 365.25).ToString(cul);
      // The mean longitude grows 360.00769° per year, and each later line adds one periodic term.
      // Every sine argument is divided by var__main_rad, so that field converts degrees to radians
      // by division.
      var__main_l_sun = (280.4603d + 360.00769d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul))).ToString(cul);
      // At ts = 0, this term is 1.9146·sin(357.538°), about −0.082, which leaves the longitude
      // near 280.378°.
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + (1.9146d - 0.00005d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul))) * Math.Sin((359.991d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 357.538d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.02d * Math.Sin((719.981d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 355.05d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0048d * Math.Sin((19.341d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 234.95d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.002d * Math.Sin((329.64d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 247.1d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0018d * Math.Sin((4452.67d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 297.8d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0018d * Math.Sin((0.2d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 251.3d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0015d * Math.Sin((450.37d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 343.2d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0013d * Math.Sin((225.18d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 81.4d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0008d * Math.Sin((659.29d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 132.5d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0007d * Math.Sin((90.38d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 153.3d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0007d * Math.Sin((30.35d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 206.8d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0006d * Math.Sin((337.18d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 29.8d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0005d * Math.Sin((1.5d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 207.4d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0005d * Math.Sin((22.81d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 291.2d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0004d * Math.Sin((315.56d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 234.9d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0004d * Math.Sin((299.3d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 157.3d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0004d * Math.Sin((720.02d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 21.1d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0003d * Math.Sin((1079.97d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 352.5d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_l_sun = (((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + 0.0003d * Math.Sin((44.43d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 329.7d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      // __main_ang's result is divided by var__main_rad to turn degrees into radians. A negative
      // result then gets var__main_pi2 added once.
      var__main_l_sun = (double.Parse(__main_ang(var__main_l_sun), cul) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul))).ToString(cul);
      if(((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) < 0d) {
        var__main_l_sun = ((((var__main_l_sun == "") ? 0 : double.Parse(var__main_l_sun, cul)) + ((var__main_pi2 == "") ? 0 : double.Parse(var__main_pi2, cul)))).ToString(cul);
      }
      // This series is summed in log10 form. At ts = 0, the first term is 0.007256·sin(267.54°),
      // about −0.00725.
      var__main_r_sun = ((0.007256d - 0.0000002d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul))) * Math.Sin((359.991d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 267.54d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_r_sun = (((var__main_r_sun == "") ? 0 : double.Parse(var__main_r_sun, cul)) + 0.000091d * Math.Sin((719.98d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 265.1d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      // This term has the fixed argument 90°, so it adds exactly 0.00003 whatever the date.
      var__main_r_sun = (((var__main_r_sun == "") ? 0 : double.Parse(var__main_r_sun, cul)) + 0.00003d * Math.Sin(90d / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_r_sun = (((var__main_r_sun == "") ? 0 : double.Parse(var__main_r_sun, cul)) + 0.000013d * Math.Sin((4452.67d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 27.8d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_r_sun = (((var__main_r_sun == "") ? 0 : double.Parse(var__main_r_sun, cul)) + 0.000007d * Math.Sin((450.4d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 254d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      var__main_r_sun = (((var__main_r_sun == "") ? 0 : double.Parse(var__main_r_sun, cul)) + 0.000007d * Math.Sin((329.6d * ((var__main_ts == "") ? 0 : double.Parse(var__main_ts, cul)) + 156d) / ((var__main_rad == "") ? 0 : double.Parse(var__main_rad, cul)))).ToString(cul);
      // The summed series is log10 of the distance, so 10 raised to it gives the distance in AU.
      var__main_r_sun = (10d * new DDouble(((var__main_r_sun == "") ? 0 : double.Parse(var__main_r_sun, cul)))).ToString(cul);
      return "";
    
      }
      catch (Exception __main_error) {
        ShowError(__main_error, "__main_sunposition");
        return "";
      }
    }
  }
}
