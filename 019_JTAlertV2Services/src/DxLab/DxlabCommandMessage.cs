/*
 * Carries a target, a command type and a data string, filled in through the constructor or the
 * setters.
 */
using System;

namespace JTAlertV2.Services.DxLab
{
    /// <summary>
    /// DxLab command message to be sent
    /// </summary>
    public class DxlabCommandMessage
    {
        public DxlabCommandMessage(DxlabTarget target, DxlabCommandType type, string data)
        {
            Target = target;
            Type = type;
            Data = data;
        }

        /// <summary>
        /// Leaves Data null, and leaves Target and Type at their enums' default values, until the
        /// properties are set.
        /// </summary>
        public DxlabCommandMessage()
        {
        }

        public DxlabTarget Target { get; set; }
        public DxlabCommandType Type { get; set; }
        public string Data { get; set; }
    }
}
