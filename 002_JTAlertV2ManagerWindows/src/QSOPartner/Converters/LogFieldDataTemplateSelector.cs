/*
 * Chooses the DataTemplate for a slot bound to a LogFieldId, so each log field shows its own
 * layout. Each known field maps to a resource key of the form "template.<field>". The key is found
 * with FindResource, which searches from the container up through its ancestors and then the
 * application resources. LogFieldId.None, an unlisted value or any failed lookup ends at the
 * "template.Hidden" resource.
 */
using System.Windows;
using System.Windows.Controls;
using JTAlertV2.Manager.Windows.QSOPartner.Models;

namespace JTAlertV2.Manager.Windows.QSOPartner.Converters; 

public class LogFieldDataTemplateSelector : DataTemplateSelector
{
   public override DataTemplate SelectTemplate( object item, DependencyObject container )
   {
      // FindResource needs a FrameworkElement. Without one, or when the item is not a LogFieldId,
      // null is returned and no template is chosen.
      if( container is not FrameworkElement frameworkElement || item  == null || item is not LogFieldId )
      { 
         return null;
      }
        
      try
      {
         // An unlisted enum value throws in the default branch, and a missing key makes
         // FindResource throw. The empty catch swallows both, so control reaches the Hidden
         // fallback.
         switch( (LogFieldId)item )
         {
            case LogFieldId.Name       : return frameworkElement.FindResource("template.Name")    as DataTemplate;
            case LogFieldId.QTH        : return frameworkElement.FindResource("template.QTH")     as DataTemplate;
            case LogFieldId.Country    : return frameworkElement.FindResource("template.Country") as DataTemplate;
            case LogFieldId.Dxcc       : return frameworkElement.FindResource("template.Dxcc")    as DataTemplate;
            case LogFieldId.CQZone     : return frameworkElement.FindResource("template.CQZone")  as DataTemplate;
            case LogFieldId.ITUZone    : return frameworkElement.FindResource("template.ITUZone") as DataTemplate;
            case LogFieldId.Power      : return frameworkElement.FindResource("template.Power")   as DataTemplate;
            case LogFieldId.State      : return frameworkElement.FindResource("template.State")   as DataTemplate;
            case LogFieldId.Continent  : return frameworkElement.FindResource("template.Continent") as DataTemplate;
            case LogFieldId.Comments   : return frameworkElement.FindResource("template.Comments")   as DataTemplate;
            // The key casing here, "QslMessage", differs from the enum name. Resource keys match
            // exactly, so the resource must use this spelling.
            case LogFieldId.QSLMessage : return frameworkElement.FindResource("template.QslMessage") as DataTemplate;
            case LogFieldId.Grid       : return frameworkElement.FindResource("template.Grid")    as DataTemplate;
            case LogFieldId.Path       : return frameworkElement.FindResource("template.Path")    as DataTemplate;
            case LogFieldId.Heading    : return frameworkElement.FindResource("template.Heading") as DataTemplate;
            case LogFieldId.Distance   : return frameworkElement.FindResource("template.Distance") as DataTemplate;
            case LogFieldId.RstS       : return frameworkElement.FindResource("template.RstS")    as DataTemplate;
            case LogFieldId.RstR       : return frameworkElement.FindResource("template.RstR")    as DataTemplate;
            case LogFieldId.ExchS      : return frameworkElement.FindResource("template.ExchS")   as DataTemplate;
            case LogFieldId.ExchR      : return frameworkElement.FindResource("template.ExchR")   as DataTemplate;
            
            case LogFieldId.None       : return frameworkElement.FindResource("template.Hidden")  as DataTemplate;
            default                    : throw new System.ArgumentOutOfRangeException();
         }
      }
      catch( System.Exception)
      {
      }
        
      // This lookup sits outside the try, so "template.Hidden" must be resolvable or this call
      // throws.
      return frameworkElement.FindResource("template.Hidden") as DataTemplate;
   }
}
