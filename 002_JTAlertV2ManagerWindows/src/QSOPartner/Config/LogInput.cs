/*
 * Groups the log input settings: three option flags, a list for the order of the fields, and a
 * LogFieldIsVisible set of per-field flags.
 */
using System.Collections.ObjectModel;

using GALNONIX.Core;

using JTAlertV2.Manager.Windows.QSOPartner.Models;

namespace JTAlertV2.Manager.Windows.QSOPartner.Config;

public class LogInput : BindableBase
{
    private bool isDragDrop = true;
    public bool IsDragDrop
    {
        get { return isDragDrop; }
        set { SetProperty(ref isDragDrop, value); }
    }

    private bool isToolTips = true;
    public bool IsToolTips
    {
        get { return isToolTips; }
        set { SetProperty(ref isToolTips, value); }
    }

    private bool isDistanceMiles = false;
    public bool IsDistanceMiles
    {
        get { return isDistanceMiles; }
        set { SetProperty(ref isDistanceMiles, value); }
    }

    /// <summary>
    /// FieldOrder starts empty and is a plain auto-property. Replacing the whole collection
    /// therefore bypasses SetProperty, unlike the three flags above.
    /// </summary>
    public ObservableCollection<LogFieldId> FieldOrder { get; set; } = new();
    
    public LogFieldIsVisible IsFieldVisible { get; set; } = new();
}
