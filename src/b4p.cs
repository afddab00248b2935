/*
 * Runs a Windows Forms program from one class. The class keeps all program values as strings: an
 * empty string counts as 0, and a value is parsed to a double each time it is used. The
 * constructor builds the helpers, sets the program state, calls the start routine and then runs
 * the shown form's message loop. Each routine catches its own exceptions and passes them to
 * ShowError, which pauses running timers and asks the user whether to continue. The routines draw
 * a sky chart and a speed gauge, format angles, check registration and compute a comet's position
 * and next perihelion. CloseProgram shuts everything down.
 */
namespace Dbasic
{
    using Dbasic.EnhancedControls;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Timer = System.Windows.Forms.Timer;

    public partial class b4p
    {
        public Color transColor = Color.Violet;
        public SolidBrush foreBrush = new SolidBrush(Color.Violet);
        public CEnhancedForm mainForm;
        /// <summary>
        /// Lookup table of routine entries, keyed by name.
        /// </summary>
        public Hashtable htSubs = new Hashtable();
        /// <summary>
        /// Maps a control's name to its object. AddRuntimeEvent finds controls through it,
        /// ShowError pauses the timers it holds, and CloseProgram disposes of every entry.
        /// </summary>
        public Hashtable htControls = new Hashtable();
        public CEnhancedForm shownForm;
        public CEnhancedObject CEnhancedObject;
        public ASCIIEncoding ae = new ASCIIEncoding();
        public string sender = "";
        /// <summary>
        /// Open streams, keyed by name. CloseProgram casts every value to IStream and closes it, so
        /// only IStream objects may be stored here.
        /// </summary>
        public Hashtable htStreams = new Hashtable();
        public CaseInsensitiveComparer caseNotCompare;
        public Comparer caseCompare;
        public CCompareNumbers numbersCompare;
        private Random rnd = new Random();
        public int screenY = 268;
        public int screenX = 238;
        public string icon = "";
        /// <summary>
        /// Set by CloseProgram, and by ShowError when the user declines to continue. Once it is
        /// set, ShowError returns at once without showing a dialog.
        /// </summary>
        public bool quitFlag;
        private Other Other;
        private string[] localVars;
        public string dateFormat;
        public string timeFormat;
        public string b4pdir;
        private string cPPC;
        /// <summary>
        /// The constructor captures the thread that runs the message loop.
        /// </summary>
        public Thread tdRunning;
        public Exception lastError;
        /// <summary>
        /// Created empty in the constructor.
        /// </summary>
        public ArrayList alFormsDisplayOrder;
        /// <summary>
        /// Program variables, all held as strings. Numeric code reads each one with an empty check,
        /// so a field still at "" acts as 0 in arithmetic until _globals or a routine assigns it.
        /// </summary>
        private string var__main_m_az = "";
        private string var__main_rad = "";
        private string var__main_backlight = "";
        private string var__main_raz = "";
        private string var__main_geo_lon = "";
        private string var__main_l_c = "";
        private string var__main_r_p = "";
        private string var__main_browser = "";
        private string var__main_geo_lat = "";
        private string var__main_geo_l = "";
        private string var__main_panup = "";
        private string var__main_curyy = "";
        private string var__main_m_ho = "";
        private string var__main_last_rp = "";
        private string var__main_l_p = "";
        private string var__main_b_c = "";
        private string var__main_ts = "";
        private string var__main_ho = "";
        private string var__main_mvh = "";
        private string var__main_tv = "";
        private string var__main_ph_moon = "";
        private string var__main_lsa = "";
        private string var__main_last_re = "";
        private string var__main_jd = "";
        private string var__main_cometorbit = "";
        private string var__main_cid = "";
        private string var__main_ha = "";
        private string var__main_eraz = "";
        private string var__main_mvk = "";
        private string var__main_epo = "";
        private string var__main_lst = "";
        private string var__main_pi2 = "";
        private string var__main_ic = "";
        private string var__main_isephem = "";
        private string var__main_gl = "";
        private string var__main_sl = "";
        private string var__main_m_dez = "";
        private string var__main_sd = "";
        private string var__main_b_p = "";
        private string var__main_speed = "";
        private string var__main_pi = "";
        private string var__main_honyaku = "";
        private string var__main_deltat = "";
        private string var__main_q = "";
        private string var__main_pu = "";
        private string var__main_lra = "";
        /// <summary>
        /// The command-line arguments, stored by the constructor before initialize runs.
        /// </summary>
        private string[] var__main_args;
        private string var__main_kn = "";
        private string var__main_kn0 = "";
        private string var__main_geo_alt = "";
        private string var__main_nn = "";
        private string var__main_lrt = "";
        private string var__main_mv = "";
        private string var__main_dez = "";
        private string var__main_az = "";
        private string var__main_m_raz = "";
        private string var__main_g_lat = "";
        private string var__main_lastcity = "";
        private string var__main_vbx = "";
        private string var__main_rise = "";
        private string var__main_ep = "";
        private string var__main_sd_moon = "";
        private string var__main_wn = "";
        private string var__main_t = "";
        private string var__main_g_lon = "";
        private string var__main_l_sun = "";
        private string var__main_sv = "";
        private string var__main_mpc = "";
        private string var__main_zt = "";
        private string var__main_ecc = "";
        private string var__main_v_e = "";
        private string var__main_np = "";
        private string var__main_pas = "";
        private string var__main_re = "";
        private string var__main_movdir = "";
        private string var__main_lrow = "";
        private string var__main_v_s = "";
        private string var__main_el = "";
        private string var__main_gb = "";
        private string var__main_set = "";
        private string var__main_jda = "";
        private string var__main_wn0 = "";
        private string var__main_regkey = "";
        private string var__main_odo = "";
        private string var__main_au = "";
        private string var__main_ic0 = "";
        private string var__main_rv = "";
        private string var__main_lta = "";
        private string var__main_r_c = "";
        private string var__main_geo_b = "";
        private string var__main_r_sun = "";
        private string var__main_edez = "";
        private string var__main_moon = "";
        private string var__main_ma = "";
        private string var__main_me = "";
        private string var__main_mage = "";
        private string var__main_ltt = "";
        /// <summary>
        /// Form, control, timer and menu references used by the routines below. Drawing, text and
        /// Enabled changes all go through these fields.
        /// </summary>
        private CEnhancedForm __main_frmsetting;
        private CEnhancedTextBox __main_txtalt;
        private CEnhancedImageButton __main_imgbuttselectcity;
        private CEnhancedTable __main_tblcity;
        private CEnhancedButton __main_buttgetzt;
        private CEnhancedImageButton __main_imagebutton119;
        private CEnhancedTextBox __main_txtlong;
        private CEnhancedTextBox __main_txtlat;
        private CEnhancedTextBox __main_txtzt;
        private CEnhancedLabel __main_label170;
        private CEnhancedLabel __main_label169;
        private CEnhancedLabel __main_label168;
        private CEnhancedLabel __main_label173;
        private CEnhancedForm __main_frmabout;
        private CEnhancedLabel __main_lababout;
        private CEnhancedForm __main_frmimage;
        private CEnhancedImageButton __main_butgetdss;
        private CEnhancedImageButton __main_buttrade;
        private CEnhancedImageButton __main_buttcometpos;
        private CEnhancedForm __main_frmforecast;
        private CEnhancedTable __main_tblf;
        private CEnhancedImageButton __main_imgbuttforecast;
        private CEnhancedImageButton __main_imgbuttfhead;
        private CEnhancedForm __main_frmorbit;
        private CEnhancedImageButton __main_buttcomorb;
        private CEnhancedImageButton __main_imagebutton150;
        private CEnhancedForm __main_frmselectcomet;
        private CEnhancedImageButton __main_imgbuttselect;
        private CEnhancedTable __main_tblobj;
        private CEnhancedForm __main_frmdescription;
        private CEnhancedTextBox __main_txtdesc;
        private CEnhancedButton __main_buttdum;
        private CEnhancedImageButton __main_imagebutton154;
        private CEnhancedForm __main_frmsunearth;
        private CEnhancedImageButton __main_imgbuttcoords;
        private CEnhancedTimer __main_timersid;
        private CEnhancedImageButton __main_imgbuttsid;
        private CEnhancedImageButton __main_imgbuttecliptic;
        private CEnhancedImageButton __main_imagebutton115;
        private CEnhancedForm __main_frmephem;
        private CEnhancedImageButton __main_imgbuttsubhead;
        private CEnhancedImageButton __main_butttoggledata;
        private CEnhancedListBox __main_lstephem;
        private CEnhancedImageButton __main_imgbuttephem;
        private CEnhancedForm __main_frmmain;
        private ArrayList __main_ilphases;
        private CEnhancedLabel __main_prgbar;
        private CEnhancedTimer __main_timerclocks;
        private CEnhancedPanel __main_panupdate;
        private CEnhancedLabel __main_labupdate;
        private CEnhancedImageButton __main_imagebutton149;
        private CEnhancedImageButton __main_imgbuttpa;
        private CEnhancedImageButton __main_imgbuttnextset;
        private CEnhancedImageButton __main_imgbuttnexttransit;
        private CEnhancedImageButton __main_imgbuttnextrise;
        private CEnhancedTimer __main_timerreg;
        private CEnhancedImageButton __main_imgbuttmainhead;
        private CEnhancedImageButton __main_imgbuttclock;
        private CEnhancedTimer __main_timercomp;
        private CEnhancedImageButton __main_imgbuttaz;
        private CEnhancedImageButton __main_imgbuttalt;
        private CEnhancedPanel __main_panriseset;
        private CEnhancedLabel __main_labriseset;
        private CEnhancedMenu __main_mnufile;
        private CEnhancedMenu __main_mnuabout;
        private CEnhancedMenu __main_mnuregister;
        private CEnhancedMenu __main_mnuhelp;
        private CEnhancedMenu __main_mnusep1;
        private CEnhancedMenu __main_mnuupdate;
        private CEnhancedMenu __main_mnudataupdate;
        private CEnhancedMenu __main_mnusetting;
        private CEnhancedMenu __main_mnusep3;
        private CEnhancedMenu __main_mnuexit;
        private CEnhancedMenu __main_mnudata;
        private CEnhancedMenu __main_mnudss;
        private CEnhancedMenu __main_mnuselectcomet;
        private CEnhancedMenu __main_mnusep2;
        private CEnhancedMenu __main_mnucharts;
        private CEnhancedMenu __main_mnuplotorbit;
        private CEnhancedMenu __main_mnusep4;
        private CEnhancedMenu __main_mnuephem;
        private CEnhancedMenu __main_mnuelements;
        private CEnhancedMenu __main_mnuforecast;
        private CEnhancedMenu __main_mnudescription;
        private CEnhancedMenu __main_mnugauges;
        private CEnhancedMenu __main_mnuodometer;
        private CEnhancedMenu __main_mnumoon;
        private CEnhancedMenu __main_mnugsky;
        private CEnhancedMenu __main_mnucurrent;
        private CEnhancedMenu __main_mnuoverlay;
        private CEnhancedMenu __main_mnusystem;
        private CEnhancedMenu __main_mnubacklight;
        private CEnhancedMenu __main_mnuminimize;
        /// <summary>
        /// Helper library objects that the routines use for web requests, binary files, registry
        /// access, hardware calls, input dialogs and a notify icon.
        /// </summary>
        private HTTP.WebResponse __main_response;
        private BinaryFile.BinaryFile __main_writer;
        private Registry.Registry __main_reg;
        private BinaryFile.BinaryFile __main_bin;
        private System.Hardware __main_hard;
        private ControlsExDevice.InputBox __main_input;
        private BinaryFile.BinaryFile __main_reader;
        private HTTP.WebRequest __main_request;
        private NotifyIconNS.NotifyIcon __main_ni;
        /// <summary>
        /// Declared as object, but _globals assigns string arrays to them.
        /// </summary>
        private object var__main_words;
        private object var__main_est;
        private object var__main_buffer;
        private int err__main_downloadfile;
        private int err__main_mnudataupdate_click;

