/*
 * Pairs a DXCC code string with a country name. ToString renders "[code] name", for example "[1]
 * Canada".
 */
namespace JTAlertV2.Manager.Windows.QSOPartner.Models; 


public class Country
{
   public Country( string dxcc, string name ) 
   {
      DXCC = dxcc;
      Name = name;
   }

   public string DXCC { get; set; }
   public string Name { get; set; }

   public override string ToString()
   {
      return $"[{DXCC}] {Name}";
   }
}
