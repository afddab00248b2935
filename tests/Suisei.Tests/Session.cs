// Runs the program from its own start (new b4p(args)) on an STA thread and drives it from its
// message loop as the events do: subs are called by name through htSubs, controls are read
// from htControls, and modal boxes are answered by a watcher timer that records their text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Suisei.Tests
{
    public sealed class Session
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public b4p B;
        /// <summary>The text of every modal box seen: message boxes, and "input:" + title.</summary>
        public readonly List<string> Boxes = new List<string>();
        /// <summary>Answers given in turn to the boxes (DialogResult.No, Yes, OK ...).</summary>
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        /// <summary>Text typed into the input box before OK; null answers Cancel.</summary>
        public string Typed;

        static Session()
        {
            string machine = Path.Combine(Path.GetTempPath(), "suisei-tests-registry");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", machine);
            StandIn.Program.Main(new[] { "--register" });
        }

        /// <summary>Starts the program, with or without a suisei.ini, runs the steps, then closes it.</summary>
        public static Session Run(string ini, Action<Session> steps)
        {
            string iniPath = Path.Combine(Dir, "suisei.ini");
            File.Delete(iniPath);
            if (ini != null)
            {
                File.WriteAllText(iniPath, ini);
            }
            var session = new Session();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                var watcher = new System.Windows.Forms.Timer { Interval = 100 };
                watcher.Tick += (s, e) => session.AnswerBoxes();
                watcher.Start();
                EventHandler idle = null;
                idle = (s, e) =>
                {
                    CEnhancedForm form = Application.OpenForms.OfType<CEnhancedForm>().FirstOrDefault();
                    if (form == null)
                    {
                        return;
                    }
                    Application.Idle -= idle;
                    try
                    {
                        session.B = (b4p) typeof(CEnhancedForm).GetField("b", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                        steps(session);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    if (!session.B.quitFlag)
                    {
                        session.B.CloseProgram();
                    }
                    watcher.Dispose();
                };
                Application.Idle += idle;
                new b4p(new string[0]);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the program did not end");
            if (failure != null)
            {
                throw new Exception("step failed", failure);
            }
            return session;
        }

        public string Call(string sub, params string[] args)
        {
            return this.B.CallSub(sub, args);
        }

        public T Control<T>(string name)
        {
            return (T) this.B.htControls[name];
        }

        /// <summary>Raises a control's event as the user does, through its protected On... method.</summary>
        public void Raise(object control, string onEvent, EventArgs e)
        {
            control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        /// <summary>Lets the message loop run for a while, so that timers tick and boxes are answered.</summary>
        public void Wait(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private void AnswerBoxes()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    this.Boxes.Add((string) form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.DialogResult = this.Answers.Count > 0 ? this.Answers.Dequeue() : DialogResult.OK;
                }
                else if (form.Modal && form.Visible && !(form is CEnhancedForm))
                {
                    this.Boxes.Add("input:" + form.Text);
                    foreach (Control c in form.Controls)
                    {
                        if (c is TextBox)
                        {
                            c.Text = this.Typed ?? "";
                        }
                    }
                    form.DialogResult = this.Typed == null ? DialogResult.Cancel : DialogResult.OK;
                }
            }
        }
    }
}
