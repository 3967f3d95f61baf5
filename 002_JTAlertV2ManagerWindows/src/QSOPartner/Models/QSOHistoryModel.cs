/*
 * One past QSO with its mode, band, date and age text. Cfm defaults to Worked, and ToString prints
 * the band, then the mode.
 */
using System;

namespace JTAlertV2.Manager.Windows.QSOPartner.Models; 

public class QSOHistoryModel
{
   public string    Mode             { get; set; }
   public BandType  BandType         { get; set; }
   public DateTime  QsoDate          { get; set; } 
   public string    Age              { get; set; } 
   
   public BandCfmState  Cfm     { get; set;  } = BandCfmState.Worked;
   
   public override string ToString()
   {
      return $"{BandType} {Mode}";
   }
}
