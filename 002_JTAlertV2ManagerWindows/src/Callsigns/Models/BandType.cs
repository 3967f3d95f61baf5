/*
 * Amateur bands from 2200 m to 2 m in order of falling wavelength, each with display text in a
 * Description attribute. The values are implicit, so B2200m is 0 and B2m is 17, and inserting a
 * member shifts every later number.
 */
using System.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Models;

public enum BandType
{
    [Description ("2200 m")]
    B2200m,

    [Description ("630 m")]
    B630m,

    [Description ("560 m")]
    B560m,

    [Description ("160 m")]
    B160m,

    [Description ("80 m")]
    B80m,

    [Description ("60 m")]
    B60m,

    [Description ("40 m")]
    B40m,

    [Description ("30 m")]
    B30m,

    [Description ("20 m")]
    B20m,

    [Description ("17 m")]
    B17m,

    [Description ("15 m")]
    B15m,

    [Description ("12 m")]
    B12m,

    [Description ("10 m")]
    B10m,

    [Description ("8 m")]
    B8m,

    [Description ("6 m")]
    B6m,

    [Description ("5 m")]
    B5m,

    [Description ("4 m")]
    B4m,

    [Description ("2 m")]
    B2m
}
