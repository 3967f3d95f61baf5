/*
 * Holds a show/hide flag for each of nineteen log fields, from Name through the ExchS/ExchR pair.
 * Seventeen flags start true, and only ExchS and ExchR start false. Reset sets every flag back to
 * those same starting values through its property. The field initialisers and Reset must therefore
 * be kept in step whenever a field is added or a default changes.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.QSOPartner.Config;

public class LogFieldIsVisible : BindableBase
{
    private bool name = true;
    public bool Name
    {
        get { return name; }
        set { SetProperty(ref name, value); }
    }

    private bool qth = true;
    public bool QTH
    {
        get { return qth; }
        set { SetProperty(ref qth, value); }
    }

    private bool grid = true;
    public bool Grid
    {
        get { return grid; }
        set { SetProperty(ref grid, value); }
    }

    private bool power = true;
    public bool Power
    {
        get { return power; }
        set { SetProperty(ref power, value); }
    }

    private bool country = true;
    public bool Country
    {
        get { return country; }
        set { SetProperty(ref country, value); }
    }

    private bool dxcc = true;
    public bool Dxcc
    {
        get { return dxcc; }
        set { SetProperty(ref dxcc, value); }
    }

    private bool state = true;
    public bool State
    {
        get { return state; }
        set { SetProperty(ref state, value); }
    }

    private bool continent = true;
    public bool Continent
    {
        get { return continent; }
        set { SetProperty(ref continent, value); }
    }

    private bool cqZone = true;
    public bool CQZone
    {
        get { return cqZone; }
        set { SetProperty(ref cqZone, value); }
    }

    private bool ituZone = true;
    public bool ITUZone
    {
        get { return ituZone; }
        set { SetProperty(ref ituZone, value); }
    }

    private bool comments = true;
    public bool Comments
    {
        get { return comments; }
        set { SetProperty(ref comments, value); }
    }

    private bool qslMessage = true;
    public bool QSLMessage
    {
        get { return qslMessage; }
        set { SetProperty(ref qslMessage, value); }
    }

    private bool path = true;
    public bool Path
    {
        get { return path; }
        set { SetProperty(ref path, value); }
    }

    private bool heading = true;
    public bool Heading
    {
        get { return heading; }
        set { SetProperty(ref heading, value); }
    }

    private bool distance = true;
    public bool Distance
    {
        get { return distance; }
        set { SetProperty(ref distance, value); }
    }

    private bool rstS = true;
    public bool RstS
    {
        get { return rstS; }
        set { SetProperty(ref rstS, value); }
    }

    private bool rstR = true;
    public bool RstR
    {
        get { return rstR; }
        set { SetProperty(ref rstR, value); }
    }

    /// <summary>
    /// ExchS and its partner ExchR are the only flags that are off by default.
    /// </summary>
    private bool exchS = false;
    public bool ExchS
    {
        get { return exchS; }
        set { SetProperty(ref exchS, value); }
    }

    private bool exchR = false;
    public bool ExchR
    {
        get { return exchR; }
        set { SetProperty(ref exchR, value); }
    }

    /// <summary>
    /// Restores the starting value of every flag in declaration order, one property assignment
    /// each, so each change passes through SetProperty rather than being a silent write to the
    /// field.
    /// </summary>
    public void Reset()
    {
        Name = true;
        QTH = true;
        Grid = true;
        Power = true;
        Country = true;
        Dxcc = true;
        State = true;
        Continent = true;
        CQZone = true;
        ITUZone = true;
        Comments = true;
        QSLMessage = true;
        Path = true;
        Heading = true;
        Distance = true;
        RstS = true;
        RstR = true;
        // The exchange pair goes back to false here, matching the field initialisers above rather
        // than the true used for the rest.
        ExchS = false;
        ExchR = false;
    }
}
