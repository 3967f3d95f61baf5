/*
 * Four callsign display styles, each with a Header label and a Description of the parts shown.
 * Each style number is one above its implicit value, so Style 1 is 0.
 */
using System.ComponentModel;
using GALNONIX.Common.Mixed.Attribute;

namespace JTAlertV2.Manager.Windows.Callsigns.Models;

public enum CallDisplayType
{
    [Header ("Style 1")]
    [Description ("Callsign + Country + Status")]
    CallsignCountryStatus,

    [Header ("Style 2")]
    [Description ("Callsign")]
    Callsign,

    [Header ("Style 3")]
    [Description ("Callsign + Country")]
    CallsignCountry,

    [Header ("Style 4")]
    [Description ("Callsign + Status")]
    CallsignStatus
}
