/*
 * Holds serializable window settings: a default flag, an expanded flag and a layout that starts at
 * the origin with size 500 by 250.
 */
using System;
using System.Runtime.Serialization;
using GALNONIX.Common;
using System.Windows.Forms;

namespace AdifImport
{
    [DataContractAttribute, Serializable]

    internal class AppSettings
    {
        public bool IsDefault { get; set; } = true;
        public bool Expanded { get; set; }
        public WindowLayout WindowLayout { get; set; } = new WindowLayout(new System.Drawing.Point(0, 0), new System.Drawing.Size(500, 250));
    }
}
