/*
 * Holds the settings of the activity window: its window geometry, which panels, modes and bands
 * are shown, colours, a continent filter and a column alignment choice. Each property assigns
 * through SetProperty from BindableBase, so bound views and listeners can react when a setting
 * changes.
 */
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Core;
using JTAlertV2.Shared;

namespace JTAlertV2.Manager.Windows.Activity
{
    public class ActivityConfig : BindableBase, IConfig
    {
        public IWindowConfig Window
        {
            get => window;
            set => SetProperty(ref window, value);
        }

        public bool IsModeLegendVisible
        {
            get => isModeLegendVisible;
            set => SetProperty(ref isModeLegendVisible, value);
        }

        public bool IsBandModeVisible
        {
            get => isBandModeVisible;
            set => SetProperty(ref isBandModeVisible, value);
        }

        public bool IsSolarVisible
        {
            get => isSolarVisible;
            set => SetProperty(ref isSolarVisible, value);
        }
        
        public bool IsBandHeaderVisible
        {
            get => isBandHeaderVisible;
            set => SetProperty(ref isBandHeaderVisible, value);
        }

        public bool IsBandHeaderTxRxVisible
        {
            get => isBandHeaderTxRxVisible;
            set => SetProperty(ref isBandHeaderTxRxVisible, value);
        }

        public bool IsBandTotalsVisible
        {
            get => isBandTotalsVisible;
            set => SetProperty(ref isBandTotalsVisible, value);
        }        

        /// <summary>
        /// ModeVisible and Color have the same types as the ModeVisible and Color dependency
        /// properties on ActivityBandEx.
        /// </summary>
        public ActivityModesState ModeVisible
        {
            get => modeVisible;
            set => SetProperty(ref modeVisible, value);
        }

        public BandsState BandVisible
        {
            get => bandVisible;
            set => SetProperty(ref bandVisible, value);
        }

        public ColorsState Color
        {
            get => color;
            set => SetProperty(ref color, value);
        }

        public FilterContinent ContinentFilter
        {
            get => continentFilter;
            set => SetProperty(ref continentFilter, value);
        }

        public int ColumnAlignmentIndex
        {
            get => columnAlignmentIndex;
            set => SetProperty(ref columnAlignmentIndex, value);
        }
        
        /// <summary>
        /// Every visibility flag starts true. Each state object below is a new instance created per
        /// ActivityConfig, so two configs do not start out sharing one.
        /// </summary>
        private bool isModeLegendVisible = true;
        private bool isBandModeVisible = true;
        private bool isBandHeaderVisible = true;
        private bool isBandHeaderTxRxVisible = true;
        private bool isBandTotalsVisible = true;
        private bool isSolarVisible = true;
        private BandsState bandVisible = new BandsState();
        private ActivityModesState modeVisible = new ActivityModesState();
        private ColorsState color = new ColorsState();

        /// <summary>
        /// The starting window geometry is four numbers passed to WindowConfig.
        /// ColumnAlignmentIndex starts at 0 and ContinentFilter at its type's default value.
        /// </summary>
        private IWindowConfig window = new WindowConfig(100, 100, 650, 300);
        private int columnAlignmentIndex;
        private FilterContinent continentFilter;
    }
}
