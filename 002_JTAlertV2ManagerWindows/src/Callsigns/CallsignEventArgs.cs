/*
 * Routed event arguments carrying a settable Guid Id alongside the event.
 */
using System;
using System.Windows;

namespace JTAlertV2.Manager.Windows.Callsigns;

public class CallsignEventArgs(RoutedEvent routedEvent, Guid id) : RoutedEventArgs(routedEvent)
{
	public Guid Id { get; set; } = id;
}
