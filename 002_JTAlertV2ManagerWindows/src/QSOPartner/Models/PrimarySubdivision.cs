/*
 * Value type holding a DXCC number, an Id and a Code. ToString shows "[Id] Code" and leaves Dxcc
 * out.
 */
namespace JTAlertV2.Manager.Windows.QSOPartner.Models; 

public struct PrimarySubdivision
{
   public PrimarySubdivision( int dxcc, int id, string code ) 
   {
      Dxcc = dxcc;
      Id = id;
      Code = code;
   }

   public int Dxcc { get; set; }
   public int Id { get; set; }
   public string Code { get; set; }

   public  override string ToString()
   {
      return $"[{Id}] {Code}";
   }

}
