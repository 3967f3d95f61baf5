/*
 * QSL confirmation kinds, including either-or and both combinations, with None first.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public enum QslType { None, Lotw, Eqsl, LotwOrEqsl, LotwAndEqsl}
