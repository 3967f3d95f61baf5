/*
 * Carries one command's text payload together with its type and target.
 */
using System;

namespace JTAlertV2.Manager;

public struct CmdArgs
{
    public string   Data    { get; set; }
    public CmdType  Type    { get; set; }
    public CmdTarget Target { get; set; }
}
