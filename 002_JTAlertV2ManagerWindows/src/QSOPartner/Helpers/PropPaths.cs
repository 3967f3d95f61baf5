/*
 * Propagation path choices: an empty entry at index 0, then "Short" and "Long".
 */
using System.Collections.Generic;

namespace JTAlertV2.Manager.Windows.QSOPartner.Helpers; 

public class PropPaths
{
   public PropPaths()
   {
      List = new List<string>
             {
                string.Empty,
                "Short",
                "Long"
             };
   }

   public List<string> List { get; }
}
