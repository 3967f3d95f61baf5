/*
 * Holds what is known about one QSO partner for display: callsign, email, current mode and band, a
 * log entry, QSO history, two confirmed-band lists and three summaries. Setting Callsign, Mode or
 * BandType re-runs SetQSOStatus, which classifies the contact against QSOHistory. Nothing here
 * adds to QSOHistory, so code that fills it should then call SetQSOHistorySummary, which refreshes
 * the counts and dates and then the status. Clear resets the partner data but keeps Mode and
 * BandType.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.QSOPartner.Models; 

public class CallsignInfo : BindableBase 
{
   private string                   callsign;
   private string                   email;
   private QSOStatus                qsoStatus;
   private string                   mode;
   private BandType                 bandType;
   private LogEntryModel            logEntry;
   private BandsConfirmedSummaryModel qsoHistorySummary;
   private BandsConfirmedSummaryModel callBandsConfirmedSummary;
   private BandsConfirmedSummaryModel dxccBandsConfirmedSummary;


   public CallsignInfo()
   {
      QSOHistory            = new ObservableCollection<QSOHistoryModel>();
      BandsConfirmed        = new ObservableCollection<BandsConfirmedModel>();
      BandsConfirmedDxcc    = new ObservableCollection<BandsConfirmedModel>();
      // There is one lock per collection. Each is public so that other code changing a collection
      // can lock the same object that Clear and AddEmptyModeBandIfModeNotPresent use.
      QSOHistoryLock        = new object(); 
      BandsConfirmedLock    = new object();
      BandsConfirmedDxccLock = new object();
      LogEntry              = new LogEntryModel();
      QsoHistorySummary     = new BandsConfirmedSummaryModel();
      CallBandsConfirmedSummary = new BandsConfirmedSummaryModel();
      DxccBandsConfirmedSummary = new BandsConfirmedSummaryModel();
   }
    
   public string Callsign
   {
      get => callsign;
      set
      {
         SetProperty( ref callsign, value,  nameof(Callsign));
         SetQSOStatus();
      }
   }


 
   public string Email
   {
      get => email;
      set => SetProperty( ref email, value, nameof(Email));
   }
 

   public string Mode
   {
      get => mode;
      set
      {
         SetProperty( ref mode, value, nameof(Mode));
         SetQSOStatus(); 
      }
      
   }



   public BandType BandType
   {
      get => bandType;
      set
      {
         SetProperty( ref bandType, value, nameof(BandType));
         SetQSOStatus(); 
      }
   }


   public QSOStatus QsoStatus
   {
      get => qsoStatus;
      set => SetProperty( ref qsoStatus, value, nameof(QsoStatus));
   }

 
   public LogEntryModel LogEntry
   {
      get => logEntry;
      set => SetProperty( ref logEntry, value, nameof(LogEntry));
   }

   public BandsConfirmedSummaryModel QsoHistorySummary
   {
      get => qsoHistorySummary;
      set => SetProperty( ref qsoHistorySummary, value, nameof(QsoHistorySummary));
   }

   public BandsConfirmedSummaryModel CallBandsConfirmedSummary
   {
      get => callBandsConfirmedSummary;
      set => SetProperty( ref callBandsConfirmedSummary, value, nameof(CallBandsConfirmedSummary));
   }

   public BandsConfirmedSummaryModel DxccBandsConfirmedSummary
   {
      get => dxccBandsConfirmedSummary;
      set => SetProperty( ref dxccBandsConfirmedSummary, value, nameof(DxccBandsConfirmedSummary));
   }


   public ObservableCollection<QSOHistoryModel>  QSOHistory { get; }
   public ObservableCollection<BandsConfirmedModel> BandsConfirmed { get; }

   public ObservableCollection<BandsConfirmedModel> BandsConfirmedDxcc { get; }
   
   

   public object QSOHistoryLock { get; }
   public object BandsConfirmedLock { get; }

   public object BandsConfirmedDxccLock { get; }
    
    
   /// <summary>
   /// Checks run in a fixed order and the first hit wins. No callsign gives Unknown and an empty
   /// history gives FirstQSO. An entry on this band and mode gives WorkedB4, one on another band
   /// with this mode gives NewModeBand, and one on this band with another mode gives NewBandMode.
   /// Otherwise the result is NewBandAndMode. For example, with history holding only band X "FT8"
   /// and the current setting band Y "FT8", the second match check hits, giving NewModeBand.
   /// </summary>
   public void SetQSOStatus()
   {

      if( Callsign == null )
      {
         QsoStatus = QSOStatus.Unknown;
         return ;
      }

      if( QSOHistory.Count == 0 )
      {
         QsoStatus = QSOStatus.FirstQSO;
         return;
      }

      
      
      
      
      // FirstOrDefault takes the first match in list order, so B4Date comes from that entry, not
      // necessarily the newest one on this band and mode.
      var qhm = QSOHistory.FirstOrDefault( qhm => qhm.BandType == BandType && qhm.Mode == Mode );;
      if ( qhm != null )
      {
         QsoHistorySummary.B4Date = qhm.QsoDate;
         QsoStatus = QSOStatus.WorkedB4;
         return ;
      }

      qhm = QSOHistory.FirstOrDefault( qhm => qhm.BandType != BandType && qhm.Mode == Mode );
      if ( qhm != null )
      {
         QsoStatus = QSOStatus.NewModeBand; 
         return ;
      }
      
      qhm = QSOHistory.FirstOrDefault( qhm => qhm.BandType == BandType && qhm.Mode != Mode );
      if ( qhm != null )
      {
         QsoStatus = QSOStatus.NewBandMode;
         return ;
      }

      QsoStatus = QSOStatus.NewBandAndMode;
   }
   
  


   public void Clear()
   {
      // This set already runs SetQSOStatus, which yields Unknown because Callsign is now null.
      // Mode and BandType stay as they were.
      Callsign = null;
      Email    = null;
      QsoStatus = QSOStatus.Unknown;
      // A new instance replaces the old one, so bindings see the LogEntry property change. The
      // summaries below are reset in place instead.
      LogEntry = new LogEntryModel();
      
      QsoHistorySummary.Reset();
      CallBandsConfirmedSummary.Reset(); 
      DxccBandsConfirmedSummary.Reset();
      
      lock ( QSOHistoryLock )
      {
         QSOHistory.Clear();
      }

      lock ( BandsConfirmedLock )
      {
         BandsConfirmed.Clear();
      }
      
        
      lock ( BandsConfirmedDxccLock )
      {
         BandsConfirmedDxcc.Clear();
      }

      // With the lists now empty, each one gets a single placeholder row for the retained Mode.
      AddEmptyModeBandIfModeNotPresent(); 
   }

   public void SetQSOHistorySummary()
   {
      QsoHistorySummary.QsoCount = QSOHistory.Count; 
      QsoHistorySummary.ModeCount = QSOHistory.Select( x => x.Mode ).Distinct().Count();
      QsoHistorySummary.BandCount = QSOHistory.Select( x => x.BandType ).Distinct().Count();

      // Dates are sorted newest first, so the first element is the latest date and the last is the
      // earliest. For example, days 1, 5 and 3 give Last = day 5 and First = day 1. An empty
      // history gives DateTime.MinValue for both.
      QsoHistorySummary.LastQsoDate = QSOHistory.Select( x => x.QsoDate ).OrderByDescending( dt => dt ).FirstOrDefault();
      QsoHistorySummary.FirstQsoDate = QSOHistory.Select( x => x.QsoDate ).OrderByDescending( dt => dt ).LastOrDefault();
      SetQSOStatus();
   }

   /// <summary>
   /// Adds a row with only Mode set when a list is empty or no row has the current Mode. Repeated
   /// calls with the same Mode therefore add nothing.
   /// </summary>
   public void AddEmptyModeBandIfModeNotPresent()
   {
      lock ( BandsConfirmedLock )
      {
         if ( BandsConfirmed.Count == 0 )
         {
            BandsConfirmed.Add( new BandsConfirmedModel() { Mode = Mode  } );
         }
         else if( BandsConfirmed.All( item => item.Mode != Mode ) )
         {
            BandsConfirmed.Add( new BandsConfirmedModel() { Mode = Mode  } );   
         }
      } 

      lock ( BandsConfirmedDxccLock )
      {
         if ( BandsConfirmedDxcc.Count == 0 )
         {
            BandsConfirmedDxcc.Add( new BandsConfirmedModel() { Mode = Mode  } );
         }
         else if( BandsConfirmedDxcc.All( item => item.Mode != Mode ) )
         {
            BandsConfirmedDxcc.Add( new BandsConfirmedModel() { Mode = Mode  } );   
         }
      }
   }
}
