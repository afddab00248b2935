// Stand-in for the device library's Hardware class of a handheld device.
namespace System
{
    public class Hardware
    {
        public void GCCollect()
        {
            GC.Collect();
        }

        public string NetVersion
        {
            get { return Environment.Version.ToString(); }
        }

        // The desktop has no backlight or Today screen, so these do nothing.
        public void BackLightOn() { }

        public void BackLightNormal() { }

        public void ShowTodayScreen() { }
    }
}
