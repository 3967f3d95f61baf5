/*
 * Fixed list of continent codes for selection. An empty string leads, so the first choice is
 * blank, and there are eight entries in all.
 */
using System.Collections.Generic;

namespace JTAlertV2.Manager.Windows.QSOPartner.Helpers; 

public class Continents
{
    public Continents()
    {
       List = new List<string>
               {
                  string.Empty,
                  "AF",
                  "AN",
                  "AS",
                  "EU",
                  "NA",
                  "OC",
                  "SA"
               };
    }

    public List<string>  List { get; }
}
