/*
 * A user control that represents a three-way On/Pause/Off state with configurable label, colors,
 * texts and opacities, all exposed as dependency properties for binding. Mouse handlers change
 * State. One handler each for the on, pause and off parts sets that state directly. The text-block
 * handler cycles On → Pause → Off → On. The remaining properties only carry values; this
 * code-behind reads none of them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALNONIX.CommonControls.Models;

namespace GALNONIX.CommonControls.TriButtonGroup;

/// <summary>
/// TriButtonGroup.xaml 的交互逻辑
/// </summary>
public partial class TriButtonGroup : UserControl
{
	/// <summary>
	/// The current mode. It starts at Off, and the mouse handlers below are the only code here that
	/// changes it.
	/// </summary>
	public static readonly DependencyProperty StateProperty =
		DependencyProperty.Register(nameof(State), typeof(TriButtonState), typeof(TriButtonGroup), new PropertyMetadata(TriButtonState.Off));
	/// <summary>
	/// Where the label sits relative to the buttons, Top by default. IsLabelVisible and
	/// IsColoredButtons both default to true.
	/// </summary>
	public static readonly DependencyProperty LabelPlacementProperty =
        DependencyProperty.Register(nameof(LabelPlacement), typeof(LabelPlacement), typeof(TriButtonGroup), new PropertyMetadata(LabelPlacement.Top));
    public static readonly DependencyProperty IsLabelVisibleProperty =
		DependencyProperty.Register(nameof(IsLabelVisible), typeof(bool), typeof(TriButtonGroup), new PropertyMetadata(true));
    public static readonly DependencyProperty IsColoredButtonsProperty =
        DependencyProperty.Register(nameof(IsColoredButtons), typeof(bool), typeof(TriButtonGroup), new PropertyMetadata(true));

    /// <summary>
    /// Colors are kept as name strings, not Color values. The defaults pair Lime with On, Yellow
    /// with Pause and Red with Off.
    /// </summary>
    public static readonly DependencyProperty ColorOnProperty =
		DependencyProperty.Register(nameof(ColorOn), typeof(string), typeof(TriButtonGroup), new PropertyMetadata("Lime"));
	public static readonly DependencyProperty ColorPauseProperty =
        DependencyProperty.Register(nameof(ColorPause), typeof(string), typeof(TriButtonGroup), new PropertyMetadata("Yellow"));
	public static readonly DependencyProperty ColorOffProperty =
        DependencyProperty.Register(nameof(ColorOff), typeof(string), typeof(TriButtonGroup), new PropertyMetadata("Red"));

	/// <summary>
	/// A fixed caption with a null default. The per-state texts that follow default to "ON", "MUTE"
	/// and "OFF".
	/// </summary>
	public static readonly DependencyProperty TextProperty =
		DependencyProperty.Register(nameof(Text), typeof(string), typeof(TriButtonGroup), new PropertyMetadata(null));
	// Адаптивный текст по состоянию
	public static readonly DependencyProperty TextOnProperty =
		DependencyProperty.Register(nameof(TextOn), typeof(string), typeof(TriButtonGroup), new PropertyMetadata("ON"));
	public static readonly DependencyProperty TextPauseProperty =
        DependencyProperty.Register(nameof(TextPause), typeof(string), typeof(TriButtonGroup), new PropertyMetadata("MUTE"));
	public static readonly DependencyProperty TextOffProperty =
        DependencyProperty.Register(nameof(TextOff), typeof(string), typeof(TriButtonGroup), new PropertyMetadata("OFF"));
    /// <summary>
    /// A flag that is false by default; nothing in this code-behind reads it.
    /// </summary>
    public static readonly DependencyProperty IsDynamicTextProperty =
        DependencyProperty.Register(nameof(IsDynamicText), typeof(bool), typeof(TriButtonGroup), new PropertyMetadata(false));

	// Прозрачность активной и неактивной кнопок
	public static readonly DependencyProperty OpacityActiveProperty =
        DependencyProperty.Register(nameof(OpacityActive), typeof(double), typeof(TriButtonGroup), new PropertyMetadata(1.0));
	/// <summary>
	/// The inactive default of 0.1 leaves unselected parts faintly visible next to the active
	/// opacity of 1.0.
	/// </summary>
	public static readonly DependencyProperty OpacityInactiveProperty =
        DependencyProperty.Register(nameof(OpacityInactive), typeof(double), typeof(TriButtonGroup), new PropertyMetadata(0.1));

    public TriButtonGroup()
	{
		InitializeComponent();
	}

	public TriButtonState State
	{
		get => (TriButtonState)GetValue(StateProperty);
		set => SetValue(StateProperty, value);
	}

	public LabelPlacement LabelPlacement
	{
		get => (LabelPlacement)GetValue(LabelPlacementProperty);
		set => SetValue(LabelPlacementProperty, value);
    }

    public bool IsLabelVisible
	{
		get => (bool)GetValue(IsLabelVisibleProperty);
		set => SetValue(IsLabelVisibleProperty, value);
	}

	public bool IsColoredButtons
	{
		get => (bool)GetValue(IsColoredButtonsProperty);
		set => SetValue(IsColoredButtonsProperty, value);
	}

	public bool IsDynamicText
	{
		get => (bool)GetValue(IsDynamicTextProperty);
		set => SetValue(IsDynamicTextProperty, value);
	}

	public string ColorOn
	{
		get => (string)GetValue(ColorOnProperty);
		set => SetValue(ColorOnProperty, value);
	}

	public string ColorPause
	{
		get => (string)GetValue(ColorPauseProperty);
		set => SetValue(ColorPauseProperty, value);
	}

	public string ColorOff
	{
		get => (string)GetValue(ColorOffProperty);
		set => SetValue(ColorOffProperty, value);
	}

	public string Text
	{
		get => (string)GetValue(TextProperty);
		set => SetValue(TextProperty, value);
	}

	public string TextOn
	{
		get => (string)GetValue(TextOnProperty);
		set => SetValue(TextOnProperty, value);
	}

	public string TextPause
	{
		get => (string)GetValue(TextPauseProperty);
		set => SetValue(TextPauseProperty, value);
	}

	public string TextOff
	{
		get => (string)GetValue(TextOffProperty);
		set => SetValue(TextOffProperty, value);
	}

	public double OpacityActive
	{
		get => (double)GetValue(OpacityActiveProperty);
		set => SetValue(OpacityActiveProperty, value);
    }

	public double OpacityInactive
	{
		get => (double)GetValue(OpacityInactiveProperty);
		set => SetValue(OpacityInactiveProperty, value);
	}

    private void This_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
        if (sender is Grid grid)
        {
        }
    }

    /// <summary>
    /// Sets State directly, whatever it was before, so clicking the already-active part leaves
    /// State unchanged.
    /// </summary>
    private void On_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        State = TriButtonState.On;
    }

    private void Pause_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        State = TriButtonState.Pause;
    }

    private void Off_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        State = TriButtonState.Off;
    }

    /// <summary>
    /// Advances State one step around the loop On → Pause → Off → On, so three clicks return to the
    /// starting state.
    /// </summary>
    private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        switch (State)
        {
            case TriButtonState.On:
                {
                    State = TriButtonState.Pause;
                    break;
                }
            case TriButtonState.Pause:
                {
                    State = TriButtonState.Off;
                    break;
                }
            case TriButtonState.Off:
                {
                    State = TriButtonState.On;
                    break;
                }
            // Reached only for a TriButtonState value outside the three named members, for example
            // one produced by a cast.
            default: throw new ArgumentOutOfRangeException();
        }
    }
}
