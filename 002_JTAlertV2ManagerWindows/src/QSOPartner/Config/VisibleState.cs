/*
 * Holds seven show/hide flags: one for the log entry, plus a main flag and a summary flag for each
 * of confirmed bands, confirmed DXCC bands and QSO history. All seven start true, and each setter
 * goes through the inherited SetProperty.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.QSOPartner.Config;

public class VisibleState : BindableBase
{
    private bool logEntry = true;
    public bool LogEntry
    {
        get { return logEntry; }
        set { SetProperty(ref logEntry, value); }
    }

    private bool bandsConfirmed = true;
    public bool BandsConfirmed
    {
        get { return bandsConfirmed; }
        set { SetProperty(ref bandsConfirmed, value); }
    }

    /// <summary>
    /// Each summary flag is separate from its main flag, so a summary can be on while its list is
    /// off, or the reverse.
    /// </summary>
    private bool bandsConfirmedSummary = true;
    public bool BandsConfirmedSummary
    {
        get { return bandsConfirmedSummary; }
        set { SetProperty(ref bandsConfirmedSummary, value); }
    }

    private bool bandsConfirmedDxcc = true;
    public bool BandsConfirmedDxcc
    {
        get { return bandsConfirmedDxcc; }
        set { SetProperty(ref bandsConfirmedDxcc, value); }
    }

    private bool bandsConfirmedDxccSummary = true;
    public bool BandsConfirmedDxccSummary
    {
        get { return bandsConfirmedDxccSummary; }
        set { SetProperty(ref bandsConfirmedDxccSummary, value); }
    }

    private bool qsoHistory = true;
    public bool QsoHistory
    {
        get { return qsoHistory; }
        set { SetProperty(ref qsoHistory, value); }
    }

    private bool qsoHistorySummary = true;
    public bool QsoHistorySummary
    {
        get { return qsoHistorySummary; }
        set { SetProperty(ref qsoHistorySummary, value); }
    }
}
