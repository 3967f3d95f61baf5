/*
 * Fixed list of Country choices, led by an entry with an empty code and name. List has a public
 * setter, so the whole list can be replaced.
 */
using System.Collections.Generic;
using JTAlertV2.Manager.Windows.QSOPartner.Models;

namespace JTAlertV2.Manager.Windows.QSOPartner.Helpers; 

public class Countries 
{
   public Countries() 
   {
      List = new List<Country>();
      List.Add( new Country( string.Empty, string.Empty ) );
      List.Add( new Country( "1", "Canada" ) );
      List.Add( new Country( "150", "Australia" ) );
      List.Add( new Country( "150", "Australia" ) );
   }

   public List<Country> List { get; set; }
}
