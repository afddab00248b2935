// The runtime that the generated code of b4p stands on: the shared culture, the sub delegates,
// the power operand, the event helper objects, file streams and small helpers.
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace Dbasic
{
    public delegate string del0();
    public delegate string del1(string a);
    public delegate string del2(string a, string b);
    public delegate string del3(string a, string b, string c);

    public partial class b4p
    {
        /// <summary>Every number and date is written and parsed with this culture.</summary>
        public static CultureInfo cul = CultureInfo.InvariantCulture;

        /// <summary>
        /// Calls the sub registered in htSubs under subName with the given arguments; a name
        /// with no sub does nothing. The subs report their own errors.
        /// </summary>
        public string CallSub(string subName, params string[] args)
        {
            Delegate sub = (Delegate) this.htSubs[subName];
            return sub == null ? "" : (string) sub.DynamicInvoke(args);
        }
    }
}

namespace Dbasic.EnhancedControls
{
    /// <summary>The right operand of the power operator: x * new DDouble(y) is x raised to y.</summary>
    public struct DDouble
    {
        private readonly double exponent;

        public DDouble(double exponent)
        {
            this.exponent = exponent;
        }

        public static double operator *(double x, DDouble y)
        {
            return Math.Pow(x, y.exponent);
        }
    }

    public interface IEnhancedControl
    {
        void AddRunTimeEvent(string eventName, string subName);
    }

    /// <summary>Routes the events of objects that are not controls, known by their names.</summary>
    public class CEnhancedObject
    {
        private readonly b4p b;
        public Hashtable htShemotAzamim = new Hashtable();

        public CEnhancedObject(b4p b)
        {
            this.b = b;
        }

        /// <summary>Calls the sub named after the sender's name and "_click".</summary>
        public void MetapelEruim(object sender, EventArgs e)
        {
            this.b.CallSub(this.htShemotAzamim[sender] + "_click");
        }

        public void AddRunTimeEvent(object target, string name, string eventName, string subName)
        {
            EventHandler handler = delegate { this.b.CallSub(subName); };
            target.GetType().GetEvent(eventName).AddEventHandler(target, handler);
        }
    }

    public class Other
    {
        private readonly b4p b;

        public Other(b4p b)
        {
            this.b = b;
        }

        public Bitmap GetBitmapFromResource(string name)
        {
            return new Bitmap(typeof(b4p).Assembly.GetManifestResourceStream(name));
        }

        /// <summary>
        /// A Bitmap is returned as it is; a string is a file path, relative to the program's
        /// folder, read through a stream so that backslashed paths resolve.
        /// </summary>
        public Bitmap GetBitmapFromString(object source)
        {
            if (source is Bitmap)
            {
                return (Bitmap) source;
            }
            using (Stream stream = File.OpenRead(Path.Combine(this.b.b4pdir, (string) source)))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        public string GetStringFromObject(object value)
        {
            return value == null ? "" : value.ToString();
        }

        public string SubString(string text, int start, int count)
        {
            return text.Substring(start, count);
        }

        /// <summary>Starts the program with the one argument (a path or URL), quoted so that
        /// spaces and backslashes reach it as they are.</summary>
        public void Shell(string program, string argument)
        {
            Process.Start(program, "\"" + argument + "\"");
        }
    }

    public interface IStream
    {
        void Close();
    }

    public class CStreamReader : StreamReader, IStream
    {
        public CStreamReader(string path, Encoding encoding) : base(path, encoding) { }
    }

    public class CStreamWriter : StreamWriter, IStream
    {
        public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding) { }
    }

    public class CStreamRandom : FileStream, IStream
    {
        public CStreamRandom(string path, FileMode mode, FileAccess access) : base(path, mode, access) { }
    }

    /// <summary>Orders strings by their numeric value.</summary>
    public class CCompareNumbers : IComparer
    {
        public int Compare(object x, object y)
        {
            return double.Parse((string) x, b4p.cul).CompareTo(double.Parse((string) y, b4p.cul));
        }
    }
}
