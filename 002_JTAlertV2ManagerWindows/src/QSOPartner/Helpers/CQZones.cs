/*
 * List of CQ zone choices as strings: an empty first entry, then "1" to "40", 41 entries in all.
 */
using System.Collections.Generic;

namespace JTAlertV2.Manager.Windows.QSOPartner.Helpers; 

public class CQZones
{
   public CQZones()
   {
      List = new List<string>
             { 
                string.Empty 
             };
      for (int i = 1; i < 41; i++)
      {
         List.Add( i.ToString() );
      }
   }

   public List<string> List { get; }
}
