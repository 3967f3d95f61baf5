/*
 * Holds one logged contact as a flat set of mutable fields and turns it into text in two ways.
 * Callers fill the record through properties named after ADIF fields: most are strings that start
 * empty, and three are integers that start at zero. ToString gives a short comma-separated
 * summary. ToAdif walks a fixed list of those properties, encodes each through AdifLib, and closes
 * the record with an end-of-record tag. The backing fields are the only state, so whatever a
 * caller last assigned is exactly what both outputs read.
 */
using System.Linq;
using System.Text;
using GALNONIX.Common.Ham;
using Newtonsoft.Json;
using NLog;
using NLog.Targets;

namespace GALNONIX.Logbooks
{
    /// <summary>
    /// A plain data holder with no validation or normalisation: each setter stores its value as
    /// given and each getter returns it unchanged, so any checking or formatting has to happen in
    /// the caller or in AdifLib.
    /// </summary>
    public class LogRecord
    {
        /// <summary>
        /// These three integers back CQZ, DXCC and ITUZ. As C# fields they start at zero, and
        /// ToAdif treats zero differently for DXCC than for the two zones.
        /// </summary>
        private int tc;
        private int te;
        private int to;
        /// <summary>
        /// Each string field is initialised to empty, so a fresh record returns empty strings
        /// rather than null until a caller assigns null explicitly.
        /// </summary>
        private string sm = string.Empty;
        private string sn = string.Empty;
        private string so = string.Empty;
        private string sp = string.Empty;
        private string sq = string.Empty;
        private string sr = string.Empty;
        private string ss = string.Empty;
        private string st = string.Empty;
        private string su = string.Empty;
        private string sv = string.Empty;
        private string sw = string.Empty;
        private string sx = string.Empty;
        private string sy = string.Empty;
        private string sz = string.Empty;
        private string ta = string.Empty;
        private string tb = string.Empty;
        private string td = string.Empty;
        private string tf = string.Empty;
        private string tg = string.Empty;
        private string th = string.Empty;
        private string ti = string.Empty;
        private string tj = string.Empty;
        private string tk = string.Empty;
        private string tl = string.Empty;
        private string tm = string.Empty;
        private string tn = string.Empty;
        private string tp = string.Empty;
        private string tq = string.Empty;
        private string tr = string.Empty;
        private string ts = string.Empty;
        private string tt = string.Empty;
        private string tu = string.Empty;
        private string tv = string.Empty;
        private string tw = string.Empty;
        private string tx = string.Empty;
        private string ty = string.Empty;
        private string tz = string.Empty;
        private string ua = string.Empty;
        private string ub = string.Empty;
        private string uc = string.Empty;
        private string ud = string.Empty;
        private string ue = string.Empty;
        private string uf = string.Empty;
        private string ug = string.Empty;
        private string uh = string.Empty;
        private string ui = string.Empty;
        private string uj = string.Empty;
        private string uk = string.Empty;
        private string ul = string.Empty;
        private string um = string.Empty;
        private string un = string.Empty;
        private string uo = string.Empty;
        private string up = string.Empty;
        private string uq = string.Empty;
        private string ur = string.Empty;
        private string us = string.Empty;
        private string ut = string.Empty;
        private string uu = string.Empty;
        private string uv = string.Empty;
        private string uw = string.Empty;
        private string ux = string.Empty;
        private string uy = string.Empty;
        private string uz = string.Empty;
        private string va = string.Empty;
        private string vb = string.Empty;
        private string vc = string.Empty;
        private string vd = string.Empty;
        private string ve = string.Empty;
        private string vf = string.Empty;
        private string vg = string.Empty;
        /// <summary>
        /// These four back SRX, STX, SRX_STRING and STX_STRING; "" is the same value as
        /// string.Empty used above, so they behave exactly like the other string fields.
        /// </summary>
        private string vh = "";
        private string vi = "";
        private string vj = "";
        private string vk = "";

        /// <summary>
        /// Adds no logic; every field takes its initializer value, giving a record whose strings
        /// are empty and whose three integers are zero.
        /// </summary>
        public LogRecord()
        {
        }


