using System.Windows;
using EvsaLix.UI.Templates;
using EvsaLix.UI.Wizard;

namespace EvsaLix.UI.Templating;

/// <summary>
/// Selects a DataTemplate for a Stepper ContentControl.
/// 1. It first looks for a <see cref="StepperDataTemplateKey"></see> DataTemplate that corresponds to the item's type.
/// 2. It then looks for an implicit DataTemplate where the DataType is the item's type.
/// 3. If none of those are found, it uses a fall back template.
/// </summary>
public class StepperDataTemplateSelector: TemplateKeyDataTemplateSelector
   {
   /// <summary>
   /// This is the resource key of the fallback template used when no keyed template matches.
   /// </summary>
   private const string MISSING_CONTENT_TEMPLATE = "MissingContentTemplate";

   /// <summary>
   /// Gets or sets the template zone.
   /// </summary>
   /// <value>The template zone.</value>
   public StepperDataTemplateKeys TemplateKey { get; set; }

   /// <summary>
   /// Selects the <see cref="DataTemplate"/> for the specified item.
   /// </summary>
   /// <param name="item">The item.</param>
   /// <param name="container">The container.</param>
   /// <returns>DataTemplate.</returns>
   public override DataTemplate SelectTemplate( object item, DependencyObject container )
      {
      if( item == null )
         {
         return null;
         }

      // Every IWizardViewModel is keyed by the interface type, so one Stepper template covers all
      // wizard implementations.
      StepperDataTemplateKey key = item is IWizardViewModel
                                         ? new StepperDataTemplateKey( typeof( IWizardViewModel ), TemplateKey )
                                         : new StepperDataTemplateKey( item.GetType(), TemplateKey );

      IDataTemplateProvider resourceProvider = GetScopedHelper( container, item );

      // If no keyed template is found, the fallback template is used, so this returns null only
      // when item is null.
      return TryFindTemplateWithKey( resourceProvider, key ) ??
             GetFallbackTemplate( item, MISSING_CONTENT_TEMPLATE );
      }

   /// <summary>
   /// Gets the master UI template.
   /// </summary>
   /// <returns>UITemplate.</returns>
   protected override UITemplate GetMasterUITemplate()
      {
      return ClientUITemplates.Stepper;
      }
   }
