/*
 * Bindable record of the log fields for the current QSO partner, with one backing field and one
 * property per field. Each setter routes through the base class's SetProperty with the property's
 * name. Values are held as entered: zones, power, heading, distance, reports and exchanges are
 * plain strings with no parsing or range checks here. Reset clears only the identity and location
 * fields and keeps the rest.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.QSOPartner.Models; 


public class LogEntryModel : BindableBase
{
    private string               name; 
    private string               qth;
    private string               power;
    private string               cqzone;
    private string               ituzone;
    private string               continent; 
    /// <summary>
    /// Country is a reference type, so it can be null, which Reset relies on. A Country with an
    /// empty code and name is a different, non-null value.
    /// </summary>
    private Country              country;
    private string               comments;
    private string               qslmessage;
    /// <summary>
    /// This is a struct, so it is never null. Unset, it holds Dxcc 0, Id 0 and Code null, and Reset
    /// does not touch it.
    /// </summary>
    private PrimarySubdivision   primarySubdivision;
    private bool                 qslRequestLotw;
    private bool                 qslRequestEqsl;
    private bool                 qslRequestCard;
    private string               grid;
    /// <summary>
    /// PropagationPath and PropPathIndex are separate fields, and nothing in this class keeps one
    /// in step with the other.
    /// </summary>
    private PropagationPathType  propagationPath;
    private int                  propPathIndex;
    private string               heading;
    private string               distance;
    private string               rstS;
    private string               rstR;
    private string               exchS;
    private string               exchR;
    private string               myGrid;

    public string Name
    {
        get => name;
        set => SetProperty( ref name, value, nameof(Name) );
    }

    public string QTH
    {
        get => qth;
        set => SetProperty( ref qth, value, nameof(QTH) );
    }

    public string Power
    {
        get => power;
        set => SetProperty( ref power, value, nameof(Power) );
    }

    public string CQZone
    {
        get => cqzone;
        set => SetProperty( ref cqzone, value, nameof(CQZone) );
    }

    public string ITUZone
    {
        get => ituzone;
        set => SetProperty( ref ituzone, value, nameof(ITUZone) );
    }

    public string Continent
    {
        get => continent;
        set => SetProperty( ref continent, value, nameof(Continent) );
    }

    public Country Country
    {
        get => country;
        set => SetProperty( ref country, value, nameof(Country) );
    }

    public PrimarySubdivision PrimarySubdivision
    {
        get => primarySubdivision;
        set => SetProperty( ref primarySubdivision, value, nameof(PrimarySubdivision) );
    }

    public string Comments
    {
        get => comments;
        set => SetProperty( ref comments, value, nameof(Comments) );
    }

    public string QSLMessage
    {
        get => qslmessage;
        set => SetProperty( ref qslmessage, value, nameof(QSLMessage) );
    }

    public bool QslRequestLotw
    {
        get => qslRequestLotw;
        set => SetProperty( ref qslRequestLotw, value, nameof(QslRequestLotw) );
    }

    public bool QslRequestEqsl
    {
        get => qslRequestEqsl;
        set => SetProperty( ref qslRequestEqsl, value, nameof(QslRequestEqsl) );
    }

    public bool QslRequestCard
    {
        get => qslRequestCard;
        set => SetProperty( ref qslRequestCard, value, nameof(QslRequestCard) );
    }

    public string Grid
    {
        get => grid;
        set => SetProperty( ref grid, value, nameof(Grid) );
    }
    
    public PropagationPathType PropagationPath
    {
        get => propagationPath;
        set => SetProperty( ref propagationPath, value, nameof(PropagationPath) );
    }

    public int PropPathIndex
    {
        get => propPathIndex;
        set => SetProperty( ref propPathIndex, value, nameof(PropPathIndex) );
    }

    public string Heading
    {
        get => heading;
        set => SetProperty( ref heading, value, nameof(Heading) );
    }

    public string Distance
    {
        get => distance;
        set => SetProperty( ref distance, value, nameof(Distance) );
    }

    public string RstS
    {
        get => rstS;
        set => SetProperty( ref rstS, value, nameof(RstS) );
    }

    public string RstR
    {
        get => rstR;
        set => SetProperty( ref rstR, value, nameof(RstR) );
    }

    public string ExchS
    {
        get => exchS;
        set => SetProperty( ref exchS, value, nameof(ExchS) );
    }

    public string ExchR
    {
        get => exchR;
        set => SetProperty( ref exchR, value, nameof(ExchR) );
    }

    public string MyGrid
    {
        get => myGrid;
        set => SetProperty( ref myGrid, value, nameof(MyGrid) );
    }


    /// <summary>
    /// Clears Name, Country, Continent, the zones and the grid, and sets PropPathIndex to 0. Power,
    /// QTH, comments, QSL flags, reports, exchanges, heading, distance, PropagationPath,
    /// PrimarySubdivision and MyGrid keep their values. CallsignInfo.Clear replaces the whole
    /// instance instead.
    /// </summary>
    public void Reset()
    {
        Name     = null;
        Country = null;
        Continent = null;
        CQZone = null;
        ITUZone = null;
        // 0 is also the index of the empty first entry in PropPaths.List.
        PropPathIndex = 0;
        Grid = null;
    }
}