        // /start ADIF
        public string APP_DXCCWAE { get => sm; set => sm = value; }
        /// <summary>
        /// Like every property in this block, a direct pass-through to one private field, with no
        /// trimming, case change or range check.
        /// </summary>
        public string APP_PFXOLD { get => sn; set => sn = value; }
        public string APP_LOTWCFM { get => so; set => so = value; }
        public string APP_MYQTHID { get => sp; set => sp = value; }
        public string ADDRESS { get => sq; set => sq = value; }
        public string A_INDEX { get => sr; set => sr = value; }
        public string ANT_AZ { get => ss; set => ss = value; }
        public string ANT_EL { get => st; set => st = value; }
        public string ANT_PATH { get => su; set => su = value; }
        public string BAND { get => sv; set => sv = value; }
        public string BAND_RX { get => sw; set => sw = value; }
        public string CALL { get => sx; set => sx = value; }
        public string CNTY { get => sy; set => sy = value; }
        public string COMMENT { get => sz; set => sz = value; }
        public string CONT { get => ta; set => ta = value; }
        public string COUNTRY { get => tb; set => tb = value; }
        /// <summary>
        /// Zero stands for an unknown zone: ToAdif writes CQZ only when it is greater than zero.
        /// </summary>
        public int CQZ { get => tc; set => tc = value; }
        public string DISTANCE { get => td; set => td = value; }
        /// <summary>
        /// Unlike the zones, ToAdif writes DXCC whenever it is zero or more, so only a negative
        /// value keeps both DXCC and COUNTRY out of the output.
        /// </summary>
        public int DXCC { get => te; set => te = value; }
        public string EQSL_QSLRDATE { get => tf; set => tf = value; }
        public string EQSL_QSLSDATE { get => tg; set => tg = value; }
        public string EQSL_QSL_RCVD { get => th; set => th = value; }
        public string EQSL_QSL_SENT { get => ti; set => ti = value; }
        public string FORCE_INIT { get => tj; set => tj = value; }
        /// <summary>
        /// Kept as text and never parsed here, so the value reaches the ADIF output exactly as the
        /// caller stored it.
        /// </summary>
        public string FREQ { get => tk; set => tk = value; }
        public string FREQ_RX { get => tl; set => tl = value; }
        public string GRIDSQUARE { get => tm; set => tm = value; }
        public string IOTA { get => tn; set => tn = value; }
        public int ITUZ { get => to; set => to = value; }
        public string K_INDEX { get => tp; set => tp = value; }
        public string LAT { get => tq; set => tq = value; }
        public string LON { get => tr; set => tr = value; }
        public string LOTW_QSLRDATE { get => ts; set => ts = value; }
        public string LOTW_QSLSDATE { get => tt; set => tt = value; }
        public string LOTW_QSL_RCVD { get => tu; set => tu = value; }
        public string LOTW_QSL_SENT { get => tv; set => tv = value; }
        public string MAX_BURSTS { get => tw; set => tw = value; }
        public string MODE { get => tx; set => tx = value; }
        public string MS_SHOWER { get => ty; set => ty = value; }
        public string NAME { get => tz; set => tz = value; }
        public string NOTES { get => ua; set => ua = value; }
        public string NR_BURSTS { get => ub; set => ub = value; }
        public string NR_PINGS { get => uc; set => uc = value; }
        public string OPERATOR { get => ud; set => ud = value; }
        public string OWNER_CALLSIGN { get => ue; set => ue = value; }
        public string PFX { get => uf; set => uf = value; }
        public string PROP_MODE { get => ug; set => ug = value; }
        public string QSLMSG { get => uh; set => uh = value; }
        public string QSLRDATE { get => ui; set => ui = value; }
        public string QSLSDATE { get => uj; set => uj = value; }
        public string QSL_RCVD { get => uk; set => uk = value; }
        public string QSL_RCVD_VIA { get => ul; set => ul = value; }
        public string QSL_SENT { get => um; set => um = value; }
        public string QSL_SENT_VIA { get => un; set => un = value; }
        public string QSL_VIA { get => uo; set => uo = value; }
        public string QSO_COMPLETE { get => up; set => up = value; }
        public string QSO_DATE { get => uq; set => uq = value; }
        public string QSO_DATE_OFF { get => ur; set => ur = value; }
        public string QTH { get => us; set => us = value; }
        public string RIG { get => ut; set => ut = value; }
        public string RST_RCVD { get => uu; set => uu = value; }
        public string RST_SENT { get => uv; set => uv = value; }
        public string RX_PWR { get => uw; set => uw = value; }
        public string SAT_MODE { get => ux; set => ux = value; }
        public string SAT_NAME { get => uy; set => uy = value; }
        public string SFI { get => uz; set => uz = value; }
        public string STATE { get => va; set => va = value; }
        public string STATION_CALLSIGN { get => vb; set => vb = value; }
        public string SUBMODE { get => vc; set => vc = value; }
        public string TIME_ON { get => vd; set => vd = value; }
        public string TIME_OFF { get => ve; set => ve = value; }
        /// <summary>
        /// Stored raw; ToAdif passes it through AdifLib.TXPowerNoCharacters before encoding, so the
        /// stored text and the exported text can differ.
        /// </summary>
        public string TX_PWR { get => vf; set => vf = value; }
        public string WEB { get => vg; set => vg = value; }
        public string SRX { get => vh; set => vh = value; }
        public string STX { get => vi; set => vi = value; }
        public string SRX_STRING { get => vj; set => vj = value; }
        public string STX_STRING { get => vk; set => vk = value; }
        // /end ADIF

