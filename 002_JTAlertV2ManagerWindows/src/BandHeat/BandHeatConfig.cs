/*
 * Holds the band heat window's settings as bindable properties. Each setter goes through
 * SetProperty, so views bound to these values see every change. The defaults are animation on,
 * vertical layout and right alignment off, and the window config given below.
 */
using JTAlertV2.Manager.Windows.BandHeat.Models;
using GALNONIX.Core;
using GALNONIX.Common.Mixed.Interfaces;

namespace JTAlertV2.Manager.Windows.BandHeat
{
    public class BandHeatConfig : BindableBase, IConfig
    {
        private IWindowConfig window = new WindowConfig(0, 0, 100, 20, false);
        public IWindowConfig Window { get => window; set => SetProperty(ref window, value); }

        private ColorsState color = new();
        public ColorsState Color { get => color; set => SetProperty(ref color, value); }

        private BandsState bandVisible = new();
        public BandsState BandVisible { get => bandVisible; set => SetProperty(ref bandVisible, value); }

        private bool isVertical;
        public bool IsVertical { get => isVertical; set => SetProperty(ref isVertical, value); }

        private bool isRightAlign;
        public bool IsRightAlign { get => isRightAlign; set => SetProperty(ref isRightAlign, value); }

        private bool isAnimated = true;
        public bool IsAnimated { get => isAnimated; set => SetProperty(ref isAnimated, value); }

        /// <summary>
        /// AnimateDuration and AnimateHeatThreshold are plain ints with no range check, so zero,
        /// negative or very large values are stored as given.
        /// </summary>
        private int animateDuration = 5;
        public int AnimateDuration { get => animateDuration; set => SetProperty(ref animateDuration, value); }

        private int animateHeatThreshold  = 2;
        public int AnimateHeatThreshold { get => animateHeatThreshold; set => SetProperty(ref animateHeatThreshold, value); }
    }

}
