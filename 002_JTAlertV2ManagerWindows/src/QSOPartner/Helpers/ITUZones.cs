/*
 * List of ITU zone choices as strings: an empty first entry, then "1" to "90", 91 entries in all.
 */
using System.Collections.Generic;

namespace JTAlertV2.Manager.Windows.QSOPartner.Helpers; 

public class ITUZones
{
   public ITUZones()
   {
      List = new List<string>
             { 
                string.Empty 
             };
      for (int i = 1; i < 91; i++)
      {
         List.Add( i.ToString() );
      }
   }

   public List<string> List { get; }
}
