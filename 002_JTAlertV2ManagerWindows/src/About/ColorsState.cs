/*
 * Derives ColorsState from ColorsStateBase without adding any members of its own.
 */
using System.Windows.Controls;
using GALNONIX.Common.Mixed.Helpers;

namespace JTAlertV2.Manager.Windows.About;

public class ColorsState : ColorsStateBase
{
}