        public override string ToString()
        {
            // Joins six fields with commas and no escaping; with CALL "K1ABC", MODE "CW" and the
            // rest empty the result is "K1ABC,CW,,,,". String concatenation turns null into empty
            // text, so a null field also yields an empty slot.
            return (this.CALL + "," + this.MODE + "," + BAND + "," + FREQ + "," + QSO_DATE + "," + TIME_ON);
        }

        /// <summary>
        /// Builds one ADIF record from a subset of the properties in a fixed order. The APP_
        /// fields, LAT, LON, NOTES, RIG, WEB and several others are held on the record but not
        /// written by this method.
        /// </summary>
        public string ToAdif()
        {
            StringBuilder s = new StringBuilder();

            // Each field is encoded by AdifLib.AdiEncodeField and appended straight after the
            // previous one, so the order of these calls is the field order in the output.
            s.Append(AdifLib.AdiEncodeField("CALL", this.CALL));
            s.Append(AdifLib.AdiEncodeField("QSO_DATE", this.QSO_DATE));
            s.Append(AdifLib.AdiEncodeField("QSO_DATE_OFF", this.QSO_DATE_OFF));
            s.Append(AdifLib.AdiEncodeField("TIME_ON", this.TIME_ON));
            s.Append(AdifLib.AdiEncodeField("TIME_OFF", this.TIME_OFF));
            s.Append(AdifLib.AdiEncodeField("FREQ", this.FREQ));
            s.Append(AdifLib.AdiEncodeField("FREQ_RX", this.FREQ_RX));
            s.Append(AdifLib.AdiEncodeField("BAND", this.BAND));
            s.Append(AdifLib.AdiEncodeField("BAND_RX", this.BAND_RX));
            s.Append(AdifLib.AdiEncodeField("MODE", this.MODE));
            s.Append(AdifLib.AdiEncodeField("SUBMODE", this.SUBMODE));
            s.Append(AdifLib.AdiEncodeField("RST_SENT", this.RST_SENT));
            s.Append(AdifLib.AdiEncodeField("RST_RCVD", this.RST_RCVD));
            s.Append(AdifLib.AdiEncodeField("QSL_SENT", this.QSL_SENT));
            s.Append(AdifLib.AdiEncodeField("QSL_RCVD", this.QSL_RCVD));
            s.Append(AdifLib.AdiEncodeField("LOTW_QSL_SENT", this.LOTW_QSL_SENT));
            s.Append(AdifLib.AdiEncodeField("LOTW_QSL_RCVD", this.LOTW_QSL_RCVD));
            s.Append(AdifLib.AdiEncodeField("EQSL_QSL_SENT", this.EQSL_QSL_SENT));
            s.Append(AdifLib.AdiEncodeField("EQSL_QSL_RCVD", this.EQSL_QSL_RCVD));
            s.Append(AdifLib.AdiEncodeField("QSLMSG", this.QSLMSG));
            s.Append(AdifLib.AdiEncodeField("GRIDSQUARE", this.GRIDSQUARE));
            s.Append(AdifLib.AdiEncodeField("DISTANCE", this.DISTANCE));
            s.Append(AdifLib.AdiEncodeField("ANT_AZ", this.ANT_AZ));
            // The only string field changed before encoding: the stored power goes through
            // AdifLib.TXPowerNoCharacters first.
            s.Append(AdifLib.AdiEncodeField("TX_PWR", AdifLib.TXPowerNoCharacters(this.TX_PWR)));
            s.Append(AdifLib.AdiEncodeField("A_INDEX", this.A_INDEX));
            s.Append(AdifLib.AdiEncodeField("K_INDEX", this.K_INDEX));
            s.Append(AdifLib.AdiEncodeField("SFI", this.SFI));
            s.Append(AdifLib.AdiEncodeField("COMMENT", this.COMMENT));

            // The check is >= 0, not > 0, so a record whose DXCC was never set still writes DXCC
            // 0. DXCC = -1 drops both DXCC and COUNTRY, while DXCC = 0 writes both.
            if (this.DXCC >= 0)
            {
                s.Append(AdifLib.AdiEncodeField("DXCC", this.DXCC));
                // COUNTRY sits inside the DXCC check, so it is written only together with a DXCC
                // value, even when COUNTRY itself holds text.
                s.Append(AdifLib.AdiEncodeField("COUNTRY", this.COUNTRY));
            }

            // Zero or negative counts as no zone: CQZ = 5 writes the field, while CQZ = 0 leaves
            // it out.
            if (this.CQZ > 0)
            {
                // Uses the integer overload of AdiEncodeField, the same one used for DXCC and
                // ITUZ.
                s.Append(AdifLib.AdiEncodeField("CQZ", this.CQZ));
            }

            // Same rule as CQZ: ITUZ is written only when greater than zero, so the default of
            // zero never appears in the output.
            if (this.ITUZ > 0)
            {
                s.Append(AdifLib.AdiEncodeField("ITUZ", this.ITUZ));
            }

            // Location and personal fields follow the zone fields and are written without
            // conditions.
            s.Append(AdifLib.AdiEncodeField("STATE", this.STATE));
            s.Append(AdifLib.AdiEncodeField("PFX", this.PFX));
            s.Append(AdifLib.AdiEncodeField("CONT", this.CONT));
            s.Append(AdifLib.AdiEncodeField("CNTY", this.CNTY));
            s.Append(AdifLib.AdiEncodeField("IOTA", this.IOTA));
            s.Append(AdifLib.AdiEncodeField("NAME", this.NAME));
            s.Append(AdifLib.AdiEncodeField("QTH", this.QTH));
            s.Append(AdifLib.AdiEncodeField("ADDRESS", this.ADDRESS));

            // These four come from the fields set to "" above and are written without conditions,
            // like the other string fields.
            s.Append(AdifLib.AdiEncodeField("SRX", this.SRX));
            s.Append(AdifLib.AdiEncodeField("STX", this.STX));
            s.Append(AdifLib.AdiEncodeField("SRX_STRING", this.SRX_STRING));
            s.Append(AdifLib.AdiEncodeField("STX_STRING", this.STX_STRING));

            // The three station and operator callsign fields are written together after the
            // exchange fields.
            s.Append(AdifLib.AdiEncodeField("OPERATOR", this.OPERATOR));
            s.Append(AdifLib.AdiEncodeField("OWNER_CALLSIGN", this.OWNER_CALLSIGN));
            s.Append(AdifLib.AdiEncodeField("STATION_CALLSIGN", this.STATION_CALLSIGN));

            // QSO_COMPLETE is the last field, so anything appended after it would land outside the
            // record's fields.
            s.Append(AdifLib.AdiEncodeField("QSO_COMPLETE", this.QSO_COMPLETE));
            // <EOR> closes the record and the newline puts the next record on its own line, so
            // outputs from several records can be concatenated into a file body. No ADIF header is
            // written here.
            s.Append("<EOR>\n");
            return s.ToString();
        }
    }
}
