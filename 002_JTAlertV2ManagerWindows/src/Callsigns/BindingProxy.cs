/*
 * Wraps one object in a Freezable's Data dependency property so XAML resources can bind to it.
 */
using System.Windows;

namespace JTAlertV2.Manager.Windows.Callsigns;

public class BindingProxy : Freezable
{
	public static readonly DependencyProperty DataProperty =
					DependencyProperty.Register(nameof(Data), typeof(object), typeof(BindingProxy));

	/// <summary>
	/// Freezable requires this override for cloning, and it returns an empty proxy.
	/// </summary>
	protected override Freezable CreateInstanceCore()
	{
		return new BindingProxy();
	}

	public object Data
	{
		get => this.GetValue(BindingProxy.DataProperty);
		set => this.SetValue(BindingProxy.DataProperty, value);
	}
}
