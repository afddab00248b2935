/*
 * Starts the main form and handles several of its menu actions. Startup builds helper objects,
 * reads saved settings or falls back to defaults, loads phase images and the CSV table, then
 * starts the timers. Other methods compute rise, set and transit values into shared fields,
 * download a file or refresh the CSV over HTTP, format angles and store a path in the registry.
 * Numbers are kept in string fields, so each one is parsed with double.Parse under cul, an empty
 * string counting as 0, and written back with ToString(cul). Every method catches its exceptions
 * and returns an empty string.
 */
using Dbasic.EnhancedControls;
namespace Dbasic
{
	public partial class b4p
	{
		private string __main_app_start()
		{
			string String0; 
			double i, NumPhases;
			string rtn;

			try
			{


				// Each helper object is removed from htControls before it is added again, so the
				// Add never meets a key that is already present when startup runs more than once.
				htControls.Remove("__main_reg");
				__main_reg = new Registry.Registry();
				htControls.Add("__main_reg",  __main_reg);
				if (! CEnhancedObject.htShemotAzamim.Contains(__main_reg)) CEnhancedObject.htShemotAzamim.Add(__main_reg, "__main_reg");
				htControls.Remove("__main_input");
				__main_input = new ControlsExDevice.InputBox();
				htControls.Add("__main_input",  __main_input);
				if (! CEnhancedObject.htShemotAzamim.Contains(__main_input)) CEnhancedObject.htShemotAzamim.Add(__main_input, "__main_input");
				// The shared registry object is set to CurrentUser before __main_registration
				// runs. The non-cPPC branch below switches it to LocalMachine and leaves it there,
				// which is why __main_registerpath sets the root again.
				__main_reg.RootKey(Registry.Registry.rtCurrentUser);
				__main_registration();
				 System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				htControls.Remove("__main_hard");
				__main_hard = new System.Hardware();
				htControls.Add("__main_hard",  __main_hard);
				if (! CEnhancedObject.htShemotAzamim.Contains(__main_hard)) CEnhancedObject.htShemotAzamim.Add(__main_hard, "__main_hard");
				// cPPC is compared as the string "true". Its two branches choose the browser path
				// in different ways and differ in whether a notify icon is created or the system
				// menu is blanked.
				if(cPPC == "true")
				{
					 __main_hard.GCCollect();
					htControls.Remove("__main_ni");
					__main_ni = new NotifyIconNS.NotifyIcon();
					htControls.Add("__main_ni",  __main_ni);
					if (! CEnhancedObject.htShemotAzamim.Contains(__main_ni)) CEnhancedObject.htShemotAzamim.Add(__main_ni, "__main_ni");
					 __main_ni.Click += new System.EventHandler(CEnhancedObject.MetapelEruim);
					__main_ni.Add();
					var__main_browser = "\\windows\\iexplore.exe";
				}
				else
				{
					  __main_mnusystem.Text = "";
					  __main_mnusystem.Enabled = false;
					var__main_browser = "c:\\program files\\internet explorer\\iexplore.exe";
					__main_reg.RootKey(Registry.Registry.rtLocalMachine);
					// Reads the default command for the http shell key and keeps only the
					// executable. Quotes are stripped, then the text is cut four characters after
					// ".EXE". For example, "C:\x\b.exe" -1 becomes C:\x\b.exe -1; ".EXE" is found
					// at index 6, so the first 10 characters give C:\x\b.exe.
					var__main_browser = Other.GetStringFromObject( __main_reg.GetValue("SOFTWARE\\Classes\\http\\Shell\\open\\command",""));
					var__main_browser = var__main_browser.Replace('"'.ToString(cul), "");
					String0 = var__main_browser.ToUpper(cul).IndexOf(".EXE",0).ToString(cul);
					var__main_browser = Other.SubString(var__main_browser,0,(int)(( String0 == "" ? 0 : double.Parse(String0, cul)) + 4));
				}
				// The settings file holds one value per line in a fixed order: longitude,
				// latitude, zone time, last city, altitude, then last row. Each line must stay in
				// that order. A line that is missing is read as "@eof@" rather than null.
				if ( System.IO.File.Exists( System.IO.Path.Combine(b4pdir, "suisei.ini")))
				{
					htStreams.Add("_main_c1", new CStreamReader(System.IO.Path.Combine(b4pdir, "suisei.ini"),System.Text.Encoding.UTF8));
					string String1;
					var__main_geo_lon = ((String1 = ((System.IO.StreamReader)htStreams["_main_c1"]).ReadLine()) == null ? "@eof@" : String1);
					 __main_txtlong.Text = var__main_geo_lon;
					string String2;
					var__main_geo_lat = ((String2 = ((System.IO.StreamReader)htStreams["_main_c1"]).ReadLine()) == null ? "@eof@" : String2);
					 __main_txtlat.Text = var__main_geo_lat;
					string String3;
					var__main_zt = ((String3 = ((System.IO.StreamReader)htStreams["_main_c1"]).ReadLine()) == null ? "@eof@" : String3);
					 __main_txtzt.Text = var__main_zt;
					string String4;
					var__main_lastcity = ((String4 = ((System.IO.StreamReader)htStreams["_main_c1"]).ReadLine()) == null ? "@eof@" : String4);
					string String5;
					var__main_geo_alt = ((String5 = ((System.IO.StreamReader)htStreams["_main_c1"]).ReadLine()) == null ? "@eof@" : String5);
					 __main_txtalt.Text = var__main_geo_alt;
					string String6;
					var__main_lrow = ((String6 = ((System.IO.StreamReader)htStreams["_main_c1"]).ReadLine()) == null ? "@eof@" : String6);
					// The reader is closed and its key is removed from htStreams, so "_main_c1" is
					// free for the next method that opens a stream under that name.
					if (htStreams.Contains("_main_c1")) {((IStream)htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1"); System.GC.Collect();}
				}
				else
				{
					// Defaults are used when there is no settings file. The zone time comes from
					// __main_gettimezone, and the settings dialog is opened near the end of
					// startup.
					var__main_lrow = "0";
					var__main_geo_lon = "0";
					var__main_geo_lat = "50";
					var__main_geo_alt  = "50";
					var__main_zt = __main_gettimezone().ToString(cul);
					 __main_txtzt.Text = var__main_zt;
					var__main_lastcity = "0";
				}
				// The zone time in hours is turned into a fraction of a day; for example, "2"
				// gives 2/24, about 0.0833.
				var__main_deltat = ((( var__main_zt == "" ? 0 : double.Parse(var__main_zt, cul)) / 24)).ToString(cul);
				__main_panriseset.Top = 270;
				dateFormat = "ddd MMM dd, yyyy";
				timeFormat = "HH:mm:ss";
				__main_frmmain.show();
				htStreams.Add("_main_p1", new CStreamRandom(System.IO.Path.Combine(b4pdir, b4pdir + "\\images\\phases.dat"),System.IO.FileMode.OpenOrCreate,System.IO.FileAccess.ReadWrite));
				htControls.Remove("__main_bin");
				__main_bin = new BinaryFile.BinaryFile( (System.IO.Stream)htStreams["_main_p1"], true);
				htControls.Add("__main_bin",  __main_bin);
				if (! CEnhancedObject.htShemotAzamim.Contains(__main_bin)) CEnhancedObject.htShemotAzamim.Add(__main_bin, "__main_bin");
				 String0 = "0";
				// The loop runs with i from 0 to 29 inclusive, so 30 images are read one after
				// another from the same open stream. String0 only mirrors the next value of i.
				NumPhases = 29;
				 for(i = double.Parse( String0, cul);  i <= NumPhases;  i = i + 1) 
				{
					 __main_ilphases.Add(Other.GetBitmapFromString( __main_bin.RetrieveImage()));
					 String0 = (i + 1).ToString(cul);
				}
				// The phase file is closed only after all 30 images are read, because each
				// RetrieveImage call continues from where the previous one stopped.
				if (htStreams.Contains("_main_p1")) {((IStream)htStreams["_main_p1"]).Close(); htStreams.Remove("_main_p1"); System.GC.Collect();}
				 __main_tblobj.LoadCSV("suisei.csv", ',',true,true);
				// Widens the table's first column, looked up by its mapping name, to 160. This is
				// done again after each data update, when LoadCSV reloads the table.
				__main_tblobj.TableStyles[0].GridColumnStyles[ __main_tblobj.TableStyles[0].GridColumnStyles[0].MappingName].Width = 160;
				 // The saved last row picks the record that is shown first, and its var__main_cid
				 // fills the header button.
				 __main_getcometdata(var__main_lrow);
				 __main_imgbuttmainhead.Text = var__main_cid;
				// Each timer is enabled and its tick handler is also called at once, so the
				// display is filled without waiting for the first interval.
				__main_timercomp.Enabled = true;
				__main_timercomp_tick();
				__main_timerclocks.Enabled = true;
				__main_timerclocks_tick();
				// Builds the seven string columns of the second table; only the widths differ.
				__main_tblf.AddCol(typeof(string),"Date", 60,false);
        		__main_tblf.AddCol(typeof(string),"RA", 80,false);
        		__main_tblf.AddCol(typeof(string),"Dec", 80,false);
        		__main_tblf.AddCol(typeof(string),"Earth [AU]", 60,false);
				__main_tblf.AddCol(typeof(string),"Sun [AU]", 60,false);
				__main_tblf.AddCol(typeof(string),"Elong [" + '°'.ToString(cul) + "]",  60,false);
				__main_tblf.AddCol(typeof(string),"Mag",  40,false);
				 __main_tblf.TableStyles[0].HeaderBackColor =  System.Drawing.Color.FromArgb( -8093052);
				 __main_tblf.TableStyles[0].HeaderForeColor =  System.Drawing.Color.FromArgb( -1);
				 __main_tblf.TableStyles[0].GridLineColor =  System.Drawing.Color.FromArgb( -8093052);
				// The file is checked again here because the defaults branch above leaves it
				// missing. In that case the settings dialog opens once the main form is already
				// shown.
				if (! System.IO.File.Exists( System.IO.Path.Combine(b4pdir, "suisei.ini")))
				{
					 __main_mnusetting_click();
				}
				 System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				rtn = "";
			}
			catch(System.Exception e)
			{
				ShowError(e, "__main_app_start");
				rtn = "";
			}
			return (rtn);
		}
		/// <summary>
		/// Sets six shared fields, var__main_lrt, var__main_lst, var__main_ltt, var__main_lra,
		/// var__main_lsa and var__main_lta, from the declination and offset arguments together with
		/// shared fields such as var__main_gb, var__main_gl, var__main_rad, var__main_t,
		/// var__main_zt and var__main_sv. Callers read these fields rather than the return value,
		/// which is always an empty string.
		/// </summary>
		private string __main_riseset(string var__main_rb, string var__main_de, string var__main_rf, string var__main_al)
		{
			string var__s;
			string var__sm;
			string var__sel;
			string var__rm;
			string var__sne;
			string rtn;
			try
			{
				 var__sne = ( System.Math.Sin(var__main_de == "" ? 0 : double.Parse(var__main_de, cul)) /  System.Math.Cos(var__main_gb == "" ? 0 : double.Parse(var__main_gb, cul))).ToString(cul);
				// When the ratio is beyond 0.99 in size, all six outputs are set to "0" and the
				// method returns early. Acos would otherwise get a value too near or beyond 1.
				if ( System.Math.Abs(var__sne == "" ? 0 : double.Parse(var__sne, cul)) > 0.99)
				{
					var__main_lrt = "0";
					var__main_lst = "0";
					var__main_ltt = "0";
					var__main_lra = "0";
					var__main_lsa = "0";
					var__main_lta = "0";
					rtn = "";
					return (rtn);
				}
				var__sel = (((var__main_rf == "" ? 0 : double.Parse(var__main_rf, cul)) + 0.585556 + 0.03534 *  System.Math.Sqrt(var__main_al == "" ? 0 : double.Parse(var__main_al, cul))) / (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul))).ToString(cul);
				// var__main_lsa is 360 minus var__main_lra. The midpoint passed to __main_ang on
				// the next line therefore works out to 180; for example, 70 and 290 give 70 + 110
				// = 180.
				var__main_lra = ( System.Math.Acos(var__sne == "" ? 0 : double.Parse(var__sne, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul))).ToString(cul);
				var__main_lsa = (360 -  System.Math.Acos(var__sne == "" ? 0 : double.Parse(var__sne, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul))).ToString(cul);
				var__main_lta = __main_ang(((var__main_lra == "" ? 0 : double.Parse(var__main_lra, cul)) + ((var__main_lsa == "" ? 0 : double.Parse(var__main_lsa, cul)) - (var__main_lra == "" ? 0 : double.Parse(var__main_lra, cul))) / 2).ToString(cul));
				var__sm = (( var__main_rb == "" ? 0 : double.Parse( var__main_rb, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) / 15).ToString(cul);
				var__s = ((0 - (var__main_gl == "" ? 0 : double.Parse(var__main_gl, cul))) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) / 15).ToString(cul);
				var__main_ha = (0 -  System.Math.Tan(var__main_gb == "" ? 0 : double.Parse(var__main_gb, cul)) * System.Math.Tan(var__main_de == "" ? 0 : double.Parse(var__main_de, cul)) -  System.Math.Sin(var__sel == "" ? 0 : double.Parse(var__sel, cul)) / ( System.Math.Cos(var__main_de == "" ? 0 : double.Parse(var__main_de, cul)) *  System.Math.Cos(var__main_gb == "" ? 0 : double.Parse(var__main_gb, cul)))).ToString(cul);
				var__main_ha = ( System.Math.Acos(var__main_ha == "" ? 0 : double.Parse(var__main_ha, cul)) * (var__main_rad == "" ? 0 : double.Parse(var__main_rad, cul)) / 15).ToString(cul);
				var__rm = __main_hrs((6.697374558 + 2400.051336 * (var__main_t == "" ? 0 : double.Parse(var__main_t, cul)) + 2.5862e-05 * (var__main_t == "" ? 0 : double.Parse(var__main_t, cul)) * (var__main_t == "" ? 0 : double.Parse(var__main_t, cul))).ToString(cul));
				// The rise value is built in steps: 24 plus var__sm minus the hour angle, plus
				// var__s, minus var__rm, then scaled, and finally var__main_zt and var__main_sv
				// are added before __main_hrs. The set value below repeats these steps with the
				// hour angle added and without the 24.
				var__main_lrt = (24 + (var__sm == "" ? 0 : double.Parse(var__sm, cul)) - (var__main_ha == "" ? 0 : double.Parse(var__main_ha, cul))).ToString(cul);
				var__main_lrt = ((var__main_lrt == "" ? 0 : double.Parse(var__main_lrt, cul)) + (var__s == "" ? 0 : double.Parse(var__s, cul))).ToString(cul);
				var__main_lrt = (((var__main_lrt == "" ? 0 : double.Parse(var__main_lrt, cul)) - (var__rm == "" ? 0 : double.Parse(var__rm, cul))) * 0.9972695663).ToString(cul);
				var__main_lrt = __main_hrs(((var__main_lrt == "" ? 0 : double.Parse(var__main_lrt, cul)) + (var__main_zt == "" ? 0 : double.Parse(var__main_zt, cul)) + (var__main_sv == "" ? 0 : double.Parse(var__main_sv, cul))).ToString(cul));
				var__main_lst = ((var__sm == "" ? 0 : double.Parse(var__sm, cul)) + (var__main_ha == "" ? 0 : double.Parse(var__main_ha, cul))).ToString(cul);
				var__main_lst = ((var__main_lst == "" ? 0 : double.Parse(var__main_lst, cul)) + (var__s == "" ? 0 : double.Parse(var__s, cul))).ToString(cul);
				var__main_lst = (((var__main_lst == "" ? 0 : double.Parse(var__main_lst, cul)) - (var__rm == "" ? 0 : double.Parse(var__rm, cul))) * 0.9972695663).ToString(cul);
				var__main_lst = __main_hrs(((var__main_lst == "" ? 0 : double.Parse(var__main_lst, cul)) + (var__main_zt == "" ? 0 : double.Parse(var__main_zt, cul)) + (var__main_sv == "" ? 0 : double.Parse(var__main_sv, cul))).ToString(cul));
				// Transit is taken as the midpoint of rise and set. If rise is later than set, the
				// pair crosses midnight, so the gap is taken across 24. For example, rise 20 and
				// set 4 give (4 - (24 - 20)) / 2 = 0, while rise 6 and set 18 give 6 + 12 / 2 =
				// 12.
				if ((var__main_lrt == "" ? 0 : double.Parse(var__main_lrt, cul)) > (var__main_lst == "" ? 0 : double.Parse(var__main_lst, cul)))
				{
					var__main_ltt = __main_hrs((((var__main_lst == "" ? 0 : double.Parse(var__main_lst, cul)) - (24 - (var__main_lrt == "" ? 0 : double.Parse(var__main_lrt, cul)))) / 2).ToString(cul));
				}
				else
				{
					var__main_ltt = __main_hrs(((var__main_lrt == "" ? 0 : double.Parse(var__main_lrt, cul)) + ((var__main_lst == "" ? 0 : double.Parse(var__main_lst, cul)) - (var__main_lrt == "" ? 0 : double.Parse(var__main_lrt, cul))) / 2).ToString(cul));
				}
				rtn = "";
			}
			catch(System.Exception e)
			{
				ShowError(e, "__main_riseset");
				rtn = "";
			}
			return (rtn);
		}
		private string __main_mnucharts_click()
		{
			string rtn;
			try
			{
				 // The two main-screen timers stop while the chart form is open, and the sid timer
				 // starts with one immediate tick.
				 __main_timercomp.Enabled = false;
				 __main_timerclocks.Enabled = false;
				 __main_timersid.Enabled = true;
				__main_timersid_tick();
				 __main_frmsunearth.show();
				rtn = "";
			}
			catch(System.Exception e)
			{
				ShowError(e, "__main_mnucharts_click");
				rtn = "";
			}
			return (rtn);
		}

		/// <summary>
		/// Streams the response at var__main_url into var__main_localfile under b4pdir, then
		/// redraws the chart. A failure after the step marker is set closes everything and sets
		/// err__main_downloadfile to 1. The method then calls itself, and that call resets the flag
		/// and takes the failed branch, so it shows a message once instead of trying the download
		/// again.
		/// </summary>
		private string __main_downloadfile(string var__main_localfile, string var__main_url)
		{
			string ret = "";
			string var__main_status = "";
			bool failed = false;
			int goto__main_downloadfile = 0;
			string rtn;
			try
			{
				if(err__main_downloadfile > 0)
				{
					// On re-entry the locals saved in localVars by the catch block are restored;
					// index 0 holds the status and index 1 holds ret.
					ret = localVars[1];
					var__main_status = localVars[0];
					if(err__main_downloadfile == 1) {err__main_downloadfile = 0; failed = true;}
				}
				if(!failed)
				{
					 System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					// From here on, an exception takes the retry path in the catch block. Before
					// this point it goes to ShowError.
					goto__main_downloadfile = 1;
					htControls.Remove("__main_response");
					__main_response = new HTTP.WebResponse();
					htControls.Add("__main_response",  __main_response);
					if (! CEnhancedObject.htShemotAzamim.Contains(__main_response)) CEnhancedObject.htShemotAzamim.Add(__main_response, "__main_response");
					htControls.Remove("__main_request");
					__main_request = new HTTP.WebRequest(var__main_url);
					htControls.Add("__main_request",  __main_request);
					if (! CEnhancedObject.htShemotAzamim.Contains(__main_request)) CEnhancedObject.htShemotAzamim.Add(__main_request, "__main_request");
					 __main_request.TimeOut = 60000;
					__main_response.Value =  __main_request.GetResponse();
					 // ret is set to "n0" inside the call and used as the format, so the byte
					 // count is written with group separators under cul; for example, 12345 may
					 // show as 12,345.
					 __main_buttrade.Text = "Data: " + __main_response.ContentLength.ToString( ret = "n0", cul) + " Bytes";
					htControls.Remove("__main_reader");
					__main_reader = new BinaryFile.BinaryFile( __main_response.GetStream(), true);
					htControls.Add("__main_reader",  __main_reader);
					if (! CEnhancedObject.htShemotAzamim.Contains(__main_reader)) CEnhancedObject.htShemotAzamim.Add(__main_reader, "__main_reader");
					
						htStreams.Add("_main_c1", new CStreamRandom(System.IO.Path.Combine(b4pdir, var__main_localfile),System.IO.FileMode.Create,System.IO.FileAccess.ReadWrite));
						htControls.Remove("__main_writer");
						__main_writer = new BinaryFile.BinaryFile((System.IO.Stream)htStreams["_main_c1"], false);
						htControls.Add("__main_writer",  __main_writer);
						if (! CEnhancedObject.htShemotAzamim.Contains(__main_writer)) CEnhancedObject.htShemotAzamim.Add(__main_writer, "__main_writer");
						
						var__main_buffer = new byte [4096];
						 // Copies in blocks of up to 4096 bytes. Each read returns the count that
						 // the write uses, and a count of 0 ends the loop.
						 var__main_status = __main_reader.ReadBytes((byte[])var__main_buffer,4096).ToString(cul);
						while ((var__main_status == "" ? 0 : double.Parse(var__main_status, cul)) > 0)
						{
							 __main_writer.WriteBytes((byte[])var__main_buffer,0,(int)(( var__main_status == "" ? 0 : double.Parse( var__main_status, cul))));
							var__main_status =  __main_reader.ReadBytes((byte[])var__main_buffer,4096).ToString(cul);
						}
						// The local file is closed and its key removed before the response is
						// closed and __main_drawdsschart runs.
						if (htStreams.Contains("_main_c1")) {((IStream)htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1"); System.GC.Collect();}
					 __main_response.Close();
					 __main_drawdsschart();
					 System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					rtn = "";
				}
				else
				{
					 System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					System.Windows.Forms.MessageBox.Show("Connection error or device is offline.", " Suisei DSS Access", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					rtn = "";
				}
			}
			catch(System.Exception e)
			{
				if(goto__main_downloadfile > 0)
				{
					// The file and the response are released first, so the next download can
					// open them again.
					if (htStreams.Contains("_main_c1")) {((IStream)htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1");}
					if (__main_response.Value != null) __main_response.Close();
					lastError = e;
					// goto__main_downloadfile is 1 here, so the re-entry below sees the flag and
					// takes the failed branch. The flag is cleared there, so a second exception
					// goes to ShowError and there is no further recursion.
					err__main_downloadfile = goto__main_downloadfile;
					localVars = new string [2] { var__main_status, ret};
					rtn = __main_downloadfile(var__main_localfile, var__main_url);
					return(rtn);
				}
				ShowError(e, "__main_downloadfile");
				rtn = "";
			}
			return (rtn);
		}
		/// <summary>
		/// Downloads the CSV, saves it as suisei.csv under b4pdir, reloads the table and shows the
		/// saved row again. The failure handling works as it does in __main_downloadfile: the flag
		/// is err__main_mnudataupdate_click and the saved local is var__s.
		/// </summary>
		private string __main_mnudataupdate_click()
		{
			string var__s = "";
			bool failed = false;
			int goto__main_mnudataupdate_click = 0;
			string rtn;
			try
			{
				if(err__main_mnudataupdate_click > 0)
				{
					var__s = localVars[0];
					if(err__main_mnudataupdate_click == 1) {err__main_mnudataupdate_click = 0; failed = true;}
				}
				if(!failed)
				{
					goto__main_mnudataupdate_click = 1;
					 __main_panupdate.Visible = true;
					 __main_labupdate.Text = "connecting...";
					 // DoEvents lets the status label repaint, because the work that follows
					 // blocks the UI thread.
					 System.Windows.Forms.Application.DoEvents();
					htControls.Remove("__main_response");
					__main_response = new HTTP.WebResponse();
					htControls.Add("__main_response",  __main_response);
					if (! CEnhancedObject.htShemotAzamim.Contains(__main_response)) CEnhancedObject.htShemotAzamim.Add(__main_response, "__main_response");
					htControls.Remove("__main_request");
					__main_request = new HTTP.WebRequest("http://www.cometdata.example/objects/suisei.csv");
					htControls.Add("__main_request",  __main_request);
					if (! CEnhancedObject.htShemotAzamim.Contains(__main_request)) CEnhancedObject.htShemotAzamim.Add(__main_request, "__main_request");
					__main_response.Value =  __main_request.GetResponse();
					var__s =  __main_response.GetString();
					 __main_response.Close();
					// Line feeds become CR LF, and the last two characters are dropped so
					// WriteLine adds the only final line break. For example, "a,b\n" becomes
					// "a,b\r\n", then "a,b", and is written as "a,b" plus a newline.
					var__s = var__s.Replace('\n'.ToString(cul),"\r\n");
					var__s = Other.SubString(var__s,0,(int)(var__s.Length - 2));
					 // Each of the four one-second sleeps keeps a status message on screen for a
					 // moment, so the update takes at least four seconds.
					 System.Threading.Thread.Sleep(1000);
					 __main_labupdate.Text = "saving database...";
					 System.Windows.Forms.Application.DoEvents();
					// The false argument makes the writer replace any existing suisei.csv rather
					// than add to it.
					htStreams.Add("_main_c1", new CStreamWriter(System.IO.Path.Combine(b4pdir, "suisei.csv"),false,System.Text.Encoding.UTF8));
					((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine(var__s);
					if (htStreams.Contains("_main_c1")) {((IStream)htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1"); System.GC.Collect();}
					 System.Threading.Thread.Sleep(1000);
					 __main_labupdate.Text = "reloading database...";
					 System.Windows.Forms.Application.DoEvents();
					 // The table is reloaded from the new file and its first column is widened
					 // again, as at startup.
					 __main_tblobj.LoadCSV("suisei.csv", ',',true,true);
					__main_tblobj.TableStyles[0].GridColumnStyles[ __main_tblobj.TableStyles[0].GridColumnStyles[0].MappingName].Width = 160;
					 System.Threading.Thread.Sleep(1000);
					 __main_labupdate.Text = "update complete!";
					 System.Windows.Forms.Application.DoEvents();
					 System.Threading.Thread.Sleep(1000);
					 __main_panupdate.Visible = false;
					 // The last row is shown again, so its data and header text reflect the new
					 // file.
					 __main_getcometdata(var__main_lrow);
					 __main_imgbuttmainhead.Text = var__main_cid;
					rtn = "";
				}
				else
				{
					 __main_labupdate.Text = "Update failed.";
					System.Windows.Forms.MessageBox.Show("Connection error or device is offline.", " Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					 __main_panupdate.Visible = false;
					rtn = "";
				}
			}
			catch(System.Exception e)
			{
				if(goto__main_mnudataupdate_click > 0)
				{
					if (htStreams.Contains("_main_c1")) {((IStream)htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1");}
					if (__main_response.Value != null) __main_response.Close();
					lastError = e;
					err__main_mnudataupdate_click = goto__main_mnudataupdate_click;
					localVars = new string [1] { var__s};
					rtn = __main_mnudataupdate_click();
					return(rtn);
				}
				ShowError(e, "__main_mnudataupdate_click");
				rtn = "";
			}
			return (rtn);
		}
		private string __main_mnuminimize_click()
		{
			string rtn;
			try
			{
				 // Brings up the device's Today screen through the hardware helper created at
				 // startup.
				 __main_hard.ShowTodayScreen();
				rtn = "";
			}
			catch(System.Exception e)
			{
				ShowError(e, "__main_mnuminimize_click");
				rtn = "";
			}
			return (rtn);
		}
		/// <summary>
		/// Formats a decimal angle as DD°MM'SS". Minutes and seconds are truncated, not rounded,
		/// and a value below zero is written with a minus sign before the degrees. For example, 12.5
		/// gives 12°30'00", -12.5 gives -12°30'00" and -0.8 gives -00°48'00".
		/// </summary>
		private string __main_degreedhm(string var__main_x)
		{
			string var__d;
			string var__m;
			string var__s;
			string rtn;
			try
			{
				 var__d = ( System.Math.Floor((( System.Math.Abs(var__main_x == "" ? 0 : double.Parse(var__main_x, cul)))))).ToString(cul);
				 var__m = (( System.Math.Abs(var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) - (var__d == "" ? 0 : double.Parse(var__d, cul))) * 60).ToString(cul);
				 // Seconds come from the fractional part of the minutes. For example, 10.515625
				 // gives 10 degrees, 30.9375 minutes and 56.25 seconds, written as 10°30'56".
				 var__s = (((var__m == "" ? 0 : double.Parse(var__m, cul)) -  System.Math.Floor((((var__m == "" ? 0 : double.Parse(var__m, cul)))))) * 60).ToString(cul);
				// Each part is cast to int and padded to at least two digits.
				rtn = new System.Text.StringBuilder((var__main_x == "" ? 0 : double.Parse(var__main_x, cul)) < 0 ? "-" : "").Append(((int)(var__d == "" ? 0 : double.Parse(var__d, cul))).ToString("d2", cul))
				.Append('°'.ToString(cul))
				.Append(((int)(var__m == "" ? 0 : double.Parse(var__m, cul))).ToString("d2", cul))
				.Append("'")
				.Append(((int)(var__s == "" ? 0 : double.Parse(var__s, cul))).ToString("d2", cul))
				.Append('"'.ToString(cul)).ToString();
			}
			catch(System.Exception e)
			{
				ShowError(e, "__main_degreedhm");
				rtn = "";
			}
			return (rtn);
		}
		/// <summary>
		/// Writes the executable path under var__main_regkey in the current user's hive.
		/// </summary>
		private string __main_registerpath()
		{
			string rtn;
			try
			{
				 // The root is set again because startup may have left the shared registry object
				 // on LocalMachine.
				 __main_reg.RootKey(Registry.Registry.rtCurrentUser);
				 // The subkey is created before the value is written into it.
				 __main_reg.CreateSubKey( "",var__main_regkey);
				 __main_reg.SetStringValue(var__main_regkey,"Path",b4pdir + "\\suisei.exe");
				rtn = "";
			}
			catch(System.Exception e)
			{
				ShowError(e, "__main_registerpath");
				rtn = "";
			}
			return (rtn);
		}
		
	}
}
