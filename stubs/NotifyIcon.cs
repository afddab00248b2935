// Stand-in for the device library's NotifyIcon: the desktop tray is not used, so Add does nothing
// and Click is never raised.
using System;

namespace NotifyIconNS
{
    public class NotifyIcon
    {
        public event EventHandler Click;

        public void Add() { }
    }
}
