/*
 * A window that matches its title bar to the system theme. Once the native handle exists, it turns
 * on immersive dark mode when the OS is not using a light theme. It then switches between active
 * and inactive colours as the window gains and loses activation. isAllowDarkTheme is always true
 * here.
 */
using System;
using System.Windows;

using JTAlertV2.Wpf;
using GALNONIX.Common.Resources.OS;

namespace JTAlertV2.Manager.Windows.CallsignOverrides
{
    /// <summary>
    /// Interaction logic for CallsignOverridesWindow.xaml
    /// </summary>
    public partial class CallsignOverridesWindow : MyWindow
    {
        private readonly bool isAllowDarkTheme;
        private IntPtr hWnd = IntPtr.Zero;
        public CallsignOverridesWindow()
        {
            InitializeComponent();
            isAllowDarkTheme = true;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The native handle exists only from this point on. hWnd stays IntPtr.Zero until then,
            // and the activation handlers use it afterwards.
            hWnd = new System.Windows.Interop.WindowInteropHelper(this).EnsureHandle();
            var isLightTheme = Theme.IsLightTheme();
            Theme.UseImmersiveDarkMode(hWnd, !isLightTheme && isAllowDarkTheme);
        }


        private void This_Activated(object sender, EventArgs e)
        {
            Theme.SetActiveColors(hWnd);
        }

        private void This_Deactivated(object sender, EventArgs e)
        {
            Theme.SetInactiveColors(hWnd);
        }
    }
}
