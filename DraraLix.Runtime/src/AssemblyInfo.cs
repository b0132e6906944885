using System.Windows;
using System.Runtime.InteropServices;
[assembly: ComVisible(false)]
