/*
 * Bundles a command's target component, command kind and text payload.
 */
using System;
using static JTAlertV2.Core.Constants;

namespace JTAlertV2.Core
{
    public struct CmdArgs
    {
        public CmdTarget Target { get; set; }
        public CmdType Type { get; set; }
        public string Data { get; set; }
    }
}