        /// <summary>
        /// Program start. The helper objects take this instance, so they are created before
        /// initialize and the routines that rely on them. The arguments are stored before
        /// initialize, _globals and __main_app_start run in that order.
        /// </summary>
        public b4p(string[] args)
        {
            try
            {
                this.CEnhancedObject = new CEnhancedObject(this);
                this.Other = new Other(this);
                this.dateFormat = "MM/dd/yyyy";
                this.timeFormat = "HH:mm";
                this.tdRunning = Thread.CurrentThread;
                this.b4pdir = Application.StartupPath;
                this.cPPC = "false";
                this.alFormsDisplayOrder = new ArrayList();
                this.var__main_args = args;
                this.initialize();
                this._globals();
                this.__main_app_start();
                // When no form has been marked as shown, no message loop starts and the
                // constructor returns, which ends Main.
                if (this.shownForm != null)
                {
                    Application.Run(this.shownForm);
                }
            }
            catch (Exception exception)
            {
                // Any exception thrown during startup or by the message loop ends up here. It
                // shows one message box and then lets the program end.
                MessageBox.Show("Error loading program.\n" + exception.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Registers a handler routine for a control's event. Controls that implement
        /// IEnhancedControl register it themselves. Any other object, including null for an unknown
        /// name, is passed to CEnhancedObject together with its name.
        /// </summary>
        private void AddRuntimeEvent(string name, string eventName, string subName)
        {
            if (this.htControls[name] is IEnhancedControl)
            {
                ((IEnhancedControl) this.htControls[name]).AddRunTimeEvent(eventName, subName);
            }
            else
            {
                this.CEnhancedObject.AddRunTimeEvent(this.htControls[name], name, eventName, subName);
            }
        }

        /// <summary>
        /// Compares two string values, treating "" and "0" as equal in either order because an
        /// empty variable reads as 0. CompareEqual("", "0") is true, while "0.0" against "" is
        /// false because only the exact text "0" matches.
        /// </summary>
        public bool CompareEqual(string lSide, string rSide)
        {
            if (((lSide == "") && (rSide == "0")) || ((lSide == "0") && (rSide == "")))
            {
                return true;
            }
            return (lSide == rSide);
        }

        /// <summary>
        /// One-way form of CompareEqual: only an empty left side matches a right side of "0".
        /// </summary>
        public bool LCompareEqual(string lSide, string rSide)
        {
            if ((lSide == "") && (rSide == "0"))
            {
                return true;
            }
            return (lSide == rSide);
        }

        /// <summary>
        /// One-way form of CompareEqual: only a left side of "0" matches an empty right side.
        /// </summary>
        public bool RCompareEqual(string lSide, string rSide)
        {
            if ((lSide == "0") && (rSide == ""))
            {
                return true;
            }
            return (lSide == rSide);
        }

        /// <summary>
        /// Reports an exception from the named routine and returns true when the program is ending.
        /// The routines in this file ignore the return value.
        /// </summary>
        public bool ShowError(Exception ex, string subName)
        {
            Cursor.Current = Cursors.Default;
            if (this.quitFlag)
            {
                return true;
            }
            // Pauses every enabled Timer in htControls while the modal dialog is open and
            // remembers which ones it paused.
            ArrayList list = new ArrayList();
            foreach (DictionaryEntry entry in this.htControls)
            {
                object item = entry.Value;
                if ((item is Timer) && ((Timer) item).Enabled)
                {
                    ((Timer) item).Enabled = false;
                    list.Add(item);
                }
            }
            // Answering No sets quitFlag, so later errors produce no further dialogs, then closes
            // the main form and returns true.
            if (MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?", "Basic4ppc", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                this.quitFlag = true;
                if (this.mainForm != null)
                {
                    this.mainForm.Close();
                }
                return true;
            }
            // Answering Yes restarts only the timers paused above; timers that were already off
            // stay off.
            foreach (Timer timer in list)
            {
                timer.Enabled = true;
            }
            return false;
        }

        /// <summary>
        /// Shuts the program down. quitFlag is set first so that errors raised during teardown
        /// return silently from ShowError.
        /// </summary>
        public void CloseProgram()
        {
            this.quitFlag = true;
            this.shownForm = null;
            if (this.CEnhancedObject.htShemotAzamim != null)
            {
                this.CEnhancedObject.htShemotAzamim.Clear();
            }
            // Every stream is closed before the table is cleared.
            foreach (DictionaryEntry entry in this.htStreams)
            {
                ((IStream) entry.Value).Close();
            }
            this.htStreams.Clear();
            foreach (DictionaryEntry entry2 in this.htControls)
            {
                object item = entry2.Value;
                // Forms other than the main form are closed. Any other entry that is a Timer is
                // disabled first. The main form itself is not closed here.
                if (!((item is CEnhancedForm) && !object.ReferenceEquals(item, this.mainForm)))
                {
                    if (item is Timer)
                    {
                        ((Timer) item).Enabled = false;
                    }
                }
                else
                {
                    ((CEnhancedForm) item).Close();
                }
                // Every IDisposable entry is disposed, and any exception during disposal is
                // swallowed so the loop reaches every remaining control.
                try
                {
                    if ((item != null) && (item is IDisposable))
                    {
                        ((IDisposable) item).Dispose();
                    }
                }
                catch
                {
                }
            }
            this.htControls.Clear();
            GC.Collect();
            // Ends the message loop on the calling thread, so Application.Run in the constructor
            // returns.
            Application.ExitThread();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment. All the work happens inside the
        /// constructor.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            new b4p(args);
        }

        /// <summary>
        /// Assigns the starting values of the program variables. pi and pi2 are π and 2π, rad is
        /// 180/π (degrees per radian) and au is the astronomical unit in kilometres. est becomes a
        /// 5 by 7 string array, and words and buffer become empty arrays.
        /// </summary>
        private string _globals()
        {
            this.var__main_pi = "3.14159265358979";
            this.var__main_pi2 = "6.28318530717958";
            this.var__main_rad = "57.2957795130824";
            this.var__main_au = "149597870.691";
            this.var__main_sv = "0";
            this.var__main_panup = "true";
            this.var__main_odo = "false";
            this.var__main_moon = "false";
            this.var__main_backlight = "false";
            this.var__main_honyaku = "REGISTRATION_CODE";
            this.var__main_regkey = @"Software\ZalroVia\Suisei";
            this.var__main_words = new string[0];
            this.var__main_est = new string[5, 7];
            this.var__main_buffer = new string[0];
            return "";
        }

        /// <summary>
        /// Draws the image and overlay on the image form when comet.gif is present in the startup
        /// directory.
        /// </summary>
        private string __main_drawdsschart()
        {
            try
            {
                if (File.Exists(Path.Combine(this.b4pdir, "comet.gif")))
                {
                    this.__main_hard.GCCollect();
                    this.__main_frmimage.drawImage(this.__main_frmimage.graphics, this.Other.GetBitmapFromString("comet.gif"), 0, 14, 240, 254);
                    this.__main_frmimage.drawString(this.__main_frmimage.graphics, "FOV 3" + '°'.ToString(cul), 8.0, 5, 25, 400, 400, Color.FromArgb(-1));
                    this.__main_frmimage.drawImage(this.__main_frmimage.foreGraphics, this.Other.GetBitmapFromString(this.b4pdir + @"\images\comet.png"), 112, 116, 144, 148);
                    // raz and dez are in radians. Multiplying by rad turns them into degrees
                    // before formatting. For example, dez "0.5" gives 28.6479, which
                    // __main_degreede shows as +28°38'52".
                    this.__main_buttrade.Text = "RA " + this.__main_degreera(((((this.var__main_raz == "") ? ((double) 0) : double.Parse(this.var__main_raz, cul)) * ((this.var__main_rad == "") ? ((double) 0) : double.Parse(this.var__main_rad, cul)))).ToString(cul)) + "  Dec " + this.__main_degreede(((((this.var__main_dez == "") ? ((double) 0) : double.Parse(this.var__main_dez, cul)) * ((this.var__main_rad == "") ? ((double) 0) : double.Parse(this.var__main_rad, cul)))).ToString(cul));
                }
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_drawdsschart");
                return "";
            }
        }

        /// <summary>
        /// Fills the time-zone box with the text that __main_gettimezone returns.
        /// </summary>
        private string __main_buttgetzt_click()
        {
            try
            {
                this.__main_txtzt.Text = this.__main_gettimezone();
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_buttgetzt_click");
                return "";
            }
        }

        /// <summary>
        /// Draws the speed gauge on the main form. The background is always drawn, but the needle
        /// and the reading are drawn only when v_e lies between -60 and 60.
        /// </summary>
        private string __main_odometer()
        {
            string angle = "";
            try
            {
                this.__main_frmmain.drawImage(this.__main_frmmain.graphics, this.Other.GetBitmapFromString(this.b4pdir + @"\images\speed.bmp"), 0, 25, 80, 105);
                if ((((this.var__main_v_e == "") ? ((double) 0) : double.Parse(this.var__main_v_e, cul)) > ((double) 60)) || (((this.var__main_v_e == "") ? ((double) 0) : double.Parse(this.var__main_v_e, cul)) < -60))
                {
                    return "";
                }
                // Each unit of v_e turns the needle 3 degrees, and dividing by rad gives radians,
                // so ±60 spans ±180 degrees. For example, v_e "30" gives 90 degrees, or 1.5708
                // radians.
                angle = ((3.0 * ((this.var__main_v_e == "") ? ((double) 0) : double.Parse(this.var__main_v_e, cul))) / ((this.var__main_rad == "") ? ((double) 0) : double.Parse(this.var__main_rad, cul))).ToString(cul);
                // The needle is 29 pixels long and starts at (40, 65), measured clockwise from
                // straight up. At 1.5708 radians it ends at (69, 65), pointing right.
                this.__main_frmmain.line(this.__main_frmmain.graphics, 40, 65, (int) ((40.0 + (Math.Sin((angle == "") ? ((double) 0) : double.Parse(angle, cul)) * 29.0))), (int) ((65.0 - (Math.Cos((angle == "") ? ((double) 0) : double.Parse(angle, cul)) * 29.0))), Color.FromArgb(-3750970), false, false);
                // Shows the speed without its sign, to two decimals with digit grouping, so -30
                // appears as "30.00".
                this.__main_frmmain.drawString(this.__main_frmmain.graphics, Math.Abs((this.var__main_v_e == "") ? ((double) 0) : double.Parse(this.var__main_v_e, cul)).ToString("n2", cul), 7.0, 28, 71, 400, 400, Color.FromArgb(-1));
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_odometer");
                return "";
            }
        }

        private string __main_mnuselectcomet_click()
        {
            try
            {
                this.__main_frmselectcomet.show();
                // Selects the row stored in lrow, with its fractional part dropped and an empty
                // value giving row 0. The column is the data-table column named by the first
                // column style of the first table style. If either style is missing, the lookup
                // throws and the error goes to ShowError.
                this.__main_tblobj.CurrentCell = new DataGridCell((int) ((this.var__main_lrow == "") ? ((double) 0) : double.Parse(this.var__main_lrow, cul)), this.__main_tblobj.dataTable.Columns[this.__main_tblobj.TableStyles[0].GridColumnStyles[0].MappingName].Ordinal);
                this.__main_panelmove("158", "270", "1");
                this.var__main_panup = "true";
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_mnuselectcomet_click");
                return "";
            }
        }

        /// <summary>
        /// Builds the about text, draws the icon and shows the about form. The first line depends
        /// on cPPC, which is compared to "true" without regard to case; the constructor sets it to
        /// "false".
        /// </summary>
        private string __main_mnuabout_click()
        {
            string str = "";
            try
            {
                if (this.cPPC.ToLower(cul) == "true")
                {
                    str = "Suisei for the Pocket PC\r\n";
                }
                else
                {
                    str = "Suisei for Windows\r\n";
                }
                str = str + "Ver 1.22 (provided as-is)\r\n\r\n";
                str = str + "Jordan Sample\r\n";
                str = str + "www.comet-tools.example/pocket/\r\n";
                str = str + "info@comet-tools.example\r\n\r\n";
                str = str + "Basic4PPC Ver 6.50\r\n";
                str = str + ".NET Ver " + this.__main_hard.NetVersion + "\r\n\r\n";
                str = str + "Comet Elements: IAU MPC\r\n\r\n";
                str = str + "Be wary of observing comets near the sun. NEVER point any kind of optical instrument at the sun--instant blindness will be the most probable result.";
                this.__main_frmabout.drawImage(this.__main_frmabout.graphics, this.Other.GetBitmapFromString("suisei.gif"), 20, 20, 52, 52);
                this.__main_lababout.Text = str;
                this.__main_frmabout.show();
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_mnuabout_click");
                return "";
            }
        }

        /// <summary>
        /// Turns a decimal-degree string into signed text of the form ±DD°MM'SS". An empty input
        /// reads as 0 and gives +00°00'00".
        /// </summary>
        private string __main_degreede(string var__main_x)
        {
            string degrees = "";
            string minutes = "";
            string seconds = "";
            try
            {
                // Degrees are the whole part of the absolute value. Minutes and seconds come from
                // the remaining fractions, scaled by 59.9999 rather than 60 and truncated when
                // printed. For example, 28.6479 gives 28, then 38.874, then about 52.4, which
                // prints as +28°38'52".
                degrees = (Math.Floor(Math.Abs((var__main_x == "") ? ((double) 0) : double.Parse(var__main_x, cul)))).ToString(cul);
                minutes = ((Math.Abs((var__main_x == "") ? ((double) 0) : double.Parse(var__main_x, cul)) - ((degrees == "") ? ((double) 0) : double.Parse(degrees, cul))) * 59.9999).ToString(cul);
                seconds = ((((minutes == "") ? ((double) 0) : double.Parse(minutes, cul)) - Math.Floor(((minutes == "") ? ((double) 0) : double.Parse(minutes, cul)))) * 59.9999).ToString(cul);
                if (((var__main_x == "") ? ((double) 0) : double.Parse(var__main_x, cul)) >= 0.0)
                {
                    // The "d2" format only sets a minimum width, so values of 100 degrees or more
                    // print with three digits.
                    return (
                        "+" +
                        (((int) ((degrees == "") ? ((double) 0) : double.Parse(degrees, cul))).ToString("d2", cul)) +
                        '°'.ToString(cul) + 
                        (((int) ((minutes == "") ? ((double) 0) : double.Parse(minutes, cul))).ToString("d2", cul)) +
                        "'" +
                        (((int) ((seconds == "") ? ((double) 0) : double.Parse(seconds, cul))).ToString("d2", cul)) +
                        '"'.ToString(cul)
                    );
                }
                degrees = (Math.Abs((degrees == "") ? ((double) 0) : double.Parse(degrees, cul))).ToString(cul);
                return (
                    "-" + 
                    (((int) ((degrees == "") ? ((double) 0) : double.Parse(degrees, cul))).ToString("d2", cul)) +
                    '°'.ToString(cul) +
                    (((int) ((minutes == "") ? ((double) 0) : double.Parse(minutes, cul))).ToString("d2", cul)) +
                    "'" +
                    (((int) ((seconds == "") ? ((double) 0) : double.Parse(seconds, cul))).ToString("d2", cul)) +
                    '"'.ToString(cul)
                );
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_degreede");
            }
            // Reached only after an exception, so an error gives an empty string.
            return "";
        }

        /// <summary>
        /// Checks registration. The "Owner" value under the registry key is compared with honyaku
        /// using RCompareEqual. On a match, the register menu is disabled; otherwise the
        /// registration timer is started.
        /// </summary>
        private string __main_registration()
        {
            try
            {
                if (this.RCompareEqual(this.Other.GetStringFromObject(this.__main_reg.GetValue(this.var__main_regkey, "Owner")), this.var__main_honyaku))
                {
                    this.__main_mnuregister.Enabled = false;
                    return "";
                }
                this.__main_timerreg.Enabled = true;
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_registration");
                return "";
            }
        }

        /// <summary>
        /// Updates the comet's data in a fixed order. The Julian date comes from the current time's
        /// tick count, followed by the sun position and the comet ephemeris. Then raz and dez, as
        /// they stand after the ephemeris step, go to __main_azimuth.
        /// </summary>
        private string __main_computecomet()
        {
            try
            {
                this.__main_juliandate(DateTime.Now.Ticks.ToString(cul));
                this.__main_sunposition();
                this.__main_cometephem();
                this.__main_azimuth(this.var__main_raz, this.var__main_dez);
                // The next perihelion is computed only when the eccentricity is below 1, which
                // includes an empty value read as 0. Otherwise np keeps its previous value.
                if (((this.var__main_ecc == "") ? ((double) 0) : double.Parse(this.var__main_ecc, cul)) < 1.0)
                {
                    // When the stored perihelion Julian date still lies ahead of the current
                    // Julian date, it is itself the next perihelion. Otherwise one period is added
                    // to it. Both are shown in local time.
                    if (((this.var__main_jda == "") ? ((double) 0) : double.Parse(this.var__main_jda, cul)) > ((this.var__main_jd == "") ? ((double) 0) : double.Parse(this.var__main_jd, cul)))
                    {
                        this.var__main_np = this.__main_jddatetime((((this.var__main_jda == "") ? ((double) 0) : double.Parse(this.var__main_jda, cul)) + (((this.var__main_zt == "") ? ((double) 0) : double.Parse(this.var__main_zt, cul)) / 24.0)).ToString(cul), "0");
                    }
                    else
                    {
                        // pu is in years and becomes days at 365.25 days per year, while zt is in
                        // hours and becomes a fraction of a day. For example, jda 2460000, pu 5.5
                        // and zt 9 give 2460000 + 2008.875 + 0.375 = 2462009.25.
                        this.var__main_np = this.__main_jddatetime((((this.var__main_jda == "") ? ((double) 0) : double.Parse(this.var__main_jda, cul)) + ((((this.var__main_pu == "") ? ((double) 0) : double.Parse(this.var__main_pu, cul)) * 365.25) + (((this.var__main_zt == "") ? ((double) 0) : double.Parse(this.var__main_zt, cul)) / 24.0))).ToString(cul), "0");
                    }
                }
                return "";
            }
            catch (Exception exception)
            {
                this.ShowError(exception, "__main_computecomet");
                return "";
            }
        }
    }
}
