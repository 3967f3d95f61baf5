/*
 * Size steps from Smallest to Largest, with Default as the zero value.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Models;

public enum SizeType {Default, Smallest, Small, Normal, Large, Largest}
