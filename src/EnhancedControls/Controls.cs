// The controls that initialize() builds. Each has a public name, and AddEvents() hooks its
// events to the subs in htSubs named after it: name + "_click", "_close", "_tick", ...
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
    /// <summary>
    /// Everything drawn on the form goes into a fixed 240x270 bitmap that OnPaint copies to the
    /// screen, so a drawing lasts across repaints; each draw method calls Invalidate to have the
    /// change painted.
    /// </summary>
    public class CEnhancedForm : Form
    {
        /// <summary>
        /// The runtime object. It holds the subs that events call, the main and shown forms, the
        /// program folder and the transparent colour.
        /// </summary>
        private readonly b4p b;
        public string name = "";
        public bool cancelClose;
        /// <summary>
        /// Draws into the back bitmap. The chart code passes it as the g argument of drawImage,
        /// line, circle and drawString.
        /// </summary>
        public Graphics graphics;
        public Graphics foreGraphics;
        /// <summary>
        /// Same size as the client area set just below. Anything drawn beyond 240x270 is lost.
        /// </summary>
        private readonly Bitmap back;
        private Bitmap fore;

        public CEnhancedForm(b4p b)
        {
            this.b = b;
            this.ClientSize = new Size(240, 270);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.DoubleBuffered = true;
            // Manual placement lets show() put a later form at the main form's location.
            this.StartPosition = FormStartPosition.Manual;
            // Set again once loaded, when the menu bar has taken its room.
            this.Load += (s, e) => this.ClientSize = new Size(240, 270);
            this.back = new Bitmap(240, 270);
            this.graphics = Graphics.FromImage(this.back);
            // The icon is set only when a name is given and that file exists in the program
            // folder; otherwise the default icon stays.
            if (b.icon != "" && File.Exists(Path.Combine(b.b4pdir, b.icon)))
            {
                this.Icon = new Icon(Path.Combine(b.b4pdir, b.icon));
            }
        }

        /// <summary>A second layer over the drawing, where b4p.transColor is transparent.</summary>
        public bool ForeLayer
        {
            get { return this.fore != null; }
            set
            {
                // Setting false does nothing, so once made the layer stays. It starts cleared to
                // the transparent colour, so at first the back drawing shows through in full.
                if (value && this.fore == null)
                {
                    this.fore = new Bitmap(240, 270);
                    this.foreGraphics = Graphics.FromImage(this.fore);
                    this.foreGraphics.Clear(this.b.transColor);
                }
            }
        }

        public void AddEvents()
        {
            this.FormClosing += this.OnClosingForm;
            // The handler reads name when the event fires, so it calls the sub for the name the
            // form has at that moment. Coordinates are sent as invariant-culture strings.
            this.MouseDown += (s, e) => this.b.CallSub(this.name + "_mousedown", e.X.ToString(b4p.cul), e.Y.ToString(b4p.cul));
        }

        /// <summary>
        /// The sub may keep the form open with cancelClose. Any form but the main one is hidden,
        /// not disposed, so that it opens again; once the program quits, forms close for real.
        /// </summary>
        private void OnClosingForm(object sender, FormClosingEventArgs e)
        {
            // When the program is quitting or the owner form is closing, no _close sub runs and
            // the close goes ahead.
            if (this.b.quitFlag || e.CloseReason == CloseReason.FormOwnerClosing)
            {
                return;
            }
            // Reset before the sub runs, so a true left over from an earlier close does not keep
            // the form open.
            this.cancelClose = false;
            this.b.CallSub(this.name + "_close");
            // Main form with no cancel: closes. Main form with cancel: stays. Other form: always
            // cancelled, then hidden below unless the sub asked to cancel.
            if (this.cancelClose || this != this.b.mainForm)
            {
                e.Cancel = true;
            }
            if (!this.cancelClose && this != this.b.mainForm)
            {
                this.Hide();
            }
        }

        /// <summary>The first form shown is the main form; later ones come up over it.</summary>
        public void show()
        {
            if (this.b.mainForm == null)
            {
                // The first form only becomes the main form here. This call does not show it.
                this.b.mainForm = this;
                this.b.shownForm = this;
                return;
            }
            if (this != this.b.mainForm)
            {
                // As an owned form it stays above the main form and closes with it; that is the
                // FormOwnerClosing case in OnClosingForm.
                this.Owner = this.b.mainForm;
                this.Location = this.b.mainForm.Location;
            }
            this.Show();
            this.BringToFront();
            if (!this.b.mainForm.Visible)
            {
                // Shown before the message loop: come up again over the main form once it shows.
                this.b.mainForm.Shown += (s, e) => this.BringToFront();
            }
        }

        public void close()
        {
            // Goes through OnClosingForm. For a form other than the main one, this hides it rather
            // than disposing it.
            this.Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The back bitmap is drawn first. The fore layer then goes over it with transColor
            // keyed out, so only its other pixels cover the drawing.
            e.Graphics.DrawImage(this.back, 0, 0);
            if (this.fore != null)
            {
                ImageAttributes attributes = new ImageAttributes();
                attributes.SetColorKey(this.b.transColor, this.b.transColor);
                e.Graphics.DrawImage(this.fore, new Rectangle(0, 0, 240, 270), 0, 0, 240, 270, GraphicsUnit.Pixel, attributes);
            }
            base.OnPaint(e);
        }

        public void drawImage(Graphics g, Bitmap bmp, int x, int y)
        {
            // Draws the bitmap at its own size with its top-left corner at (x, y).
            g.DrawImage(bmp, x, y, bmp.Width, bmp.Height);
            this.Invalidate();
        }

        public void drawImage(Graphics g, Bitmap bmp, int x1, int y1, int x2, int y2)
        {
            // Stretches the bitmap over the corners (x1, y1) and (x2, y2). For example, 0, 20,
            // 240, 140 fills a 240x120 area starting at y = 20.
            g.DrawImage(bmp, new Rectangle(x1, y1, x2 - x1, y2 - y1));
            this.Invalidate();
        }

        public void drawString(Graphics g, string text, double size, int x1, int y1, int x2, int y2, Color color)
        {
            // Uses the form's font family at the given point size. The font and brush are made and
            // disposed on each call.
            using (Font font = new Font(this.Font.Name, (float) size))
            using (SolidBrush brush = new SolidBrush(color))
            {
                // Text wraps inside the rectangle between the two corners.
                g.DrawString(text, font, brush, new RectangleF(x1, y1, x2 - x1, y2 - y1));
            }
            this.Invalidate();
        }

        /// <summary>A line, or with box the rectangle between the two corners, filled with fill.</summary>
        public void line(Graphics g, int x1, int y1, int x2, int y2, Color color, bool box, bool fill)
        {
            using (Pen pen = new Pen(color))
            using (SolidBrush brush = new SolidBrush(color))
            {
                // Ordering the corners lets them come in any order. For example, (10, 50) and (0,
                // 20) give left 0, top 20, width 10 and height 30.
                Rectangle r = Rectangle.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
                if (box && fill)
                {
                    g.FillRectangle(brush, r);
                }
                else if (box)
                {
                    g.DrawRectangle(pen, r);
                }
                else
                {
                    // Without box, fill is ignored and a plain line is drawn.
                    g.DrawLine(pen, x1, y1, x2, y2);
                }
            }
            this.Invalidate();
        }

        public void circle(Graphics g, int x, int y, int r, Color color, bool fill)
        {
            using (Pen pen = new Pen(color))
            using (SolidBrush brush = new SolidBrush(color))
            {
                if (fill)
                {
                    // r is a radius around (x, y). For example, r = 4 at (120, 135) gives an 8x8
                    // box starting at (116, 131).
                    g.FillEllipse(brush, x - r, y - r, 2 * r, 2 * r);
                }
                else
                {
                    g.DrawEllipse(pen, x - r, y - r, 2 * r, 2 * r);
                }
            }
            this.Invalidate();
        }
    }

    /// <summary>A button that draws MyBitmap behind its text.</summary>
    public class CEnhancedImageButton : Control
    {
        private readonly b4p b;
        public string name = "";
        /// <summary>
        /// Any value other than "cStretchImage" draws the bitmap at its own size from the top-left
        /// corner.
        /// </summary>
        public string imageMode = "cStretchImage";
        public bool Transparent;
        private Bitmap myBitmap;

        public CEnhancedImageButton(b4p b)
        {
            this.b = b;
            this.DoubleBuffered = true;
        }

        public Bitmap MyBitmap
        {
            get { return this.myBitmap; }
            // Invalidate makes the new image show at once.
            set { this.myBitmap = value; this.Invalidate(); }
        }

        public void AddEvents()
        {
            this.Click += (s, e) => this.b.CallSub(this.name + "_click");
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // The text is drawn in OnPaint, so a new text needs a repaint.
            this.Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.myBitmap != null)
            {
                if (this.imageMode == "cStretchImage")
                {
                    e.Graphics.DrawImage(this.myBitmap, this.ClientRectangle);
                }
                else
                {
                    e.Graphics.DrawImage(this.myBitmap, 0, 0, this.myBitmap.Width, this.myBitmap.Height);
                }
            }
            // The text is drawn after the image, centred both ways over the whole button.
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class CEnhancedButton : Button
    {
        private readonly b4p b;
        public string name = "";

        public CEnhancedButton(b4p b)
        {
            this.b = b;
        }

        public void AddEvents()
        {
            this.Click += (s, e) => this.b.CallSub(this.name + "_click");
        }
    }

    public class CEnhancedLabel : Label
    {
        public string name = "";

        public CEnhancedLabel(b4p b) { }
    }

    public class CEnhancedPanel : Panel
    {
        public string name = "";

        public CEnhancedPanel(b4p b) { }

        public void AddEvents() { }
    }

    public class CEnhancedTextBox : TextBox
    {
        private readonly b4p b;
        public string name = "";
        /// <summary>Set by the _keypress sub: true swallows the key.</summary>
        public bool handled;

        public CEnhancedTextBox(b4p b)
        {
            this.b = b;
        }

        public bool multiline
        {
            get { return this.Multiline; }
            // Turning multiline on also adds a vertical scroll bar; turning it off removes the
            // scroll bar.
            set { this.Multiline = value; this.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; }
        }

        public void AddEvents()
        {
            this.KeyPress += (s, e) =>
            {
                // Reset before each call, so a sub that never sets handled lets the key through. A
                // sub that always sets it true, as _txtdesc_keypress does, blocks all typing.
                this.handled = false;
                this.b.CallSub(this.name + "_keypress", e.KeyChar.ToString());
                e.Handled = this.handled;
            };
        }
    }

    public class CEnhancedListBox : ListBox
    {
        private readonly b4p b;
        public string name = "";

        public CEnhancedListBox(b4p b)
        {
            this.b = b;
        }

        public void AddEvents()
        {
            // The sub receives the index and the item text. With no selection the index is -1, and
            // Convert.ToString of the null item gives "".
            this.SelectedIndexChanged += (s, e) => this.b.CallSub(this.name + "_selectionchanged",
                this.SelectedIndex.ToString(b4p.cul), Convert.ToString(this.SelectedItem));
        }
    }

    public class CEnhancedTimer : Timer
    {
        private readonly b4p b;
        public string name = "";

        public CEnhancedTimer(b4p b)
        {
            this.b = b;
        }

        public void AddEvents()
        {
            // Windows Forms timer, so the _tick sub runs on the UI thread between other events.
            this.Tick += (s, e) => this.b.CallSub(this.name + "_tick");
        }
    }

    /// <summary>A menu item; AddToObject puts it on a form's menu bar or under another item.</summary>
    public class CEnhancedMenu : MenuItem
    {
        private readonly b4p b;
        public string name = "";

        public CEnhancedMenu(b4p b)
        {
            this.b = b;
        }

        public void AddToObject(string parentName)
        {
            // An unknown name yields null here, which makes the MenuItem branch throw. So does a
            // parent that is neither a form nor a menu item.
            object parent = this.b.htControls[parentName];
            if (parent is CEnhancedForm)
            {
                CEnhancedForm form = (CEnhancedForm) parent;
                if (form.Menu == null)
                {
                    // The menu bar is created with the first menu added to a form; later menus
                    // join the same bar.
                    form.Menu = new MainMenu();
                }
                form.Menu.MenuItems.Add(this);
            }
            else
            {
                ((MenuItem) parent).MenuItems.Add(this);
            }
        }

        public void AddEvents()
        {
            this.Click += (s, e) => this.b.CallSub(this.name + "_click");
        }
    }

    /// <summary>A grid over dataTable, with one table style whose column styles follow the columns.</summary>
    public class CEnhancedTable : DataGrid
    {
        private readonly b4p b;
        public string name = "";
        public DataTable dataTable;

        public CEnhancedTable(b4p b, string name)
        {
            this.b = b;
            this.dataTable = new DataTable(name);
            // Hides the empty new-row line, so users cannot add rows from the grid.
            this.dataTable.DefaultView.AllowNew = false;
            // The style's MappingName equals the table name, which is how the grid applies it.
            // AddCol adds every column style to this one style.
            this.TableStyles.Add(new DataGridTableStyle { MappingName = name });
            this.DataSource = this.dataTable;
            this.RowHeadersVisible = false;
            this.CaptionVisible = false;
        }

        public Color propColor
        {
            get { return this.BackgroundColor; }
            // Sets both the area behind the rows and the rows' own background.
            set { this.BackgroundColor = value; this.TableStyles[0].BackColor = value; }
        }

        public void AddCol(Type type, string columnName, int width, bool readOnly)
        {
            // The column and its style are added together, so style indexes match column indexes;
            // the _selectionchanged handler relies on this. A repeated column name throws.
            this.dataTable.Columns.Add(columnName, type);
            this.TableStyles[0].GridColumnStyles.Add(new DataGridTextBoxColumn
            {
                MappingName = columnName, HeaderText = columnName, Width = width, ReadOnly = readOnly
            });
        }

        public void AddRow(object[] values)
        {
            // Values fill the columns in order. Too many values throws; missing ones are left
            // empty.
            this.dataTable.Rows.Add(values);
        }

        public object GetCell(string columnName, int row, bool fromView)
        {
            // With fromView, row follows the view's current order, for example after a sort.
            // Otherwise it follows insertion order.
            return fromView ? this.dataTable.DefaultView[row][columnName] : this.dataTable.Rows[row][columnName];
        }

        /// <summary>
        /// Replaces the rows and columns with those of a CSV file (relative to the program's
        /// folder) whose first line names the columns; every column holds strings.
        /// </summary>
        public void LoadCSV(string file, char separator, bool hasHeaders, bool clear)
        {
            // An empty file leaves no first line, and reading lines[0] below throws.
            string[] lines = File.ReadAllLines(Path.Combine(this.b.b4pdir, file));
            // The grid is detached while the table is rebuilt, then attached again at the end.
            this.DataSource = null;
            this.dataTable.Rows.Clear();
            this.dataTable.Columns.Clear();
            this.TableStyles[0].GridColumnStyles.Clear();
            // Fields are split at every separator character; quotes get no special meaning.
            foreach (string header in lines[0].Split(separator))
            {
                this.AddCol(typeof(string), header, 75, true);
            }
            for (int i = 1; i < lines.Length; i++)
            {
                // Blank lines are skipped. A line with more fields than headers throws.
                if (lines[i].Trim() != "")
                {
                    this.dataTable.Rows.Add(lines[i].Split(separator));
                }
            }
            this.DataSource = this.dataTable;
        }

        public void AddEvents()
        {
            // Sends the column name first, then the row number. The name is found through the
            // style at the current column index.
            this.CurrentCellChanged += (s, e) => this.b.CallSub(this.name + "_selectionchanged",
                this.TableStyles[0].GridColumnStyles[this.CurrentCell.ColumnNumber].MappingName,
                this.CurrentCell.RowNumber.ToString(b4p.cul));
        }
    }
}
