// Stand-ins for names of the device libraries that the program only names in `using` lines.
// A namespace with no type in it does not reach another assembly, hence the placeholders.
namespace ControlsExDevice.XmlDS
{
    internal class Placeholder { }
}

namespace NotifyIconDesktop
{
    internal class Placeholder { }
}

namespace ControlsExDeviceDummy
{
    public class ceGroupBox { }
}
