// Stand-in for the device library's InputBox: a small modal Windows Forms dialog.
using System.Drawing;
using System.Windows.Forms;

namespace ControlsExDevice
{
    public class InputBox
    {
        public string Show(string prompt, string title, string defaultText, int x, int y)
        {
            using (Form form = new Form())
            {
                Label label = new Label { Text = prompt, Location = new Point(10, 10), AutoSize = true };
                TextBox box = new TextBox { Text = defaultText, Location = new Point(10, 60), Width = 260 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 95) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(195, 95) };
                form.Text = title;
                form.ClientSize = new Size(280, 130);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.Controls.AddRange(new Control[] { label, box, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (x == -1 && y == -1)
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new Point(x, y);
                }
                return form.ShowDialog() == DialogResult.OK ? box.Text : "";
            }
        }
    }
}
