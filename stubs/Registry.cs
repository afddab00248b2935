// Stand-in for the device library's Registry class: hands on to Microsoft.Win32.Registry.
using Microsoft.Win32;

namespace Registry
{
    public class Registry
    {
        public const int rtCurrentUser = 0;
        public const int rtLocalMachine = 1;

        private RegistryKey root = Microsoft.Win32.Registry.CurrentUser;

        public void RootKey(int key)
        {
            root = key == rtLocalMachine ? Microsoft.Win32.Registry.LocalMachine : Microsoft.Win32.Registry.CurrentUser;
        }

        public object GetValue(string subKey, string name)
        {
            using (RegistryKey k = root.OpenSubKey(subKey))
                return k == null ? null : k.GetValue(name);
        }

        public void SetStringValue(string subKey, string name, string value)
        {
            using (RegistryKey k = root.CreateSubKey(subKey))
                k.SetValue(name, value, RegistryValueKind.String);
        }

        public void CreateSubKey(string parent, string subKey)
        {
            string path = parent == "" ? subKey : parent + "\\" + subKey;
            root.CreateSubKey(path).Close();
        }
    }
}
